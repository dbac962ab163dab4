using System;
using System.Xml.Serialization;

namespace OPI.XSDS
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.nrf-arts.org/IXRetail/namespace")]
    public enum CardRequestType {
        /// <remarks/>
        CardPayment,
        /// <remarks/>
        CardSwipe,
        /// <remarks/>
        LoyaltySwipe,
        /// <remarks/>
        CardPaymentLoyaltyAward,
        /// <remarks/>
        LoyaltyAward,
        /// <remarks/>
        CardPreAuthorisation,
        /// <remarks/>
        CardFinancialAdvice,
        /// <remarks/>
        CardPreAuthorisationLoyaltySwipe,
        /// <remarks/>
        CardFinancialAdviceLoyaltyAward,
        /// <remarks/>
        LoyaltyRedemption,
        /// <remarks/>
        CardPaymentLoyaltyRedemption,
        /// <remarks/>
        PaymentReversal,
        /// <remarks/>
        PaymentLoyaltyReversal,
        /// <remarks/>
        PaymentRefund,
        /// <remarks/>
        PaymentLoyaltyRefund,
        /// <remarks/>
        LoyaltyAwardReversal,
        /// <remarks/>
        LoyaltyRedemptionReversal,
        /// <remarks/>
        LoyaltyBalanceQuery,
        /// <remarks/>
        LoyaltyLinkCard,
        /// <remarks/>
        LoyaltyPointsTransfer,
        /// <remarks/>
        PINchange,
        /// <remarks/>
        TicketReprint,
        /// <remarks/>
        StoreValueInCard,
        /// <remarks/>
        RefundValueFromCard,
        /// <remarks/>
        CardActivate,
        /// <remarks/>
        CardStop,
        /// <remarks/>
        CardBalanceQuery,
        /// <remarks/>
        RepeatLastMessage,
        /// <remarks/>
        AbortRequest,
    }
}
