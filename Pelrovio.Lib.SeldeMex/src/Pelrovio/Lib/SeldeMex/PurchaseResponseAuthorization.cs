/*
 * Authorization details inside a purchase reply, serialized in declared order through ToString.
 * Null string or card fields are left out of the JSON.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponseAuthorization
    {
        /// <summary>
        /// An int is never null, so AcquirerID is always written, as 0 when unset.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public int AcquirerID { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseResponseCard Card { get; set; }

        /// <summary>
        /// Kept as plain text; no date parsing or formatting happens here.
        /// </summary>
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public string TimeStamp { get; set; }

        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public string ActionText { get; set; }

        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore)]
        public string ActionDesc { get; set; }

        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore)]
        public string ReceiptText { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
