/*
 * Exposes a COM-visible payment client that takes card, MB WAY and service requests from a host,
 * queues them, and answers asynchronously through events. Public request methods call
 * InternalRequest, which enqueues a payload tagged with a PayloadType and at once returns either a
 * tick-based request ID or a busy error. A worker thread started by Initialize polls the queue.
 * For each payload, DoWork runs the handlers mapped to its type under _syncLock and raises
 * OnCardServiceResponse with a JSON string or OnServiceResponse with a response object. Initialize
 * must succeed before queued work runs, and Dispose stops the worker and releases the terminal
 * client.
 */
using Newtonsoft.Json;
using Pelrovio.Lib.Json;
using Pelrovio.Lib.Payments.GalpFrota;
using Pelrovio.Lib.Payments.Mobile;
using Pelrovio.Lib.Payments.Mobile.MBWAY;
using Pelrovio.Lib.Payments.POS_SIBS;
using Pelrovio.Lib.SeldeMex.COM_Classes;
using Pelrovio.Lib.SeldeMex.COM_Enums;
using Pelrovio.Lib.SeldeMex.COM_Interfaces;
using Pelrovio.Lib.SeldeMex.Utils;
using Pelrovio.Lib.Trace;
using Pelrovio.Lib.XmlRpc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Pelrovio.Lib.SeldeMex
{
    using Json = Pelrovio.Lib.Json.Json;

    /// <summary>
    /// ClassInterfaceType.None gives COM clients no generated class interface, so they reach the
    /// object only through IEpsClient. ComSourceInterfaces lets COM sinks subscribe to the events
    /// below through ITerminalClientEvents, whose methods are matched to these events by name.
    /// </summary>
    [ComVisible(true)]
    [Guid("DDD15D11-75A9-4A2E-B407-6997E6CB3A45")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ITerminalClientEvents))]
    public sealed class EpsClient : IEpsClient, IDisposable
    {
        #region CONSTANTS

        /// <summary>
        /// Operation label passed to the start and end log banners of the three card payment
        /// methods.
        /// </summary>
        private const string StrCardServiceRequest = "CardServiceRequest";

        #endregion

        #region LOCAL VARS

        /// <summary>
        /// The worker holds this lock across each dequeue and the whole DoWork call.
        /// InternalRequest waits at most one second for it, so it refuses new work while a request
        /// is being processed.
        /// </summary>
        private readonly object
            _syncLock =
                new object(); // LOCK that processes an MARS request. Only allows one at time. returns false if busy in another MARS operation.

        /// <summary>
        /// Only InvokeOnDeviceRequest takes this lock, and it keeps it while the subscriber runs,
        /// so device requests raised from different threads reach the host one at a time;
        /// mbWayClient_EvtAdvice raises the same event without it.
        /// </summary>
        private readonly object _eventLock = new object(); // eventLock, garants that inter threads are sebcronized.

        /// <summary>
        ///     Process that handles external requests
        /// </summary>
        private readonly Thread _processingThread;

        /// <summary>
        ///     Flag that indicates to the processor thread to end its execution.
        /// </summary>
        private bool _exitThreadFlag;

        /// <summary>
        ///     Async request queue. For a single thread environment this could be avoided, but this way
        ///     the class has the capability of having both sync and async version of all calls to be used with complex
        ///     environments.
        /// </summary>
        private readonly PayloadQueue<TerminalServicesOperationPayload> _requestsQueue;

        /// <summary>
        ///     List of payload event handlers
        /// </summary>
        private readonly Dictionary<PayloadType, List<PayloadHandler>> _handlersList;

        /// <summary>
        ///     Flag indicating if the class has been initialized
        /// </summary>
        private bool _initialized;

        /// <summary>
        ///     Instance of the terminal client instance.
        ///     This class is a proxy to the provider, and also knows how to translate to SIBS jargon
        /// </summary>
        private TerminalClient _terminalClient;

        /// <summary>
        /// Set once by Dispose so that later Dispose or Terminate calls return without touching the
        /// thread or the client again.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Stored by Initialize even when null. The MB WAY handlers read TerminalAddress from it on
        /// each call, independently of the address chosen for the terminal client.
        /// </summary>
        private ConnectionConfiguration _connectionSettings;

        #endregion

        #region XML-RPC LOG

        /// <summary>
        /// Sink for the XML-RPC library's log messages, installed by ConfigureLogger; only Warning
        /// and Error are forwarded to Tracer, and every other level is dropped.
        /// </summary>
        private static void xmlrpc_log(string message, LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Warning:
                    Tracer.TraceWarning("{0}: ({1})", level, message);
                    break;
                case LogLevel.Error:
                    Tracer.TraceError("{0}: ({1})", level, message);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// The delegate types are excluded from COM type export; COM clients receive these events
        /// through the source interface declared on the class.
        /// </summary>
        [ComVisible(false)]
        public delegate void
            DeviceProxyRequestEventHandler(IDeviceProxyRequestEventArgs args); // Definicao do evento Inner Request

        [ComVisible(false)]
        public delegate void
            ServiceResponseEventHandler(IServiceResponse args); // Definicao do evento de respectivo callback

        [ComVisible(false)]
        public delegate void
            CardServiceResponseEventHandler(
                ICardServiceResponseEventArgs args); // Definicao do evento de respectivo callback

        /// <summary>
        /// Raised on the worker thread while a request runs, either from terminal client device
        /// requests through InvokeOnDeviceRequest or from MB WAY advice messages sent as
        /// DisplayMessage requests.
        /// </summary>
        public event DeviceProxyRequestEventHandler
            OnDeviceRequest; // Evento que corresponde ao pedido externo de uma solicitacao de input do utilizador Ex: Request do tipo IDLESCREEN

        /// <summary>
        /// Raised by DoWork for each non-service payload whose handler returns Handled, with the
        /// handler's stored string passed to the CardServiceResponseEventArgs string constructor.
        /// </summary>
        public event CardServiceResponseEventHandler
            OnCardServiceResponse; // Evento a ser despoletado quando existe uma resposta as Operacoes do tipo CardService

        /// <summary>
        /// Raised by DoWork only for PayloadType.ServiceRequest, carrying the response object
        /// stored by HandleServiceRequest.
        /// </summary>
        public event ServiceResponseEventHandler
            OnServiceResponse; // Evento a ser despoletado quando existe uma resposta aos pedidos Nao CardService

        /// <summary>
        /// Copies the delegate under _eventLock so the null check and the call see the same
        /// subscriber list. Any exception thrown by a subscriber is logged and swallowed, so a
        /// failing host handler does not end the worker thread.
        /// </summary>
        private void InvokeOnDeviceRequest(DeviceProxyRequestEventArgs e) // Invocacao do evento
        {
            try
            {
                Tracer.TraceError("DeviceRequest Called");

                lock (_eventLock)
                {
                    DeviceProxyRequestEventHandler handler = OnDeviceRequest;
                    if (handler != null)
                    {
                        Tracer.TraceError("Handler found for [OnDeviceRequest] calling it...");
                        handler(e);
                        Tracer.TraceError("Handler found for [OnDeviceRequest] calling it... done");
                    }
                    else
                    {
                        Tracer.TraceError("No handlers registered for [OnDeviceRequest]");
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "ERROR INVOKING -->OnDeviceRequest<--");
            }
        }

        private static string AssemblyDirectory
        {
            get
            {
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        /// <summary>
        /// Same pattern as InvokeOnDeviceRequest but without _eventLock: the delegate is copied to
        /// a local before the null check, and subscriber exceptions are logged instead of reaching
        /// DoWork.
        /// </summary>
        private void InvokeOnCardServiceResponse(CardServiceResponseEventArgs args)
            // Invocacao do evento
        {
            try
            {
                CardServiceResponseEventHandler handler = OnCardServiceResponse;
                if (handler != null)
                {
                    handler(args);
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "ERROR INVOKING -->OnCardServiceResponse<--");
            }
        }

        /// <summary>
        /// Passes the response on even when it is null, which happens when DoWork's as-cast finds
        /// something other than a ServiceResponse; subscriber exceptions are logged and swallowed.
        /// </summary>
        private void InvokeOnServiceResponse(ServiceResponse args) // Invocacao do evento
        {
            try
            {
                ServiceResponseEventHandler handler = OnServiceResponse;
                if (handler != null)
                {
                    handler(args);
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex, "ERROR INVOKING -->OnServiceResponse<--");
            }
        }

        #region CTOR

        /// <summary>
        /// Builds the queue, the handler map and the worker thread but does not start the thread;
        /// Initialize does that. Logging is configured first, so the version line below already
        /// uses the external configuration when one is present.
        /// </summary>
        public EpsClient()
        {
            ConfigureLogger();
            Tracer.TraceInfo("Current Version [{0}]", Assembly.GetAssembly(GetType()).GetName().Version);

            _initialized = false;
            _exitThreadFlag = false;
            _requestsQueue = new PayloadQueue<TerminalServicesOperationPayload>();
            _processingThread = new Thread(MainThread);
            _processingThread.Name = "EPS Thread";

            // Every payload type here maps to a list holding a single handler. Most card, SIBS,
            // fleet and MB WAY purchase types share HandleCardServiceRequest. MB WAY
            // pre-authorization, its cancellation and financial advice each have their own
            // handler, and ServiceRequest goes to HandleServiceRequest. DoWork logs a type absent
            // from this map and raises no response event for it.
            _handlersList = new Dictionary<PayloadType, List<PayloadHandler>>
            {
                {PayloadType.PrioCardPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.PrioRedeMaisCardPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.LocalCreditPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.SIBSPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.SIBSRefund, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.SIBSPayServices, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.EMISPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},

                {PayloadType.MbWayPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.MbWayPurchaseCancel, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.MbWayRefund, new List<PayloadHandler> {HandleCardServiceRequest}},
                {
                    PayloadType.MbWayPreAuthorization,
                    new List<PayloadHandler> {HandleMbWayPreAuthorization}
                },
                {
                    PayloadType.MbWayPreAuthorizationCancel,
                    new List<PayloadHandler> {HandleMbWayPreAuthorizationCancel}
                },

                {PayloadType.MbWayFinancialAdvice, new List<PayloadHandler> {HandleMbWayFinancialAdvice}},

                {PayloadType.ServiceRequest, new List<PayloadHandler> {HandleServiceRequest}},
                {PayloadType.GallitPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.GalpFrotaPaxPurchase, new List<PayloadHandler> {HandleCardServiceRequest}},
                {PayloadType.GalpFrotaPaxAuthorization, new List<PayloadHandler> {HandleCardServiceRequest}}
            };
        }

        #endregion

        #region AUX METHODS

        /// <summary>
        /// Loads Pelrovio.Lib.LogConfig.xml from the assembly's directory only when that file
        /// exists, and always routes the XML-RPC library's logging to xmlrpc_log.
        /// </summary>
        private void ConfigureLogger()
        {
            if (File.Exists(Path.Combine(AssemblyDirectory, "Pelrovio.Lib.LogConfig.xml")))
            {
                Tracer.InitializeFromExternalFile(Path.Combine(AssemblyDirectory, "Pelrovio.Lib.LogConfig.xml"));
            }

            Logger.Delegate = xmlrpc_log;
        }

        #endregion

        /// <summary>
        ///     Esta será a funcao que irá despoletar os operacoes no sistema de pagamentos, e que recebe as solicitacoes dos
        ///     operacoes pedidos no GestPost.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        private PayloadHandlerResult HandleCardServiceRequest(TerminalServicesOperationPayload payload)
        {
            try
            {
                Tracer.TraceInfo("Handling payload [{0}]", payload.Type);

                // Only the three SIBS types call the terminal client here. For every other type
                // mapped to this handler, the switch does nothing and PayloadResponse keeps the
                // value it was queued with, which InternalRequest sets to null. DoWork later casts
                // PayloadResponse to string for the response event.
                switch (payload.Type)
                {
                    case PayloadType.SIBSPurchase:
                        // payload.Payload is cast with as, so a request object of another type
                        // reaches the terminal client as null.
                        payload.PayloadResponse =
                            _terminalClient.SibsPurchase(payload.Payload as PurchaseData, payload.Timeout);
                        break;

                    case PayloadType.SIBSRefund:
                        payload.PayloadResponse =
                            _terminalClient.SibsRefund(payload.Payload as RefundData, payload.Timeout);
                        break;

                    case PayloadType.SIBSPayServices:
                        payload.PayloadResponse =
                            _terminalClient.SibsPayServices(payload.Payload as PayServicesData, payload.Timeout);
                        break;
                }

                // Request and response are logged for every type except GalpFrotaPaxAuthorization.
                // Placeholder 0 is the asterisk separator, 1 the plain separator, 2 the request
                // rendered through a PurchaseData cast, 3 the response rebuilt from its JSON
                // string, and 4 the payload type.
                if (payload.Type != PayloadType.GalpFrotaPaxAuthorization)
                {
                    Tracer.TraceInfo(
                        "\n{0}\n" +
                        "|{4}| Details\n" +
                        "{0}\n" +
                        "REQUEST" +
                        "\n{1}" +
                        "\n{2}" +
                        "\n{1}" +
                        "\nRESPONSE" +
                        "\n{1}" +
                        "\n{3}" +
                        "\n{1}" +
                        "\n{0}",
                        Tracer.SeparatorAsterisk,
                        Tracer.Separator,
                        Json.ToJsonPretty(payload.Payload as PurchaseData),
                        Json.ToJsonPretty(new CardServiceResponseEventArgs(payload.PayloadResponse as string)),
                        payload.Type);
                }
            }
            catch (Exception ex)
            {
                // The ?? keeps a response that was already stored when the exception came later,
                // for example from the logging step. Only a missing response is replaced with the
                // error JSON, which is flagged as not Base64.
                Tracer.TraceException(ex);
                // A terminal call that threw leaves no response, so the caller gets this error.
                payload.PayloadResponse = payload.PayloadResponse ?? Json.ToJson(new CardServiceResponseEventArgs
                {
                    ErrorCode = SeldeMexGlobalError.ErrorExceptionHandlingRequest.ErrorCode,
                    ErrorMessage = SeldeMexGlobalError.ErrorExceptionHandlingRequest.ErrorDescription,
                    ErrorMessageIsNotBase64 = true
                });
            }

            // Handled is returned even after an exception, so DoWork still raises a response
            // event, carrying the response or the error above.
            return PayloadHandlerResult.Handled;
        }

        /// <summary>
        ///     Esta será a funcao que irá despoletar os operacoes no sistema de pagamentos, e que recebe as solicitacoes dos
        ///     operacoes pedidos no GestPost.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        private PayloadHandlerResult HandleServiceRequest(TerminalServicesOperationPayload payload)
        {
            try
            {
                // The request must be a ServiceRequest; anything else, including null, is answered
                // with ErrorInvalidRequest. Unlike the card handlers, this method stores response
                // objects rather than JSON strings, and DoWork casts them to ServiceResponse when
                // raising OnServiceResponse.
                ServiceRequest baseServiceRequest = payload.Payload as ServiceRequest;
                if (baseServiceRequest != null)
                {
                    switch (baseServiceRequest.RequestType)
                    {
                        // The four period operations pass the terminal client's result to
                        // Build_ServiceResponse together with the original request and return
                        // Handled at once.
                        case ServiceRequestType.SIBSCloseAccountingPeriod:
                            payload.PayloadResponse = ServiceUtils.Build_ServiceResponse(baseServiceRequest,
                                _terminalClient.CloseSIBSAccountingPeriod(payload.Timeout));
                            return PayloadHandlerResult.Handled;

                        case ServiceRequestType.SIBSOpenAccountingPeriod:
                            payload.PayloadResponse = ServiceUtils.Build_ServiceResponse(baseServiceRequest,
                                _terminalClient.OpenSIBSAccountingPeriod(payload.Timeout));
                            return PayloadHandlerResult.Handled;

                        case ServiceRequestType.SIBSGetPendingPeriodsData:
                            payload.PayloadResponse = ServiceUtils.Build_ServiceResponse(baseServiceRequest,
                                _terminalClient.GetPendingSIBSAccountingPeriods(payload.Timeout));
                            return PayloadHandlerResult.Handled;

                        case ServiceRequestType.SIBSCheckPeriodState:
                            payload.PayloadResponse = ServiceUtils.Build_ServiceResponse(baseServiceRequest,
                                _terminalClient.CheckSibsPeriodState(payload.Timeout));
                            return PayloadHandlerResult.Handled;

                        // Erase needs at least one file ID: a null or empty FileIds array yields
                        // ErrorInvalidRequest without calling the terminal. Otherwise the IDs are
                        // copied into a list and sent. A null reply becomes ErrorNoResponse, and a
                        // real reply has its code copied and its message trimmed, or set to empty
                        // when null or empty.
                        case ServiceRequestType.SIBSErasePendingPeriodsData:
                        {
                            var ret = ServiceUtils.Build_ServiceResponse(baseServiceRequest);
                            if (baseServiceRequest.RequestData_EraseIntegratedSibsPeriods.FileIds == null ||
                                baseServiceRequest.RequestData_EraseIntegratedSibsPeriods.FileIds.Length < 1)
                            {
                                ret.ErrorCode = SeldeMexGlobalError.ErrorInvalidRequest.ErrorCode;
                                ret.ErrorMessage = SeldeMexGlobalError.ErrorInvalidRequest.ErrorDescription;
                            }
                            else
                            {
                                PossibsResponse response = _terminalClient.SibsErasePendingAccountingPeriodsData(
                                    new List<string>(
                                        baseServiceRequest.RequestData_EraseIntegratedSibsPeriods.FileIds),
                                    payload.Timeout);

                                if (response == null)
                                {
                                    ret.ErrorCode = SeldeMexGlobalError.ErrorNoResponse.ErrorCode;
                                    ret.ErrorMessage = SeldeMexGlobalError.ErrorNoResponse.ErrorDescription;
                                }
                                else
                                {
                                    ret.ErrorCode = response.ErrorCode;
                                    ret.ErrorMessage = string.IsNullOrEmpty(response.ErrorMessage)
                                        ? string.Empty
                                        : response.ErrorMessage.Trim();
                                }
                            }

                            payload.PayloadResponse = ret;
                            return PayloadHandlerResult.Handled;
                        }

                        // Request types not listed get ErrorServiceNotImplemented and still reach
                        // the final Handled return, so the host receives that error as a response.
                        default:
                            payload.PayloadResponse =
                                new ServiceResponse(SeldeMexGlobalError.ErrorServiceNotImplemented);
                            break;
                    }
                }
                else
                {
                    payload.PayloadResponse = new ServiceResponse(SeldeMexGlobalError.ErrorInvalidRequest);
                }
            }
            catch (Exception ex)
            {
                // Any exception replaces the response with ErrorExceptionHandlingRequest before
                // logging, so OnServiceResponse still fires, carrying the error.
                payload.PayloadResponse =
                    new ServiceResponse(SeldeMexGlobalError.ErrorExceptionHandlingRequest);
                Tracer.TraceException(ex);
            }

            return PayloadHandlerResult.Handled;
        }

        /// <summary>
        /// Runs an MB WAY authorization through a new MbWayClient bound to the configured
        /// TerminalAddress and stores the outcome as JSON of CardServiceResponseEventArgs. A
        /// payload that is not PurchaseData gets ErrorInvalidRequest without contacting the
        /// service. Exceptions are only logged, so PayloadResponse then keeps its earlier value,
        /// and DoWork still raises the response event.
        /// </summary>
        private PayloadHandlerResult HandleMbWayPreAuthorization(TerminalServicesOperationPayload payload)
        {
            try
            {
                PurchaseData purchaseRequest = payload.Payload as PurchaseData;

                if (purchaseRequest == null)
                {
                    Tracer.TraceError("Invalid System Request Payload. Unable to decode to PurchaseData");
                    payload.PayloadResponse = Json.ToJson(new CardServiceResponseEventArgs
                    {
                        ErrorCode = SeldeMexGlobalError.ErrorInvalidRequest.ErrorCode,
                        ErrorMessage = SeldeMexGlobalError.ErrorInvalidRequest.ErrorDescription
                    });

                    return PayloadHandlerResult.Handled;
                }

                var mbwayClient = new MbWayClient(_connectionSettings.TerminalAddress);

                // Advice messages from MB WAY during the call are forwarded to OnDeviceRequest as
                // DisplayMessage requests; the subscription is removed once the call returns.
                mbwayClient.EvtAdvice += mbWayClient_EvtAdvice;

                // The timeout passed is at least 60000: a payload.Timeout of 30 gives 60000, while
                // 90000 gives 90000.
                MbWayAuthorization
                    response =
                        mbwayClient.Authorization(
                            purchaseRequest.PosData.OutdoorPosition,
                            purchaseRequest.TotalAmount.Value,
                            purchaseRequest.TotalAmount.Description,
                            Math.Max(60*1000, payload.Timeout));

                mbwayClient.EvtAdvice -= mbWayClient_EvtAdvice;

                CardServiceResponseEventArgs cardServiceResponse = new CardServiceResponseEventArgs();

                // On success the response carries a fixed issuer code, the outdoor position as
                // customer code, and the MB WAY merchant operation ID and POS ID as STAN and
                // terminal ID; the other ClientData fields are empty strings.
                if (response.ErrorCode == EMbWayError.Ok)
                {
                    cardServiceResponse.ErrorCode = 0;
                    cardServiceResponse.ErrorMessage = "AUTORIZAÇÃO EFECTUADA";

                    cardServiceResponse.ClientData = new ClientData
                    {
                        CardPan = "",
                        CardIssuerCode = "9600",
                        CardExpirityDate = "",
                        DriverId = "",
                        Mileage = "",
                        ClientName = "",
                        LicensePlate = "",
                        CardHolder = "",
                        CustomerCode = purchaseRequest.PosData.OutdoorPosition
                    };

                    cardServiceResponse.FepTransactionData = new FepTransactionData
                    {
                        Batch = "",
                        Stan = response.AuthorizationResponse.MechantOperationId,
                        TerminalId = response.AuthorizationResponse.PosId,
                        TextForClientReceipt = ""
                    };
                }
                else
                {
                    // On failure the MB WAY error enum becomes the numeric code, and the
                    // description is encoded with Encoding.Default and then Base64, so it reaches
                    // the host encoded while the success message above stays plain text.
                    cardServiceResponse.ErrorCode = (int) response.ErrorCode;
                    cardServiceResponse.ErrorMessage =
                        Convert.ToBase64String(Encoding.Default.GetBytes(response.ErrorDescription));
                }

                payload.PayloadResponse = Json.ToJson(cardServiceResponse);


                // The logged response is parsed back from the JSON just stored, so the log shows
                // the same content DoWork will send to the host.
                Tracer.TraceInfo(
                    "\n{0}\n***** ({4}) *****\n" +
                    "{0}\nREQUEST\n" +
                    "{1}\n{2}\n" +
                    "{1}\nRESPONSE\n" +
                    "{1}\n{3}\n" +
                    "{1}\n{0}",
                    Tracer.SeparatorAsterisk,
                    Tracer.Separator,
                    Json.ToJsonPretty(payload.Payload as PurchaseData),
                    Json.ToJsonPretty(new CardServiceResponseEventArgs(payload.PayloadResponse as string)),
                    payload.Type);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }

            return PayloadHandlerResult.Handled;
        }

        /// <summary>
        /// Cancels an MB WAY authorization identified by the original transaction's STAN, passing
        /// both the current and the original amount. Validation, advice forwarding, response
        /// shaping and exception handling follow HandleMbWayPreAuthorization, but the timeout floor
        /// is 10000 instead of 60000.
        /// </summary>
        private PayloadHandlerResult HandleMbWayPreAuthorizationCancel(TerminalServicesOperationPayload payload)
        {
            try
            {
                PurchaseData purchaseRequest = payload.Payload as PurchaseData;

                if (purchaseRequest == null)
                {
                    Tracer.TraceError("Invalid System Request Payload. Unable to decode to PurchaseData");
                    payload.PayloadResponse = Json.ToJson(new CardServiceResponseEventArgs
                    {
                        ErrorCode = SeldeMexGlobalError.ErrorInvalidRequest.ErrorCode,
                        ErrorMessage = SeldeMexGlobalError.ErrorInvalidRequest.ErrorDescription
                    });

                    return PayloadHandlerResult.Handled;
                }

                var mbwayClient = new MbWayClient(_connectionSettings.TerminalAddress);

                mbwayClient.EvtAdvice += mbWayClient_EvtAdvice;

                // Example: a payload.Timeout of 5000 gives 10000, and 30000 gives 30000.
                MbWayFinancialAdviceResponse
                    response =
                        mbwayClient.CancelAuthorization(
                            purchaseRequest.PosData.OutdoorPosition,
                            purchaseRequest.TotalAmount.Value,
                            purchaseRequest.TotalAmount.OriginalAmount,
                            purchaseRequest.OriginalTransaction.Stan,
                            purchaseRequest.TotalAmount.Description,
                            Math.Max(10*1000, payload.Timeout));

                mbwayClient.EvtAdvice -= mbWayClient_EvtAdvice;

                CardServiceResponseEventArgs cardServiceResponse = new CardServiceResponseEventArgs();

                if (response.ErrorCode == EMbWayError.Ok)
                {
                    cardServiceResponse.ErrorCode = 0;
                    cardServiceResponse.ErrorMessage = "AUTORIZAÇÃO CANCELADA COM SUCESSO";

                    cardServiceResponse.ClientData = new ClientData
                    {
                        CardPan = "",
                        CardIssuerCode = "9600",
                        CardExpirityDate = "",
                        DriverId = "",
                        Mileage = "",
                        ClientName = "",
                        LicensePlate = "",
                        CardHolder = "",
                        CustomerCode = purchaseRequest.PosData.OutdoorPosition
                    };

                    // Here STAN and terminal ID come directly from the cancel response, not from a
                    // nested authorization response.
                    cardServiceResponse.FepTransactionData = new FepTransactionData
                    {
                        Batch = "",
                        Stan = response.MechantOperationId,
                        TerminalId = response.PosId,
                        TextForClientReceipt = ""
                    };
                }
                else
                {
                    // Failure text comes from Message on this response type and is Base64-encoded
                    // with Encoding.Default, as in the authorization handler.
                    cardServiceResponse.ErrorCode = (int) response.ErrorCode;
                    cardServiceResponse.ErrorMessage =
                        Convert.ToBase64String(Encoding.Default.GetBytes(response.Message));
                }

                payload.PayloadResponse = Json.ToJson(cardServiceResponse);

                Tracer.TraceInfo(
                    "\n{0}\n***** ({4}) *****\n" +
                    "{0}\nREQUEST\n" +
                    "{1}\n{2}\n" +
                    "{1}\nRESPONSE\n" +
                    "{1}\n{3}\n" +
                    "{1}\n{0}",
                    Tracer.SeparatorAsterisk,
                    Tracer.Separator,
                    Json.ToJsonPretty(payload.Payload as PurchaseData),
                    Json.ToJsonPretty(new CardServiceResponseEventArgs(payload.PayloadResponse as string)),
                    payload.Type);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }

            return PayloadHandlerResult.Handled;
        }

        /// <summary>
        /// Sends the MB WAY financial advice for a previous authorization identified by the
        /// original STAN. It uses the same amounts, 10000 timeout floor, response shaping and
        /// exception handling as the cancellation handler.
        /// </summary>
        private PayloadHandlerResult HandleMbWayFinancialAdvice(TerminalServicesOperationPayload payload)
        {
            try
            {
                PurchaseData purchaseRequest = payload.Payload as PurchaseData;

                if (purchaseRequest == null)
                {
                    Tracer.TraceError("Invalid System Request Payload. Unable to decode to PurchaseData");
                    payload.PayloadResponse = Json.ToJson(new CardServiceResponseEventArgs
                    {
                        ErrorCode = SeldeMexGlobalError.ErrorInvalidRequest.ErrorCode,
                        ErrorMessage = SeldeMexGlobalError.ErrorInvalidRequest.ErrorDescription
                    });

                    return PayloadHandlerResult.Handled;
                }

                var mbwayClient = new MbWayClient(_connectionSettings.TerminalAddress);

                mbwayClient.EvtAdvice += mbWayClient_EvtAdvice;

                MbWayFinancialAdviceResponse
                    response =
                        mbwayClient.FinancialAdvice(
                            purchaseRequest.PosData.OutdoorPosition,
                            purchaseRequest.TotalAmount.Value,
                            purchaseRequest.TotalAmount.OriginalAmount,
                            purchaseRequest.OriginalTransaction.Stan,
                            purchaseRequest.TotalAmount.Description,
                            Math.Max(10*1000, payload.Timeout));

                mbwayClient.EvtAdvice -= mbWayClient_EvtAdvice;

                CardServiceResponseEventArgs cardServiceResponse = new CardServiceResponseEventArgs();

                if (response.ErrorCode == EMbWayError.Ok)
                {
                    cardServiceResponse.ErrorCode = 0;
                    cardServiceResponse.ErrorMessage = "PAGAMENTO APÓS AUTORIZAÇÃO COM SUCESSO";

                    cardServiceResponse.ClientData = new ClientData
                    {
                        CardPan = "",
                        CardIssuerCode = "9600",
                        CardExpirityDate = "",
                        DriverId = "",
                        Mileage = "",
                        ClientName = "",
                        LicensePlate = "",
                        CardHolder = "",
                        CustomerCode = purchaseRequest.PosData.OutdoorPosition
                    };

                    cardServiceResponse.FepTransactionData = new FepTransactionData
                    {
                        Batch = "",
                        Stan = response.MechantOperationId,
                        TerminalId = response.PosId,
                        TextForClientReceipt = ""
                    };
                }
                else
                {
                    cardServiceResponse.ErrorCode = (int) response.ErrorCode;
                    cardServiceResponse.ErrorMessage =
                        Convert.ToBase64String(Encoding.Default.GetBytes(response.Message));
                }

                payload.PayloadResponse = Json.ToJson(cardServiceResponse);
                Tracer.TraceInfo(
                    "\n{0}\n***** ({4}) *****\n" +
                    "{0}\nREQUEST\n" +
                    "{1}\n{2}\n" +
                    "{1}\nRESPONSE\n" +
                    "{1}\n{3}\n" +
                    "{1}\n{0}",
                    Tracer.SeparatorAsterisk,
                    Tracer.Separator,
                    Json.ToJsonPretty(payload.Payload as PurchaseData),
                    Json.ToJsonPretty(new CardServiceResponseEventArgs(payload.PayloadResponse as string)),
                    payload.Type);
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }

            return PayloadHandlerResult.Handled;
        }

        /// <summary>
        /// Runs on whatever thread MbWayClient raises advice on and calls OnDeviceRequest directly,
        /// bypassing _eventLock and the logging in InvokeOnDeviceRequest. Subscriber exceptions are
        /// logged, so they do not interrupt the MB WAY call.
        /// </summary>
        private void mbWayClient_EvtAdvice(object sender, MobilePaymentOperationAdvice e)
        {
            try
            {
                if (OnDeviceRequest != null)
                    OnDeviceRequest(new DeviceProxyRequestEventArgs
                    {
                        RequestType = "DisplayMessage",
                        Data = e.Message
                    });
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }
        }

        #region PUBLIC CONTRACT

        /// <summary>
        /// Always returns true; a second call finds the object already disposed and does nothing
        /// further.
        /// </summary>
        public bool Terminate()
        {
            Dispose();
            return true;
        }

        /// <summary>
        /// Bridges the terminal client's device requests to OnDeviceRequest. DoWork attaches it
        /// only while a handler runs, so device requests raised between requests are not forwarded
        /// here.
        /// </summary>
        private void _terminalClient_OnDeviceRequest(object sender, DeviceRequestEventArgs e)
        {
            Tracer.TraceInfo("Sending advice [{0}]", e.RequestData);
            InvokeOnDeviceRequest(new DeviceProxyRequestEventArgs
            {
                RequestType = e.RequestType,
                Data = e.RequestData
            });
            Tracer.TraceInfo("Sending advice [{0}] done", e.RequestData);
        }

        /// <summary>
        /// Admits a request only when the queue is empty and _syncLock can be taken within 1000 ms.
        /// Because the worker holds that lock while processing, a request arriving mid-operation
        /// waits up to a second and then gets ErrorBusy, as does one arriving while an earlier
        /// request is still queued. The returned ID is the current DateTime tick count written as
        /// invariant decimal digits.
        /// </summary>
        private AsyncRequestStartInfo InternalRequest(object requestData, int timeoutSeconds, PayloadType type)
        {
            try
            {
                if (!_requestsQueue.WorkAvailable())
                {
                    if (Monitor.TryEnter(_syncLock, 1000))
                    {
                        try
                        {
                            var requestId = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
                            // PayloadResponse starts null, and a handler that never sets it leaves
                            // it null for DoWork.
                            _requestsQueue.Enqueue(new TerminalServicesOperationPayload
                            {
                                Type = type,
                                Payload = requestData,
                                RequestDateTime = DateTime.Now,
                                RequestId = requestId,
                                Timeout = timeoutSeconds,
                                PayloadResponse = null
                            });

                            Tracer.TraceError("Request successfully enqueued with ID [{0}].", requestId);
                            return new AsyncRequestStartInfo
                            {
                                ErrorCode = SeldeMexGlobalError.ErrorNone.ErrorCodeT,
                                RequestId = requestId
                            };
                        }
                        finally
                        {
                            Monitor.Exit(_syncLock);
                        }
                    }
                }

                Tracer.TraceError("Failure. There is a pending request being processed.");
                return new AsyncRequestStartInfo
                {
                    ErrorCode = SeldeMexGlobalError.ErrorBusy.ErrorCodeT,
                    ErrorMessage = SeldeMexGlobalError.ErrorBusy.ErrorDescription
                };
            }
            catch (Exception ex)
            {
                // Unexpected failures are returned to the caller as ErrorException with the
                // exception message, not thrown out of the method.
                Tracer.TraceException(ex);
                return new AsyncRequestStartInfo
                {
                    ErrorCode = SeldeMexGlobalError.ErrorException.ErrorCodeT,
                    ErrorMessage = ex.Message
                };
            }
        }

        #region PRIVATES Methods

        /// <summary>
        ///     Thread that processes requests to the MARS Termianl.
        /// </summary>
        private void MainThread()
        {
            // Polls every 100 ms while the queue is empty and checks _exitThreadFlag on each pass,
            // so after Dispose sets the flag the thread ends within one poll interval or once the
            // current request finishes. An exception escaping the loop is logged and ends the
            // thread, and no further requests are processed.
            try
            {
                while (!_exitThreadFlag)
                {
                    if (!_requestsQueue.WorkAvailable())
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    // Dequeue and DoWork both run under _syncLock, which is what makes
                    // InternalRequest report busy while a request is in progress; a null dequeue
                    // result is skipped.
                    lock (_syncLock)
                    {
                        TerminalServicesOperationPayload payload = _requestsQueue.Dequeue();
                        if (payload != null)
                        {
                            DoWork(payload);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TraceException(ex);
            }
        }

        /// <summary>
        /// Runs each handler registered for the payload's type in order. For each one that returns
        /// Handled, it raises OnServiceResponse with PayloadResponse cast to ServiceResponse for
        /// ServiceRequest, or otherwise OnCardServiceResponse built from PayloadResponse cast to
        /// string. A handler returning anything else raises no event for that step, and null
        /// payloads or unmapped types are logged and dropped.
        /// </summary>
        private void DoWork(TerminalServicesOperationPayload payload)
        {
            if (payload == null)
            {
                Tracer.TraceError("Invalid payload received");
                return;
            }

            Tracer.TraceWarning("Handling [{0}] with ID[{1}]", payload.Type, payload.RequestId);
            if (!_handlersList.ContainsKey(payload.Type))
            {
                Tracer.TraceError("No handler registered for [{0}]", payload.Type);
                return;
            }

            for (int count = 0; count < _handlersList[payload.Type].Count; count++)
            {
                // Subscribing before the handler runs lets device prompts raised by the terminal
                // client during the operation reach the host through
                // _terminalClient_OnDeviceRequest.
                if (_terminalClient != null)
                {
                    _terminalClient.OnDeviceRequest += _terminalClient_OnDeviceRequest;
                }

                if ((PayloadHandlerResult.Handled !=
                     _handlersList[payload.Type][count].Invoke(payload)))
                {
                    Tracer.TraceWarning("Aborted [{0}] cascade handling", payload.Type);
                    continue;
                }

                if (payload.Type == PayloadType.ServiceRequest)
                {
                    Tracer.TraceInfo("ServiceResponse ready... sending event to SYSTEM");
                    var response = payload.PayloadResponse as ServiceResponse;

                    Tracer.TraceInfo(response != null ? response.ToString() : "NULL");

                    InvokeOnServiceResponse(response);
                    Tracer.TraceInfo("ServiceResponse ready... sending event to SYSTEM completed");
                }
                else
                {
                    Tracer.TraceInfo("CardServiceResponse [{0}] ready... sending event to SYSTEM", payload.Type);
                    InvokeOnCardServiceResponse(new CardServiceResponseEventArgs(payload.PayloadResponse as string));
                    Tracer.TraceInfo("CardServiceResponse [{0}] ready... sending event to SYSTEM COMPLETE",
                        payload.Type);
                }

                // Unsubscribing after each handler keeps the next iteration's += from adding a
                // second forwarder, which would deliver every device request twice.
                if (_terminalClient != null)
                {
                    _terminalClient.OnDeviceRequest -= _terminalClient_OnDeviceRequest;
                }
            }
        }

        #endregion

        #region DISPOSE

        public void Dispose()
        {
            // Dispose(true) stops the worker thread and disposes the terminal client.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The worker is stopped and joined only when a terminal client exists, and Initialize sets
        /// it just before starting the thread; without that guard, Join would be called on a thread
        /// never started. Join waits until any request being processed has finished.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            Tracer.TraceWarning("Disposing...");
            if (disposing && (_terminalClient != null))
            {
                Tracer.TraceWarning("Asking Thread to Exit...");
                _exitThreadFlag = true;

                Tracer.TraceWarning("Joining Thread...");
                _processingThread.Join();

                Tracer.TraceWarning("Unregistering event handlers");
                _terminalClient.Dispose();
            }

            // Cleared and flagged even when not disposing or never initialized, so the body runs
            // only once.
            _terminalClient = null;
            _disposed = true;
        }

        #endregion

        #region INITIALIZATION CONTRACT

        /// <summary>
        ///     Inicializacao da class
        ///     Obrigatorio sempre, de forma a criar a class responsavel pelas comunicacoes no socket.
        /// </summary>
        /// <param name="intializationData"></param>
        /// <returns></returns>
        public bool Initialize(ConnectionConfiguration intializationData)
        {
            try
            {
                Tracer.TraceInfo(Tracer.SeparatorEqual);
                Tracer.TraceInfo("INITIALIZE START");
                Tracer.TraceInfo(Tracer.SeparatorEqual);
                Tracer.TraceInfo("Initialization data: {0}",
                    intializationData != null ? intializationData.ToString() : "NULL");

                // The settings are stored before the null check, so a null argument also clears
                // the settings the MB WAY handlers read.
                _connectionSettings = intializationData;

                if (intializationData == null)
                {
                    Tracer.TraceInfo("Initialization data is null");
                    return false;
                }

                // Only the first successful call creates the terminal client; later calls log a
                // duplicate and still return true.
                if (_initialized != true)
                {
                    // The terminal services server address is used when set, otherwise the
                    // terminal address: an empty TerminalServicesServerAddress with
                    // TerminalAddress set sends the client to TerminalAddress. LocalSystemAddress
                    // is passed as the second argument.
                    _terminalClient = new TerminalClient(
                        string.IsNullOrEmpty(intializationData.TerminalServicesServerAddress)
                            ? intializationData.TerminalAddress
                            : intializationData.TerminalServicesServerAddress,
                        intializationData.LocalSystemAddress);
                    // The worker starts here, once the terminal client exists, and not in the
                    // constructor. Requests enqueued before Initialize wait in the queue until
                    // this point. A failed TerminalClient leaves it unstarted for a later call.
                    _processingThread.Start();
                    _initialized = true;
                }
                else
                {
                    Tracer.TraceInfo("Duplicate initialize detected");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the TerminalClient constructor or from starting
                // the thread, returns false and leaves _initialized false.
                Tracer.TraceException(ex);
                return false;
            }

            Tracer.TraceInfo(Tracer.SeparatorEqual);
            Tracer.TraceInfo("INITIALIZE COMPLETED");
            Tracer.TraceInfo(Tracer.SeparatorEqual);
            return true;
        }

        #endregion

        #region LOGGING AUX METHODS
        /// <summary>
        /// Writes a banner framed by equals-sign separators, then the request or result text on its
        /// own line.
        /// </summary>
        private static void LogOperationBanner(string banner, string request)
        {
            Tracer.TraceInfo(Tracer.SeparatorEqual);
            Tracer.TraceInfo(banner);
            Tracer.TraceInfo(Tracer.SeparatorEqual);
            Tracer.TraceInfo(request);
        }

        /// <summary>
        /// Example: operation CardServiceRequest with requestType SIBSPurchase gives the banner
        /// START --&gt; (CardServiceRequest:SIBSPurchase).
        /// </summary>
        private static void LogOperationBannerStart(string operation, string requestType, string request)
        {
            LogOperationBanner($"START --> ({operation}:{requestType})", request);
        }

        private static void LogOperationBannerComplete(string operation, string requestType, string request)
        {
            LogOperationBanner($"END --> ({operation}:{requestType})", request);
        }
        #endregion

        #region PAYMENT CONTRACT

        /// <summary>
        ///     Metodo que solicita uma venda SIBS
        /// </summary>
        /// <param name="requestData">Dados da venda</param>
        /// <param name="timeoutSeconds">operations timeout in seconds</param>
        /// <returns>Payment Response</returns>
        public IAsyncRequestStartInfo CardServiceRequestSIBSPurchase(IPurchaseData requestData, int timeoutSeconds)
        {
            // Returns as soon as the request is queued or refused; the payment outcome arrives
            // later on the worker thread through OnCardServiceResponse. requestData.ToString() is
            // evaluated first, so a null request throws here before anything is queued.
            LogOperationBannerStart(StrCardServiceRequest,PayloadType.SIBSPurchase.ToString(),requestData.ToString());
            // ret holds either the new request ID or a busy or exception error, and its ToString
            // is what the end banner logs.
            AsyncRequestStartInfo ret = InternalRequest(requestData, timeoutSeconds, PayloadType.SIBSPurchase);
            LogOperationBannerComplete(StrCardServiceRequest, PayloadType.SIBSPurchase.ToString(), ret.ToString());
            return ret;
        }

        /// <summary>
        ///     Metodo que solicita uma devolucao SIBS
        /// </summary>
        /// <param name="requestData">Operacao a executar</param>
        /// <param name="timeoutSeconds">operations timeout in seconds</param>
        /// <returns>Payment Response</returns>
        public IAsyncRequestStartInfo CardServiceRequestSIBSRefund(IRefundData requestData, int timeoutSeconds)
        {
            // Same queue-and-return flow as the purchase; the refund result also arrives through
            // OnCardServiceResponse, and a null request throws before queueing.
            LogOperationBannerStart(StrCardServiceRequest, PayloadType.SIBSRefund.ToString(), requestData.ToString());
            AsyncRequestStartInfo ret = InternalRequest(requestData, timeoutSeconds, PayloadType.SIBSRefund);
            LogOperationBannerComplete(StrCardServiceRequest, PayloadType.SIBSRefund.ToString(), ret.ToString());
            return ret;
        }

        /// <summary>
        /// Queues a SIBS pay-services request with the same flow, logging and null behavior as the
        /// purchase and refund methods.
        /// </summary>
        public IAsyncRequestStartInfo CardServiceRequestSIBSPayServices(IPayServicesData requestData,
            int timeoutSeconds)
        {
            LogOperationBannerStart(StrCardServiceRequest, PayloadType.SIBSPayServices.ToString(), requestData.ToString());
            AsyncRequestStartInfo ret = InternalRequest(requestData, timeoutSeconds, PayloadType.SIBSPayServices);
            LogOperationBannerComplete(StrCardServiceRequest, PayloadType.SIBSPayServices.ToString(), ret.ToString());
            return ret;
        }

        #endregion

        #region SERVICE CONTRACT

        /// <summary>
        ///     Metodo que solicita uma operacao de servico ao terminal
        ///     Exemplos de uso: Fecho do periodo SIBS
        /// </summary>
        /// <param name="requestData">Operacao a executar</param>
        /// <param name="timeoutSeconds">operations timeout in seconds</param>
        /// <returns>Resposta generica</returns>
        public IAsyncRequestStartInfo ExecuteServiceRequest(IServiceRequest requestData, int timeoutSeconds)
        {
            // The request type is read for the banner before queueing, so a null request throws
            // here. The outcome arrives through OnServiceResponse as the response built by
            // HandleServiceRequest.
            LogOperationBannerStart("ExecuteServiceRequest", requestData.RequestType.ToString(), requestData.ToString());
            AsyncRequestStartInfo ret = InternalRequest(requestData, timeoutSeconds, PayloadType.ServiceRequest);
            LogOperationBannerComplete("ExecuteServiceRequest", requestData.RequestType.ToString(), ret.ToString());
            return ret;
        }

        #endregion

        #endregion
    }
}
