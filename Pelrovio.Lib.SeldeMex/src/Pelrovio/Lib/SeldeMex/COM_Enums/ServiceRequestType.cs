using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    /// <summary>
    /// List of possible interactions between service requester or provider
    /// </summary>
    [Guid("63B3AF97-78D5-4458-874E-ED7AE0686F70")]
    [ComVisibleAttribute(true)]
    public enum ServiceRequestType
    {
        /// <summary>
        /// Members after None are numbered implicitly, so inserting one in the middle shifts every
        /// later value seen by COM clients.
        /// </summary>
        None = 0,
        SIBSCloseAccountingPeriod,
        SIBSOpenAccountingPeriod,
        SIBSGetPendingPeriodsData,
        SIBSCheckPeriodState,
        SIBSErasePendingPeriodsData
    }
}
