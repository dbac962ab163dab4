/*
 * Point-of-sale context as strings: timestamp, shift, clerk, outdoor position, transaction number
 * and UUID. IServiceRequest.POSdata uses this interface, while IPurchaseData and
 * IAuthorizationData take the PosData type.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("3E148DAD-2955-495A-B32A-09936CE4696B")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPosData
    {
        string PosTimeStamp { get; set; }
        string ShiftNumber { get; set; }
        string ClerkId { get; set; }
        string OutdoorPosition { get; set; }
        string TransactionNumber { get; set; }
        string TransactionUUID { get; set; }
    }
}
