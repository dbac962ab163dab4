/*
 * Close-of-period data used by IServiceResponse.CloseAccountingPeriodData and, as an array, by
 * IServiceResponsePendingAccountingPeriodsData.AccountingPeriodClosures. Identifiers, dates and
 * times are strings, the merchant total is a CURRENCY-marshaled decimal, and two arrays break the
 * totals down by type and by acquirer.
 */
using System;
using System.Linq;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("39CB526B-35C9-4473-9A51-C8797AF454E5")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponseCloseAccountingPeriodData
    {
        // origin from sibs overall result
        string Receipt { get; set; }

        // origin from sibs package header
        string TpaNumber { get; set; }

        // origin from sibs overall result
        string PeriodNumber { get; set; }
        string TransactionNumber { get; set; }
        string MessageNumber { get; set; }
        string TransactionDate { get; set; }
        string TransactionTime { get; set; }

        // origin from sibs overall result
        string FileId { get; set; }

        // origin from tpa status
        decimal TotalMerchantAmount
        {
            // Marshaled as OLE CURRENCY, so at most four decimal places cross the COM boundary.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// These array properties have setters and no add methods, so callers replace the whole
        /// array.
        /// </summary>
        IServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData[] TransactionTotalsByType { get; set; }

        /// <summary>
        /// Per-acquirer entries use the details type, which adds TotalCommissionAmount to the
        /// description, count and amount.
        /// </summary>
        IServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData[] TransactionTotalsByAcquirer { get; set; }
    }
}
