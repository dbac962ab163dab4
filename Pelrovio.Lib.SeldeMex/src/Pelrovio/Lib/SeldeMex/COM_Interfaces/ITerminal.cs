/*
 * Terminal identity as strings: terminal id, batch, STAN and acceptor id.
 * ICardAuthorizationData.Terminal holds the Terminal type.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("60BCB71B-5B98-42DC-969D-417ACE2CFF64")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ITerminal
    {
        string TerminalId { get; set; }
        string Batch { get; set; }
        string Stan { get; set; }
        string AcceptorId { get; set; }
    }
}
