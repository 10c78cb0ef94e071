namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// WaitEjectCard is a state in the ECR library state machine.
    /// </summary>
    public class WaitEjectCard : DefaultState
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name='context'>the state machine context</param>
        public WaitEjectCard(AbstractContext context)
            : base(context)
        {
        }
        /// <summary>
        /// The state is entered, clears the pending event and arms the request timeout
        /// </summary>
        public override void enterState()
        {
            // Base entry runs first; then stale events are dropped and the request timer is armed,
            // so timeout() fires if no reply comes.
            base.enterState();
            Context.actionClearPendingEvent();
            Context.actionArmTimeoutRequest();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void activate()
        {
            // One request at a time: activate is refused with a request-in-progress error and the
            // state is kept.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void applicationInformation()
        {
            Context.actionErrorRequestInProgress();
        }
        ///<summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void balance()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void cancel()
        {
            // The pending cancel is cleared before the cancel goes out; the state is kept.
            Context.actionClearPendingCancel();
            // The eject request still ends through responseRequest, responseError or timeout.
            Context.actionCancel();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void changeSettings()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void commit()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void connect()
        {
            // Of the caller commands, only cancel and disconnect are acted on here; connect is
            // refused.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void counterRequest()
        {
            // Refused like every other command while the eject card request runs.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void deactivate()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void disconnect()
        {
            // The caller receives an error response before pending events are cleared and the link
            // is closed.
            Context.actionSendErrorResponseDisconnect();
            Context.actionClearPendingEvent();
            Context.actionDisconnect();
            // Disconnected is entered only after the connection has been closed.
            Context.setState(new Disconnected(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void dccRates()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void hardwareInformation()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void initTransaction()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void login()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void logout()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reboot()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reconciliation()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void receiptRequest()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void reconfig()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void rollback()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void softwareUpdate()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void systemInformation()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void transaction()
        {
            // A transaction cannot start before the eject card request has ended.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void connected()
        {
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void connectFailed()
        {
            // Pending events are cleared so none carries into ErrorState.
            Context.actionClearPendingEvent();
            Context.setState(new ErrorState(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void responseRequest()
        {
            Context.actionProcessResponseEjectCard();
            // Unlike balance or close maintenance window, eject card finishes in
            // CommandFinishedInOpen.
            Context.setState(new CommandFinishedInOpen(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void responseError()
        {
            Context.actionProcessResponseError();
            // Errors and timeouts take the same path as success, so the command always finishes in
            // CommandFinishedInOpen.
            Context.setState(new CommandFinishedInOpen(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void timeout()
        {
            Context.actionErrorTimeout();
            Context.setState(new CommandFinishedInOpen(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void keepAliveTimeout()
        {
            // Unlike disconnect(), no error response is sent; the link is dropped first and then
            // reported lost.
            Context.actionDisconnect();
            Context.actionErrorConnectionLost();
            Context.setState(new Disconnected(Context));
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void closeReader()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openReader()
        {
            // Reader commands are refused while the eject is pending.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void ejectCard()
        {
            // A second eject is refused; only the running request's response, error or timeout
            // ends this state.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openMaintenanceWindow()
        {
            // Maintenance window commands are refused until the eject completes.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void closeMaintenanceWindow()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void activateServiceMenu()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void balanceInquiry()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void queryLoyalty()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void openDialogMode()
        {
            // Dialog mode cannot be opened while the eject is pending.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void closeDialogMode()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void showSignatureCapture()
        {
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// In the UML state machine behavior of this class is defined
        /// </summary>
        public override void showDialog()
        {
            // showDialog is refused like the others until the eject card response, error or
            // timeout.
            Context.actionErrorRequestInProgress();
        }
        /// <summary>
        /// Returns the state name
        /// </summary>
        /// <returns>the state name</returns>
        public override string getName()
        {
            // The name is a fixed string, so renaming the class does not change it.
            return "WaitEjectCard";
        }
    }
}
