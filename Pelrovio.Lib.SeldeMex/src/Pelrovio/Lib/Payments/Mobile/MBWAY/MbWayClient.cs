/*
 * Sends MB WAY authorization, cancellation and financial advice requests to the terminal service
 * over XML-RPC and maps each reply into a result object. Every public method builds its request
 * table through Request and runs the remote call through Call. Call creates a new proxy per call,
 * raises EvtAdvice when the reply carries advice text, and turns transport or parsing failures
 * into local error codes instead of exceptions. The data table it returns, which may be null, is
 * then read for the merchant operation id and the POS id.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.XmlRpc;

namespace Pelrovio.Lib.Payments.Mobile.MBWAY
{
    internal interface IMbWayServices
    {
        Hashtable MBWAYAuthorization(Hashtable request);

        Hashtable MBWAYCancelAuthorization(Hashtable request);

        Hashtable MBWAYFinancialAdvice(Hashtable request);
    }

    /// <summary>
    /// MB WAY authorizations through the terminal service at the given address. Timeouts are in
    /// milliseconds; the advice text a reply carries is raised through EvtAdvice.
    /// </summary>
    public class MbWayClient
    {
        private readonly string _address;

        /// <summary>
        /// Raised synchronously from inside Call, before the result is built, and only when the
        /// decoded advice text is non-empty.
        /// </summary>
        public event EventHandler<MobilePaymentOperationAdvice> EvtAdvice;

        public MbWayClient(string address)
        {
            _address = address;
        }

        public MbWayAuthorization Authorization(string posId, decimal amount, string description, int timeoutMilliseconds)
        {
            // An authorization has no original amount or operation id, so 0 and null are passed;
            // Request converts the 0 like any other amount.
            var data = Call(c => c.MBWAYAuthorization(Request(posId, amount, 0, null, description)), timeoutMilliseconds, out var error, out var message);
            return new MbWayAuthorization
            {
                ErrorCode = error,
                ErrorDescription = message,
                AuthorizationResponse = new MbWayAuthorizationResponse
                {
                    MechantOperationId = Helpers.GetString(data, "merchant_operation_id"),
                    PosId = Helpers.GetString(data, "pos_id")
                }
            };
        }

        public MbWayFinancialAdviceResponse CancelAuthorization(string posId, decimal amount, decimal originalAmount, string merchantOperationId, string description, int timeoutMilliseconds)
        {
            var data = Call(c => c.MBWAYCancelAuthorization(Request(posId, amount, originalAmount, merchantOperationId, description)), timeoutMilliseconds, out var error, out var message);
            return AdviceResponse(data, error, message);
        }

        public MbWayFinancialAdviceResponse FinancialAdvice(string posId, decimal amount, decimal originalAmount, string merchantOperationId, string description, int timeoutMilliseconds)
        {
            var data = Call(c => c.MBWAYFinancialAdvice(Request(posId, amount, originalAmount, merchantOperationId, description)), timeoutMilliseconds, out var error, out var message);
            return AdviceResponse(data, error, message);
        }

        private static MbWayFinancialAdviceResponse AdviceResponse(Hashtable data, EMbWayError error, string message)
        {
            return new MbWayFinancialAdviceResponse
            {
                ErrorCode = error,
                Message = message,
                MechantOperationId = Helpers.GetString(data, "merchant_operation_id"),
                PosId = Helpers.GetString(data, "pos_id")
            };
        }

        /// <summary>
        /// Amounts go through Helpers.DecimalToSibsAmount and are formatted with the invariant
        /// culture, so the text does not depend on the machine's locale.
        /// </summary>
        private static Hashtable Request(string posId, decimal amount, decimal originalAmount, string merchantOperationId, string description)
        {
            return new Hashtable
            {
                ["pos_id"] = posId,
                ["amount"] = Helpers.DecimalToSibsAmount(amount).ToString(CultureInfo.InvariantCulture),
                ["original_amount"] = Helpers.DecimalToSibsAmount(originalAmount).ToString(CultureInfo.InvariantCulture),
                ["merchant_operation_id"] = merchantOperationId,
                ["description"] = description
            };
        }

        /// <summary>
        /// Returns the reply's data, or null with a local error when there is no usable reply.
        /// </summary>
        private Hashtable Call(Func<IMbWayServices, Hashtable> call, int timeoutMilliseconds, out EMbWayError error, out string message)
        {
            try
            {
                // The delegate receives a proxy created for this call only, with the millisecond
                // timeout passed through unchanged.
                var reply = call(XmlRpcUtils.CreateClient<IMbWayServices>("TerminalServices", _address, timeoutMilliseconds));
                if (reply == null || reply["result"] == null)
                {
                    error = EMbWayError.InvalidResponse;
                    message = "INVALID RESPONSE";
                    return null;
                }

                var data = reply["data"] as Hashtable;
                // Advice is decoded before the result code is read, so EvtAdvice fires whether the
                // result is Ok or an error.
                var advice = Helpers.DecodeBinaryDataString(data, "advice");
                if (advice.Length > 0)
                {
                    EvtAdvice?.Invoke(this, new MobilePaymentOperationAdvice { Message = advice });
                }

                // The service's result is cast straight to EMbWayError: 0 maps to Ok, and a code
                // outside the four named members is kept as an unnamed enum value.
                error = (EMbWayError)Convert.ToInt32(reply["result"]);
                message = Helpers.DecodeBinaryDataString(data, "client_message");
                return data;
            }
            catch (WebException)
            {
                error = EMbWayError.CommunicationError;
                message = "ERRO DE COMUNICAÇÃO";
            }
            catch (Exception)
            {
                error = EMbWayError.ResponseProcessingError;
                message = "ERRO A PROCESSAR RESPOSTA";
            }

            // Reached only from the catch blocks, so a failed call returns null data with the
            // local error and message set.
            return null;
        }
    }
}
