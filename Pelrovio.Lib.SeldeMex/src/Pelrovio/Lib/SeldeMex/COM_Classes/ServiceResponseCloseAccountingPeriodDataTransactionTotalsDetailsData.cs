/*
 * Holds one row of the by-acquirer totals of a closed accounting period: a description, a
 * transaction count, the total amount and the total commission amount, rendered as JSON by
 * ToString. The constructor starts the text empty and the numbers at zero, and the three numbers
 * can never be null, so they are written even when zero.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("B19AE920-5D29-415E-8BA0-5F7460630246")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData : COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Description { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public int TotalTransactions { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public decimal TotalAmount { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public decimal TotalCommissionAmount { get; set; }

        public ServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData()
        {
            this.Description = string.Empty;
            this.TotalTransactions = 0;
            this.TotalAmount = 0;
            this.TotalCommissionAmount = 0;
        }

        public override string ToString()
        {
            return Json.Json.ToJsonPretty(this);
        }
    }
}
