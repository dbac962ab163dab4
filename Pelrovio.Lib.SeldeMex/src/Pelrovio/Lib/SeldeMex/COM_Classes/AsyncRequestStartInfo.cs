/*
 * Carries the outcome of starting an asynchronous request to COM clients: an error code with its
 * message and the request id, which ToString renders as JSON. The constructor starts from
 * ErrorCode.ErrorNone with empty strings, so a fresh instance reads as a start with no error and
 * no id yet; the null-ignore setting drops only null values, so empty strings still appear in the
 * JSON.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("FF028948-375C-46C4-A65A-4C1B830BCC72")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class AsyncRequestStartInfo : IAsyncRequestStartInfo
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public ErrorCode ErrorCode { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string ErrorMessage { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string RequestId { get; set; }

        public AsyncRequestStartInfo()
        {
            this.ErrorCode = ErrorCode.ErrorNone;
            this.ErrorMessage = string.Empty;
            this.RequestId = string.Empty;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
