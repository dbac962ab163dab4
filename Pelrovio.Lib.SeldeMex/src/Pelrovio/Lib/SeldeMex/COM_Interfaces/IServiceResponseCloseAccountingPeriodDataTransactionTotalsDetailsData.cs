/*
 * One per-acquirer line of a closed period's totals, held in TransactionTotalsByAcquirer: a
 * description, a transaction count, a total amount and a commission amount.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    // sibs
    [System.Runtime.InteropServices.Guid("D801F7A6-40F3-4286-9443-E2448BC6400F")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponseCloseAccountingPeriodDataTransactionTotalsDetailsData
    {
        string Description { get; set; }
        /// <summary>
        /// The count is a 32-bit int; both amounts are decimals marshaled as OLE CURRENCY.
        /// </summary>
        int TotalTransactions { get; set; }

        decimal TotalAmount
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Same CURRENCY marshaling as TotalAmount, so a commission of 0.12345 arrives with four
        /// decimals at most.
        /// </summary>
        decimal TotalCommissionAmount
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }
    }
}
