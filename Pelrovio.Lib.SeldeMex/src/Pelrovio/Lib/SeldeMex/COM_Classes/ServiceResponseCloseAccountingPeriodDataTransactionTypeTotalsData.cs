/*
 * Holds one row of the by-type totals of a closed accounting period: a description, the number of
 * transactions and their total amount, rendered as JSON by ToString. It matches the by-acquirer
 * rows except that it has no commission amount; the constructor starts the text empty and both
 * numbers at zero, and the numbers are written even when zero.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("B5401F16-A809-485A-9245-0E0A9C92877A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData : COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Description { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public int TotalTransactions { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public decimal TotalAmount { get; set; }

        public ServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData()
        {
            this.Description = string.Empty;
            this.TotalTransactions = 0;
            this.TotalAmount = 0;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
