/*
 * A state of the terminal state machine that waits for the reply to an open-dialog-mode request.
 * The timeout is armed on entry. Every request handler overridden here except cancel and
 * disconnect is refused with a request-in-progress error, including a second openDialogMode. A
 * successful reply moves to DialogMode. An error reply or a timeout returns to Open, and a lost
 * connection moves to Disconnected.
 */
namespace SOLVEFEN.TimApi.StateMachine.States
{
    public class WaitOpenDialogMode : DefaultState
    {
        public WaitOpenDialogMode(AbstractContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The base entry runs first, and then the request timeout is armed so that timeout() can
        /// end the wait.
        /// </summary>
        public override void enterState()
        {
            base.enterState();
            Context.actionArmTimeoutRequest();
        }

        public override void activate()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void applicationInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void balance()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <summary>
        /// The pending cancel is cleared before the cancel is sent, and the state is kept until the
        /// terminal answers or the timeout fires.
        /// </summary>
        public override void cancel()
        {
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }

        public override void changeSettings()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void commit()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void connect()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void counterRequest()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void deactivate()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <summary>
        /// An error response is sent and the pending event cleared before the connection is closed,
        /// and then the state moves to Disconnected.
        /// </summary>
        public override void disconnect()
        {
            Context.actionSendErrorResponseDisconnect();
            Context.actionClearPendingEvent();
            Context.actionDisconnect();
            Context.setState(new Disconnected(Context));
        }

        public override void dccRates()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void hardwareInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void initTransaction()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void login()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void logout()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void reboot()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void reconciliation()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void receiptRequest()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void reconfig()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void rollback()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void softwareUpdate()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void systemInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void transaction()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <summary>
        /// Ignored: the connection is already up while this state waits.
        /// </summary>
        public override void connected()
        {
        }

        /// <summary>
        /// The pending event is dropped before moving to ErrorState, so it is not replayed from
        /// there.
        /// </summary>
        public override void connectFailed()
        {
            Context.actionClearPendingEvent();
            Context.setState(new ErrorState(Context));
        }

        /// <summary>
        /// The reply is processed before the state changes, so DialogMode is entered with the
        /// result already handled. If processing throws, setState is not reached and the state
        /// stays here.
        /// </summary>
        public override void responseRequest()
        {
            Context.actionProcessResponseOpenDialogMode();
            Context.setState(new DialogMode(Context));
        }

        /// <summary>
        /// A failed open returns to Open, not to a logout state: only the dialog-mode request
        /// failed, and the session stays usable.
        /// </summary>
        public override void responseError()
        {
            Context.actionProcessResponseError();
            Context.setState(new Open(Context));
        }

        /// <summary>
        /// A timeout is handled like an error reply: the error is reported and the state returns to
        /// Open.
        /// </summary>
        public override void timeout()
        {
            Context.actionErrorTimeout();
            Context.setState(new Open(Context));
        }

        /// <summary>
        /// The connection is closed first and then the connection-lost error is reported; no error
        /// response is sent for the request in progress, unlike disconnect().
        /// </summary>
        public override void keepAliveTimeout()
        {
            Context.actionDisconnect();
            Context.actionErrorConnectionLost();
            Context.setState(new Disconnected(Context));
        }

        public override void closeReader()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void openReader()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void ejectCard()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void openMaintenanceWindow()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void closeMaintenanceWindow()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void activateServiceMenu()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void balanceInquiry()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void queryLoyalty()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <summary>
        /// A second open request is refused while the first one is still awaiting its reply.
        /// </summary>
        public override void openDialogMode()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void closeDialogMode()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void showSignatureCapture()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void showDialog()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <summary>
        /// Fixed name reported for this state.
        /// </summary>
        public override string getName()
        {
            return "WaitOpenDialogMode";
        }
    }
}
