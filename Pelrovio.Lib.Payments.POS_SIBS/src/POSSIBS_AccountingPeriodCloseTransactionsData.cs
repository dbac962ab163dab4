namespace Pelrovio.Lib.Payments.POS_SIBS
{
    /// <summary>
    /// Count and unsigned total for one transaction type at period close.
    /// </summary>
    public class POSSIBS_AccountingPeriodCloseTransactionsData
    {
        /// <summary>
        /// Para que tipo de transação se aplica
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Quantidades
        /// </summary>
        public int TotalTransactions { get; set; }

        /// <summary>
        /// Montantes
        /// </summary>
        public decimal TotalAmount { get; set; }
    }
}
