/*
 * Runs a local XML-RPC server whose exposed DeviceRequest method turns each incoming JSON string
 * into DeviceRequestEventArgs and raises OnDeviceRequest. The factory keeps one proxy per port, so
 * later requests for the same port reuse the running server.
 */
using System;
using Pelrovio.Lib.SeldeMex.interfaces;
using Pelrovio.Lib.XmlRpc;
using Pelrovio.Lib.Trace;

namespace Pelrovio.Lib.SeldeMex
{

    public class LocalDeviceProxy : ITerminalServicesNotificationSink
    {

        /// <summary>
        /// Created, registered and started by the constructor; Stop ends it.
        /// </summary>
        XmlRpcServer server;

        #region EVENTS

        public event EventHandler<DeviceRequestEventArgs> OnDeviceRequest;
        private void InvokeOnDeviceRequest(DeviceRequestEventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread cannot
            // leave it null between the check and the call.
            EventHandler<DeviceRequestEventArgs> handler = this.OnDeviceRequest;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        public void Stop()
        {
            try
            {
                this.server.Stop();
            }
            catch (Exception e)
            {
                // Failures while stopping are traced and swallowed, so Stop does not throw.
                Tracer.TraceException(e);
            }

        }
        public LocalDeviceProxy(int port, string nameSpace)
        {
            this.server = new XmlRpcServer(port);

            // Registration comes before Start, so this object's exposed methods are in place when
            // the server begins running.
            this.server.Add(nameSpace, this);

            this.server.Start();
        }


        /// <summary>
        /// Returns true once all handlers have run. It returns false, after tracing, if parsing the
        /// request or any handler throws.
        /// </summary>
        [XmlRpcExposed]
        public bool DeviceRequest(string request)
        {
            try
            {
                InvokeOnDeviceRequest(new DeviceRequestEventArgs(request));
                return true;
            }
            catch (Exception e)
            {
                Tracer.TraceException(e);
                return false;
            }
        }
    }

    public static class LocalDeviceProxyFactory
    {
        internal static ITerminalServicesNotificationSink GetAdviceSink(int localPort, string nameSpace)
        {
            // For a port that already has a proxy, nameSpace is ignored and the existing proxy is
            // returned.
            if (_adviceSinksList.ContainsKey(localPort) && _adviceSinksList[localPort] != null)
            {
                return _adviceSinksList[localPort];
            }
            // If the constructor throws, nothing is stored for the port, and the next call tries
            // again.
            _adviceSinksList[localPort] = new LocalDeviceProxy(localPort, nameSpace);
            return _adviceSinksList[localPort];
        }

        private static System.Collections.Generic.Dictionary<int, ITerminalServicesNotificationSink> _adviceSinksList = new System.Collections.Generic.Dictionary<int, ITerminalServicesNotificationSink>();
    }
}
