/*
 * Holds the transaction fields reported for a payment, in a form COM clients reach through
 * IFepTransactionData: terminal, batch, STAN, client and merchant receipt texts, extra info,
 * approval code, acceptor id and transaction UUID. Each property is serialized under a fixed
 * snake_case JSON name, in the sequence given by Order. The constructor fills every string with
 * empty text, so all nine keys appear in the JSON until a caller sets one to null.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("CDE2BDF3-7E78-4002-9675-207F4D00C717")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class FepTransactionData : IFepTransactionData
    {
        /// <summary>
        /// PropertyName sets the JSON key, so renaming the C# property leaves the output unchanged,
        /// while editing PropertyName changes the key that readers of the JSON see.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1, PropertyName = "terminal_id")]
        public string TerminalId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2, PropertyName = "batch")]
        public string Batch { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3, PropertyName = "stan")]
        public string Stan { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4, PropertyName = "receipt_txt")]
        public string TextForClientReceipt { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5, PropertyName = "receipt_mechant_txt")]
        public string TextForMerchantReceipt { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 6, PropertyName = "extra_info")]
        public string ExtraInfo { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 8, PropertyName = "approval_code")]
        public string ApprovalCode { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 9, PropertyName = "card_acceptor_id")]
        public string CardAcceptorId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 10, PropertyName = "TransactionUUID")]
        public string TransactionUUID { get; set; } 

        public FepTransactionData()
        {
            TerminalId = string.Empty;
            Batch = string.Empty;
            Stan = string.Empty;
            TextForClientReceipt = string.Empty;
            TextForMerchantReceipt = string.Empty;
            ExtraInfo = string.Empty;
            ApprovalCode = string.Empty;
            CardAcceptorId = string.Empty;
            TransactionUUID = string.Empty;
        }

        public override string ToString()
        {
            // @"\n" is the two characters backslash and n, so escaped line breaks inside the
            // receipt texts become real ones; a merchant receipt of "A\nB" prints as two lines in
            // the returned text.
            return Json.Json.ToJsonPretty(this).Replace(@"\n", "\n");
        }
    }
}
