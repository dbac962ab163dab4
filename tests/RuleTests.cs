/*
 * Checks the rules the SIBS layer applies to raw terminal data: receipt parsing in
 * POSSIBS_RemoteClient against a ScriptedTerminal served over XML-RPC, cent conversions in
 * Helpers, decoding of card-service response JSON, period-state mapping in ServiceUtils, and error
 * codes when no terminal service answers. ScriptedTerminal answers with whatever Reply holds, so
 * each step of the receipt test sets or edits Reply before the purchase call that reads it.
 */
using System;
using System.Collections;
using System.Text;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.Utils;
using Pelrovio.Lib.XmlRpc;
using Xunit;

namespace Pelrovio.Tests
{
    /// <summary>
    /// Answers SibsPurchase with whatever reply a test sets.
    /// </summary>
    public class ScriptedTerminal
    {
        /// <summary>
        /// Read on each SibsPurchase call, so a change made by the test applies to the next
        /// purchase.
        /// </summary>
        public Hashtable Reply { get; set; }

        [XmlRpcExposed]
        public Hashtable SibsPurchase(Hashtable request) => Reply;
    }

    /// <summary>
    /// The rules the requests rest on: amounts, receipts, replies and failures.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Encodes receipt text as Windows-1252 bytes for the byte-array receipt fields of the
        /// scripted reply.
        /// </summary>
        private static byte[] Text(string text) => Encoding.GetEncoding("Windows-1252").GetBytes(text);

        [Fact]
        public void PurchaseReceipt_GivesTpaPeriodTransactionDateAndTime_OrZeroPlaceholders()
        {
            var port = Terminal.FreePort();
            var terminal = new ScriptedTerminal();
            var server = new XmlRpcServer(port);
            // Registered under "TerminalServices", the name POSSIBS_RemoteClient calls, so the
            // client's purchase reaches SibsPurchase.
            server.Add("TerminalServices", terminal);
            server.Start();
            try
            {
                var client = new POSSIBS_RemoteClient("http://127.0.0.1:" + port + "/");
                terminal.Reply = new Hashtable
                {
                    ["result"] = 0,
                    ["data"] = new Hashtable
                    {
                        ["customer_receipt"] = Text("LOJA\nIdent. TPA: 00112233\n2026-01-02  03:04:05\nPer:007 Tr:042\nCOMPRA"),
                        ["merchant_receipt"] = Text("x"),
                        ["extra_info"] = 9
                    }
                };
                // The client takes TPA 00112233 from after "Ident. TPA: " and turns 2026-01-02
                // 03:04:05 into "20260102" and "030405". It reads period 007 and transaction 042
                // from "Per:007 Tr:042", and extra_info 9 comes back as A090.
                var parsed = client.POSSIBS_Purchase(1m, false, null, 0, 5);
                Assert.Equal(new[] { "00112233", "007", "042", "20260102", "030405" },
                    new[] { parsed.TpaNumber, parsed.PeriodNumber, parsed.TransactionNumber, parsed.TransactionDate, parsed.TransactionTime });
                Assert.Equal(9, parsed.A090);

                ((Hashtable)terminal.Reply["data"])["customer_receipt"] = Text("Ident. TPA: 00112233\n2026-01-02\nPer:007 Tra:042");
                var unparsable = client.POSSIBS_Purchase(1m, false, null, 0, 5);
                Assert.Equal(new[] { "00000000", "000", "000", "00000000", "000000" },
                    new[] { unparsable.TpaNumber, unparsable.PeriodNumber, unparsable.TransactionNumber, unparsable.TransactionDate, unparsable.TransactionTime });

                // A reply with result -89898 and no data gives the message Terminal Busy.
                terminal.Reply = new Hashtable { ["result"] = -89898 };
                Assert.Equal("Terminal Busy", client.POSSIBS_Purchase(1m, false, null, 0, 5).ErrorMessage);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Helpers_CentConversionsAndSign()
        {
            // Amounts go to SIBS as whole cents: 12.34 gives 1234, and 0.125 gives 12, so the half
            // cent is dropped. The reverse call parses "1234" back to 12.34.
            Assert.Equal(1234, Helpers.DecimalToSibsAmount(12.34m));
            Assert.Equal(12, Helpers.DecimalToSibsAmount(0.125m));
            Assert.Equal(12.34m, Helpers.SibsAmountToDecimal("1234"));

            var amounts = new Hashtable { ["amount"] = "1500", ["minus"] = "-", ["plus"] = "+", ["zero"] = "0" };
            // GetSibsAmount reads cents under the amount key and applies the sign under the sign
            // key: "-" gives -15, while "+" or a null sign key gives 15.
            Assert.Equal(-15m, Helpers.GetSibsAmount(amounts, "amount", "minus"));
            Assert.Equal(15m, Helpers.GetSibsAmount(amounts, "amount", "plus"));
            Assert.Equal(15m, Helpers.GetSibsAmount(amounts, "amount", null));
            Assert.Equal(0m, Helpers.GetSibsAmount(amounts, "zero", "minus"));
            Assert.Equal(0, Helpers.GetInt32(new Hashtable { ["n"] = 7 }, "n"));
        }

        [Fact]
        public void CardServiceResponse_DecodesBase64Latin1_UnparsableReplyIsMinus700()
        {
            var message = Convert.ToBase64String(Encoding.GetEncoding("Latin1").GetBytes("CARTÃO\nRECUSADO"));
            // The message is Base64 of Latin-1 text, and decoding restores the accented letter and
            // turns the newline into Environment.NewLine.
            var decoded = new CardServiceResponseEventArgs("{\"errorcode\":51,\"message\":\"" + message + "\"}");
            Assert.Equal(51, decoded.ErrorCode);
            Assert.Equal("CARTÃO" + Environment.NewLine + "RECUSADO", decoded.ErrorMessage);

            // With ErrorMessageIsNotBase64 true, the message is taken as plain text.
            Assert.Equal("PERIODO FECHADO", new CardServiceResponseEventArgs("{\"errorcode\":2,\"message\":\"PERIODO FECHADO\",\"ErrorMessageIsNotBase64\":true}").ErrorMessage);

            // Text that is not JSON gives error code -700 and is kept whole as the message.
            var unparsable = new CardServiceResponseEventArgs("BUSY <");
            Assert.Equal(-700, unparsable.ErrorCode);
            Assert.Equal("BUSY <", unparsable.ErrorMessage);
        }

        [Fact]
        public void ServiceResponses_MapPeriodState()
        {
            var request = new ServiceRequest { RequestType = ServiceRequestType.SIBSCheckPeriodState };
            // Only exact strings map: "1" is Opened, "0" is Closed, and " 1" with a leading space
            // is Unknown, so the state is not trimmed.
            Assert.Equal(ESibsPeriodState.Opened, ServiceUtils.Build_ServiceResponse(request, new PossibsCheckPeriodStateData { PeriodState = "1" }).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
            Assert.Equal(ESibsPeriodState.Closed, ServiceUtils.Build_ServiceResponse(request, new PossibsCheckPeriodStateData { PeriodState = "0" }).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
            Assert.Equal(ESibsPeriodState.Unknown, ServiceUtils.Build_ServiceResponse(request, new PossibsCheckPeriodStateData { PeriodState = " 1" }).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
            // The overload is chosen by the data type, not the request type, so open-period data
            // fills OpenAccountingPeriodData even for a check request.
            Assert.Equal(ESibsPeriodState.Closed, ServiceUtils.Build_ServiceResponse(request, new POSSIBS_AccountingPeriodOpenData { PeriodState = "0" }).OpenAccountingPeriodData.PeriodState);

            // A nonzero ErrorCode copies the code and the trimmed message and leaves the period
            // data null, and a null data object gives "SEM RESPOSTA".
            var failed = ServiceUtils.Build_ServiceResponse(request, new PossibsCheckPeriodStateData { ErrorCode = 3, ErrorMessage = " FALHA " });
            Assert.Equal(3, failed.ErrorCode);
            Assert.Equal("FALHA", failed.ErrorMessage);
            Assert.Null(failed.ResponseDataSibsCheckAccountingPeriodState);
            Assert.Equal("SEM RESPOSTA", ServiceUtils.Build_ServiceResponse(request, (PossibsCheckPeriodStateData)null).ErrorMessage);
        }

        [Fact]
        public void NothingListening_PeriodOperationsAreCommErrors_PurchaseIsConnectFailure()
        {
            using (var pos = new Pos("http://127.0.0.1:" + Terminal.FreePort() + "/"))
            {
                // With nothing listening, period services answer -2098 with a communication-error
                // message instead of throwing.
                var open = pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                Assert.Equal(-2098, open.ErrorCode);
                Assert.Equal("ERRO DE COMUNICAÇÃO", open.ErrorMessage);
                Assert.Equal(-2098, pos.Service(ServiceRequestType.SIBSGetPendingPeriodsData).ErrorCode);

                // A purchase reports the WebExceptionStatus value as its error code and appends
                // the status name in parentheses on a second line.
                var purchase = pos.Purchase(1m);
                Assert.Equal((int)System.Net.WebExceptionStatus.ConnectFailure, purchase.ErrorCode);
                Assert.Equal("ERRO DE COMUNICAÇÃO\r\n(ConnectFailure)", purchase.ErrorMessage);
            }
        }
    }
}
