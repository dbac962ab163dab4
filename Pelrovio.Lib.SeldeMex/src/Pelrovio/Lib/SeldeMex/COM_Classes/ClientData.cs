/*
 * Holds client details tied to a card authorization, reached through Authorization.ClientData, as
 * a COM-visible object serialized to JSON. Unlike Card, its members use lower-case snake_case keys
 * such as "pan" and "card_holder". So JSON written for one class does not map onto the other, even
 * where fields overlap, such as client name, licence plate and customer code. Keys are written in
 * a fixed order from pan to customer_code.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Client data
    /// </summary>
    [Guid("7CFBE6CA-8FC4-4AF2-8359-8EB02AFA8918"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class ClientData : COM_Interfaces.IClientData
    {
        /// <summary>
        ///     0 - 512 PAN Hash
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "pan", NullValueHandling = NullValueHandling.Ignore)]
        public string CardPan { get; set; }

        /// <summary>
        ///     0 - 3 CardIssuer
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "card_issuer_code", NullValueHandling = NullValueHandling.Ignore)]
        public string CardIssuerCode { get; set; }

        /// <summary>
        ///     0 - 4 ExpirityDate
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "card_expirity_date", NullValueHandling = NullValueHandling.Ignore)]
        public string CardExpirityDate { get; set; }

        /// <summary>
        ///     0 - 16 DriverId
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "driver_id", NullValueHandling = NullValueHandling.Ignore)]
        public string DriverId { get; set; }

        /// <summary>
        ///     0 - 9 Mileage
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "mileage", NullValueHandling = NullValueHandling.Ignore)]
        public string Mileage { get; set; }

        /// <summary>
        ///     0 - 50 ClientName
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "client_name", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientName { get; set; }

        /// <summary>
        ///     0 - 20 LicensePlate
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "license_plate", NullValueHandling = NullValueHandling.Ignore)]
        public string LicensePlate { get; set; }

        /// <summary>
        ///     0 - 26 CardHolder
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "card_holder", NullValueHandling = NullValueHandling.Ignore)]
        public string CardHolder { get; set; }

        /// <summary>
        ///     0 - 26 CustomerCode
        /// </summary>
        [JsonProperty(Order = 9, PropertyName = "customer_code", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerCode { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public ClientData()
        {
            // All nine strings start empty, and NullValueHandling.Ignore drops only nulls. So a
            // new instance always writes all nine keys with "" values, and a key disappears only
            // if a caller sets that member to null.
            this.CardPan = string.Empty;
            this.CardIssuerCode = string.Empty;
            // The JSON key is spelled "card_expirity_date". Any JSON producer or consumer must use
            // that exact spelling for the value to land in CardExpirityDate.
            this.CardExpirityDate = string.Empty;
            this.DriverId = string.Empty;
            this.Mileage = string.Empty;
            this.ClientName = string.Empty;
            this.LicensePlate = string.Empty;
            this.CardHolder = string.Empty;
            this.CustomerCode = string.Empty;
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON string</returns>
        public override string ToString()
        {
            // Serializes this instance through the shared helper, using the snake_case keys and
            // the order the attributes declare.
            return Json.Json.ToJsonPretty<ClientData>(this);
        }
    }
}
