/*
 * Reacts to every event while no connection to the terminal is open. Each request event follows
 * one order: it records itself as pending, starts the connection with actionConnect, and only then
 * switches to Connecting. If actionConnect throws, setState is never reached, so the state stays
 * Disconnected with the request still recorded. Guide-bound requests first check the matching
 * terminal guide and report a disabled feature without connecting. Connection callbacks that
 * arrive late are absorbed here, and a late successful connect is closed again because no state is
 * waiting for it.
 */
using System;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// State disconnected: no connection to the terminal.
    /// A connect or any request connects to the terminal. The request is kept as pending event
    /// and carried out once connected and logged in (Connecting -> LoginRequest / LoggedOut).
    /// </summary>
    public class Disconnected : DefaultState
    {
        public Disconnected(AbstractContext context)
            : base(context)
        {
        }

        public override void enterState()
        {
            // base.enterState runs outside the try, so a failure there still propagates. The three
            // clean-up actions share one try block, so the first one that throws skips the ones
            // after it.
            base.enterState();
            try
            {
                // Nothing survives a disconnect: the running request has been failed by whoever
                // disconnected. Must not throw, ErrorState recovers into this state.
                Context.actionCancelTimeout();
                // Clearing the pending event means a plain connect() later does not carry out a
                // request recorded before the disconnect, since connect() records nothing of its
                // own.
                Context.actionClearPendingEvent();
                Context.actionClearPendingCancel();
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Same three steps as every request below. The pending flag marks what to run once logged
        /// in, actionConnect starts the connection, and setState(Connecting) makes Connecting the
        /// receiver of the coming connected or connectFailed event.
        /// </summary>
        public override void activate()
        {
            Context.actionSetPendingActivate();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void applicationInformation()
        {
            Context.actionSetPendingApplicationInformation();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void balance()
        {
            Context.actionSetPendingBalance();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void cancel()
        {
            // nothing is running that could be cancelled
            Context.actionClearPendingCancel();
        }

        public override void changeSettings()
        {
            Context.actionSetPendingChangeSettings();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void commit()
        {
            Context.actionSetPendingCommit();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// A plain connect records no pending event; it only opens the connection and hands over to
        /// Connecting.
        /// </summary>
        public override void connect()
        {
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void counterRequest()
        {
            Context.actionSetPendingCounterRequest();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void deactivate()
        {
            Context.actionSetPendingDeactivate();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void disconnect()
        {
            // already disconnected
        }

        public override void dccRates()
        {
            Context.actionSetPendingDccRates();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void hardwareInformation()
        {
            Context.actionSetPendingHardwareInformation();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void initTransaction()
        {
            Context.actionSetPendingInitTransaction();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// An explicit login is also kept as a pending event and connects first, like the other
        /// requests.
        /// </summary>
        public override void login()
        {
            Context.actionSetPendingLogin();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void logout()
        {
            // not connected means not logged in, like LoggedOut does
            Context.actionSimulateLogoutCompleted();
        }

        public override void reboot()
        {
            Context.actionSetPendingReboot();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void reconciliation()
        {
            Context.actionSetPendingReconciliation();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void receiptRequest()
        {
            Context.actionSetPendingReceiptRequest();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void reconfig()
        {
            Context.actionSetPendingReconfig();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void softwareUpdate()
        {
            Context.actionSetPendingSoftwareUpdate();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void systemInformation()
        {
            Context.actionSetPendingSystemInformation();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// If the machine returns to Disconnected before the pending transaction ran, enterState
        /// clears it, so it is not retried by the next connect.
        /// </summary>
        public override void transaction()
        {
            Context.actionSetPendingTransaction();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void connected()
        {
            // late connect of an attempt given up: drop the connection
            Context.actionDisconnect();
        }

        public override void connectFailed()
        {
            // already disconnected
        }

        public override void disconnected()
        {
            // already disconnected
        }

        public override void notificationKeepAlive()
        {
            // do nothing
        }

        public override void timeout()
        {
            // late timeout of the state before the disconnect: do nothing
        }

        public override void keepAliveTimeout()
        {
            // do nothing
        }

        public override void keepAliveTimer()
        {
            // do nothing, there is no connection to keep alive
        }

        /// <summary>
        /// Unattended-guide requests fail fast. When the guide is not enabled,
        /// actionErrorDisabledFeature reports it, and the return keeps the request from being
        /// recorded and stops a connection from being started.
        /// </summary>
        public override void closeReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingCloseReader();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void openReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingOpenReader();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// Eject card is allowed with either guide. With unattended off and advanced retail on, the
        /// test is true &amp;&amp; false = false, so the request proceeds; only with both guides
        /// off is a disabled feature reported.
        /// </summary>
        public override void ejectCard()
        {
            if (!Context.conditionHasGuideUnattended() && !Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingEjectCard();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void openMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingOpenMaintenanceWindow();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void closeMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingCloseMaintenanceWindow();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void activateServiceMenu()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingActivateServiceMenu();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// Balance inquiry and queryLoyalty need the advanced retail guide alone; unlike ejectCard,
        /// the unattended guide does not unlock them.
        /// </summary>
        public override void balanceInquiry()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingBalanceInquiry();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void queryLoyalty()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingQueryLoyalty();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        /// <summary>
        /// Dialog requests are gated by the dialog guide; openDialogMode, showSignatureCapture and
        /// showDialog then connect like any other request.
        /// </summary>
        public override void openDialogMode()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingOpenDialogMode();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void closeDialogMode()
        {
            // The guide check runs before the wrong-state error, so with the dialog guide off the
            // caller gets the disabled-feature error instead.
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            // Without a connection the terminal is not in dialog mode. Not kept as pending event:
            // Open would deactivate for it and LoggedIn activate again, forever.
            Context.actionErrorWrongState();
        }

        public override void showSignatureCapture()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingShowSignatureCapture();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override void showDialog()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionSetPendingShowDialog();
            Context.actionConnect();
            Context.setState(new Connecting(Context));
        }

        public override string getName()
        {
            return "Disconnected";
        }
    }
}
