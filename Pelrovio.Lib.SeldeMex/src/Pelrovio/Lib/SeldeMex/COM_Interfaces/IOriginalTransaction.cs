/*
 * Identifies an earlier transaction by terminal id, batch, STAN, Track2, approval code and
 * timestamp, all strings; IPurchaseData.OriginalTransaction holds one for the AuthorizationRetry
 * request type.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("053A2A14-F44E-425B-A030-34236A1B62D0")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IOriginalTransaction
    {
        string TerminalId { get; set; }
        string TerminalBatch { get; set; }
        string Stan { get; set; }
        string Track2 { get; set; }
        string ApprovalCode { get; set; }
        string TimeStamp { get; set; }
    }
}
