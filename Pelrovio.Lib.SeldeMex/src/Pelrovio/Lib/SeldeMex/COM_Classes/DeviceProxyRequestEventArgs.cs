/*
 * Event data holding a request-type string and a data string. Both are exposed to COM and rendered
 * as JSON by ToString.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{

    [Guid("B39620F7-A3E0-494A-8490-850571500DF9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DeviceProxyRequestEventArgs : EventArgs, IDeviceProxyRequestEventArgs
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestType { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public string Data { get; set; }

        /// <summary>
        /// Empty defaults keep both fields in the JSON output; a field set to null is left out.
        /// </summary>
        public DeviceProxyRequestEventArgs()
        {
            RequestType = string.Empty;
            Data = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty<DeviceProxyRequestEventArgs>(this);
        }
    }

}
