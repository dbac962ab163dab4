/*
 * Holds the result of closing an accounting period, or one pending close record. It carries the
 * identifying numbers, date and time text, the signed merchant total, the decoded receipt, and
 * per-type transaction and commission statistics. FromError builds an instance with only an error
 * code and message. PopulateFromHash fills every data field from a reply hashtable and leaves the
 * error fields untouched.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    using System.Collections;
    using System.Collections.Generic;

    public class POSSIBS_AccountingPeriodCloseData
    {
        /// <summary>
        /// Copies only the code and message into a new instance; all data fields and both
        /// statistics lists stay null.
        /// </summary>
        public static POSSIBS_AccountingPeriodCloseData FromError(PossibsResponse r)
        {
            return new POSSIBS_AccountingPeriodCloseData { ErrorCode = r.ErrorCode, ErrorMessage = r.ErrorMessage };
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

        public decimal TotalMerchantAmount { get; set; }

        public List<POSSIBS_AccountingPeriodCloseTransactionsData> TransactionsStatistics { get; set; }

        public List<POSSIBS_AccountingPeriodCloseCommissionsData> CommissionsStatistics { get; set; }

        public string FileId { get; set; }

        public void PopulateFromHash(Hashtable ht)
        {
            this.TpaNumber = Helpers.GetString(ht, "tpa_number");
            this.PeriodNumber = Helpers.GetString(ht, "period_number");
            this.TransactionNumber = Helpers.GetString(ht, "transaction_number");
            this.MessageNumber = Helpers.GetString(ht, "message_number");
            this.TransactionDate = Helpers.GetString(ht, "transaction_date");
            this.TransactionTime = Helpers.GetString(ht, "transaction_time");
            // The sign comes from total_amount_signal: "1234" with "-" gives -12.34.
            this.TotalMerchantAmount = Helpers.GetSibsAmount(ht, "total_merchant_amount", "total_amount_signal");

            this.Receipt = Helpers.DecodeBinaryDataString(ht, "receipt");
            // The id entry is read only in this method, so FileId is set only for records filled
            // here, such as those from the pending periods call.
            this.FileId = Helpers.GetString(ht, "id");

            // ht must not be null: the helper reads above accept null, but these direct lookups
            // throw NullReferenceException.
            var transactionData = ht["trx_details"] as ArrayList;
            var commissionData = ht["commission_details"] as ArrayList;

            // Both lists are replaced on every call, so they are non-null afterwards and never
            // keep items from an earlier call.
            this.TransactionsStatistics = new List<POSSIBS_AccountingPeriodCloseTransactionsData>();
            this.CommissionsStatistics = new List<POSSIBS_AccountingPeriodCloseCommissionsData>();

            if (transactionData != null)
            {
                for (int i = 0; i < transactionData.Count; i++)
                {
                    // Items are cast directly, so an entry that is not a hashtable throws
                    // InvalidCastException.
                    Hashtable currentItem = (Hashtable)transactionData[i];
                    POSSIBS_AccountingPeriodCloseTransactionsData currentPeriodTranData = new POSSIBS_AccountingPeriodCloseTransactionsData();

                    currentPeriodTranData.Description = Helpers.GetString(currentItem, "description");
                    currentPeriodTranData.TotalTransactions = Helpers.GetInt32(currentItem, "total_transactions");
                    // Transaction totals have no sign entry; commission totals below read separate
                    // signs for the amount and the commission.
                    currentPeriodTranData.TotalAmount = Helpers.GetSibsAmount(currentItem, "total_amount", null);

                    this.TransactionsStatistics.Add(currentPeriodTranData);
                }
            }

            if (commissionData != null)
            {
                for (int i = 0; i < commissionData.Count; i++)
                {
                    Hashtable currentItem = (Hashtable)commissionData[i];
                    POSSIBS_AccountingPeriodCloseCommissionsData currentPeriodCommissionData = new POSSIBS_AccountingPeriodCloseCommissionsData();

                    currentPeriodCommissionData.Description = Helpers.GetString(currentItem, "description");
                    currentPeriodCommissionData.TotalTransactions = Helpers.GetInt32(currentItem, "total_transactions");
                    currentPeriodCommissionData.TotalAmount = Helpers.GetSibsAmount(currentItem, "total_amount", "total_amount_signal");
                    currentPeriodCommissionData.TotalCommissionAmount = Helpers.GetSibsAmount(currentItem, "total_commission_amount", "total_commission_signal");
                    this.CommissionsStatistics.Add(currentPeriodCommissionData);
                }
            }
        }
    }
}
