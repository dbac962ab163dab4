/*
 * Point-of-sale context for a request, held as six strings: timestamp, shift, clerk, outdoor
 * position, transaction number and UUID. They are COM-visible and serialized to JSON in the
 * declared order.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("EDF8E437-23A0-48AA-B2CE-78CA5BD2843E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class PosData : IPosData
    {
        /// <summary>
        /// The timestamp is a plain string with no format enforced here, so callers must supply it
        /// already formatted.
        /// </summary>
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "POSTimeStamp")]
        public string PosTimeStamp { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ShiftNumber")]
        public string ShiftNumber { get; set; }
        /// <summary>
        /// The JSON name is ClerkID, which differs from the C# spelling ClerkId.
        /// </summary>
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore, PropertyName = "ClerkID")]
        public string ClerkId { get; set; }
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore, PropertyName = "OutdoorPosition")]
        public string OutdoorPosition { get; set; }
        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TransactionNumber")]
        public string TransactionNumber { get; set; }
        [JsonProperty(Order = 6, NullValueHandling = NullValueHandling.Ignore, PropertyName = "TransactionUUID")]
        public string TransactionUUID { get; set; }

        /// <summary>
        /// All six start empty, so they are written as empty strings. Setting one to null drops it
        /// from the JSON.
        /// </summary>
        public PosData()
        {
            PosTimeStamp = string.Empty;
            ShiftNumber = string.Empty;
            ClerkId = string.Empty;
            OutdoorPosition = string.Empty;
            TransactionNumber = string.Empty;
            TransactionUUID = string.Empty;
        }

        public override string ToString()
        {
            // PurchaseData nests this object under the POSdata name, so this text matches that
            // fragment of a purchase request.
            return Json.Json.ToJsonPretty<PosData>(this);
        }


    }
}
