/*
 * Holds six string identifiers of an earlier transaction as COM-visible properties. They serialize
 * to JSON under fixed names such as TerminalID and STAN.
 */
using System;
using System.Runtime.InteropServices;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Pelrovio.Lib.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("7E8B7633-0430-4061-8D4B-35D402B6CDEA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OriginalTransaction : IOriginalTransaction
    {
        /// <summary>
        /// The JSON names differ from the C# names only in case (TerminalID vs TerminalId, STAN vs
        /// Stan). Renaming the C# property leaves the output as it is, but editing PropertyName
        /// changes the wire name.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TerminalID")]
        public string TerminalId { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TerminalBatch")]
        public string TerminalBatch { get; set; }
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore, PropertyName = "STAN")]
        public string Stan { get; set; }
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore, PropertyName = "Track2")]
        public string Track2 { get; set; }
        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ApprovalCode")]
        public string ApprovalCode { get; set; }
        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TimeStamp")]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Every property starts empty, so all six appear in the JSON unless a caller sets one to
        /// null. No format is checked for TimeStamp or the other strings.
        /// </summary>
        public OriginalTransaction()
        {
            TerminalId = string.Empty;
            TerminalBatch = string.Empty;
            Stan = string.Empty;
            Track2 = string.Empty;
            TimeStamp = string.Empty;
            ApprovalCode = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty<OriginalTransaction>(this);
        }


    }
}
