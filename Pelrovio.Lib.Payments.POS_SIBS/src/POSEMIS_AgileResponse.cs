/*
 * Outcome of a cardholder verification call: error code, message and three hash strings.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    public class POSEMIS_AgileResponse
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string Hash1 { get; set; }

        public string Hash2 { get; set; }

        public string Hash3 { get; set; }
    }
}
