/*
 * Outer purchase reply: a result flag followed by the response data. ToString renders it as
 * indented JSON.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponse
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public bool result { get; set; }

        /// <summary>
        /// When data is null, it is left out of the JSON; the bool result is always written.
        /// </summary>
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseResponseData data { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
