namespace SOLVEFEN.TimApi.StateMachine
{
    /// <summary>
    /// The abstract interface of a State.
    /// </summary>
    /// <seealso cref="SOLVEFEN.TimApi.StateMachine.StateHandler"></seealso>
    /// <seealso cref="SOLVEFEN.TimApi.StateMachine.State"></seealso>
    /// <seealso cref="SOLVEFEN.TimApi.StateMachine.StateStub"></seealso>
    /// <term>Classname:</term>
    /// <description>SOLVEFEN.TimApi.StateMachine.IAbstractState</description>
    public interface IAbstractState
    {
        /// <summary>
        /// Gets the name of the state.
        /// </summary>
        string getName();

        /// <summary>
        /// Enter this state.
        /// </summary>
        void enterState();

        /// <summary>
        /// Exit this state.
        /// </summary>
        void exitState();

        /// <summary>
        /// Executed on the activate event.
        /// </summary>
        void activate();

        /// <summary>
        /// Executed on the applicationInformation event.
        /// </summary>
        void applicationInformation();

        /// <summary>
        /// Executed on the balance event.
        /// </summary>
        void balance();

        /// <summary>
        /// Executed on the cancel event.
        /// </summary>
        void cancel();

        /// <summary>
        /// Executed on the changeSettings event.
        /// </summary>
        void changeSettings();

        /// <summary>
        /// Executed on the commit event.
        /// </summary>
        void commit();

        /// <summary>
        /// Executed on the connect event.
        /// </summary>
        void connect();

        /// <summary>
        /// Executed on the counterRequest event.
        /// </summary>
        void counterRequest();

        /// <summary>
        /// Executed on the deactivate event.
        /// </summary>
        void deactivate();

        /// <summary>
        /// Executed on the disconnect event.
        /// </summary>
        void disconnect();

        /// <summary>
        /// Executed on the DCC Rates event.
        /// </summary>
        void dccRates();

        /// <summary>
        /// Executed on the HardwareInformation event.
        /// </summary>
        void hardwareInformation();

        /// <summary>
        /// Executed on the initTransaction event.
        /// </summary>
        void initTransaction();

        /// <summary>
        /// Executed on the login event.
        /// </summary>
        void login();

        /// <summary>
        /// Executed on the logout event.
        /// </summary>
        void logout();

        /// <summary>
        /// Executed on the reboot event.
        /// </summary>
        void reboot();

        /// <summary>
        /// Executed on the reconciliation event.
        /// </summary>
        void reconciliation();

        /// <summary>
        /// Executed on the receiptRequest event.
        /// </summary>
        void receiptRequest();

        /// <summary>
        /// Executed on the reconfig event.
        /// </summary>
        void reconfig();

        /// <summary>
        /// Executed on the rollback event.
        /// </summary>
        void rollback();

        /// <summary>
        /// Executed on the softwareUpdate event.
        /// </summary>
        void softwareUpdate();

        /// <summary>
        /// Executed on the systemInformation event.
        /// </summary>
        void systemInformation();

        /// <summary>
        /// Executed on the transaction event.
        /// </summary>
        void transaction();

        /// <summary>
        /// Executed on the connected event.
        /// </summary>
        void connected();

        /// <summary>
        /// Executed on the connectFailed event.
        /// </summary>
        void connectFailed();

        /// <summary>
        /// Executed on the disconnected event.
        /// </summary>
        void disconnected();

        /// <summary>
        /// Executed on the response event.
        /// </summary>
        void responseRequest();

        /// <summary>
        /// Executed on the responseError event.
        /// </summary>
        void responseError();

        /// <summary>
        /// Executed on the responseInvalid event.
        /// </summary>
        void responseInvalid();

        /// <summary>
        /// Executed on the notificationStatusChanged event.
        /// </summary>
        void notificationStatusChanged();

        /// <summary>
        /// Executed on the notificationLicenseChanged event.
        /// </summary>
        void notificationLicenseChanged();

        /// <summary>
        /// Executed on the notificationKeepAlive event.
        /// </summary>
        void notificationKeepAlive();

        /// <summary>
        /// Executed on the timeout event.
        /// </summary>
        void timeout();

        /// <summary>
        /// Executed on the keepAliveTimeout event.
        /// </summary>
        void keepAliveTimeout();

        /// <summary>
        /// Executed on the keepAliveTimer event.
        /// </summary>
        void keepAliveTimer();

        /// <summary>
        /// Executed when Closing reader is called.
        /// </summary>
        void closeReader();

        /// <summary>
        /// Executed when Opening reader is called.
        /// </summary>
        void openReader();

        /// <summary>
        /// Executed when Ejecting card is called.
        /// </summary>
        void ejectCard();

        /// <summary>
        /// Executed when Opening maintenance window is called.
        /// </summary>
        void openMaintenanceWindow();

        /// <summary>
        /// Executed when Closing maintenance window is called.
        /// </summary>
        void closeMaintenanceWindow();

        /// <summary>
        /// Executed when Holding commit is called.
        /// </summary> 
        void holdCommit();

        /// <summary>
        /// Executed when Activating service menu is called.
        /// </summary>
        void activateServiceMenu();

        /// <summary>
        /// Executed on the balanceInquiry event. Like every event method here, it takes no
        /// arguments and returns nothing, so a state that reacts to it must get any request data
        /// from elsewhere and report the outcome through side effects. As an interface member,
        /// every implementing state must supply a body, even where the event means nothing in that
        /// state. Adding, removing or renaming an event here breaks each implementation until it is
        /// updated.
        /// </summary>
        void balanceInquiry();

        /// <summary>
        /// Executed on the queryLoyalty event. As with balanceInquiry, the void signature gives a
        /// state no way to refuse the event to its caller. A state that cannot serve it in its
        /// current situation has to show that by a state change or another side effect rather than
        /// by a return value.
        /// </summary>
        void queryLoyalty();

        /// <summary>
        /// Execute on event Open Dialog Mode.
        /// </summary>
        void openDialogMode();

        /// <summary>
        /// Execute on event close dialog mode.
        /// </summary>
        void closeDialogMode();

        /// <summary>
        /// Opens the signature
        /// </summary>
        void showSignatureCapture();

        /// <summary>
        /// Execute on event release dialog page.
        /// </summary>
        void showDialog();
    }
}
