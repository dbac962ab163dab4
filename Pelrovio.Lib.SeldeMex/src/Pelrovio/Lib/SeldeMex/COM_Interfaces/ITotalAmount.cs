/*
 * Amount block used as TotalAmount by purchase and authorization data: current value, original
 * amount, currency and description.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Enums;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("C6CBA851-C61E-41B3-A2E8-4C24658D377D")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ITotalAmount
    {
        decimal Value
        {
            // With CURRENCY marshaling the value crosses COM as a 64-bit integer scaled by 10,000,
            // so 25.50 travels as 255000.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        decimal OriginalAmount
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            get;
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Currency)]
            set;
        }

        /// <summary>
        /// Defaults to ADP, the first CurrencyCode member (value 0), if never set.
        /// </summary>
        CurrencyCode Currency { get; set; }

        string Description { get; set; }
    }
}
