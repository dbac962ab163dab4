/*
 * Carries the single option of a close-accounting-period request, whether to print a receipt in
 * the terminal, and renders it as JSON. PrintReceiptIntTerminal is a bool, so it starts false and,
 * since it can never be null, the null-ignore setting never drops it.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("5CE6E720-0166-4362-8D11-2BA310E3B1EE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceRequestCloseAccountingPeriodData : COM_Interfaces.IServiceRequestCloseAccountingPeriodData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public bool PrintReceiptIntTerminal { get; set; }

        public ServiceRequestCloseAccountingPeriodData()
        {
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
