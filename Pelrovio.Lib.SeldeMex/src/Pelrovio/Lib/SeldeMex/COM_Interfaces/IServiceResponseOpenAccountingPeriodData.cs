using System;

namespace Pelrovio.Lib.SeldeMex.COM_Interfaces
{
    /// <summary>
    /// Result of opening an accounting period.
    /// </summary>
    [System.Runtime.InteropServices.Guid("241BE2A5-1915-448D-9768-00205E20EC2D")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IServiceResponseOpenAccountingPeriodData
    {
        string Receipt { get; set; }

        // fleet3 implementation doesn't specify how it gets this data
        // sibs spec requires this info but doesn't specify how it gets this data
        string TpaNumber { get; set; }

        string PeriodNumber { get; set; }
        string TransactionNumber { get; set; }
        string MessageNumber { get; set; }

        string TransactionDate { get; set; }
        string TransactionTime { get; set; }

        COM_Enums.ESibsPeriodState PeriodState { get; set; }

        // File Id of the package that closes the PGI.
        string FileId { get; set; }
    }
}
