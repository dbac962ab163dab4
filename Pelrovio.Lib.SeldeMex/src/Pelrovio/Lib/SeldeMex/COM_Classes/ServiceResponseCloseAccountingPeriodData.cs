/*
 * Holds the outcome of closing an accounting period for a COM client: the receipt text,
 * identifying numbers, date and time as strings, a file id, the total merchant amount, and two
 * arrays of totals, one by transaction type and one by acquirer. The constructor sets the strings
 * to empty text but leaves both arrays null, so they are omitted from the JSON until filled, while
 * TotalMerchantAmount starts at 0 and is written as 0. ToString renders the JSON with escaped line
 * breaks turned into real ones, so the receipt reads as printed.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Classes
{
    [Guid("26F8AA02-4BF4-4DA3-86D1-D6BD2A93C89E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ServiceResponseCloseAccountingPeriodData : COM_Interfaces.IServiceResponseCloseAccountingPeriodData
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string Receipt { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string TpaNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string PeriodNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public string TransactionNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public string MessageNumber { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 6)]
        public string TransactionDate { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 7)]
        public string TransactionTime { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 8)]
        public string FileId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 9)]
        public decimal TotalMerchantAmount { get; set; }

        /// <summary>
        /// Elements are typed by interface, so any object implementing it can be stored, such as
        /// ServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 10)]
        public COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData[] TransactionTotalsByType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, Order = 11)]
        public COM_Interfaces.IServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData[] TransactionTotalsByAcquirer { get; set; }

        public ServiceResponseCloseAccountingPeriodData()
        {
            this.Receipt = string.Empty;
            this.TpaNumber = string.Empty;
            this.PeriodNumber = string.Empty;
            this.TransactionNumber = string.Empty;
            this.MessageNumber = string.Empty;
            this.TransactionDate = string.Empty;
            this.TransactionTime = string.Empty;
            this.FileId = string.Empty;
        }

        public override string ToString()
        {
            // For example, a Receipt of "TOTAL\nOK" prints over two lines.
            return Json.Json.ToJsonPretty(this).Replace(@"\n", "\n");
        }
    }
}
