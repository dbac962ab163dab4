/*
 * Input for IEpsClient.CardServiceRequestSIBSRefund: a decimal amount, a POS id, and the
 * operation's date and time as separate strings with no format fixed here.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("C3723B9B-7394-4FB5-8A42-D711E7273BAE")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IRefundData
    {
        decimal Amount { get; set; }
        string PosId { get; set; }
        string OperationDate { get; set; }
        string OperationTime { get; set; }
    }
}
