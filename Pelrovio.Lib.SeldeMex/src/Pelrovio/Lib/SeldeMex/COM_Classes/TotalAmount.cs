/*
 * Holds a request's total: value, original amount, currency and description. It is COM-visible and
 * serialized to JSON in the declared order.
 */
using System.Runtime.InteropServices;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("3E72319C-95BA-4306-9508-26F9A2BD837B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TotalAmount : ITotalAmount
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public decimal Value { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public decimal OriginalAmount { get; set; }
        /// <summary>
        /// StringEnumConverter writes the currency as its member name, not as a number.
        /// </summary>
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public CurrencyCode Currency { get; set; }
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        /// <summary>
        /// Currency defaults to EUR. Description stays null and is left out of the JSON until set,
        /// while both decimals are always written, with zero included.
        /// </summary>
        public TotalAmount()
        {
            Currency = CurrencyCode.EUR;
        }

        public override string ToString()
        {
			return Json.Json.ToJsonPretty<TotalAmount>(this);
        }
    }

}
