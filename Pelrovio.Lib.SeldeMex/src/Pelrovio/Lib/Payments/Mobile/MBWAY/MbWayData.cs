namespace Pelrovio.Lib.Payments.Mobile.MBWAY
{
    /// <summary>
    /// Ok, a code of the service, or one of the local failures below (the PossibsResponse codes).
    /// </summary>
    public enum EMbWayError
    {
        Ok = 0,
        ResponseProcessingError = -2097,
        CommunicationError = -2098,
        InvalidResponse = -2099
    }

    public class MbWayAuthorizationResponse
    {
        public string MechantOperationId { get; set; }

        public string PosId { get; set; }
    }

    public class MbWayAuthorization
    {
        public EMbWayError ErrorCode { get; set; }

        public string ErrorDescription { get; set; }

        public MbWayAuthorizationResponse AuthorizationResponse { get; set; }
    }

    public class MbWayFinancialAdviceResponse
    {
        public EMbWayError ErrorCode { get; set; }

        public string Message { get; set; }

        public string MechantOperationId { get; set; }

        public string PosId { get; set; }
    }
}
