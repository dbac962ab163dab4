/*
 * Records where a terminal request came from: whether it arrived through a device proxy, and if so
 * the host and port.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class RequestOrigin
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsDeviceProxy { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public string Address { get; set; }

        /// <summary>
        /// As an int, Port is always written, as 0 when no Uri supplied it.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public int Port { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
