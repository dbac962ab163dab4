using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Response data for the Card Authorization Service
    /// </summary>
    [Guid("48D303A0-4422-44B3-9914-22AC37288DB3"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class CardAuthorizationData : COM_Interfaces.ICardAuthorizationData
    {
        /// <summary>
        ///     0-20 JSON Tender data
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "Tender", NullValueHandling = NullValueHandling.Ignore)]
        public Tender Tender { get; set; }

        /// <summary>
        ///     1-20 JSON Terminal data
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "Terminal", NullValueHandling = NullValueHandling.Ignore)]
        public Terminal Terminal { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public CardAuthorizationData()
        {
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON String</returns>
        public override string ToString()
        {
            // Properties left null are omitted from the JSON because of NullValueHandling.Ignore.
            // A blank authorization therefore serialises with no Tender or Terminal key.
            return Json.Json.ToJsonPretty<CardAuthorizationData>(this);
        }
    }
}
