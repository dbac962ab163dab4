/*
 * Options for a SIBSCloseAccountingPeriod request, holding the single boolean
 * PrintReceiptIntTerminal.
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("BDC68F8A-A267-49AF-8CCF-94C34A6B9052")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceRequestCloseAccountingPeriodData
    {
        bool PrintReceiptIntTerminal { get; set; }
    }
}
