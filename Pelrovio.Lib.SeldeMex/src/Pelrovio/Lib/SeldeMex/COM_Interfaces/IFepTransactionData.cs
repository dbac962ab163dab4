/*
 * Transaction details carried by ICardServiceResponseEventArgs: terminal id, batch, STAN, approval
 * code, acceptor id, client and merchant receipt texts, extra info and a transaction UUID, all as
 * strings.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("018E812D-CDFE-4C47-A9B7-58701C270D33")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IFepTransactionData
    {
        string TerminalId { get; set; }
        string Batch { get; set; }
        string Stan { get; set; }
        string TextForClientReceipt { get; set; }
        string TextForMerchantReceipt { get; set; }
        string ExtraInfo { get; set; }
        string ApprovalCode { get; set; }
        string CardAcceptorId { get; set; }

        string TransactionUUID { get; set; }
    }
}
