/*
 * Receipt print settings: a local-print flag, an alignment string, and header and footer lines.
 * Headers and Footers are get-only arrays, so lines go in through AddHeaderLine and AddFooterLine.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("B7242A57-3C1B-454B-8138-2329634F64CD")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPrintData
    {
        bool PrintLocally { get; set; }
        string PrintAlignment { get; set; }
        string[] Headers { get; }
        void AddHeaderLine(string line);
        string[] Footers { get; }
        void AddFooterLine(string line);
    }
}
