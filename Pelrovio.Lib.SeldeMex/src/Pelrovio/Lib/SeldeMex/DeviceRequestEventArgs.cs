/*
 * Carries one device request as a type string plus request data. The string constructor parses
 * JSON into a temporary instance of this same class, then copies RequestType and RequestData.
 * RequestData is Base64-decoded unless the JSON sets IsNotB64.
 */
using System;
using System.Text;
using Newtonsoft.Json;

using Pelrovio.Lib.Json;

namespace Pelrovio.Lib.SeldeMex
{
    public class DeviceRequestEventArgs : EventArgs
    {
        [JsonProperty(PropertyName = "DataEncoding")]
        public string DataEncoding { get; set; }

        [JsonProperty(PropertyName = "RequestType")]
        public string RequestType { get; set; }

        [JsonProperty(PropertyName = "RequestData")]
        public string RequestData { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, but as a public property it is still filled from a JSON
        /// key of the same name. It defaults to false, so decoding is attempted.
        /// </summary>
        public bool IsNotB64 { get; set; }

        public DeviceRequestEventArgs()
        {

        }

        public DeviceRequestEventArgs(string requestData)
        {
            // Only RequestType and RequestData are copied from the parsed object; DataEncoding is
            // left unset on this instance.
            var json = Json.Json.FromJson<DeviceRequestEventArgs>(requestData);

            this.RequestType = json.RequestType;

            //TRY TO DECODE B64
            //IF FAILS RETURN ORIGINAL DATA

            try
            {
                if (json.IsNotB64)
                {
                    this.RequestData = json.RequestData;
                }
                else
                {
                    // Latin1 maps each decoded byte to one character, and each LF then becomes
                    // CRLF; for example, decoded text "a\nb" gives "a\r\nb".
                    this.RequestData = System.Text.Encoding.GetEncoding("Latin1").GetString(Convert.FromBase64String(json.RequestData)).Replace("\n", "\r\n");
                }
            }
            catch
            {
                // Any failure, such as text that is not valid Base64, keeps the raw RequestData
                // unchanged.
                this.RequestData = json.RequestData;
            }
        }
    }
}
