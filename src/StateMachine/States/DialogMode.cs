namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// DialogMode: the terminal is activated (shift open) and in dialog mode (entered from
    /// WaitOpenDialogMode). Dialogs and signature captures can be shown until the dialog mode is
    /// closed again (WaitCloseDialogMode, then Open).
    /// </summary>
    public class DialogMode : DefaultState
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name='context'>the state machine context</param>
        public DialogMode(AbstractContext context)
            : base(context)
        {
        }
        /// <summary>
        /// The state is entered, cancels the timeout and starts a pending dialog request if there is one
        /// (Open opens the dialog mode first for a showDialog / showSignatureCapture and keeps it pending)
        /// </summary>
        public override void enterState()
        {
            base.enterState();
            // Any timeout armed by the state before is cancelled on entry.
            Context.actionCancelTimeout();
            // A pending cancel is sent before a pending dialog request is started.
            if (Context.conditionHasPendingCancel())
            {
                Context.actionClearPendingCancel();
                Context.actionCancel();
            }
            // Only one pending event is served, in this order: signature capture, dialog, close,
            // open. Each one is cleared before its action, otherwise entering DialogMode again
            // would start it a second time.
            if (Context.conditionHasPendingShowSignatureCapture())
            {
                Context.actionClearPendingEvent();
                Context.actionShowSignatureCapture();
                Context.setState(new WaitShowSignatureCapture(Context));
            }
            else if (Context.conditionHasPendingShowDialog())
            {
                Context.actionClearPendingEvent();
                Context.actionShowDialog();
                Context.setState(new WaitShowDialog(Context));
            }
            else if (Context.conditionHasPendingCloseDialogMode())
            {
                Context.actionClearPendingEvent();
                Context.actionCloseDialogMode();
                Context.setState(new WaitCloseDialogMode(Context));
            }
            else if (Context.conditionHasPendingOpenDialogMode())
            {
                // already in dialog mode
                Context.actionClearPendingEvent();
            }
        }
        /// <summary>
        /// The terminal is activated already (dialog mode is only opened from Open)
        /// </summary>
        public override void activate()
        {
            // Dialog mode is only reached with the shift open, so activate is answered as
            // completed without sending anything.
            Context.actionSimulateActivateCompleted();
        }
        /// <summary>
        /// Cancels the running dialog, if any
        /// </summary>
        public override void cancel()
        {
            // Clearing a pending cancel first keeps it from being sent again on the next entry
            // into DialogMode.
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }
        /// <summary>
        /// Leaves the dialog mode
        /// </summary>
        public override void closeDialogMode()
        {
            // Each dialog request is refused with disabled feature when the dialog guide is off,
            // before any action or state change.
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionCloseDialogMode();
            Context.setState(new WaitCloseDialogMode(Context));
        }
        /// <summary>
        /// Shows a signature capture
        /// </summary>
        public override void showSignatureCapture()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionShowSignatureCapture();
            Context.setState(new WaitShowSignatureCapture(Context));
        }
        /// <summary>
        /// Shows a dialog
        /// </summary>
        public override void showDialog()
        {
            if (!Context.conditionHasGuideDialog())
            {
                Context.actionErrorDisabledFeature();
                return;
            }
            Context.actionShowDialog();
            Context.setState(new WaitShowDialog(Context));
        }
        /// <summary>
        /// Returns the state name
        /// </summary>
        /// <returns>the state name</returns>
        public override string getName()
        {
            return "DialogMode";
        }
    }
}
