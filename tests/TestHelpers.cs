/*
 * Test fixtures that pair a local XML-RPC terminal service with an EpsClient acting as the host.
 * Terminal starts the server on a free loopback port and exposes its Uri. Pos initializes a client
 * against that Uri, gives it a second free port for its own address, and records device requests
 * and response events. Each request first checks the start result in Started, then Next blocks for
 * the matching response event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Pelrovio.Lib.SeldeMex;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Pelrovio.Lib.XmlRpc;
using TerminalServices;
using Xunit;

namespace Pelrovio.Tests
{
    /// <summary>
    /// A fresh terminal payment service stand-in on a free port of 127.0.0.1.
    /// </summary>
    internal sealed class Terminal : IDisposable
    {
        private readonly XmlRpcServer _server;

        public Terminal()
        {
            var port = FreePort();
            Uri = "http://127.0.0.1:" + port + "/";
            _server = TerminalServicesStandIn.Start(port);
        }

        public string Uri { get; }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS choose an unused port; stopping the listener releases
            // it so the server or client can bind it next.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() => _server.Stop();
    }

    /// <summary>
    /// The host's side: an initialized EpsClient with its three events recorded; every wait is bounded.
    /// </summary>
    internal sealed class Pos : IDisposable
    {
        /// <summary>
        /// Card and service responses share this queue in arrival order, so each Next call takes
        /// the oldest pending event whatever request produced it.
        /// </summary>
        private readonly BlockingCollection<object> _responses = new BlockingCollection<object>();

        public Pos(string serviceUri)
        {
            SinkPort = Terminal.FreePort();
            // Handlers are attached before Initialize, so events raised once the client is live
            // are recorded.
            Client.OnDeviceRequest += e =>
            {
                DeviceRequests.Add(e);
                OnDevice?.Invoke();
            };
            Client.OnCardServiceResponse += e => _responses.Add(e);
            Client.OnServiceResponse += e => _responses.Add(e);
            // The constructor fails the test unless Initialize returns true.
            Assert.True(Client.Initialize(new ConnectionConfiguration
            {
                TerminalServicesServerAddress = serviceUri,
                LocalSystemAddress = "http://127.0.0.1:" + SinkPort + "/"
            }));
        }

        public EpsClient Client { get; } = new EpsClient();

        public int SinkPort { get; }

        public List<IDeviceProxyRequestEventArgs> DeviceRequests { get; } = new List<IDeviceProxyRequestEventArgs>();

        public Action OnDevice { get; set; }

        public ICardServiceResponseEventArgs Purchase(decimal amount) =>
            Card(Client.CardServiceRequestSIBSPurchase(new PurchaseData { TotalAmount = new TotalAmount { Value = amount } }, 10));

        public ICardServiceResponseEventArgs Refund(decimal amount, string posId, string date, string time) =>
            Card(Client.CardServiceRequestSIBSRefund(new RefundData { Amount = amount, PosId = posId, OperationDate = date, OperationTime = time }, 10));

        public ICardServiceResponseEventArgs PayServices(decimal amount, string entity, string reference) =>
            Card(Client.CardServiceRequestSIBSPayServices(new PayServicesData { Amount = amount, Entity = entity, Reference = reference }, 10));

        public IServiceResponse Service(ServiceRequestType type, params string[] fileIds)
        {
            // The erase-periods data is attached for every request type; with no fileIds it
            // carries no ids.
            var request = new ServiceRequest { RequestType = type, RequestData_EraseIntegratedSibsPeriods = new ServiceRequestEraseIntegratedSibsPeriodsData() };
            foreach (var fileId in fileIds)
            {
                request.RequestData_EraseIntegratedSibsPeriods.AddFileId(fileId);
            }

            Started(Client.ExecuteServiceRequest(request, 10));
            return Next<IServiceResponse>();
        }

        public T Next<T>()
        {
            // TryTake waits at most 30000 ms; on timeout it returns false and the assertion fails
            // with this message.
            Assert.True(_responses.TryTake(out var response, 30000), "no response event");
            // Fails if the oldest event is not a T, for example a leftover card response when a
            // service response is expected.
            return Assert.IsAssignableFrom<T>(response);
        }

        private ICardServiceResponseEventArgs Card(IAsyncRequestStartInfo start)
        {
            Started(start);
            return Next<ICardServiceResponseEventArgs>();
        }

        private static void Started(IAsyncRequestStartInfo start)
        {
            // A request counts as started only with ErrorNone and a non-empty RequestId; otherwise
            // no response is awaited.
            Assert.Equal(ErrorCode.ErrorNone, start.ErrorCode);
            Assert.NotEmpty(start.RequestId);
        }

        /// <summary>
        /// Terminate is called on the client; the Terminal server is stopped separately by its own
        /// Dispose.
        /// </summary>
        public void Dispose() => Client.Terminate();
    }
}
