/*
 * Wraps purchase data with an origin record. A non-null Uri marks the request as sent through a
 * device proxy and copies its host and port, while a null Uri marks it as direct.
 */
using System;

using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.Json;
using Newtonsoft.Json;

namespace Pelrovio.Lib.SeldeMex
{
    internal class TerminalServiceRequest
    {
        [JsonProperty(Order = 1, NullValueHandling = NullValueHandling.Ignore)]
        public RequestOrigin Origin { get; set; }


        [JsonProperty(Order = 2, NullValueHandling = NullValueHandling.Ignore)]
        public PurchaseData Data { get; set; }

        public TerminalServiceRequest(Uri uri, PurchaseData data)
        {
            this.Data = data;
            this.Origin = new RequestOrigin();

            // For example, a Uri with host h and port 8080 gives Address h and Port 8080. With a
            // null Uri, Address stays null and is left out of the JSON, and Port stays 0.
            if (uri != null)
            {
                this.Origin.IsDeviceProxy = true;
                this.Origin.Address = uri.Host;
                this.Origin.Port = uri.Port;
            }
            else
            {
                this.Origin.IsDeviceProxy = false;
            }
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
