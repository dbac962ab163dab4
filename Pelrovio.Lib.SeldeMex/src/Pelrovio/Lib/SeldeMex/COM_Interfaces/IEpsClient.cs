using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    /// <summary>
    /// Class that represents a client for interaction with the SeldeMex
    /// - Provides access to interaction services
    /// - Provides access to service request services
    /// - Don't use it in t-PosClient
    /// </summary>
    [System.Runtime.InteropServices.Guid("DB11E774-FF0B-455E-A04C-4468BBDAB680")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IEpsClient
    {        
        /// <summary>
        /// Initialize the Eps Client for communication with the terminal
        /// Don't use it in t-Pos Client
        /// </summary>
        /// <param name="intializationData"></param>
        /// <returns></returns>
        bool Initialize(ConnectionConfiguration intializationData);

        /// <summary>
        /// Dispose the connection with Eps
        /// Don't use it in t-Pos Client
        /// </summary>
        /// <returns></returns>
        bool Terminate();


        /// <summary>
        /// Async Payment - Purchase Request
        /// </summary>
        /// <param name="requestData"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        IAsyncRequestStartInfo CardServiceRequestSIBSPurchase(IPurchaseData requestData, int timeoutSeconds);

        /// <summary>
        /// Async Payment - Refund
        /// </summary>
        /// <param name="requestData"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        IAsyncRequestStartInfo CardServiceRequestSIBSRefund(IRefundData requestData, int timeoutSeconds);

        /// <summary>
        /// Async Payment - Pay Services
        /// </summary>
        /// <param name="requestData"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        IAsyncRequestStartInfo CardServiceRequestSIBSPayServices(IPayServicesData requestData, int timeoutSeconds);

        /// <summary>
        /// Async Service Request - accounting period operations
        /// </summary>
        /// <param name="requestData"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        IAsyncRequestStartInfo ExecuteServiceRequest(IServiceRequest requestData, int timeoutSeconds);
    }
}
