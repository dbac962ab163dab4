/*
 * Describes a service request coming from a COM client: the request type, sender, workstation, POP
 * and request ids, free private data, and optional payloads for closing an accounting period or
 * erasing integrated Sibs periods. ToString serializes it to JSON with properties in Order
 * sequence and RequestType written as its enum name. The constructor sets the strings to empty
 * text but leaves POSdata and both payloads null, so those are left out of the JSON until a caller
 * assigns them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    /// <summary>
    /// The fixed Guid is the COM class id, and ClassInterfaceType.None gives COM no class
    /// interface, so clients reach the object only through IServiceRequest; changing the Guid
    /// breaks clients bound to the old id.
    /// </summary>
    [Guid("FB466708-1597-4B89-9F00-279FA1C7242F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceRequest : COM_Interfaces.IServiceRequest
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public IPosData POSdata { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public ServiceRequestType RequestType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string ApplicationSender { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public string WorkstationID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public string POPID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string RequestID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public string PrivateData { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public IServiceRequestCloseAccountingPeriodData CloseAccountingPeriodData { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public IServiceRequestEraseIntegratedSibsPeriodsData RequestData_EraseIntegratedSibsPeriods { get; set; }

        public ServiceRequest()
        {
            this.PrivateData = string.Empty;
            this.ApplicationSender = string.Empty;
            this.WorkstationID = string.Empty;
            this.POPID = string.Empty;
            this.RequestID = string.Empty;
            this.PrivateData = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
