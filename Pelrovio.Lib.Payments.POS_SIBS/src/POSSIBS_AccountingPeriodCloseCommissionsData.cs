namespace Pelrovio.Lib.Payments.POS_SIBS
{
    /// <summary>
    /// Signed totals for one commission category at period close.
    /// </summary>
    public class POSSIBS_AccountingPeriodCloseCommissionsData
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

        /// <summary>
        /// Comissão
        /// </summary>
        public decimal TotalCommissionAmount { get; set; }
    }
}
