/*
 * Input for IEpsClient.CardServiceRequestSIBSPayServices: a decimal amount plus entity and
 * reference strings. Amount uses default decimal marshaling.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("7C766599-6A0A-485A-A35B-21191FADBD40")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPayServicesData
    {
        decimal Amount { get; set; }
        string Entity { get; set; }
        string Reference { get; set; }
    }
}
