namespace Pelrovio.Lib.SeldeMex
{
    /// <summary>
    /// Kind of a queued terminal operation; EpsClient maps each one to its handlers.
    /// </summary>
    internal enum PayloadType
    {
        PrioCardPurchase,
        PrioRedeMaisCardPurchase,
        LocalCreditPurchase,
        SIBSPurchase,
        SIBSRefund,
        SIBSPayServices,
        EMISPurchase,
        MbWayPurchase,
        MbWayPurchaseCancel,
        MbWayRefund,
        MbWayPreAuthorization,
        MbWayPreAuthorizationCancel,
        MbWayFinancialAdvice,
        ServiceRequest,
        GallitPurchase,
        GalpFrotaPaxPurchase,
        GalpFrotaPaxAuthorization
    }
}
