/*
 * Describes a payment terminal to COM clients by its id, batch, STAN and acceptor id, and renders
 * it as JSON. The constructor sets nothing, so all four strings start null and are omitted from
 * the JSON until assigned.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("755F237E-D173-4F49-899F-4198FAD9DA4D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Terminal : COM_Interfaces.ITerminal
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1, PropertyName = "TerminalId")]
        public string TerminalId { get; set; }

        /// <summary>
        /// Batch and Stan are written under the JSON names TerminalBatch and STAN, not under their
        /// property names.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2, PropertyName = "TerminalBatch")]
        public string Batch { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3, PropertyName = "STAN")]
        public string Stan { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3, PropertyName = "AcceptorId")]
        public string AcceptorId { get; set; }

        public Terminal()
        {
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
