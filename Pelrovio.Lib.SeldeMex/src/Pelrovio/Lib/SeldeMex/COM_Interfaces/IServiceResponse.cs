/*
 * Service response passed to ITerminalClientEvents.OnServiceResponse. It carries the same identity
 * fields as IServiceRequest (RequestType, ApplicationSender, WorkstationID, POPID, RequestID)
 * alongside error and result values and four data properties.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Enums;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("F34F9553-D96F-4098-B9D4-5A6FD0594AE1")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
	public interface IServiceResponse
    {
        SeldeMex_MessageType MessageType { get; set; }
		/// <summary>
		/// A plain int, while IAsyncRequestStartInfo uses the ErrorCode enum, so values here are
		/// not limited to that enum.
		/// </summary>
		int ErrorCode { get; set; }
		string ErrorMessage { get; set; }
        string PrivateData { get; set; }
        
        ServiceRequestType RequestType { get; set; }

		string ApplicationSender { get; set; }
		string WorkstationID { get; set; }
		string POPID { get; set; }
		string RequestID { get; set; }

        /// <summary>
        /// Outcome as a RequestResultType; Success is value 0, so an unset result reads as Success.
        /// </summary>
        RequestResultType OverallResult { get; set; }

        IServiceResponseCloseAccountingPeriodData CloseAccountingPeriodData { get; set; }
        IServiceResponseOpenAccountingPeriodData OpenAccountingPeriodData { get; set; }
        IServiceResponsePendingAccountingPeriodsData ResponseData_PendingAccountingPeriods { get; set; }
        IServiceResponseCheckPeriodStateData ResponseDataSibsCheckAccountingPeriodState { get; set; }
    }
}
