/*
 * Authorization details exposed over COM and referenced by ITender.Authorization. TimeStamp and
 * the codes are plain strings, so no format is checked here; Card and ClientData use COM_Classes
 * types, not the ICard or IClientData interfaces.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("5C1706D2-AB59-4890-9D49-4284CA4696C9")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IAuthorization
    {
        string TimeStamp { get; set; }
        string AcquirerID { get; set; }
        string ActionDesc { get; set; }
        Pelrovio.Lib.SeldeMex.COM_Classes.Card Card { get; set; }
        Pelrovio.Lib.SeldeMex.COM_Classes.ClientData ClientData { get; set; }

        string ActionText { get; set; }
        string ApprovalCode { get; set; }

        string TransactionUUID { get; set; }
    }
}
