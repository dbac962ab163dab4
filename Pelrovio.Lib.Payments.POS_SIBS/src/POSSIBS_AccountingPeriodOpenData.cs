/*
 * Holds the result of opening an accounting period, or one pending open record. FromError builds
 * an instance with only an error code and message, and PopulateFromHash fills the data fields from
 * a reply hashtable.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    using System.Collections;

    public class POSSIBS_AccountingPeriodOpenData
    {
        public static POSSIBS_AccountingPeriodOpenData FromError(PossibsResponse r)
        {
            return new POSSIBS_AccountingPeriodOpenData { ErrorCode = r.ErrorCode, ErrorMessage = r.ErrorMessage };
        }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string Receipt { get; set; }

        public string TpaNumber { get; set; }

        public string PeriodNumber { get; set; }

        public string TransactionNumber { get; set; }

        public string MessageNumber { get; set; }

        public string TransactionDate { get; set; }

        public string TransactionTime { get; set; }

        public string PeriodState { get; set; }

        public string FileId { get; set; }

        public void PopulateFromHash(Hashtable ht)
        {
            // A null hashtable is accepted and leaves every field set here empty. PeriodState and
            // the error fields are never assigned here, so records filled this way keep
            // PeriodState null.
            this.TpaNumber = Helpers.GetString(ht, "tpa_number");
            this.PeriodNumber = Helpers.GetString(ht, "period_number");
            this.TransactionNumber = Helpers.GetString(ht, "transaction_number");
            this.MessageNumber = Helpers.GetString(ht, "message_number");
            this.TransactionDate = Helpers.GetString(ht, "transaction_date");
            this.TransactionTime = Helpers.GetString(ht, "transaction_time");
            this.Receipt = Helpers.DecodeBinaryDataString(ht, "receipt");

            this.FileId = Helpers.GetString(ht, "id");
        }
    }
}
