/*
 * Result of listing pending period records: an error code and message, plus the open and close
 * records returned by the server.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    using System.Collections.Generic;

    public class POSSIBS_PendingAccountingPeriodsData
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public List<POSSIBS_AccountingPeriodCloseData> CloseAccountingPeriodsData { get; set; }

        public List<POSSIBS_AccountingPeriodOpenData> OpenAccountingPeriodsData { get; set; }

        /// <summary>
        /// Starts as a success with empty lists, so callers can add to them and iterate them
        /// without null checks.
        /// </summary>
        public POSSIBS_PendingAccountingPeriodsData()
        {
            ErrorCode = 0;
            ErrorMessage = string.Empty;
            CloseAccountingPeriodsData = new List<POSSIBS_AccountingPeriodCloseData>();
            OpenAccountingPeriodsData = new List<POSSIBS_AccountingPeriodOpenData>();
        }
    }
}
