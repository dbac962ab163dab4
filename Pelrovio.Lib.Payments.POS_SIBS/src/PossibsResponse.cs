/*
 * Base error code and message pair, with three shared instances for invalid replies, communication
 * failures and reply processing failures.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    public class PossibsResponse
    {
        /// <summary>
        /// These instances are returned directly by some calls and have public setters, so changing
        /// a returned object changes it for every later caller.
        /// </summary>
        public static readonly PossibsResponse InvalidResponse = new PossibsResponse
        {
            ErrorCode = -2099,
            ErrorMessage = "INVALID RESPONSE"
        };

        public static readonly PossibsResponse CommError = new PossibsResponse
        {
            ErrorCode = -2098,
            ErrorMessage = "ERRO DE COMUNICAÇÃO"
        };

        public static readonly PossibsResponse ResponseProcessingError = new PossibsResponse
        {
            ErrorCode = -2097,
            ErrorMessage = "ERRO A PROCESSAR RESPOSTA"
        };

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
