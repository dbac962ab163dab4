/*
 * Holds the authorization part of a card authorization reply as a COM-visible object that
 * Newtonsoft.Json maps to and from JSON. Tender carries it under its "Authorization" key, and it
 * nests a Card and a ClientData in turn. The JsonProperty attributes fix the JSON key names and
 * their write order from 1 to 8. NullValueHandling.Ignore drops only members whose value is null;
 * empty strings are still written.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Authorization data
    /// </summary>
    [Guid("B1BCE923-CF3A-4E19-B480-C395D7D5297A"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Authorization : COM_Interfaces.IAuthorization
    {
        /// <summary>
        ///     0 - 19 Time Stamp
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "TimeStamp", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeStamp { get; set; }

        /// <summary>
        ///     0 - 2 (02: SIBS)(06: C.Galp)(07: MOBTech MBWay)
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "AcquirerID", NullValueHandling = NullValueHandling.Ignore)]
        public string AcquirerID { get; set; }

        /// <summary>
        ///     0 - 200 ApprovedOnline
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "ActionDesc", NullValueHandling = NullValueHandling.Ignore)]
        public string ActionDesc { get; set; }

        /// <summary>
        ///     0-20 JSON Card data
        /// </summary>
        [JsonProperty(Order = 4, PropertyName = "Card", NullValueHandling = NullValueHandling.Ignore)]
        public Card Card { get; set; }

        /// <summary>
        ///     0-20 JSON Client Data
        /// </summary>
        [JsonProperty(Order = 5, PropertyName = "ClientData", NullValueHandling = NullValueHandling.Ignore)]
        public ClientData ClientData { get; set; }

        /// <summary>
        ///     0-200 Action Text
        /// </summary>
        [JsonProperty(Order = 6, PropertyName = "ActionText", NullValueHandling = NullValueHandling.Ignore)]
        public string ActionText { get; set; }

        /// <summary>
        ///     0-200 APPROVAL CODE:001010
        /// </summary>
        [JsonProperty(Order = 7, PropertyName = "ApprovalCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ApprovalCode { get; set; }

        /// <summary>
        ///     UUID aka PosTransactionId
        /// </summary>
        [JsonProperty(Order = 8, PropertyName = "TransactionUUID", NullValueHandling = NullValueHandling.Ignore)]
        public string TransactionUUID { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public Authorization()
        {
            // The six string members start as empty strings, so a new instance writes them as ""
            // instead of leaving the keys out. Card and ClientData are not created here and stay
            // null, so their keys are omitted until a caller assigns them.
            this.TimeStamp = string.Empty;
            this.AcquirerID = string.Empty;
            this.ActionDesc = string.Empty;
            this.ActionText = string.Empty;
            this.ApprovalCode = string.Empty;
            this.TransactionUUID = string.Empty;
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON string</returns>
        public override string ToString()
        {
            // Returns this object as JSON text through the shared Json helper, so logging an
            // instance shows its fields instead of the type name. Card and ClientData appear
            // nested in that text only when they are set.
            return Json.Json.ToJsonPretty<Authorization>(this);
        }
    }
}
