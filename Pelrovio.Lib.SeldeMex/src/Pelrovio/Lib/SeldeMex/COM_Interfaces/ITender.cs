/*
 * Tender with its Authorization and its restriction codes, which are read from a get-only array
 * and appended through AddRestrictionCodes.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Classes;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("DD7942DE-0EC1-4BF1-8B52-0B5A2E97ED12")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ITender
    {
        string[] RestrictionCodes { get; }
        Authorization Authorization { get; set; }
        /// <summary>
        /// A float, so it marshals as a 4-byte COM R4, not CURRENCY.
        /// </summary>
        float TotalAmount { get; set; }
        void AddRestrictionCodes(string item);
    }
}
