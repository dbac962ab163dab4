using System.Collections;

namespace Pelrovio.Lib.Payments.POS_SIBS
{
    /// <summary>
    /// Represents the remote service for exchanging payments data.
    /// </summary>
    internal interface ITerminalPaymentServices
    {
        /// <summary>
        /// Check SIBS Accounting Period State
        /// </summary>
        /// <returns>SibsCheckPeriodState response.</returns>
        Hashtable SibsCheckPeriodState();

        /// <summary>
        /// Reads SIBS pending accounting periods data
        /// </summary>
        /// <returns>SibsGetPendingPeriodsData response.</returns>
        Hashtable SibsGetPendingPeriodsData();

        /// <summary>
        /// Opens SIBS Accounting Period
        /// </summary>
        /// <returns>SibsOpenPeriod response.</returns>
        Hashtable SibsOpenPeriod();

        /// <summary>
        /// Closes SIBS Accounting Period
        /// </summary>
        /// <returns>SibsClosePeriod response.</returns>
        Hashtable SibsClosePeriod();

        /// <summary>
        /// SIBS Purchase
        /// </summary>
        /// <param name="request">Request parameters.</param>
        /// <returns>SibsPurchase response.</returns>
        Hashtable SibsPurchase(Hashtable request);

        /// <summary>
        /// SIBS Purchase Reversal
        /// </summary>
        /// <param name="request">Request parameters.</param>
        /// <returns>SibsRefund response.</returns>
        Hashtable SibsRefund(Hashtable request);

        /// <summary>
        /// SIBS Pay Services Order
        /// </summary>
        /// <param name="request">Request parameters.</param>
        /// <returns>SibsPayServices response.</returns>
        Hashtable SibsPayServices(Hashtable request);

        /// <summary>
        /// Erases SIBS Pending Accounting Periods Files
        /// </summary>
        /// <param name="request">SibsErasePendingPeriodsData parameters.</param>
        /// <returns>SibsErasePendingPeriodsData response.</returns>
        Hashtable SibsErasePendingPeriodsData(Hashtable request);

        #region EMIS METHODS

        /// <summary>
        /// Check EMIS Accounting Period State
        /// </summary>
        /// <returns>EMISCheckPeriodState response.</returns>
        Hashtable EMISCheckPeriodState();


        /// <summary>
        /// Reads EMIS pending accounting periods data
        /// </summary>
        /// <returns>EMISGetPendingPeriodsData response.</returns>
        Hashtable EMISGetPendingPeriodsData();

        
        /// <summary>
        /// Opens EMIS Accounting Period
        /// </summary>
        /// <returns>EMISOpenPeriod response.</returns>
        Hashtable EMISOpenPeriod();


        /// <summary>
        /// Closes EMIS Accounting Period
        /// </summary>
        /// <returns>EMISClosePeriod response.</returns>
        Hashtable EMISClosePeriod();


        /// <summary>
        /// EMIS Purchase
        /// </summary>
        /// <param name="request">Request parameters.</param>
        /// <returns>EMISPurchase response.</returns>
        Hashtable EMISPurchase(Hashtable request);

        /// <summary>
        /// EMIS Agile Purchase
        /// </summary>
        /// <param name="request">Request parameters.</param>
        /// <returns>EMISPurchaseAgile response.</returns>
        Hashtable EMISPurchaseAgile(Hashtable request);


        /// <summary>
        /// Erases EMIS Pending Accounting Periods Files
        /// </summary>
        /// <param name="request">EMISErasePendingPeriodsData parameters.</param>
        /// <returns>EMISErasePendingPeriodsData response.</returns>
        Hashtable EMISErasePendingPeriodsData(Hashtable request);


        /// <summary>
        /// Agile Card Holder Verification
        /// </summary>
        /// <param name="request">EMISAgileCardHolderVerify parameters.</param>
        /// <returns>EMISAgileCardHolderVerification response.</returns>
        Hashtable EMISAgileCardHolderVerify(Hashtable request);

        #endregion
    }
}
