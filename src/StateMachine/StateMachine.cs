/*
 * Connects the terminal state machine to a TerminalBackendGaltedex. The class overrides the
 * condition and action methods of AbstractContext and hands all I/O, timers, settings and listener
 * notifications to that backend. Callers first park request objects through the set methods, and
 * actionSetPending records which kind is waiting. The condition methods read that slot, the cancel
 * flag, the terminal settings and the received features. A request action then takes the parked or
 * freshly built object, stamps a new sequence number, sends it and arms the keep-alive timer.
 * Incoming messages are stored with setLastReceivedMessage before the matching actionProcess
 * method parses them and reports through a backend notify call, or through failRunningRequest on
 * failure. Timer callbacks enter through the event methods, which turn any exception into a switch
 * to ErrorState.
 */
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Utility.Logger;
using SOLVEFEN.TimApi.Protocol;
using Function = SOLVEFEN.TimApi.Protocol.Constants.Function;
using SOLVEFEN.TimApi.Protocol.Galtedex;
using System.Collections.Generic;
using System;
using SOLVEFEN.TimApi.StateMachine.States;

namespace SOLVEFEN.TimApi.StateMachine
{
    /// <summary>
    /// 
    /// Context of the application.
    /// This is the (single) instance of the statemachine.
    /// This implementation is only responsible for any workload comming from outside.
    /// No internal responsibility if it cannot be avoided since the statemachine will take care of it.
    /// The context implements the action and condition methods as well as the event handling.
    /// Any event or timer handling within the statemachine is only allowed for particular items that cannot be avoided.
    /// The context can communicte events from outside to the statemachine and vice versa.
    /// </summary>

    //============================================================================
    public class StateMachine : AbstractContext
    {
        // Logger identifiers
        public static string LOGGER_NAME = "TimApi.StateMachine";
        /// <summary>
        /// The full type name is passed to every entering and exiting trace call, so log lines from
        /// this class can be told apart from the states that share the same logger name.
        /// </summary>
        public static string CLASS_NAME = typeof(StateMachine).FullName;

        //--- Logger ---------------------------------------------------------------
        private static Logger logger = Logger.getLogger(LOGGER_NAME);
        //------------------------------------------------------------------------

        private TerminalBackendGaltedex backend;
        /// <summary>
        /// This is a single slot for the one request kind that is waiting. Each actionSetPending
        /// method overwrites it, so a second request replaces the first instead of queueing behind
        /// it. actionClearPendingEvent puts it back to NoRequest, the value that
        /// conditionHasPendingEvent tests against.
        /// </summary>
        private RequestTypes pendingRequest = RequestTypes.NoRequest;
        /// <summary>
        /// This flag is kept apart from pendingRequest so that a cancel can be flagged while
        /// another request kind sits in the slot. Only actionSetPendingCancel and
        /// actionClearPendingCancel change it.
        /// </summary>
        private bool hasPendingCancel = false;

        //--- request additional information instances -----------------------------
        private Request_ChangeSettings requestChangeSettings = null;
        /// <summary>
        /// These fields hold parked request objects. The matching set method fills each one, and
        /// the matching action reads it, clears it and sends it once. Request kinds without a field
        /// here, such as Activate, Balance, Commit or Reboot, are built fresh inside their action
        /// because they carry nothing from the caller.
        /// </summary>
        private Request_CounterRequest requestCounterRequest = null;
        private Request_Login requestLogin = null;
        private Request_ReceiptRequest requestReceiptRequest = null;
        private Request_ShowSignatureCapture requestShowSignatureCapture = null;
        private Request_ShowDialog requestShowDialog = null;

        /// <summary>
        /// Cancel is parked the same way and consumed by actionCancel, but it goes out through
        /// sendNotification and takes no sequence number.
        /// </summary>
        private Notification_Cancel notificationCancel = null;

        /// <summary>
        /// These fields are parked like the ones above. actionInitTransaction consumes this one and
        /// actionQueryLoyalty consumes requestQueryLoyalty on the next line.
        /// </summary>
        private Request_InitTransaction requestInitTransaction = null;
        private Request_QueryLoyalty requestQueryLoyalty = null;
        //------------------------------------------------------------------------

        //--- runaway timer --------------------------------------------------------
        private DateTime? runAwayTime = null;

        //--- transaction protocol -------------------------------------------------
        internal Message requestTransaction = null;
        //------------------------------------------------------------------------

        //--- commit -------------------------------------------------
        private XmlNode lastReceivedMessage = null;
        //------------------------------------------------------------------------


        //============================================================
        internal StateMachine(TerminalBackendGaltedex backend)
        {
            logger.entering(CLASS_NAME, "<constructor>");

            // A null backend is rejected at construction because almost every method below
            // dereferences it with no further check. The exception raised is
            // InvalidOperationException rather than ArgumentNullException.
            if (backend == null)
            {
                throw new System.InvalidOperationException("backend == null");
            }
            this.backend = backend;

            logger.exiting(CLASS_NAME, "<constructor>");
        }

        //============================================================
        // Disposes all protocol related resources needed for the statemachine.
        //============================================================
        public void dispose()
        {
            logger.entering(CLASS_NAME, "dispose");

            // Cancel late action
            cancelTaskTimeout();
            // dispose cancels the task timeout and both keep-alive tasks in turn. It leaves
            // pendingRequest, the cancel flag, parked requests and the last received message as
            // they are, so a disposed instance still holds that state.
            cancelTaskKeepAliveCheck();
            cancelTaskKeepAliveDisconnect();

            logger.exiting(CLASS_NAME, "dispose");
        }

        //============================================================
        public void armTaskTimeout(int timeout)
        {
            logger.entering(CLASS_NAME, "armTaskTimeout", timeout);

            // The value is forwarded unchanged and the backend interprets it. Within this class,
            // the three actionArmTimeout methods are the callers, passing 30000, 120000 or 180000.
            backend.armTaskTimeout(timeout);

            logger.exiting(CLASS_NAME, "armTaskTimeout");
        }

        //============================================================
        public void cancelTaskTimeout()
        {
            logger.entering(CLASS_NAME, "cancelTaskTimeout");

            // The backend owns the timer, so cancelling here only forwards the call. dispose and
            // actionCancelTimeout both reach the backend this way.
            backend.cancelTaskTimeout();

            logger.exiting(CLASS_NAME, "cancelTaskTimeout");
        }

        //============================================================
        public void eventTaskTimeout()
        {
            logger.entering(CLASS_NAME, "eventTaskTimeout");

            // eventTimeout is inherited from the base context. Wrapping it means an exception
            // raised by whatever runs in response, for example the rethrow from a failed response
            // parse, is logged and becomes a switch to ErrorState instead of escaping to the code
            // that fired the timer.
            try
            {
                eventTimeout();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Exception while running TaskTimer", ex);
                // ErrorState is built with this context. The switch happens only after the
                // exception has been logged at SEVERE.
                setState(new ErrorState(this));
            }

            logger.exiting(CLASS_NAME, "eventTaskTimeout");
        }

        //============================================================
        public void armKeepAliveTimeout()
        {
            logger.entering(CLASS_NAME, "armKeepAliveTimeout");

            // Only forwards to the backend. The matching cancel call is
            // cancelTaskKeepAliveDisconnect, which dispose also uses.
            backend.armKeepAliveTimeout();

            logger.exiting(CLASS_NAME, "armKeepAliveTimeout");
        }

        //============================================================
        public void cancelTaskKeepAliveDisconnect()
        {
            // Unlike the other timer methods, this one writes no entering or exiting trace. It is
            // one of the three cancels in dispose.
            backend.cancelTaskKeepAliveDisconnect();
        }

        //============================================================
        public void eventTaskKeepAliveTimeout()
        {
            // This is the same guard as eventTaskTimeout, applied to the keep-alive timeout event:
            // a failure ends in ErrorState rather than reaching the caller.
            try
            {
                eventKeepAliveTimeout();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Exception while running TaskTimer", ex);
                setState(new ErrorState(this));
            }
        }

        //============================================================
        public void armKeepAliveTimer()
        {
            logger.entering(CLASS_NAME, "armKeepAliveTimer");

            // Every request-sending action in this class calls this right after its send. The
            // arming itself is left entirely to the backend.
            backend.armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "armKeepAliveTimer");
        }

        //============================================================
        public void cancelTaskKeepAliveCheck()
        {
            // Like cancelTaskKeepAliveDisconnect, this only forwards to the backend and writes no
            // trace. dispose calls it.
            backend.cancelTaskKeepAliveCheck();
        }

        //============================================================
        public void eventTaskKeepAliveTimer()
        {
            // This guards the periodic keep-alive timer event the same way: any exception is
            // logged and the machine moves to ErrorState.
            try
            {
                eventKeepAliveTimer();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Exception while running TaskTimer", ex);
                setState(new ErrorState(this));
            }
        }

        //============================================================
        internal TerminalBackendGaltedex getBackend()
        {
            // Returns the backend given to the constructor, which is never null after
            // construction. The method is internal, so only code in the same assembly can call it.
            return backend;
        }

        //============================================================
        // Commit management
        //============================================================
        public XmlNode getLastReceivedMessage()
        {
            // Returns what setLastReceivedMessage stored last. Nothing in this class clears it, so
            // after a response is processed the field still holds that response until the next
            // message replaces it.
            return lastReceivedMessage;
        }

        //============================================================
        // Transaction management
        //============================================================
        public void setLastReceivedMessage(XmlNode message)
        {
            // This must be called with the incoming message before the matching actionProcess
            // method runs. Every response and notification handler parses this field rather than
            // taking a parameter. conditionTransactionNoCommit also reads it to decide on commit
            // handling.
            lastReceivedMessage = message;
        }

        //============================================================
        // Request management
        //============================================================
        public void setRequestChangeSettings(Request_ChangeSettings request)
        {
            // Only stores the object. actionChangeSettings later stamps it with a sequence number
            // and sends it. A second call before that action runs replaces the earlier object.
            requestChangeSettings = request;
        }

        //============================================================
        public void setRequestCounterRequest(Request_CounterRequest request)
        {
            // The object is stored for actionCounterRequest, which consumes it. Storing again
            // before that action runs overwrites the previous object.
            requestCounterRequest = request;
        }

        //============================================================
        public void setRequestLogin(Request_Login request)
        {
            // actionSetDefaultLoginRequest also writes this field through this setter, so
            // whichever of the two ran last decides what actionLogin sends.
            requestLogin = request;
        }

        //============================================================
        public void setRequestReceiptRequest(Request_ReceiptRequest request)
        {
            // The object is stored for actionReceiptRequest and is sent at most once per call of
            // this setter.
            requestReceiptRequest = request;
        }

        //============================================================
        public void setRequestShowSignatureCapture(Request_ShowSignatureCapture request)
        {
            // The object is stored for actionShowSignatureCapture, which clears the field before
            // sending.
            requestShowSignatureCapture = request;
        }

        //============================================================
        public void setRequestShowDialog(Request_ShowDialog request)
        {
            // The object is stored for actionShowDialog, which clears the field before sending.
            requestShowDialog = request;
        }

        //============================================================
        // Notification management
        //============================================================
        public void setNotificationCancel(Notification_Cancel notification)
        {
            // The notification is stored for actionCancel, which hands it to sendNotification and
            // clears this field. It carries no sequence number.
            notificationCancel = notification;
        }

        //============================================================
        // Request management
        //============================================================
        public void setRequestInitTransaction(Request_InitTransaction request)
        {
            // The object is stored for actionInitTransaction, which takes it, clears the field and
            // sends it.
            requestInitTransaction = request;
        }

        //============================================================
        public void setRequestTransaction(Message request)
        {
            // The request is stored as the common Message type. actionTransaction later matches
            // its exact runtime type against nine request classes. Any other type, including a
            // subclass of one of those nine, leads to ArgumentException there.
            requestTransaction = request;
        }

        //============================================================
        // Request management
        //============================================================
        public void setRequestQueryLoyalty(Request_QueryLoyalty request)
        {
            // The object is stored for actionQueryLoyalty, which consumes it the same way as the
            // other parked requests.
            requestQueryLoyalty = request;
        }

        //============================================================
        // Condition methods
        //============================================================
        override public Boolean conditionIsEnabledAutoConnect()
        {
            // Each IsEnabled condition reads the terminal settings at the moment it is asked.
            // Nothing is cached here, so a settings change takes effect at the next evaluation.
            return backend.Terminal.Settings.AutoConnect;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoLogin()
        {
            // This is the same live read, for the AutoLogin flag.
            return backend.Terminal.Settings.AutoLogin;
        }

        //============================================================
        override public Boolean conditionIsEnabledFetchBrands()
        {
            return backend.Terminal.Settings.FetchBrands;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoActivate()
        {
            return backend.Terminal.Settings.AutoActivate;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoCommit()
        {
            // This reads the user setting only. Whether the terminal itself supports or requires
            // auto-commit is answered separately by the two feature conditions below.
            return backend.Terminal.Settings.AutoCommit;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoDeactivate()
        {
            return backend.Terminal.Settings.AutoDeactivate;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoLogout()
        {
            return backend.Terminal.Settings.AutoLogout;
        }

        //============================================================
        override public Boolean conditionIsEnabledAutoDisconnect()
        {
            return backend.Terminal.Settings.AutoDisconnect;
        }

        //============================================================
        override public Boolean conditionSupportedFeatureAutoCommit()
        {
            // backend.Features stays null until actionProcessResponseFeatureRequest stores a
            // result, so before that this and conditionMandatoryFeatureAutoCommit both return
            // false. Once features exist, SUPPORTED makes this one true and MANDATORY makes the
            // next one true. The two never hold at the same time, and DISABLED makes both false.
            return ((backend.Features != null) && (backend.Features.Galtedex.AutoCommit == FeaturesGaltedex.Support.SUPPORTED));
        }

        //============================================================
        override public Boolean conditionMandatoryFeatureAutoCommit()
        {
            return ((backend.Features != null) && (backend.Features.Galtedex.AutoCommit == FeaturesGaltedex.Support.MANDATORY));
        }

        //============================================================
        override public Boolean conditionIsApplicationInformationNotSupported()
        {
            // Null features give false, so application information counts as supported until a
            // feature answer says otherwise. With features present, the result is true only when
            // StatusFunctions lacks ApplicationInformation.
            return ((backend.Features != null) && !backend.Features.Galtedex.StatusFunctions.Contains(Constants.StatusFunctions.ApplicationInformation));
        }

        //============================================================
        override public Boolean conditionHasPendingEvent()
        {
            // This is true for any request kind in the slot. Each HasPending condition below tests
            // for one specific kind in the same field, so at most one of them is true at once.
            return ( pendingRequest != RequestTypes.NoRequest );
        }

        //============================================================
        override public Boolean conditionHasPendingActivate()
        {
            // Compares the single slot with Activate. It becomes true after
            // actionSetPendingActivate and false again after actionClearPendingEvent or another
            // actionSetPending call.
            return ( pendingRequest == RequestTypes.Activate );
        }

        //============================================================
        override public Boolean conditionHasPendingApplicationInformation()
        {
            return ( pendingRequest == RequestTypes.ApplicationInformation );
        }

        //============================================================
        override public Boolean conditionHasPendingBalance()
        {
            return ( pendingRequest == RequestTypes.Balance );
        }

        //============================================================
        override public Boolean conditionHasPendingChangeSettings()
        {
            return ( pendingRequest == RequestTypes.ChangeSettings );
        }

        //============================================================
        override public Boolean conditionHasPendingCounterRequest()
        {
            return ( pendingRequest == RequestTypes.CounterRequest );
        }

        //============================================================
        override public Boolean conditionHasPendingCommit()
        {
            // This test is separate from the AutoCommit conditions. It concerns only whether a
            // Commit request was recorded in the slot.
            return ( pendingRequest == RequestTypes.Commit );
        }

        //============================================================
        override public Boolean conditionHasPendingDccRates()
        {
            return ( pendingRequest == RequestTypes.DccRates );
        }

        //============================================================
        override public Boolean conditionHasPendingDeactivate()
        {
            return ( pendingRequest == RequestTypes.Deactivate );
        }

        //============================================================
        override public Boolean conditionHasPendingHardwareInformation()
        {
            return ( pendingRequest == RequestTypes.HardwareInformation );
        }

        //============================================================
        override public Boolean conditionHasPendingInitTransaction()
        {
            // True after actionSetPendingInitTransaction. The object to send, if any, is held
            // separately in requestInitTransaction.
            return ( pendingRequest == RequestTypes.InitTransaction );
        }

        //============================================================
        override public Boolean conditionHasPendingLogin()
        {
            return ( pendingRequest == RequestTypes.Login );
        }

        //============================================================
        override public Boolean conditionHasPendingLogout()
        {
            return ( pendingRequest == RequestTypes.Logout );
        }

        //============================================================
        override public Boolean conditionHasPendingReboot()
        {
            return ( pendingRequest == RequestTypes.Reboot );
        }

        //============================================================
        override public Boolean conditionHasPendingReceiptRequest()
        {
            return ( pendingRequest == RequestTypes.ReceiptRequest );
        }

        //============================================================
        override public Boolean conditionHasPendingReconciliation()
        {
            return ( pendingRequest == RequestTypes.Reconciliation );
        }

        //============================================================
        override public Boolean conditionHasPendingReconfig()
        {
            return ( pendingRequest == RequestTypes.Reconfig );
        }

        //============================================================
        override public Boolean conditionHasPendingSoftwareUpdate()
        {
            return ( pendingRequest == RequestTypes.SoftwareUpdate );
        }

        //============================================================
        override public Boolean conditionHasPendingSystemInformation()
        {
            return ( pendingRequest == RequestTypes.SystemInformation );
        }

        //============================================================
        override public Boolean conditionHasPendingTransaction()
        {
            // True after actionSetPendingTransaction. The object itself is held in
            // requestTransaction, which actionTransaction consumes.
            return ( pendingRequest == RequestTypes.Transaction );
        }

        //============================================================
        override public Boolean conditionHasPendingCancel()
        {
            // This does not depend on pendingRequest: a cancel and a pending request can both
            // report true together.
            return hasPendingCancel;
        }


        //============================================================
        override public Boolean conditionTransactionNoCommit()
        {
            // With no message received yet, the answer is that no commit applies.
            if (lastReceivedMessage == null)
            {
                return true;
            }

            // The Function attribute of the last message decides the result. A Purchase, Credit,
            // FinalizePurchase or CashAdvance message gives false. Reversal, PreAuthorization,
            // PurchaseWithCashback and every other function fall through to true.
            switch (Function.convert(lastReceivedMessage.Attributes["Function"]))
            {
                case Function.Enum.Purchase:
                case Function.Enum.Credit:
                case Function.Enum.FinalizePurchase:
                case Function.Enum.CashAdvance:
                    return false;
            }
            return true;
        }

        //============================================================
        override public Boolean conditionHasTerminalFeatures()
        {
            // True once actionProcessResponseFeatureRequest has assigned backend.Features. The
            // feature conditions above use the same null test.
            return (backend.Features != null);
        }

        //============================================================
        override public Boolean conditionRunAwayProtection()
        {
            // runAwayTime stays null until actionRunAwayProtection first stamps it, so the result
            // is false before that. Example: with a stamp at 10.000 s, a check at 10.400 s sees
            // 0.4 s, which is under the one-second TimeSpan, so it returns true; a check at 11.200
            // s returns false.
            return ((runAwayTime != null) && (DateTime.Now - runAwayTime < new TimeSpan(0, 0, 1)));
		}

        //============================================================
        override public Boolean conditionHasGuideUnattended()
        {
            // Guides come from the terminal settings, not from the features the terminal reports.
            // The same list decides whether statistics are read from a hardware information answer
            // and whether a tip is read from a purchase answer.
            return backend.Terminal.Settings.Guides.Contains(Guides.Unattended);
        }

        //============================================================
        override public Boolean conditionHasPendingCloseReader()
        {
            return ( pendingRequest == RequestTypes.CloseReader );
        }

        //============================================================
        override public Boolean conditionHasPendingOpenReader()
        {
            return ( pendingRequest == RequestTypes.OpenReader );
        }

        //============================================================
        override public Boolean conditionHasPendingEjectCard()
        {
            return ( pendingRequest == RequestTypes.EjectCard );
        }

        //============================================================
        override public Boolean conditionHasPendingOpenMaintenanceWindow()
        {
            return ( pendingRequest == RequestTypes.OpenMaintenanceWindow );
        }

        //============================================================
        override public Boolean conditionHasPendingCloseMaintenanceWindow()
        {
            return ( pendingRequest == RequestTypes.CloseMaintenanceWindow );
        }

        //============================================================
        override public Boolean conditionHasPendingActivateServiceMenu()
        {
            return ( pendingRequest == RequestTypes.ActivateServiceMenu );
        }

        //============================================================
        override public Boolean conditionHasGuideAdvancedRetail()
        {
            // This tests the same settings guide list for AdvancedRetail.
            return backend.Terminal.Settings.Guides.Contains(Guides.AdvancedRetail);
        }

        //============================================================
        override public Boolean conditionHasPendingBalanceInquiry()
        {
            return ( pendingRequest == RequestTypes.BalanceInquiry );
        }

        //============================================================
        override public Boolean conditionHasPendingQueryLoyalty()
        {
            return ( pendingRequest == RequestTypes.QueryLoyalty );
        }


        //============================================================
        override public Boolean conditionHasGuideDialog()
        {
            // This tests the same settings guide list for Dialog. The dialog-mode and show-dialog
            // pending checks below are separate and only look at the slot.
            return backend.Terminal.Settings.Guides.Contains(Guides.Dialog);
        }

        //============================================================
        override public Boolean conditionHasPendingOpenDialogMode()
        {
            return ( pendingRequest == RequestTypes.OpenDialogMode );
        }

        //============================================================
        override public Boolean conditionHasPendingCloseDialogMode()
        {
            return ( pendingRequest == RequestTypes.CloseDialogMode );
        }

        //============================================================
        override public Boolean conditionHasPendingShowSignatureCapture()
        {
            return ( pendingRequest == RequestTypes.ShowSignatureCapture );
        }

        //============================================================
        override public Boolean conditionHasPendingShowDialog()
        {
            return ( pendingRequest == RequestTypes.ShowDialog );
        }


        //============================================================
        // Action methods
        //============================================================
        override public void actionActivate()
        {
            // The actions that build a request fresh follow one shape: create the request, take a
            // sequence number, send, then arm the keep-alive timer.
            logger.entering(CLASS_NAME, "actionActivate");

            // Activate is the only fresh request here that carries caller data: the user id taken
            // from the terminal.
            Request_Activate request = new Request_Activate();
            // The sequence number is taken from the backend immediately before the send, so
            // numbers are handed out in send order.
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            request.UsrId = backend.Terminal.UserId;
            backend.sendMessage(request);

            // The keep-alive timer is armed only after sendMessage returns. If the send throws,
            // the timer is not armed.
            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionActivate");
        }

        //============================================================
        override public void actionApplicationInformation()
        {
            logger.entering(CLASS_NAME, "actionApplicationInformation");

            // Application information needs no parameters. Its answer is parsed by
            // actionProcessResponseApplicationInformation into backend.Brands.
            Request_ApplicationInformation request = new Request_ApplicationInformation();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionApplicationInformation");
        }

        //============================================================
        override public void actionBalance()
        {
            logger.entering(CLASS_NAME, "actionBalance");

            // Balance needs no parameters. actionProcessResponseBalance turns the answer into
            // counters and print data.
            Request_Balance request = new Request_Balance();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionBalance");
        }

        //============================================================
        override public void actionCancel()
        {
            logger.entering(CLASS_NAME, "actionCancel");

            // The field is copied to a local and cleared before sending. A second call without a
            // new setNotificationCancel therefore passes null to sendNotification. The cancel
            // takes no sequence number and does not arm the keep-alive timer.
            Notification_Cancel notification = notificationCancel;

            // consume request
            notificationCancel = null;

            backend.sendNotification(notification);

            logger.exiting(CLASS_NAME, "actionCancel");
        }

        //============================================================
        override public void actionChangeSettings()
        {
            logger.entering(CLASS_NAME, "actionChangeSettings");

            // Precondition: setRequestChangeSettings has stored an object. The field is cleared
            // before the sequence number is set, so if it was null, the NullReferenceException at
            // the next line leaves it null and nothing is sent.
            Request_ChangeSettings request = requestChangeSettings;

            // consume request
            requestChangeSettings = null;
            // The number is assigned here, at send time, not when the object was parked. A request
            // that waited in the field gets the number that is current when it is sent.
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionChangeSettings");
        }

        //============================================================
        override public void actionCommit()
        {
            logger.entering(CLASS_NAME, "actionCommit");

            // Commit carries nothing from the caller, so a fresh object is built each time. Its
            // answer is reported by actionProcessResponseCommit.
            Request_Commit request = new Request_Commit();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionCommit");
        }

        //============================================================
        override public void actionCounterRequest()
        {
            logger.entering(CLASS_NAME, "actionCounterRequest");

            // This uses the same take-and-clear order as actionChangeSettings. The object from
            // setRequestCounterRequest is sent once and cannot be sent again unless it is stored
            // again.
            Request_CounterRequest request = requestCounterRequest;

            // consume request
            requestCounterRequest = null;
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionCounterRequest");
        }

        //============================================================
        override public void actionDccRates()
        {
            logger.entering(CLASS_NAME, "actionDccRates");

            // DCC rates need no parameters. The answer's print data is converted with
            // convertPrintData in actionProcessResponseDccRates.
            Request_DccRates request = new Request_DccRates();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionDccRates");
        }

        //============================================================
        override public void actionDeactivate()
        {
            logger.entering(CLASS_NAME, "actionDeactivate");

            // Deactivate is built fresh. actionSimulateDeactivateCompleted reports the same
            // completion without sending anything.
            Request_Deactivate request = new Request_Deactivate();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionDeactivate");
        }

        //============================================================
        override public void actionHardwareInformation()
        {
            logger.entering(CLASS_NAME, "actionHardwareInformation");

            // Hardware information needs no parameters. How much of its answer is used depends on
            // the Unattended guide at parse time.
            Request_HardwareInformation request = new Request_HardwareInformation();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionHardwareInformation");
        }

        //============================================================
        override public void actionInitTransaction()
        {
            logger.entering(CLASS_NAME, "actionInitTransaction");

            // Precondition: setRequestInitTransaction has stored an object. The field is cleared
            // first, so a failure later in this method does not leave the object to be sent again.
            Request_InitTransaction request = requestInitTransaction;

            // consume request
            requestInitTransaction = null;

            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionInitTransaction");
        }

        //============================================================
        override public void actionLogin()
        {
            logger.entering(CLASS_NAME, "actionLogin");

            // The parked login comes either from setRequestLogin or from
            // actionSetDefaultLoginRequest. Either way it is consumed here and must be set again
            // before another login.
            Request_Login request = requestLogin;

            // consume request
            requestLogin = null;

            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionLogin");
        }

        //============================================================
        override public void actionLogout()
        {
            logger.entering(CLASS_NAME, "actionLogout");

            // Logout is built fresh. actionSimulateLogoutCompleted reports the same completion
            // without sending.
            Request_Logout request = new Request_Logout();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionLogout");
        }

        //============================================================
        override public void actionReboot()
        {
            logger.entering(CLASS_NAME, "actionReboot");

            // Reboot needs no parameters. Its answer only triggers notifyRebootCompleted.
            Request_Reboot request = new Request_Reboot();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionReboot");
        }

        //============================================================
        override public void actionReconciliation()
        {
            logger.entering(CLASS_NAME, "actionReconciliation");

            // Reconciliation needs no parameters. The answer's counters and optional print data
            // are read in actionProcessResponseReconciliation.
            Request_Reconciliation request = new Request_Reconciliation();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionReconciliation");
        }

        //============================================================
        override public void actionReconfig()
        {
            logger.entering(CLASS_NAME, "actionReconfig");

            // Reconfig needs no parameters. Only optional print data is read from its answer.
            Request_Reconfig request = new Request_Reconfig();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionReconfig");
        }

        //============================================================
        override public void actionReceiptRequest()
        {
            logger.entering(CLASS_NAME, "actionReceiptRequest");

            // This uses the same take-and-clear pattern for the receipt request parked by
            // setRequestReceiptRequest.
            Request_ReceiptRequest request = requestReceiptRequest;

            // consume request
            requestReceiptRequest = null;
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionReceiptRequest");
        }

        //============================================================
        override public void actionRequestFeatures()
        {
            logger.entering(CLASS_NAME, "actionRequestFeatures");

            // The answer is handled by actionProcessResponseFeatureRequest. That handler stores
            // the features that every condition on backend.Features depends on.
            Request_FeatureRequest request = new Request_FeatureRequest();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionRequestFeatures");
        }

        //============================================================
        override public void actionRollback()
        {
            logger.entering(CLASS_NAME, "actionRollback");

            // Rollback is built fresh. Its answer carries only optional print data.
            Request_Rollback request = new Request_Rollback();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionRollback");
        }

        //============================================================
        override public void actionSoftwareUpdate()
        {
            logger.entering(CLASS_NAME, "actionSoftwareUpdate");

            // Software update needs no parameters. The answer's update status is converted in
            // actionProcessResponseSoftwareUpdate.
            Request_SoftwareUpdate request = new Request_SoftwareUpdate();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionSoftwareUpdate");
        }

        //============================================================
        override public void actionSystemInformation()
        {
            logger.entering(CLASS_NAME, "actionSystemInformation");

            // The request is built fresh. When the terminal has ECR data entries, each one is
            // copied field by field into the protocol's own EcrInfo type before sending.
            Request_SystemInformation request = new Request_SystemInformation();

            // TimApi 2.2.6
            if (backend.Terminal.EcrData.Count > 0)
            {
                // This is reached only with at least one entry. With an empty list, EcrData is
                // never assigned on the request.
                EcrData ecrData = new EcrData();
                foreach (EcrInfo info in backend.Terminal.EcrData)
                {
                    SOLVEFEN.TimApi.Protocol.Galtedex.EcrInfo ecrInfo = new SOLVEFEN.TimApi.Protocol.Galtedex.EcrInfo();
                    ecrInfo.EcrInfoArchitecture = info.EcrInfoArchitecture;
                    ecrInfo.EcrInfoManufacturerName = info.EcrInfoManufacturerName;
                    ecrInfo.EcrInfoName = info.EcrInfoName;
                    ecrInfo.EcrInfoSerialNumber = info.EcrInfoSerialNumber;
                    // The info type is the only field passed through a converter. All other fields
                    // are assigned as they are.
                    ecrInfo.EcrInfoType = SOLVEFEN.TimApi.Protocol.Constants.EcrInfoType.convert(info.EcrInfoType);
                    ecrInfo.EcrInfoVers = info.EcrInfoVers;
                    ecrInfo.IntegratorSolution = info.IntegratorSolution;
                    ecrInfo.RemoteIp = info.RemoteIp;
                    ecrData.EcrInfo.Add(ecrInfo);
                }
                request.EcrData = ecrData;
            }


            // The sequence number is taken after the ECR data copy. If the copy throws, no number
            // is used up and nothing is sent.
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionSystemInformation");
        }

        //============================================================
        override public void actionBalanceInquiry()
        {
            logger.entering(CLASS_NAME, "actionBalanceInquiry");

            // Balance inquiry is built fresh. Its answer is parsed without a try block in
            // actionProcessResponseBalanceInquiry.
            Request_BalanceInquiry request = new Request_BalanceInquiry();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionBalanceInquiry");
        }

        //============================================================
        override public void actionQueryLoyalty()
        {
            logger.entering(CLASS_NAME, "actionQueryLoyalty");

            // Precondition: setRequestQueryLoyalty has stored an object. It is consumed with the
            // same take-and-clear order as the other parked requests.
            Request_QueryLoyalty request = requestQueryLoyalty;

            // consume request
            requestQueryLoyalty = null;
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionQueryLoyalty");
        }


        //============================================================
        override public void actionOpenDialogMode()
        {
            logger.entering(CLASS_NAME, "actionOpenDialogMode");

            // Open dialog mode needs no parameters. The answer only triggers
            // notifyOpenDialogModeCompleted.
            Request_OpenDialogMode request = new Request_OpenDialogMode();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionOpenDialogMode");
        }

        //============================================================
        override public void actionCloseDialogMode()
        {
            logger.entering(CLASS_NAME, "actionCloseDialogMode");

            // Close dialog mode needs no parameters. The answer only triggers
            // notifyCloseDialogModeCompleted.
            Request_CloseDialogMode request = new Request_CloseDialogMode();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionCloseDialogMode");
        }

        //============================================================
        override public void actionShowSignatureCapture()
        {
            logger.entering(CLASS_NAME, "actionShowSignatureCapture");

            // The signature capture request parked by setRequestShowSignatureCapture is taken and
            // cleared before it is stamped and sent.
            Request_ShowSignatureCapture request = requestShowSignatureCapture;

            // consume request
            requestShowSignatureCapture = null;
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionShowSignatureCapture");
        }

        //============================================================
        override public void actionShowDialog()
        {
            logger.entering(CLASS_NAME, "actionShowDialog");

            // The dialog request parked by setRequestShowDialog is taken and cleared before it is
            // stamped and sent.
            Request_ShowDialog request = requestShowDialog;

            // consume request
            requestShowDialog = null;
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionShowDialog");
        }

        //============================================================
        override public void actionTransaction()
        {
            // Each branch below compares the exact runtime type with GetType() ==, so a subclass
            // of one of these request types matches none of them. A null requestTransaction throws
            // NullReferenceException at the first GetType() call, before anything is sent.
            logger.entering(CLASS_NAME, "actionTransaction");

            // UML-Workaround: Use the actual subtype object instead of the common supertype object
            if (requestTransaction.GetType() == typeof(Request_Purchase))
            {
                Request_Purchase request = (Request_Purchase)requestTransaction;

                // consume request
                requestTransaction = null;

                // In every branch the field is cleared before the sequence number is taken and the
                // send happens. This is the same order as the other parked requests.
                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_Credit))
            {
                Request_Credit request = (Request_Credit)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_Reversal))
            {
                Request_Reversal request = (Request_Reversal)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_PreAuthorization))
            {
                Request_PreAuthorization request = (Request_PreAuthorization)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_FinalizePurchase))
            {
                Request_FinalizePurchase request = (Request_FinalizePurchase)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_PurchaseForcedAcceptance))
            {
                Request_PurchaseForcedAcceptance request = (Request_PurchaseForcedAcceptance)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_CashAdvance))
            {
                Request_CashAdvance request = (Request_CashAdvance)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_PurchaseWithCashback))
            {
                Request_PurchaseWithCashback request = (Request_PurchaseWithCashback)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else if (requestTransaction.GetType() == typeof(Request_PurchasePhoneAuthorized))
            {
                Request_PurchasePhoneAuthorized request = (Request_PurchasePhoneAuthorized)requestTransaction;

                // consume request
                requestTransaction = null;

                request.SequenceNumber = backend.consumeNextSequenceNumber();
                backend.sendMessage(request);

                armKeepAliveTimer();
            }
            else
            {
                // This is reached only when the parked object is none of the nine types.
                // requestTransaction is not cleared on this path, no sequence number is used and
                // the keep-alive timer is not armed.
                throw new System.ArgumentException();
            }

            logger.exiting(CLASS_NAME, "actionTransaction");
        }

        //============================================================
        override public void actionSetDefaultLoginRequest()
        {
            logger.entering(CLASS_NAME, "actionSetDefaultLoginRequest");

            // Replaces any parked login with one that ConvertTimApi2GalteDex builds from the
            // terminal. Nothing is sent until actionLogin runs.
            setRequestLogin(ConvertTimApi2GalteDex.createLoginRequest(backend.Terminal));

            logger.exiting(CLASS_NAME, "actionSetDefaultLoginRequest");
        }

        //============================================================
        override public void actionConnect()
        {
            logger.entering(CLASS_NAME, "actionConnect");

            // Opening the connection is left to the backend. This action does not change
            // pendingRequest or any timer.
            backend.commConnect();

            logger.exiting(CLASS_NAME, "actionConnect");
        }

        //============================================================
        override public void actionDisconnect()
        {
            logger.entering(CLASS_NAME, "actionDisconnect");

            // Order matters for listeners. The connection is closed and the status set to
            // disconnected before the status-change notification, and notifyDisconnected comes
            // last, so listeners already see the disconnected status when that call arrives.
            // notifyDisconnected is passed null.
            backend.commDisconnect();
            backend.setDisconnectedTerminalStatus();
            backend.notifyTerminalStatusChanged();
            backend.notifyDisconnected(null);

            logger.exiting(CLASS_NAME, "actionDisconnect");
        }

        //============================================================
        override public void actionSendErrorResponseDisconnect()
        {
            logger.entering(CLASS_NAME, "actionSendErrorResponseDisconnect");

            // Fails the running request with ApiConnectionLostTerminal, the same code that
            // actionErrorConnectionLost uses.
            backend.failRunningRequest(new TimException(ResultCode.ApiConnectionLostTerminal));

            logger.exiting(CLASS_NAME, "actionSendErrorResponseDisconnect");
        }

        //============================================================
        override public void actionSendKeepAliveNotification()
        {
            logger.entering(CLASS_NAME, "actionSendKeepAliveNotification");

            // Keep-alive is sent as a notification: it is built fresh and takes no sequence
            // number.
            backend.sendNotification(new Notification_KeepAlive());

            logger.exiting(CLASS_NAME, "actionSendKeepAliveNotification");
        }

        //============================================================
        override public void actionProcessResponseActivate()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseActivate");

            ActivateResponse timapiResponse;

            // Most response handlers share this shape. They parse lastReceivedMessage inside try.
            // On any exception they fail the running request with ApiInvalidAnswer, log it and
            // rethrow so the caller sees the failure too. They report completion only after a
            // clean parse.
            XmlNode node = lastReceivedMessage;
            try
            {
               Response_Activate response = new Response_Activate(node);

               // ActSeqCounter is cast to long and then to int. Without overflow checking, a value
               // beyond the int range keeps only its low 32 bits.
               timapiResponse = new ActivateResponse(
                   ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData),
                   (int) (long) response.ActSeqCounter
               );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseActivate: exception", ex);
                throw ex;
            }

            // This is reached only after a clean parse. Every notify call in this class passes
            // null as its first argument.
            backend.notifyActivateCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseActivate");
        }

        //============================================================
        override public void actionProcessResponseApplicationInformation()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseApplicationInformation");

            // The brands list is built in full before it is assigned, so backend.Brands is
            // replaced only when every brand parsed. A failure leaves the previous list in place.
            List<Brand> brands = new List<Brand>();

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_ApplicationInformation response = new Response_ApplicationInformation(node);

                foreach (SOLVEFEN.TimApi.Protocol.Galtedex.Brand brand in response.BrandList.Brand)
                {
                    List<Application> applications = new List<Application>();
                    // Each brand's applications and currency items go into new lists per brand. A
                    // brand with no applications gets an empty list, not null.
                    foreach (SOLVEFEN.TimApi.Protocol.Galtedex.Application application in brand.Application)
                    {
                        applications.Add(
                            new Application(
                                application.Aid,
                                application.ApplicationLabel
                            )
                        );
                    }

                    List<CurrencyItem> currencyItems = new List<CurrencyItem>();
                    foreach (SOLVEFEN.TimApi.Protocol.Galtedex.CurrencyItem currencyItem in brand.CurrencyList.CurrencyItem)
                    {
                        // Currency values are passed as received. Only the currency type goes
                        // through a converter.
                        currencyItems.Add(new CurrencyItem(
                                currencyItem.Value,
                                SOLVEFEN.TimApi.Protocol.Constants.CurrencyType.convert(currencyItem.CurrencyType)
                        ));
                    }

                    // Missing optional fields get defaults: a null DccAvailable becomes false and
                    // a null AcqId becomes 0. The AcqId is narrowed to int. The payment protocol
                    // is mapped with convertIfValid.
                    brands.Add(new Brand(
                        brand.BrandName,
                        brand.DccAvailable ?? false,
                        SOLVEFEN.TimApi.Protocol.Constants.PaymentProtocol.convertIfValid(brand.PaymentProtocol),
                        (int)(brand.AcqId ?? 0),
                        brand.LastInitDate,
                        applications,
                        currencyItems
                    ));
                }
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseApplicationInformation: exception", ex);
                throw ex;
            }

            // Brands are stored on the backend before the completion call, so listeners reacting
            // to notifyApplicationInformationCompleted can already read the new list.
            backend.Brands = brands;

            backend.notifyApplicationInformationCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseApplicationInformation");
        }

        //============================================================
        override public void actionProcessResponseBalance()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseBalance");

            BalanceResponse timapiResponse = null;

            XmlNode node = lastReceivedMessage;

            try
            {
                // Counters go through convertCounters, not the OrNull variant used for Deactivate.
                // Print data may be missing.
                Response_Balance response = new Response_Balance(node);

                timapiResponse = new BalanceResponse(
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData),
                    ConvertGalteDex2TimApi.convertCounters(response.Counters)
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseBalance: exception", ex);
                throw ex;
            }

            backend.notifyBalanceCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseBalance");
        }

        //============================================================
        override public void actionProcessResponseChangeSettings()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseChangeSettings");

            // ChangeSettings has no answer content to parse, so this handler only reports
            // completion.
            backend.notifyChangeSettingsCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseChangeSettings");
        }

        //============================================================
        override public void actionProcessResponseCommit()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseCommit");

            // This is the same notification actionSimulateCommitCompleted sends. Nothing is read
            // from the commit answer.
            backend.notifyCommitCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseCommit");
        }

        //============================================================
        override public void actionProcessResponseCounterRequest()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseCounterRequest");

            CounterList timapiCounters = null;

            XmlNode node = lastReceivedMessage;
            try
            {
                // The answer is parsed only to reach its counters. They become the sole result
                // passed to notifyCounterRequestCompleted.
                Response_CounterRequest response = new Response_CounterRequest(node);

                timapiCounters = ConvertGalteDex2TimApi.convertCounters(response.Counters);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseCounterRequest: exception", ex);
                throw ex;
            }

            backend.notifyCounterRequestCompleted(null, timapiCounters);

            logger.exiting(CLASS_NAME, "actionProcessResponseCounterRequest");
        }

        //============================================================
        override public void actionProcessResponseDeactivate()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseDeactivate");

            DeactivateResponse timapiResponse = null;

            XmlNode node = lastReceivedMessage;
            try
            {
                // Both print data and counters may be null here. actionSimulateDeactivateCompleted
                // reports the same event with a null response instead.
                Response_Deactivate response = new Response_Deactivate(node);

                timapiResponse = new DeactivateResponse(
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData),
                    ConvertGalteDex2TimApi.convertCountersOrNull(response.Counters)
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseDeactivate: exception", ex);
                throw ex;
            }

            backend.notifyDeactivateCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseDeactivate");
        }

        //============================================================
        override public void actionProcessResponseDccRates()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseDccRates");

            PrintData timapiPrintData = null;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_DccRates response = new Response_DccRates(node);

                // DccRates uses convertPrintData, not the OrNull variant that the other handlers
                // use for print data.
                timapiPrintData = ConvertGalteDex2TimApi.convertPrintData(response.PrintData);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseDccRates: exception", ex);
                throw ex;
            }

            backend.notifyDccRatesCompleted(null, timapiPrintData);

            logger.exiting(CLASS_NAME, "actionProcessResponseDccRates");
        }

        //============================================================
        override public void actionProcessResponseError()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseError");

            // This handler has no try block: a parse failure here propagates without
            // failRunningRequest being called.
            Response_Error response = new Response_Error(lastReceivedMessage);

            // The numeric code is narrowed through long to int and mapped with convertIfValid. A
            // result of 0 is replaced by GaltedexGeneralError, so the failure carries a non-zero
            // code.
            ResultCode result = SOLVEFEN.TimApi.Protocol.Constants.ResultCode.convertIfValid((int)(long)response.ResultCode);
            if (result == 0)
            {
                result = ResultCode.GaltedexGeneralError;
            }

            // Entries are keyed by their AdditionalErrorInfoType. A repeated type makes
            // Dictionary.Add throw ArgumentException, and with no try here that exception leaves
            // before the running request is failed. A missing list leaves the dictionary empty,
            // not null.
            Dictionary<string, string> additionalInformation = new Dictionary<string, string>();
            if (response.AdditionalErrorInfoList != null)
            {
                foreach (AdditionalErrorInfo info in response.AdditionalErrorInfoList.AdditionalErrorInfo)
                {
                    additionalInformation.Add(info.AdditionalErrorInfoType, info.Value);
                }
            }

            // The exception carries the mapped code, a message looked up for that code and
            // terminal, and the optional native error, PP info and print data, each converted with
            // its OrNull helper.
            backend.failRunningRequest(
                new TimException(
                    result,
                    ErrorMessages.GetErrorMessage(result, backend.Terminal),
                    ConvertGalteDex2TimApi.convertNativeErrorOrNull(response.NativeError),
                    ConvertGalteDex2TimApi.convertPpInfoOrNull(response.PpInfo),
                    additionalInformation,
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData)
                )
            );

            logger.exiting(CLASS_NAME, "actionProcessResponseError");
        }

        //============================================================
        override public void actionProcessResponseFeatureRequest()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseFeatureRequest");

            Features features;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_FeatureRequest response = new Response_FeatureRequest(node);

                // Maps the three accepted text values of a three-way feature. Any other value
                // makes the indexer throw KeyNotFoundException, which the catch turns into
                // ApiInvalidAnswer.
                Dictionary<string, FeaturesGaltedex.Support> mandatoryMap = new Dictionary<string, FeaturesGaltedex.Support>();
                mandatoryMap.Add("0", FeaturesGaltedex.Support.DISABLED);
                mandatoryMap.Add("1", FeaturesGaltedex.Support.SUPPORTED);
                mandatoryMap.Add("2", FeaturesGaltedex.Support.MANDATORY);

                // These are the defaults for features the terminal does not report: booleans start
                // false, three-way features DISABLED and lists empty. A feature missing from the
                // answer keeps its default.
                bool hardwareDisplayCardholderInstalled = false;
                bool hardwareDisplayMerchantInstalled = false;
                bool hardwarePrinterInstalled = false;
                bool hardwareSettingDisplayBrightness = false;
                bool hardwareSettingDisplayContrast = false;
                bool hardwareSettingTonesAlert = false;
                bool hardwareSettingTonesKeypad = false;

                bool paymentDcc = false;
                bool paymentDeclinedReceipts = false;
                bool paymentPartialApproval = false;

                bool ep2Available = false;
                bool ep2Dcc = false;
                bool ep2DeclinedReceipts = false;
                bool ep2MultiAccountSelection = false;
                bool ep2MultiContractSelection = false;

                List<AdminFunctions> galtedexAdminFunctions = new List<AdminFunctions>();
                FeaturesGaltedex.Support galtedexAutoCommit                      = FeaturesGaltedex.Support.DISABLED;
                FeaturesGaltedex.Support galtedexAutoShiftManagement             = FeaturesGaltedex.Support.DISABLED;
                FeaturesGaltedex.Support galtedexAutoShutterManagement           = FeaturesGaltedex.Support.DISABLED;
                List<FinancialTransactions> galtedexFinancialTransactions     = new List<FinancialTransactions>();
                List<Guides> galtedexGuides                                   = new List<Guides>();
                List<NonFinancialTransactions> galtedexNonFinancialTransactions = new List<NonFinancialTransactions>();
                List<ProtocolLevel> galtedexProtocolLevels                    = new List<ProtocolLevel>();
                bool galtedexSleepTimer = false;
                List<StatusFunctions> galtedexStatusFunctions                 = new List<StatusFunctions>();
                List<DialogFunctions> galtedexDialogFunctions                 = new List<DialogFunctions>();

                // Feature types not listed in the switch are ignored. If a type appears twice, the
                // later value replaces the earlier one, except protocol levels, which accumulate.
                foreach (Feature feature in response.Features.Feature)
                {
                    switch (SOLVEFEN.TimApi.Protocol.Constants.FeatureType.convert(feature.FeatureType))
                    {
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareDisplayCardholderInstalled:
                            // Boolean features are true only for the exact string 1. Any other
                            // text, including 0 or an empty value, gives false.
                            hardwareDisplayCardholderInstalled = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareDisplayMerchantInstalled:
                            hardwareDisplayMerchantInstalled = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwarePrinterInstalled:
                            hardwarePrinterInstalled = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareSettingDisplayBrightness:
                            hardwareSettingDisplayBrightness = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareSettingDisplayContrast:
                            hardwareSettingDisplayContrast = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareSettingTonesAlert:
                            hardwareSettingTonesAlert = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.HardwareSettingTonesKeypad:
                            hardwareSettingTonesKeypad = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.PaymentDcc:
                            paymentDcc = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.PaymentDeclinedReceipts:
                            paymentDeclinedReceipts = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.PaymentPartialApproval:
                            paymentPartialApproval = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.Ep2Available:
                            ep2Available = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.Ep2Dcc:
                            ep2Dcc = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.Ep2DeclinedReceipts:
                            ep2DeclinedReceipts = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.Ep2MultiAccountSelection:
                            ep2MultiAccountSelection = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.Ep2MultiContractSelection:
                            ep2MultiContractSelection = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexAdminFunctions:
                            // Bit-set features arrive as hexadecimal text and are parsed base 16
                            // before conversion; for example, 1F parses to 31. Text that is not
                            // valid hexadecimal makes Convert.ToInt32 throw, which the catch turns
                            // into ApiInvalidAnswer.
                            galtedexAdminFunctions = SOLVEFEN.TimApi.Protocol.Constants.AdminFunctions.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexAutoCommit:
                            // The three-way features use mandatoryMap. This value is what
                            // conditionSupportedFeatureAutoCommit and
                            // conditionMandatoryFeatureAutoCommit later test.
                            galtedexAutoCommit = mandatoryMap[feature.Value];
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexAutoShiftManagement:
                            galtedexAutoShiftManagement = mandatoryMap[feature.Value];
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexAutoShutterManagement:
                            galtedexAutoShutterManagement = mandatoryMap[feature.Value];
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexDialogFunctions:
                            galtedexDialogFunctions = SOLVEFEN.TimApi.Protocol.Constants.DialogFunctions.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexFinancialTransactions:
                            galtedexFinancialTransactions = SOLVEFEN.TimApi.Protocol.Constants.FinancialTransactions.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexGuides:
                            galtedexGuides = SOLVEFEN.TimApi.Protocol.Constants.Guides.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexNonFinancialTransactions:
                            galtedexNonFinancialTransactions = SOLVEFEN.TimApi.Protocol.Constants.NonFinancialTransactions.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexProtocolLevel:
                            // Unlike the bit sets, the protocol level is parsed as decimal. Each
                            // reported level is appended, so several entries build a list, and a
                            // convertIfValid result of 0 is left out.
                            ProtocolLevel protocolLevel = SOLVEFEN.TimApi.Protocol.Constants.ProtocolLevel.convertIfValid(Convert.ToInt32(feature.Value));
                            if (protocolLevel != 0)
                            {
                                galtedexProtocolLevels.Add(protocolLevel);
                            }
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexSleepTimer:
                            galtedexSleepTimer = ( feature.Value == "1" );
                            break;
                        case SOLVEFEN.TimApi.Protocol.Constants.FeatureType.Enum.GaltedexStatusFunctions:
                            // The status functions decide
                            // conditionIsApplicationInformationNotSupported once these features
                            // are stored.
                            galtedexStatusFunctions = SOLVEFEN.TimApi.Protocol.Constants.StatusFunctions.convert(Convert.ToInt32(feature.Value, 16));
                            break;
                    }
                }

                // All three feature groups and the terminal id are assembled only after the loop
                // and inside the try, so a parse failure leaves backend.Features unchanged.
                features = new Features(
                    new FeaturesHardware(
                        hardwareDisplayCardholderInstalled,
                        hardwareDisplayMerchantInstalled,
                        hardwarePrinterInstalled,
                        hardwareSettingDisplayBrightness,
                        hardwareSettingDisplayContrast,
                        hardwareSettingTonesAlert,
                        hardwareSettingTonesKeypad
                    ),
                    new FeaturesPayment(
                        paymentDcc,
                        paymentDeclinedReceipts,
                        paymentPartialApproval,
                        ep2Available,
                        ep2Dcc,
                        ep2DeclinedReceipts,
                        ep2MultiAccountSelection,
                        ep2MultiContractSelection
                    ),
                    new FeaturesGaltedex(
                        galtedexAdminFunctions,
                        galtedexAutoCommit,
                        galtedexAutoShiftManagement,
                        galtedexAutoShutterManagement,
                        galtedexFinancialTransactions,
                        galtedexGuides,
                        galtedexNonFinancialTransactions,
                        galtedexProtocolLevels,
                        galtedexSleepTimer,
                        galtedexStatusFunctions,
                        galtedexDialogFunctions
                    ),
                    response.TerminalId
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseFeatureRequest: exception", ex);
                throw ex;
            }

            // Features are stored before the pending-request check, so they stay in place even
            // when that check fails.
            backend.Features = features;

            // When a request is waiting and the backend rejects it under the new features, the
            // running request is failed and the same code is thrown, so both the request's caller
            // and the code that ran this action see ApiFunctionDisallowed. With NoRequest the
            // check is skipped.
            if ((pendingRequest != RequestTypes.NoRequest) && !backend.isPendingRequestAllowed())
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiFunctionDisallowed));
                throw new TimException(ResultCode.ApiFunctionDisallowed);
            }

            logger.exiting(CLASS_NAME, "actionProcessResponseFeatureRequest");
        }

        //============================================================
        override public void actionProcessResponseHardwareInformation()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseHardwareInformation");

            HardwareInformationResponse timapiResponse;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_HardwareInformation response = new Response_HardwareInformation(node);

                // For each hardware entry, a missing ProductionDate or LastCleaningDate becomes
                // DateTime.MinValue. A missing SecurityStatus becomes 0 cast to SecurityStatus
                // rather than going through convertIfValid.
                List<Hardware> hardware = new List<Hardware>();
                foreach (SOLVEFEN.TimApi.Protocol.Galtedex.Hardware hw in response.HardwareList.Hardware)
                {
                    hardware.Add(new Hardware(
                        SOLVEFEN.TimApi.Protocol.Constants.HardwareType.convertIfValid(hw.HardwareType),
                        hw.SerialNumber,
                        hw.ProductionDate ?? DateTime.MinValue,
                        hw.ProductVersion,
                        hw.FirmwareVersion,
                        (SecurityStatus)(hw.SecurityStatus != null ? (int)SOLVEFEN.TimApi.Protocol.Constants.SecurityStatus.convertIfValid(hw.SecurityStatus) : 0),
                        hw.LastCleaningDate ?? DateTime.MinValue
                    ));
                }

                Dictionary<KernelType, string> kernelVersions = new Dictionary<KernelType, string>();
                foreach (SOLVEFEN.TimApi.Protocol.Galtedex.KernelVersion kernelVersion in response.KernelVersionList.KernelVersion)
                {
                    // A repeated kernel type keeps the first value seen, and a missing type is
                    // converted from 0. Settings below follow the same first-one-wins rule.
                    KernelType kernelType = SOLVEFEN.TimApi.Protocol.Constants.KernelType.convertIfValid(kernelVersion.KernelType ?? 0);
                    if (!kernelVersions.ContainsKey(kernelType))
                    {
                        kernelVersions.Add(kernelType, kernelVersion.Value);
                    }
                }

                Dictionary<SettingType, string> settings = new Dictionary<SettingType, string>();
                foreach (SOLVEFEN.TimApi.Protocol.Galtedex.Setting setting in response.SettingsList.Setting)
                {
                    SettingType settingType = SOLVEFEN.TimApi.Protocol.Constants.SettingType.convertIfValid(setting.SettingType);
                    if (!settings.ContainsKey(settingType))
                    {
                        settings.Add(settingType, setting.Value);
                    }
                }


                // TimApi v2.2.8 EC15
                Dictionary<string, string> statistics = new Dictionary<string, string>();
                // Statistics are read only when the settings include the Unattended guide;
                // otherwise the dictionary stays empty. Unlike kernels and settings, a repeated
                // StatisticType makes Add throw, which becomes ApiInvalidAnswer.
                if (backend.Terminal.Settings.Guides.Contains(Guides.Unattended))
                {
                    foreach (SOLVEFEN.TimApi.Protocol.Galtedex.Statistic statistic in response.StatisticsList.Statistic)
                    {
                        statistics.Add(statistic.StatisticType, statistic.Value);
                    }
                }


                timapiResponse = new HardwareInformationResponse(
                    hardware,
                    kernelVersions,
                    settings,
                    statistics
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseHardwareInformation: exception", ex);
                throw ex;
            }

            backend.notifyHardwareInformationCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseHardwareInformation");
        }

        //============================================================
        override public void actionProcessResponseInitTransaction()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseInitTransaction");

            CardData timapiCardData;

            XmlNode node = lastReceivedMessage;
            try
            {
                // Card data goes through convertCardData, not the OrNull variant, and becomes the
                // only value passed to notifyInitTransactionCompleted.
                Response_InitTransaction response = new Response_InitTransaction(node);

                timapiCardData = ConvertGalteDex2TimApi.convertCardData(response.CardData);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseInitTransaction: exception", ex);
                throw ex;
            }

            backend.notifyInitTransactionCompleted(null, timapiCardData);

            logger.exiting(CLASS_NAME, "actionProcessResponseInitTransaction");
        }

        //============================================================
        override public void actionProcessResponseLogin()
        {
            // Nothing is reported here. actionNotifyLoginCompleted sends the login completion
            // notification.
            logger.entering(CLASS_NAME, "actionProcessResponseLogin");

            // NOOP

            logger.exiting(CLASS_NAME, "actionProcessResponseLogin");
        }

        //============================================================
        override public void actionProcessResponseLogout()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseLogout");

            // Logout carries no answer content. actionSimulateLogoutCompleted sends the same
            // notification without a request.
            backend.notifyLogoutCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseLogout");
        }

        //============================================================
        override public void actionProcessResponseReboot()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseReboot");

            // Reboot carries no answer content, so only completion is reported.
            backend.notifyRebootCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseReboot");
        }

        //============================================================
        override public void actionProcessResponseRollback()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseRollback");

            PrintData timapiPrintData = null;

            XmlNode node = lastReceivedMessage;
            try
            {
                // Only the optional print data is read from a rollback answer.
                Response_Rollback response = new Response_Rollback(node);

                timapiPrintData = ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseRollback: exception", ex);
                throw ex;
            }

            backend.notifyRollbackCompleted(null, timapiPrintData);

            logger.exiting(CLASS_NAME, "actionProcessResponseRollback");
        }

        //============================================================
        override public void actionProcessResponseReceiptRequest()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseReceiptRequest");

            ReceiptRequestResponse timapiResponse;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_ReceiptRequest response = new Response_ReceiptRequest(node);

                // A null HasMoreReceipts counts as false, so more receipts are reported only when
                // the answer says so.
                timapiResponse = new ReceiptRequestResponse(
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData),
                    response.HasMoreReceipts ?? false
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseReceiptRequest: exception", ex);
                throw ex;
            }

            backend.notifyReceiptRequestCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseReceiptRequest");
        }

        //============================================================
        override public void actionProcessResponseReconciliation()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseReconciliation");

            ReconciliationResponse timapiResponse;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_Reconciliation response = new Response_Reconciliation(node);

                // Counters go through convertCounters, while print data uses the OrNull variant.
                timapiResponse = new ReconciliationResponse(
                    ConvertGalteDex2TimApi.convertCounters(response.Counters),
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData)
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseReconciliation: exception", ex);
                throw ex;
            }

            backend.notifyReconciliationCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseReconciliation");
        }

        //============================================================
        override public void actionProcessResponseReconfig()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseReconfig");

            PrintData timapiPrintData = null;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_Reconfig response = new Response_Reconfig(node);

                // Only the optional print data is read from a reconfig answer.
                timapiPrintData = ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseReconfig: exception", ex);
                throw ex;
            }

            backend.notifyReconfigCompleted(null, timapiPrintData);

            logger.exiting(CLASS_NAME, "actionProcessResponseReconfig");
        }

        //============================================================
        override public void actionProcessResponseSoftwareUpdate()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseSoftwareUpdate");

            UpdateStatus timapiUpdateStatus;

            XmlNode node = lastReceivedMessage;
            try
            {
                Response_SoftwareUpdate response = new Response_SoftwareUpdate(node);

                // The update status is the only value taken from the answer, and it is mapped with
                // convert.
                timapiUpdateStatus = SOLVEFEN.TimApi.Protocol.Constants.UpdateStatus.convert(response.UpdateStatus);
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseSoftwareUpdate: exception", ex);
                throw ex;
            }

            backend.notifySoftwareUpdateCompleted(null, timapiUpdateStatus);

            logger.exiting(CLASS_NAME, "actionProcessResponseSoftwareUpdate");
        }

        //============================================================
        override public void actionProcessResponseSystemInformation()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseSystemInformation");

            SystemInformationResponse timapiResponse;

            XmlNode node = lastReceivedMessage;

            try
            {
                Response_SystemInformation response = new Response_SystemInformation(node);

                // The lines are in an indexed order
                List<string> receiptHeaderLines = new List<string>();

                foreach (ReceiptHeader line in response.ConfigData.ReceiptHeader)
                {
                    while (receiptHeaderLines.Count < (int)(line.LineNum ?? 0))
                    {
                        receiptHeaderLines.Add("");
                    }
                    receiptHeaderLines[(int)(line.LineNum ?? 0) - 1] = line.Value;
                }

                // ConfigData is stored on the backend inside the try, before the network
                // information is read. If that later part throws, the new ConfigData stays stored
                // while the request fails.
                backend.ConfigData = new ConfigData(
                    receiptHeaderLines,
                    response.ConfigData.Language
                );

                timapiResponse = new SystemInformationResponse(
                    new NetworkInformation(
                        response.NetworkInformation.TerminalIp,
                        response.NetworkInformation.TerminalIpMask,
                        response.NetworkInformation.TerminalIpGw,
                        response.NetworkInformation.TerminalIpDns
                    )
                );
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseSystemInformation: exception", ex);
                throw ex;
            }

            backend.notifySystemInformationCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseSystemInformation");
        }

        //============================================================
        override public void actionProcessResponseBalanceInquiry()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseBalanceInquiry");

            XmlNode node = lastReceivedMessage;

            // The BalanceInquiry, QueryLoyalty, ShowSignatureCapture and ShowDialog answers are
            // parsed without try/catch. A parse error propagates to the caller and
            // failRunningRequest is not called.
            Response_BalanceInquiry response = new Response_BalanceInquiry(node);

            backend.notifyBalanceInquiryCompleted(
                null,
                new BalanceInquiryResponse(
                    ConvertGalteDex2TimApi.convertAmount(response.AmountSaldo),
                    ConvertGalteDex2TimApi.convertPrintDataOrNull(response.PrintData)
                )
            );

            logger.exiting(CLASS_NAME, "actionProcessResponseBalanceInquiry");
        }

        //============================================================
        override public void actionProcessResponseQueryLoyalty()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseQueryLoyalty");

            XmlNode node = lastReceivedMessage;

            // The loyalty answer yields only card data, converted with convertCardData, not the
            // OrNull variant.
            Response_QueryLoyalty response = new Response_QueryLoyalty(node);

            backend.notifyQueryLoyaltyCompleted(
                null,
                ConvertGalteDex2TimApi.convertCardData(response.CardData)
            );

            logger.exiting(CLASS_NAME, "actionProcessResponseQueryLoyalty");
        }


        //============================================================
        override public void actionProcessResponseOpenDialogMode()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseOpenDialogMode");

            // Open dialog mode carries no answer content. Only completion is reported.
            backend.notifyOpenDialogModeCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseOpenDialogMode");
        }

        //============================================================
        override public void actionProcessResponseCloseDialogMode()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseCloseDialogMode");

            // Close dialog mode carries no answer content. Only completion is reported.
            backend.notifyCloseDialogModeCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseCloseDialogMode");
        }

        //============================================================
        override public void actionProcessResponseShowSignatureCapture()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseShowSignatureCapture");

            XmlNode node = lastReceivedMessage;

            Response_ShowSignatureCapture response = new Response_ShowSignatureCapture(node);

            // Image width and height are cast through long to int. Reason and image format are
            // mapped with convert.
            backend.notifyShowSignatureCaptureCompleted(
                null,
                new ShowSignatureCaptureResponse(
                    SOLVEFEN.TimApi.Protocol.Constants.Reason.convert(response.SignatureInformation.Reason),
                    SOLVEFEN.TimApi.Protocol.Constants.ImageFileFormat.convert(response.SignatureInformation.ImageFileFormat),
                    (int) (long) response.SignatureInformation.ImageWidth,
                    (int) (long) response.SignatureInformation.ImageHeight,
                    response.SignatureInformation.Value
                )
            );

            logger.exiting(CLASS_NAME, "actionProcessResponseShowSignatureCapture");
        }

        //============================================================
        override public void actionProcessResponseShowDialog()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseShowDialog");

            XmlNode node = lastReceivedMessage;

            Response_ShowDialog response = new Response_ShowDialog(node);

            ResourceInformation info = response.ResourceInformation;
            // The dialog's card data is optional and converted with the OrNull helper. The input
            // value is passed through as received.
            backend.notifyShowDialogCompleted(
                null,
                new ShowDialogResponse(
                    SOLVEFEN.TimApi.Protocol.Constants.Reason.convert(info.Reason),
                    info.InputValue,
                    ConvertGalteDex2TimApi.convertCardDataOrNull(info.CardData)
                )
            );

            logger.exiting(CLASS_NAME, "actionProcessResponseShowDialog");
        }
        

        //============================================================
        override public void actionProcessResponseTransaction()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseTransaction");

            TransactionResponse timapiResponse;
            // Guides are read once from the terminal settings. Only the Purchase branch uses them,
            // to decide whether a tip amount is read.
            List<Guides> guides = backend.Terminal.Settings.Guides;

            XmlNode node = lastReceivedMessage;
            try
            {
                // The response class is chosen from the Function attribute of the message, not
                // from the request that was sent. Nine functions are handled; any other reaches
                // the default ArgumentException, which the catch turns into ApiInvalidAnswer.
                switch (Function.convert(lastReceivedMessage.Attributes["Function"]))
                {
                    case Function.Enum.Purchase:
                        Response_Purchase response_Purchase = new Response_Purchase(node);

                        Amount timapiAmountTip = null;
                        // The tip is read only when the Gastro guide is set. Without it the tip
                        // stays null even if the answer contains one.
                        if (guides.Contains(Guides.Gastro))
                        {
                            timapiAmountTip = ConvertGalteDex2TimApi.convertAmountTipOrNull(response_Purchase.AmountTip);
                        }

                        // Purchase is the only branch whose main amount goes through convertAmount
                        // rather than convertAmountOrNull. Together with PreAuthorization, it is
                        // also the only branch that fills additional info and basket, using the
                        // OrEmpty converters.
                        timapiResponse = new TransactionResponse(
                            TransactionType.Purchase,
                            ConvertGalteDex2TimApi.convertAmount(response_Purchase.Amount),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Purchase.AmountDue),
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_Purchase.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Purchase.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_Purchase.TransactionInformation),
                            response_Purchase.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_Purchase.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_Purchase.PrintData),
                            timapiAmountTip,
                            ConvertGalteDex2TimApi.convertAdditionalInfoOrEmpty(response_Purchase.AdditionalInfoList),
                            ConvertGalteDex2TimApi.convertBasketOrEmpty(response_Purchase.Basket)
                        );
                        break;

                    case Function.Enum.Credit:
                        Response_Credit response_Credit = new Response_Credit(node);

                        // Credit passes null for due amount, tip, additional info and basket. Card
                        // and print data may also come back null.
                        timapiResponse = new TransactionResponse(
                            TransactionType.Credit,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Credit.Amount),
                            null, // no AmountDue
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_Credit.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Credit.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_Credit.TransactionInformation),
                            response_Credit.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_Credit.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_Credit.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.Reversal:
                        Response_Reversal response_Reversal = new Response_Reversal(node);

                        // Reversal passes null for card data, unlike Credit. The other optional
                        // fields go through their OrNull converters.
                        timapiResponse = new TransactionResponse(
                            TransactionType.Reversal,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Reversal.Amount),
                            null, // no AmountDue
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_Reversal.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_Reversal.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_Reversal.TransactionInformation),
                            response_Reversal.DccDisclaimer,
                            null, // no CardData
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_Reversal.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.PreAuthorization:
                        Response_PreAuthorization response_PreAuthorization = new Response_PreAuthorization(node);

                        // PreAuthorization fills additional info and basket with the OrEmpty
                        // converters, as Purchase does, but never a tip.
                        timapiResponse = new TransactionResponse(
                            TransactionType.PreAuthorization,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PreAuthorization.Amount),
                            null, // no AmountDue
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_PreAuthorization.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PreAuthorization.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_PreAuthorization.TransactionInformation),
                            response_PreAuthorization.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_PreAuthorization.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_PreAuthorization.PrintData),
                            null, // no AmountTip
                            ConvertGalteDex2TimApi.convertAdditionalInfoOrEmpty(response_PreAuthorization.AdditionalInfoList),
                            ConvertGalteDex2TimApi.convertBasketOrEmpty(response_PreAuthorization.Basket)
                        );
                        break;

                    case Function.Enum.FinalizePurchase:
                        Response_FinalizePurchase response_FinalizePurchase = new Response_FinalizePurchase(node);

                        // FinalizePurchase reports only the amount and print data; every other
                        // field is null.
                        timapiResponse = new TransactionResponse(
                            TransactionType.FinalizePurchase,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_FinalizePurchase.Amount),
                            null, // no AmountDue
                            null, // no AmountDcc
                            null, // no AmountSaldo
                            null, // no TransactionInformation
                            null, // no DccDisclaimer
                            null, // no CardData
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_FinalizePurchase.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.PurchaseForcedAcceptance:
                        Response_PurchaseForcedAcceptance response_PurchaseForcedAcceptance = new Response_PurchaseForcedAcceptance(node);

                        // Forced acceptance fills the same fields as CashAdvance and the two
                        // cashback and phone variants below: amounts, DCC, transaction
                        // information, card and print data, with no tip, additional info or
                        // basket.
                        timapiResponse = new TransactionResponse(
                            TransactionType.PurchaseForcedAcceptance,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseForcedAcceptance.Amount),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseForcedAcceptance.AmountDue),
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_PurchaseForcedAcceptance.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseForcedAcceptance.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_PurchaseForcedAcceptance.TransactionInformation),
                            response_PurchaseForcedAcceptance.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_PurchaseForcedAcceptance.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_PurchaseForcedAcceptance.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.CashAdvance:
                        Response_CashAdvance response_CashAdvance = new Response_CashAdvance(node);

                        timapiResponse = new TransactionResponse(
                            TransactionType.CashAdvance,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_CashAdvance.Amount),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_CashAdvance.AmountDue),
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_CashAdvance.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_CashAdvance.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_CashAdvance.TransactionInformation),
                            response_CashAdvance.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_CashAdvance.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_CashAdvance.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.PurchaseWithCashback:
                        Response_PurchaseWithCashback response_PurchaseWithCashback = new Response_PurchaseWithCashback(node);

                        timapiResponse = new TransactionResponse(
                            TransactionType.PurchaseWithCashback,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseWithCashback.Amount),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseWithCashback.AmountDue),
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_PurchaseWithCashback.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchaseWithCashback.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_PurchaseWithCashback.TransactionInformation),
                            response_PurchaseWithCashback.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_PurchaseWithCashback.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_PurchaseWithCashback.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    case Function.Enum.PurchasePhoneAuthorized:
                        Response_PurchasePhoneAuthorized response_PurchasePhoneAuthorized = new Response_PurchasePhoneAuthorized(node);

                        timapiResponse = new TransactionResponse(
                            TransactionType.PurchasePhoneAuthorized,
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchasePhoneAuthorized.Amount),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchasePhoneAuthorized.AmountDue),
                            ConvertGalteDex2TimApi.convertAmountDccOrNull(response_PurchasePhoneAuthorized.AmountDcc),
                            ConvertGalteDex2TimApi.convertAmountOrNull(response_PurchasePhoneAuthorized.AmountSaldo),
                            ConvertGalteDex2TimApi.convertTransactionInformationOrNull(response_PurchasePhoneAuthorized.TransactionInformation),
                            response_PurchasePhoneAuthorized.DccDisclaimer,
                            ConvertGalteDex2TimApi.convertCardDataOrNull(response_PurchasePhoneAuthorized.CardData),
                            ConvertGalteDex2TimApi.convertPrintDataOrNull(response_PurchasePhoneAuthorized.PrintData),
                            null, // no AmountTip
                            null, // no AdditionalInfo
                            null  // no Basket
                        );
                        break;

                    default:
                        // Functions outside the nine cases, Activate for example, end here and
                        // become ApiInvalidAnswer in the catch.
                        throw new ArgumentException();
                }
            }
            catch (Exception ex)
            {
                backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));
                logger.log(Level.SEVERE, "actionProcessResponseTransaction: exception", ex);
                throw ex;
            }

            // This is reached only after one of the nine branches has assigned timapiResponse.
            backend.notifyTransactionCompleted(null, timapiResponse);

            logger.exiting(CLASS_NAME, "actionProcessResponseTransaction");
        }


        //============================================================
        override public void actionProcessNotificationStatusChanged()
        {
            // This notification is parsed without try/catch, so any parse failure goes straight to
            // the caller.
            Notification_TerminalStatus notification = new Notification_TerminalStatus(lastReceivedMessage);

            // The lines are in an indexed order
            List<string> displayContentLines = new List<string>();

            // Display lines use the same 1-based padding as receipt header lines. For example, a
            // lone LineNum 2 yields an empty first line and the value second. A LineNum of 0 or
            // null gives index -1 and throws, and there is no catch here.
            foreach (DisplayLine line in notification.DisplayContent.DisplayLine)
            {
                while (displayContentLines.Count < (int)(line.LineNum ?? 0))
                {
                    displayContentLines.Add("");
                }
                displayContentLines[(int)(line.LineNum ?? 0) - 1] = line.Value;
            }

            // Optional parts get defaults: a missing SleepModeStatus is converted from the string
            // none, and a missing ReceiptInformation or SwUpdateAvailable becomes false. The whole
            // TerminalStatus is replaced before listeners are told.
            backend.TerminalStatus = new TerminalStatus(
                displayContentLines,
                SOLVEFEN.TimApi.Protocol.Constants.ConnectionStatus.convertIfValid(notification.ConnectionStatus),
                SOLVEFEN.TimApi.Protocol.Constants.ManagementStatus.convertIfValid(notification.ManagementStatus),
                SOLVEFEN.TimApi.Protocol.Constants.CardReaderStatus.convertIfValid(notification.CardReaderStatus),
                SOLVEFEN.TimApi.Protocol.Constants.TransactionStatus.convertIfValid(notification.TransactionStatus),
                SOLVEFEN.TimApi.Protocol.Constants.SleepModeStatus.convertIfValid((notification.SleepModeStatus != null) ? notification.SleepModeStatus : "none"),
                (notification.ReceiptInformation != null) ? notification.ReceiptInformation.Value : false,
                ConvertGalteDex2TimApi.convertCardDataOrNull(notification.CardData),
                (notification.SwUpdateAvailable != null) ? notification.SwUpdateAvailable.Value : false
            );

            backend.notifyTerminalStatusChanged();

            logger.exiting(CLASS_NAME, "actionProcessNotificationStatusChanged");
        }

        //============================================================
        override public void actionProcessNotificationLicenseChanged()
        {
            logger.entering(CLASS_NAME, "actionProcessNotificationLicenseChanged");

            Notification_LicenseChanged notification = new Notification_LicenseChanged(lastReceivedMessage);

            // The license value is cast to int and stored. No listener is notified of the change
            // here.
            backend.License = (int) notification.License.Value;

            logger.exiting(CLASS_NAME, "actionProcessNotificationLicenseChanged");
        }

        //============================================================
        override public void actionNotifyLoginCompleted()
        {
            logger.entering(CLASS_NAME, "actionNotifyLoginCompleted");

            // This is the only place in this class that reports login completion.
            // actionProcessResponseLogin itself does nothing.
            backend.notifyLoginCompleted(null);

            logger.exiting(CLASS_NAME, "actionNotifyLoginCompleted");
        }

        //============================================================
        override public void actionSimulateActivateCompleted()
        {
            logger.entering(CLASS_NAME, "actionSimulateActivateCompleted");

            // Reports activation as complete with a null response, so listeners receive no print
            // data or sequence counter.
            backend.notifyActivateCompleted(null, null);

            logger.exiting(CLASS_NAME, "actionSimulateActivateCompleted");
        }

        //============================================================
        override public void actionSimulateDeactivateCompleted()
        {
            logger.entering(CLASS_NAME, "actionSimulateDeactivateCompleted");

            // Reports deactivation as complete with a null response. Nothing was sent or parsed.
            backend.notifyDeactivateCompleted(null, null);

            logger.exiting(CLASS_NAME, "actionSimulateDeactivateCompleted");
        }

        //============================================================
        override public void actionSimulateLogoutCompleted()
        {
            logger.entering(CLASS_NAME, "actionSimulateLogoutCompleted");

            // This is the same call actionProcessResponseLogout makes, but without any answer
            // having arrived.
            backend.notifyLogoutCompleted(null);

            logger.exiting(CLASS_NAME, "actionSimulateLogoutCompleted");
        }

        //============================================================
        override public void actionSimulateCommitCompleted()
        {
            logger.entering(CLASS_NAME, "actionSimulateCommitCompleted");

            // This is the same call actionProcessResponseCommit makes. No Commit request is sent
            // on this path.
            backend.notifyCommitCompleted(null);

            logger.exiting(CLASS_NAME, "actionSimulateCommitCompleted");
        }

        //============================================================
        override public void actionClearPendingEvent()
        {
            logger.entering(CLASS_NAME, "actionClearPendingEvent");

            // Resets the single slot. Afterwards every HasPending condition except
            // conditionHasPendingCancel is false.
            pendingRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "actionClearPendingEvent");
        }

        //============================================================
        override public void actionSetPendingActivate()
        {
            logger.entering(CLASS_NAME, "actionSetPendingActivate");

            // Each actionSetPending method overwrites pendingRequest with its own kind. None of
            // them touches the parked request fields or hasPendingCancel.
            pendingRequest = RequestTypes.Activate;

            logger.exiting(CLASS_NAME, "actionSetPendingActivate");
        }

        //============================================================
        override public void actionSetPendingApplicationInformation()
        {
            logger.entering(CLASS_NAME, "actionSetPendingApplicationInformation");

            pendingRequest = RequestTypes.ApplicationInformation;

            logger.exiting(CLASS_NAME, "actionSetPendingApplicationInformation");
        }

        //============================================================
        override public void actionSetPendingBalance()
        {
            logger.entering(CLASS_NAME, "actionSetPendingBalance");

            pendingRequest = RequestTypes.Balance;

            logger.exiting(CLASS_NAME, "actionSetPendingBalance");
        }

        //============================================================
        override public void actionSetPendingChangeSettings()
        {
            logger.entering(CLASS_NAME, "actionSetPendingChangeSettings");

            pendingRequest = RequestTypes.ChangeSettings;

            logger.exiting(CLASS_NAME, "actionSetPendingChangeSettings");
        }

        //============================================================
        override public void actionSetPendingCounterRequest()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCounterRequest");

            // The kind is recorded here, while the object itself waits in requestCounterRequest
            // until actionCounterRequest sends it.
            pendingRequest = RequestTypes.CounterRequest;

            logger.exiting(CLASS_NAME, "actionSetPendingCounterRequest");
        }

        //============================================================
        override public void actionSetPendingCommit()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCommit");

            pendingRequest = RequestTypes.Commit;

            logger.exiting(CLASS_NAME, "actionSetPendingCommit");
        }

        //============================================================
        override public void actionSetPendingDccRates()
        {
            logger.entering(CLASS_NAME, "actionSetPendingDccRates");

            pendingRequest = RequestTypes.DccRates;

            logger.exiting(CLASS_NAME, "actionSetPendingDccRates");
        }

        //============================================================
        override public void actionSetPendingDeactivate()
        {
            logger.entering(CLASS_NAME, "actionSetPendingDeactivate");

            pendingRequest = RequestTypes.Deactivate;

            logger.exiting(CLASS_NAME, "actionSetPendingDeactivate");
        }

        //============================================================
        override public void actionSetPendingHardwareInformation()
        {
            logger.entering(CLASS_NAME, "actionSetPendingHardwareInformation");

            pendingRequest = RequestTypes.HardwareInformation;

            logger.exiting(CLASS_NAME, "actionSetPendingHardwareInformation");
        }

        //============================================================
        override public void actionSetPendingInitTransaction()
        {
            logger.entering(CLASS_NAME, "actionSetPendingInitTransaction");

            pendingRequest = RequestTypes.InitTransaction;

            logger.exiting(CLASS_NAME, "actionSetPendingInitTransaction");
        }

        //============================================================
        override public void actionSetPendingLogin()
        {
            logger.entering(CLASS_NAME, "actionSetPendingLogin");

            // The kind is recorded here. The login object itself comes from setRequestLogin or
            // actionSetDefaultLoginRequest.
            pendingRequest = RequestTypes.Login;

            logger.exiting(CLASS_NAME, "actionSetPendingLogin");
        }

        //============================================================
        override public void actionSetPendingLogout()
        {
            logger.entering(CLASS_NAME, "actionSetPendingLogout");

            pendingRequest = RequestTypes.Logout;

            logger.exiting(CLASS_NAME, "actionSetPendingLogout");
        }

        //============================================================
        override public void actionSetPendingReboot()
        {
            logger.entering(CLASS_NAME, "actionSetPendingReboot");

            pendingRequest = RequestTypes.Reboot;

            logger.exiting(CLASS_NAME, "actionSetPendingReboot");
        }

        //============================================================
        override public void actionSetPendingReceiptRequest()
        {
            logger.entering(CLASS_NAME, "actionSetPendingReceiptRequest");

            pendingRequest = RequestTypes.ReceiptRequest;

            logger.exiting(CLASS_NAME, "actionSetPendingReceiptRequest");
        }

        //============================================================
        override public void actionSetPendingReconciliation()
        {
            logger.entering(CLASS_NAME, "actionSetPendingReconciliation");

            pendingRequest = RequestTypes.Reconciliation;

            logger.exiting(CLASS_NAME, "actionSetPendingReconciliation");
        }

        //============================================================
        override public void actionSetPendingReconfig()
        {
            logger.entering(CLASS_NAME, "actionSetPendingReconfig");

            pendingRequest = RequestTypes.Reconfig;

            logger.exiting(CLASS_NAME, "actionSetPendingReconfig");
        }

        //============================================================
        override public void actionSetPendingSoftwareUpdate()
        {
            logger.entering(CLASS_NAME, "actionSetPendingSoftwareUpdate");

            // The slot kind SoftwareUpdate makes conditionHasPendingSoftwareUpdate true until the
            // slot is cleared or overwritten.
            pendingRequest = RequestTypes.SoftwareUpdate;

            logger.exiting(CLASS_NAME, "actionSetPendingSoftwareUpdate");
        }

        //============================================================
        override public void actionSetPendingSystemInformation()
        {
            logger.entering(CLASS_NAME, "actionSetPendingSystemInformation");

            pendingRequest = RequestTypes.SystemInformation;

            logger.exiting(CLASS_NAME, "actionSetPendingSystemInformation");
        }

        //============================================================
        override public void actionSetPendingBalanceInquiry()
        {
            logger.entering(CLASS_NAME, "actionSetPendingBalanceInquiry");

            pendingRequest = RequestTypes.BalanceInquiry;

            logger.exiting(CLASS_NAME, "actionSetPendingBalanceInquiry");
        }

        //============================================================
        override public void actionSetPendingQueryLoyalty()
        {
            logger.entering(CLASS_NAME, "actionSetPendingQueryLoyalty");

            pendingRequest = RequestTypes.QueryLoyalty;

            logger.exiting(CLASS_NAME, "actionSetPendingQueryLoyalty");
        }

        //============================================================
        override public void actionSetPendingOpenDialogMode()
        {
            logger.entering(CLASS_NAME, "actionSetPendingOpenDialogMode");

            pendingRequest = RequestTypes.OpenDialogMode;

            logger.exiting(CLASS_NAME, "actionSetPendingOpenDialogMode");
        }

        //============================================================
        override public void actionSetPendingCloseDialogMode()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCloseDialogMode");

            pendingRequest = RequestTypes.CloseDialogMode;

            logger.exiting(CLASS_NAME, "actionSetPendingCloseDialogMode");
        }

        //============================================================
        override public void actionSetPendingShowSignatureCapture()
        {
            logger.entering(CLASS_NAME, "actionSetPendingShowSignatureCapture");

            pendingRequest = RequestTypes.ShowSignatureCapture;

            logger.exiting(CLASS_NAME, "actionSetPendingShowSignatureCapture");
        }

        //============================================================
        override public void actionSetPendingShowDialog()
        {
            logger.entering(CLASS_NAME, "actionSetPendingShowDialog");

            pendingRequest = RequestTypes.ShowDialog;

            logger.exiting(CLASS_NAME, "actionSetPendingShowDialog");
        }

        //============================================================
        override public void actionSetPendingTransaction()
        {
            logger.entering(CLASS_NAME, "actionSetPendingTransaction");

            // Marks a transaction as waiting. The object to send is kept in requestTransaction,
            // set through setRequestTransaction.
            pendingRequest = RequestTypes.Transaction;

            logger.exiting(CLASS_NAME, "actionSetPendingTransaction");
        }

        //============================================================
        override public void actionSetPendingCancel()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCancel");

            // Only the cancel flag changes. pendingRequest keeps whatever kind it holds.
            hasPendingCancel = true;

            logger.exiting(CLASS_NAME, "actionSetPendingCancel");
        }

        //============================================================
        override public void actionClearPendingCancel()
        {
            logger.entering(CLASS_NAME, "actionClearPendingCancel");

            // Clears only the cancel flag. The request slot is left as it is.
            hasPendingCancel = false;

            logger.exiting(CLASS_NAME, "actionClearPendingCancel");
        }

        //============================================================
        override public void actionErrorConnectionLost()
        {
            logger.entering(CLASS_NAME, "actionErrorConnectionLost");

            // The actionError methods map each failure kind to one ResultCode. Connection lost
            // maps to ApiConnectionLostTerminal, invalid response to ApiInvalidAnswer, wrong state
            // to GaltedexWrongState, timeout to TimCommunicationFailure and disabled feature to
            // ApiDisabledFeature. All of them except actionErrorRequestInProgress go through
            // failRunningRequest.
            backend.failRunningRequest(new TimException(ResultCode.ApiConnectionLostTerminal));

            logger.exiting(CLASS_NAME, "actionErrorConnectionLost");
        }

        //============================================================
        override public void actionErrorInvalidResponse()
        {
            logger.entering(CLASS_NAME, "actionErrorInvalidResponse");

            // This is the same code the response handlers use when parsing fails, here raised
            // without a parse attempt.
            backend.failRunningRequest(new TimException(ResultCode.ApiInvalidAnswer));

            logger.exiting(CLASS_NAME, "actionErrorInvalidResponse");
        }

        //============================================================
        override public void actionErrorRequestInProgress()
        {
            logger.entering(CLASS_NAME, "actionErrorRequestInProgress");

            // This is thrown rather than passed to failRunningRequest, so the running request is
            // left alone and the exception goes back to whoever triggered this action.
            throw new TimException(ResultCode.RequestPending);
        }

        //============================================================
        override public void actionErrorWrongState()
        {
            logger.entering(CLASS_NAME, "actionErrorWrongState");

            backend.failRunningRequest(new TimException(ResultCode.GaltedexWrongState));

            logger.exiting(CLASS_NAME, "actionErrorWrongState");
        }

        //============================================================
        override public void actionErrorTimeout()
        {
            logger.entering(CLASS_NAME, "actionErrorTimeout");

            // Timeouts are reported as TimCommunicationFailure, not as a connection loss.
            backend.failRunningRequest(new TimException(ResultCode.TimCommunicationFailure));

            logger.exiting(CLASS_NAME, "actionErrorTimeout");
        }

        //============================================================
        override public void actionErrorDisabledFeature()
        {
            logger.entering(CLASS_NAME, "actionErrorDisabledFeature");

            backend.failRunningRequest(new TimException(ResultCode.ApiDisabledFeature));

            logger.exiting(CLASS_NAME, "actionErrorDisabledFeature");
        }


        //============================================================
        override public void actionArmTimeoutTransaction()
        {
            logger.entering(CLASS_NAME, "actionArmTimeoutTransaction");

            // The three timeout actions differ only in the value passed to armTaskTimeout: 30000
            // for requests, 120000 for transactions (four times as long) and 180000 for long
            // requests (six times as long).
            armTaskTimeout(120000);

            logger.exiting(CLASS_NAME, "actionArmTimeoutTransaction");
        }

        //============================================================
        override public void actionArmTimeoutRequest()
        {
            logger.entering(CLASS_NAME, "actionArmTimeoutRequest");

            // This is the shortest of the three values: a quarter of the transaction timeout and a
            // sixth of the long-request one.
            armTaskTimeout(30000);

            logger.exiting(CLASS_NAME, "actionArmTimeoutRequest");
        }

        //============================================================
        override public void actionArmTimeoutLongRequest()
        {
            logger.entering(CLASS_NAME, "actionArmTimeoutLongRequest");

            armTaskTimeout(180000);

            logger.exiting(CLASS_NAME, "actionArmTimeoutLongRequest");
        }

        //============================================================
        override public void actionCancelTimeout()
        {
            logger.entering(CLASS_NAME, "actionCancelTimeout");

            // Stops the task timeout through the backend. The keep-alive tasks are untouched; only
            // dispose cancels those too.
            cancelTaskTimeout();

            logger.exiting(CLASS_NAME, "actionCancelTimeout");
        }

        //============================================================
        override public void actionRunAwayProtection()
        {
            // Stamps the current local time for conditionRunAwayProtection, which stays true for
            // one second after this. Calling it again restarts that second. No trace is written
            // here.
            runAwayTime = DateTime.Now;
        }

        //============================================================
        override public void actionCloseReader()
        {
            logger.entering(CLASS_NAME, "actionCloseReader");

            // The reader, card, maintenance-window and service-menu actions each build an empty
            // request, stamp a sequence number, send it and arm the keep-alive timer. Their
            // answers carry no content, so the matching process methods only notify.
            Request_CloseReader request = new Request_CloseReader();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionCloseReader");
        }

        //============================================================
        override public void actionOpenReader()
        {
            logger.entering(CLASS_NAME, "actionOpenReader");

            // Open reader has no parameters. Its answer is reported by
            // actionProcessResponseOpenReader without parsing.
            Request_OpenReader request = new Request_OpenReader();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionOpenReader");
        }

        //============================================================
        override public void actionEjectCard()
        {
            logger.entering(CLASS_NAME, "actionEjectCard");

            // Eject card has no parameters. Its answer is reported by
            // actionProcessResponseEjectCard without parsing.
            Request_EjectCard request = new Request_EjectCard();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionEjectCard");
        }

        //============================================================
        override public void actionOpenMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionOpenMaintenanceWindow");

            // Opening the maintenance window needs no parameters. The matching close request uses
            // the same shape.
            Request_OpenMaintenanceWindow request = new Request_OpenMaintenanceWindow();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionOpenMaintenanceWindow");
        }

        //============================================================
        override public void actionCloseMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionCloseMaintenanceWindow");

            Request_CloseMaintenanceWindow request = new Request_CloseMaintenanceWindow();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionCloseMaintenanceWindow");
        }

        //============================================================
        override public void actionHoldCommit()
        {
            logger.entering(CLASS_NAME, "actionHoldCommit");

            // HoldCommit is sent with sendMessage but, unlike the requests, takes no sequence
            // number. The keep-alive timer is still armed afterwards.
            backend.sendMessage(new Notification_HoldCommit());

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionHoldCommit");
        }

        //============================================================
        override public void actionActivateServiceMenu()
        {
            logger.entering(CLASS_NAME, "actionActivateServiceMenu");

            // The service menu request needs no parameters. Its answer only triggers
            // notifyActivateServiceMenuCompleted.
            Request_ActivateServiceMenu request = new Request_ActivateServiceMenu();
            request.SequenceNumber = backend.consumeNextSequenceNumber();
            backend.sendMessage(request);

            armKeepAliveTimer();

            logger.exiting(CLASS_NAME, "actionActivateServiceMenu");
        }

        //============================================================
        override public void actionProcessResponseCloseReader()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseCloseReader");

            // No parsing takes place: the close reader answer is reported without reading
            // lastReceivedMessage.
            backend.notifyCloseReaderCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseCloseReader");
        }

        //============================================================
        override public void actionProcessResponseOpenReader()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseOpenReader");

            backend.notifyOpenReaderCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseOpenReader");
        }

        //============================================================
        override public void actionProcessResponseEjectCard()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseEjectCard");

            backend.notifyEjectCardCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseEjectCard");
        }

        //============================================================
        override public void actionProcessResponseOpenMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseOpenMaintenanceWindow");

            // Only completion is reported. Nothing from the answer is passed on.
            backend.notifyOpenMaintenanceWindowCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseOpenMaintenanceWindow");
        }

        //============================================================
        override public void actionProcessResponseCloseMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseCloseMaintenanceWindow");

            backend.notifyCloseMaintenanceWindowCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseCloseMaintenanceWindow");
        }

        //============================================================
        override public void actionProcessResponseActivateServiceMenu()
        {
            logger.entering(CLASS_NAME, "actionProcessResponseActivateServiceMenu");

            backend.notifyActivateServiceMenuCompleted(null);

            logger.exiting(CLASS_NAME, "actionProcessResponseActivateServiceMenu");
        }

        //============================================================
        override public void actionSetPendingCloseReader()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCloseReader");

            // Like the other actionSetPending methods, this overwrites the single slot.
            // conditionHasPendingCloseReader reads it back.
            pendingRequest = RequestTypes.CloseReader;

            logger.exiting(CLASS_NAME, "actionSetPendingCloseReader");
        }

        //============================================================
        override public void actionSetPendingOpenReader()
        {
            logger.entering(CLASS_NAME, "actionSetPendingOpenReader");

            pendingRequest = RequestTypes.OpenReader;

            logger.exiting(CLASS_NAME, "actionSetPendingOpenReader");
        }

        //============================================================
        override public void actionSetPendingEjectCard()
        {
            logger.entering(CLASS_NAME, "actionSetPendingEjectCard");

            pendingRequest = RequestTypes.EjectCard;

            logger.exiting(CLASS_NAME, "actionSetPendingEjectCard");
        }

        //============================================================
        override public void actionSetPendingOpenMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionSetPendingOpenMaintenanceWindow");

            pendingRequest = RequestTypes.OpenMaintenanceWindow;

            logger.exiting(CLASS_NAME, "actionSetPendingOpenMaintenanceWindow");
        }

        //============================================================
        override public void actionSetPendingCloseMaintenanceWindow()
        {
            logger.entering(CLASS_NAME, "actionSetPendingCloseMaintenanceWindow");

            pendingRequest = RequestTypes.CloseMaintenanceWindow;

            logger.exiting(CLASS_NAME, "actionSetPendingCloseMaintenanceWindow");
        }

        //============================================================
        override public void actionSetPendingActivateServiceMenu()
        {
            logger.entering(CLASS_NAME, "actionSetPendingActivateServiceMenu");

            // Records the service menu kind in the slot. The request object is built fresh by
            // actionActivateServiceMenu, so nothing is parked.
            pendingRequest = RequestTypes.ActivateServiceMenu;

            logger.exiting(CLASS_NAME, "actionSetPendingActivateServiceMenu");
        }


        //============================================================
        // Getters
        //============================================================

        public RequestTypes getPendingRequest()
        {
            // Exposes the single pending slot, which holds NoRequest when nothing is waiting. The
            // cancel flag is not included.
            return pendingRequest;
        }
    }

}
