/*
 * Card fields exposed over COM as read-write strings, including PAN, its print form, Track2,
 * expiry date and issuer code; no type or format is enforced, so ExpiryDate carries whatever text
 * the implementer stores.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("915173B1-2D8F-4C29-8F5E-173B5AF7A905")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ICard
    {
        string ClientName { get; set; }
        string PAN { get; set; }
        string LicensePlate { get; set; }
        string Track2 { get; set; }
        string PANprint { get; set; }
        string CustomerCode { get; set; }
        string ExpiryDate { get; set; }
        string Holder { get; set; }
        string IssuerCode { get; set; }

        string Circuit { get; set; }

    }
}
