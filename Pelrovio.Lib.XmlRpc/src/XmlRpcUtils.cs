/*
 * Turns an ordinary interface into an XML-RPC client. CreateClient builds a RealProxy whose
 * transparent proxy sends every interface call to Invoke. Invoke prefixes the method name with the
 * object name, lets Call post the serialized call and read the reply, and converts the reply to
 * the method's return type. Any exception is logged and handed back through a ReturnMessage, so it
 * is thrown at the caller's call site.
 */
using System;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Pelrovio.Lib.XmlRpc
{
    public static class XmlRpcUtils
    {
        /// <summary>
        /// Returns a proxy for interface T: calling its method M posts the XML-RPC call
        /// "objectName.M" to url and returns the reply as M's return type. A transport failure is
        /// thrown as the WebException of the request, a fault as XmlRpcFaultException.
        /// </summary>
        public static T CreateClient<T>(string objectName, string url, int timeoutMilliseconds)
        {
            // RealProxy accepts only an interface or a MarshalByRefObject type here; the cast
            // works because the transparent proxy implements T.
            return (T)new ClientProxy(typeof(T), objectName, url, timeoutMilliseconds).GetTransparentProxy();
        }

        private class ClientProxy : RealProxy
        {
            private readonly string _objectName;
            private readonly string _url;
            private readonly int _timeoutMilliseconds;

            public ClientProxy(Type type, string objectName, string url, int timeoutMilliseconds)
                : base(type)
            {
                _objectName = objectName;
                _url = url;
                _timeoutMilliseconds = timeoutMilliseconds;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var methodName = _objectName + "." + call.MethodName;
                try
                {
                    // For example, with objectName "TerminalServices", IDeviceSink.DeviceRequest
                    // posts "TerminalServices.DeviceRequest" and its reply is converted to bool.
                    var result = XmlRpcSerializer.ConvertTo(Call(methodName, call.Args), ((MethodInfo)call.MethodBase).ReturnType);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception ex)
                {
                    Logger.Log(string.Format("Call [{0}] to [{1}] failed: {2}", methodName, _url, ex.Message), LogLevel.Error);
                    return new ReturnMessage(ex, call);
                }
            }

            private object Call(string methodName, object[] args)
            {
                var body = XmlRpcSerializer.MethodCall(methodName, args);
                var request = (HttpWebRequest)WebRequest.Create(_url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                // Each call uses a fresh connection. Timeout bounds getting the stream and the
                // response, and ReadWriteTimeout bounds each read and write.
                request.KeepAlive = false;
                request.Timeout = _timeoutMilliseconds;
                request.ReadWriteTimeout = _timeoutMilliseconds;
                // ContentLength must be set before the request stream is opened.
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    return XmlRpcSerializer.ReadResponse(stream);
                }
            }
        }
    }
}
