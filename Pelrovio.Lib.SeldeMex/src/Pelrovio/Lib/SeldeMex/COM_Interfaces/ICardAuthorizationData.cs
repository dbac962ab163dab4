/*
 * Pairs a Tender with a Terminal, both COM_Classes types;
 * ICardAuthorizationServiceResponseEventArgs carries it as CardAuthorizationData.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("76F06FCA-8BB2-4EE8-8F7C-F56E64702F52")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ICardAuthorizationData
    {
        Tender Tender { get; set; }

        Terminal Terminal { get; set; }
    }
}
