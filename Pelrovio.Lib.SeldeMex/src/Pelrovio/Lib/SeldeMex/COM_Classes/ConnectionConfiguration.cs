/*
 * Holds three address strings: a terminal, a terminal services server and the local system. They
 * are COM-visible and serialized to JSON in the declared order.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("88BC213A-729B-47B6-AEBD-3A856E55A379")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ConnectionConfiguration : IConnectionConfiguration
    {

        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public string TerminalAddress { get; set; }

        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public string TerminalServicesServerAddress { get; set; }

        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        public string LocalSystemAddress { get; set; }


        /// <summary>
        /// All three addresses start empty, so ToString writes them as empty strings.
        /// NullValueHandling.Ignore drops a property only after a caller sets it to null.
        /// </summary>
        public ConnectionConfiguration()
        {
            TerminalAddress = string.Empty;
            LocalSystemAddress = string.Empty;
            TerminalServicesServerAddress = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty<ConnectionConfiguration>(this);
        }



    }
}
