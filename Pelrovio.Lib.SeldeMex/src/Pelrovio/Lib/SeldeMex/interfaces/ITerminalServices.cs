/*
 * Declares the operations a terminal service exposes: card and fleet purchases, MBWAY payments,
 * Sibs period and payment commands, on-screen prompts and messages, PIN block and MAC security
 * calls, printing, and status queries. Requests and replies follow three shapes: plain strings,
 * raw byte arrays, or Hashtable key/value maps. Implementers must provide every member, including
 * both GotoIdle overloads.
 */
using System.Collections;

namespace Pelrovio.Lib.SeldeMex.interfaces
{
  internal interface ITerminalServices
  {
    //XMLRPC API
    string CardServiceRequest(string request);

    string PrioCardPurchase(string request);

    string InterMarcheGalittPurchase(string request);

    string GalpFrotaPurchase(string request);

    string GalpFrotaCardAuthorization(string request);

    string LocalCreditPurchase(string request);

    /// <summary>
    /// The three MBWAY calls exchange raw byte arrays, so any encoding of request and reply is left
    /// to the caller and implementer.
    /// </summary>
    byte[] MBWAYPurchase(byte[] request);

    byte[] MBWAYCancel(byte[] request);

    byte[] MBWAYRefund(byte[] request);

    Hashtable GetNumericInput(Hashtable request);

    Hashtable DisplayQRCode(Hashtable request);

    Hashtable DisplayMessage(Hashtable request);

    Hashtable GotoIdle();

    Hashtable SibsCheckPeriodState();

    Hashtable SibsOpenPeriod();

    Hashtable SibsClosePeriod();

    Hashtable SibsPurchase(Hashtable request);

    Hashtable SibsRefund(Hashtable request);

    Hashtable SibsPaymentService(Hashtable request);

    Hashtable GetInputGeneric(Hashtable request);

    /// <summary>
    /// Overloads the parameterless GotoIdle above; an implementing class must supply both
    /// signatures.
    /// </summary>
    Hashtable GotoIdle(Hashtable request);

    Hashtable GetPinBlock(Hashtable request);

    Hashtable GenerateMac(Hashtable request);

    Hashtable ValidateMac(Hashtable request);

    Hashtable GetSecurityInfo(Hashtable request);

    Hashtable RegenerateKsn();

    Hashtable GetYesNo(Hashtable request);

    Hashtable DisplayMenu(Hashtable request);

    Hashtable ReadMagneticCard(Hashtable request);

    Hashtable PrintLines(Hashtable request);

    Hashtable CheckPrinterState();

    Hashtable SibsProviderInit();

    Hashtable SibsProviderTerminate();

    Hashtable SibsMenu();

    Hashtable AbortCurrentCommand();

    Hashtable GetSystemInformation();
  }
}
