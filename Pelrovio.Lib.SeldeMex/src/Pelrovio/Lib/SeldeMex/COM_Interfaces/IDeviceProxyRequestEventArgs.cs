/*
 * Arguments for ITerminalClientEvents.OnDeviceRequest: a request type and its data, both free-form
 * strings.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("BE80DA22-81FE-4916-A9CB-BC81B3E98279")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IDeviceProxyRequestEventArgs
    {
        string RequestType { get; set; }
        string Data { get; set; }
    }
}
