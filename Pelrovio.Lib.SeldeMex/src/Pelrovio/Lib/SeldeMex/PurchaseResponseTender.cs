using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponseTender
    {
        /// <summary>
        /// Held as float, so an amount such as 0.1 is stored only approximately. As a value type,
        /// it is always written.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public float TotalAmount { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseResponseAuthorization Authorization { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
