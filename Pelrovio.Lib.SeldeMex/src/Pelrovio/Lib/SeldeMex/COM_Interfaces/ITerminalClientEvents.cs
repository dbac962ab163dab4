/*
 * Callback interface declared IDispatch-only, so late-bound clients are called by dispatch id for
 * device requests, card service responses and service responses.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("5AC4B62C-1EB4-4BBB-8107-CBACA4260FE9")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ITerminalClientEvents
    {
        /// <summary>
        /// Dispatch calls find each method by DispId 1, 2 or 3; renumbering or reusing one breaks
        /// existing sinks.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        void OnDeviceRequest(IDeviceProxyRequestEventArgs args);

        [System.Runtime.InteropServices.DispId(2)]
        void OnCardServiceResponse(ICardServiceResponseEventArgs args);

        [System.Runtime.InteropServices.DispId(3)]
        void OnServiceResponse(IServiceResponse args);
    }
}
