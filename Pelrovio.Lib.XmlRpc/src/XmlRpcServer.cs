/*
 * Accepts XML-RPC calls over HTTP and answers each one with a method's return value or with a
 * fault. Start opens the listener and starts an accept loop, and each request then runs on its own
 * thread, where Serve calls Dispatch and writes the serialized answer. Dispatch parses the body,
 * finds a registered object and an exposed method, converts the arguments and invokes the method.
 * Each kind of failure becomes a fault with one of four codes. The target registry is the only
 * state the threads share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Pelrovio.Lib.XmlRpc
{
    /// <summary>
    /// Serves the [XmlRpcExposed] methods of the added objects as "objectName.Method" on one port
    /// of every address, each request on its own background thread.
    /// </summary>
    public class XmlRpcServer
    {
        /// <summary>
        /// ParseError is for a body or params that cannot be read, MethodNotFound for a call that
        /// matches no registered object and exposed method, InvalidParams for an argument that
        /// fails to convert, and ApplicationError for an exception from the method or from anything
        /// else.
        /// </summary>
        private const int ParseError = -32700;
        private const int MethodNotFound = -32601;
        private const int InvalidParams = -32602;
        private const int ApplicationError = -32500;

        private readonly int _port;
        /// <summary>
        /// Only lookups take this lock, and targets are invoked without it, so an exposed method
        /// can run on several request threads at once.
        /// </summary>
        private readonly Dictionary<string, object> _targets = new Dictionary<string, object>();
        private HttpListener _listener;

        public XmlRpcServer(int port)
        {
            _port = port;
        }

        public void Add(string objectName, object target)
        {
            lock (_targets)
            {
                _targets[objectName] = target;
            }
        }

        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://*:{0}/", _port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "XmlRpcServer " + _port }.Start(_listener);
        }

        public void Stop()
        {
            // Valid only after Start, which creates the listener; closing it makes the waiting
            // GetContext throw, which ends Listen.
            _listener.Close();
        }

        private void Listen(object state)
        {
            var listener = (HttpListener)state;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }

                // A background thread per request keeps a slow method from holding up the next
                // accept.
                new Thread(() => Serve(context)) { IsBackground = true }.Start();
            }
        }

        private void Serve(HttpListenerContext context)
        {
            byte[] answer;
            try
            {
                answer = XmlRpcSerializer.Response(Dispatch(context.Request));
            }
            catch (XmlRpcFaultException fault)
            {
                Logger.Log(fault.Message, LogLevel.Warning);
                answer = XmlRpcSerializer.Fault(fault.FaultCode, fault.FaultString);
            }
            catch (Exception ex)
            {
                // Any other exception, including ones that Invoke throws directly, becomes
                // ApplicationError with its message.
                Logger.Log("Request failed: " + ex, LogLevel.Error);
                answer = XmlRpcSerializer.Fault(ApplicationError, ex.Message);
            }

            try
            {
                context.Response.ContentType = "text/xml";
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                // Sending can fail once the client has gone, and that is only logged.
                Logger.Log("Unable to answer: " + ex.Message, LogLevel.Warning);
            }
        }

        private object Dispatch(HttpListenerRequest request)
        {
            XElement call;
            object[] args;
            try
            {
                call = XDocument.Load(request.InputStream, LoadOptions.PreserveWhitespace).Root;
                args = XmlRpcSerializer.ReadParams(call);
            }
            catch (Exception ex)
            {
                throw new XmlRpcFaultException(ParseError, "Bad request: " + ex.Message);
            }

            // The name is split at its last dot, so "a.b.Sum" looks up object "a.b" and method
            // "Sum". A name with no dot, or with a leading one (dot 0), leaves target null and
            // gives MethodNotFound.
            var methodName = (string)call.Element("methodName") ?? string.Empty;
            var dot = methodName.LastIndexOf('.');
            object target = null;
            lock (_targets)
            {
                if (dot > 0)
                {
                    _targets.TryGetValue(methodName.Substring(0, dot), out target);
                }
            }

            // Matches on name, the exposed attribute and parameter count only, and takes the first
            // match GetMethods returns, so overloads with the same count are not told apart by
            // type.
            var method = target?.GetType().GetMethods().FirstOrDefault(m =>
                m.Name == methodName.Substring(dot + 1) &&
                m.IsDefined(typeof(XmlRpcExposedAttribute), true) &&
                m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new XmlRpcFaultException(MethodNotFound, "Unknown method " + methodName);
            }

            var parameters = method.GetParameters();
            var converted = new object[args.Length];
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    converted[i] = XmlRpcSerializer.ConvertTo(args[i], parameters[i].ParameterType);
                }
            }
            catch (Exception ex)
            {
                throw new XmlRpcFaultException(InvalidParams, "Bad arguments for " + methodName + ": " + ex.Message);
            }

            try
            {
                return method.Invoke(target, converted);
            }
            catch (TargetInvocationException ex)
            {
                // Invoke wraps the method's own exception, and the fault carries that inner
                // message.
                throw new XmlRpcFaultException(ApplicationError, ex.InnerException.Message);
            }
        }
    }
}
