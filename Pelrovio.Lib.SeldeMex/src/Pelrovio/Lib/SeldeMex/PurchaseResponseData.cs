/*
 * Groups terminal details and then tender details of a purchase reply; either is left out of the
 * JSON when null.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponseData
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseResponseTerminal Terminal { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseResponseTender Tender { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
