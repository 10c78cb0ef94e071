using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Open is a state in the ECR library state machine.
    /// </summary>
    public class Open : DefaultState
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name='context'>the state machine context</param>
        public Open(AbstractContext context)
            : base(context)
        {
        }
        /// <summary>
        /// The state is entered, cancels the timeout and starts a pending request if there is one
        /// </summary>
        public override void enterState()
        {
            base.enterState();
            // Open has no outstanding request, so any armed request timeout is cancelled first.
            Context.actionCancelTimeout();
            // Reaching Open satisfies a pending activate, so it is dropped without sending
            // anything.
            if (Context.conditionHasPendingActivate())
            {
                Context.actionClearPendingEvent();
            }
            // A pending cancel is sent first and does not end the chain. One of the branches below
            // can still start a request in the same entry.
            if (Context.conditionHasPendingCancel())
            {
                Context.actionClearPendingCancel();
                Context.actionCancel();
            }
            // At most one pending request is started per entry, in the order of this chain, commit
            // first. Each branch clears the pending event before sending, so a later return to
            // Open does not start it again.
            if (Context.conditionHasPendingCommit())
            {
                Context.actionClearPendingEvent();
                Context.actionCommit();
                Context.setState(new WaitCommit(Context));
            }
            else if (Context.conditionHasPendingCounterRequest())
            {
                Context.actionClearPendingEvent();
                Context.actionCounterRequest();
                Context.setState(new WaitCounterRequest(Context));
            }
            else if (Context.conditionHasPendingInitTransaction())
            {
                Context.actionClearPendingEvent();
                Context.actionInitTransaction();
                Context.setState(new WaitInitTransaction(Context));
            }
            else if (Context.conditionHasPendingReceiptRequest())
            {
                Context.actionClearPendingEvent();
                Context.actionReceiptRequest();
                Context.setState(new WaitReceiptRequest(Context));
            }
            else if (Context.conditionHasPendingTransaction())
            {
                Context.actionClearPendingEvent();
                Context.actionTransaction();
                Context.setState(new WaitTransaction(Context));
            }
            else if (Context.conditionHasPendingCloseReader())
            {
                Context.actionClearPendingEvent();
                Context.actionCloseReader();
                Context.setState(new WaitCloseReader(Context));
            }
            else if (Context.conditionHasPendingOpenReader())
            {
                Context.actionClearPendingEvent();
                Context.actionOpenReader();
                Context.setState(new WaitOpenReader(Context));
            }
            else if (Context.conditionHasPendingEjectCard())
            {
                Context.actionClearPendingEvent();
                Context.actionEjectCard();
                Context.setState(new WaitEjectCard(Context));
            }
            else if (Context.conditionHasPendingBalanceInquiry())
            {
                Context.actionClearPendingEvent();
                Context.actionBalanceInquiry();
                Context.setState(new WaitBalanceInquiry(Context));
            }
            else if (Context.conditionHasPendingQueryLoyalty())
            {
                Context.actionClearPendingEvent();
                Context.actionQueryLoyalty();
                Context.setState(new WaitQueryLoyalty(Context));
            }
            else if (Context.conditionHasPendingOpenDialogMode())
            {
                Context.actionClearPendingEvent();
                Context.actionOpenDialogMode();
                Context.setState(new WaitOpenDialogMode(Context));
            }
            else if (Context.conditionHasPendingCloseDialogMode())
            {
                // A pending close of dialog mode is not sent from Open. It is answered with a
                // wrong-state error and dropped.
                Context.actionClearPendingEvent();
                Context.actionErrorWrongState();
            }
            else if (Context.conditionHasPendingShowSignatureCapture() || Context.conditionHasPendingShowDialog())
            {
                // Signature capture and show dialog need dialog mode first. The pending event is
                // kept rather than cleared, and only the open dialog mode request is sent.
                Context.actionOpenDialogMode();
                Context.setState(new WaitOpenDialogMode(Context));
            }
            else if (Context.conditionHasPendingApplicationInformation() ||
                  Context.conditionHasPendingBalance() ||
                  Context.conditionHasPendingChangeSettings() ||
                  Context.conditionHasPendingDeactivate() ||
                  Context.conditionHasPendingDccRates() ||
                  Context.conditionHasPendingHardwareInformation() ||
                  Context.conditionHasPendingLogin() ||
                  Context.conditionHasPendingLogout() ||
                  Context.conditionHasPendingReboot() ||
                  Context.conditionHasPendingReconciliation() ||
                  Context.conditionHasPendingReconfig() ||
                  Context.conditionHasPendingSoftwareUpdate() ||
                  Context.conditionHasPendingSystemInformation() ||
                  Context.conditionHasPendingOpenMaintenanceWindow() ||
                  Context.conditionHasPendingCloseMaintenanceWindow() ||
                  Context.conditionHasPendingActivateServiceMenu() ||
                  Context.conditionHasPendingOpenDialogMode() ||
                  Context.conditionHasPendingCloseDialogMode() ||
                  Context.conditionHasPendingShowSignatureCapture() ||
                  Context.conditionHasPendingShowDialog())
            {
                // Every other pending request leads to a deactivate. Its pending event is kept,
                // not cleared, while the state moves to Deactivating.
                Context.actionDeactivate();
                Context.setState(new Deactivating(Context));
            }

        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void activate()
        {
            Context.actionActivate();
            Context.setState(new Activating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void applicationInformation()
        {
            // Requests not sent while open are stored as pending before the deactivate request, so
            // the pending event is already set when Deactivating is entered. The other SetPending
            // handlers below follow the same order.
            Context.actionSetPendingApplicationInformation();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void balance()
        {
            Context.actionSetPendingBalance();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void cancel()
        {
            // Cancel is sent at once and the state stays Open.
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void changeSettings()
        {
            Context.actionSetPendingChangeSettings();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void counterRequest()
        {
            // Counter, receipt, transaction and init-transaction requests are sent directly from
            // Open without deactivating.
            Context.actionCounterRequest();
            Context.setState(new WaitCounterRequest(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void deactivate()
        {
            // A plain deactivate stores no pending event.
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void dccRates()
        {
            Context.actionSetPendingDccRates();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void hardwareInformation()
        {
            Context.actionSetPendingHardwareInformation();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void initTransaction()
        {
            Context.actionInitTransaction();
            Context.setState(new WaitInitTransaction(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void login()
        {
            Context.actionSetPendingLogin();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void logout()
        {
            Context.actionSetPendingLogout();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reboot()
        {
            Context.actionSetPendingReboot();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reconciliation()
        {
            Context.actionSetPendingReconciliation();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void receiptRequest()
        {
            Context.actionReceiptRequest();
            Context.setState(new WaitReceiptRequest(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reconfig()
        {
            Context.actionSetPendingReconfig();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void softwareUpdate()
        {
            Context.actionSetPendingSoftwareUpdate();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void systemInformation()
        {
            Context.actionSetPendingSystemInformation();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void transaction()
        {
            Context.actionTransaction();
            Context.setState(new WaitTransaction(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void closeReader()
        {
            // Reader control depends on the unattended guide. Without it,
            // actionErrorDisabledFeature is called before the request.
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionCloseReader();
            Context.setState(new WaitCloseReader(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openReader()
        {
            if (!Context.conditionHasGuideUnattended())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionOpenReader();
            Context.setState(new WaitOpenReader(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void ejectCard()
        {
            // Ejecting a card is accepted with either the unattended or the advanced retail guide.
            if (!Context.conditionHasGuideUnattended() && !Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionEjectCard();
            Context.setState(new WaitEjectCard(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openMaintenanceWindow()
        {
            Context.actionSetPendingOpenMaintenanceWindow();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void closeMaintenanceWindow()
        {
            Context.actionSetPendingCloseMaintenanceWindow();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void activateServiceMenu()
        {
            Context.actionSetPendingActivateServiceMenu();
            Context.actionDeactivate();
            Context.setState(new Deactivating(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void balanceInquiry()
        {
            // Balance inquiry and loyalty queries depend on the advanced retail guide.
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionBalanceInquiry();
            Context.setState(new WaitBalanceInquiry(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void queryLoyalty()
        {
            if (!Context.conditionHasGuideAdvancedRetail())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionQueryLoyalty();
            Context.setState(new WaitQueryLoyalty(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openDialogMode()
        {
            // Dialog requests depend on the dialog guide.
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            Context.actionOpenDialogMode();
            Context.setState(new WaitOpenDialogMode(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void showSignatureCapture()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            // The capture is stored as pending and dialog mode is opened first. Open.enterState
            // also opens dialog mode again if it finds this pending event.
            Context.actionSetPendingShowSignatureCapture();
            Context.actionOpenDialogMode();
            Context.setState(new WaitOpenDialogMode(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void showDialog()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
            }
            // Same as showSignatureCapture: stored as pending, with dialog mode opened first.
            Context.actionSetPendingShowDialog();
            Context.actionOpenDialogMode();
            Context.setState(new WaitOpenDialogMode(Context));
        }
        /// <summary>
        /// Returns the state name
        /// </summary>
        /// <returns>the state name</returns>
        public override string getName()
        {
            return "Open";
        }
    }
}
