/*
 * Client side of an XML-RPC terminal payment service. Each public method builds a request
 * hashtable, calls the matching remote operation through a freshly created proxy, and maps the
 * reply's result code and data hashtable onto a response object. A result of 0 means success and
 * fills the data fields; any other result carries the server's client message where one is sent.
 * Transport failures map to CommError and other exceptions to ResponseProcessingError, except in
 * the card verification and period state checks, which return their own values.
 */
namespace Pelrovio.Lib.Payments.POS_SIBS
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using Pelrovio.Lib.Trace;
    using Pelrovio.Lib.XmlRpc;

    public class POSEMIS_RemoteClient
    {
        /// <summary>
        /// Endpoint address passed unchanged to every proxy created by GetClient.
        /// </summary>
        private readonly string _serverUri;

        /// <summary>
        /// A new proxy is created on every call, with the timeout converted from seconds to
        /// milliseconds. Callers pass their timeout plus five, so a 30 second request becomes 35000
        /// ms on the proxy.
        /// </summary>
        private ITerminalPaymentServices GetClient(int timeoutSeconds) => XmlRpcUtils.CreateClient<ITerminalPaymentServices>("TerminalServices", this._serverUri, timeoutSeconds * 1000);

        public POSEMIS_RemoteClient(string serverUri)
        {
            this._serverUri = serverUri;
        }

        /// <summary>
        /// Sends the SLT and AID pair and returns the three hash values on success. A missing reply
        /// or result gives 9999 "COMM ERROR", and a non-zero result returns that code with an empty
        /// message. Any exception gives 99997 "EXCEPTION" without tracing. A zero result with no
        /// data hashtable falls through to the final return and yields null.
        /// </summary>
        public POSEMIS_AgileResponse POSEMIS_AgileCardHolderVerification(string SLT, string AID, int timeoutSeconds)
        {
            try
            {
                var request = new Hashtable {
                    ["SLT"] = SLT,
                    ["AID"] = AID
                };

                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISAgileCardHolderVerify(request);

                if (res == null || res["result"] == null)
                {
                    return new POSEMIS_AgileResponse { ErrorCode = 9999, ErrorMessage = "COMM ERROR" };
                }

                // Convert.ToInt32 accepts the result as an integer or as numeric text; anything
                // else throws and lands in the catch.
                if (Convert.ToInt32(res["result"]) != 0)
                {
                    return new POSEMIS_AgileResponse { ErrorCode = Convert.ToInt32(res["result"]), ErrorMessage = string.Empty };
                }

                var opData = res["data"] as Hashtable;

                if (opData != null)
                {
                    // Hash values that are missing or not strings become empty, so a success
                    // response never carries null hashes.
                    return new POSEMIS_AgileResponse
                    {
                        ErrorCode = 0,
                        ErrorMessage = string.Empty,
                        Hash1 = opData["hash1"] as string ?? string.Empty,
                        Hash2 = opData["hash2"] as string ?? string.Empty,
                        Hash3 = opData["hash3"] as string ?? string.Empty
                    };
                }
            }
            catch
            {
                return new POSEMIS_AgileResponse { ErrorCode = 99997, ErrorMessage = "EXCEPTION" };
            }

            return null;
        }

        /// <summary>
        /// Returns null on a reply without result or data. A transport failure gives -2098 and any
        /// other exception -2097, as in the period calls. A failed result still returns a response
        /// that carries the client message.
        /// </summary>
        public POSSIBS_RemotePurchaseResponse POSEMIS_Purchase(decimal amount, string adviceSinkAddress, int adviceSinkPort, int timeoutSeconds, string agileSLT = "", string agileAID = "")
        {
            try
            {
                // The amount goes out as integer hundredths in invariant text, so 12.34 is sent as
                // "1234".
                var request = new Hashtable {
                    ["amount"] = Helpers.DecimalToSibsAmount(amount).ToString(System.Globalization.CultureInfo.InvariantCulture)
                };
                Tracer.TraceInfo("POSEMIS_Purchase: [amount]=({0})", request["amount"] ?? string.Empty);
                // Each request field is traced right after it is set, so the log shows exactly
                // what the remote purchase call received.
                request["advice_sink_address"] = adviceSinkAddress;
                Tracer.TraceInfo("POSEMIS_Purchase: [advice_sink_address]=({0})", request["advice_sink_address"] ?? string.Empty);
                request["advice_sink_port"] = adviceSinkPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                Tracer.TraceInfo("POSEMIS_Purchase: [advice_sink_port]=({0})", request["advice_sink_port"] ?? string.Empty);

                // The SLT and AID keys are added only when non-empty, so a plain purchase sends
                // just the amount and the advice sink address and port.
                if (string.IsNullOrEmpty(agileSLT) == false)
                {
                    request["SLT"] = agileSLT;
                    Tracer.TraceInfo("POSEMIS_Purchase: [SLT]=({0})", request["SLT"] ?? string.Empty);
                }

                if (string.IsNullOrEmpty(agileAID) == false)
                {
                    request["AID"] = agileAID;
                    Tracer.TraceInfo("POSEMIS_Purchase: [AID]=({0})", request["AID"] ?? string.Empty);
                }

                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISPurchase(request);

                if (res != null && res["result"] != null)
                {
                    var opData = res["data"] as Hashtable;

                    if (opData != null)
                    {
                        // A non-zero result becomes an error response only when a data hashtable
                        // came back; the byte-encoded client message becomes ErrorMessage.
                        if (Convert.ToInt32(res["result"]) != 0)
                        {
                            string opMsg = Helpers.DecodeBinaryDataString(opData, "operator_message");
                            string clntMessage = Helpers.DecodeBinaryDataString(opData, "client_message");
                            return new POSSIBS_RemotePurchaseResponse { ErrorCode = Convert.ToInt32(res["result"]), ErrorMessage = clntMessage };
                        }

                        // Fields are first read from the data hashtable. When a customer receipt
                        // exists, the TPA, period, transaction, date and time values are then
                        // replaced by values parsed from the receipt text.
                        var purchaseResponse = new POSSIBS_RemotePurchaseResponse();

                        purchaseResponse.ClientReceipt = Helpers.DecodeBinaryDataString(opData, "customer_receipt");
                        purchaseResponse.MerchantReceipt = Helpers.DecodeBinaryDataString(opData, "merchant_receipt");
                        purchaseResponse.TpaNumber = Helpers.GetString(opData, "tpa_number");
                        purchaseResponse.PeriodNumber = Helpers.GetString(opData, "period_number");
                        purchaseResponse.TransactionNumber = Helpers.GetString(opData, "transaction_number");
                        purchaseResponse.TransactionDate = Helpers.GetString(opData, "transaction_date");
                        purchaseResponse.TransactionTime = Helpers.GetString(opData, "transaction_time");
                        // extra_info becomes A090 only if it arrives as integer text; otherwise
                        // A090 is 0.
                        purchaseResponse.A090 = Helpers.GetInt32(opData, "extra_info");
                        purchaseResponse.AgileHash1 = Helpers.GetString(opData, "hash1");
                        purchaseResponse.AgileHash2 = Helpers.GetString(opData, "hash2");
                        purchaseResponse.AgileHash3 = Helpers.GetString(opData, "hash3");

                        if (string.IsNullOrEmpty(purchaseResponse.ClientReceipt) == false)
                        {
                            try
                            {
                                // Acquire TPA Number from result string
                                string separator = "Ident. TPA: ";
                                // The TPA number is the 8 characters after the "Ident. TPA: "
                                // marker, or empty when the marker is absent. previousIndex points
                                // just past those 8 characters and marks where the date and time
                                // text starts.
                                var index = purchaseResponse.ClientReceipt.IndexOf(separator, StringComparison.Ordinal);
                                purchaseResponse.TpaNumber = index < 0 ? string.Empty : purchaseResponse.ClientReceipt.Substring(index + separator.Length, 8);
                                var previousIndex = index + separator.Length + 8;

                                // Acquire Period Number from result string
                                separator = "Per:";
                                index = purchaseResponse.ClientReceipt.IndexOf(separator, StringComparison.Ordinal);
                                // The period number is the 3 characters after "Per:". The marker's
                                // position is kept because it also ends the date and time span.
                                purchaseResponse.PeriodNumber = index < 0 ? string.Empty : purchaseResponse.ClientReceipt.Substring(index + separator.Length, 3);
                                var periodIndex = index;

                                // Acquire Transaction Number from result string
                                separator = "Tra:";
                                index = purchaseResponse.ClientReceipt.IndexOf(separator, StringComparison.Ordinal);
                                // Receipts without "Tra:" are searched for "Tr:". The separator
                                // length changes with it, so the 3 characters are still taken
                                // right after whichever marker matched.
                                if (index == -1)
                                {
                                    separator = "Tr:";
                                    index = purchaseResponse.ClientReceipt.IndexOf(separator, StringComparison.Ordinal);
                                }

                                purchaseResponse.TransactionNumber = index < 0 ? string.Empty : purchaseResponse.ClientReceipt.Substring(index + separator.Length, 3);

                                // Acquire Transaction Date and Time from result string
                                string tranDateTime = purchaseResponse.ClientReceipt.Substring(previousIndex, periodIndex - previousIndex).Trim(new[] { '\n' });
                                // The text between the TPA number and "Per:" is trimmed of
                                // newlines and read at fixed offsets. Characters 0-3, 5-6 and 8-9
                                // form the date, and 12-13, 15-16 and 18-19 form the time.
                                // Characters 4, 7, 10, 11, 14 and 17 are dropped, so a
                                // 20-character block yields an 8-digit date and a 6-digit time.
                                purchaseResponse.TransactionDate = tranDateTime.Substring(0, 4) + tranDateTime.Substring(5, 2) + tranDateTime.Substring(8, 2);
                                purchaseResponse.TransactionTime = tranDateTime.Substring(12, 2) + tranDateTime.Substring(15, 2) + tranDateTime.Substring(18, 2);
                            }
                            catch
                            {
                                // Any failure in the parsing above, such as a receipt shorter than
                                // the fixed offsets, sets all five fields to zero-filled strings
                                // of their usual widths. This also discards the values already
                                // read from the hashtable.
                                purchaseResponse.TpaNumber = "00000000";
                                purchaseResponse.PeriodNumber = "000";
                                purchaseResponse.TransactionNumber = "000";
                                purchaseResponse.TransactionDate = "00000000";
                                purchaseResponse.TransactionTime = "000000";
                            }
                        }
                        else
                        {
                            // Without a customer receipt, the hashtable values are likewise
                            // replaced by the same zero-filled placeholders.
                            purchaseResponse.TpaNumber = "00000000";
                            purchaseResponse.PeriodNumber = "000";
                            purchaseResponse.TransactionNumber = "000";
                            purchaseResponse.TransactionDate = "00000000";
                            purchaseResponse.TransactionTime = "000000";
                        }

                        return purchaseResponse;
                    }
                }
            }
            catch (WebException ex)
            {
                // Transport failures log only the message text, while the general catch below logs
                // the full exception.
                Tracer.TraceError(ex.Message);
                return new POSSIBS_RemotePurchaseResponse { ErrorCode = PossibsResponse.CommError.ErrorCode, ErrorMessage = PossibsResponse.CommError.ErrorMessage };
            }
            catch (Exception exc)
            {
                Tracer.TraceException(exc);
                return new POSSIBS_RemotePurchaseResponse { ErrorCode = PossibsResponse.ResponseProcessingError.ErrorCode, ErrorMessage = PossibsResponse.ResponseProcessingError.ErrorMessage };
            }

            return null;
        }

        /// <summary>
        /// Processa o fecho do Periodo de Vendas
        /// </summary>
        public POSSIBS_AccountingPeriodCloseData POSEMIS_CloseAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                // Any reply carrying a result code produces a response from here; only a reply
                // without one maps to InvalidResponse.
                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISClosePeriod();

                if (res != null && res["result"] != null)
                {
                    var ans = new POSSIBS_AccountingPeriodCloseData
                    {
                        ErrorCode = Convert.ToInt32(res["result"])
                    };

                    var resData = res["data"] as Hashtable;

                    // A zero result with no data hashtable returns just the code, leaving the
                    // receipt fields and both statistics lists null.
                    if (ans.ErrorCode == 0)
                    {
                        if (resData != null)
                        {
                            // These reads follow
                            // POSSIBS_AccountingPeriodCloseData.PopulateFromHash, except that
                            // FileId is not set here.
                            ans.TpaNumber = Helpers.GetString(resData, "tpa_number");
                            ans.PeriodNumber = Helpers.GetString(resData, "period_number");
                            ans.TransactionNumber = Helpers.GetString(resData, "transaction_number");
                            ans.MessageNumber = Helpers.GetString(resData, "message_number");
                            ans.TransactionDate = Helpers.GetString(resData, "transaction_date");
                            ans.TransactionTime = Helpers.GetString(resData, "transaction_time");
                            // The merchant total takes its sign from total_amount_signal: "1234"
                            // with "-" gives -12.34.
                            ans.TotalMerchantAmount = Helpers.GetSibsAmount(resData, "total_merchant_amount", "total_amount_signal");
                            ans.Receipt = Helpers.DecodeBinaryDataString(resData, "receipt");

                            var transactionData = resData["trx_details"] as ArrayList;
                            var commissionData = resData["commission_details"] as ArrayList;

                            ans.TransactionsStatistics = new List<POSSIBS_AccountingPeriodCloseTransactionsData>();
                            ans.CommissionsStatistics = new List<POSSIBS_AccountingPeriodCloseCommissionsData>();

                            if (transactionData != null)
                            {
                                for (int i = 0; i < transactionData.Count; i++)
                                {
                                    // Items are cast directly, so a list entry that is not a
                                    // hashtable throws InvalidCastException and the whole call
                                    // returns ResponseProcessingError.
                                    var currentItem = (Hashtable)transactionData[i];
                                    var currentPeriodTranData = new POSSIBS_AccountingPeriodCloseTransactionsData();

                                    currentPeriodTranData.Description = Helpers.GetString(currentItem, "description");
                                    currentPeriodTranData.TotalTransactions = Helpers.GetInt32(currentItem, "total_transactions");
                                    // Transaction totals are read without a sign key, so only a
                                    // sign inside the number text itself can make them negative.
                                    currentPeriodTranData.TotalAmount = Helpers.GetSibsAmount(currentItem, "total_amount", signalHashKey: null);

                                    ans.TransactionsStatistics.Add(currentPeriodTranData);
                                }
                            }

                            if (commissionData != null)
                            {
                                for (int i = 0; i < commissionData.Count; i++)
                                {
                                    var currentItem = (Hashtable)commissionData[i];
                                    var currentPeriodCommissionData = new POSSIBS_AccountingPeriodCloseCommissionsData();

                                    currentPeriodCommissionData.Description = Helpers.GetString(currentItem, "description");
                                    currentPeriodCommissionData.TotalTransactions = Helpers.GetInt32(currentItem, "total_transactions");
                                    // Commission lines carry separate sign entries for the amount
                                    // and for the commission.
                                    currentPeriodCommissionData.TotalAmount = Helpers.GetSibsAmount(currentItem, "total_amount", "total_amount_signal");
                                    currentPeriodCommissionData.TotalCommissionAmount = Helpers.GetSibsAmount(currentItem, "total_commission_amount", "total_commission_signal");
                                    ans.CommissionsStatistics.Add(currentPeriodCommissionData);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing data hashtable yields an empty message here, because the
                        // decoder returns empty text for a null hashtable.
                        ans.ErrorMessage = Helpers.DecodeBinaryDataString(resData, "client_message");
                    }

                    return ans;
                }

                return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.InvalidResponse);
            }
            catch (WebException ex)
            {
                Tracer.TraceError(ex.Message);
                return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.CommError);
            }
            catch (Exception exc)
            {
                Tracer.TraceException(exc);
                return POSSIBS_AccountingPeriodCloseData.FromError(PossibsResponse.ResponseProcessingError);
            }
        }

        public POSSIBS_AccountingPeriodOpenData POSEMIS_OpenAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                // Replies are handled like the close call with two differences. A non-zero result
                // without data gets the fixed message "ERRO DESCONHECIDO". A zero result without
                // data is treated as InvalidResponse.
                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISOpenPeriod();
                if (res != null && res["result"] != null)
                {
                    var ans = new POSSIBS_AccountingPeriodOpenData
                    {
                        ErrorCode = Convert.ToInt32(res["result"])
                    };

                    var resData = res["data"] as Hashtable;

                    if (ans.ErrorCode != 0)
                    {
                        ans.ErrorMessage = (resData != null) ? Helpers.DecodeBinaryDataString(resData, "client_message") : "ERRO DESCONHECIDO";
                        return ans;
                    }

                    if (resData != null)
                    {
                        ans.TpaNumber = Helpers.GetString(resData, "tpa_number");
                        ans.PeriodNumber = Helpers.GetString(resData, "period_number");
                        ans.TransactionNumber = Helpers.GetString(resData, "transaction_number");
                        ans.MessageNumber = Helpers.GetString(resData, "message_number");
                        ans.TransactionDate = Helpers.GetString(resData, "transaction_date");
                        ans.TransactionTime = Helpers.GetString(resData, "transaction_time");
                        // A period_state of 0 maps to "1" and any other value to "0"; a missing or
                        // non-numeric state reads as 0 and so also gives "1".
                        ans.PeriodState = Helpers.GetInt32(resData, "period_state") == 0 ? "1" : "0";

                        ans.Receipt = Helpers.DecodeBinaryDataString(resData, "receipt");

                        return ans;
                    }
                }

                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.InvalidResponse);
            }
            catch (WebException ex)
            {
                Tracer.TraceError(ex.Message);
                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.CommError);
            }
            catch (Exception exc)
            {
                // In this call, non-transport exceptions log only their message, not the full
                // exception.
                Tracer.TraceError(exc.Message);
                return POSSIBS_AccountingPeriodOpenData.FromError(PossibsResponse.ResponseProcessingError);
            }
        }

        public POSSIBS_PendingAccountingPeriodsData POSEMIS_GetPendingAccountingPeriods(int timeoutSeconds)
        {
            try
            {
                // A zero result always returns a response whose open and close lists exist. They
                // stay empty when the data or either array is missing, because the constructor
                // creates them.
                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISGetPendingPeriodsData();

                if (res != null && res["result"] != null)
                {
                    var ans = new POSSIBS_PendingAccountingPeriodsData { ErrorCode = Convert.ToInt32(res["result"]) };

                    var opData = res["data"] as Hashtable;

                    if (ans.ErrorCode != 0)
                    {
                        ans.ErrorMessage = (opData != null) ? Helpers.DecodeBinaryDataString(opData, "client_message") : "ERRO DESCONHECIDO";
                        return ans;
                    }

                    if (opData != null)
                    {
                        var openOpList = opData["open_operations"] as ArrayList;

                        if (openOpList != null)
                        {
                            for (int i = 0; i < openOpList.Count; i++)
                            {
                                // An entry that is not a hashtable becomes null and still adds an
                                // open-period item, with empty fields, since that PopulateFromHash
                                // accepts null.
                                var curData = openOpList[i] as Hashtable;
                                var openData = new POSSIBS_AccountingPeriodOpenData();

                                openData.PopulateFromHash(curData);
                                ans.OpenAccountingPeriodsData.Add(openData);
                            }
                        }

                        var closeOpList = opData["close_operations"] as ArrayList;

                        if (closeOpList != null)
                        {
                            for (int i = 0; i < closeOpList.Count; i++)
                            {
                                var closeData = new POSSIBS_AccountingPeriodCloseData();

                                // Close items go through
                                // POSSIBS_AccountingPeriodCloseData.PopulateFromHash, which throws
                                // on a null item, so a non-hashtable entry ends in
                                // ResponseProcessingError.
                                closeData.PopulateFromHash(closeOpList[i] as Hashtable);
                                ans.CloseAccountingPeriodsData.Add(closeData);
                            }
                        }
                    }

                    return ans;
                }

                return new POSSIBS_PendingAccountingPeriodsData { ErrorCode = PossibsResponse.InvalidResponse.ErrorCode, ErrorMessage = PossibsResponse.InvalidResponse.ErrorMessage };
            }
            catch (WebException ex)
            {
                Tracer.TraceError(ex.Message);
                return new POSSIBS_PendingAccountingPeriodsData { ErrorCode = PossibsResponse.CommError.ErrorCode, ErrorMessage = PossibsResponse.CommError.ErrorMessage };
            }
            catch (Exception exc)
            {
                Tracer.TraceException(exc);
                return new POSSIBS_PendingAccountingPeriodsData { ErrorCode = PossibsResponse.ResponseProcessingError.ErrorCode, ErrorMessage = PossibsResponse.ResponseProcessingError.ErrorMessage };
            }
        }

        /// <summary>
        /// The declared type is PossibsResponse, but replies carrying a result code return
        /// PossibsCheckPeriodStateData, so callers must type-test to read the period fields. Every
        /// other outcome, including transport failures, returns the shared InvalidResponse
        /// instance.
        /// </summary>
        public PossibsResponse POSEMIS_CheckPeriodState(int timeoutSeconds)
        {
            try
            {
                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISCheckPeriodState();

                if (res != null && res["result"] != null)
                {
                    var ans = new PossibsCheckPeriodStateData { ErrorCode = Convert.ToInt32(res["result"]) };

                    var opData = res["data"] as Hashtable;

                    if (ans.ErrorCode != 0)
                    {
                        ans.ErrorMessage = (opData != null) ? Helpers.DecodeBinaryDataString(opData, "client_message") : "ERRO DESCONHECIDO";
                        return ans;
                    }

                    if (opData != null)
                    {
                        ans.TpaNumber = Helpers.GetString(opData, "tpa_number");
                        ans.PeriodNumber = Helpers.GetString(opData, "period_number");
                        ans.TransactionNumber = Helpers.GetString(opData, "transaction_number");
                        ans.MessageNumber = Helpers.GetString(opData, "message_number");
                        // Here period_state 0 maps to "0" and any other value to "1", the opposite
                        // mapping to POSEMIS_OpenAccountingPeriod. A missing state reads as 0 and
                        // gives "0".
                        ans.PeriodState = (Helpers.GetInt32(opData, "period_state") == 0) ? "0" : "1";
                        return ans;
                    }
                }

                return PossibsResponse.InvalidResponse;
            }
            catch (WebException ex)
            {
                Tracer.TraceError(ex.Message);
                return PossibsResponse.InvalidResponse;
            }
            catch (Exception exc)
            {
                Tracer.TraceException(exc);
                return PossibsResponse.InvalidResponse;
            }
        }

        /// <summary>
        /// Sends the given period identifiers as the files2erase array and returns the server's
        /// result code with an empty message; a null list sends an empty array.
        /// </summary>
        public PossibsResponse POSEMIS_ErasePendingAccountingPeriodsData(List<string> periods, int timeoutSeconds)
        {
            try
            {
                var request = new Hashtable();
                var list = new ArrayList();

                if (periods != null)
                {
                    for (int i = 0; i < periods.Count; i++)
                    {
                        // Elements are copied into an ArrayList, the same array type the replies
                        // use for their lists.
                        list.Add(periods[i]);
                    }
                }
                    
                request["files2erase"] = list;

                Hashtable res = this.GetClient(timeoutSeconds + 5).EMISErasePendingPeriodsData(request);

                if (res != null && res["result"] != null)
                {
                    return new PossibsResponse { ErrorCode = Convert.ToInt32(res["result"]), ErrorMessage = string.Empty };
                }

                return PossibsResponse.InvalidResponse;
            }
            catch (WebException ex)
            {
                Tracer.TraceError(ex.Message);
                return PossibsResponse.CommError;
            }
            catch (Exception ex)
            {
                Tracer.TraceError(ex.Message);
                return PossibsResponse.ResponseProcessingError;
            }
        }
    }
}
