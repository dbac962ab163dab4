/*
 * Carries the result of a service request back to a COM client: message and request type, overall
 * result, an integer error code with message, the echoed sender, workstation, POP and request ids,
 * private data, and one payload slot each for close, open, pending-periods and check-period-state
 * data. The parameterless constructor marks the message as a ServiceResponse and sets the strings
 * to empty text, leaving the payloads null so they stay out of the JSON. The second constructor
 * builds on it to report a SeldeMexGlobalError. ToString writes the object as JSON with enum
 * values as their names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("756E9082-85BD-460F-8E7E-E4C133A36847")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponse : IServiceResponse
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public SeldeMex_MessageType MessageType { get; set; }

        /// <summary>
        /// RequestType and OverallResult are set by neither constructor and stay at their enum's
        /// zero value until assigned.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public ServiceRequestType RequestType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public RequestResultType OverallResult { get; set; }

        /// <summary>
        /// A plain int, so the error code is written even when it is 0, unlike the null payloads.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public int ErrorCode { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public string ErrorMessage { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string ApplicationSender { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public string WorkstationID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public string POPID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public string RequestID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 10)]
        public string PrivateData { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 11)]
        public IServiceResponseCloseAccountingPeriodData CloseAccountingPeriodData { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 12)]
        public IServiceResponseOpenAccountingPeriodData OpenAccountingPeriodData { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 13)]
        public IServiceResponsePendingAccountingPeriodsData ResponseData_PendingAccountingPeriods { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 14)]
        public IServiceResponseCheckPeriodStateData ResponseDataSibsCheckAccountingPeriodState { get; set; }

        public ServiceResponse()
        {
            this.MessageType = SeldeMex_MessageType.ServiceResponse;
            this.ErrorMessage = string.Empty;
            this.ApplicationSender = string.Empty;
            this.WorkstationID = string.Empty;
            this.POPID = string.Empty;
            this.RequestID = string.Empty;
            this.PrivateData = string.Empty;
        }

        /// <summary>
        /// Chaining to this() applies the defaults first, so only the code and message differ; a
        /// null error throws when its ErrorCode is read, and a null ErrorDescription leaves
        /// ErrorMessage null and so absent from the JSON.
        /// </summary>
        public ServiceResponse(SeldeMexGlobalError error)
            : this()
        {
            this.ErrorCode = error.ErrorCode;
            this.ErrorMessage = error.ErrorDescription;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
