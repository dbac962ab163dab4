using System;
using Pelrovio.Lib.SeldeMex.COM_Enums;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    /// <summary>
    /// Request for accounting period services; only the data object matching RequestType is
    /// expected to be set.
    /// </summary>
    [System.Runtime.InteropServices.Guid("E6299D55-E3C1-4779-A52A-9C1B3D51DA05")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceRequest
    {        
        /// <summary>
        /// Request type
        /// </summary>
        ServiceRequestType RequestType { get; set; }

        /// <summary>
        /// POS Data - not used at the moment
        /// </summary>
        IPosData POSdata { get; set; }

        /// <summary>
        /// protocol private extra data
        /// </summary>
        string PrivateData { get; set; }
        
        /// <summary>
        /// Source application name - for logging purposes
        /// </summary>
        string ApplicationSender { get; set; }

        /// <summary>
        /// Source Work station ID - for logging purposes
        /// </summary>
        string WorkstationID { get; set; }

        /// <summary>
        /// POP unit ID (Máquina automática)
        /// </summary>
        string POPID { get; set; }        
        
        /// <summary>
        /// Unique ID
        /// </summary>
        string RequestID { get; set; }

        /// <summary>
        /// Data related to closing accounting period request - null if RequestType is not ServiceRequestType.SIBSCloseAccountingPeriod
        /// </summary>
        IServiceRequestCloseAccountingPeriodData CloseAccountingPeriodData { get; set; }
        /// <summary>
        /// Set for erase requests; carries the file ids to erase.
        /// </summary>
        IServiceRequestEraseIntegratedSibsPeriodsData RequestData_EraseIntegratedSibsPeriods { get;  set; }
    }
}
