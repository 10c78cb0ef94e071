/*
 * Wraps a payment terminal connection for a point-of-sale application. Each request is forwarded
 * to a backend object created in the constructor, and the backend reports results back through the
 * internal notify methods. Requests come in two forms. The blocking form marks the request as
 * synchronous, starts the backend call, waits up to 720000 ms and then returns or throws the
 * stored result. The Async form delivers its result as an event. The m_RunningRequest field and
 * the m_RunningSyncRequest flag record which request is in flight and which form started it, and
 * each notify method checks them to decide whether to hand the result to a waiting caller or to
 * raise the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Utility;
using SOLVEFEN.TimApi.Utility.Logger;
using SOLVEFEN.TimApi.Receipts;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Eröffnet die SOLVEFEN-Terminal Kommunikation.
    /// Stellt alle Methoden zur Verfügung um Transaktionen an ein Terminal zu übermitteln.
    /// </summary>
    public partial class Terminal
    {
        /// <summary>
        /// Does the actual terminal communication. It is created in the constructor with this
        /// instance, so it can call the notify methods below when connection changes or request
        /// results arrive.
        /// </summary>
        private TerminalBackend backend = null;

        /// <summary>
        /// Kept as passed to the constructor; callers can read it through Settings but cannot
        /// replace it.
        /// </summary>
        private TerminalSettings settings = null;
        public TerminalSettings Settings
        {
            get{ return settings; }
        }

        /// <summary>
        /// Plain identification values with defaults "0" and 0. Nothing in this class validates or
        /// formats them.
        /// </summary>
        private string posId = "0";
        public string PosId
        {
            get { return posId; }
            set { posId = value; }
        }

        private int userId = 0;
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        private string integratorId = "0";
        public string IntegratorId
        {
            get { return integratorId; }
            set { integratorId = value; }
        }

        /// <summary>
        /// The setter replaces the whole list and accepts null; there is no check here.
        /// </summary>
        private List<EcrInfo> ecrData = new List<EcrInfo>();
        public List<EcrInfo> EcrData
        {
            get { return ecrData; }
            set { ecrData = value; }
        }

        private PrintOptionList printOptions = new PrintOptionList();
        public PrintOptionList PrintOptions
        {
            get { return printOptions; }
            set { printOptions = value; }
        }

        private List<MerchantOption> merchantOptions = new List<MerchantOption>();
        public List<MerchantOption> MerchantOptions
        {
            get { return merchantOptions; }
            set { merchantOptions = value; }
        }

        private int manufacturerFlags = 0;
        public int ManufacturerFlags
        {
            get { return manufacturerFlags; }
            set { manufacturerFlags = value; }
        }

        /// <summary>
        /// When true, completion and status events are marshalled through AsyncOperation objects to
        /// the synchronization context that was current when the operation was created. When false,
        /// handlers run directly on the thread that calls the notify method. Async requests only
        /// create m_AsyncOp while this is true. If it is switched on after such a request started,
        /// the notify methods see m_AsyncOp as null (or an older operation) and fall back to the
        /// direct call only in the null case.
        /// </summary>
        public bool UseAsyncOperationInSyncContext = true;

        /// <summary>
        /// Created unsignaled, so a wait on it blocks until Set is called. Each Set releases one
        /// waiter and the event resets itself.
        /// </summary>
        private AutoResetEvent m_signal = new AutoResetEvent(false);

        /// <summary>
        /// Starts as the normal receipt formatter; nothing in this class swaps it.
        /// </summary>
        private ReceiptFormatter receiptFormatter = new NormalReceiptFormatter();

        /// <summary>
        /// Created anew for each Async request and consumed by PostOperationCompleted, which ends
        /// the operation. That is why every request needs its own instance.
        /// </summary>
        protected AsyncOperation m_AsyncOp;
        /// <summary>
        /// Created once in the constructor and used with Post, which can be called repeatedly.
        /// Connection, disconnection and status events can therefore fire any number of times over
        /// the object's life.
        /// </summary>
        protected AsyncOperation m_AsyncOpStatus;

        private TransactionData transactionData;
        public TransactionData TransactionData
        {
            // Lazily created, so this getter never returns null. Assigning null simply makes the
            // next read create a fresh empty TransactionData.
            get
            {
                if (transactionData == null)
                {
                    transactionData = new TransactionData();
                }
                return transactionData;
            }

            set
            {
                transactionData = value;
            }
        }

        /// <summary>
        /// These read-only properties forward to the backend on every read. They reflect its
        /// current state and keep no copy here.
        /// </summary>
        public TerminalStatus TerminalStatus
        {
            get { return backend.TerminalStatus; }
        }

        public List<Brand> Brands
        {
            get { return backend.Brands; }
        }

        public Features Features
        {
            get { return backend.Features; }
        }

        public int ActSeqCounter
        {
            get { return backend.ActSeqCounter; }
        }

        public ConfigData ConfigData
        {
            get { return backend.ConfigData; }
        }

        public string TerminalId
        {
            get
            {
                // Any exception while reading the feature set, for example a
                // NullReferenceException when Features is null, is swallowed and yields null.
                try
                {
                    return backend.Features.TerminalId;
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Request currently in flight. NoRequest means none; the sync flag below says whether a
        /// blocking call is waiting for it.
        /// </summary>
        private RequestTypes m_RunningRequest = RequestTypes.NoRequest;
        protected RequestTypes RunningRequest
        {
            get
            {
                return m_RunningRequest;
            }
            // Used by the Async methods. Starting a request while another is recorded only logs
            // SEVERE; the new value still overwrites the old one. Every assignment also clears the
            // sync flag, so a notify method checking RunningSyncRequest then sees NoRequest and
            // takes the event path.
            set
            {
                if (value != RequestTypes.NoRequest)
                {
                    if (m_RunningRequest != RequestTypes.NoRequest)
                    {
                        logger.log(Level.SEVERE, "already a request running", m_RunningRequest.ToString());
                    }
                }
                m_RunningRequest = value;
                m_RunningSyncRequest = false;
            }
        }

        /// <summary>
        /// True only while a blocking request is waiting; set and cleared solely through
        /// RunningSyncRequest, and cleared by the RunningRequest setter.
        /// </summary>
        private bool m_RunningSyncRequest = false;

        protected RequestTypes RunningSyncRequest
        {
            // Reports the recorded request only for blocking calls. After RunningSyncRequest =
            // Activate, both this and RunningRequest return Activate. After RunningRequest =
            // Balance, this returns NoRequest while RunningRequest returns Balance.
            get
            {
                if (m_RunningSyncRequest)
                {
                    return m_RunningRequest;
                }
                else
                {
                    return RequestTypes.NoRequest;
                }
            }
            // Assigning a real request type sets the sync flag, logging SEVERE if something is
            // already recorded. Assigning NoRequest clears both the flag and the recorded request.
            set
            {
                if (value != RequestTypes.NoRequest)
                {
                    if (m_RunningRequest != RequestTypes.NoRequest)
                    {
                        logger.log(Level.SEVERE, "already a request running", m_RunningRequest.ToString());
                    }
                    m_RunningSyncRequest = true;
                }
                else
                {
                    m_RunningSyncRequest = false;
                }
                m_RunningRequest = value;
            }
        }

        /// <summary>
        /// Der Constructor nimmt das Object mit den Einstellungen
        /// entgegen und erzeugt ein Object, womit man mit den
        /// anderen Methoden mit Terminal kommunizieren kann.
        /// </summary>
        /// <param name="settings">Einstellungen</param>
        public Terminal(TerminalSettings settings)
        {
            // Created first so it captures the synchronization context of the constructing thread.
            // A Terminal built on a UI thread later raises its connection and status events on
            // that thread.
            m_AsyncOpStatus = AsyncOperationManager.CreateOperation(null);
            // Runs before the first log call so directory and levels are applied. The settings
            // argument must not be null, since InitLogging dereferences it before anything else.
            InitLogging(settings);
            if (logger.isLoggable(Level.FINE))
                logger.entering(CLASS_NAME, "<constructor>", settings);
            else
                logger.entering(CLASS_NAME, "<constructor>");

            this.settings = settings;

            // The backend receives this instance so it can report back through the internal notify
            // methods.
            backend = new TerminalBackendGaltedex(this);

            logger.exiting(CLASS_NAME, "<constructor>");
        }

        /// <summary>
        /// Alle Verbindungen und Ressourcen werden freigegeben.
        /// Das Object Terminal ist danach nicht mehr verwendbar.
        /// </summary>
        public void Dispose()
        {
            logger.entering(CLASS_NAME, "dispose");
            // Releases the backend's connections; the summary above states the object is unusable
            // afterwards.
            backend.Dispose();
            logger.exiting(CLASS_NAME, "dispose");
        }

        /// <summary>
        /// Disposes the static Logger and MessageHandler, which are shared by every Terminal in the
        /// process rather than owned by one instance.
        /// </summary>
        public static void TimApiDispose()
        {
            logger.entering(CLASS_NAME, "TimApiDispose");
            Logger.Dispose();
            MessageHandler.Dispose();
        }

        private void InitLogging(TerminalSettings settings)
        {
            // Only non-null settings override the logger. A null entry leaves the static Logger as
            // it is, which can be a value applied by an earlier Terminal.
            if (settings.LogDir != null)
            {
                Logger.LogDir = settings.LogDir;
            }
            if (settings.LogTerminal != null)
            {
                Logger.SetLevel("TimApi.Terminal", settings.LogTerminal);
            }
            if (settings.LogBackend != null)
            {
                Logger.SetLevel("TimApi.Backend", settings.LogBackend);
            }
            if (settings.LogStateMachine != null)
            {
                Logger.SetLevel("TimApi.StateMachine", settings.LogStateMachine);
            }
            if (settings.LogComm != null)
            {
                Logger.SetLevel("TimApi.Comm", settings.LogComm);
            }
            // Called last so the directory and per-area levels set above are in place when logging
            // is initialised.
            Logger.Init();
        }

        #region ConnectCompleted

        /// <summary>
        /// Called by the backend. A null exception means the connection attempt succeeded, a
        /// non-null one carries its failure. With no subscriber to ConnectCompleted the
        /// notification is dropped.
        /// </summary>
        internal void notifyConnectCompleted(TimException exception)
        {
            if (exception == null)
                logger.entering(CLASS_NAME, "notifyConnectCompleted");
            else
                logger.entering(CLASS_NAME, "notifyConnectCompleted", exception);
            if (ConnectCompleted != null)
            {
                try
                {
                    if (UseAsyncOperationInSyncContext)
                    {
                        // Post queues the handler on the context captured in the constructor and
                        // returns immediately. The catch around it covers failures of the post or
                        // of the direct call; handler exceptions are caught inside
                        // ConnectCompletedThread.
                        m_AsyncOpStatus.Post(new SendOrPostCallback(ConnectCompletedThread), exception);
                    }
                    else
                    {
                        ConnectCompletedThread(exception);
                    }
                }
                catch (Exception ex)
                {
                    logger.log(Level.SEVERE, "notifyConnectCompleted Failed in UserApplication", ex);
                }
                logger.exiting(CLASS_NAME, "notifyConnectCompleted");
            }
        }

        private void ConnectCompletedThread(Object operationState)
        {
            // The state object is cast with as, so a null state reaches the handler as a null
            // exception, the success case.
            TimException timException = operationState as TimException;
            logger.entering(CLASS_NAME, "ConnectCompleted");
            try
            {
                ConnectCompleted(this, timException);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "ConnectCompleted Failed in UserApplication", ex);
            }
            logger.exiting(CLASS_NAME, "ConnectCompleted");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn beim Verbindungaufbau entweder ein Fehler auftritt, oder ein Terminal gefunden wurde.
        /// </summary>

        public event ConnectCompletedHandler ConnectCompleted;

        #endregion

        #region Disconnected
        /// <summary>
        /// Same delivery scheme as notifyConnectCompleted, reporting a lost connection, with the
        /// optional exception as its cause.
        /// </summary>
        internal void notifyDisconnected(TimException exception)
        {
            if (exception == null)
                logger.entering(CLASS_NAME, "notifyDisconnected");
            else
                logger.entering(CLASS_NAME, "notifyDisconnected", exception);
            if (Disconnected != null)
            {
                try
                {
                    if (UseAsyncOperationInSyncContext)
                    {
                        m_AsyncOpStatus.Post(new SendOrPostCallback(DisconnectedThread), exception);
                    }
                    else
                    {
                        DisconnectedThread(exception);
                    }
                }
                catch (Exception ex)
                {
                    logger.log(Level.SEVERE, "notifyDisconnected Failed in UserApplication", ex);
                }
                logger.exiting(CLASS_NAME, "notifyDisconnected");
            }
        }

        private void DisconnectedThread(Object operationState)
        {
            // Non-TimException or null state arrives at the handler as null.
            TimException timException = operationState as TimException;
            logger.entering(CLASS_NAME, "Disconnected");
            try
            {
                Disconnected(this, timException);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Disconnected Failed in UserApplication", ex);
            }
            logger.exiting(CLASS_NAME, "Disconnected");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn die Netzwerk Verbindung unterbrochen wird.
        /// </summary>

        public event DisconnectedHandler Disconnected;

        #endregion

        #region TerminalStatusChanged
        /// <summary>
        /// The status object itself is the post state. It is only written into the log at FINEST
        /// level, avoiding the cost of formatting it otherwise.
        /// </summary>
        internal void notifyTerminalStatusChanged(TerminalStatus status)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyTerminalStatusChanged", status);
            else
                logger.entering(CLASS_NAME, "notifyTerminalStatusChanged");
            if (TerminalStatusChanged != null)
            {
                try
                {
                    if (UseAsyncOperationInSyncContext)
                    {
                        m_AsyncOpStatus.Post(new SendOrPostCallback(OnTerminalStatusThread), status);
                    }
                    else
                    {
                        OnTerminalStatusThread(status);
                    }
                }
                catch (Exception ex)
                {
                    logger.log(Level.SEVERE, "notifyTerminalStatusChanged Failed in UserApplication", ex);
                }
                logger.exiting(CLASS_NAME, "notifyTerminalStatusChanged");
            }
        }

        private void OnTerminalStatusThread(Object operationState)
        {
            // A state that is not a TerminalStatus reaches the handler as null.
            TerminalStatus terminalStatus = operationState as TerminalStatus;
            logger.entering(CLASS_NAME, "TerminalStatusChanged");
            try
            {
                TerminalStatusChanged(this, terminalStatus);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "TerminalStatusChanged Failed in UserApplication", ex);
            }
            logger.exiting(CLASS_NAME, "TerminalStatusChanged");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn eine neue Verbindung aufgebaut wurde, oder wenn sich eine bestehende Verbindung verändert hat.
        /// </summary>

        public event TerminalStatusChangedHandler TerminalStatusChanged;

        #endregion

        #region Activate

        /// <summary>
        /// Wird aufgerufen vom Kassenherstelle um den Status vom Terminal herauszufinden (Synchroner aufruf).
        /// </summary>
        /// <returns>Result</returns>
        public ActivateResponse Activate()
        {
            // Marked as a blocking request before the backend is started. notifyActivateCompleted,
            // whenever it runs, then routes the result to this call instead of raising
            // ActivateCompleted.
            RunningSyncRequest = RequestTypes.Activate;

            logger.entering(CLASS_NAME, "Activate");
            try
            {
                // Starts the request and returns; the outcome arrives later through
                // notifyActivateCompleted.
                backend.ActivateAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Activate Failed", e);
                logger.exiting(CLASS_NAME, "Activate");
                // Failures while starting the request are logged and passed on to the caller.
                throw e;
            }

            // 720000 ms is 12 minutes. If no completion arrives within that time, the caller gets
            // a TimException with ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "Activate Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Activate");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // Error stored by notifyActivateCompleted. It is cleared before being thrown so a
            // later blocking call does not see it again.
            if (lastTimException != null)
            {
                TimException rce = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "Activate Failed", rce);
                logger.exiting(CLASS_NAME, "Activate");
                throw rce;
            }
            // Takes the stored response and clears the slot so no later call can return the same
            // object.
            ActivateResponse data = lastActivateResponse;
            lastActivateResponse = null;

            if (logger.isLoggable(Level.FINEST))
                logger.exiting(CLASS_NAME, "Activate", data);
            else
                logger.exiting(CLASS_NAME, "Activate");

            // Assigning NoRequest clears both the recorded request and the sync flag, freeing the
            // terminal for the next call.
            RunningSyncRequest = RequestTypes.NoRequest;

            return data;
        }

        /// <summary>
        /// Wird aufgerufen vom Kassenherstelle um den Status vom Terminal herauszufinden (Asynchroner aufruf).
        /// </summary>
        public void ActivateAsync()
        {
            // Records an Async request; the setter clears the sync flag so the completion takes
            // the event path.
            RunningRequest = RequestTypes.Activate;

            logger.entering(CLASS_NAME, "ActivateAsync");
            if (UseAsyncOperationInSyncContext)
            {
                // Captures the caller's synchronization context for this one request. The
                // completion event is then raised there, for example on the UI thread that called
                // ActivateAsync.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.ActivateAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "ActivateAsync Failed", e);
                logger.exiting(CLASS_NAME, "ActivateAsync");
                throw e;
            }
            logger.exiting(CLASS_NAME, "ActivateAsync");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn der asynchrone Methoden aufgerufen wurden.
        /// </summary>

        public event ActivateCompletedEventHandler ActivateCompleted;

        /// <summary>
        /// Filled only for blocking Activate calls and emptied by Activate as soon as it reads it.
        /// </summary>
        private ActivateResponse lastActivateResponse = null;
        /// <summary>
        /// Shared by every blocking request type. Each notify method clears it on success and sets
        /// it on failure before releasing the waiter.
        /// </summary>
        private TimException lastTimException;

        /// <summary>
        /// Called by the backend with either an exception or response data. The exception is logged
        /// SEVERE even when FINEST logging is off.
        /// </summary>
        internal void notifyActivateCompleted(TimException exception, ActivateResponse data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyActivateCompleted", exception, data);
            else
                if (exception == null)
                    logger.entering(CLASS_NAME, "notifyActivateCompleted");
                else
                {
                    logger.entering(CLASS_NAME, "notifyActivateCompleted");
                    logger.log(Level.SEVERE, "notifyActivateCompleted with exception", exception);
                }
            // The blocking check comes first. During a blocking call RunningRequest reports the
            // same value, so testing it first would raise the event instead of releasing the
            // waiting caller.
            if (RunningSyncRequest == RequestTypes.Activate)
            {
                if (exception == null)
                {
                    lastTimException = null;
                    lastActivateResponse = data;
                }
                else
                {
                    lastTimException = exception;
                }
                // Signals the waiting Activate call that the result slots are filled.
                CommandCompleted();
            }
            else
            {
                // The event is raised only when the recorded Async request is Activate and a
                // handler is subscribed. A completion for any other recorded request is ignored
                // here.
                if ((RunningRequest == RequestTypes.Activate) &&
                    (ActivateCompleted != null))
                {
                    // Notify The Client
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                        m_AsyncOp.PostOperationCompleted(new SendOrPostCallback(ActivateCompletedThread), new ActivateCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Activate), data));
                    else
                        ActivateCompletedThread(new ActivateCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Activate), data));
                }
            }
            logger.exiting(CLASS_NAME, "notifyActivateCompleted");
        }

        /// <summary>
        /// Called either through m_AsyncOp on the captured context or directly on the backend's
        /// thread.
        /// </summary>
        private void ActivateCompletedThread(Object eventArgs)
        {
            ActivateCompletedEventArgs e = eventArgs as ActivateCompletedEventArgs;
            logger.entering(CLASS_NAME, "ActivateCompleted");
            try
            {
                // Handler exceptions are logged and kept from reaching the backend thread that
                // delivered the result.
                ActivateCompleted(this, e);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "ActivateCompleted Failed in UserApplication", ex);
            }
            // Written to the field directly, bypassing the setter's overlap check. The request
            // counts as finished once the handler has returned.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "ActivateCompleted");
        }

        #endregion

        #region ApplicationInformation

        /// <summary>
        /// Diese Methode soll verwendet werden, um die generischen Informationen wie Terminalhersteller (Market) und Terminalanwenungssoftware, welche den Wert von Feldern in verschiedenen Nachrichten liefert, zu erhalten (Synchroner aufruf).
        /// </summary>
        public void ApplicationInformation()
        {
            // Same blocking flow as Activate, but this request carries no response object. Only
            // success or a TimException comes back.
            RunningSyncRequest = RequestTypes.ApplicationInformation;

            logger.entering(CLASS_NAME, "ApplicationInformation");
            try
            {
                backend.ApplicationInformationAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "ApplicationInformation Failed", e);
                logger.exiting(CLASS_NAME, "ApplicationInformation");
                throw e;
            }

            // Same 12-minute limit as Activate.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "ApplicationInformation Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "ApplicationInformation");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                TimException rce = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "ApplicationInformation Failed", rce);
                logger.exiting(CLASS_NAME, "ApplicationInformation");
                throw rce;
            }
            logger.exiting(CLASS_NAME, "ApplicationInformation");

            // Reached only after success; the method returns nothing to the caller.
            RunningSyncRequest = RequestTypes.NoRequest;
        }

        /// <summary>
        /// Diese Methode soll verwendet werden, um die generischen Informationen wie Terminalhersteller (Market) und Terminalanwenungssoftware, welche den Wert von Feldern in verschiedenen Nachrichten liefert, zu erhalten (Asynchroner aufruf).
        /// </summary>
        public void ApplicationInformationAsync()
        {
            // Async variant; completion is raised as ApplicationInformationCompleted.
            RunningRequest = RequestTypes.ApplicationInformation;

            logger.entering(CLASS_NAME, "ApplicationInformationAsync");
            if (UseAsyncOperationInSyncContext)
            {
                // New operation per call, consumed when the completion is posted.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.ApplicationInformationAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "ApplicationInformationAsync Failed", e);
                logger.exiting(CLASS_NAME, "ApplicationInformationAsync");
                throw e;
            }
            logger.exiting(CLASS_NAME, "ApplicationInformationAsync");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn der asynchrone Methoden aufgerufen wurden.
        /// </summary>

        public event ApplicationInformationCompletedEventHandler ApplicationInformationCompleted;


        /// <summary>
        /// Receives only an exception, null on success, since this request delivers no payload
        /// here.
        /// </summary>
        internal void notifyApplicationInformationCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyApplicationInformationCompleted", exception);
            else
                if (exception == null)
                    logger.entering(CLASS_NAME, "notifyApplicationInformationCompleted");
                else
                {
                    logger.entering(CLASS_NAME, "notifyApplicationInformationCompleted");
                    logger.log(Level.SEVERE, "notifyApplicationInformationCompleted with exception", exception);
                }
            // Blocking branch: record the outcome for ApplicationInformation and release the
            // waiting call.
            if (RunningSyncRequest == RequestTypes.ApplicationInformation)
            {
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }
                CommandCompleted();
            }
            else
            {
                // Event branch: only when the recorded Async request matches and a handler is
                // subscribed.
                if ((RunningRequest == RequestTypes.ApplicationInformation) &&
                    (ApplicationInformationCompleted != null))
                {
                    // Notify The Client
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                        m_AsyncOp.PostOperationCompleted(new SendOrPostCallback(ApplicationInformationCompletedThread), new ApplicationInformationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.ApplicationInformation)));
                    else
                        ApplicationInformationCompletedThread(new ApplicationInformationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.ApplicationInformation)));
                }
            }
            logger.exiting(CLASS_NAME, "notifyApplicationInformationCompleted");
        }

        private void ApplicationInformationCompletedThread(Object eventArgs)
        {
            // Null or foreign state reaches the handler as null event args.
            ApplicationInformationCompletedEventArgs e = eventArgs as ApplicationInformationCompletedEventArgs;
            logger.entering(CLASS_NAME, "ApplicationInformation");
            try
            {
                ApplicationInformationCompleted(this, e);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "ApplicationInformationCompleted Failed in UserApplication", ex);
            }
            // Marks the terminal free after the handler has returned.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "ApplicationInformationCompleted");
        }

        #endregion

        #region Balance

        /// <summary>
        /// Wird aufgerufen vom Kassenherstelle um Informationen über eine erfolgreich abgeschlossene Transaktion zu erhalten (Synchroner aufruf).
        /// </summary>
        /// <returns>Result</returns>
        public BalanceResponse Balance()
        {
            // Same blocking flow as Activate, returning the BalanceResponse stored by
            // notifyBalanceCompleted.
            RunningSyncRequest = RequestTypes.Balance;

            logger.entering(CLASS_NAME, "Balance");
            try
            {
                backend.BalanceAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Balance Failed", e);
                logger.exiting(CLASS_NAME, "Balance");
                throw e;
            }

            // 720000 ms, 12 minutes, before ApiTimeoutServer is thrown.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "Balance Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Balance");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // Stored failure is cleared before it is thrown so it cannot leak into the next
            // blocking call.
            if (lastTimException != null)
            {
                TimException rce = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "Balance Failed", rce);
                logger.exiting(CLASS_NAME, "Balance");
                throw rce;
            }
            // Takes the response and empties the slot.
            BalanceResponse data = lastBalanceResponse;
            lastBalanceResponse = null;

            if (logger.isLoggable(Level.FINEST))
                logger.exiting(CLASS_NAME, "Balance", data);
            else
                logger.exiting(CLASS_NAME, "Balance");

            // Clears the recorded request and the sync flag before returning.
            RunningSyncRequest = RequestTypes.NoRequest;

            return data;
        }

        /// <summary>
        /// Wird aufgerufen vom Kassenherstelle um Informationen über eine erfolgreich abgeschlossene Transaktion zu erhalten (Asynchroner aufruf).
        /// </summary>
        public void BalanceAsync()
        {
            // Async variant; the result is delivered through BalanceCompleted.
            RunningRequest = RequestTypes.Balance;

            logger.entering(CLASS_NAME, "BalanceAsync");
            if (UseAsyncOperationInSyncContext)
            {
                // Captures the caller's context for this request only.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.BalanceAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "BalanceAsync Failed", e);
                logger.exiting(CLASS_NAME, "BalanceAsync");
                throw e;
            }
            logger.exiting(CLASS_NAME, "BalanceAsync");
        }

        /// <summary>
        /// Dieses Event wird aufgerufen, wenn der asynchrone Methoden aufgerufen wurden.
        /// </summary>

        public event BalanceCompletedEventHandler BalanceCompleted;

        /// <summary>
        /// Filled by notifyBalanceCompleted for blocking calls and emptied by Balance.
        /// </summary>
        private BalanceResponse lastBalanceResponse = null;

        /// <summary>
        /// Called by the backend with an exception or the balance data. An exception is always
        /// logged SEVERE, with full arguments only at FINEST.
        /// </summary>
        internal void notifyBalanceCompleted(TimException exception, BalanceResponse data)
        {
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyBalanceCompleted", exception, data);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyBalanceCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyBalanceCompleted");
                    logger.log(Level.SEVERE, "notifyBalanceCompleted with exception", exception);
                }
            }
            // Blocking branch is checked first for the same reason as in notifyActivateCompleted.
            if (RunningSyncRequest == RequestTypes.Balance)
            {
                if (exception == null)
                {
                    lastTimException = null;
                    lastBalanceResponse = data;
                }
                else
                {
                    lastTimException = exception;
                }
                CommandCompleted();
            }
            else
            {
                // Event raised only for a matching Async request with a subscribed handler.
                if ((RunningRequest == RequestTypes.Balance) &&
                    (BalanceCompleted != null))
                {
                    // Notify The Client
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // PostOperationCompleted ends m_AsyncOp, so the next Async call must
                        // create a new operation.
                        m_AsyncOp.PostOperationCompleted(new SendOrPostCallback(BalanceCompletedThread), new BalanceCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Balance), data));
                    }
                    else
                    {
                        BalanceCompletedThread(new BalanceCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Balance), data));
                    }
                }
            }
            logger.exiting(CLASS_NAME, "notifyBalanceCompleted");
        }

        #endregion

        /// <summary>
        /// Result slots of the same kind as lastActivateResponse and lastBalanceResponse, one per
        /// response type. In the pattern shown above, a blocking call reads its slot after the wait
        /// and sets it back to null, so a later call cannot return a stale value.
        /// </summary>
        private CounterList lastCounterRequestList;
        private DeactivateResponse lastDeactivateResponse;
        private PrintData lastPrintData;
        private HardwareInformationResponse lastHardwareInformation;
        private CardData lastInitTransactionInformation;
        private ReconciliationResponse lastReconciliationResponse;
        private ReceiptRequestResponse lastReceiptRequestResponse;
        private UpdateStatus lastUpdateStatus;
        private ShowSignatureCaptureResponse lastShowSignatureCaptureResponse;
        private ShowDialogResponse lastShowDialogResponse;
        private BalanceInquiryResponse lastBalanceInquiryResponse;
        private CardData lastQueryLoyaltyResponse;
        private TransactionResponse lastTransactionResponse;
        private SystemInformationResponse lastSystemInformationResponse;
    }
}
