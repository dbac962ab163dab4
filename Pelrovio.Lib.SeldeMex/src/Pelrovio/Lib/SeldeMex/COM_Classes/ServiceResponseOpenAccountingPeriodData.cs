/*
 * Holds the outcome of opening an accounting period for a COM client: receipt text, the TpaNumber,
 * period, transaction and message numbers, date and time as strings, the resulting period state
 * and a file id. It mirrors the close-period data without the totals but with a PeriodState, which
 * is written to JSON as its enum name. The constructor sets every string empty and the state to
 * Unknown, so all nine fields appear in the JSON until a caller sets a string to null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("2D4A6F73-648C-4B36-9D05-EDDF5680A215")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponseOpenAccountingPeriodData : COM_Interfaces.IServiceResponseOpenAccountingPeriodData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Receipt { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string TpaNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string PeriodNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public string TransactionNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public string MessageNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string TransactionDate { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public string TransactionTime { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public ESibsPeriodState PeriodState { get; set; }

        /// <summary>
        /// FileId comes last in the JSON (Order 9), after PeriodState, while in the close-period
        /// data it comes before the amounts.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public string FileId { get; set; }

        public ServiceResponseOpenAccountingPeriodData()
        {
            this.Receipt = string.Empty;
            this.TpaNumber = string.Empty;
            this.PeriodNumber = string.Empty;
            this.TransactionNumber = string.Empty;
            this.MessageNumber = string.Empty;
            this.TransactionDate = string.Empty;
            this.TransactionTime = string.Empty;
            this.PeriodState = ESibsPeriodState.Unknown;
            this.FileId = string.Empty;
        }

        public override string ToString()
        {
            // Escaped line breaks in Receipt become real ones, as in the close-period data.
            return Json.Json.ToJsonPretty(this).Replace(@"\n", "\n");
        }
    }
}
