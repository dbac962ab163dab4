/*
 * Three address strings, for the terminal, the terminal services server and the local system;
 * IEpsClient.Initialize takes a ConnectionConfiguration.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("3AE1EC65-F2CB-47F7-9EB6-27F75E68E180")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IConnectionConfiguration
    {
        string TerminalAddress { get; set; }
        string TerminalServicesServerAddress { get; set; }
        string LocalSystemAddress { get; set; }
    }
}
