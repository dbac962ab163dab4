/*
 * Period state values visible to COM; members take 0, 1 and 2 in order.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    [Guid("DCE59858-EED2-4313-B310-75C5B2084D28")]
    [ComVisibleAttribute(true)]
    public enum ESibsPeriodState
    {
        /// <summary>
        /// Value 0, so a default-initialized field reads as Unknown.
        /// </summary>
        Unknown,
        Opened,
        Closed
    }
}
