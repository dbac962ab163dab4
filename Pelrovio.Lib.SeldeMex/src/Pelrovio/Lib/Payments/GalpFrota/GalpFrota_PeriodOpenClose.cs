namespace Pelrovio.Lib.Payments.GalpFrota
{
    /// <summary>
    /// Outcome of a GalpFrota period open or close: ErrorCode 0 on success, else the service's
    /// code and client message.
    /// </summary>
    public class GalpFrota_PeriodOpenClose
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
