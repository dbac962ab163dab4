// The host's part: loads EpsClient as the point-of-sale program does (or POSEMIS_RemoteClient for
// EMIS commands), makes one request to the terminal payment service and prints what comes back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.SeldeMex;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;

namespace Example
{
    /// <summary>
    /// The exit code is 0 when a reply is printed and 2 for bad arguments. It is 1 when EpsClient
    /// does not initialize, the request is refused or no reply comes in time.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Passed to every request; Eps waits TimeoutSeconds + 10 = 70 s for a reply, longer than
        /// the timeout the request was given.
        /// </summary>
        private const int TimeoutSeconds = 60;

        private const string Usage = @"usage: Example.exe [--service URL] [--sink URL] COMMAND ARGS
  purchase AMOUNT
  refund AMOUNT POSID DATE TIME
  payservices AMOUNT ENTITY REFERENCE
  service TYPE [FILEID...]
  emis purchase AMOUNT [SLT AID] | emis agile SLT AID | emis open | emis state | emis close | emis pending | emis erase FILEID...";

        public static int Main(string[] arguments)
        {
            // A mutable copy, so that TakeOption can remove the options it consumes; what remains
            // starts with the command.
            var args = arguments.ToList();
            var service = TakeOption(args, "--service", "http://127.0.0.1:9100/");
            var sink = TakeOption(args, "--sink", "http://127.0.0.1:9101/");
            try
            {
                // With no arguments, args[0] throws ArgumentOutOfRangeException, which is an
                // ArgumentException, so the usage text is printed. Missing command arguments
                // surface as IndexOutOfRangeException from the string arrays below.
                return args[0] == "emis" ? Emis(service, args.Skip(1).ToArray()) : Eps(service, sink, args.ToArray());
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
                return 2;
            }
        }

        private static string TakeOption(List<string> args, string name, string defaultValue)
        {
            int index = args.IndexOf(name);
            if (index < 0 || index + 1 >= args.Count)
            {
                return defaultValue;
            }

            var value = args[index + 1];
            args.RemoveRange(index, 2);
            return value;
        }

        private static decimal Amount(string text)
        {
            // Invariant culture reads "12.50" the same on any machine. Its comma is a group
            // separator, so "12,50" parses as 1250.
            return decimal.Parse(text, CultureInfo.InvariantCulture);
        }

        private static int Eps(string service, string sink, string[] args)
        {
            var client = new EpsClient();
            // Signalled by either response handler; device requests are only printed and leave it
            // unset.
            var responded = new ManualResetEvent(false);
            client.OnDeviceRequest += e => Console.WriteLine("Device request [{0}]:\n{1}", e.RequestType, e.Data);
            client.OnCardServiceResponse += e =>
            {
                Console.WriteLine("Card service response:\n{0}", e);
                responded.Set();
            };
            client.OnServiceResponse += e =>
            {
                Console.WriteLine("Service response:\n{0}", e);
                responded.Set();
            };

            try
            {
                if (!client.Initialize(new ConnectionConfiguration { TerminalServicesServerAddress = service, LocalSystemAddress = sink }))
                {
                    Console.WriteLine("Initialize failed");
                    return 1;
                }

                var start = Request(client, args);
                Console.WriteLine("Request started:\n{0}", start);
                if (start.ErrorCode != ErrorCode.ErrorNone)
                {
                    return 1;
                }

                // A false from WaitOne means that neither response arrived within 70 s.
                if (!responded.WaitOne(TimeSpan.FromSeconds(TimeoutSeconds + 10)))
                {
                    Console.WriteLine("No response");
                    return 1;
                }

                return 0;
            }
            finally
            {
                // Runs on every exit, including a failed Initialize and exceptions from Request,
                // which then reach Main.
                client.Terminate();
            }
        }

        private static IAsyncRequestStartInfo Request(EpsClient client, string[] args)
        {
            // An index past the given arguments throws IndexOutOfRangeException, which Main turns
            // into the usage text, and an unknown command throws ArgumentException to the same
            // end.
            switch (args[0])
            {
                case "purchase":
                    return client.CardServiceRequestSIBSPurchase(new PurchaseData { TotalAmount = new TotalAmount { Value = Amount(args[1]) } }, TimeoutSeconds);
                case "refund":
                    return client.CardServiceRequestSIBSRefund(new RefundData { Amount = Amount(args[1]), PosId = args[2], OperationDate = args[3], OperationTime = args[4] }, TimeoutSeconds);
                case "payservices":
                    return client.CardServiceRequestSIBSPayServices(new PayServicesData { Amount = Amount(args[1]), Entity = args[2], Reference = args[3] }, TimeoutSeconds);
                case "service":
                    // Enum.Parse takes a member name, case-sensitive, or a number; an unknown name
                    // throws ArgumentException and the usage text is shown.
                    var request = new ServiceRequest { RequestType = (ServiceRequestType)Enum.Parse(typeof(ServiceRequestType), args[1]) };
                    // Only the erase type takes file ids, from the arguments after the type; other
                    // types ignore extra arguments.
                    if (request.RequestType == ServiceRequestType.SIBSErasePendingPeriodsData)
                    {
                        request.RequestData_EraseIntegratedSibsPeriods = new ServiceRequestEraseIntegratedSibsPeriodsData();
                        foreach (var fileId in args.Skip(2))
                        {
                            request.RequestData_EraseIntegratedSibsPeriods.AddFileId(fileId);
                        }
                    }
                    return client.ExecuteServiceRequest(request, TimeoutSeconds);
                default:
                    throw new ArgumentException(args[0]);
            }
        }

        private static int Emis(string service, string[] args)
        {
            // The EMIS path talks to the service URL alone, and no sink is passed.
            var client = new POSEMIS_RemoteClient(service);
            object result;
            switch (args[0])
            {
                // SLT and AID are optional; a missing one is sent as an empty string.
                case "purchase":
                    // No advice sink here: EMIS is called directly, without EpsClient.
                    result = client.POSEMIS_Purchase(Amount(args[1]), null, 0, TimeoutSeconds,
                        args.Length > 2 ? args[2] : string.Empty, args.Length > 3 ? args[3] : string.Empty);
                    break;
                case "agile":
                    result = client.POSEMIS_AgileCardHolderVerification(args[1], args[2], TimeoutSeconds);
                    break;
                case "open":
                    result = client.POSEMIS_OpenAccountingPeriod(TimeoutSeconds);
                    break;
                case "state":
                    result = client.POSEMIS_CheckPeriodState(TimeoutSeconds);
                    break;
                case "close":
                    result = client.POSEMIS_CloseAccountingPeriod(TimeoutSeconds);
                    break;
                case "pending":
                    result = client.POSEMIS_GetPendingAccountingPeriods(TimeoutSeconds);
                    break;
                case "erase":
                    // Every remaining argument is a file id, and none gives an empty list.
                    result = client.POSEMIS_ErasePendingAccountingPeriodsData(args.Skip(1).ToList(), TimeoutSeconds);
                    break;
                default:
                    throw new ArgumentException(args[0]);
            }

            // Prints "null" when ToJsonPretty gives null.
            Console.WriteLine(result.ToJsonPretty() ?? "null");
            return 0;
        }
    }
}
