/*
 * Describes one sold line of a purchase: identifiers, amount, unit, unit price, quantity,
 * description and VAT fields. It is COM-visible and serialized to JSON under fixed names.
 * PurchaseData collects these in its SaleItem array.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("0BF6F7F5-5FDA-434D-B43B-C398B3CC504D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class SaleItem : ISaleItem
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ItemID")]
        public string ItemId { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ProductCode")]
        public string ProductCode { get; set; }
        /// <summary>
        /// Amount, UnitPrice and Quantity are independent values. Nothing here checks that Amount
        /// equals UnitPrice times Quantity, so for 2 units at 1.50 the caller must set 3.00 itself.
        /// </summary>
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore, PropertyName = "Amount")]
        public decimal Amount { get; set; }
        /// <summary>
        /// StringEnumConverter writes the member name instead of its number, so renaming a
        /// UnitOfMeasureCode member changes the JSON.
        /// </summary>
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore, PropertyName = "UnitMeasure")]
        [JsonConverter(typeof(StringEnumConverter))]
        public UnitOfMeasureCode UnitMeasure { get; set; }
        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore, PropertyName = "UnitPrice")]
        public decimal UnitPrice { get; set; }
        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore, PropertyName = "Quantity")]
        public decimal Quantity { get; set; }
        [JsonProperty(Order = 7, NullValueHandling = NullValueHandling.Ignore, PropertyName = "Description")]
        public string Description { get; set; }
        [JsonProperty(Order = 8, NullValueHandling = NullValueHandling.Ignore, PropertyName = "VatCode")]
        public string VatCode { get; set; }
        /// <summary>
        /// VatValue goes out as the text given, while VatPercentage is written as a JSON number.
        /// </summary>
        [JsonProperty(Order = 9, NullValueHandling = NullValueHandling.Ignore, PropertyName = "VatValue")]
        public string VatValue { get; set; }
        /// <summary>
        /// Decimal properties are never null, so they are written even when they are zero.
        /// </summary>
        [JsonProperty(Order = 10, NullValueHandling = NullValueHandling.Ignore, PropertyName = "VatPercentage")]
        public decimal VatPercentage { get; set; }



        /// <summary>
        /// Strings start empty, decimals default to 0, and UnitMeasure defaults to the enum's zero
        /// value.
        /// </summary>
        public SaleItem()
        {
            ItemId = string.Empty;
            ProductCode = string.Empty;
            Description = string.Empty;
            VatCode = string.Empty;
            VatValue = string.Empty;
        }

        public override string ToString()
        {
			return Json.Json.ToJsonPretty<SaleItem>(this);
        }


    }
}
