/*
 * Exercises shared library pieces: an XML-RPC round trip between XmlRpcServer and a client proxy
 * built from IEchoService, the Json helpers, the Tracer writing through the shipped log config,
 * and XML serialization of the OPI.XSDS classes. The XML-RPC test owns its server and stops it in
 * finally, so the port is released even when an assertion fails. The tracer test picks out its own
 * lines from the log file by a fresh marker.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using OPI.XSDS;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.SeldeMex;
using Pelrovio.Lib.Trace;
using Pelrovio.Lib.XmlRpc;
using Xunit;

namespace Pelrovio.Tests
{
    /// <summary>
    /// Client-side contract for the XML-RPC proxy, whose calls reach the EchoTarget methods of the
    /// same names registered under "Echo".
    /// </summary>
    public interface IEchoService
    {
        Hashtable Echo(Hashtable values);

        string Fail();
    }

    /// <summary>
    /// Echo returns its argument unchanged, so any difference the client sees comes from the
    /// XML-RPC encoding. Fail throws so that the client's fault path can be checked.
    /// </summary>
    public class EchoTarget
    {
        [XmlRpcExposed]
        public Hashtable Echo(Hashtable values) => values;

        [XmlRpcExposed]
        public string Fail() => throw new InvalidOperationException("refused by target");
    }

    public class LibraryTests
    {
        [Fact]
        public void XmlRpc_CarriesEveryValueKindBothWays_TransportFailureAndFault()
        {
            var port = Terminal.FreePort();
            var server = new XmlRpcServer(port);
            server.Add("Echo", new EchoTarget());
            server.Start();
            try
            {
                var client = XmlRpcUtils.CreateClient<IEchoService>("Echo", "http://127.0.0.1:" + port + "/", 5000);
                // Holds one value of each kind expected to survive the trip: integer, boolean, a
                // string with XML-special characters, CRLF and a non-ASCII letter, double,
                // DateTime with whole seconds, byte array, nested struct, array, and a null entry.
                var sent = new Hashtable
                {
                    ["int"] = -42,
                    ["bool"] = true,
                    ["string"] = "a < b & \"c\"\r\nç",
                    ["double"] = 2.5,
                    ["date"] = new DateTime(2026, 12, 13, 22, 41, 5),
                    ["bytes"] = new byte[] { 0, 1, 255 },
                    ["struct"] = new Hashtable { ["inner"] = "x" },
                    ["array"] = new ArrayList { 1, "two" },
                    ["null"] = null
                };

                var received = client.Echo(sent);

                Assert.Equal(-42, received["int"]);
                Assert.Equal(true, received["bool"]);
                Assert.Equal(sent["string"], received["string"]);
                Assert.Equal(2.5, received["double"]);
                Assert.Equal(sent["date"], received["date"]);
                Assert.Equal(new byte[] { 0, 1, 255 }, received["bytes"]);
                Assert.Equal("x", ((Hashtable)received["struct"])["inner"]);
                // The ArrayList is compared through ToArray so that xUnit checks it element by
                // element.
                Assert.Equal(new object[] { 1, "two" }, ((ArrayList)received["array"]).ToArray());
                // A null value does not survive: its key is missing from the reply rather than
                // mapped to null.
                Assert.False(received.ContainsKey("null"));

                var fault = Assert.Throws<XmlRpcFaultException>(() => client.Fail());
                Assert.Equal("refused by target", fault.FaultString);

                var nothingListening = XmlRpcUtils.CreateClient<IEchoService>("Echo", "http://127.0.0.1:" + Terminal.FreePort() + "/", 5000);
                // With nothing listening, the proxy throws a WebException with ConnectFailure,
                // which differs from the XmlRpcFaultException a server-side exception gives.
                Assert.Equal(WebExceptionStatus.ConnectFailure, Assert.Throws<WebException>(() => nothingListening.Echo(sent)).Status);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void Json_RoundTrip_UnparsableInputGivesDefaultAndMessage()
        {
            var json = new DeviceRequestEventArgs { RequestType = "DisplayMessage", RequestData = "QQ==" }.ToJson();
            // Properties are written in the order RequestType, RequestData, IsNotB64, and IsNotB64
            // is written even at its default of false.
            Assert.Equal("{\"RequestType\":\"DisplayMessage\",\"RequestData\":\"QQ==\",\"IsNotB64\":false}", json);
            Assert.Equal("QQ==", Json.FromJson<DeviceRequestEventArgs>(json, out var noError).RequestData);
            // On success the error out value is an empty string, not null.
            Assert.Equal(string.Empty, noError);

            // Unparsable input returns the type's default (null here, 0 for int below) and a
            // non-empty error message, instead of throwing.
            Assert.Null(Json.FromJson<DeviceRequestEventArgs>("{not json", out var error));
            Assert.NotEmpty(error);
            Assert.Equal(0, Json.FromJson<int>("x"));
        }

        [Fact]
        public void Tracer_WritesThroughShippedLogConfig_CustomLevelsIncluded()
        {
            // Loads the log config next to the test binaries, and the GUID marker lets this run's
            // lines be found among any others already in the log.
            Tracer.InitializeFromExternalFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pelrovio.Lib.LogConfig.xml"));
            var marker = Guid.NewGuid().ToString("N");

            Tracer.TraceInfo("info {0}", marker);
            Tracer.TraceOPI("opi {0}", marker);
            Tracer.TraceJrn("jrn {0}", marker);

            // FileShare.ReadWrite lets the log be opened for reading even while it is still open
            // for writing.
            using (var stream = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pelrovio.Lib.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var lines = new StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.Contains(marker)).ToList();
                // The INFO line carries the calling method's name and the formatted message, each
                // in brackets, and the custom OPI and JRN levels must appear as well.
                Assert.Contains(lines, l => l.Contains("INFO") && l.Contains("[Tracer_WritesThroughShippedLogConfig_CustomLevelsIncluded][info " + marker + "]"));
                Assert.Contains(lines, l => l.Contains("OPI") && l.Contains("opi " + marker));
                Assert.Contains(lines, l => l.Contains("JRN") && l.Contains("[jrn " + marker + "]"));
            }
        }

        [Fact]
        public void OpiDeviceResponses_SerializeToXmlAndBack()
        {
            // Constructing an XmlSerializer throws for a class it cannot map, so this loop checks
            // every class of OPI.XSDS in that assembly.
            foreach (var type in typeof(DeviceResponseInput).Assembly.GetTypes().Where(t => t.Namespace == "OPI.XSDS" && t.IsClass))
            {
                Assert.NotNull(new XmlSerializer(type));
            }

            // PeriodStateSpecified must be true for XmlSerializer to write PeriodState. Without it
            // the element is left out, and the value read back would be the enum's default.
            var response = new DeviceResponseSIBSCheckPeriodStateData
            {
                Result = DeviceResponseSIBSCheckPeriodStateDataResult.Item01,
                TPA = "12345678",
                PeriodState = DeviceResponseSIBSCheckPeriodStateDataPeriodState.Item1,
                PeriodStateSpecified = true
            };
            var serializer = new XmlSerializer(typeof(DeviceResponseSIBSCheckPeriodStateData));
            var xml = new StringWriter();
            serializer.Serialize(xml, response);

            // The enum member Item01 is written as the element text 01.
            Assert.Contains("\">01</Result>", xml.ToString());
            var back = (DeviceResponseSIBSCheckPeriodStateData)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal(DeviceResponseSIBSCheckPeriodStateDataPeriodState.Item1, back.PeriodState);
            Assert.Equal("12345678", back.TPA);
        }
    }
}
