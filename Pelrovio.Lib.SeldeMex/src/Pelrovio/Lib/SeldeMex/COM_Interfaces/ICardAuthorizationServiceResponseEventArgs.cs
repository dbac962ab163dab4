/*
 * Response arguments for card authorization: an integer error code with its description plus
 * CardAuthorizationData. ErrorCode is a plain int, not the ErrorCode enum.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("5E40A702-909A-4B21-98DF-927E34F681F5")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ICardAuthorizationServiceResponseEventArgs
    {
        int ErrorCode { get; set; }
        string ErrorDescription { get; set; }
        CardAuthorizationData CardAuthorizationData { get; set; }

    }
}
