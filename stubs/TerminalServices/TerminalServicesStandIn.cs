// Stand-in for the terminal payment service: the object "TerminalServices" with the SIBS and EMIS
// methods that POSSIBS_RemoteClient and POSEMIS_RemoteClient call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Pelrovio.Lib.XmlRpc;

namespace TerminalServices
{
    public interface IDeviceSink
    {
        bool DeviceRequest(string request);
    }

    public class TerminalServicesStandIn
    {
        /// <summary>
        /// The stand-in's commission rate on the merchant total: 0.5 %.
        /// </summary>
        public const decimal CommissionRate = 0.005m;

        private const int Busy = -89898;

        private readonly object _operationLock = new object();
        private readonly Network _sibs = new Network("SIBS", "12345678");
        private readonly Network _emis = new Network("EMIS", "87654321");

        public static XmlRpcServer Start(int port)
        {
            var server = new XmlRpcServer(port);
            server.Add("TerminalServices", new TerminalServicesStandIn());
            server.Start();
            return server;
        }

        [XmlRpcExposed] public Hashtable SibsOpenPeriod() => Run(() => OpenPeriod(_sibs));
        [XmlRpcExposed] public Hashtable SibsCheckPeriodState() => Run(() => CheckPeriodState(_sibs));
        [XmlRpcExposed] public Hashtable SibsClosePeriod() => Run(() => ClosePeriod(_sibs));
        [XmlRpcExposed] public Hashtable SibsGetPendingPeriodsData() => Run(() => PendingPeriods(_sibs));
        [XmlRpcExposed] public Hashtable SibsErasePendingPeriodsData(Hashtable request) => Run(() => ErasePendingPeriods(_sibs, request));
        [XmlRpcExposed] public Hashtable SibsPurchase(Hashtable request) => Run(() => Operation(_sibs, "COMPRA", request));
        [XmlRpcExposed] public Hashtable SibsRefund(Hashtable request) => Run(() => Operation(_sibs, "DEVOLUCAO", request));
        [XmlRpcExposed] public Hashtable SibsPayServices(Hashtable request) => Run(() => Operation(_sibs, "PAGAMENTO DE SERVICOS", request));

        [XmlRpcExposed] public Hashtable EMISOpenPeriod() => Run(() => OpenPeriod(_emis));
        [XmlRpcExposed] public Hashtable EMISCheckPeriodState() => Run(() => CheckPeriodState(_emis));
        [XmlRpcExposed] public Hashtable EMISClosePeriod() => Run(() => ClosePeriod(_emis));
        [XmlRpcExposed] public Hashtable EMISGetPendingPeriodsData() => Run(() => PendingPeriods(_emis));
        [XmlRpcExposed] public Hashtable EMISErasePendingPeriodsData(Hashtable request) => Run(() => ErasePendingPeriods(_emis, request));
        [XmlRpcExposed] public Hashtable EMISPurchase(Hashtable request) => Run(() => Operation(_emis, "COMPRA", request));
        [XmlRpcExposed] public Hashtable EMISAgileCardHolderVerify(Hashtable request) => Run(() => AgileVerify(request));

        /// <summary>
        /// One operation at a time; another one meanwhile answers busy.
        /// </summary>
        private Hashtable Run(Func<Hashtable> operation)
        {
            if (!Monitor.TryEnter(_operationLock))
            {
                return new Hashtable { ["result"] = Busy };
            }

            try
            {
                return operation();
            }
            finally
            {
                Monitor.Exit(_operationLock);
            }
        }

        private static Hashtable OpenPeriod(Network n)
        {
            if (n.IsOpen)
            {
                return Error(1, "PERIODO JA ABERTO");
            }

            n.IsOpen = true;
            n.Period = n.Period % 999 + 1;
            n.Transactions.Clear();
            var now = DateTime.Now;
            var data = n.Numbers(now);
            // The network's raw state: 0 is open.
            data["period_state"] = "0";
            data["receipt"] = Text(string.Format("{0}\nABERTURA DE PERIODO\nIdent. TPA: {1}\n{2:yyyy-MM-dd  HH:mm:ss}\nPer:{3:000}\n", n.Name, n.Tpa, now, n.Period));
            n.Record(n.PendingOpens, data);
            return Ok(data);
        }

        private static Hashtable CheckPeriodState(Network n)
        {
            var data = n.Numbers();
            // The service's inverted state: 1 is open.
            data["period_state"] = n.IsOpen ? "1" : "0";
            return Ok(data);
        }

        /// <summary>
        /// Purchases, refunds and service payments: a positive amount in cents, while the period is open.
        /// </summary>
        private Hashtable Operation(Network n, string type, Hashtable request)
        {
            if (!n.IsOpen)
            {
                return Error(2, "PERIODO FECHADO");
            }

            if (!int.TryParse(request["amount"] as string, NumberStyles.None, CultureInfo.InvariantCulture, out var cents) || cents <= 0)
            {
                return Error(3, "MONTANTE INVALIDO");
            }

            var hashes = new Hashtable();
            if (type == "DEVOLUCAO")
            {
                var original = n.Transactions.FirstOrDefault(t => t.Type == "COMPRA" &&
                    n.Tpa == request["pos_id"] as string &&
                    t.Time.ToString("yyyyMMdd", CultureInfo.InvariantCulture) == request["operation_date"] as string &&
                    t.Time.ToString("HHmmss", CultureInfo.InvariantCulture) == request["operation_time"] as string);
                if (original == null)
                {
                    return Error(4, "OPERACAO ORIGINAL DESCONHECIDA");
                }

                if (cents > original.Cents)
                {
                    return Error(5, "MONTANTE SUPERIOR AO ORIGINAL");
                }
            }
            else if (type == "PAGAMENTO DE SERVICOS" && !(IsDigits(request["entity"], 5) && IsDigits(request["reference"], 9)))
            {
                return Error(6, "ENTIDADE OU REFERENCIA INVALIDA");
            }
            else if (request.ContainsKey("SLT") || request.ContainsKey("AID"))
            {
                hashes = AgileHashes(request);
                if (hashes == null)
                {
                    return Error(7, "DADOS AGILE INVALIDOS");
                }
            }

            Advise(request, string.Format("{0}\nMONTANTE {1} EUR\nINSIRA OU APROXIME O CARTAO", type, Amount(cents)));

            var transaction = new Transaction { Type = type, Cents = cents, Time = DateTime.Now };
            n.Transactions.Add(transaction);
            var data = n.Numbers(transaction.Time);
            data["customer_receipt"] = Text(Receipt(n, transaction, "CLIENTE"));
            data["merchant_receipt"] = Text(Receipt(n, transaction, "COMERCIANTE"));
            foreach (DictionaryEntry hash in hashes)
            {
                data[hash.Key] = hash.Value;
            }

            return Ok(data);
        }

        private static Hashtable ClosePeriod(Network n)
        {
            if (!n.IsOpen)
            {
                return Error(8, "PERIODO JA FECHADO");
            }

            var details = new ArrayList();
            foreach (var group in n.Transactions.GroupBy(t => t.Type))
            {
                details.Add(new Hashtable
                {
                    ["description"] = group.Key,
                    ["total_transactions"] = group.Count().ToString(CultureInfo.InvariantCulture),
                    ["total_amount"] = group.Sum(t => t.Cents).ToString(CultureInfo.InvariantCulture)
                });
            }

            long merchant = n.Transactions.Sum(t => t.Type == "DEVOLUCAO" ? -(long)t.Cents : t.Cents);
            long commission = (long)Math.Round(Math.Abs(merchant) * CommissionRate, MidpointRounding.AwayFromZero);
            string signal = merchant < 0 ? "-" : "+";
            var now = DateTime.Now;
            var data = n.Numbers(now);
            data["total_merchant_amount"] = Math.Abs(merchant).ToString(CultureInfo.InvariantCulture);
            data["total_amount_signal"] = signal;
            data["trx_details"] = details;
            data["commission_details"] = new ArrayList
            {
                new Hashtable
                {
                    ["description"] = n.Name,
                    ["total_transactions"] = n.Transactions.Count.ToString(CultureInfo.InvariantCulture),
                    ["total_amount"] = Math.Abs(merchant).ToString(CultureInfo.InvariantCulture),
                    ["total_amount_signal"] = signal,
                    ["total_commission_amount"] = commission.ToString(CultureInfo.InvariantCulture),
                    ["total_commission_signal"] = signal
                }
            };
            data["receipt"] = Text(string.Format("{0}\nFECHO DE PERIODO\nIdent. TPA: {1}\n{2:yyyy-MM-dd  HH:mm:ss}\nPer:{3:000}\nTOTAL {4}{5} EUR\nCOMISSAO {4}{6} EUR\n",
                n.Name, n.Tpa, now, n.Period, signal == "-" ? "-" : string.Empty, Amount(Math.Abs(merchant)), Amount(commission)));
            n.IsOpen = false;
            n.Record(n.PendingCloses, data);
            return Ok(data);
        }

        private static Hashtable PendingPeriods(Network n)
        {
            return Ok(new Hashtable
            {
                ["open_operations"] = new ArrayList(n.PendingOpens),
                ["close_operations"] = new ArrayList(n.PendingCloses)
            });
        }

        private static Hashtable ErasePendingPeriods(Network n, Hashtable request)
        {
            bool allFound = true;
            foreach (var id in request["files2erase"] as ArrayList ?? new ArrayList())
            {
                allFound &= n.PendingOpens.RemoveAll(f => Equals(f["id"], id)) + n.PendingCloses.RemoveAll(f => Equals(f["id"], id)) > 0;
            }

            return allFound ? Ok(new Hashtable()) : Error(9, "FICHEIRO DESCONHECIDO");
        }

        private static Hashtable AgileVerify(Hashtable request)
        {
            var hashes = AgileHashes(request);
            return hashes == null ? Error(7, "DADOS AGILE INVALIDOS") : Ok(hashes);
        }

        /// <summary>
        /// hash1..hash3: SHA-256 of "SLT|AID|n" in hex; null unless both are non-empty.
        /// </summary>
        private static Hashtable AgileHashes(Hashtable request)
        {
            var slt = request["SLT"] as string;
            var aid = request["AID"] as string;
            if (string.IsNullOrEmpty(slt) || string.IsNullOrEmpty(aid))
            {
                return null;
            }

            var hashes = new Hashtable();
            using (var sha = SHA256.Create())
            {
                for (int i = 1; i <= 3; i++)
                {
                    var digest = sha.ComputeHash(Encoding.UTF8.GetBytes(slt + "|" + aid + "|" + i));
                    hashes["hash" + i] = string.Concat(digest.Select(b => b.ToString("X2")));
                }
            }

            return hashes;
        }

        /// <summary>
        /// Shows the prompt on the host's advice sink, when the request names one.
        /// </summary>
        private static void Advise(Hashtable request, string prompt)
        {
            var address = request["advice_sink_address"] as string;
            var port = request["advice_sink_port"] as string;
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(port))
            {
                return;
            }

            var json = string.Format("{{\"RequestType\":\"DisplayMessage\",\"RequestData\":\"{0}\"}}",
                Convert.ToBase64String(Encoding.GetEncoding("Latin1").GetBytes(prompt)));
            try
            {
                XmlRpcUtils.CreateClient<IDeviceSink>("TerminalServices", string.Format("http://{0}:{1}/", address, port), 30000).DeviceRequest(json);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Device request to {0}:{1} failed: {2}", address, port, ex.Message);
            }
        }

        private static string Receipt(Network n, Transaction t, string copy)
        {
            return string.Format("{0} - {1}\nIdent. TPA: {2}\n{3:yyyy-MM-dd  HH:mm:ss}\nPer:{4:000} Tra:{5:000}\n{6}\nMONTANTE {7} EUR\nCOPIA {8}\n",
                n.Name, "STAND-IN", n.Tpa, t.Time, n.Period, n.Transactions.IndexOf(t) + 1, t.Type, Amount(t.Cents), copy);
        }

        private static bool IsDigits(object value, int length)
        {
            return value is string s && s.Length == length && s.All(char.IsDigit);
        }

        private static string Amount(long cents)
        {
            return (cents / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static byte[] Text(string text)
        {
            return Encoding.GetEncoding("Windows-1252").GetBytes(text);
        }

        private static Hashtable Ok(Hashtable data)
        {
            return new Hashtable { ["result"] = 0, ["data"] = data };
        }

        private static Hashtable Error(int result, string message)
        {
            return new Hashtable
            {
                ["result"] = result,
                ["data"] = new Hashtable { ["client_message"] = Text(message), ["operator_message"] = Text(message) }
            };
        }

        private class Transaction
        {
            public string Type;
            public int Cents;
            public DateTime Time;
        }

        private class Network
        {
            public readonly string Name;
            public readonly string Tpa;
            public readonly List<Transaction> Transactions = new List<Transaction>();
            public readonly List<Hashtable> PendingOpens = new List<Hashtable>();
            public readonly List<Hashtable> PendingCloses = new List<Hashtable>();
            public bool IsOpen;
            public int Period;
            private int _messageNumber;
            private int _fileId;

            public Network(string name, string tpa)
            {
                Name = name;
                Tpa = tpa;
            }

            /// <summary>
            /// The terminal's numbers, with the transaction date and time when one is given.
            /// </summary>
            public Hashtable Numbers(DateTime? time = null)
            {
                _messageNumber++;
                var numbers = new Hashtable
                {
                    ["tpa_number"] = Tpa,
                    ["period_number"] = Period.ToString("000", CultureInfo.InvariantCulture),
                    ["transaction_number"] = Transactions.Count.ToString("000", CultureInfo.InvariantCulture),
                    ["message_number"] = _messageNumber.ToString("000", CultureInfo.InvariantCulture)
                };
                if (time.HasValue)
                {
                    numbers["transaction_date"] = time.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    numbers["transaction_time"] = time.Value.ToString("HHmmss", CultureInfo.InvariantCulture);
                }

                return numbers;
            }

            /// <summary>
            /// Keeps a copy of a period's data as a pending file with a new id.
            /// </summary>
            public void Record(List<Hashtable> files, Hashtable data)
            {
                var file = new Hashtable(data);
                file["id"] = string.Format("{0}{1:000}{2:000}", Name, Period, ++_fileId);
                files.Add(file);
            }
        }
    }
}
