/*
 * Card details nested in an authorization: four string fields serialized in declared order. Any
 * that are null are left out of the JSON.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponseCard
    {
        /// <summary>
        /// Both PAN and PANprint are stored exactly as given; nothing here masks or reformats
        /// either value.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string PAN { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public string PANprint { get; set; }

        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public string ExpiryDate { get; set; }

        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public string Circuit { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
