/*
 * Holds the states of the TIM API state machine: four states that wait for one terminal reply, and
 * LoggedIn, which starts requests. Each state is a DefaultState bound to a shared AbstractContext.
 * An event method acts by calling action methods on that context and, to move on, passes a newly
 * built state to Context.setState. The waiting states arm a request timeout on entry and reject
 * most new requests with a request-in-progress error. They leave on a reply, an error reply, a
 * timeout, a lost keep-alive, a failed connect or a disconnect. LoggedIn cancels the timeout on
 * entry and checks pending requests in a fixed priority order, making at most one state change per
 * entry.
 */
using System;
using System.Runtime.CompilerServices;

// Contains the concrete states of the TIM API and its releationship

namespace SOLVEFEN.TimApi.StateMachine.States
{
	/// <summary>
	/// Entered after a reboot request is sent, either by LoggedIn.reboot or by a pending reboot
	/// found in LoggedIn.enterState. Unlike the other wait states in this file, a successful reply
	/// ends in Disconnected rather than in CommandFinishedInClosed.
	/// </summary>
	public class WaitReboot : DefaultState
	{
		public WaitReboot(AbstractContext context) : base(context)
		{
		}
		/// <summary>
		/// Base entry runs first. Then the pending event that caused this wait is cleared, so it no
		/// longer counts as pending, and the request timeout is armed.
		/// </summary>
		public override void enterState()
		{
			base.enterState();
			Context.actionClearPendingEvent();
			Context.actionArmTimeoutRequest();
		}

		public override void activate()
		{
			// While a reply is outstanding, a new command is rejected with a request-in-progress
			// error and the state does not change. Every handler below that makes only this call
			// behaves the same way.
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
		/// Cancel is the one caller request that gets through. The pending-cancel flag is cleared
		/// before the cancel is sent, and no state change happens, so the wait goes on until a
		/// reply, error reply or timeout arrives.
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
		/// The steps run in a fixed order. The error response for the outstanding request is sent
		/// while the pending event still exists, then the event is dropped, the link is closed and
		/// Disconnected takes over.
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
		/// A connect notification is ignored here and the state stays as it is.
		/// </summary>
		public override void connected()
		{
		}

		/// <summary>
		/// A failed connect clears the pending event and moves to ErrorState. No reply processing
		/// or timeout error is reported on this path.
		/// </summary>
		public override void connectFailed()
		{
			Context.actionClearPendingEvent();
			Context.setState(new ErrorState(Context));
		}

		/// <summary>
		/// The reboot reply is processed first, then the connection is closed and Disconnected is
		/// entered.
		/// </summary>
		public override void responseRequest()
		{
			Context.actionProcessResponseReboot();
			Context.actionDisconnect();
			Context.setState(new Disconnected(Context));
		}

		/// <summary>
		/// An error reply is processed and the command ends in CommandFinishedInClosed, the same
		/// target state as timeout below.
		/// </summary>
		public override void responseError()
		{
			Context.actionProcessResponseError();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		/// <summary>
		/// If no reply arrives in time, a timeout error is reported and the command ends in
		/// CommandFinishedInClosed.
		/// </summary>
		public override void timeout()
		{
			Context.actionErrorTimeout();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		/// <summary>
		/// The link is closed before the connection-lost error is reported, then Disconnected is
		/// entered. Unlike disconnect(), this path neither clears the pending event nor sends an
		/// error response.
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
		/// Returns a fixed name equal to the class name.
		/// </summary>
		public override String getName() { return "WaitReboot"; }
	} // class WaitReboot

	/// <summary>
	/// Waits for the reply to an open-maintenance-window request, which is started from LoggedIn
	/// directly or from a pending request on LoggedIn entry. Its handlers match WaitReboot except
	/// responseRequest, which does not disconnect.
	/// </summary>
	public class WaitOpenMaintenanceWindow : DefaultState
	{
		public WaitOpenMaintenanceWindow(AbstractContext context) : base(context)
		{
		}
		/// <summary>
		/// Same entry steps as the other wait states: clear the pending event that led here, then
		/// arm the request timeout.
		/// </summary>
		public override void enterState()
		{
			base.enterState();
			Context.actionClearPendingEvent();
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
		/// Cancel is passed on with no state change; the maintenance-window reply is still awaited
		/// afterwards.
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
		/// Sends the error response before clearing the pending event and closing the link, then
		/// enters Disconnected.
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

		public override void connected()
		{
		}

		/// <summary>
		/// A failed connect clears the pending event and goes to ErrorState.
		/// </summary>
		public override void connectFailed()
		{
			Context.actionClearPendingEvent();
			Context.setState(new ErrorState(Context));
		}

		/// <summary>
		/// On success the reply is processed and the state goes to CommandFinishedInClosed. The
		/// connection stays open, unlike after a reboot reply.
		/// </summary>
		public override void responseRequest()
		{
			Context.actionProcessResponseOpenMaintenanceWindow();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		public override void responseError()
		{
			Context.actionProcessResponseError();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		public override void timeout()
		{
			Context.actionErrorTimeout();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		/// <summary>
		/// A lost keep-alive closes the link, reports the connection loss and enters Disconnected.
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

		public override String getName() { return "WaitOpenMaintenanceWindow"; }
	} // class WaitOpenMaintenanceWindow

	/// <summary>
	/// Waits for a change-settings reply after LoggedIn.changeSettings, or after a pending
	/// change-settings found on LoggedIn entry. Apart from the reply processing in responseRequest,
	/// its handlers match WaitOpenMaintenanceWindow.
	/// </summary>
	public class WaitChangeSettings : DefaultState
	{
		public WaitChangeSettings(AbstractContext context) : base(context)
		{
		}
		/// <summary>
		/// Clears the pending event and arms the request timeout, as in the other wait states.
		/// </summary>
		public override void enterState()
		{
			base.enterState();
			Context.actionClearPendingEvent();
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
		/// The cancel flag is cleared before the cancel is sent; the state stays
		/// WaitChangeSettings.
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

		public override void connected()
		{
		}

		public override void connectFailed()
		{
			Context.actionClearPendingEvent();
			Context.setState(new ErrorState(Context));
		}

		/// <summary>
		/// The change-settings reply is processed, then the command ends in
		/// CommandFinishedInClosed.
		/// </summary>
		public override void responseRequest()
		{
			Context.actionProcessResponseChangeSettings();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		public override void responseError()
		{
			Context.actionProcessResponseError();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		/// <summary>
		/// A missing reply reports a timeout error and ends the command the same way as an error
		/// reply.
		/// </summary>
		public override void timeout()
		{
			Context.actionErrorTimeout();
			Context.setState(new CommandFinishedInClosed(Context));
		}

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

		public override String getName() { return "WaitChangeSettings"; }
	} // class WaitChangeSettings

	/// <summary>
	/// Waits for the reply to a service-menu activation request sent from LoggedIn. Its handlers
	/// are the same as in WaitChangeSettings except for the reply processing in responseRequest.
	/// </summary>
	public class WaitActivateServiceMenu : DefaultState
	{
		public WaitActivateServiceMenu(AbstractContext context) : base(context)
		{
		}
		/// <summary>
		/// Clears the pending event and arms the request timeout.
		/// </summary>
		public override void enterState()
		{
			base.enterState();
			Context.actionClearPendingEvent();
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
		/// Disconnect reports an error response for the open request, drops the pending event,
		/// closes the link and enters Disconnected.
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

		public override void connected()
		{
		}

		public override void connectFailed()
		{
			Context.actionClearPendingEvent();
			Context.setState(new ErrorState(Context));
		}

		/// <summary>
		/// The service-menu reply is processed and the command ends in CommandFinishedInClosed.
		/// </summary>
		public override void responseRequest()
		{
			Context.actionProcessResponseActivateServiceMenu();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		public override void responseError()
		{
			Context.actionProcessResponseError();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		public override void timeout()
		{
			Context.actionErrorTimeout();
			Context.setState(new CommandFinishedInClosed(Context));
		}

		/// <summary>
		/// A lost keep-alive closes the link and reports the loss before entering Disconnected.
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

		public override String getName() { return "WaitActivateServiceMenu"; }
	} // class WaitActivateServiceMenu

	/// <summary>
	/// State from which requests are started. It has no fields of its own and keeps all
	/// bookkeeping, such as pending flags, timers and guide settings, in the context. Event methods
	/// it does not override fall back to DefaultState.
	/// </summary>
	public class LoggedIn : DefaultState
	{
		public LoggedIn(AbstractContext context) : base(context)
		{
		}
		/// <summary>
		/// Runs on every entry, including a return here after a wait state finishes. Each branch
		/// that changes state returns at once, so later checks are not reached on that entry.
		/// </summary>
		public override void enterState()
		{
			base.enterState();
			// Stops the request timer before any new request is started. A wait state entered from
			// here arms its own timeout in its enterState.
			Context.actionCancelTimeout();
			// A pending login comes first. The pending event is cleared, login is sent and
			// LoggingIn is entered, and no other pending request is looked at on this entry.
			if (Context.conditionHasPendingLogin())
			{
				Context.actionClearPendingEvent();
				Context.actionLogin();
				Context.setState(new LoggingIn(Context));
				return;
			}
			// A pending deactivate is not sent to the terminal. The event is cleared and
			// completion is simulated, and since no state changes, the checks continue.
			if (Context.conditionHasPendingDeactivate())
			{
				Context.actionClearPendingEvent();
				Context.actionSimulateDeactivateCompleted();
			}
			// From here on the order is the priority. Example: with both a pending balance and a
			// pending reboot, the balance branch calls actionBalance and enters WaitBalance, and
			// the reboot check is never evaluated on this entry.
			if (Context.conditionHasPendingApplicationInformation())
			{
				Context.actionApplicationInformation();
				Context.setState(new WaitApplicationInformation(Context));
				return;
			}
			if (Context.conditionHasPendingBalance())
			{
				Context.actionBalance();
				Context.setState(new WaitBalance(Context));
				return;
			}
			// A pending cancel is sent without a state change or return, so another request can
			// still start on the same entry. For example, a pending cancel plus a pending
			// transaction sends the cancel, then reaches the final group and enters Activating.
			if (Context.conditionHasPendingCancel())
			{
				Context.actionClearPendingCancel();
				Context.actionCancel();
			}
			if (Context.conditionHasPendingChangeSettings())
			{
				Context.actionChangeSettings();
				Context.setState(new WaitChangeSettings(Context));
				return;
			}
			if (Context.conditionHasPendingDccRates())
			{
				Context.actionDccRates();
				Context.setState(new WaitDccRates(Context));
				return;
			}
			if (Context.conditionHasPendingDeactivate())
			{
				Context.actionClearPendingEvent();
			}
			if (Context.conditionHasPendingHardwareInformation())
			{
				Context.actionHardwareInformation();
				Context.setState(new WaitHardwareInformation(Context));
				return;
			}
			// A pending logout ranks below the information and settings requests above it, so any
			// of those is started first.
			if (Context.conditionHasPendingLogout())
			{
				Context.actionLogout();
				Context.setState(new LoggingOut(Context));
				return;
			}
			if (Context.conditionHasPendingReboot())
			{
				Context.actionReboot();
				Context.setState(new WaitReboot(Context));
				return;
			}
			if (Context.conditionHasPendingReconfig())
			{
				Context.actionReconfig();
				Context.setState(new WaitReconfig(Context));
				return;
			}
			if (Context.conditionHasPendingReconciliation())
			{
				Context.actionReconciliation();
				Context.setState(new WaitReconciliation(Context));
				return;
			}
			if (Context.conditionHasPendingSoftwareUpdate())
			{
				Context.actionSoftwareUpdate();
				Context.setState(new WaitSoftwareUpdate(Context));
				return;
			}
			if (Context.conditionHasPendingSystemInformation())
			{
				Context.actionSystemInformation();
				Context.setState(new WaitSystemInformation(Context));
				return;
			}
			// The maintenance-window and service-menu requests are started directly and wait in
			// their own states, which are defined in this file.
			if (Context.conditionHasPendingOpenMaintenanceWindow())
			{
				Context.actionOpenMaintenanceWindow();
				Context.setState(new WaitOpenMaintenanceWindow(Context));
				return;
			}
			if (Context.conditionHasPendingCloseMaintenanceWindow())
			{
				Context.actionCloseMaintenanceWindow();
				Context.setState(new WaitCloseMaintenanceWindow(Context));
				return;
			}
			if (Context.conditionHasPendingActivateServiceMenu())
			{
				Context.actionActivateServiceMenu();
				Context.setState(new WaitActivateServiceMenu(Context));
				return;
			}
			// The final group covers requests that go through activation rather than being sent
			// directly. Any one of them calls actionActivate and enters Activating, with no
			// pending flag set or cleared here. If nothing at all is pending, only the timeout has
			// been cancelled and the state stays LoggedIn.
			if (Context.conditionHasPendingActivate()
			  || Context.conditionHasPendingCommit()
			  || Context.conditionHasPendingCounterRequest()
			  || Context.conditionHasPendingInitTransaction()
			  || Context.conditionHasPendingReceiptRequest()
			  || Context.conditionHasPendingTransaction()
			  || Context.conditionHasPendingCloseReader()
			  || Context.conditionHasPendingOpenReader()
			  || Context.conditionHasPendingEjectCard()
			  || Context.conditionHasPendingBalanceInquiry()
			  || Context.conditionHasPendingQueryLoyalty()
			  || Context.conditionHasPendingOpenDialogMode()
			  || Context.conditionHasPendingCloseDialogMode()
			  || Context.conditionHasPendingShowSignatureCapture()
			  || Context.conditionHasPendingShowDialog())
			{
				Context.actionActivate();
				Context.setState(new Activating(Context));
			}
		}

		/// <summary>
		/// A direct activate has the same outcome as the final group in enterState.
		/// </summary>
		public override void activate()
		{
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		/// <summary>
		/// Requests of this kind are sent at once, and the state moves to the wait state named
		/// after the request.
		/// </summary>
		public override void applicationInformation()
		{
			Context.actionApplicationInformation();
			Context.setState(new WaitApplicationInformation(Context));
		}

		public override void balance()
		{
			Context.actionBalance();
			Context.setState(new WaitBalance(Context));
		}

		/// <summary>
		/// Same as in the wait states: the cancel flag is cleared, the cancel is sent and the state
		/// stays LoggedIn.
		/// </summary>
		public override void cancel()
		{
			Context.actionClearPendingCancel();
			Context.actionCancel();
		}

		public override void changeSettings()
		{
			Context.actionChangeSettings();
			Context.setState(new WaitChangeSettings(Context));
		}

		/// <summary>
		/// Commit is deferred. It is marked pending before activation starts, so the mark already
		/// exists when Activating becomes current. counterRequest, initTransaction and transaction
		/// below follow the same pattern.
		/// </summary>
		public override void commit()
		{
			Context.actionSetPendingCommit();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void counterRequest()
		{
			Context.actionSetPendingCounterRequest();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		/// <summary>
		/// Deactivate is sent directly and waits in Deactivating. This differs from a pending
		/// deactivate found on entry, which is only simulated.
		/// </summary>
		public override void deactivate()
		{
			Context.actionDeactivate();
			Context.setState(new Deactivating(Context));
		}

		public override void dccRates()
		{
			Context.actionDccRates();
			Context.setState(new WaitDccRates(Context));
		}

		public override void hardwareInformation()
		{
			Context.actionHardwareInformation();
			Context.setState(new WaitHardwareInformation(Context));
		}

		public override void initTransaction()
		{
			Context.actionSetPendingInitTransaction();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		/// <summary>
		/// Logging in again while in LoggedIn sends a new login and waits in LoggingIn.
		/// </summary>
		public override void login()
		{
			Context.actionLogin();
			Context.setState(new LoggingIn(Context));
		}

		/// <summary>
		/// Logout is sent at once and the state moves to LoggingOut.
		/// </summary>
		public override void logout()
		{
			Context.actionLogout();
			Context.setState(new LoggingOut(Context));
		}

		/// <summary>
		/// Reboot is sent at once. Its wait state ends in Disconnected when the reply arrives.
		/// </summary>
		public override void reboot()
		{
			Context.actionReboot();
			Context.setState(new WaitReboot(Context));
		}

		public override void reconciliation()
		{
			Context.actionReconciliation();
			Context.setState(new WaitReconciliation(Context));
		}

		public override void reconfig()
		{
			Context.actionReconfig();
			Context.setState(new WaitReconfig(Context));
		}

		public override void softwareUpdate()
		{
			Context.actionSoftwareUpdate();
			Context.setState(new WaitSoftwareUpdate(Context));
		}

		public override void systemInformation()
		{
			Context.actionSystemInformation();
			Context.setState(new WaitSystemInformation(Context));
		}

		public override void transaction()
		{
			Context.actionSetPendingTransaction();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void closeReader()
		{
			if (!Context.conditionHasGuideUnattended())
			{
				Context.actionErrorDisabledFeature();
			}
			// The close-reader request then follows the deferred pattern: it is marked pending,
			// activation starts and Activating is entered.
			Context.actionSetPendingCloseReader();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void openReader()
		{
			if (!Context.conditionHasGuideUnattended())
			{
				Context.actionErrorDisabledFeature();
			}
			// Open-reader is deferred through Activating in the same way as close-reader.
			Context.actionSetPendingOpenReader();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void ejectCard()
		{
			if (!Context.conditionHasGuideUnattended() && !Context.conditionHasGuideAdvancedRetail())
			{
				Context.actionErrorDisabledFeature();
			}
			// Eject-card is likewise marked pending and handled after activation.
			Context.actionSetPendingEjectCard();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void openMaintenanceWindow()
		{
			if (!Context.conditionHasGuideUnattended())
			{
				Context.actionErrorDisabledFeature();
			}
			// Unlike the reader requests, the maintenance-window request is sent directly and
			// waits in WaitOpenMaintenanceWindow.
			Context.actionOpenMaintenanceWindow();
			Context.setState(new WaitOpenMaintenanceWindow(Context));
		}

		public override void closeMaintenanceWindow()
		{
			if (!Context.conditionHasGuideUnattended())
			{
				Context.actionErrorDisabledFeature();
			}
			Context.actionCloseMaintenanceWindow();
			Context.setState(new WaitCloseMaintenanceWindow(Context));
		}

		public override void activateServiceMenu()
		{
			if (!Context.conditionHasGuideUnattended())
			{
				Context.actionErrorDisabledFeature();
			}
			// The service-menu request is sent directly and waits in WaitActivateServiceMenu,
			// where other requests are refused until a reply, error reply or timeout arrives.
			Context.actionActivateServiceMenu();
			Context.setState(new WaitActivateServiceMenu(Context));
		}

		public override void balanceInquiry()
		{
			if (!Context.conditionHasGuideAdvancedRetail())
			{
				Context.actionErrorDisabledFeature();
			}
			// Balance inquiry is marked pending and routed through Activating, like commit.
			Context.actionSetPendingBalanceInquiry();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void queryLoyalty()
		{
			if (!Context.conditionHasGuideAdvancedRetail())
			{
				Context.actionErrorDisabledFeature();
			}
			Context.actionSetPendingQueryLoyalty();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void openDialogMode()
		{
			if (!Context.conditionHasGuideDialog())
			{
				Context.actionErrorDisabledFeature();
			}
			// Dialog-mode, signature-capture and show-dialog requests are all marked pending and
			// routed through Activating, as the final group of enterState expects.
			Context.actionSetPendingOpenDialogMode();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void closeDialogMode()
		{
			if (!Context.conditionHasGuideDialog())
			{
				Context.actionErrorDisabledFeature();
			}
			Context.actionSetPendingCloseDialogMode();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void showSignatureCapture()
		{
			if (!Context.conditionHasGuideDialog())
			{
				Context.actionErrorDisabledFeature();
			}
			Context.actionSetPendingShowSignatureCapture();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		public override void showDialog()
		{
			if (!Context.conditionHasGuideDialog())
			{
				Context.actionErrorDisabledFeature();
			}
			Context.actionSetPendingShowDialog();
			Context.actionActivate();
			Context.setState(new Activating(Context));
		}

		/// <summary>
		/// Returns a fixed name equal to the class name.
		/// </summary>
		public override String getName() { return "LoggedIn"; }
	} // class LoggedIn
} // namespace SOLVEFEN.TimApi.StateMachine.States
