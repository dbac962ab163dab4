/*
 * Groups the accounting period closures and opens that are still pending, as two arrays of the
 * close and open response data, for a COM client and for JSON output. The constructor sets
 * nothing, so both arrays start null and neither key appears in the JSON until assigned.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("F6DB87E2-8D15-4914-A6EA-01A6A6B8CB9C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponsePendingAccountingPeriodsData : IServiceResponsePendingAccountingPeriodsData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public IServiceResponseCloseAccountingPeriodData[] AccountingPeriodClosures { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public IServiceResponseOpenAccountingPeriodData[] AccountingPeriodOpens { get; set; }

        public ServiceResponsePendingAccountingPeriodsData()
        {
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
