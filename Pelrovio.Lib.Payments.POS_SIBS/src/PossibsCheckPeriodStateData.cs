/*
 * Extends PossibsResponse with the terminal, period, transaction and message numbers and the
 * period state flag filled by the period state check.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    public class PossibsCheckPeriodStateData : PossibsResponse
    {
        public string TpaNumber { get; set; }

        public string PeriodNumber { get; set; }

        public string TransactionNumber { get; set; }

        public string MessageNumber { get; set; }

        public string PeriodState { get; set; }

        /// <summary>
        /// Every string starts empty, so an instance returned for a server error has no null
        /// fields.
        /// </summary>
        public PossibsCheckPeriodStateData()
        {
            ErrorCode = 0;
            ErrorMessage = string.Empty;
            TpaNumber = string.Empty;
            PeriodNumber = string.Empty;
            TransactionNumber = string.Empty;
            MessageNumber = string.Empty;
            PeriodState = string.Empty;
        }

        public static PossibsCheckPeriodStateData FromError(PossibsResponse r)
        {
            // Returns the derived type carrying r's code and message, with all other fields empty.
            return new PossibsCheckPeriodStateData { ErrorCode = r.ErrorCode, ErrorMessage = r.ErrorMessage };
        }
    }
}
