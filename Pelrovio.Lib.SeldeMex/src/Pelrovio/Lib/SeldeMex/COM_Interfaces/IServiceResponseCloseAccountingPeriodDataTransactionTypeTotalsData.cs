/*
 * One per-type line of a closed period's totals, held in TransactionTotalsByType. It matches the
 * acquirer details type without the commission field.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("73236A6B-54A9-4257-9E57-83D8EFAA1E6D")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponseCloseAccountingPeriodDataTransactionTypeTotalsData
    {
        string Description { get; set; }
        int TotalTransactions { get; set; }

        decimal TotalAmount
        {
            // CURRENCY marshaling keeps four decimal places: 10.005 crosses unchanged, 10.00005
            // does not.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }
    }
}
