/*
 * Handles events while a commit request is outstanding. On entry it clears the pending event and
 * calls actionArmTimeoutRequest, then waits for one of three endings. A commit response, an error
 * response or a timeout each run their own action and move to CommandFinishedInOpen. A disconnect
 * or keep-alive timeout moves to Disconnected, and a failed connect moves to ErrorState. Cancel is
 * passed on without leaving the state, connected() does nothing, and every other request calls
 * actionErrorRequestInProgress and stays here.
 */
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol.Constants;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Class representing the state WaitCommit for state machine  <see cref="AbstractContext"> Context </see>
    /// The state diagram is in the frame: Services and application models -> System Model 
    /// </summary>
    public class WaitCommit : DefaultState
    {
        /// <summary>
        /// Every state is built around the shared Context: handlers act through it and change state
        /// by handing a new state object, built on the same Context, to Context.setState.
        /// </summary>
        public WaitCommit(AbstractContext context) : base(context)
        {
        }

        /// <see cref="AbstractState.enterState"/>
        public override void enterState()
        {
            // The base entry steps run first, then the pending event is cleared, then the request
            // timeout is armed; timeout() below handles that timeout when it fires.
            base.enterState();
            Context.actionClearPendingEvent();
            Context.actionArmTimeoutRequest();
        }

        /// <see cref="AbstractState.activate()" />
        public override void activate()
        {
            // Like most requests below, activation is refused while the commit is pending; the
            // state does not change, so the commit's response can still arrive.
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.applicationInformation()" />
        public override void applicationInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.balance()" />
        public override void balance()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.cancel()" />
        public override void cancel()
        {
            // Cancel does not change state: the pending cancel is cleared before actionCancel is
            // called, and the commit's response, error or timeout still decides the next state.
            Context.actionClearPendingCancel();
            Context.actionCancel();
        }

        /// <see cref="AbstractState.changeSettings()" />
        public override void changeSettings()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.commit()" />
        public override void commit()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.connect()" />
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

        /// <see cref="AbstractState.disconnect()" />
        public override void disconnect()
        {
            // The error response is sent while the pending event is still set. Only then is the
            // event cleared and the connection closed, and Disconnected is set as the last step.
            Context.actionSendErrorResponseDisconnect();
            Context.actionClearPendingEvent();
            Context.actionDisconnect();
            Context.setState(new Disconnected(Context));
        }

        public override void dccRates()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.hardwareInformation()" />
        public override void hardwareInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.initTransaction()" />
        public override void initTransaction()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.login()" />
        public override void login()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.logout()" />
        public override void logout()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.reboot()" />
        public override void reboot()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.reconciliation()" />
        public override void reconciliation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.receiptRequest()" />
        public override void receiptRequest()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.reconfig()" />
        public override void reconfig()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.rollback()" />
        public override void rollback()
        {
            Context.actionErrorRequestInProgress();
        }

        public override void softwareUpdate()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.systemInformation()" />
        public override void systemInformation()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.transaction()" />
        public override void transaction()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.connected()" />
        public override void connected()
        {

        }

        /// <see cref="AbstractState.connectFailed()" />
        public override void connectFailed()
        {
            // A failed connect clears the pending event before the switch to ErrorState, not
            // after.
            Context.actionClearPendingEvent();
            Context.setState(new ErrorState(Context));
        }

        /// <see cref="AbstractState.responseRequest()" />
        public override void responseRequest()
        {
            // A successful commit response is handled by actionProcessResponseCommit. It ends in
            // CommandFinishedInOpen, the same target as the error and timeout paths below, so
            // every ending that keeps the connection leads to one state.
            Context.actionProcessResponseCommit();
            Context.setState(new CommandFinishedInOpen(Context));
        }

        /// <see cref="AbstractState.responseError()" />
        public override void responseError()
        {
            Context.actionProcessResponseError();
            Context.setState(new CommandFinishedInOpen(Context));
        }

        /// <see cref="AbstractState.timeout()" />
        public override void timeout()
        {
            // On timeout the error is reported before the transition, matching responseError,
            // which also ends in CommandFinishedInOpen.
            Context.actionErrorTimeout();
            Context.setState(new CommandFinishedInOpen(Context));
        }


        /// <see cref="AbstractState.keepAliveTimeout()" />
        public override void keepAliveTimeout()
        {
            // Unlike disconnect(), this path sends no error response and does not clear the
            // pending event. It closes the connection first, then reports the lost connection,
            // then moves to Disconnected.
            Context.actionDisconnect();
            Context.actionErrorConnectionLost();
            Context.setState(new Disconnected(Context));
        }

        /// <see cref="AbstractState.closeReader()" />
        public override void closeReader()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.openReader()" />
        public override void openReader()
        {
            Context.actionErrorRequestInProgress();
        }

        /// <see cref="AbstractState.ejectCard()" />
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
        /// Fixed state name, spelled the same as the class.
        /// </summary>
        public override string getName()
        {
            return "WaitCommit";
        }

    }
}
