/*
 * Card-service result passed to COM clients as event data: an error code, a message, transaction
 * data and client data. The internal constructor parses a JSON response, builds a fallback error
 * when parsing yields null, and turns a base64 message into Latin1 text. ToString writes the
 * object back to JSON using the same property names.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("A03C40D4-4BC4-4101-BF0F-26042E624E43")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class CardServiceResponseEventArgs : EventArgs, ICardServiceResponseEventArgs
    {

        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore, PropertyName = "errorcode")]
        public int ErrorCode { get; set; }
        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore, PropertyName = "message")]
        public string ErrorMessage { get; set; }
        [JsonProperty(Order = 3, NullValueHandling = NullValueHandling.Ignore, PropertyName = "transaction_data")]
        public FepTransactionData FepTransactionData { get; set; }
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore, PropertyName = "client_data")]
        public ClientData ClientData { get; set; }
        /// <summary>
        /// Serialized under its own name; the parsing constructor reads this flag from the incoming
        /// JSON to decide whether the message needs base64 decoding.
        /// </summary>
        [JsonProperty(Order = 5, NullValueHandling = NullValueHandling.Ignore)]
        public bool ErrorMessageIsNotBase64 { get; set; }


        /// <summary>
        /// COM activation needs a public parameterless constructor; the message starts empty rather
        /// than null.
        /// </summary>
        public CardServiceResponseEventArgs()
        {
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Deserializes the EPS response json into a CardServiceResponseEventArgs object
        /// </summary>
        /// <param name="jsonResponse"></param>
        internal CardServiceResponseEventArgs(string jsonResponse)
        {
            // If FromJson returns null, a fallback response is used instead: code -700, the raw
            // text as message, and the not-base64 flag set so the text is copied unchanged below.
            var response = Json.Json.FromJson<CardServiceResponseEventArgs>(jsonResponse) ??
                new CardServiceResponseEventArgs()
                {
                    ErrorCode = -700,
                    ErrorMessage = jsonResponse,
                    ErrorMessageIsNotBase64 = true
                };

            ErrorCode = response.ErrorCode;

            if (response.ErrorMessageIsNotBase64)
                ErrorMessage = response.ErrorMessage;
            else
            {
                try
                {
                    // Example: "SGkK" decodes to the bytes H, i and line feed, so the message
                    // becomes "Hi" followed by Environment.NewLine. A null or malformed message
                    // throws inside the try, and the catch keeps the raw value.
                    ErrorMessage = Encoding.GetEncoding("Latin1").GetString(Convert.FromBase64String(response.ErrorMessage)).Replace("\n", Environment.NewLine);
                }
                catch { ErrorMessage = response.ErrorMessage; }
            }

            // Nested data is taken from the parsed response without any change.
            FepTransactionData = response.FepTransactionData;
            ClientData = response.ClientData;

        }


        public override string ToString()
        {
            return Json.Json.ToJsonPretty<CardServiceResponseEventArgs>(this);
        }


    }

}
