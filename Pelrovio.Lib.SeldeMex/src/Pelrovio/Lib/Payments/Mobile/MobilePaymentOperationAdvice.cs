using System;

namespace Pelrovio.Lib.Payments.Mobile
{
    /// <summary>
    /// Advice text shown to the customer while a mobile payment runs.
    /// </summary>
    public class MobilePaymentOperationAdvice : EventArgs
    {
        public string Message { get; set; }
    }
}
