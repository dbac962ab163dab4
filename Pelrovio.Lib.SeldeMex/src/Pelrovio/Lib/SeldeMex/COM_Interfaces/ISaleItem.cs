/*
 * One sold item, added to purchase or authorization data through AddSaleItem. Each decimal
 * property is marshaled as the COM CURRENCY type rather than DECIMAL, so COM clients read them as
 * CY values.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Enums;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("0CDC5569-9CB4-41DD-82ED-8623BB44EE69")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ISaleItem
    {
        string ItemId { get; set; }

        string ProductCode { get; set; }


        decimal Amount
        {
            // UnmanagedType.Currency maps to OLE CY, a 64-bit integer scaled by 10,000: 12.3456
            // crosses as 123456, and digits past the fourth decimal place do not survive.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// EA is value 0 of UnitOfMeasureCode, so an unset unit reads as EA.
        /// </summary>
        UnitOfMeasureCode UnitMeasure { get; set; }

        decimal UnitPrice
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Same CURRENCY marshaling, so a quantity such as 1.2345 keeps four decimals at most
        /// across COM.
        /// </summary>
        decimal Quantity
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        string Description { get; set; }
        string VatCode { get; set; }
        /// <summary>
        /// VatValue is a string while VatPercentage is a decimal; nothing here ties the two
        /// together.
        /// </summary>
        string VatValue { get; set; }


        decimal VatPercentage
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }
    }
}
