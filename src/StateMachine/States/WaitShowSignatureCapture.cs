namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Class representing the state WaitShowSignatureCapture for state machine  <see cref="AbstractContext"> Context </see>
    /// Waits for the response to the signature capture sent by DialogMode (actionShowSignatureCapture),
    /// then returns to DialogMode.
    /// </summary>
    public class WaitShowSignatureCapture : DefaultState
    {
        public WaitShowSignatureCapture(AbstractContext context) : base(context)
        {
        }

        /// <see cref="IAbstractState.enterState"/>
        public override void enterState()
        {
            base.enterState();
            // Drops events left over from before the capture request.
            Context.actionClearPendingEvent();
            // The request timeout is armed so that a missing response ends in timeout() instead of
            // leaving the state waiting.
            Context.actionArmTimeoutRequest();
        }

        /// <see cref="IAbstractState.activate()" />
        public override void activate()
        {
            // Other requests are refused while the capture is outstanding.
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.applicationInformation()" />
        public override void applicationInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.balance()" />
        public override void balance()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.cancel()" />
        public override void cancel()
        {
            // No state change. The pending cancel is cleared before the cancel is sent.
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }

        /// <see cref="IAbstractState.changeSettings()" />
        public override void changeSettings()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.commit()" />
        public override void commit()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.connect()" />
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

        /// <see cref="IAbstractState.disconnect()" />
        public override void disconnect()
        {
            // The error response goes out and pending events are cleared before actionDisconnect
            // runs. The state then moves to Disconnected, not back to DialogMode.
            Context.actionSendErrorResponseDisconnect();
            Context.actionClearPendingEvent();
            Context.actionDisconnect();
            Context.setState(new Disconnected(Context));
        }

        public override void dccRates()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.hardwareInformation()" />
        public override void hardwareInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.initTransaction()" />
        public override void initTransaction()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.login()" />
        public override void login()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.logout()" />
        public override void logout()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.reboot()" />
        public override void reboot()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.reconciliation()" />
        public override void reconciliation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.receiptRequest()" />
        public override void receiptRequest()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.reconfig()" />
        public override void reconfig()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.rollback()" />
        public override void rollback()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void softwareUpdate()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.systemInformation()" />
        public override void systemInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.transaction()" />
        public override void transaction()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.connected()" />
        public override void connected()
        {

        }

        /// <see cref="IAbstractState.connectFailed()" />
        public override void connectFailed()
        {
            // Pending events are cleared before entering ErrorState.
            Context.actionClearPendingEvent();
            Context.setState(new ErrorState(Context));
        }

        /// <see cref="IAbstractState.responseRequest()" />
        public override void responseRequest()
        {
            Context.actionProcessResponseShowSignatureCapture();
            // The response returns to DialogMode, not to a command-finished state, so dialog mode
            // continues after the capture.
            Context.setState(new DialogMode(Context));
        }

        /// <see cref="IAbstractState.responseError()" />
        public override void responseError()
        {
            Context.actionProcessResponseError();
            // Errors also return to DialogMode. Only disconnect, a failed connect or keep-alive
            // loss leave the dialog from here.
            Context.setState(new DialogMode(Context));
        }

        /// <see cref="IAbstractState.timeout()" />
        public override void timeout()
        {
            Context.actionErrorTimeout();
            // The timeout armed in enterState lands here: the error is reported and control
            // returns to DialogMode.
            Context.setState(new DialogMode(Context));
        }


        /// <see cref="IAbstractState.keepAliveTimeout()" />
        public override void keepAliveTimeout()
        {
            // On connection loss, disconnect before reporting the error.
            Context.actionDisconnect();
            Context.actionErrorConnectionLost();
            Context.setState(new Disconnected(Context));
        }

        /// <see cref="IAbstractState.closeReader()" />
        public override void closeReader()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.openReader()" />
        public override void openReader()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="IAbstractState.ejectCard()" />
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

        public override void openDialogMode()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void closeDialogMode()
        {
            // Closing dialog mode is refused too while the capture is outstanding.
            Context.actionErrorRequestInProgress();
        }

        public override void showSignatureCapture()
        {
            // Another signature capture is refused until this one has answered.
            Context.actionErrorRequestInProgress();
        }

        public override void showDialog()
        {
            Context.actionErrorRequestInProgress();
        }

        public override string getName()
        {
            // Name reported for this state, equal to the class name.
            return "WaitShowSignatureCapture";
        }

    }
}
