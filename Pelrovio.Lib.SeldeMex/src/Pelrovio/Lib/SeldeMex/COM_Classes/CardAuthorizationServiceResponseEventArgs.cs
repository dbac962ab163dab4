/*
 * Turns the raw reply of the card authorization service into event arguments exposed to COM. The
 * internal constructor deserializes the reply and falls back to an error result when parsing
 * yields nothing. It treats the literal reply BUSY as a fixed message. It then copies the error
 * code, the decoded error text and the authorization data onto this instance. The error text is
 * taken to be base64 unless the reply sets the flag below.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    ///     Event args class for the Card Authorization Service response
    /// </summary>
    [Guid("F3201A75-1A87-4A89-B37D-A22DA14C1464"), ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class CardAuthorizationServiceResponseEventArgs : EventArgs, COM_Interfaces.ICardAuthorizationServiceResponseEventArgs
    {
        /// <summary>
        ///     0-20 Error Code
        /// </summary>
        [JsonProperty(Order = 1, PropertyName = "errorcode", NullValueHandling = NullValueHandling.Ignore)]
        public int ErrorCode { get; set; }

        /// <summary>
        ///     21-60 Error Description
        /// </summary>
        [JsonProperty(Order = 2, PropertyName = "message", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorDescription { get; set; }

        /// <summary>
        ///     Card Authorization Data
        /// </summary>
        [JsonProperty(Order = 3, PropertyName = "data", NullValueHandling = NullValueHandling.Ignore)]
        public CardAuthorizationData CardAuthorizationData { get; set; }

        /// <summary>
        /// No PropertyName is given, so the JSON key is the member name itself. As a bool it is
        /// never null, so it is always written. When true, the constructor keeps the message text
        /// as received instead of base64 decoding it.
        /// </summary>
        [JsonProperty(Order = 4, NullValueHandling = NullValueHandling.Ignore)]
        public bool ErrorMessageIsNotBase64 { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public CardAuthorizationServiceResponseEventArgs()
        {
            this.ErrorDescription = string.Empty;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="jsonResponse"></param>
        internal CardAuthorizationServiceResponseEventArgs(string jsonResponse)
        {
            // Parses into a second instance and copies its fields across, because a constructor
            // cannot replace this with the deserialized object.
            CardAuthorizationServiceResponseEventArgs response = Json.Json.FromJson<CardAuthorizationServiceResponseEventArgs>(jsonResponse);
            if (response == null)
            {
                response = new CardAuthorizationServiceResponseEventArgs();
                // When parsing yields null, -700 marks the failure and the whole raw reply becomes
                // the description. That description then still goes through the base64 step below.
                response.ErrorCode = -700;
                response.ErrorDescription = jsonResponse;
            }

            // The match ignores case, so "busy" also applies. jsonResponse must not be null, since
            // ToUpper is called on it.
            if (jsonResponse.ToUpper().Equals("BUSY"))
            {
                response.ErrorDescription = "Terminal Indisponível";
                response.ErrorMessageIsNotBase64 = true;
            }

            ErrorCode = response.ErrorCode;

            if (response.ErrorMessageIsNotBase64)
            {
                ErrorDescription = response.ErrorDescription;
            } else
            {// Decode base64 to LATIN
                try
                {
                    // Example: "T0s=" decodes to the Latin-1 bytes of "OK", and each line feed
                    // becomes CR LF. Text that is not valid base64, or a null description, makes
                    // the conversion throw, and the catch keeps the text unchanged. Plain text
                    // that happens to be valid base64 is decoded as well.
                    ErrorDescription = Encoding.GetEncoding("Latin1").GetString(Convert.FromBase64String(response.ErrorDescription)).Replace("\n", "\r\n");
                }
                catch
                {// decode was not required
                    ErrorDescription = response.ErrorDescription;
                }
            }
            CardAuthorizationData = response.CardAuthorizationData;
        }

        /// <summary>
        ///     Obtain string representation
        /// </summary>
        /// <returns>JSON String</returns>
        public override string ToString()
        {
            return Json.Json.ToJsonPretty<CardAuthorizationServiceResponseEventArgs>(this);
        }
    }
}
