using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    /// <summary>
    /// Purchase request sent through CardServiceRequestSIBSPurchase.
    /// </summary>
    [System.Runtime.InteropServices.Guid("54AF8DD4-2235-4427-92CC-52B7D0227625")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPurchaseData
    {
        string PurchaseID { get; set; }
        string RequestType { get; set; }
        string ApplicationSender { get; set; }
        string WorkstationID { get; set; }
        string POPID { get; set; }
        string RequestID { get; set; }
        string ReferenceNumber { get; set; }

        /// <summary>
        /// PosData object with POS timestamp, Shift, Cashiwer and Transaction.
        /// </summary>
        Pelrovio.Lib.SeldeMex.COM_Classes.PosData PosData { get; set; }

        /// <summary>
        /// OriginalTransaction object (only used in AuthorizationRetry RequestType).
        /// </summary>
        Pelrovio.Lib.SeldeMex.COM_Classes.OriginalTransaction OriginalTransaction { get; set; }

        /// <summary>
        /// TotalAmount object with Amount, Original amount, currency code, etc.
        /// </summary>
        Pelrovio.Lib.SeldeMex.COM_Classes.TotalAmount TotalAmount { get; set; }

        /// <summary>
        /// Array of SaleItem objects with attributes describing the sold items.
        /// </summary>
        Pelrovio.Lib.SeldeMex.COM_Classes.SaleItem[] SaleItemsCollection { get; }

        /// <summary>
        /// Protocol specific private data
        /// </summary>
        string PrivateData { get; set; }

        /// <summary>
        /// SaleItemsCollection has no setter, so this is the only way to add items.
        /// </summary>
        void AddSaleItem(Pelrovio.Lib.SeldeMex.COM_Classes.SaleItem item);

        /// <summary>
        /// Print object
        /// </summary>
        Pelrovio.Lib.SeldeMex.COM_Classes.PrintData PrintData { get; set; }

        /// <summary>
        /// PrePaidUUID required on confirmation message
        /// </summary>
        string PrePaidUUID { get; set; }

        /// <summary>
        /// True for local print
        /// </summary>
        bool PrintLocal { get; set; }
    }
}
