/*
 * Drives EpsClient through the Pos helper against a new Terminal in each test, covering
 * initialization, purchases, refunds, service payments, device prompts, the busy rule and
 * accounting-period services. A card request answers at once with ErrorNone, and its outcome
 * arrives later; the busy test reads that outcome through Pos.Next. Tests open a period first when
 * they need one, because purchases on a closed period fail. Counters such as the STAN and the
 * FileIds depend on the order of calls within each test. DateAndTime pulls the original purchase's
 * date and time from its receipt so that a refund can name the transaction it reverses.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Pelrovio.Lib.SeldeMex;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Xunit;

namespace Pelrovio.Tests
{
    /// <summary>
    /// The SIBS requests through EpsClient and its events, against the terminal service stand-in.
    /// </summary>
    public class EpsClientTests
    {
        /// <summary>
        /// Extracts the "yyyy-MM-dd  HH:mm:ss" text (with two spaces between date and time) from
        /// the client receipt and returns it as two compact strings, the form the refunds below
        /// pass for the original. For example, 2026-01-02  03:04:05 gives "20260102" and "030405".
        /// If the receipt has no such text the groups are unmatched and both strings are empty.
        /// </summary>
        private static string[] DateAndTime(ICardServiceResponseEventArgs purchase)
        {
            var m = Regex.Match(purchase.FepTransactionData.TextForClientReceipt, @"(\d{4})-(\d{2})-(\d{2})  (\d{2}):(\d{2}):(\d{2})");
            return new[] { m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value, m.Groups[4].Value + m.Groups[5].Value + m.Groups[6].Value };
        }

        [Fact]
        public void Initialize_StartsWorkerAndAdviceSink_NullConfigurationFails()
        {
            // Initialize fails on a null configuration and on a LocalSystemAddress that is not a
            // URL. It succeeds with port 0 for the local address even though nothing answers at
            // the service address, so initialization does not need the terminal service to be
            // reachable.
            var unconfigured = new EpsClient();
            Assert.False(unconfigured.Initialize(null));
            var service = "http://127.0.0.1:" + Terminal.FreePort() + "/";
            Assert.False(unconfigured.Initialize(new ConnectionConfiguration { TerminalServicesServerAddress = service, LocalSystemAddress = "no sink" }));
            Assert.True(unconfigured.Initialize(new ConnectionConfiguration { TerminalServicesServerAddress = service, LocalSystemAddress = "http://127.0.0.1:0/" }));
            Assert.True(unconfigured.Terminate());

            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                // The TCP connect to SinkPort succeeds only if the advice sink is already
                // listening once Pos is set up, and the connection is closed right away.
                using (var sink = new TcpClient())
                {
                    sink.Connect("127.0.0.1", pos.SinkPort);
                }

                // A new Terminal reports the period as Closed, which also shows the client reaches
                // the terminal service after Initialize.
                Assert.Equal(ESibsPeriodState.Closed, pos.Service(ServiceRequestType.SIBSCheckPeriodState).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
                Assert.True(pos.Client.Terminate());
            }
        }

        [Fact]
        public void Purchase_AnswersTransactionDataFromReceipt_ClosedPeriodGivesTerminalError()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                // A purchase on a closed period comes back as a response carrying the terminal's
                // error code 2 and its message, not as a transport failure.
                var closed = pos.Purchase(12.34m);
                Assert.Equal(2, closed.ErrorCode);
                Assert.Equal("PERIODO FECHADO", closed.ErrorMessage);

                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                // This first purchase takes STAN 001, so the asserted purchase gets 002, while the
                // batch stays 001 within the first period.
                pos.Purchase(1.00m);
                var purchase = pos.Purchase(12.34m);

                Assert.Equal(0, purchase.ErrorCode);
                Assert.Equal("12345678", purchase.FepTransactionData.TerminalId);
                Assert.Equal("001", purchase.FepTransactionData.Batch);
                Assert.Equal("002", purchase.FepTransactionData.Stan);
                // Both receipts come back in FepTransactionData, and the client receipt shows the
                // amount with two decimals.
                Assert.Contains("MONTANTE 12.34 EUR", purchase.FepTransactionData.TextForClientReceipt);
                Assert.Contains("COMERCIANTE", purchase.FepTransactionData.TextForMerchantReceipt);
            }
        }

        [Fact]
        public void Refund_OfEarlierPurchase_UnknownOriginalIsRefused()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                // The refund names its original by terminal id plus the date and time read from
                // the original's receipt.
                var original = DateAndTime(pos.Purchase(20m));

                var refund = pos.Refund(5m, "12345678", original[0], original[1]);
                Assert.Equal(0, refund.ErrorCode);
                Assert.Contains("DEVOLUCAO", refund.FepTransactionData.TextForClientReceipt);

                // Changing only the date to one with no purchase makes the terminal answer code 4,
                // so matching needs the date as well as the time.
                var unknown = pos.Refund(5m, "12345678", "20000101", original[1]);
                Assert.Equal(4, unknown.ErrorCode);
                Assert.Equal("OPERACAO ORIGINAL DESCONHECIDA", unknown.ErrorMessage);
            }
        }

        [Fact]
        public void PayServices_WithEntityAndReference_MalformedReferenceIsRefused()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);

                // A nine-digit reference with the entity is accepted, while the five-digit
                // reference below is refused with a nonzero code.
                var payment = pos.PayServices(7.50m, "12345", "123456789");
                Assert.Equal(0, payment.ErrorCode);
                Assert.Contains("PAGAMENTO DE SERVICOS", payment.FepTransactionData.TextForClientReceipt);

                Assert.NotEqual(0, pos.PayServices(7.50m, "12345", "12345").ErrorCode);
            }
        }

        [Fact]
        public void TerminalPrompt_ReachesOnDeviceRequest_DecodedFromBase64Latin1()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                pos.Purchase(3.21m);

                // The purchase causes exactly one device request, a DisplayMessage whose Data is
                // already decoded to text with CRLF between lines.
                var prompt = Assert.Single(pos.DeviceRequests);
                Assert.Equal("DisplayMessage", prompt.RequestType);
                Assert.Equal("COMPRA\r\nMONTANTE 3.21 EUR\r\nINSIRA OU APROXIME O CARTAO", prompt.Data);
            }
        }

        [Fact]
        public void SecondRequest_WhileOneRuns_IsBusy()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            using (var prompted = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                // The device handler sets prompted and then blocks until release, which keeps the
                // purchase in progress. Both waits time out after 10 seconds, so a stuck handler
                // fails the test instead of hanging it.
                pos.OnDevice = () =>
                {
                    prompted.Set();
                    release.Wait(10000);
                };

                // The purchase request returns at once with ErrorNone, and its result arrives only
                // after the handler returns.
                var first = pos.Client.CardServiceRequestSIBSPurchase(new PurchaseData { TotalAmount = new TotalAmount { Value = 1m } }, 10);
                Assert.Equal(ErrorCode.ErrorNone, first.ErrorCode);
                Assert.True(prompted.Wait(10000));

                // While the first request is still running, a second request of any kind, here a
                // period check, is refused with ErrorBusy and a fixed message.
                var second = pos.Client.ExecuteServiceRequest(new ServiceRequest { RequestType = ServiceRequestType.SIBSCheckPeriodState }, 10);
                Assert.Equal(ErrorCode.ErrorBusy, second.ErrorCode);
                Assert.Equal("JÁ EXISTE UM PEDIDO EM CURSO", second.ErrorMessage);

                // Releasing the handler lets the purchase finish, so Next then yields its response
                // with code 0. Without this, the handler would keep the purchase waiting until its
                // 10-second timeout.
                release.Set();
                Assert.Equal(0, pos.Next<ICardServiceResponseEventArgs>().ErrorCode);
            }
        }

        [Fact]
        public void OpenPeriod_AnswersPeriodDataOpened_OpeningAnOpenPeriodFails()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                // Opening returns period data with state Opened, TPA 12345678, period 001 and an
                // opening receipt.
                var open = pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                Assert.Equal(0, open.ErrorCode);
                Assert.Equal(ServiceRequestType.SIBSOpenAccountingPeriod, open.RequestType);
                Assert.Equal(ESibsPeriodState.Opened, open.OpenAccountingPeriodData.PeriodState);
                Assert.Equal("12345678", open.OpenAccountingPeriodData.TpaNumber);
                Assert.Equal("001", open.OpenAccountingPeriodData.PeriodNumber);
                Assert.Contains("ABERTURA DE PERIODO", open.OpenAccountingPeriodData.Receipt);

                // A second open of the same period fails with code 1 and a null data object, so
                // callers must check ErrorCode before reading the data.
                var again = pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                Assert.Equal(1, again.ErrorCode);
                Assert.Equal("PERIODO JA ABERTO", again.ErrorMessage);
                Assert.Null(again.OpenAccountingPeriodData);
            }
        }

        [Fact]
        public void CheckPeriodState_ClosedThenOpened()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                // The state read follows the open done in between: Closed before, and Opened with
                // the TPA reported after.
                Assert.Equal(ESibsPeriodState.Closed, pos.Service(ServiceRequestType.SIBSCheckPeriodState).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                var state = pos.Service(ServiceRequestType.SIBSCheckPeriodState).ResponseDataSibsCheckAccountingPeriodState;
                Assert.Equal(ESibsPeriodState.Opened, state.PeriodState);
                Assert.Equal("12345678", state.TpaNumber);
            }
        }

        [Fact]
        public void ClosePeriod_TotalsByTypeAndAcquirer_FromThePeriodsOperations()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                // These operations produce the close totals below: two COMPRA purchases of 10 and
                // 5.50 (15.50), a refund of 2 against the first, and a service payment of 3.
                var first = DateAndTime(pos.Purchase(10m));
                pos.Purchase(5.50m);
                pos.Refund(2m, "12345678", first[0], first[1]);
                pos.PayServices(3m, "12345", "123456789");

                var close = pos.Service(ServiceRequestType.SIBSCloseAccountingPeriod).CloseAccountingPeriodData;

                // TotalMerchantAmount is 15.50 - 2 + 3 = 16.50, so the refund is subtracted. The
                // single acquirer entry counts all 4 transactions for the same 16.50 and reports a
                // commission of 0.08.
                Assert.Equal(16.50m, close.TotalMerchantAmount);
                var byType = close.TransactionTotalsByType.ToDictionary(t => t.Description);
                Assert.Equal(2, byType["COMPRA"].TotalTransactions);
                Assert.Equal(15.50m, byType["COMPRA"].TotalAmount);
                Assert.Equal(2m, byType["DEVOLUCAO"].TotalAmount);
                Assert.Equal(3m, byType["PAGAMENTO DE SERVICOS"].TotalAmount);
                var acquirer = Assert.Single(close.TransactionTotalsByAcquirer);
                Assert.Equal(4, acquirer.TotalTransactions);
                Assert.Equal(16.50m, acquirer.TotalAmount);
                Assert.Equal(0.08m, acquirer.TotalCommissionAmount);
                Assert.Equal(ESibsPeriodState.Closed, pos.Service(ServiceRequestType.SIBSCheckPeriodState).ResponseDataSibsCheckAccountingPeriodState.PeriodState);
            }
        }

        [Fact]
        public void PendingPeriods_ListClosuresAndOpensWithFileIds()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                pos.Purchase(4m);
                // The open and the close each leave a pending record, and their FileIds follow the
                // order in which they happened.
                pos.Service(ServiceRequestType.SIBSCloseAccountingPeriod);

                var pending = pos.Service(ServiceRequestType.SIBSGetPendingPeriodsData).ResponseData_PendingAccountingPeriods;

                var open = Assert.Single(pending.AccountingPeriodOpens);
                var closure = Assert.Single(pending.AccountingPeriodClosures);
                Assert.Equal("SIBS001001", open.FileId);
                Assert.Equal("SIBS001002", closure.FileId);
                // The closure record carries the period's total, here the single purchase of 4.
                Assert.Equal(4m, closure.TotalMerchantAmount);
            }
        }

        [Fact]
        public void ErasePendingPeriods_ByFileId_EmptyListIsAnInvalidRequest()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                pos.Service(ServiceRequestType.SIBSOpenAccountingPeriod);
                pos.Service(ServiceRequestType.SIBSCloseAccountingPeriod);

                // Erasing with no FileIds is refused as an invalid request rather than treated as
                // doing nothing.
                var empty = pos.Service(ServiceRequestType.SIBSErasePendingPeriodsData);
                Assert.Equal((int)ErrorCode.ErrorInvalidRequest, empty.ErrorCode);
                Assert.Equal("PEDIDO INVÁLIDO", empty.ErrorMessage);

                // Passing both FileIds clears both pending lists, and erasing an id that is
                // already gone then fails.
                Assert.Equal(0, pos.Service(ServiceRequestType.SIBSErasePendingPeriodsData, "SIBS001001", "SIBS001002").ErrorCode);
                var pending = pos.Service(ServiceRequestType.SIBSGetPendingPeriodsData).ResponseData_PendingAccountingPeriods;
                Assert.Empty(pending.AccountingPeriodOpens);
                Assert.Empty(pending.AccountingPeriodClosures);
                Assert.NotEqual(0, pos.Service(ServiceRequestType.SIBSErasePendingPeriodsData, "SIBS001001").ErrorCode);
            }
        }

        [Fact]
        public void ServiceRequestTypeWithoutCase_IsNotImplemented()
        {
            using (var terminal = new Terminal())
            using (var pos = new Pos(terminal.Uri))
            {
                // A request type with no handling, here None, gets ErrorServiceNotImplemented and
                // its fixed message.
                var none = pos.Service(ServiceRequestType.None);
                Assert.Equal((int)ErrorCode.ErrorServiceNotImplemented, none.ErrorCode);
                Assert.Equal("SERVIÇO NÃO IMPLEMENTADO", none.ErrorMessage);
            }
        }
    }
}
