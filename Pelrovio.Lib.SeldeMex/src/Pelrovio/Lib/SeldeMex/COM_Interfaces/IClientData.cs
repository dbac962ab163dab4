/*
 * Client and card details as read-write COM strings. Mileage and CardExpirityDate are strings as
 * well, so any numeric or date parsing happens outside this interface.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("DD55BDC0-4742-427A-830E-8A0EAC03096D")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IClientData
    {
        string CardPan { get; set; }
        string CardIssuerCode { get; set; }
        string CardExpirityDate { get; set; }
        string DriverId { get; set; }
        string Mileage { get; set; }
        string ClientName { get; set; }
        string LicensePlate { get; set; }
        string CardHolder { get; set; }
        string CustomerCode { get; set; }
    }
}
