/*
 * Result returned when one of the IEpsClient request methods starts: an ErrorCode enum value, its
 * message and a request identifier, all read-write.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("315568FC-8E80-4EE9-9C7A-C02FAF303A90")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IAsyncRequestStartInfo
    {
        Pelrovio.Lib.SeldeMex.COM_Enums.ErrorCode ErrorCode { get; set; }
        string ErrorMessage { get; set; }
        string RequestId { get; set; }

    }
}
