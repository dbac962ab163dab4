/*
 * Reports the state of an accounting period as COM-visible data: the TpaNumber, period,
 * transaction and message numbers as strings, plus a period state written to JSON as its enum
 * name. The constructor starts every number as empty text and the state as Unknown, so a freshly
 * made instance serializes all five fields rather than omitting any.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("243CADB6-EDBC-42B7-B362-C0DEA5F4DED8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponseCheckPeriodStateData : COM_Interfaces.IServiceResponseCheckPeriodStateData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string TpaNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string PeriodNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string TransactionNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public string MessageNumber { get; set; }

        /// <summary>
        /// StringEnumConverter writes the name, for example "Unknown", instead of the underlying
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public ESibsPeriodState PeriodState { get; set; }

        public ServiceResponseCheckPeriodStateData()
        {
            this.TpaNumber = string.Empty;
            this.PeriodNumber = string.Empty;
            this.TransactionNumber = string.Empty;
            this.MessageNumber = string.Empty;
            this.PeriodState = ESibsPeriodState.Unknown;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
