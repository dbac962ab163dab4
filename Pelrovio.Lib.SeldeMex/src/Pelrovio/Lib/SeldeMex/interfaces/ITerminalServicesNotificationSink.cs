/*
 * Pairs a string DeviceRequest call returning bool with an OnDeviceRequest event and Stop.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.interfaces
{
  internal interface ITerminalServicesNotificationSink
  {
    void Stop();

    bool DeviceRequest(string request);

    event EventHandler<DeviceRequestEventArgs> OnDeviceRequest;
  }
}
