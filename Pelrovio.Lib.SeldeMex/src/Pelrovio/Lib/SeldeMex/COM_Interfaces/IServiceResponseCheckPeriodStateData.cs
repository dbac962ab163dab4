/*
 * Returned as IServiceResponse.ResponseDataSibsCheckAccountingPeriodState: TPA, period,
 * transaction and message numbers as strings, plus a PeriodState whose default is Unknown (value
 * 0).
 */
using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    [System.Runtime.InteropServices.Guid("1A461A6C-476B-4DCD-B01C-735DE8F06605")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponseCheckPeriodStateData
    {
        string TpaNumber { get; set; }
        string PeriodNumber { get; set; }
        string TransactionNumber { get; set; }
        string MessageNumber { get; set; }
        COM_Enums.ESibsPeriodState PeriodState { get; set; }
    }
}
