/*
 * Envelope for one terminal-services operation: id, time, type, request payload, response and
 * timeout, serialized in that order. ToString gives indented JSON.
 */
using System;
using Pelrovio.Lib.Json;
using Newtonsoft.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class TerminalServicesOperationPayload
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string RequestId { get; set; }

        /// <summary>
        /// A DateTime is never null, so it is always written, as DateTime.MinValue when unset.
        /// </summary>
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime RequestDateTime { get; set; }

        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public PayloadType Type { get; set; }

        /// <summary>
        /// Typed as Object, so any serializable value fits here; a null payload or response is left
        /// out of the JSON.
        /// </summary>
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public Object Payload { get; set; }

        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore)]
        public Object PayloadResponse { get; set; }

        /// <summary>
        /// Always written, as 0 when unset.
        /// </summary>
        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore)]
        public Int32 Timeout { get; set; }

        public TerminalServicesOperationPayload()
        {
            // Starting RequestId as empty rather than null means it is written as "" instead of
            // being dropped by NullValueHandling.Ignore.
            this.RequestId = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
