/*
 * Handles state machine events while no login is active. Almost every terminal request is recorded
 * as pending in the context, then the default login request is set and the machine moves to
 * LoginRequest, so a request made here first starts a login. On entry, the state cancels the
 * timeout and answers a pending logout with a simulated logout completion. It then runs a pending
 * cancel and, if any other request is still pending, takes that same login path. Requests tied to
 * a guide (unattended, advanced retail or dialog) check it first and report a disabled feature
 * when it is off.
 */
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// State logged out.
    /// </summary>
    public class LoggedOut : DefaultState
    {
        public LoggedOut(AbstractContext context)
            : base(context)
        {
        }

        public override void enterState()
        {
            base.enterState();
            // A timeout armed by an earlier state, such as the request timeout of LoggingIn, is
            // cancelled so it cannot fire while logged out.
            Context.actionCancelTimeout();
            // A pending logout needs no login here, so it is cleared and its completion is
            // simulated, the same way logout() below handles a direct call.
            if (Context.conditionHasPendingLogout())
            {
                Context.actionClearPendingEvent();
                Context.actionSimulateLogoutCompleted();
            }
            // A pending cancel is cleared before it runs, matching cancel() below.
            if (Context.conditionHasPendingCancel())
            {
                Context.actionClearPendingCancel();
                Context.actionCancel();
            }
            // This list has exactly one condition for each request that a handler below records as
            // pending, login included. Logout and cancel are absent because they were settled
            // above. A new queued request must be added both here and as a handler.
            if (Context.conditionHasPendingActivate() || Context.conditionHasPendingApplicationInformation()
                || Context.conditionHasPendingBalance() || Context.conditionHasPendingChangeSettings()
                || Context.conditionHasPendingCommit() || Context.conditionHasPendingCounterRequest()
                || Context.conditionHasPendingDccRates() || Context.conditionHasPendingDeactivate()
                || Context.conditionHasPendingHardwareInformation() || Context.conditionHasPendingInitTransaction()
                || Context.conditionHasPendingLogin() || Context.conditionHasPendingReboot()
                || Context.conditionHasPendingReconfig() || Context.conditionHasPendingReceiptRequest()
                || Context.conditionHasPendingReconciliation() || Context.conditionHasPendingSoftwareUpdate()
                || Context.conditionHasPendingSystemInformation() || Context.conditionHasPendingTransaction()
                || Context.conditionHasPendingCloseReader() || Context.conditionHasPendingOpenReader()
                || Context.conditionHasPendingEjectCard() || Context.conditionHasPendingOpenMaintenanceWindow()
                || Context.conditionHasPendingCloseMaintenanceWindow()
                || Context.conditionHasPendingActivateServiceMenu() || Context.conditionHasPendingBalanceInquiry()
                || Context.conditionHasPendingQueryLoyalty() || Context.conditionHasPendingOpenDialogMode()
                || Context.conditionHasPendingCloseDialogMode() || Context.conditionHasPendingShowSignatureCapture()
                || Context.conditionHasPendingShowDialog())
            {
                // The same two steps every queuing handler uses: set the default login request,
                // then hand control to LoginRequest.
                Context.actionSetDefaultLoginRequest();
                Context.setState(new LoginRequest(Context));
            }
        }

        /// <summary>
        /// This is the pattern for each queued request: mark it pending in the context, set the
        /// default login request, then switch to LoginRequest. The pending mark is set before
        /// setState, so the context already holds the request when LoginRequest takes over.
        /// </summary>
        public override void activate()
        {
            Context.actionSetPendingActivate();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void applicationInformation()
        {
            Context.actionSetPendingApplicationInformation();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void balance()
        {
            Context.actionSetPendingBalance();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// A cancel is not queued and does not start a login; any earlier pending cancel is cleared
        /// and the cancel runs at once.
        /// </summary>
        public override void cancel()
        {
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }

        public override void changeSettings()
        {
            Context.actionSetPendingChangeSettings();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void commit()
        {
            Context.actionSetPendingCommit();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// Connecting is not accepted while logged out and is reported as a wrong-state error, with
        /// no state change.
        /// </summary>
        public override void connect()
        {
            Context.actionErrorWrongState();
        }

        public override void counterRequest()
        {
            Context.actionSetPendingCounterRequest();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void deactivate()
        {
            Context.actionSetPendingDeactivate();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void dccRates()
        {
            Context.actionSetPendingDccRates();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void hardwareInformation()
        {
            Context.actionSetPendingHardwareInformation();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void initTransaction()
        {
            Context.actionSetPendingInitTransaction();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// An explicit login is queued like the other requests, so it is marked pending and uses
        /// the same default login request.
        /// </summary>
        public override void login()
        {
            Context.actionSetPendingLogin();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// A logout is already satisfied here, so its completion is simulated at once, with nothing
        /// queued and no state change.
        /// </summary>
        public override void logout()
        {
            Context.actionSimulateLogoutCompleted();
        }

        public override void reboot()
        {
            Context.actionSetPendingReboot();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void reconciliation()
        {
            Context.actionSetPendingReconciliation();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void receiptRequest()
        {
            Context.actionSetPendingReceiptRequest();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void reconfig()
        {
            Context.actionSetPendingReconfig();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void softwareUpdate()
        {
            Context.actionSetPendingSoftwareUpdate();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void systemInformation()
        {
            Context.actionSetPendingSystemInformation();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void transaction()
        {
            Context.actionSetPendingTransaction();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// Keep-alive notifications, timeouts and timer ticks have no effect while logged out.
        /// </summary>
        public override void notificationKeepAlive()
        {
            // do nothing
        }

        public override void keepAliveTimeout()
        {
            //do nothing
        }

        public override void keepAliveTimer()
        {
            //do nothing
        }

        /// <summary>
        /// The reader, maintenance-window and service-menu requests require the unattended guide,
        /// and actionErrorDisabledFeature is called when it is off.
        /// </summary>
        public override void closeReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingCloseReader();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void openReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingOpenReader();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// ejectCard accepts either the unattended or the advanced retail guide, so the error is
        /// raised only when both are off.
        /// </summary>
        public override void ejectCard()
        {
            if (!Context.conditionHasGuideUnattended() && !Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingEjectCard();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void openMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingOpenMaintenanceWindow();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void closeMaintenanceWindow()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingCloseMaintenanceWindow();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void activateServiceMenu()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingActivateServiceMenu();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// balanceInquiry and queryLoyalty check the advanced retail guide instead.
        /// </summary>
        public override void balanceInquiry()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingBalanceInquiry();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void queryLoyalty()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingQueryLoyalty();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        /// <summary>
        /// The dialog-mode, signature-capture and dialog requests check the dialog guide.
        /// </summary>
        public override void openDialogMode()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingOpenDialogMode();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void closeDialogMode()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingCloseDialogMode();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void showSignatureCapture()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingShowSignatureCapture();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override void showDialog()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionSetPendingShowDialog();
            Context.actionSetDefaultLoginRequest();
            Context.setState(new LoginRequest(Context));
        }

        public override string getName()
        {
            return "LoggedOut";
        }
    }
}
