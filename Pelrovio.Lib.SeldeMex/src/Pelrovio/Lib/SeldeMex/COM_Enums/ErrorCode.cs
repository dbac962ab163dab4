/*
 * COM-visible error codes, with small non-negative values 0 to 2 and a separate negative block
 * from -9000 down to -9003.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    [Guid("BE76AB10-1598-40A3-92D7-78685E9835E0")]
    [ComVisibleAttribute(true)]
    public enum ErrorCode
    {   
        ErrorNone = 0,
        ErrorBusy = 1,
        ErrorException = 2,

        /// <summary>
        /// The negative block is numbered explicitly, and COM clients see these integers, so
        /// existing numbers must stay as they are.
        /// </summary>
        ErrorNoResponse = -9000,
        ErrorInvalidRequest = -9001,
        ErrorExceptionHandlingRequest = -9002,
        ErrorServiceNotImplemented = -9003        
    }
}
