/*
 * Holds the shared state and bookkeeping of a backend that talks to a terminal on behalf of a
 * Terminal object. Derived classes supply the abstract request methods, and the notify methods
 * carry results back. Each completion notifier first clears the running-request marker if it
 * matches its own request type, then forwards the result to the owning Terminal. Connection state
 * is tracked so that a disconnect is forwarded only after a successful connect, and only once per
 * connect. The has* methods answer capability questions from the Terminal's settings and features,
 * treating features that are not yet known as supported.
 */
using System.Collections.Generic;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol;
using SOLVEFEN.TimApi.Utility.Logger;

namespace SOLVEFEN.TimApi
{
    /// <summary>
    /// Derived classes implement the request methods and may override Dispose and commDisconnect;
    /// everything else here is shared bookkeeping used through the properties and notify methods.
    /// </summary>
    internal abstract class TerminalBackend
    {
        public static string LOGGER_NAME = "TimApi.Backend";
        public static string CLASS_NAME = typeof(TerminalBackend).Name;
        /// <summary>
        /// Static initializers run in textual order, so LOGGER_NAME must stay above this field; if
        /// it moved below, getLogger would receive null.
        /// </summary>
        private static Logger logger = Logger.getLogger(LOGGER_NAME);

        /// <summary>
        /// The Terminal this backend reports to. It is set by the constructor and exposed read-only
        /// through the Terminal property.
        /// </summary>
        protected Terminal terminal = null;

        private TerminalStatus terminalStatus;
        private List<Brand> brands = null;
        private Features features = null;
        /// <summary>
        /// Stored and returned as is; nothing in this class increments or checks it.
        /// </summary>
        private int actSeqCounter;
        private ConfigData configData = null;
        /// <summary>
        /// The request type currently in progress. hasRunningRequest compares it with
        /// RequestTypes.NoRequest, and the completion notifiers reset it through
        /// ClearRunningRequestIf.
        /// </summary>
        private RequestTypes runningRequest;
        /// <summary>
        /// Starts false and becomes true only through a successful notifyConnectCompleted. A failed
        /// connect or a forwarded disconnect sets it back to false.
        /// </summary>
        private bool isConnected;

        /// <summary>
        /// Request entry points every concrete backend must implement. The notify methods further
        /// down let an implementation report each outcome, for example notifyActivateCompleted for
        /// ActivateAsync and notifyTransactionCompleted for TransactionAsync.
        /// </summary>
        internal abstract void ActivateAsync();
        internal abstract void ApplicationInformationAsync();
        internal abstract void BalanceAsync();
        internal abstract void Cancel();
        public abstract void Cancel(bool silent, bool retainCard);

        internal abstract void ChangeSettingsAsync(List<Setting> settings);
        internal abstract void CommitAsync();
        internal abstract void Connect();
        internal abstract void CounterRequestAsync(CounterType type);
        internal abstract void DeactivateAsync();
        internal abstract void Disconnect();
        internal abstract void DccRatesAsync();
        internal abstract void HardwareInformationAsync();
        internal abstract void InitTransactionAsync(bool displayAmount, Amount amount);
        internal abstract void LoginAsync();
        internal abstract void LogoutAsync();
        internal abstract void RebootAsync();
        internal abstract void ReconciliationAsync();
        internal abstract void ReceiptRequestAsync(ReceiptRequestType ReceiptType);
        internal abstract void ReconfigAsync();
        internal abstract void RollbackAsync();
        internal abstract void SoftwareUpdateAsync();
        internal abstract void SystemInformationAsync();
        internal abstract void TransactionAsync(TransactionType type, Amount amount);
        internal abstract void TransactionAsync(TransactionType type, TransactionRequest request);
        public abstract void TransactionTipAsync(TransactionType type, Amount amount, Amount tipAmount);
        public abstract void TransactionCashbackAsync(TransactionType type, Amount amount, Amount amountOther);
        public abstract void CloseReaderAsync();
        public abstract void OpenReaderAsync();
        public abstract void EjectCardAsync();
        public abstract void OpenMaintenanceWindowAsync();
        public abstract void CloseMaintenanceWindowAsync();
        public abstract void HoldCommit();
        public abstract void ActivateServiceMenuAsync();
        public abstract void OpenDialogModeAsync();
        public abstract void CloseDialogModeAsync();
        public abstract void ShowSignatureCaptureAsync(ShowSignatureCaptureRequest request);
        public abstract void ShowDialogAsync(ShowDialogRequest request);
        public abstract void BalanceInquiryAsync();
        public abstract void QueryLoyaltyAsync(bool retainCard, string loyaltyInfoType);

        public Terminal Terminal { get { return this.terminal; } }

        /// <summary>
        /// Holds the last status stored by notifyTerminalStatusChanged(status). Setting it only
        /// stores and logs; the Terminal is told only when the parameterless
        /// notifyTerminalStatusChanged runs.
        /// </summary>
        internal TerminalStatus TerminalStatus
        {
            get { return this.terminalStatus; }
            set
            {
                if (logger.isLoggable(Level.FINEST))
                    logger.entering(CLASS_NAME, "setTerminalStatus");
                else
                    logger.entering(CLASS_NAME, "setTerminalStatus");
                this.terminalStatus = value;
                logger.exiting(CLASS_NAME, "setTerminalStatus");
            }
        }
        /// <summary>
        /// These four properties are plain stored values with no checks. The reference-typed ones
        /// start as null, and null may be set again.
        /// </summary>
        internal List<Brand> Brands { get => brands; set => brands = value; }
        internal Features Features { get => features; set => features = value; }
        internal int ActSeqCounter { get => actSeqCounter; set => actSeqCounter = value; }
        internal ConfigData ConfigData { get => configData; set => configData = value; }
        /// <summary>
        /// Setting this replaces whatever request type was held. hasRunningRequest and
        /// ClearRunningRequestIf read this same field.
        /// </summary>
        public RequestTypes RunningRequest { get => runningRequest; set => runningRequest = value; }
        /// <summary>
        /// Returns true if a request other than RequestTypes.NoRequest is running.
        /// </summary>
        /// <returns>True if a request other than RequestTypes.NoRequest is running.</returns>
        public bool hasRunningRequest()
        {
            return runningRequest != RequestTypes.NoRequest;
        }
        /// <summary>
        /// This method is used to clear hasRunningReqest state after notifying the application
        /// of the request completion.
        /// </summary>
        /// <param name="runningRequest">Clear hasRunningRequest if 'this.runningRequest' is equal
        /// to the given 'runningRequest'.</param>
        public void ClearRunningRequestIf(RequestTypes runningRequest)
        {
            // Clears only on a match, so a completion for one request type leaves a different
            // request marked as running. For example, with RunningRequest = Transaction,
            // ClearRunningRequestIf(Commit) changes nothing, while
            // ClearRunningRequestIf(Transaction) sets NoRequest.
            if (this.runningRequest == runningRequest) this.runningRequest = RequestTypes.NoRequest;
        }
        public TerminalBackend(Terminal terminal)
        {
            logger.entering(CLASS_NAME, "<constructor>");
            // A null terminal is rejected with ArgumentException before any state is set, because
            // every notify method forwards through this reference.
            if (terminal == null) throw new System.ArgumentException();
            this.terminal = terminal;
            logger.exiting(CLASS_NAME, "<constructor>");
        }

        /// <summary>
        /// Disposal here consists only of commDisconnect, bracketed by entering and exiting trace
        /// calls.
        /// </summary>
        public virtual void Dispose()
        {
            logger.entering(CLASS_NAME, "dispose");
            commDisconnect();
            logger.exiting(CLASS_NAME, "dispose");
        }

        /// <summary>
        /// Empty in this class, so Dispose on a backend that does not override this method only
        /// logs.
        /// </summary>
        public virtual void commDisconnect()
        {
        }
        //
        // Notify Methods
        //
        internal void notifyConnectCompleted(TimException exception)
        {
            // A null exception means the connect succeeded. Any exception leaves the backend
            // marked as disconnected, which later keeps notifyDisconnected from forwarding.
            if (exception == null)
            {
                isConnected = true;
            } else
            {
                isConnected = false;
            }
            // The flag is set before forwarding, so a notifyDisconnected triggered from inside the
            // Terminal's callback already sees the new value.
            terminal.notifyConnectCompleted(exception);
        }
        internal void notifyDisconnected(TimException exception)
        {
            // Forwards only while connected. A disconnect after a failed connect is not forwarded,
            // and two disconnects in a row reach the Terminal only once.
            if (isConnected)
            {
                terminal.notifyDisconnected(exception);
                isConnected = false;
            }
        }
        internal void notifyActivateCompleted(TimException exception, ActivateResponse data)
        {
            // Each completion notifier has this shape: clear the marker if it matches this request
            // type, then forward to the Terminal. Clearing first means a request type stored in
            // RunningRequest while the Terminal handles the callback is not cleared afterwards,
            // because nothing runs after the forward.
            ClearRunningRequestIf(RequestTypes.Activate);
            terminal.notifyActivateCompleted(exception, data);
        }
        internal void notifyApplicationInformationCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.ApplicationInformation);
            terminal.notifyApplicationInformationCompleted(exception);
        }
        internal void notifyBalanceCompleted(TimException exception, BalanceResponse data)
        {
            ClearRunningRequestIf(RequestTypes.Balance);
            terminal.notifyBalanceCompleted(exception, data);
        }
        internal void notifyChangeSettingsCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.ChangeSettings);
            terminal.notifyChangeSettingsCompleted(exception);
        }
        internal void notifyCommitCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.Commit);
            terminal.notifyCommitCompleted(exception);
        }
        internal void notifyCounterRequestCompleted(TimException exception, CounterList data)
        {
            ClearRunningRequestIf(RequestTypes.CounterRequest);
            terminal.notifyCounterRequestCompleted(exception, data);
        }
        internal void notifyDeactivateCompleted(TimException exception, DeactivateResponse data)
        {
            ClearRunningRequestIf(RequestTypes.Deactivate);
            terminal.notifyDeactivateCompleted(exception, data);
        }
        internal void notifyDccRatesCompleted(TimException exception, PrintData data)
        {
            ClearRunningRequestIf(RequestTypes.DccRates);
            terminal.notifyDccRatesCompleted(exception, data);
        }
        /// <summary>
        /// From here on the notifiers are public rather than internal; the clear-then-forward steps
        /// are the same.
        /// </summary>
        public void notifyHardwareInformationCompleted(TimException exception, HardwareInformationResponse data)
        {
            ClearRunningRequestIf(RequestTypes.HardwareInformation);
            terminal.notifyHardwareInformationCompleted(exception, data);
        }
        public void notifyInitTransactionCompleted(TimException exception, CardData data)
        {
            ClearRunningRequestIf(RequestTypes.InitTransaction);
            terminal.notifyInitTransactionCompleted(exception, data);
        }
        public void notifyLoginCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.Login);
            terminal.notifyLoginCompleted(exception);
        }
        public void notifyLogoutCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.Logout);
            terminal.notifyLogoutCompleted(exception);
        }
        public void notifyRebootCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.Reboot);
            terminal.notifyRebootCompleted(exception);
        }
        public void notifyReconciliationCompleted(TimException exception, ReconciliationResponse data)
        {
            ClearRunningRequestIf(RequestTypes.Reconciliation);
            terminal.notifyReconciliationCompleted(exception, data);
        }
        public void notifyReceiptRequestCompleted(TimException exception, ReceiptRequestResponse data)
        {
            ClearRunningRequestIf(RequestTypes.ReceiptRequest);
            terminal.notifyReceiptRequestCompleted(exception, data);
        }

        public void notifyReconfigCompleted(TimException exception, PrintData data)
        {
            ClearRunningRequestIf(RequestTypes.Reconfig);
            terminal.notifyReconfigCompleted(exception, data);
        }
        public void notifyRollbackCompleted(TimException exception, PrintData data)
        {
            ClearRunningRequestIf(RequestTypes.Rollback);
            terminal.notifyRollbackCompleted(exception, data);
        }
        public void notifySoftwareUpdateCompleted(TimException exception, Constants.UpdateStatus data)
        {
            ClearRunningRequestIf(RequestTypes.SoftwareUpdate);
            terminal.notifySoftwareUpdateCompleted(exception, data);
        }
        public void notifySystemInformationCompleted(TimException exception, SystemInformationResponse data)
        {
            ClearRunningRequestIf(RequestTypes.SystemInformation);
            terminal.notifySystemInformationCompleted(exception, data);
        }
        /// <summary>
        /// Clears RequestTypes.Transaction whichever TransactionAsync overload started the request.
        /// There is no separate notifier in this class for the tip and cashback variants.
        /// </summary>
        public void notifyTransactionCompleted(TimException exception, TransactionResponse data)
        {
            ClearRunningRequestIf(RequestTypes.Transaction);
            terminal.notifyTransactionCompleted(exception, data);
        }
        /// <summary>
        /// Stores the new status only and does not notify the Terminal; call the parameterless
        /// overload afterwards to forward it.
        /// </summary>
        public void notifyTerminalStatusChanged(TerminalStatus status)
        {
            TerminalStatus = status;
        }
        public void notifyTerminalStatusChanged()
        {
            // Forwards the last stored status, so calling this twice without a new store sends the
            // same value again.
            terminal.notifyTerminalStatusChanged(terminalStatus);
        }
        /// <summary>
        /// The reader, card, maintenance window, service menu and dialog-mode notifiers carry only
        /// the exception, with no response data.
        /// </summary>
        public void notifyCloseReaderCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.CloseReader);
            terminal.notifyCloseReaderCompleted(exception);
        }
        public void notifyOpenReaderCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.OpenReader);
            terminal.notifyOpenReaderCompleted(exception);
        }
        public void notifyEjectCardCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.EjectCard);
            terminal.notifyEjectCardCompleted(exception);
        }
        public void notifyOpenMaintenanceWindowCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.OpenMaintenanceWindow);
            terminal.notifyOpenMaintenanceWindowCompleted(exception);
        }
        public void notifyCloseMaintenanceWindowCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.CloseMaintenanceWindow);
            terminal.notifyCloseMaintenanceWindowCompleted(exception);
        }
        public void notifyActivateServiceMenuCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.ActivateServiceMenu);
            terminal.notifyActivateServiceMenuCompleted(exception);
        }
        public void notifyOpenDialogModeCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.OpenDialogMode);
            terminal.notifyOpenDialogModeCompleted(exception);
        }
        public void notifyCloseDialogModeCompleted(TimException exception)
        {
            ClearRunningRequestIf(RequestTypes.CloseDialogMode);
            terminal.notifyCloseDialogModeCompleted(exception);
        }
        public void notifyShowSignatureCaptureCompleted(TimException exception, ShowSignatureCaptureResponse data)
        {
            ClearRunningRequestIf(RequestTypes.ShowSignatureCapture);
            terminal.notifyShowSignatureCaptureCompleted(exception, data);
        }
        public void notifyShowDialogCompleted(TimException exception, ShowDialogResponse data)
        {
            ClearRunningRequestIf(RequestTypes.ShowDialog);
            terminal.notifyShowDialogCompleted(exception, data);
        }
        public void notifyBalanceInquiryCompleted(TimException exception, BalanceInquiryResponse data)
        {
            ClearRunningRequestIf(RequestTypes.BalanceInquiry);
            terminal.notifyBalanceInquiryCompleted(exception, data);
        }
        /// <summary>
        /// Reports CardData, the same payload type as notifyInitTransactionCompleted, but clears
        /// only its own QueryLoyalty request type.
        /// </summary>
        public void notifyQueryLoyaltyCompleted(TimException exception, CardData data)
        {
            ClearRunningRequestIf(RequestTypes.QueryLoyalty);
            terminal.notifyQueryLoyaltyCompleted(exception, data);
        }

        /// <summary>
        /// Tests if a given guide is contained in the guides of the terminal settings.
        /// </summary>
        /// <param name="guide">Guide to be tested.</param>
        /// <returns>True if guide is contained in the terminal settings.</returns>
        public bool hasGuide(Guides guide)
        {
            // Looks in the Terminal's Settings rather than its features. Unlike the function
            // checks below, there is no fallback when the data is absent, so Settings and its
            // Guides must already be set.
            return this.terminal.Settings.Guides.Contains(guide);
        }

        /// <summary>
        /// If features are determined, tests if a given admin function is supported by the connected
        /// terminal and application. If features are not yet determined, returns true.
        /// </summary>
        /// <param name="function">Admin feature to be tested.</param>
        /// <returns>True if admin function is supported or features not yet determined.</returns>
        public bool hasAdminFunction(AdminFunctions function)
        {
            // Permissive before features are known: while the Terminal's Features is null, every
            // admin function counts as supported. Once Features is set, only functions listed in
            // its Galtedex group pass. These checks read terminal.Features, not this backend's own
            // Features property.
            return this.terminal.Features == null || this.terminal.Features.Galtedex.AdminFunctions.Contains(function);
        }

        /// <summary>
        /// If features are determined, tests if a given status function is supported by the connected
        /// terminal and application. If features are not yet determined, returns true.
        /// </summary>
        /// <param name="function">Status feature to be tested.</param>
        /// <returns>True if status function is supported or features not yet determined.</returns>
        public bool hasStatusFunction(StatusFunctions function)
        {
            // Same rule for status functions: KeepAlive, for example, passes before features are
            // known, and afterwards only if it is listed.
            return this.terminal.Features == null || this.terminal.Features.Galtedex.StatusFunctions.Contains(function);
        }

        /// <summary>
        /// If features are determined, tests if a given financial transaction function is supported by the connected
        /// terminal and application. If features are not yet determined, returns true.
        /// </summary>
        /// <param name="function">Financial transaction feature to be tested.</param>
        /// <returns>True if financial transaction function is supported or features not yet determined.</returns>
        public bool hasFinancialFunction(FinancialTransactions function)
        {
            // Same null-means-supported rule, checked against the financial transaction list.
            return this.terminal.Features == null || this.terminal.Features.Galtedex.FinancialFunctions.Contains(function);
        }

        /// <summary>
        /// If features are determined, tests if a given non financial transaction function is supported by the connected
        /// terminal and application. If features are not yet determined, returns true.
        /// </summary>
        /// <param name="function">Non financial transaction feature to be tested.</param>
        /// <returns>True if non financial transaction function is supported or features not yet determined.</returns>
        public bool hasNonFinancialFunction(NonFinancialTransactions function)
        {
            // Same rule, checked against the non-financial transaction list.
            return this.terminal.Features == null || this.terminal.Features.Galtedex.NonFinancialFunctions.Contains(function);
        }

        /// <summary>
        /// If features are determined, tests if a given dialog function is supported by the connected
        /// terminal and application. If features are not yet determined, returns true.
        /// </summary>
        /// <param name="function">Dialog feature to be tested.</param>
        /// <returns>True if dialog function is supported or features not yet determined.</returns>
        public bool hasDialogFunction(DialogFunctions function)
        {
            // Same rule against the dialog function list; when Features is set but the function is
            // not listed, the result is false.
            return this.terminal.Features == null || this.terminal.Features.Galtedex.DialogFunctions.Contains(function);
        }
    }
}
