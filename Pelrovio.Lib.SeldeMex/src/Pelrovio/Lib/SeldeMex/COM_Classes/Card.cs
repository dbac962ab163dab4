/*
 * Holds the card used in an authorization as a COM-visible object serialized to JSON, reached
 * through Authorization.Card. Members carry PascalCase JSON keys in a fixed order from ClientName
 * to Circuit, and any member left null is dropped from the output. Only some members get a default
 * value in the constructor. That choice decides which keys appear in the JSON of a card nobody has
 * filled in.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Card data
    /// </summary>
    [Guid("8C8E13D8-24A3-466E-895A-C1A5D04FD8E1"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Card : COM_Interfaces.ICard
    {
        /// <summary>
        ///     0 - 50 Client Name
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "ClientName", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientName { get; set; }

        /// <summary>
        ///     0 - 512 PAN EncryptedData | ClearData
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "PAN", NullValueHandling = NullValueHandling.Ignore)]
        public string PAN { get; set; }

        /// <summary>
        ///     0 - 20 Number Plate
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "LicensePlate", NullValueHandling = NullValueHandling.Ignore)]
        public string LicensePlate { get; set; }

        /// <summary>
        ///     0 - 76 Track2
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "Track2", NullValueHandling = NullValueHandling.Ignore)]
        public string Track2 { get; set; }

        /// <summary>
        ///     0 - 512 PAN EncryptedData | ClearData
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "PANprint", NullValueHandling = NullValueHandling.Ignore)]
        public string PANprint { get; set; }

        /// <summary>
        ///     0 - 20 Customer number
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "CustomerCode", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerCode { get; set; }

        /// <summary>
        ///     0 - 4 MMYY Format (Ex: 1020)
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "ExpiryDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpiryDate { get; set; }

        /// <summary>
        ///     0 - 26 Card Holder
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "Holder", NullValueHandling = NullValueHandling.Ignore)]
        public string Holder { get; set; }

        /// <summary>
        ///     0 - 3 Issuer
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "IssuerCode", NullValueHandling = NullValueHandling.Ignore)]
        public string IssuerCode { get; set; }

        /// <summary>
        ///     0 - 50 Card Circuit 
        /// </summary>
        [JsonProperty(Order = 10, PropertyName = "Circuit", NullValueHandling = NullValueHandling.Ignore)]
        public string Circuit { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public Card()
        {
            // Only Track2, PAN, ExpiryDate, Circuit and PANprint get empty-string defaults.
            // ClientName, LicensePlate, CustomerCode, Holder and IssuerCode stay null, so a new
            // Card writes the first five keys as "" and leaves the other five out until they are
            // assigned. A maintainer adding a default here changes which keys a blank card emits.
            this.Track2 = string.Empty;
            this.PAN = string.Empty;
            this.ExpiryDate = string.Empty;
            this.Circuit = string.Empty;
            this.PANprint = string.Empty;
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON String</returns>
        public override string ToString()
        {
            // Returns the JSON text of this card through the shared helper. PAN, PANprint and
            // Track2 appear in that text exactly as they are stored, in whatever form the caller
            // assigned them.
            return Json.Json.ToJsonPretty<Card>(this);
        }
    }
}
