/*
 * Turns calls to a remote XML-RPC terminal service into card purchases, refunds, service payments
 * and accounting-period open, close, check, list and erase operations. Each public method builds a
 * Hashtable request where one is needed and gets a proxy from GetClient with the caller's timeout
 * plus five seconds. It then maps the Hashtable reply into a typed response from its "result" code
 * and optional "data" table. A result of -89898 ends each method early with "Terminal Busy". The
 * three payment methods trace and rethrow exceptions, while the period methods trace them and
 * return error responses instead.
 */
using Pelrovio.Lib.Trace;
using Pelrovio.Lib.XmlRpc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Net;

namespace Pelrovio.Lib.Payments.POS_SIBS
{
    public class POSSIBS_RemoteClient
    {
        /// <summary>
        /// This URI is the only state the client keeps. Every call passes it to GetClient together
        /// with that call's own timeout, so one instance can serve calls with different timeouts.
        /// </summary>
        private readonly string _serverUri;

        /// <summary>
        /// Converts seconds to the milliseconds that XmlRpcUtils.CreateClient takes. Every caller
        /// here passes its timeoutSeconds plus 5, so a caller timeout of 30 becomes 35 seconds,
        /// i.e. 35000 ms. The transport therefore waits five seconds longer than the value the
        /// caller asked for.
        /// </summary>
        private ITerminalPaymentServices GetClient(int timeoutSeconds)
        {
            return XmlRpcUtils.CreateClient<ITerminalPaymentServices>("TerminalServices", _serverUri, timeoutSeconds * 1000);
        }

        /// <summary>
        /// The URI is stored as given and is only used when a method calls GetClient.
        /// </summary>
        public POSSIBS_RemoteClient(string serverUri)
        {
            _serverUri = serverUri;
        }

        /// <summary>
        /// Runs a card purchase on the remote terminal service. Returns null when the reply has no
        /// "result", so null means there is no usable outcome. An exception is traced and thrown
        /// on to the caller. Otherwise ErrorCode always carries the service's result code.
        /// </summary>
        public POSSIBS_RemotePurchaseResponse POSSIBS_Purchase(
            decimal amount,
            bool printLocal,
            string adviceSinkAddress,
            int adviceSinkPort,
            int timeoutSeconds)
        {
            try
            {
                Hashtable request = new Hashtable();
                // The amount, after Helpers.DecimalToSibsAmount, and the advice sink port are sent
                // as strings formatted with the invariant culture, so their text does not follow
                // the machine's regional settings. print_local is sent as a bool.
                request["amount"] = Helpers.DecimalToSibsAmount(amount).ToString(CultureInfo.InvariantCulture);
                request["print_local"] = printLocal;
                request["advice_sink_address"] = adviceSinkAddress;
                request["advice_sink_port"] = adviceSinkPort.ToString(CultureInfo.InvariantCulture);

                // The reply must be a Hashtable with a "result" entry. Any other reply, including
                // one that has only "data", falls through to the final return null. Transport and
                // conversion exceptions from here on are traced by the outer catch and thrown on.
                Hashtable response = GetClient(timeoutSeconds + 5).SibsPurchase(request);
                if (response != null && response["result"] != null)
                {
                    POSSIBS_RemotePurchaseResponse remotePurchaseResponse = new POSSIBS_RemotePurchaseResponse();
                    // Convert.ToInt32 accepts a numeric value or a numeric string. A non-numeric
                    // string throws FormatException, which the outer catch traces and rethrows.
                    remotePurchaseResponse.ErrorCode = Convert.ToInt32(response["result"]);

                    // The busy check comes before "data" is read, so a busy reply comes back with
                    // only ErrorCode and ErrorMessage set and no receipts.
                    if (remotePurchaseResponse.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        remotePurchaseResponse.ErrorMessage = "Terminal Busy";
                        return remotePurchaseResponse;
                    }

                    // When "data" is absent or is not a Hashtable, the object built above is still
                    // returned with only ErrorCode set, whether the code is zero or not. ErrorCode
                    // 0 alone therefore does not prove that receipts are present.
                    if (response["data"] is Hashtable data)
                    {
                        // A failed operation gets a new response whose message is the
                        // client_message bytes decoded as Windows-1252. A missing client_message
                        // falls back to a one-byte array, which decodes to a string holding one
                        // NUL character rather than an empty string.
                        if (Convert.ToInt32(response["result"]) != 0)
                        {
                            byte[] operatorMsgBytes = data["operator_message"] as byte[] ?? new byte[1];
                            byte[] clientMsgBytes = data["client_message"] as byte[] ?? new byte[1];
                            string operatorMessage = Encoding.GetEncoding("Windows-1252").GetString(operatorMsgBytes);
                            string clientMessage = Encoding.GetEncoding("Windows-1252").GetString(clientMsgBytes);

                            return new POSSIBS_RemotePurchaseResponse
                            {
                                ErrorCode = Convert.ToInt32(response["result"]),
                                ErrorMessage = clientMessage
                            };
                        }

                        // The same one-byte fallback applies to both receipts. A missing
                        // customer_receipt becomes a one-character NUL string, so the
                        // IsNullOrEmpty test below is false and the parsing block runs. It finds
                        // no keys and, with dateTimeStart 19 and periodIndex -1, Substring throws,
                        // so the catch writes the zero defaults.
                        byte[] clientReceiptBytes = data["customer_receipt"] as byte[] ?? new byte[1];
                        byte[] merchantReceiptBytes = data["merchant_receipt"] as byte[] ?? new byte[1];

                        remotePurchaseResponse.ClientReceipt = Encoding.GetEncoding("Windows-1252").GetString(clientReceiptBytes);
                        remotePurchaseResponse.MerchantReceipt = Encoding.GetEncoding("Windows-1252").GetString(merchantReceiptBytes);
                        remotePurchaseResponse.TpaNumber = data["tpa_number"] as string ?? string.Empty;
                        remotePurchaseResponse.PeriodNumber = data["period_number"] as string ?? string.Empty;
                        remotePurchaseResponse.TransactionNumber = data["transaction_number"] as string ?? string.Empty;
                        remotePurchaseResponse.TransactionDate = data["transaction_date"] as string ?? string.Empty;
                        remotePurchaseResponse.TransactionTime = data["transaction_time"] as string ?? string.Empty;
                        // Convert.ToInt32 gives 0 when "extra_info" is absent. It throws when the
                        // value is not numeric, which the outer catch traces and throws on.
                        remotePurchaseResponse.A090 = Convert.ToInt32(data["extra_info"]);

                        // The receipt text is the source of the TPA, period, transaction, date and
                        // time fields. Any exception from the fixed-width Substring calls below is
                        // swallowed by the catch, which writes the same zero defaults as the
                        // empty-receipt branch. Examples are a receipt shorter than expected or a
                        // missing "Per:" that makes the slice length negative.
                        if (!string.IsNullOrEmpty(remotePurchaseResponse.ClientReceipt))
                        {
                            try
                            {
                                // "Ident. TPA: " is 12 characters and the TPA number is the next
                                // 8, so the date/time text starts 20 characters after the key.
                                // With the key at index 100, TpaNumber is characters 112 to 119
                                // and dateTimeStart is 120. A missing key gives an empty TpaNumber
                                // but still a dateTimeStart of 19.
                                const string tpaKey = "Ident. TPA: ";
                                int tpaIndex = remotePurchaseResponse.ClientReceipt.IndexOf(tpaKey, StringComparison.Ordinal);
                                remotePurchaseResponse.TpaNumber = tpaIndex < 0 ? string.Empty : remotePurchaseResponse.ClientReceipt.Substring(tpaIndex + tpaKey.Length, 8);
                                int dateTimeStart = tpaIndex + tpaKey.Length + 8;
                                // The period number is the 3 characters after "Per:". The position
                                // of "Per:" also marks the end of the date/time slice taken
                                // further down.
                                const string periodKey = "Per:";
                                int periodIndex = remotePurchaseResponse.ClientReceipt.IndexOf(periodKey, StringComparison.Ordinal);
                                remotePurchaseResponse.PeriodNumber = periodIndex < 0 ? string.Empty : remotePurchaseResponse.ClientReceipt.Substring(periodIndex + periodKey.Length, 3);
                                // The transaction number may be labelled "Tra:" or "Tr:", and the
                                // longer key is tried first. trKey keeps whichever key was
                                // searched last, so its length gives the offset to the 3-character
                                // number: 4 for "Tra:", 3 for "Tr:".
                                string trKey = "Tra:";
                                int transactionIndex = remotePurchaseResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                if (transactionIndex == -1)
                                {
                                    trKey = "Tr:";
                                    transactionIndex = remotePurchaseResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                }
                                remotePurchaseResponse.TransactionNumber = transactionIndex < 0 ? string.Empty : remotePurchaseResponse.ClientReceipt.Substring(transactionIndex + trKey.Length, 3);
                                // The text between the end of the TPA number and "Per:" is cut
                                // out, and only newline characters are trimmed from its ends. Any
                                // carriage return or space left at the front shifts every position
                                // used on the next two lines.
                                string dateTime = remotePurchaseResponse.ClientReceipt.Substring(dateTimeStart, periodIndex - dateTimeStart).Trim(new char[] { '\n' });
                                // Fixed positions assume a "YYYY-MM-DD  hh:mm:ss" layout, with
                                // single separators at 4, 7, 14 and 17 and two at 10-11.
                                // Characters 0-3, 5-6 and 8-9 give an eight-character YYYYMMDD
                                // date, and 12-13, 15-16 and 18-19 give a six-character hhmmss
                                // time. The text must therefore be at least 20 characters long, or
                                // the catch defaults are used.
                                remotePurchaseResponse.TransactionDate = dateTime.Substring(0, 4) + dateTime.Substring(5, 2) + dateTime.Substring(8, 2);
                                remotePurchaseResponse.TransactionTime = dateTime.Substring(12, 2) + dateTime.Substring(15, 2) + dateTime.Substring(18, 2);
                            }
                            catch
                            {
                                // The defaults keep the widths of the parsed fields: 8 characters
                                // for the TPA number and date, 3 for the period and transaction
                                // numbers, 6 for the time. Fields already set before the exception
                                // are replaced as well, so the response never mixes parsed and
                                // default values.
                                remotePurchaseResponse.TpaNumber = "00000000";
                                remotePurchaseResponse.PeriodNumber = "000";
                                remotePurchaseResponse.TransactionNumber = "000";
                                remotePurchaseResponse.TransactionDate = "00000000";
                                remotePurchaseResponse.TransactionTime = "000000";
                            }
                        }
                        else
                        {
                            // An empty receipt can only come from a customer_receipt sent as an
                            // empty byte array, since a missing one decodes to one NUL character.
                            // It gets the same zero defaults.
                            remotePurchaseResponse.TpaNumber = "00000000";
                            remotePurchaseResponse.PeriodNumber = "000";
                            remotePurchaseResponse.TransactionNumber = "000";
                            remotePurchaseResponse.TransactionDate = "00000000";
                            remotePurchaseResponse.TransactionTime = "000000";
                        }
                    }

                    // This return is reached on success, and on any non-busy result whose reply
                    // has no "data" table.
                    return remotePurchaseResponse;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and rethrown unchanged. Unlike in the period methods
                // below, communication failures reach the caller as exceptions rather than as an
                // error response.
                Tracer.TraceException(ex);
                throw;
            }

            // This is the only path that returns null. It is taken when the reply is null or has
            // no "result".
            return null;
        }

        /// <summary>
        /// Runs a refund for an earlier operation, named by posId, operationDate and operationTime.
        /// Replies and exceptions are handled the same way as in POSSIBS_Purchase. The method
        /// returns null when the reply has no "result".
        /// </summary>
        public POSSIBS_RemoteRefundResponse POSSIBS_Refund(
            decimal amount,
            string posId,
            string operationDate,
            string operationTime,
            string adviceSinkAddress,
            int adviceSinkPort,
            int timeoutSeconds)
        {
            try
            {
                Hashtable request = new Hashtable();
                // The amount and port are encoded the same way as in POSSIBS_Purchase. posId,
                // operationDate and operationTime are sent as given, with no format check here.
                request["amount"] = Helpers.DecimalToSibsAmount(amount).ToString(CultureInfo.InvariantCulture);
                request["pos_id"] = posId;
                request["operation_date"] = operationDate;
                request["operation_time"] = operationTime;
                request["advice_sink_address"] = adviceSinkAddress;
                request["advice_sink_port"] = adviceSinkPort.ToString(CultureInfo.InvariantCulture);

                // The reply is mapped the same way as in POSSIBS_Purchase, including the busy
                // short-cut, the client_message error path and the receipt parsing with zero
                // defaults.
                Hashtable response = GetClient(timeoutSeconds + 5).SibsRefund(request);
                if (response != null && response["result"] != null)
                {
                    POSSIBS_RemoteRefundResponse remoteRefundResponse = new POSSIBS_RemoteRefundResponse();
                    remoteRefundResponse.ErrorCode = Convert.ToInt32(response["result"]);

                    if (remoteRefundResponse.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        remoteRefundResponse.ErrorMessage = "Terminal Busy";
                        return remoteRefundResponse;
                    }

                    if (response["data"] is Hashtable data)
                    {
                        if (Convert.ToInt32(response["result"]) != 0)
                        {
                            byte[] operatorMsgBytes = data["operator_message"] as byte[] ?? new byte[1];
                            byte[] clientMsgBytes = data["client_message"] as byte[] ?? new byte[1];
                            string operatorMessage = Encoding.GetEncoding("Windows-1252").GetString(operatorMsgBytes);
                            string clientMessage = Encoding.GetEncoding("Windows-1252").GetString(clientMsgBytes);

                            return new POSSIBS_RemoteRefundResponse
                            {
                                ErrorCode = Convert.ToInt32(response["result"]), 
                                ErrorMessage = clientMessage
                            };
                        }

                        byte[] clientReceiptBytes = data["customer_receipt"] as byte[] ?? new byte[1];
                        byte[] merchantReceiptBytes = data["merchant_receipt"] as byte[] ?? new byte[1];

                        remoteRefundResponse.ClientReceipt = Encoding.GetEncoding("Windows-1252").GetString(clientReceiptBytes);
                        remoteRefundResponse.MerchantReceipt = Encoding.GetEncoding("Windows-1252").GetString(merchantReceiptBytes);
                        remoteRefundResponse.TpaNumber = data["tpa_number"] as string ?? string.Empty;
                        remoteRefundResponse.PeriodNumber = data["period_number"] as string ?? string.Empty;
                        remoteRefundResponse.TransactionNumber = data["transaction_number"] as string ?? string.Empty;
                        remoteRefundResponse.TransactionDate = data["transaction_date"] as string ?? string.Empty;
                        remoteRefundResponse.TransactionTime = data["transaction_time"] as string ?? string.Empty;
                        remoteRefundResponse.A090 = Convert.ToInt32(data["extra_info"]);

                        if (!string.IsNullOrEmpty(remoteRefundResponse.ClientReceipt))
                        {
                            try
                            {
                                // This is the same fixed-offset receipt parsing as in the purchase
                                // path. A change to the receipt layout has to be made in all three
                                // payment methods.
                                const string tpaKey = "Ident. TPA: ";
                                int tpaIndex = remoteRefundResponse.ClientReceipt.IndexOf(tpaKey, StringComparison.Ordinal);
                                remoteRefundResponse.TpaNumber = tpaIndex < 0 ? string.Empty : remoteRefundResponse.ClientReceipt.Substring(tpaIndex + tpaKey.Length, 8);
                                int dateTimeStart = tpaIndex + tpaKey.Length + 8;
                                const string periodKey = "Per:";
                                int periodIndex = remoteRefundResponse.ClientReceipt.IndexOf(periodKey, StringComparison.Ordinal);
                                remoteRefundResponse.PeriodNumber = periodIndex < 0 ? string.Empty : remoteRefundResponse.ClientReceipt.Substring(periodIndex + periodKey.Length, 3);
                                string trKey = "Tra:";
                                int transactionIndex = remoteRefundResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                if (transactionIndex == -1)
                                {
                                    trKey = "Tr:";
                                    transactionIndex = remoteRefundResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                }
                                remoteRefundResponse.TransactionNumber = transactionIndex < 0 ? string.Empty : remoteRefundResponse.ClientReceipt.Substring(transactionIndex + trKey.Length, 3);
                                string dateTime = remoteRefundResponse.ClientReceipt.Substring(dateTimeStart, periodIndex - dateTimeStart).Trim(new char[] { '\n' });
                                remoteRefundResponse.TransactionDate = dateTime.Substring(0, 4) + dateTime.Substring(5, 2) + dateTime.Substring(8, 2);
                                remoteRefundResponse.TransactionTime = dateTime.Substring(12, 2) + dateTime.Substring(15, 2) + dateTime.Substring(18, 2);
                            }
                            catch
                            {
                                remoteRefundResponse.TpaNumber = "00000000";
                                remoteRefundResponse.PeriodNumber = "000";
                                remoteRefundResponse.TransactionNumber = "000";
                                remoteRefundResponse.TransactionDate = "00000000";
                                remoteRefundResponse.TransactionTime = "000000";
                            }
                        }
                        else
                        {
                            remoteRefundResponse.TpaNumber = "00000000";
                            remoteRefundResponse.PeriodNumber = "000";
                            remoteRefundResponse.TransactionNumber = "000";
                            remoteRefundResponse.TransactionDate = "00000000";
                            remoteRefundResponse.TransactionTime = "000000";
                        }
                    }

                    return remoteRefundResponse;
                }
            }
            catch (Exception ex)
            {
                // Traced and rethrown, so a transport failure during a refund reaches the caller
                // as an exception.
                Tracer.TraceException(ex);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Pays a service order given by entity and reference. Replies and exceptions are handled
        /// the same way as in POSSIBS_Purchase. The method returns null when the reply has no
        /// "result".
        /// </summary>
        public POSSIBS_RemotePayServicesResponse POSSIBS_PayServices(
            decimal amount,
            string entity,
            string reference,
            string adviceSinkAddress,
            int adviceSinkPort,
            int timeoutSeconds)
        {
            try
            {
                Hashtable request = new Hashtable();
                // entity and reference are sent unchanged. Only the amount and the advice sink
                // port are converted to invariant-culture strings.
                request["amount"] = Helpers.DecimalToSibsAmount(amount).ToString(CultureInfo.InvariantCulture);
                request["entity"] = entity;
                request["reference"] = reference;
                request["advice_sink_address"] = adviceSinkAddress;
                request["advice_sink_port"] = adviceSinkPort.ToString(CultureInfo.InvariantCulture);

                // The reply handling matches POSSIBS_Purchase step for step. It returns null only
                // for a reply without "result".
                Hashtable response = GetClient(timeoutSeconds + 5).SibsPayServices(request);
                if (response != null && response["result"] != null)
                {
                    POSSIBS_RemotePayServicesResponse remotePayServicesResponse = new POSSIBS_RemotePayServicesResponse();
                    remotePayServicesResponse.ErrorCode = Convert.ToInt32(response["result"]);

                    if (remotePayServicesResponse.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        remotePayServicesResponse.ErrorMessage = "Terminal Busy";
                        return remotePayServicesResponse;
                    }

                    if (response["data"] is Hashtable data)
                    {
                        if (Convert.ToInt32(response["result"]) != 0)
                        {
                            byte[] operatorMsgBytes = data["operator_message"] as byte[] ?? new byte[1];
                            byte[] clientMsgBytes = data["client_message"] as byte[] ?? new byte[1];
                            string operatorMessage = Encoding.GetEncoding("Windows-1252").GetString(operatorMsgBytes);
                            string clientMessage = Encoding.GetEncoding("Windows-1252").GetString(clientMsgBytes);

                            return new POSSIBS_RemotePayServicesResponse
                            {
                                ErrorCode = Convert.ToInt32(response["result"]),
                                ErrorMessage = clientMessage
                            };
                        }

                        byte[] clientReceiptBytes = data["customer_receipt"] as byte[] ?? new byte[1];
                        byte[] merchantReceiptBytes = data["merchant_receipt"] as byte[] ?? new byte[1];

                        remotePayServicesResponse.ClientReceipt = Encoding.GetEncoding("Windows-1252").GetString(clientReceiptBytes);
                        remotePayServicesResponse.MerchantReceipt = Encoding.GetEncoding("Windows-1252").GetString(merchantReceiptBytes);
                        remotePayServicesResponse.TpaNumber = data["tpa_number"] as string ?? string.Empty;
                        remotePayServicesResponse.PeriodNumber = data["period_number"] as string ?? string.Empty;
                        remotePayServicesResponse.TransactionNumber = data["transaction_number"] as string ?? string.Empty;
                        remotePayServicesResponse.TransactionDate = data["transaction_date"] as string ?? string.Empty;
                        remotePayServicesResponse.TransactionTime = data["transaction_time"] as string ?? string.Empty;
                        remotePayServicesResponse.A090 = Convert.ToInt32(data["extra_info"]);

                        if (!string.IsNullOrEmpty(remotePayServicesResponse.ClientReceipt))
                        {
                            try
                            {
                                // This is the third copy of the receipt parsing. Its offsets must
                                // stay in step with POSSIBS_Purchase and POSSIBS_Refund.
                                const string tpaKey = "Ident. TPA: ";
                                int tpaIndex = remotePayServicesResponse.ClientReceipt.IndexOf(tpaKey, StringComparison.Ordinal);
                                remotePayServicesResponse.TpaNumber = tpaIndex < 0 ? string.Empty : remotePayServicesResponse.ClientReceipt.Substring(tpaIndex + tpaKey.Length, 8);
                                int dateTimeStart = tpaIndex + tpaKey.Length + 8;
                                const string periodKey = "Per:";
                                int periodIndex = remotePayServicesResponse.ClientReceipt.IndexOf(periodKey, StringComparison.Ordinal);
                                remotePayServicesResponse.PeriodNumber = periodIndex < 0 ? string.Empty : remotePayServicesResponse.ClientReceipt.Substring(periodIndex + periodKey.Length, 3);
                                string trKey = "Tra:";
                                int transactionIndex = remotePayServicesResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                if (transactionIndex == -1)
                                {
                                    trKey = "Tr:";
                                    transactionIndex = remotePayServicesResponse.ClientReceipt.IndexOf(trKey, StringComparison.Ordinal);
                                }
                                remotePayServicesResponse.TransactionNumber = transactionIndex < 0 ? string.Empty : remotePayServicesResponse.ClientReceipt.Substring(transactionIndex + trKey.Length, 3);
                                string dateTime = remotePayServicesResponse.ClientReceipt.Substring(dateTimeStart, periodIndex - dateTimeStart).Trim(new char[] { '\n' });
                                remotePayServicesResponse.TransactionDate = dateTime.Substring(0, 4) + dateTime.Substring(5, 2) + dateTime.Substring(8, 2);
                                remotePayServicesResponse.TransactionTime = dateTime.Substring(12, 2) + dateTime.Substring(15, 2) + dateTime.Substring(18, 2);
                            }
                            catch
                            {
                                remotePayServicesResponse.TpaNumber = "00000000";
                                remotePayServicesResponse.PeriodNumber = "000";
                                remotePayServicesResponse.TransactionNumber = "000";
                                remotePayServicesResponse.TransactionDate = "00000000";
                                remotePayServicesResponse.TransactionTime = "000000";
                            }
                        }
                        else
                        {
                            remotePayServicesResponse.TpaNumber = "00000000";
                            remotePayServicesResponse.PeriodNumber = "000";
                            remotePayServicesResponse.TransactionNumber = "000";
                            remotePayServicesResponse.TransactionDate = "00000000";
                            remotePayServicesResponse.TransactionTime = "000000";
                        }
                    }

                    return remotePayServicesResponse;
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Closes the accounting period and maps the result, totals, receipt and per-line
        /// statistics into POSSIBS_AccountingPeriodCloseData. Unlike the payment methods, it
        /// returns an error object instead of throwing. A WebException gives CommError, any other
        /// exception ResponseProcessingError, and a reply without "result" InvalidResponse, each
        /// built through FromError.
        /// </summary>
        public POSSIBS_AccountingPeriodCloseData POSSIBS_CloseAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                Hashtable closeOperationResult = GetClient(timeoutSeconds + 5).SibsClosePeriod();
                if (closeOperationResult != null && closeOperationResult["result"] != null)
                {
                    POSSIBS_AccountingPeriodCloseData remoteAccountingPeriodCloseResponse = new POSSIBS_AccountingPeriodCloseData();
                    remoteAccountingPeriodCloseResponse.ErrorCode = Convert.ToInt32(closeOperationResult["result"]);

                    if (remoteAccountingPeriodCloseResponse.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        remoteAccountingPeriodCloseResponse.ErrorMessage = "Terminal Busy";
                        return remoteAccountingPeriodCloseResponse;
                    }

                    // The data table is read before the code check because both branches use it.
                    // On a non-zero code it may be null and is passed as is to
                    // DecodeBinaryDataString.
                    Hashtable closeOperationData = closeOperationResult["data"] as Hashtable;
                    // A zero code with no "data" table returns with only ErrorCode set. In that
                    // case the two statistics lists below are not assigned.
                    if (remoteAccountingPeriodCloseResponse.ErrorCode == 0)
                    {
                        if (closeOperationData != null)
                        {
                            remoteAccountingPeriodCloseResponse.TpaNumber = Helpers.GetString(closeOperationData, "tpa_number");
                            remoteAccountingPeriodCloseResponse.PeriodNumber = Helpers.GetString(closeOperationData, "period_number");
                            remoteAccountingPeriodCloseResponse.TransactionNumber = Helpers.GetString(closeOperationData, "transaction_number");
                            remoteAccountingPeriodCloseResponse.MessageNumber = Helpers.GetString(closeOperationData, "message_number");
                            remoteAccountingPeriodCloseResponse.TransactionDate = Helpers.GetString(closeOperationData, "transaction_date");
                            remoteAccountingPeriodCloseResponse.TransactionTime = Helpers.GetString(closeOperationData, "transaction_time");
                            // Amounts go through Helpers.GetSibsAmount with a separate sign key.
                            // The receipt uses the same Windows-1252 decode and one-byte fallback
                            // as the payment replies.
                            remoteAccountingPeriodCloseResponse.TotalMerchantAmount = Helpers.GetSibsAmount(closeOperationData, "total_merchant_amount", "total_amount_signal");
                            remoteAccountingPeriodCloseResponse.Receipt = Encoding.GetEncoding("Windows-1252").GetString(closeOperationData["receipt"] as byte[] ?? new byte[1]);

                            ArrayList transactionsStats = closeOperationData["trx_details"] as ArrayList;
                            ArrayList commissionStats = closeOperationData["commission_details"] as ArrayList;

                            // Both lists are created whenever the data table is present, so
                            // callers get empty lists rather than null when trx_details or
                            // commission_details is missing.
                            remoteAccountingPeriodCloseResponse.TransactionsStatistics = new List<POSSIBS_AccountingPeriodCloseTransactionsData>();
                            remoteAccountingPeriodCloseResponse.CommissionsStatistics = new List<POSSIBS_AccountingPeriodCloseCommissionsData>();

                            if (transactionsStats != null)
                            {
                                for (int i = 0; i < transactionsStats.Count; i++)
                                {
                                    // The direct cast throws InvalidCastException if an entry is
                                    // not a Hashtable. The outer catch then returns
                                    // ResponseProcessingError for the whole close, dropping the
                                    // fields already read.
                                    Hashtable obj = (Hashtable)transactionsStats[i];

                                    POSSIBS_AccountingPeriodCloseTransactionsData stat = new POSSIBS_AccountingPeriodCloseTransactionsData();
                                    stat.Description = Helpers.GetString(obj, "description");
                                    stat.TotalTransactions = Helpers.GetInt32(obj, "total_transactions");
                                    // Transaction lines are read without a sign key (null).
                                    // Commission lines below pass a sign key for both the amount
                                    // and the commission.
                                    stat.TotalAmount = Helpers.GetSibsAmount(obj, "total_amount", null);

                                    remoteAccountingPeriodCloseResponse.TransactionsStatistics.Add(stat);
                                }
                            }

                            if (commissionStats != null)
                            {
                                for (int i = 0; i < commissionStats.Count; i++)
                                {
                                    Hashtable obj = (Hashtable)commissionStats[i];

                                    POSSIBS_AccountingPeriodCloseCommissionsData stat = new POSSIBS_AccountingPeriodCloseCommissionsData();
                                    stat.Description = Helpers.GetString(obj, "description");
                                    stat.TotalTransactions = Helpers.GetInt32(obj, "total_transactions");
                                    stat.TotalAmount = Helpers.GetSibsAmount(obj, "total_amount", "total_amount_signal");
                                    stat.TotalCommissionAmount = Helpers.GetSibsAmount(obj, "total_commission_amount", "total_commission_signal");

                                    remoteAccountingPeriodCloseResponse.CommissionsStatistics.Add(stat);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-busy non-zero codes take their message from client_message. Unlike
                        // the open and check methods, there is no "ERRO DESCONHECIDO" fallback
                        // when data is missing.
                        remoteAccountingPeriodCloseResponse.ErrorMessage = Helpers.DecodeBinaryDataString(closeOperationData, "client_message");
                    }

                    return remoteAccountingPeriodCloseResponse;
                }
                else
                {
                    return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.InvalidResponse);
                }
            }
            catch (WebException ex)
            {
                // Only the message is traced for transport failures, while other exceptions are
                // traced in full through TraceException.
                Tracer.TraceError(ex.Message);
                return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.CommError);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.ResponseProcessingError);
            }
        }

        /// <summary>
        /// Opens an accounting period and returns its identifiers, period state and receipt.
        /// Failures come back as error objects from FromError rather than as exceptions: CommError
        /// for a WebException, ResponseProcessingError for anything else.
        /// </summary>
        public POSSIBS_AccountingPeriodOpenData POSSIBS_OpenAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                Hashtable openOperationResult = GetClient(timeoutSeconds + 5).SibsOpenPeriod();
                if (openOperationResult != null && openOperationResult["result"] != null)
                {
                    POSSIBS_AccountingPeriodOpenData response = new POSSIBS_AccountingPeriodOpenData();
                    response.ErrorCode = Convert.ToInt32(openOperationResult["result"]);

                    if (response.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        response.ErrorMessage = "Terminal Busy";
                        return response;
                    }

                    Hashtable openOperationData = openOperationResult["data"] as Hashtable;
                    // On a non-zero code, the message is client_message when a data table exists
                    // and the fixed text "ERRO DESCONHECIDO" otherwise.
                    if (response.ErrorCode != 0)
                    {
                        response.ErrorMessage = openOperationData != null ? Helpers.DecodeBinaryDataString(openOperationData, "client_message") : "ERRO DESCONHECIDO";
                        return response;
                    }

                    if (openOperationData != null)
                    {
                        response.TpaNumber = Helpers.GetString(openOperationData, "tpa_number");
                        response.PeriodNumber = Helpers.GetString(openOperationData, "period_number");
                        response.TransactionNumber = Helpers.GetString(openOperationData, "transaction_number");
                        response.MessageNumber = Helpers.GetString(openOperationData, "message_number");
                        response.TransactionDate = Helpers.GetString(openOperationData, "transaction_date");
                        response.TransactionTime = Helpers.GetString(openOperationData, "transaction_time");
                        // *NOTE*
                        // SIBS returns isOpen when Period stat is 0 and vice-versa
                        // tpa-remote inverts value making isOpen more explicit
                        // on subsequent communications
                        response.PeriodState = Helpers.GetInt32(openOperationData, "period_state") == 0 ? "1" : "0";
                        // The receipt goes through Helpers.DecodeBinaryDataString here, rather
                        // than the inline Windows-1252 decode used by the close method.
                        response.Receipt = Helpers.DecodeBinaryDataString(openOperationData, "receipt");
                        return response;
                    }
                }
                // This is reached when the reply has no "result", and also when a zero code
                // arrives without a data table. A successful open with no data is therefore
                // reported as InvalidResponse, unlike in the close method.
                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.InvalidResponse);
            }
            catch (WebException wex)
            {
                Tracer.TraceError(wex.Message);
                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.CommError);
            }
            catch (Exception ex)
            {
                // Other exceptions are traced by message only here, whereas the close method
                // traces them in full.
                Tracer.TraceError(ex.Message);
                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.ResponseProcessingError);
            }
        }

        /// <summary>
        /// Reads the pending open and close records from the service and returns them as two lists
        /// of period data objects filled by PopulateFromHash. Error cases return new objects whose
        /// code and message are copied from the PossibsResponse error values.
        /// </summary>
        public POSSIBS_PendingAccountingPeriodsData POSSIBS_GetPendingAccountingPeriods(int timeoutSeconds)
        {
            try
            {
                Hashtable pendingPeriodsResult = GetClient(timeoutSeconds + 5).SibsGetPendingPeriodsData();
                if (pendingPeriodsResult != null && pendingPeriodsResult["result"] != null)
                {
                    POSSIBS_PendingAccountingPeriodsData response = new POSSIBS_PendingAccountingPeriodsData();
                    response.ErrorCode = Convert.ToInt32(pendingPeriodsResult["result"]);

                    if (response.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        response.ErrorMessage = "Terminal Busy";
                        return response;
                    }

                    Hashtable pendingPeriodsData = pendingPeriodsResult["data"] as Hashtable;
                    if (response.ErrorCode != 0)
                    {
                        response.ErrorMessage = pendingPeriodsData != null ? Helpers.DecodeBinaryDataString(pendingPeriodsData, "client_message") : "ERRO DESCONHECIDO";
                        return response;
                    }

                    // A zero code without a data table returns the response with ErrorCode 0 and
                    // no entries added.
                    if (pendingPeriodsData != null)
                    {
                        ArrayList openOps = pendingPeriodsData["open_operations"] as ArrayList;
                        if (openOps != null)
                        {
                            for (int i = 0; i < openOps.Count; i++)
                            {
                                // The as cast gives a null operationHash for an entry that is not
                                // a Hashtable, and that null is passed to PopulateFromHash. This
                                // differs from the direct cast in the close method.
                                Hashtable operationHash = openOps[i] as Hashtable;
                                POSSIBS_AccountingPeriodOpenData operationData = new POSSIBS_AccountingPeriodOpenData();
                                operationData.PopulateFromHash(operationHash);

                                response.OpenAccountingPeriodsData.Add(operationData);
                            }
                        }

                        // Close records are read the same way into their own list. Entries in both
                        // lists keep the order of the reply's arrays.
                        ArrayList closeOps = pendingPeriodsData["close_operations"] as ArrayList;
                        if (closeOps != null)
                        {
                            for (int i = 0; i < closeOps.Count; i++)
                            {
                                Hashtable operationHash = closeOps[i] as Hashtable;
                                POSSIBS_AccountingPeriodCloseData operationData = new POSSIBS_AccountingPeriodCloseData();
                                operationData.PopulateFromHash(operationHash);

                                response.CloseAccountingPeriodsData.Add(operationData);
                            }
                        }
                    }

                    return response;
                }
                else
                {
                    // This error object is built inline instead of through FromError, with
                    // ErrorCode and ErrorMessage copied from PossibsResponse.InvalidResponse.
                    return new POSSIBS_PendingAccountingPeriodsData()
                    {
                        ErrorCode = PossibsResponse.InvalidResponse.ErrorCode,
                        ErrorMessage = PossibsResponse.InvalidResponse.ErrorMessage
                    };
                }
            }
            catch (WebException wex)
            {
                Tracer.TraceError(wex.Message);
                return new POSSIBS_PendingAccountingPeriodsData()
                {
                    ErrorCode = PossibsResponse.CommError.ErrorCode,
                    ErrorMessage = PossibsResponse.CommError.ErrorMessage
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);

                return new POSSIBS_PendingAccountingPeriodsData()
                {
                    ErrorCode = PossibsResponse.ResponseProcessingError.ErrorCode,
                    ErrorMessage = PossibsResponse.ResponseProcessingError.ErrorMessage
                };
            }

        }

        /// <summary>
        /// The declared return type is PossibsResponse. Successful, busy and non-zero-code replies
        /// return a PossibsCheckPeriodStateData, so callers need a type check before reading
        /// PeriodState. Missing data, transport failures and other exceptions all return
        /// PossibsResponse.InvalidResponse.
        /// </summary>
        public PossibsResponse POSSIBS_CheckPeriodState(int timeoutSeconds)
        {
            try
            {
                Hashtable periodStateResult = GetClient(timeoutSeconds + 5).SibsCheckPeriodState();
                if (periodStateResult != null && periodStateResult["result"] != null)
                {
                    PossibsCheckPeriodStateData response = new PossibsCheckPeriodStateData();
                    response.ErrorCode = Convert.ToInt32(periodStateResult["result"]);

                    if (response.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        response.ErrorMessage = "Terminal Busy";
                        return response;
                    }

                    Hashtable periodStateData = periodStateResult["data"] as Hashtable;
                    if (response.ErrorCode != 0)
                    {
                        response.ErrorMessage = periodStateData != null ? Helpers.DecodeBinaryDataString(periodStateData, "client_message") : "ERRO DESCONHECIDO";
                        return response;
                    }

                    if (periodStateData != null)
                    {
                        response.TpaNumber = Helpers.GetString(periodStateData, "tpa_number");
                        response.PeriodNumber = Helpers.GetString(periodStateData, "period_number");
                        response.TransactionNumber = Helpers.GetString(periodStateData, "transaction_number");
                        response.MessageNumber = Helpers.GetString(periodStateData, "message_number");
                        // Unlike the open method, period_state is not inverted here: 0 maps to "0"
                        // and any other value to "1". The same raw value therefore gives opposite
                        // PeriodState strings in the two methods.
                        response.PeriodState = Helpers.GetInt32(periodStateData, "period_state") == 0 ? "0" : "1";
                        return response;
                    }
                }
                return PossibsResponse.InvalidResponse;
            }
            catch (WebException wex)
            {
                Tracer.TraceError(wex.Message);
                // A transport failure also maps to InvalidResponse; this method has no separate
                // CommError result.
                return PossibsResponse.InvalidResponse;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return PossibsResponse.InvalidResponse;
            }
        }

        /// <summary>
        /// Asks the service to erase the pending period files named in periods and reports only the
        /// result code. A null list still makes the call, sending an empty "files2erase" array.
        /// </summary>
        public PossibsResponse POSSIBS_ErasePendingAccountingPeriodsData(List<string> periods, int timeoutSeconds)
        {
            try
            {
                Hashtable request = new Hashtable();
                ArrayList files2erase = new ArrayList();

                if (periods != null)
                {
                    // The strings go into the ArrayList in list order, with duplicates and nulls
                    // included, and become the value of files2erase.
                    for (int i = 0; i < periods.Count; i++)
                    {
                        files2erase.Add(periods[i]);
                    }
                }

                request["files2erase"] = files2erase;

                Hashtable eraseOperationResult = GetClient(timeoutSeconds + 5).SibsErasePendingPeriodsData(request);
                if (eraseOperationResult != null && eraseOperationResult["result"] != null)
                {
                    PossibsResponse response = new PossibsResponse();
                    response.ErrorCode = Convert.ToInt32(eraseOperationResult["result"]);

                    if (response.ErrorCode == -89898) // SIBS is busy with another transaction
                    {
                        response.ErrorMessage = "Terminal Busy";
                        return response;
                    }

                    // Any non-busy code, zero or not, returns with an empty message. The data
                    // table is not read, so the caller sees a failure only through ErrorCode.
                    response.ErrorMessage = string.Empty;
                    return response;
                }
                return PossibsResponse.InvalidResponse;
            }
            catch (WebException wex)
            {
                Tracer.TraceError(wex.Message);
                return PossibsResponse.CommError;
            }
            catch (Exception ex)
            {
                Tracer.TraceError(ex.Message);
                return PossibsResponse.ResponseProcessingError;
            }
        }
    }


    /// <summary>
    /// Result of POSSIBS_PayServices. ErrorCode holds the service result, or -89898 when the
    /// terminal is busy. TransactionDate and TransactionTime are the YYYYMMDD and hhmmss strings
    /// cut from the client receipt, or all zeros when parsing fails.
    /// </summary>
    public class POSSIBS_RemotePayServicesResponse
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ClientReceipt { get; set; }
        public string MerchantReceipt { get; set; }
        public string TpaNumber { get; set; }
        public string PeriodNumber { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionTime { get; set; }
        public int IsCredit { get; set; }
        public int A090 { get; set; }
        public string AgileHash1 { get; set; }
        public string AgileHash2 { get; set; }
        public string AgileHash3 { get; set; }
    }

    /// <summary>
    /// Result of POSSIBS_Refund. It has the same fields and the same filling rules as the
    /// pay-services and purchase responses.
    /// </summary>
    public class POSSIBS_RemoteRefundResponse
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ClientReceipt { get; set; }
        public string MerchantReceipt { get; set; }
        public string TpaNumber { get; set; }
        public string PeriodNumber { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionTime { get; set; }
        public int IsCredit { get; set; }
        public int A090 { get; set; }
        public string AgileHash1 { get; set; }
        public string AgileHash2 { get; set; }
        public string AgileHash3 { get; set; }
    }

    /// <summary>
    /// Result of POSSIBS_Purchase. A null from that method means no result code came back, while a
    /// returned object with ErrorCode 0 may still have no receipts if the reply had no data table.
    /// </summary>
    public class POSSIBS_RemotePurchaseResponse
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ClientReceipt { get; set; }
        public string MerchantReceipt { get; set; }
        public string TpaNumber { get; set; }
        public string PeriodNumber { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionTime { get; set; }
        public int IsCredit { get; set; }
        /// <summary>
        /// Set from the reply's extra_info by Convert.ToInt32, so it is 0 when that entry is
        /// absent.
        /// </summary>
        public int A090 { get; set; }
        public string AgileHash1 { get; set; }
        public string AgileHash2 { get; set; }
        public string AgileHash3 { get; set; }
    }
}
