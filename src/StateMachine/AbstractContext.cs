/*
 * Runs a state machine in which one current state object receives every event. start puts the
 * machine in Initial, and each public event method forwards one event to the current state while
 * holding the instance lock. setState makes each transition by calling exitState on the old state
 * and enterState on the new one. Subclasses supply the abstract condition and action methods, and
 * the states built here are given the context itself, so they can reach those members. A handler
 * that throws TimException with code RequestPending has it passed back to the caller; any other
 * failure is logged and a fresh ErrorState becomes current.
 */
using SOLVEFEN.TimApi.StateMachine.States;
using SOLVEFEN.TimApi.Utility.Logger;
using SOLVEFEN.TimApi.Constants;
using System;
using System.Runtime.CompilerServices;

namespace SOLVEFEN.TimApi.StateMachine
{
    /// <summary>
    /// Holds exactly one current state at a time, in the private state field. start must run before
    /// any event method, because the field is null until then and each event method dereferences it
    /// without a null check.
    /// </summary>
    public abstract class AbstractContext
    {
        public static readonly string LOGGER_NAME = "TimApi.StateMachine";
        public static readonly string CLASS_NAME = "AbstractContext";

        /// <summary>
        /// Static field initializers run in textual order, so LOGGER_NAME is already assigned when
        /// this call reads it. Moving this declaration above LOGGER_NAME would pass null to
        /// getLogger. The logger is static, so every context instance and every subclass shares it.
        /// </summary>
        protected static readonly Logger logger = Logger.getLogger(LOGGER_NAME);

        /// <summary>
        /// This is the only mutable field. It is null before start, during start's reset, and
        /// briefly inside setState when a failed exitState clears it before ErrorState is entered.
        /// Only setState and start assign it.
        /// </summary>
        private IAbstractState state;

        /// <summary>
        /// Transition conditions
        /// </summary>
        public abstract bool conditionIsEnabledAutoConnect();

        /// <summary>
        /// This and the other condition methods are parameterless bool queries that every concrete
        /// subclass must implement. They are public, so a state object holding this context can
        /// call them, such as the Initial and ErrorState instances constructed here with this.
        /// </summary>
        public abstract bool conditionIsEnabledAutoLogin();

        public abstract bool conditionIsEnabledFetchBrands();

        public abstract bool conditionIsEnabledAutoActivate();

        public abstract bool conditionIsEnabledAutoCommit();

        public abstract bool conditionIsEnabledAutoDeactivate();

        public abstract bool conditionIsEnabledAutoLogout();

        public abstract bool conditionIsEnabledAutoDisconnect();

        public abstract bool conditionHasPendingEvent();

        public abstract bool conditionHasPendingActivate();

        public abstract bool conditionHasPendingApplicationInformation();

        public abstract bool conditionHasPendingBalance();

        public abstract bool conditionHasPendingChangeSettings();

        public abstract bool conditionHasPendingCounterRequest();

        public abstract bool conditionHasPendingCommit();

        public abstract bool conditionHasPendingDccRates();

        public abstract bool conditionHasPendingDeactivate();

        public abstract bool conditionHasPendingHardwareInformation();

        public abstract bool conditionHasPendingInitTransaction();

        public abstract bool conditionHasPendingLogin();

        public abstract bool conditionHasPendingLogout();

        public abstract bool conditionHasPendingReboot();

        public abstract bool conditionHasPendingReceiptRequest();

        public abstract bool conditionHasPendingReconciliation();

        public abstract bool conditionHasPendingReconfig();

        public abstract bool conditionHasPendingSoftwareUpdate();

        public abstract bool conditionHasPendingSystemInformation();

        public abstract bool conditionHasPendingTransaction();

        public abstract bool conditionHasPendingCancel();

        public abstract bool conditionTransactionNoCommit();

        public abstract bool conditionHasTerminalFeatures();

        public abstract bool conditionSupportedFeatureAutoCommit();

        public abstract bool conditionMandatoryFeatureAutoCommit();

        public abstract bool conditionIsApplicationInformationNotSupported();

        public abstract bool conditionRunAwayProtection();

        public abstract bool conditionHasGuideUnattended();

        public abstract bool conditionHasPendingCloseReader();

        public abstract bool conditionHasPendingOpenReader();

        public abstract bool conditionHasPendingEjectCard();

        public abstract bool conditionHasPendingOpenMaintenanceWindow();

        public abstract bool conditionHasPendingCloseMaintenanceWindow();

        public abstract bool conditionHasPendingActivateServiceMenu();

        public abstract bool conditionHasGuideAdvancedRetail();

        public abstract bool conditionHasPendingBalanceInquiry();

        public abstract bool conditionHasPendingQueryLoyalty();

        public abstract bool conditionHasGuideDialog();

        public abstract bool conditionHasPendingOpenDialogMode();

        public abstract bool conditionHasPendingCloseDialogMode();

        public abstract bool conditionHasPendingShowSignatureCapture();

        public abstract bool conditionHasPendingShowDialog();

        /// <summary>
        /// Transition actions
        /// </summary>
        public abstract void actionActivate();

        /// <summary>
        /// Actions, like conditions, are parameterless and must be implemented by the subclass.
        /// They return void, so any input they use or result they produce has to be held in the
        /// subclass rather than passed through these calls.
        /// </summary>
        public abstract void actionApplicationInformation();

        public abstract void actionBalance();

        public abstract void actionCancel();

        public abstract void actionChangeSettings();

        public abstract void actionCommit();

        public abstract void actionCounterRequest();

        public abstract void actionDccRates();

        public abstract void actionDeactivate();

        public abstract void actionHardwareInformation();

        public abstract void actionInitTransaction();

        public abstract void actionLogin();

        public abstract void actionLogout();

        public abstract void actionReboot();

        public abstract void actionReconciliation();

        public abstract void actionReconfig();

        public abstract void actionReceiptRequest();

        public abstract void actionRequestFeatures();

        public abstract void actionRollback();

        public abstract void actionSoftwareUpdate();

        public abstract void actionSystemInformation();

        public abstract void actionTransaction();

        public abstract void actionSetDefaultLoginRequest();

        public abstract void actionConnect();

        public abstract void actionDisconnect();

        public abstract void actionSendErrorResponseDisconnect();

        public abstract void actionSendKeepAliveNotification();

        /// <summary>
        /// The actionProcessResponse and actionProcessNotification methods are public like every
        /// other action, so state objects given this context can invoke them.
        /// </summary>
        public abstract void actionProcessResponseActivate();

        public abstract void actionProcessResponseApplicationInformation();

        public abstract void actionProcessResponseBalance();

        public abstract void actionProcessResponseChangeSettings();

        public abstract void actionProcessResponseCommit();

        public abstract void actionProcessResponseCounterRequest();

        public abstract void actionProcessResponseDeactivate();

        public abstract void actionProcessResponseDccRates();

        public abstract void actionProcessResponseError();

        public abstract void actionProcessResponseFeatureRequest();

        public abstract void actionProcessResponseHardwareInformation();

        public abstract void actionProcessResponseInitTransaction();

        public abstract void actionProcessResponseLogin();

        public abstract void actionProcessResponseLogout();

        public abstract void actionProcessResponseReboot();

        public abstract void actionProcessResponseRollback();

        public abstract void actionProcessResponseReceiptRequest();

        public abstract void actionProcessResponseReconciliation();

        public abstract void actionProcessResponseReconfig();

        public abstract void actionProcessResponseSoftwareUpdate();

        public abstract void actionProcessResponseSystemInformation();

        public abstract void actionProcessResponseTransaction();

        public abstract void actionProcessNotificationStatusChanged();

        public abstract void actionProcessNotificationLicenseChanged();

        public abstract void actionNotifyLoginCompleted();

        public abstract void actionSimulateActivateCompleted();

        public abstract void actionSimulateDeactivateCompleted();

        public abstract void actionSimulateLogoutCompleted();

        public abstract void actionSimulateCommitCompleted();

        /// <summary>
        /// The names of actionClearPendingEvent and the actionSetPending family match the
        /// conditionHasPending queries declared above.
        /// </summary>
        public abstract void actionClearPendingEvent();

        public abstract void actionSetPendingActivate();

        public abstract void actionSetPendingApplicationInformation();

        public abstract void actionSetPendingBalance();

        public abstract void actionSetPendingChangeSettings();

        public abstract void actionSetPendingCounterRequest();

        public abstract void actionSetPendingCommit();

        public abstract void actionSetPendingDccRates();

        public abstract void actionSetPendingDeactivate();

        public abstract void actionSetPendingHardwareInformation();

        public abstract void actionSetPendingInitTransaction();

        public abstract void actionSetPendingLogin();

        public abstract void actionSetPendingLogout();

        public abstract void actionSetPendingReboot();

        public abstract void actionSetPendingReceiptRequest();

        public abstract void actionSetPendingReconciliation();

        public abstract void actionSetPendingReconfig();

        public abstract void actionSetPendingSoftwareUpdate();

        public abstract void actionSetPendingSystemInformation();

        public abstract void actionSetPendingTransaction();

        public abstract void actionSetPendingCancel();

        public abstract void actionClearPendingCancel();

        /// <summary>
        /// The actionError methods take no arguments, so the kind of error is fixed by which method
        /// is called.
        /// </summary>
        public abstract void actionErrorConnectionLost();

        public abstract void actionErrorInvalidResponse();

        public abstract void actionErrorRequestInProgress();

        public abstract void actionErrorWrongState();

        public abstract void actionErrorTimeout();

        public abstract void actionErrorDisabledFeature();

        /// <summary>
        /// Three arm methods and actionCancelTimeout are declared for timeouts. eventTimeout
        /// further down is the event method whose name matches them.
        /// </summary>
        public abstract void actionArmTimeoutTransaction();

        public abstract void actionArmTimeoutRequest();

        public abstract void actionArmTimeoutLongRequest();

        public abstract void actionCancelTimeout();

        public abstract void actionRunAwayProtection();

        public abstract void actionCloseReader();

        public abstract void actionOpenReader();

        public abstract void actionEjectCard();

        public abstract void actionOpenMaintenanceWindow();

        public abstract void actionCloseMaintenanceWindow();

        public abstract void actionHoldCommit();

        public abstract void actionActivateServiceMenu();

        public abstract void actionProcessResponseCloseReader();

        public abstract void actionProcessResponseOpenReader();

        public abstract void actionProcessResponseEjectCard();

        public abstract void actionProcessResponseOpenMaintenanceWindow();

        public abstract void actionProcessResponseCloseMaintenanceWindow();

        public abstract void actionProcessResponseActivateServiceMenu();

        public abstract void actionSetPendingCloseReader();

        public abstract void actionSetPendingOpenReader();

        public abstract void actionSetPendingEjectCard();

        public abstract void actionSetPendingOpenMaintenanceWindow();

        public abstract void actionSetPendingCloseMaintenanceWindow();

        public abstract void actionSetPendingActivateServiceMenu();

        public abstract void actionBalanceInquiry();

        public abstract void actionQueryLoyalty();

        public abstract void actionProcessResponseBalanceInquiry();

        public abstract void actionProcessResponseQueryLoyalty();

        public abstract void actionSetPendingBalanceInquiry();

        public abstract void actionSetPendingQueryLoyalty();

        public abstract void actionOpenDialogMode();

        public abstract void actionCloseDialogMode();

        public abstract void actionShowSignatureCapture();

        public abstract void actionShowDialog();

        public abstract void actionProcessResponseOpenDialogMode();

        public abstract void actionProcessResponseCloseDialogMode();

        public abstract void actionProcessResponseShowSignatureCapture();

        public abstract void actionProcessResponseShowDialog();

        public abstract void actionSetPendingOpenDialogMode();

        public abstract void actionSetPendingCloseDialogMode();

        public abstract void actionSetPendingShowSignatureCapture();

        public abstract void actionSetPendingShowDialog();

        /// <summary>
        /// Start state machine, arm INITIAL state
        /// </summary>
        public void start()
        {
            // The entry and exit traces use GetType(), so they name the concrete subclass rather
            // than AbstractContext; the event methods and setState trace the same way.
            logger.entering(GetType().ToString(), "start");
            // Clearing the field first makes setState skip exitState. Calling start again
            // therefore abandons the current state without running its exit step, and Initial is
            // entered directly.
            state = null;
            // If Initial's enterState throws, setState logs the failure and moves to ErrorState,
            // so start returns normally either way. Unlike the event methods, start is not marked
            // Synchronized and does not take the instance lock.
            setState(new Initial(this));
            logger.exiting(GetType().ToString(), "start");
        }

        /// <summary>
        /// Send event eventActivate
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventActivate()
        {
            // Every event method has this shape: an entry trace, one call on the current state,
            // then a split on failure. The Synchronized attribute locks on this instance for the
            // whole method, so two threads cannot deliver events to the same context at the same
            // time.
            logger.entering(GetType().ToString(), "eventActivate");
            try
            {
                // The current state object decides how to handle activate. The field is private,
                // so any state change the handler makes goes through setState. That call runs
                // while this method still holds the lock, and the lock is reentrant, so the nested
                // call proceeds on the same thread.
                state.activate();
            }
            catch (TimException e)
            {
                // Only RequestPending is passed back to the caller, matching the documented
                // exception; any other TimException code is handled like any other failure.
                // Example: if the current state's activate throws TimException with
                // RequestPending, the caller receives that exception and the state stays as the
                // handler left it.
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    // Rethrowing skips both the move to ErrorState and the exit trace.
                    throw e;
                }
                // The field is read here, after the handler ran. If the handler switched states
                // before throwing, the logged name is that of the new state, not the state that
                // received the event.
                logger.log(Level.SEVERE, "Sending event eventActivate failed on state " + state.getName() + " with no Fail-State set", e);
                // Each failure builds a new ErrorState. setState first runs exitState on the
                // current state, so the state whose handler failed still gets its exit step.
                setState(new ErrorState(this));
                // Returning here skips the exit trace, so an entry trace with no matching exit
                // trace in the log marks a failed event. The caller gets a normal return and can
                // see the failure only through the new state.
                return;
            }
            catch (Exception e)
            {
                // Exceptions of any other type take the same path as a non-pending TimException
                // and are never rethrown.
                logger.log(Level.SEVERE, "Sending event eventActivate failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            // Reached only when the handler returned without throwing.
            logger.exiting(GetType().ToString(), "eventActivate");
        }

        /// <summary>
        /// Send event eventApplicationInformation
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventApplicationInformation()
        {
            logger.entering(GetType().ToString(), "eventApplicationInformation");
            try
            {
                // The outcome depends only on which state object is current when the call arrives.
                // This wrapper adds no state-specific logic, so the same event can lead to
                // different transitions in different states.
                state.applicationInformation();
            }
            catch (TimException e)
            {
                // This TimException clause has to stay ahead of the general Exception clause,
                // because C# rejects a catch for a derived type placed after a catch for its base
                // type.
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventApplicationInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventApplicationInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventApplicationInformation");
        }

        /// <summary>
        /// Send event eventBalance
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventBalance()
        {
            logger.entering(GetType().ToString(), "eventBalance");
            try
            {
                // Example trace: the current state's balance throws TimException with a code other
                // than RequestPending. The check below is false, the log line names eventBalance
                // and that state, ErrorState becomes current, and eventBalance returns without an
                // exception.
                state.balance();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventBalance failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventBalance failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventBalance");
        }

        /// <summary>
        /// Send event eventCancel
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCancel()
        {
            logger.entering(GetType().ToString(), "eventCancel");
            try
            {
                // Cancel takes the same instance lock as every other event. A cancel sent from a
                // second thread waits until any event already running on this context returns; it
                // cannot interrupt a handler partway through.
                state.cancel();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    // A cancel handler that reports RequestPending hands that exception to the
                    // caller in the same way as the request events.
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCancel failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCancel failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCancel");
        }

        /// <summary>
        /// Send event eventChangeSettings
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventChangeSettings()
        {
            logger.entering(GetType().ToString(), "eventChangeSettings");
            try
            {
                // Nothing here filters repeated events. Calling eventChangeSettings twice runs the
                // handler twice, so any guarding against duplicates has to live in the state
                // objects or the subclass.
                state.changeSettings();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventChangeSettings failed on state " + state.getName() + " with no Fail-State set", e);
                // ErrorState is reached through the ordinary setState. The current state's
                // exitState and ErrorState's enterState both run, and any failure in them follows
                // setState's own rules.
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventChangeSettings failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventChangeSettings");
        }

        /// <summary>
        /// Send event eventCommit
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCommit()
        {
            logger.entering(GetType().ToString(), "eventCommit");
            try
            {
                // Example: with state S current, if S.commit throws TimException with
                // RequestPending, eventCommit throws it and S stays current. If S.commit throws
                // InvalidOperationException instead, the failure is logged against S and
                // ErrorState becomes current.
                state.commit();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCommit failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCommit failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCommit");
        }

        /// <summary>
        /// Send event eventConnect
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventConnect()
        {
            logger.entering(GetType().ToString(), "eventConnect");
            try
            {
                // start must have run first, because the field is null until then and this line
                // dereferences it without a check.
                state.connect();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                // The error is logged at SEVERE with the exception attached. That log line is the
                // only record of the failure, since the caller sees a normal return.
                logger.log(Level.SEVERE, "Sending event eventConnect failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventConnect failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventConnect");
        }

        /// <summary>
        /// Send event eventCounterRequest
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCounterRequest()
        {
            logger.entering(GetType().ToString(), "eventCounterRequest");
            try
            {
                // The handler runs inside this method's lock, so a slow handler delays every other
                // event on the same context, including eventConnected and eventTimeout.
                state.counterRequest();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCounterRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCounterRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCounterRequest");
        }

        /// <summary>
        /// Send event eventDeactivate
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventDeactivate()
        {
            logger.entering(GetType().ToString(), "eventDeactivate");
            try
            {
                // If the handler calls setState and then throws, the failure is logged against the
                // state it moved to, and that state is the one whose exitState runs on the way to
                // ErrorState.
                state.deactivate();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventDeactivate failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventDeactivate failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventDeactivate");
        }

        /// <summary>
        /// Send event eventDisconnect
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventDisconnect()
        {
            logger.entering(GetType().ToString(), "eventDisconnect");
            try
            {
                // The state method takes no arguments, so whatever the handler works on must
                // already be held by the state or be reachable from it.
                state.disconnect();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventDisconnect failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventDisconnect failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventDisconnect");
        }

        /// <summary>
        /// Send event eventDccRates
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventDccRates()
        {
            logger.entering(GetType().ToString(), "eventDccRates");
            try
            {
                // Nothing is returned to the caller. Success and the non-pending failures both end
                // in a normal return, and only the resulting state tells them apart.
                state.dccRates();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventDccRates failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventDccRates failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventDccRates");
        }

        /// <summary>
        /// Send event eventHardwareInformation
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventHardwareInformation()
        {
            logger.entering(GetType().ToString(), "eventHardwareInformation");
            try
            {
                // The handler's return is not read, so a state shows its outcome only through its
                // side effects or by throwing.
                state.hardwareInformation();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                // This method has no per-state fallback: on any failure other than RequestPending
                // it goes straight to ErrorState, whatever state was current.
                logger.log(Level.SEVERE, "Sending event eventHardwareInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventHardwareInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventHardwareInformation");
        }

        /// <summary>
        /// Send event eventInitTransaction
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventInitTransaction()
        {
            logger.entering(GetType().ToString(), "eventInitTransaction");
            try
            {
                // Two threads calling eventInitTransaction at the same time are serialized by the
                // lock. The second handler call sees whatever state the first one left, which may
                // already be ErrorState.
                state.initTransaction();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventInitTransaction failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventInitTransaction failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventInitTransaction");
        }

        /// <summary>
        /// Send event eventLogin
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventLogin()
        {
            logger.entering(GetType().ToString(), "eventLogin");
            try
            {
                // If the login handler calls another event method of this context on the same
                // thread, the reentrant lock lets that nested event run at once instead of
                // deadlocking. The nested event may change the state before this call returns.
                state.login();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventLogin failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventLogin failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventLogin");
        }

        /// <summary>
        /// Send event eventLogout
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventLogout()
        {
            logger.entering(GetType().ToString(), "eventLogout");
            try
            {
                // No timeout or retry is applied here; the caller is blocked for as long as the
                // state's logout handler runs.
                state.logout();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    // The handler's own TimException object is rethrown, so its ResultCode reaches
                    // the caller unchanged.
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventLogout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventLogout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventLogout");
        }

        /// <summary>
        /// Send event eventReboot
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventReboot()
        {
            logger.entering(GetType().ToString(), "eventReboot");
            try
            {
                // Apart from a TimException with code RequestPending, exceptions from the handler
                // are absorbed here, whatever their type.
                state.reboot();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventReboot failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventReboot failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventReboot");
        }

        /// <summary>
        /// Send event eventReconciliation
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventReconciliation()
        {
            logger.entering(GetType().ToString(), "eventReconciliation");
            try
            {
                // The failure handling does not distinguish why the handler threw. An exception
                // raised by anything the handler calls is treated the same as one the state throws
                // itself.
                state.reconciliation();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventReconciliation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventReconciliation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventReconciliation");
        }

        /// <summary>
        /// Send event eventReceiptRequest
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventReceiptRequest()
        {
            logger.entering(GetType().ToString(), "eventReceiptRequest");
            try
            {
                // Right after start, the state receiving this call is Initial, or ErrorState if
                // Initial's enterState threw, unless enterState itself moved to another state.
                state.receiptRequest();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventReceiptRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventReceiptRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventReceiptRequest");
        }

        /// <summary>
        /// Send event eventReconfig
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventReconfig()
        {
            logger.entering(GetType().ToString(), "eventReconfig");
            try
            {
                // This wrapper undoes nothing the handler did before throwing; it only logs the
                // failure and moves to ErrorState.
                state.reconfig();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventReconfig failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventReconfig failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventReconfig");
        }

        /// <summary>
        /// Send event eventRollback
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventRollback()
        {
            logger.entering(GetType().ToString(), "eventRollback");
            try
            {
                // The names actionRollback and actionProcessResponseRollback above match this
                // event, but this method only forwards to the current state's rollback. No event
                // method in this class calls an action directly.
                state.rollback();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventRollback failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventRollback failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventRollback");
        }

        /// <summary>
        /// Send event eventSoftwareUpdate
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventSoftwareUpdate()
        {
            logger.entering(GetType().ToString(), "eventSoftwareUpdate");
            try
            {
                // A long-running handler blocks every other event, including eventTimeout and
                // eventKeepAliveTimer, because they need the same lock.
                state.softwareUpdate();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventSoftwareUpdate failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventSoftwareUpdate failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventSoftwareUpdate");
        }

        /// <summary>
        /// Send event eventSystemInformation
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventSystemInformation()
        {
            logger.entering(GetType().ToString(), "eventSystemInformation");
            try
            {
                // For an instance method, the Synchronized attribute locks on this instance. Code
                // outside the class that locks on the context object therefore also holds off
                // every event method while it holds that lock.
                state.systemInformation();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventSystemInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventSystemInformation failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventSystemInformation");
        }

        /// <summary>
        /// Send event eventTransaction
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventTransaction()
        {
            logger.entering(GetType().ToString(), "eventTransaction");
            try
            {
                // Example: a transaction handler that moves to another state and returns normally
                // produces only the entry and exit traces here. The new state is then what
                // getState returns.
                state.transaction();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventTransaction failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventTransaction failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventTransaction");
        }

        /// <summary>
        /// Send event eventConnected
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventConnected()
        {
            logger.entering(GetType().ToString(), "eventConnected");
            try
            {
                // The wrapper is the same for every event, so a RequestPending TimException from
                // the connected handler is thrown back to whoever called eventConnected, as it is
                // for eventActivate.
                state.connected();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventConnected failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventConnected failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventConnected");
        }

        /// <summary>
        /// Send event eventConnectFailed
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventConnectFailed()
        {
            logger.entering(GetType().ToString(), "eventConnectFailed");
            try
            {
                // No error detail is passed along: the handler receives only the connectFailed
                // call itself.
                state.connectFailed();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventConnectFailed failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventConnectFailed failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventConnectFailed");
        }

        /// <summary>
        /// Send event eventDisconnected
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventDisconnected()
        {
            logger.entering(GetType().ToString(), "eventDisconnected");
            try
            {
                // If the handler throws, setState still runs exitState on the way to ErrorState,
                // so the state's exit step runs even when its disconnected handler failed.
                state.disconnected();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventDisconnected failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventDisconnected failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventDisconnected");
        }

        /// <summary>
        /// Send event eventResponseRequest
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventResponseRequest()
        {
            logger.entering(GetType().ToString(), "eventResponseRequest");
            try
            {
                // A failure while handling a response follows the same split. The code that calls
                // this method has to expect a RequestPending TimException and no other exception
                // from it.
                state.responseRequest();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventResponseRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventResponseRequest failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventResponseRequest");
        }

        /// <summary>
        /// Send event eventResponseError
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventResponseError()
        {
            logger.entering(GetType().ToString(), "eventResponseError");
            try
            {
                // This event and eventResponseInvalid are ordinary calls on the state. This method
                // moves to ErrorState only if the handler throws, not because of which event was
                // sent.
                state.responseError();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventResponseError failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventResponseError failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventResponseError");
        }

        /// <summary>
        /// Send event eventResponseInvalid
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventResponseInvalid()
        {
            logger.entering(GetType().ToString(), "eventResponseInvalid");
            try
            {
                // Example: the current state's responseInvalid calls setState to move to another
                // state and then returns normally. This method writes its exit trace, and the
                // machine stays in that other state, not ErrorState.
                state.responseInvalid();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventResponseInvalid failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventResponseInvalid failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventResponseInvalid");
        }

        /// <summary>
        /// Send event eventNotificationStatusChanged
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventNotificationStatusChanged()
        {
            logger.entering(GetType().ToString(), "eventNotificationStatusChanged");
            try
            {
                // Notification events share the instance lock with request events, so a
                // notification that arrives while a request handler runs waits until that handler
                // returns.
                state.notificationStatusChanged();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventNotificationStatusChanged failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventNotificationStatusChanged failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventNotificationStatusChanged");
        }

        /// <summary>
        /// Send event eventNotificationLicenseChanged
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventNotificationLicenseChanged()
        {
            logger.entering(GetType().ToString(), "eventNotificationLicenseChanged");
            try
            {
                // A failure while handling this notification moves the whole context to
                // ErrorState, the same outcome as a failed request.
                state.notificationLicenseChanged();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventNotificationLicenseChanged failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventNotificationLicenseChanged failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventNotificationLicenseChanged");
        }

        /// <summary>
        /// Send event eventNotificationKeepAlive
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventNotificationKeepAlive()
        {
            logger.entering(GetType().ToString(), "eventNotificationKeepAlive");
            try
            {
                // A keep-alive also goes through the lock and the full error handling, so an
                // unexpected exception in its handler ends in ErrorState like any other failed
                // event.
                state.notificationKeepAlive();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventNotificationKeepAlive failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventNotificationKeepAlive failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventNotificationKeepAlive");
        }

        /// <summary>
        /// Send event eventTimeout
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventTimeout()
        {
            logger.entering(GetType().ToString(), "eventTimeout");
            try
            {
                // The timeout goes to whatever state is current when this method is called. That
                // may not be the state that was current when a timeout was armed.
                state.timeout();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventTimeout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventTimeout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventTimeout");
        }

        /// <summary>
        /// Send event eventKeepAliveTimeout
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventKeepAliveTimeout()
        {
            logger.entering(GetType().ToString(), "eventKeepAliveTimeout");
            try
            {
                // If a long-running handler holds the lock, this call waits. The keep-alive
                // timeout is then handled by whatever state is current after that handler returns.
                state.keepAliveTimeout();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventKeepAliveTimeout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventKeepAliveTimeout failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventKeepAliveTimeout");
        }

        /// <summary>
        /// Send event eventKeepAliveTimer
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventKeepAliveTimer()
        {
            logger.entering(GetType().ToString(), "eventKeepAliveTimer");
            try
            {
                // Each call forwards the event once. The method keeps no count or timestamp, so no
                // interval logic is applied here.
                state.keepAliveTimer();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventKeepAliveTimer failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventKeepAliveTimer failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventKeepAliveTimer");
        }

        /// <summary>
        /// Send event eventCloseReader
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCloseReader()
        {
            logger.entering(GetType().ToString(), "eventCloseReader");
            try
            {
                // Each state method called from an event method must exist on IAbstractState. A
                // new event therefore needs a new interface method as well as a wrapper of this
                // shape.
                state.closeReader();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCloseReader failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCloseReader failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCloseReader");
        }

        /// <summary>
        /// Send event eventOpenReader
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventOpenReader()
        {
            logger.entering(GetType().ToString(), "eventOpenReader");
            try
            {
                // openReader is called on the field as it stands. If an earlier failure left
                // ErrorState current, ErrorState's handler receives this request.
                state.openReader();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventOpenReader failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventOpenReader failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventOpenReader");
        }

        /// <summary>
        /// Send event eventEjectCard
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventEjectCard()
        {
            logger.entering(GetType().ToString(), "eventEjectCard");
            try
            {
                // After a RequestPending TimException this method has not changed the state, and
                // calling eventEjectCard again runs the handler again.
                state.ejectCard();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventEjectCard failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventEjectCard failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventEjectCard");
        }

        /// <summary>
        /// Send event eventOpenMaintenanceWindow
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventOpenMaintenanceWindow()
        {
            logger.entering(GetType().ToString(), "eventOpenMaintenanceWindow");
            try
            {
                // Open and close are separate events with separate handlers, and nothing here
                // pairs them. A close with no earlier open is forwarded to the current state like
                // any other event.
                state.openMaintenanceWindow();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventOpenMaintenanceWindow failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventOpenMaintenanceWindow failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventOpenMaintenanceWindow");
        }

        /// <summary>
        /// Send event eventCloseMaintenanceWindow
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCloseMaintenanceWindow()
        {
            logger.entering(GetType().ToString(), "eventCloseMaintenanceWindow");
            try
            {
                // The lock does not guarantee first-come order, so when an open and a close race
                // from two threads, either one may be handled first.
                state.closeMaintenanceWindow();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCloseMaintenanceWindow failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCloseMaintenanceWindow failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCloseMaintenanceWindow");
        }

        /// <summary>
        /// Send event eventHoldCommit
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventHoldCommit()
        {
            logger.entering(GetType().ToString(), "eventHoldCommit");
            try
            {
                // actionHoldCommit above shares this name, but the event only reaches the current
                // state's holdCommit; the state object decides what follows.
                state.holdCommit();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventHoldCommit failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventHoldCommit failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventHoldCommit");
        }

        /// <summary>
        /// Send event eventActivateServiceMenu
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventActivateServiceMenu()
        {
            logger.entering(GetType().ToString(), "eventActivateServiceMenu");
            try
            {
                // A non-pending failure here leaves the context in ErrorState. Every later event,
                // of whatever kind, then goes to ErrorState's handlers until a transition moves
                // the machine out of it.
                state.activateServiceMenu();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventActivateServiceMenu failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventActivateServiceMenu failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventActivateServiceMenu");
        }

        /// <summary>
        /// Send event eventBalanceInquiry
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventBalanceInquiry()
        {
            logger.entering(GetType().ToString(), "eventBalanceInquiry");
            try
            {
                // This event calls balanceInquiry on the state rather than balance, so each state
                // can handle it differently from eventBalance.
                state.balanceInquiry();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventBalanceInquiry failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventBalanceInquiry failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventBalanceInquiry");
        }

        /// <summary>
        /// Send event eventQueryLoyalty
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventQueryLoyalty()
        {
            logger.entering(GetType().ToString(), "eventQueryLoyalty");
            try
            {
                // Every event method reads the field at call time and nothing caches the state, so
                // a transition made by an earlier event is seen here.
                state.queryLoyalty();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventQueryLoyalty failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventQueryLoyalty failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventQueryLoyalty");
        }

        /// <summary>
        /// Send event eventOpenDialogMode
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventOpenDialogMode()
        {
            logger.entering(GetType().ToString(), "eventOpenDialogMode");
            try
            {
                // Opening and closing dialog mode are separate events, and each is forwarded
                // unchanged to the current state.
                state.openDialogMode();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventOpenDialogMode failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventOpenDialogMode failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventOpenDialogMode");
        }

        /// <summary>
        /// Send event eventCloseDialogMode
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventCloseDialogMode()
        {
            logger.entering(GetType().ToString(), "eventCloseDialogMode");
            try
            {
                // A close with no earlier open is not rejected here; any such check happens in the
                // current state's closeDialogMode.
                state.closeDialogMode();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventCloseDialogMode failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventCloseDialogMode failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventCloseDialogMode");
        }

        /// <summary>
        /// Send event eventShowSignatureCapture
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventShowSignatureCapture()
        {
            logger.entering(GetType().ToString(), "eventShowSignatureCapture");
            try
            {
                // While this handler runs, the whole context stays locked, and events such as
                // eventCancel wait until it returns.
                state.showSignatureCapture();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventShowSignatureCapture failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventShowSignatureCapture failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventShowSignatureCapture");
        }

        /// <summary>
        /// Send event eventShowDialog
        /// </summary>
        /// <exception cref="TimException">with {@link ResultCodes.REQUEST_PENDING} if transaction or request is pending.</exception>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void eventShowDialog()
        {
            logger.entering(GetType().ToString(), "eventShowDialog");
            try
            {
                // Every event method from eventActivate to here follows one pattern, so a change
                // to the error handling has to be repeated in each of them.
                state.showDialog();
            }
            catch (TimException e)
            {
                if (ResultCode.RequestPending.Equals(e.ResultCode))
                {
                    throw e;
                }
                logger.log(Level.SEVERE, "Sending event eventShowDialog failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "Sending event eventShowDialog failed on state " + state.getName() + " with no Fail-State set", e);
                setState(new ErrorState(this));
                return;
            }
            logger.exiting(GetType().ToString(), "eventShowDialog");
        }

        /// <summary>
        /// state
        /// </summary>
        public IAbstractState getState()
        {
            // Returns the field as it is, so the result is null before start and can be null while
            // setState recovers from a failed exitState. This method is not synchronized.
            return state;
        }

        /// <summary>
        /// state
        /// </summary>
        /// <param name="state">the state to set</param>
        public void setState(IAbstractState state)
        {
            // The new state object is passed to the entry trace only when FINE logging is enabled.
            // At coarser levels the trace carries just the method name.
            if (logger.isLoggable(Level.FINE))
            {
                logger.entering(GetType().ToString(), "setState", state);
            }
            else
            {
                logger.entering(GetType().ToString(), "setState");
            }

            // Null is rejected before the current state is touched, so the machine is left
            // unchanged. If a state handler passes null, the resulting ArgumentException is caught
            // by the calling event method and leads to ErrorState.
            if (state == null)
            {
                throw new ArgumentException("state is null");
            }

            // This is skipped when no state is current, which is how start and the exit-failure
            // path below enter a state without exiting one.
            if (this.state != null)
            {
                try
                {
                    // The old state's exitState runs before the field changes, so during its exit
                    // getState still returns the old state.
                    this.state.exitState();
                }
                catch (Exception e)
                {
                    logger.log(Level.SEVERE, "Exit state failed on state " + this.state.getName() + " with no Fail-State set", e);
                    // Clearing the field before the recursive call makes that call skip exitState,
                    // so a state whose exit failed is not asked to exit again.
                    this.state = null;
                    // The requested state is dropped: the context ends in ErrorState and the
                    // argument's enterState is never called. Example: in a move from state A to
                    // state B, if A.exitState throws, the log names A, ErrorState is entered, and
                    // B is discarded.
                    setState(new ErrorState(this));
                    // Returning skips the exit trace of this outer call; the nested call writes
                    // its own.
                    return;
                }
            }
            // The field is set before enterState runs. While the new state enters, getState
            // already returns it, and a nested setState from inside enterState exits this new
            // state first.
            this.state = state;
            try
            {
                this.state.enterState();
            }
            catch (Exception e)
            {
                // Here state is the parameter, not the field, so the logged name is that of the
                // state whose enter failed, even if enterState had already moved the field
                // elsewhere.
                logger.log(Level.SEVERE, "Enter state failed on state " + state.getName() + " with no Fail-State set", e);
                // Unlike the exit path, the field still holds the state that failed to enter, so
                // setState runs its exitState before entering ErrorState.
                setState(new ErrorState(this));
            }
            // Reached after both a normal entry and a failed entry, because the enter-failure path
            // does not return early.
            logger.exiting(GetType().ToString(), "setState");
        }
    }
}
