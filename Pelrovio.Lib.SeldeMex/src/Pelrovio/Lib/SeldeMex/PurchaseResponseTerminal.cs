/*
 * Terminal fields of a purchase reply. TerminalBatch and Stan are ints, so they are always
 * written, as 0 when unset, while a null TerminalId is left out.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class PurchaseResponseTerminal
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string TerminalId { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public int TerminalBatch { get; set; }

        /// <summary>
        /// Uses Order 1, the same value as TerminalId.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public int Stan { get; set; }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
