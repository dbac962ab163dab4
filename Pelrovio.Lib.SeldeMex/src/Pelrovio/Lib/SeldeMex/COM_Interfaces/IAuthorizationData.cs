/*
 * Request data for an authorization, exposed over COM. Sale items are read through the get-only
 * SaleItemsCollection array and appended one at a time with AddSaleItem, since the interface
 * offers no setter for the array.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("6B9AF2C5-74BD-4138-B436-E1410F94D0D3")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IAuthorizationData
    {
        string RequestID { get; set; }

        string WorkstationID { get; set; }

        string ApplicationSender { get; set; }


        Pelrovio.Lib.SeldeMex.COM_Classes.PosData PosData { get; set; }
        Pelrovio.Lib.SeldeMex.COM_Classes.TotalAmount TotalAmount { get; set; }
        Pelrovio.Lib.SeldeMex.COM_Classes.SaleItem[] SaleItemsCollection { get; }
        void AddSaleItem(SaleItem item);
    }
}
