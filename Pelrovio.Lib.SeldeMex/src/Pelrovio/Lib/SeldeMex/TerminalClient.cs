/*
 * Connects the point-of-sale side to a payment terminal over XML-RPC at ServerUri, and passes
 * device requests arriving at a local sink on to OnDeviceRequest subscribers. Purchase-style
 * methods wrap PurchaseData and the local address in a TerminalServiceRequest. They send it as
 * JSON through one cached ITerminalServices proxy, whose timeout is reset per call, and return a
 * JSON string. The period, POSSIBS and POSEMIS methods instead build a fresh remote client from
 * ServerUri on each call and return typed results. Each remote-call method catches its own
 * exceptions: string methods return CommunicationError JSON, and the others return an ErrorCode or
 * DeviceFunctionResponse value. Dispose detaches the sink handler.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.Payments.GalpFrota;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.interfaces;
using Pelrovio.Lib.Trace;
using Pelrovio.Lib.XmlRpc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace Pelrovio.Lib.SeldeMex
{
    [XmlRpcExposed]
    internal class TerminalClient : IDisposable
    {
        /// <summary>
        /// Error shape returned as JSON by the string-returning methods in place of a terminal
        /// reply, using the keys errorcode and message. ErrorCode holds a WebExceptionStatus cast
        /// to int for transport failures (Timeout gives 14, ConnectFailure gives 2). It is -8000
        /// for any other exception, and -700 when GalpFrotaPaxPurchase gets a busy reply.
        /// </summary>
        public class CommunicationError
        {
            [JsonProperty("errorcode")]
            public int ErrorCode { get; set; }

            [JsonProperty("message")]
            public string ErrorMessage { get; set; }
        }
        private static readonly byte[] EmptyStr = UTF8Encoding.UTF8.GetBytes(string.Empty);
        /// <summary>
        /// Cached XML-RPC proxy shared by the purchase, display and idle calls. It is replaced
        /// whenever a call asks for a timeout other than _clientTimeoutSeconds, so calls that
        /// alternate between two timeouts rebuild it every time.
        /// </summary>
        private ITerminalServices _client;
        /// <summary>
        /// Timeout in seconds that _client was built with. GetClient compares it on each call to
        /// decide whether the cached proxy can be reused; it is 0 until the first proxy exists.
        /// </summary>
        private int _clientTimeoutSeconds;
        /// <summary>
        /// Set only when the local URI has a nonzero port. When it stays null, OnDeviceRequest is
        /// never raised and Dispose has nothing to detach.
        /// </summary>
        private readonly ITerminalServicesNotificationSink _localSink;
        /// <summary>
        /// Sent inside every TerminalServiceRequest, and its host and port are also passed to the
        /// SibsPurchase, SibsRefund and SibsPayServices remote calls.
        /// </summary>
        private readonly Uri _localUri;
        /// <summary>
        /// Makes Dispose(bool) run its body once, so the sink handler is removed only once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Raised for each device request the local sink reports, synchronously inside the sink's
        /// own event call. An exception thrown by a subscriber is traced and swallowed.
        /// </summary>
        public event EventHandler<DeviceRequestEventArgs> OnDeviceRequest;
        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed on another
        /// thread between the check and the call can't cause a NullReferenceException.
        /// </summary>
        protected virtual void OnOnDeviceRequest(DeviceRequestEventArgs e)
        {
            EventHandler<DeviceRequestEventArgs> handler = OnDeviceRequest;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Address of the terminal service. The period, POSEMIS and POSSIBS methods read it on
        /// every call, so a new value takes effect there at once. The cached _client only picks it
        /// up when it is next rebuilt for a different timeout.
        /// </summary>
        public string ServerUri { get; set; }

        public string TerminalServicesUri { get; set; }

        /// <summary>
        /// localUri must parse as an absolute URI, or new Uri throws straight out of the
        /// constructor. A URI with no explicit port takes the scheme default (http gives 80), and a
        /// scheme with no known default gives -1; both create a sink. Only an explicit port of 0 in
        /// the string skips it.
        /// </summary>
        public TerminalClient(string serverUri, string localUri)
        {
            ServerUri = serverUri;
            _localUri = new Uri(localUri);
            if (_localUri.Port != 0)
            {
                // The handler added here is removed in Dispose(bool). Until then the sink holds a
                // reference to this instance and keeps forwarding requests to it.
                _localSink = LocalDeviceProxyFactory.GetAdviceSink(_localUri.Port, "TerminalServices");
                _localSink.OnDeviceRequest += _localSink_OnDeviceRequest;
            }
        }

        /// <summary>
        /// Bridges the sink's event to OnDeviceRequest. The catch stops a failing subscriber from
        /// throwing back into the sink; the exception is only traced.
        /// </summary>
        private void _localSink_OnDeviceRequest(object sender, DeviceRequestEventArgs e)
        {
            try
            {
                OnOnDeviceRequest(e);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }
        }

        /// <summary>
        /// Used by the MbWay methods, whose remote calls take and return byte arrays. The JSON text
        /// is turned into its UTF-8 bytes, and a null string throws ArgumentNullException, which
        /// the callers turn into -8000.
        /// </summary>
        private static byte[] ToXmlRpcBinaryString(string s)
        {
            return UTF8Encoding.UTF8.GetBytes(s);
        }

        /// <summary>
        /// Reverse of ToXmlRpcBinaryString. A null reply array makes GetString throw
        /// ArgumentNullException inside the caller's try, so the caller returns the -8000
        /// processing error.
        /// </summary>
        private static string FromXmlRpcBinary(byte[] s)
        {
            return UTF8Encoding.UTF8.GetString(s);
        }

        private static bool IsInt(Hashtable t, string key)
        {
            return t != null && t[key] != null && t[key].GetType() == typeof(int);
        }

        private static bool IsHashtable(Hashtable t, string key)
        {
            return t != null && t[key] != null && t[key].GetType() == typeof(Hashtable);
        }

        /// <summary>
        /// Gets the client with the 120-second default timeout.
        /// </summary>
        private ITerminalServices GetClient()
        {
            return _client = GetClient(120);
        }

        /// <summary>
        /// The cached client is reused while the timeout is the same; another timeoutSeconds
        /// creates a new client from the current ServerUri. For example, a purchase after a
        /// 5-second GotoIdle gets its own timeout, not 5000 ms. A changed ServerUri alone reuses
        /// the cached client.
        /// </summary>
        private ITerminalServices GetClient(int timeoutSeconds)
        {
            if (_client == null || _clientTimeoutSeconds != timeoutSeconds)
            {
                // The millisecond value is int arithmetic in the default unchecked context, so 120
                // gives 120000 ms and values above 2,147,483 seconds wrap around.
                _client = XmlRpcUtils.CreateClient<ITerminalServices>("TerminalServices", ServerUri, timeoutSeconds * 1000);
                _clientTimeoutSeconds = timeoutSeconds;
            }
            return _client;
        }

        /// <summary>
        /// serverUri is used only when no client is cached or the timeout differs. Otherwise the
        /// cached client is returned whatever address is passed.
        /// </summary>
        private ITerminalServices GetClient(string serverUri, int timeoutSeconds)
        {
            if (_client == null || _clientTimeoutSeconds != timeoutSeconds)
            {
                _client = XmlRpcUtils.CreateClient<ITerminalServices>("TerminalServices", serverUri, timeoutSeconds * 1000);
                _clientTimeoutSeconds = timeoutSeconds;
            }
            return _client;
        }
        /// <summary>
        /// Sends a card request and returns the terminal's reply string unchanged, so callers get
        /// either that reply or CommunicationError JSON and must tell them apart by content. The
        /// pretty JSON goes only to the trace; the compact JSON goes over the wire.
        /// </summary>
        public string CardServiceRequest(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                return terminal.CardServiceRequest(serviceRequest.ToJson());
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                
                // A timeout gets a fixed message. Any other status puts its enum name after a
                // CRLF; for example, ConnectFailure gives errorcode 2 and the message ERRO DE
                // COMUNICAÇÃO, CRLF, (ConnectFailure). The later methods map WebException the same
                // way.
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                // Any failure that is not a WebException, such as an error while building or
                // serializing the request, becomes code -8000 with a generic processing message.
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }
        /// <summary>
        /// Stamps the request with the local time and returns the terminal's reply unchanged. The
        /// stamp is written into the caller's own PosData object, so the caller sees it afterwards.
        /// A null PosData throws, and the call returns -8000.
        /// </summary>
        public string GalpFrotaCardAuthorization(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                // yyMMddHHmmss gives 12 digits from the machine's local clock: two-digit year,
                // month, day, 24-hour hour, minute and second. It is set first so that it is in
                // place when the request is wrapped and serialized below.
                request.PosData.PosTimeStamp = DateTime.Now.ToString("yyMMddHHmmss");
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending GalpFrotaCardAuthorization to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                return terminal.GalpFrotaCardAuthorization(serviceRequest.ToJson());
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Same stamping and sending as GalpFrotaCardAuthorization, but through the remote
        /// GalpFrotaPurchase, and one busy reply is filtered before the result is returned.
        /// </summary>
        public string GalpFrotaPaxPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                request.PosData.PosTimeStamp = DateTime.Now.ToString("yyMMddHHmmss");
                var serviceRequest = new  
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending GalpFrotaPurchase to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                var result = terminal.GalpFrotaPurchase(serviceRequest.ToJson());

                // BUSY in any letter case, such as busy or Busy, becomes code -700. The whole
                // string must match, so a reply with spaces around it, or one that only contains
                // the word, passes through unchanged. A null reply throws here and ends as -8000.
                if (result.ToUpper().Equals("BUSY"))
                    return new CommunicationError { ErrorCode = -700, ErrorMessage = "Terminal Indisponível" }.ToJson();

                return result;
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Does not use the cached _client: a GalpFrota_RemoteClient is built from ServerUri on
        /// each call, and timeoutSeconds goes to the remote call itself. Failures come back as an
        /// object whose ErrorCode is the CommsError result for WebException and the
        /// OperationException result otherwise, so callers check ErrorCode instead of catching.
        /// </summary>
        public GalpFrota_PeriodOpenClose CloseGalpFrotaPaxPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new GalpFrota_RemoteClient(ServerUri);
                return terminal.GalpFrota_ClosePeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new GalpFrota_PeriodOpenClose { ErrorCode = DeviceFunctionResponse.CommsError.Result };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new GalpFrota_PeriodOpenClose { ErrorCode = DeviceFunctionResponse.OperationException.Result };
            }
        }

        /// <summary>
        /// Mirror of CloseGalpFrotaPaxPeriod for opening the period, with the same per-call client
        /// and error mapping.
        /// </summary>
        public GalpFrota_PeriodOpenClose OpenGalpFrotaPaxPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new GalpFrota_RemoteClient(ServerUri);
                return terminal.GalpFrota_OpenPeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new GalpFrota_PeriodOpenClose { ErrorCode = DeviceFunctionResponse.CommsError.Result };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new GalpFrota_PeriodOpenClose { ErrorCode = DeviceFunctionResponse.OperationException.Result };
            }
        }


         /// <summary>
         /// Same flow as GalpFrotaCardAuthorization: a local timestamp on the caller's PosData,
         /// then wrap, trace, send and return the reply as it is. The trace label and the remote
         /// method name both read InterMarcheGalittPurchase, which is the text to search for in
         /// logs.
         /// </summary>
         public string GallitPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                request.PosData.PosTimeStamp = DateTime.Now.ToString("yyMMddHHmmss");
                var serviceRequest = new
                TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending InterMarcheGalittPurchase to terminal\n{0}\n{1}\n{0}",
                Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                return terminal.InterMarcheGalittPurchase(serviceRequest.ToJson());
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Sends to the remote PrioCardPurchase and returns its reply unchanged, with no timestamp
        /// set, unlike the GalpFrota methods. The trace label reads CardServiceRequest, so its log
        /// entries look like those of CardServiceRequest.
        /// </summary>
        public string PrioCardPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                return terminal.PrioCardPurchase(serviceRequest.ToJson());
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);

                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Same as PrioCardPurchase but through the remote LocalCreditPurchase. It is also traced
        /// under the CardServiceRequest label and sent without a timestamp.
        /// </summary>
        public string LocalCreditPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);
                return terminal.LocalCreditPurchase(serviceRequest.ToJson());
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);

                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Unlike the other purchase methods, this one does not return the reply raw. The request
        /// JSON goes out as UTF-8 bytes, and the reply bytes are decoded, parsed into
        /// CardServiceResponseEventArgs, flagged and serialized again. A null reply, or any failure
        /// while decoding or parsing, ends as the -8000 error JSON.
        /// </summary>
        public string MbWayPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);

                var result = terminal.MBWAYPurchase(ToXmlRpcBinaryString(serviceRequest.ToJson()));

                var response = Json.Json.FromJson<CardServiceResponseEventArgs>(FromXmlRpcBinary(result));
                // Set on every reply, success or failure, before the object is serialized again
                // for the caller.
                response.ErrorMessageIsNotBase64 = true;

                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);

                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Cancel counterpart of MbWayPurchase. It uses the same byte encoding, parsing, flag and
        /// re-serialization around the remote MBWAYCancel.
        /// </summary>
        public string MbWayPurchaseCancel(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);

                var result = terminal.MBWAYCancel(ToXmlRpcBinaryString(serviceRequest.ToJson()));

                var response = Json.Json.FromJson<CardServiceResponseEventArgs>(FromXmlRpcBinary(result));
                response.ErrorMessageIsNotBase64 = true;

                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Refund counterpart of MbWayPurchase through the remote MBWAYRefund, with the same reply
        /// handling and error mapping.
        /// </summary>
        public string MbWayRefund(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var serviceRequest = new
                    TerminalServiceRequest(_localUri, request);
                Tracer.TraceInfo("\n{0}\nSending CardServiceRequest to terminal\n{0}\n{1}\n{0}",
                    Tracer.SeparatorAsterisk, serviceRequest.ToJsonPretty());
                var terminal = GetClient(timeoutSeconds);

                var result = terminal.MBWAYRefund(ToXmlRpcBinaryString(serviceRequest.ToJson()));

                var response = Json.Json.FromJson<CardServiceResponseEventArgs>(FromXmlRpcBinary(result));
                response.ErrorMessageIsNotBase64 = true;

                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Closes the accounting period through a new POSEMIS_RemoteClient built from ServerUri;
        /// these POSEMIS methods return the POSSIBS result types. Failures are reported only
        /// through ErrorCode, as in CloseGalpFrotaPaxPeriod.
        /// </summary>
        public POSSIBS_AccountingPeriodCloseData CloseEMISAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSEMIS_RemoteClient(ServerUri);
                return terminal.POSEMIS_CloseAccountingPeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodCloseData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodCloseData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Returns the pending accounting periods. On failure the returned object carries only an
        /// ErrorCode, and its other members keep their defaults.
        /// </summary>
        public POSSIBS_PendingAccountingPeriodsData GetPendingEMISAccountingPeriods(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSEMIS_RemoteClient(ServerUri);
                return terminal.POSEMIS_GetPendingAccountingPeriods(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_PendingAccountingPeriodsData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_PendingAccountingPeriodsData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// The remote call may return an object of another type. The pattern match passes a real
        /// PossibsCheckPeriodStateData through and converts anything else with FromError, so
        /// callers get this type on every path.
        /// </summary>
        public PossibsCheckPeriodStateData CheckEMISPeriodState(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSEMIS_RemoteClient(ServerUri);
                var result = terminal.POSEMIS_CheckPeriodState(timeoutSeconds);

                if (result is PossibsCheckPeriodStateData periodState)
                    return periodState;
                return PossibsCheckPeriodStateData.FromError(result);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new PossibsCheckPeriodStateData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new PossibsCheckPeriodStateData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Passes the caller's list of periods to erase straight to the remote call. Nothing here
        /// checks it for null, empty or duplicate entries.
        /// </summary>
        public PossibsResponse EMISErasePendingAccountingPeriodsData(List<string> periods2Erase, int timeoutSeconds)
        {
            try
            {
                var terminal = new POSEMIS_RemoteClient(ServerUri);
                return terminal.POSEMIS_ErasePendingAccountingPeriodsData(periods2Erase, timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new PossibsResponse
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new PossibsResponse
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Opens the accounting period with the same per-call POSEMIS_RemoteClient and
        /// ErrorCode-only error reporting as the other POSEMIS methods.
        /// </summary>
        public POSSIBS_AccountingPeriodOpenData OpenEMISAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSEMIS_RemoteClient(ServerUri);
                return terminal.POSEMIS_OpenAccountingPeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodOpenData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodOpenData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Runs a purchase through a fresh POSSIBS_RemoteClient and rebuilds its result as
        /// CardServiceResponseEventArgs JSON, the same shape the MbWay methods return. The local
        /// host and port travel with the call. TotalAmount must have a value, or .Value throws and
        /// the -8000 error JSON is returned.
        /// </summary>
        public string SibsPurchase(PurchaseData request, int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                var result = terminal.POSSIBS_Purchase(
                    request.TotalAmount.Value,
                    request.PrintLocal,
                    _localUri.Host, _localUri.Port, timeoutSeconds);

                var response = new CardServiceResponseEventArgs
                {
                    ErrorCode = result.ErrorCode
                };
                // ErrorCode 0 is the success path. The period, transaction and TPA numbers and
                // both receipts are copied into FepTransactionData, and ClientData gets a new
                // empty object. Any other code copies only the error text.
                if (response.ErrorCode == 0)
                {
                    response.ClientData = new ClientData();
                    // A receipt that starts with <CTLS> loses exactly that one leading prefix, so
                    // <CTLS>TOTAL 5,00 becomes TOTAL 5,00; a prefix elsewhere, or a second one,
                    // stays. A null receipt throws, and the call returns -8000. A090 is formatted
                    // with the invariant culture so the text doesn't change with regional
                    // settings.
                    response.FepTransactionData = new FepTransactionData
                    {
                        Batch = result.PeriodNumber,
                        Stan = result.TransactionNumber,
                        TerminalId = result.TpaNumber,
                        TextForClientReceipt = result.ClientReceipt.StartsWith("<CTLS>") ? result.ClientReceipt.Substring("<CTLS>".Length) : result.ClientReceipt,
                        TextForMerchantReceipt = result.MerchantReceipt.StartsWith("<CTLS>") ? result.MerchantReceipt.Substring("<CTLS>".Length) : result.MerchantReceipt,
                        ExtraInfo = result.A090.ToString(CultureInfo.InvariantCulture)
                    };
                }
                else
                {
                    // A null or empty message becomes an empty string, and any other message is
                    // trimmed. The plain-text flag is set only on this failure path.
                    response.ErrorMessage = string.IsNullOrEmpty(result.ErrorMessage) ? string.Empty : result.ErrorMessage.Trim();
                    response.ErrorMessageIsNotBase64 = true;
                }
                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Same result mapping as SibsPurchase, for a refund. The amount, POS id and operation date
        /// and time from RefundData are passed as given, together with the local host and port.
        /// </summary>
        public string SibsRefund(RefundData request, int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                var result = terminal.POSSIBS_Refund(request.Amount, request.PosId,
                    request.OperationDate, request.OperationTime,
                    _localUri.Host, _localUri.Port, timeoutSeconds);

                var response = new CardServiceResponseEventArgs
                {
                    ErrorCode = result.ErrorCode
                };
                if (response.ErrorCode == 0)
                {
                    response.ClientData = new ClientData();
                    response.FepTransactionData = new FepTransactionData
                    {
                        Batch = result.PeriodNumber,
                        Stan = result.TransactionNumber,
                        TerminalId = result.TpaNumber,
                        TextForClientReceipt = result.ClientReceipt.StartsWith("<CTLS>") ? result.ClientReceipt.Substring("<CTLS>".Length) : result.ClientReceipt,
                        TextForMerchantReceipt = result.MerchantReceipt.StartsWith("<CTLS>") ? result.MerchantReceipt.Substring("<CTLS>".Length) : result.MerchantReceipt,
                        ExtraInfo = result.A090.ToString(CultureInfo.InvariantCulture)
                    };
                }
                else
                {
                    response.ErrorMessage = string.IsNullOrEmpty(result.ErrorMessage) ? string.Empty : result.ErrorMessage.Trim();
                    response.ErrorMessageIsNotBase64 = true;
                }
                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// Same result mapping as SibsPurchase, for a service payment given by the request's entity
        /// and reference, along with its amount and the local host and port.
        /// </summary>
        public string SibsPayServices(PayServicesData request, int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                var result = terminal.POSSIBS_PayServices(request.Amount, request.Entity,
                    request.Reference, _localUri.Host, _localUri.Port, timeoutSeconds);

                var response = new CardServiceResponseEventArgs
                {
                    ErrorCode = result.ErrorCode
                };
                if (response.ErrorCode == 0)
                {
                    response.ClientData = new ClientData();
                    response.FepTransactionData = new FepTransactionData
                    {
                        Batch = result.PeriodNumber,
                        Stan = result.TransactionNumber,
                        TerminalId = result.TpaNumber,
                        TextForClientReceipt = result.ClientReceipt.StartsWith("<CTLS>") ? result.ClientReceipt.Substring("<CTLS>".Length) : result.ClientReceipt,
                        TextForMerchantReceipt = result.MerchantReceipt.StartsWith("<CTLS>") ? result.MerchantReceipt.Substring("<CTLS>".Length) : result.MerchantReceipt,
                        ExtraInfo = result.A090.ToString(CultureInfo.InvariantCulture)
                    };
                }
                else
                {
                    response.ErrorMessage = string.IsNullOrEmpty(result.ErrorMessage) ? string.Empty : result.ErrorMessage.Trim();
                    response.ErrorMessageIsNotBase64 = true;
                }
                return response.ToJson();
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = (int)ex.Status,
                    ErrorMessage = ex.Status == WebExceptionStatus.Timeout ? "TEMPO LIMITE DE OPERAÇÃO EXPIRADO" : string.Format("ERRO DE COMUNICAÇÃO\r\n({0})", ex.Status)
                }.ToJson();
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new CommunicationError
                {
                    ErrorCode = -8000,
                    ErrorMessage = "ERRO DE PROCESSAMENTO"
                }.ToJson();
            }

        }

        /// <summary>
        /// POSSIBS counterpart of CloseEMISAccountingPeriod, with a new POSSIBS_RemoteClient on
        /// each call and failures reported only through ErrorCode.
        /// </summary>
        public POSSIBS_AccountingPeriodCloseData CloseSIBSAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                return terminal.POSSIBS_CloseAccountingPeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodCloseData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodCloseData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// POSSIBS counterpart of GetPendingEMISAccountingPeriods. On failure only ErrorCode is
        /// set.
        /// </summary>
        public POSSIBS_PendingAccountingPeriodsData GetPendingSIBSAccountingPeriods(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                return terminal.POSSIBS_GetPendingAccountingPeriods(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_PendingAccountingPeriodsData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_PendingAccountingPeriodsData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Same pass-through or FromError conversion as CheckEMISPeriodState, here against the
        /// POSSIBS client.
        /// </summary>
        public PossibsCheckPeriodStateData CheckSibsPeriodState(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                var result = terminal.POSSIBS_CheckPeriodState(timeoutSeconds);

                if (result is PossibsCheckPeriodStateData periodState)
                    return periodState;
                return PossibsCheckPeriodStateData.FromError(result);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new PossibsCheckPeriodStateData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new PossibsCheckPeriodStateData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// POSSIBS counterpart of EMISErasePendingAccountingPeriodsData. The list goes through as
        /// given.
        /// </summary>
        public PossibsResponse SibsErasePendingAccountingPeriodsData(List<string> periods2Erase, int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                return terminal.POSSIBS_ErasePendingAccountingPeriodsData(periods2Erase, timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new PossibsResponse
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new PossibsResponse
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Opens the accounting period through a new POSSIBS_RemoteClient; failures come back only
        /// in ErrorCode.
        /// </summary>
        public POSSIBS_AccountingPeriodOpenData OpenSIBSAccountingPeriod(int timeoutSeconds)
        {
            try
            {
                var terminal = new POSSIBS_RemoteClient(ServerUri);
                return terminal.POSSIBS_OpenAccountingPeriod(timeoutSeconds);
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodOpenData
                {
                    ErrorCode = DeviceFunctionResponse.CommsError.Result
                };
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return new POSSIBS_AccountingPeriodOpenData
                {
                    ErrorCode = DeviceFunctionResponse.OperationException.Result
                };
            }
        }

        /// <summary>
        /// Shows a QR code with a title and text on the terminal and returns its numeric result.
        /// The strings travel as UTF-8 byte arrays in a Hashtable, and the button labels are fixed.
        /// A null title or text makes GetBytes throw ArgumentNullException, which returns
        /// OperationException. qrCode is sent exactly as given.
        /// </summary>
        public DeviceFunctionResponse DisplayQRCode(string title, string text, byte[] qrCode, int timeout)
        {
            try
            {
                var request = new Hashtable();
                request["title"] = UTF8Encoding.UTF8.GetBytes(title);
                request["text"] = UTF8Encoding.UTF8.GetBytes(text);
                request["ok_text"] = UTF8Encoding.UTF8.GetBytes("OK");
                request["cancel_text"] = UTF8Encoding.UTF8.GetBytes("CANC");
                request["qrcode"] = qrCode;
                request["timeout"] = timeout;
                // The transport waits 5 seconds longer than the on-screen timeout, so 30 gives 35,
                // and the terminal can still answer after its own timeout.
                var terminal = GetClient(timeout + 5);
                // After this call the cached proxy carries the timeout + 5 value, and the next
                // call that asks for another timeout rebuilds it.
                var result = terminal.DisplayQRCode(request);

                // A null reply maps to NoResponse and is traced as an error.
                if (result == null)
                {
                    Tracer.TraceError("No response from terminal");
                    return DeviceFunctionResponse.NoResponse;
                }
                // The exact-type test also rejects a result sent as a long or a string, even one
                // holding a number, and returns InvalidResponse.
                if (result["result"] == null || result["result"].GetType() != typeof(int))
                {
                    Tracer.TraceError("Invalid response from terminal [result]");
                    return DeviceFunctionResponse.InvalidResponse;
                }

                // Only the terminal's result code is copied; the other DeviceFunctionResponse
                // members keep their defaults.
                return new DeviceFunctionResponse
                {
                    Result = Convert.ToInt32(result["result"]),
                };
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.CommsError;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.OperationException;
            }

        }

        /// <summary>
        /// Shows a text message on the terminal, with a beep value, and maps the reply the same way
        /// as DisplayQRCode. beep and timeout are sent as ints, title and text as UTF-8 bytes, and
        /// a null string throws and returns OperationException.
        /// </summary>
        public DeviceFunctionResponse DisplayMessage(string title, string text, int beep, int timeout)
        {
            try
            {
                var request = new Hashtable();
                request["title"] = UTF8Encoding.UTF8.GetBytes(title);
                request["text"] = UTF8Encoding.UTF8.GetBytes(text);
                request["beep"] = beep;
                request["timeout"] = timeout;
                // Same 5-second margin as in DisplayQRCode.
                var terminal = GetClient(timeout + 5);
                var result = terminal.DisplayMessage(request);

                if (result == null)
                {
                    Tracer.TraceError("No response from terminal");
                    return DeviceFunctionResponse.NoResponse;
                }
                if (result["result"] == null || result["result"].GetType() != typeof(int))
                {
                    Tracer.TraceError("Invalid response from terminal [result]");
                    return DeviceFunctionResponse.InvalidResponse;
                }

                return new DeviceFunctionResponse
                {
                    Result = Convert.ToInt32(result["result"]),
                };
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.CommsError;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.OperationException;
            }
        }

        /// <summary>
        /// Asks the terminal to return to its idle screen, with no parameters. The reply is mapped
        /// to NoResponse, InvalidResponse or the terminal's result code, as in DisplayQRCode.
        /// </summary>
        public DeviceFunctionResponse GotoIdle()
        {
            try
            {
                // This short 5-second timeout applies to this call only.
                var terminal = GetClient(5);
                var result = terminal.GotoIdle();

                if (result == null)
                {
                    Tracer.TraceError("No response from terminal");
                    return DeviceFunctionResponse.NoResponse;
                }
                if (result["result"] == null || result["result"].GetType() != typeof(int))
                {
                    Tracer.TraceError("Invalid response from terminal [result]");
                    return DeviceFunctionResponse.InvalidResponse;
                }

                return new DeviceFunctionResponse
                {
                    Result = Convert.ToInt32(result["result"]),
                };
            }
            catch (WebException ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.CommsError;
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
                return DeviceFunctionResponse.OperationException;
            }
        }

        /// <summary>
        /// GC.SuppressFinalize runs only after Dispose(true) returns, so if the cleanup throws,
        /// finalization is not suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its body once, and a second call does nothing. Only the disposing path detaches the
        /// sink handler; with disposing false the flag is set without touching the sink. The cached
        /// _client is left as it is, and the public methods don't check _disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Tracer.TraceWarning("Disposing...");
                if (disposing)
                {
                    // Free other state (managed objects).
                    if (_localSink != null)
                    {
                        Tracer.TraceWarning("UNREGISTERING EVENT SYNC...");
                        // From here on, device requests from the sink no longer reach this
                        // instance's OnDeviceRequest subscribers.
                        _localSink.OnDeviceRequest -= _localSink_OnDeviceRequest;
                        Tracer.TraceWarning("UNREGISTERING EVENT SYNC... OK");
                    }
                }
                _disposed = true;
            }
        }
    }
}
