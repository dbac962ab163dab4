using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Request data for the Pay services service
    /// </summary>
    [Guid("E2DCA81A-FEFC-448A-9A0C-83CF9A0A32DC"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class PayServicesData : COM_Interfaces.IPayServicesData
    {
        /// <summary>
        ///     0-7 REF - AMOUNT (TWO DECIMAL PLACES) OPERATION ACCOUNTABLE VALUE
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "Amount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Amount { get; set; }

        /// <summary>
        ///     0-5 REF - EMOLUMENT CALCULATION ENTITY
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "Entity", NullValueHandling = NullValueHandling.Ignore)]
        public string Entity { get; set; }

        /// <summary>
        ///     0-16 REF - EMOLUMENT CALCULATION REFERENCE
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "Reference", NullValueHandling = NullValueHandling.Ignore)]
        public string Reference { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public PayServicesData()
        {
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON string</returns>
        public override string ToString()
        {
            // Amount is a decimal, so it is always written, even when it is 0. Null strings are
            // omitted.
            return Json.Json.ToJsonPretty<PayServicesData>(this);
        }
    }
}
