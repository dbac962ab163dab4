/*
 * Returned as IServiceResponse.ResponseData_PendingAccountingPeriods: two independent arrays, one
 * of period closures and one of period opens, built from the close and open response data
 * interfaces.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("6ADA1F14-C1C0-45BA-96CD-30DCE8DD2730")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponsePendingAccountingPeriodsData
    {
        IServiceResponseCloseAccountingPeriodData[] AccountingPeriodClosures { get; set; }
        IServiceResponseOpenAccountingPeriodData[] AccountingPeriodOpens { get; set; }
    }
}
