/*
 * Arguments passed to ITerminalClientEvents.OnCardServiceResponse: an integer error code and
 * message, FEP transaction data and client data. ErrorCode is a plain int, not the ErrorCode enum.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("9DDCA479-D5AF-42C5-A421-831B5953A8A4")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ICardServiceResponseEventArgs
    {
        int ErrorCode { get; set; }
        string ErrorMessage { get; set; }
        FepTransactionData FepTransactionData { get; set; }
        ClientData ClientData { get; set; }
    }
}
