/*
 * Drives a payment terminal over a socket link by turning every public API call, socket callback
 * and timer expiry into a message that MessageHandler delivers back to OnMessage, so every
 * state-machine event is raised from that dispatch. A public call stores its request data in the
 * state machine and posts only a RequestTypes value. OnMessage routes that value through
 * ProcessRequest to a matching method, which checks the licensed functions and guides, rejects the
 * request if another is running, records it as RunningRequest and fires the state-machine event.
 * Each message sent with sendMessage is serialized to ASCII XML and kept as pendingMessage, so an
 * incoming Response can be matched to it by sequence number, function group and function. Received
 * data, connection changes and keep-alive timers feed further events, and failures reach the
 * caller through the notify completion methods, which failRequest selects by request type.
 */
using System.Collections.Generic;
using SOLVEFEN.TimApi.Comm;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol;
using SOLVEFEN.TimApi.Protocol.Galtedex;
using SOLVEFEN.TimApi.StateMachine;
using SOLVEFEN.TimApi.Utility;
using SOLVEFEN.TimApi.Utility.Logger;
using AdminFunctions = SOLVEFEN.TimApi.Constants.AdminFunctions;
using CardReaderStatus = SOLVEFEN.TimApi.Constants.CardReaderStatus;
using ConnectionStatus = SOLVEFEN.TimApi.Constants.ConnectionStatus;
using CounterType = SOLVEFEN.TimApi.Constants.CounterType;
using DialogFunctions = SOLVEFEN.TimApi.Constants.DialogFunctions;
using FinancialTransactions = SOLVEFEN.TimApi.Constants.FinancialTransactions;
using Guides = SOLVEFEN.TimApi.Constants.Guides;
using ManagementStatus = SOLVEFEN.TimApi.Constants.ManagementStatus;
using Message = SOLVEFEN.TimApi.Utility.Message;
using NonFinancialTransactions = SOLVEFEN.TimApi.Constants.NonFinancialTransactions;
using ResultCode = SOLVEFEN.TimApi.Constants.ResultCode;
using SleepModeStatus = SOLVEFEN.TimApi.Constants.SleepModeStatus;
using StatusFunctions = SOLVEFEN.TimApi.Constants.StatusFunctions;
using TransactionStatus = SOLVEFEN.TimApi.Constants.TransactionStatus;

namespace SOLVEFEN.TimApi {
	/// <summary>
	/// Backend for this protocol that is also the MessageTarget receiving its own posted messages
	/// and timer expiries; OnMessage returns false for any message type it does not handle.
	/// </summary>
	class TerminalBackendGaltedex : TerminalBackend, MessageTarget {
		public static string LOGGER_NAME = "TimApi.Backend";
		public static string CLASS_NAME = "SOLVEFEN.TimApi.TerminalBackendGaltedex";
		/// <summary>
		/// Static, so every backend instance writes to the same logger name.
		/// </summary>
		private static Logger logger = Logger.getLogger(LOGGER_NAME);

		/// <summary>
		/// Created in the constructor and set to null in Dispose. Every request, socket and timer
		/// event ends in a call on it. It also holds the request objects that the public methods
		/// store before posting, and the *2 methods rely on those objects when they fire events.
		/// </summary>
		private StateMachine.StateMachine stateMachine;
		/// <summary>
		/// Has no initializer, so it starts at 0, and only consumeNextSequenceNumber changes it.
		/// </summary>
		private int nextSequenceNumber;
		/// <summary>
		/// The last message sent through sendMessage whose Response has not yet arrived. It is set
		/// only after SendMessage returns without throwing, and cleared when a Response with
		/// matching sequence number, function group and function is parsed. While it is null, every
		/// received Response raises eventResponseInvalid.
		/// </summary>
		private Protocol.Message pendingMessage;
		/// <summary>
		/// Read and written only through License; nothing else in this class uses the value.
		/// </summary>
		private int license = 0;

		/// <summary>
		/// Transaction type of the most recent transaction call. Each overload sets it before
		/// posting, and it is read later when TransactionAsync2 and isPendingRequestAllowed pick
		/// the permission to check, and when failRequest builds the failure response. It always
		/// belongs to the latest call, not to the request currently being processed.
		/// </summary>
		private TransactionType failTransactionType;
		
		public int License {
			get { return license; }
			set { license = value; }
		}

		/// <summary>
		/// Parses the ASCII text of each received XML message into the XmlNode handed to the state
		/// machine.
		/// </summary>
		private SOLVEFEN.TimApi.Protocol.XmlReader m_xmlReader = new SOLVEFEN.TimApi.Protocol.XmlReader();
		/// <summary>
		/// Produces the text that sendMessage and sendNotification encode and put on the wire.
		/// </summary>
		private SOLVEFEN.TimApi.Protocol.XmlWriter m_xmlWriter = new SOLVEFEN.TimApi.Protocol.XmlWriter(true, true);
		/// <summary>
		/// Separate writer used only to render messages for log output, so logging never touches
		/// the writer that produces wire data.
		/// </summary>
		private SOLVEFEN.TimApi.Protocol.XmlWriter m_xmlWriterLogger = new SOLVEFEN.TimApi.Protocol.XmlWriter();

		/// <summary>
		/// Created on the first commConnect and reused by every later connect. It is null before
		/// that and after Dispose, and isCommConnected treats null as not connected.
		/// </summary>
		private SOLVEFEN.TimApi.Comm.CommEndpoint commEndpoint;
		/// <summary>
		/// Set by commDisconnect to whether the link was up when the disconnect was asked for. The
		/// next socket-closed handling reads it and resets it, so a close this backend requested is
		/// not reported as a communication failure.
		/// </summary>
		private bool commDisconnecting;
		
		internal TerminalBackendGaltedex (Terminal terminal) : base(terminal) {
			// Order matters here: MessageHandler is initialised before anything can post a message
			// or arm a timer. The terminal status is set to disconnected before the state machine
			// starts, so it never begins with an unset status.
			logger.entering(CLASS_NAME, "<constructor>");
			
			MessageHandler.MessageHandlerInit();
			
			// create state machine
			this.stateMachine = new StateMachine.StateMachine(this);
			
			// set terminal status to disconnected
			setDisconnectedTerminalStatus();
			
			// start processing
			this.stateMachine.start();

			logger.exiting(CLASS_NAME, "<constructor>");
		}
		
		/// <summary>
		/// Stops the state machine before disposing the endpoint, so state handling ends before the
		/// socket goes away. Both fields are null afterwards, so the backend must not take further
		/// requests or messages.
		/// </summary>
		public override void Dispose() {
			logger.entering(CLASS_NAME, "dispose");
			
			// stop state machine
			this.stateMachine.dispose();
			this.stateMachine = null;
			
			// shutdown comm endpoint
			if (this.commEndpoint != null) this.commEndpoint.Dispose();
			this.commEndpoint = null;

			logger.exiting(CLASS_NAME, "dispose");
		}
		
		public bool OnMessage(Message msg) {
			// Central dispatch for everything posted by PostRequest, the comm callbacks and
			// MessageHandler timers. Each case converts a message back into a method call or a
			// state-machine event.
			switch (msg.type) {
				case MessageType.P_M_DATA:
					// The cast relies on commEndpoint_MessageReceived storing a GalteDexMsgData in
					// data.
					commEndpoint_MessageReceived2((GalteDexMsgData) msg.data);
					break;
				case MessageType.E_SOCKET_OPEN:
					commEndpoint_OnConnected2();
					break;
				case MessageType.E_SOCKET_OPEN_FAILED:
					commEndpoint_OnConnectFailed2();
					break;
				case MessageType.E_SOCKET_CLOSED:
					commEndpoint_OnDisconnected2();
					break;
				// Timer expiries arrive as messages of the type they were armed with, keyed to
				// this target by MessageHandler.SetTimer.
				case MessageType.TimerTaskTimeout:
					stateMachine.eventTaskTimeout();
					break;
				case MessageType.TimerKeepAliveDisconnect:
					stateMachine.eventTaskKeepAliveTimeout();
					break;
				// Because the check timer is rearmed after every expiry, it keeps firing every
				// 10000 until cancelTaskKeepAliveCheck clears it; cancelling is the only way to
				// stop it.
				case MessageType.TimerKeepAliveCheck:
					// send keep alive task event
					stateMachine.eventTaskKeepAliveTimer();
					// rearm keepalive timer to periodically request keep alive
					armKeepAliveTimer();
					break;
				case MessageType.E_REQUEST:
					// The cast relies on PostRequest storing a RequestTypes value in data.
					ProcessRequest((RequestTypes) msg.data);
					break;
				default:
					// Unhandled types are reported back as not consumed.
					return false;
			}
			return true;
		}
		
		public string GetClassName() {
			// Fixed name identifying this message target.
			return "TerminalBackendGaltedex";
		}
		
		public string GetStateName() {
			// Always reports "Default", whatever state the state machine is in.
			return "Default";
		}
		
		/**
		 * ###### boundary events
		 */
		
		// cancel task timeout
		public void cancelTaskTimeout() {
			// Timers are cleared by message type and target, so this removes only the task timeout
			// armed for this backend.
			MessageHandler.ClearTimer(MessageType.TimerTaskTimeout, this);
		}
		
		// cancel terminal keep alive link timeout
		public void cancelTaskKeepAliveDisconnect() {
			// Clears only the keep-alive disconnect timer armed by armKeepAliveTimeout.
			MessageHandler.ClearTimer(MessageType.TimerKeepAliveDisconnect, this);
		}

		// cancel terminal keep alive check
		public void cancelTaskKeepAliveCheck() {
			// Stops the periodic keep-alive check, which OnMessage would otherwise rearm after
			// each expiry.
			MessageHandler.ClearTimer(MessageType.TimerKeepAliveCheck, this);
		}

		// arm task timeout
		public void armTaskTimeout(int timeout) {
			logger.entering(CLASS_NAME, "armTaskTimeout", timeout);
			// The timeout value is passed unchanged to SetTimer. On expiry, OnMessage turns
			// TimerTaskTimeout into eventTaskTimeout.
			MessageHandler.SetTimer(timeout, MessageType.TimerTaskTimeout, this);
			logger.exiting(CLASS_NAME, "armTaskTimeout");
		}
		
		// arm terminal keep alive link timeout
		public void armKeepAliveTimeout() {
			logger.entering(CLASS_NAME, "armKeepAliveTimeout");
			// On expiry, OnMessage raises eventTaskKeepAliveTimeout. The value 22000 is more than
			// twice the 10000 check interval used by armKeepAliveTimer, so two checks fall inside
			// one timeout window.
			MessageHandler.SetTimer(22000, MessageType.TimerKeepAliveDisconnect, this);
			logger.exiting(CLASS_NAME, "armKeepAliveTimeout");
		}
		
		// arm terminal keep alive check
		public void armKeepAliveTimer() {
			logger.entering(CLASS_NAME, "armKeepAliveTimer");
			// On expiry, OnMessage raises eventTaskKeepAliveTimer and calls this method again,
			// which makes the check periodic.
			MessageHandler.SetTimer(10000, MessageType.TimerKeepAliveCheck, this);
			logger.exiting(CLASS_NAME, "armKeepAliveTimer");
		}

		// forward this request to the requested function
		protected void ProcessRequest(RequestTypes request) {
			// Maps each posted request to its *2 processing method. Values with no case, such as
			// NoRequest, are ignored without any notification.
			switch (request) {
				case RequestTypes.NotAllowedRequest:
					NotAllowedRequest2();
					break;
				case RequestTypes.Activate:
					ActivateAsync2();
					break;
				case RequestTypes.ApplicationInformation:
					ApplicationInformationAsync2();
					break;
				case RequestTypes.Balance:
					BalanceAsync2();
					break;
				case RequestTypes.Cancel:
					Cancel2();
					break;
				case RequestTypes.ChangeSettings:
					ChangeSettingsAsync2();
					break;
				case RequestTypes.Commit:
					CommitAsync2();
					break;
				case RequestTypes.Connect:
					Connect2();
					break;
				case RequestTypes.CounterRequest:
					CounterRequestAsync2();
					break;
				case RequestTypes.Deactivate:
					DeactivateAsync2();
					break;
				case RequestTypes.Disconnect:
					Disconnect2();
					break;
				case RequestTypes.DccRates:
					DccRatesAsync2();
					break;
				case RequestTypes.HardwareInformation:
					HardwareInformationAsync2();
					break;
				case RequestTypes.InitTransaction:
					InitTransactionAsync2();
					break;
				case RequestTypes.Login:
					LoginAsync2();
					break;
				case RequestTypes.Logout:
					LogoutAsync2();
					break;
				case RequestTypes.Reboot:
					RebootAsync2();
					break;
				case RequestTypes.Reconciliation:
					ReconciliationAsync2();
					break;
				case RequestTypes.ReceiptRequest:
					ReceiptRequestAsync2();
					break;
				case RequestTypes.Reconfig:
					ReconfigAsync2();
					break;
				case RequestTypes.Rollback:
					RollbackAsync2();
					break;
				case RequestTypes.SoftwareUpdate:
					SoftwareUpdateAsync2();
					break;
				case RequestTypes.SystemInformation:
					SystemInformationAsync2();
					break;
				case RequestTypes.Transaction:
					TransactionAsync2();
					break;
				case RequestTypes.CloseReader:
					CloseReaderAsync2();
					break;
				case RequestTypes.OpenReader:
					OpenReaderAsync2();
					break;
				case RequestTypes.EjectCard:
					EjectCardAsync2();
					break;
				case RequestTypes.OpenMaintenanceWindow:
					OpenMaintenanceWindowAsync2();
					break;
				case RequestTypes.CloseMaintenanceWindow:
					CloseMaintenanceWindowAsync2();
					break;
				case RequestTypes.ActivateServiceMenu:
					ActivateServiceMenuAsync2();
					break;
				case RequestTypes.HoldCommit:
					HoldCommit2();
					break;
				case RequestTypes.OpenDialogMode:
					OpenDialogModeAsync2();
					break;
				case RequestTypes.CloseDialogMode:
					CloseDialogModeAsync2();
					break;
				case RequestTypes.ShowSignatureCapture:
					ShowSignatureCaptureAsync2();
					break;
				case RequestTypes.ShowDialog:
					ShowDialogAsync2();
					break;
				case RequestTypes.BalanceInquiry:
					BalanceInquiryAsync2();
					break;
				case RequestTypes.QueryLoyalty:
					QueryLoyaltyAsync2();
					break;
			}
		}
		
		// post a paramterless request for processing
		protected void PostRequest(RequestTypes request) {
			// Only the request type travels in the message. Any request data must already be
			// stored in the state machine, which is why the public methods call the state
			// machine's set methods before posting.
			Message message = new Message(MessageType.E_REQUEST);
			message.data = request;
			MessageHandler.MsgSend(message, this);
		}

		// allow connect independent from business events
		public bool isPendingRequestAllowed() {
			// Checks the state machine's pending request against the same function and guide
			// permissions that the *2 methods use. Request types with no case, such as Connect,
			// Disconnect, Cancel and NoRequest, fall through to true. For example, a pending
			// Transaction whose failTransactionType is PreAuthorization returns true only if the
			// terminal has both the Petrol guide and the PreAuthorization financial function.
			switch (this.stateMachine.getPendingRequest()) {
				case RequestTypes.Activate:
					return hasAdminFunction(AdminFunctions.Activate);
				case RequestTypes.ApplicationInformation:
					return hasStatusFunction(StatusFunctions.ApplicationInformation);
				case RequestTypes.Balance:
					return hasAdminFunction(AdminFunctions.Balance);
				case RequestTypes.Commit:
					return hasFinancialFunction(FinancialTransactions.Commit);
				case RequestTypes.CounterRequest:
					return hasAdminFunction(AdminFunctions.CounterRequest);
				case RequestTypes.DccRates:
					return hasAdminFunction(AdminFunctions.DccRates);
				case RequestTypes.Deactivate:
					return hasAdminFunction(AdminFunctions.Deactivate);
				case RequestTypes.HardwareInformation:
					return hasStatusFunction(StatusFunctions.HardwareInformation);
				case RequestTypes.ChangeSettings:
					return hasAdminFunction(AdminFunctions.ChangeSettings);
				case RequestTypes.InitTransaction:
					return hasNonFinancialFunction(NonFinancialTransactions.InitTransaction);
				case RequestTypes.Login:
					return hasAdminFunction(AdminFunctions.Login);
				case RequestTypes.Logout:
					return hasAdminFunction(AdminFunctions.Logout);
				case RequestTypes.Reboot:
					return hasAdminFunction(AdminFunctions.Reboot);
				case RequestTypes.ReceiptRequest:
					return hasAdminFunction(AdminFunctions.ReceiptRequest);
				case RequestTypes.Reconciliation:
					return hasAdminFunction(AdminFunctions.Reconciliation);
				case RequestTypes.Reconfig:
					return hasAdminFunction(AdminFunctions.Reconfig);
				case RequestTypes.Rollback:
					return hasFinancialFunction(FinancialTransactions.Rollback);
				case RequestTypes.SoftwareUpdate:
					return hasAdminFunction(AdminFunctions.SoftwareUpdate);
				case RequestTypes.SystemInformation:
					return hasStatusFunction(StatusFunctions.SystemInformation);
				case RequestTypes.Transaction:
					// The transaction permission depends on the type stored by the latest
					// transaction call, not on data held by the state machine.
					switch (this.failTransactionType) {
						case TransactionType.Purchase:
							return hasFinancialFunction(FinancialTransactions.Purchase);
						case TransactionType.Credit:
							return hasFinancialFunction(FinancialTransactions.Credit);
						case TransactionType.Reversal:
							return hasFinancialFunction(FinancialTransactions.Reversal);
						case TransactionType.PreAuthorization:
							return hasGuide(Guides.Petrol) &&
								hasFinancialFunction(FinancialTransactions.PreAuthorization);
						case TransactionType.FinalizePurchase:
							return hasGuide(Guides.Petrol) &&
								hasFinancialFunction(FinancialTransactions.FinalizePurchase);
						case TransactionType.PurchaseForcedAcceptance:
							return hasGuide(Guides.AdvancedRetail) &&
								hasFinancialFunction(FinancialTransactions.PurchaseForcedAcceptance);
						case TransactionType.CashAdvance:
							return hasGuide(Guides.AdvancedRetail) &&
								hasFinancialFunction(FinancialTransactions.CashAdvance);
						case TransactionType.PurchaseWithCashback:
							return hasGuide(Guides.AdvancedRetail) &&
								hasFinancialFunction(FinancialTransactions.PurchaseWithCashback);
						case TransactionType.PurchasePhoneAuthorized:
							return hasGuide(Guides.AdvancedRetail) &&
								hasFinancialFunction(FinancialTransactions.PurchasePhoneAuthorized);
						// Transaction types not listed leave the inner switch, and break then
						// leads to the final return true.
						default:
							break;
					}
					break;
				case RequestTypes.OpenReader:
					return hasGuide(Guides.Unattended) && hasAdminFunction(AdminFunctions.OpenReader);
				case RequestTypes.CloseReader:
					return hasGuide(Guides.Unattended) && hasAdminFunction(AdminFunctions.CloseReader);
				case RequestTypes.EjectCard:
					return hasGuide(Guides.Unattended) && hasAdminFunction(AdminFunctions.EjectCard);
				case RequestTypes.OpenMaintenanceWindow:
					return hasGuide(Guides.Unattended) &&
						hasAdminFunction(AdminFunctions.OpenMaintenanceWindow);
				case RequestTypes.CloseMaintenanceWindow:
					return hasGuide(Guides.Unattended) &&
						hasAdminFunction(AdminFunctions.CloseMaintenanceWindow);
				case RequestTypes.ActivateServiceMenu:
					return hasGuide(Guides.Unattended) &&
						hasAdminFunction(AdminFunctions.ActivateServiceMenu);
				case RequestTypes.OpenDialogMode:
					return hasGuide(Guides.Dialog) &&
						hasAdminFunction(AdminFunctions.OpenDialogMode);
				case RequestTypes.CloseDialogMode:
					return hasGuide(Guides.Dialog) &&
						hasAdminFunction(AdminFunctions.CloseDialogMode);
				case RequestTypes.ShowSignatureCapture:
					return hasGuide(Guides.Dialog) &&
						hasDialogFunction(DialogFunctions.ShowSignatureCapture);
				case RequestTypes.ShowDialog:
					return hasGuide(Guides.Dialog) &&
						hasDialogFunction(DialogFunctions.ShowDialog);
			}
			// Reached by unlisted request types and by unlisted transaction types.
			return true;
		}
		
		
	// wrapper to call action method with right cref and license level
	
		internal override void ActivateAsync() {
			// Public entry: posts the request so ActivateAsync2 runs later from OnMessage, not on
			// the caller's thread.
			PostRequest(RequestTypes.Activate);
		}
		
		/// <summary>
		/// Shows the pattern every *2 method follows. A missing permission reports
		/// ApiFunctionDisallowed, and another running request reports RequestPending; both leave
		/// RunningRequest untouched. Otherwise RunningRequest is recorded before the event fires,
		/// and a TimException thrown by the event goes to the caller through the same notifier with
		/// a null result.
		/// </summary>
		internal void ActivateAsync2() {
			logger.entering(CLASS_NAME, "activateAsync2");

			if (!hasAdminFunction(AdminFunctions.Activate)) {
				notifyActivateCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyActivateCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}

			RunningRequest = RequestTypes.Activate;
			try {
				stateMachine.eventActivate();
			} catch (TimException exception) {
				notifyActivateCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "activateAsync2");
		}
		
		/// <summary>
		/// Same gate as ActivateAsync2, using a status function rather than an admin function. Its
		/// notifier takes no result argument.
		/// </summary>
		internal void ApplicationInformationAsync2() {
			logger.entering(CLASS_NAME, "applicationInformationAsync2");

			if (!hasStatusFunction(StatusFunctions.ApplicationInformation)) {
				notifyApplicationInformationCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyApplicationInformationCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.ApplicationInformation;
			try {
				stateMachine.eventApplicationInformation();
			} catch (TimException exception) {
				notifyApplicationInformationCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "applicationInformationAsync2");
		}
		
		internal override void ApplicationInformationAsync() {
			PostRequest(RequestTypes.ApplicationInformation);
		}

		/// <summary>
		/// Same gate pattern, with a null balance result on every failure path.
		/// </summary>
		internal void BalanceAsync2() {
			logger.entering(CLASS_NAME, "balanceAsync2");
			
			if (!hasAdminFunction(AdminFunctions.Balance)) {
				notifyBalanceCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyBalanceCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Balance;
			try {
				stateMachine.eventBalance();
			} catch (TimException exception) {
				notifyBalanceCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "balanceAsync2");
		}
		
		internal override void BalanceAsync() {
			PostRequest(RequestTypes.Balance);
		}
		
		/// <summary>
		/// Has no permission gate and no running-request check, and it does not set RunningRequest,
		/// so a cancel can be issued while another request runs. Any exception from eventCancel is
		/// swallowed, so cancel never reports a failure of its own.
		/// </summary>
		internal void Cancel2() {
			logger.entering(CLASS_NAME, "cancel");
			hasNonFinancialFunction(NonFinancialTransactions.Cancel);
			try {
				stateMachine.eventCancel();
			} catch (System.Exception) {
			}
			logger.exiting(CLASS_NAME, "cancel2");
		}
		
		internal override void Cancel() {
			// The notification is stored before posting so the state machine already holds it when
			// Cancel2 fires eventCancel.
			this.stateMachine.setNotificationCancel(new Notification_Cancel());
			PostRequest(RequestTypes.Cancel);
		}

		public override void Cancel(bool silent, bool retainCard) {
			// first create notification to assign new sequence number
			this.stateMachine.setNotificationCancel(new Notification_Cancel());
			
			// overwrite notification
			Notification_Cancel notification = new Notification_Cancel();
			// The silent and retain-card flags reach the state machine only through this second
			// notification, which replaces the first.
			notification.SilentFlag = silent;
			notification.RetainCardFlag = retainCard;
			this.stateMachine.setNotificationCancel(notification);
			
			PostRequest(RequestTypes.Cancel);
		}
		
		internal void ChangeSettingsAsync2() {
			// Same gate pattern as the other *2 methods. The settings were converted and stored by
			// ChangeSettingsAsync before the request was posted.
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "changeSettingsAsync");
			else
				logger.entering(CLASS_NAME, "changeSettingsAsync");
			
			if (!hasAdminFunction(AdminFunctions.ChangeSettings)) {
				notifyChangeSettingsCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyChangeSettingsCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.ChangeSettings;
			try {
				stateMachine.eventChangeSettings();
			} catch (TimException exception) {
				notifyChangeSettingsCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "changeSettingsAsync");
		}

		internal override void ChangeSettingsAsync(List<Setting> settings) {
			// The settings are converted to protocol form on the caller's side, so the queued
			// request carries the values as they were at this call.
			Request_ChangeSettings request = new Request_ChangeSettings();
			request.SettingsList = ConvertTimApi2GalteDex.convertSettings(settings);
			this.stateMachine.setRequestChangeSettings(request);
			PostRequest(RequestTypes.ChangeSettings);
		}
		
		/// <summary>
		/// Commit is gated by a financial function, not an admin function. Its notifier takes only
		/// the exception.
		/// </summary>
		internal void CommitAsync2() {
			logger.entering(CLASS_NAME, "commitAsync2");

			if (!hasFinancialFunction(FinancialTransactions.Commit)) {
				notifyCommitCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyCommitCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.Commit;
			try {
				stateMachine.eventCommit();
			} catch (TimException exception) {
				notifyCommitCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "commitAsync2");
		}

		/// <summary>
		/// The commit has no data of its own, so only the request type is posted.
		/// </summary>
		internal override void CommitAsync() {
			PostRequest(RequestTypes.Commit);
		}

		internal void Connect2() {
			// Has no permission or running-request gate, and TimException from the event is
			// swallowed. The connection outcome is reported later through notifyConnectCompleted
			// in commEndpoint_OnConnected2 or commEndpoint_OnConnectFailed2.
			logger.entering(CLASS_NAME, "connect2");
			try {
				stateMachine.eventConnect();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "connect2");
		}
		
		internal override void Connect() {
			PostRequest(RequestTypes.Connect);
		}

		/// <summary>
		/// Same gate pattern. The counter type was stored earlier by CounterRequestAsync.
		/// </summary>
		internal void CounterRequestAsync2() {
			logger.entering(CLASS_NAME, "counterRequestAsync2");

			if (!hasAdminFunction(AdminFunctions.CounterRequest)) {
				notifyCounterRequestCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyCounterRequestCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.CounterRequest;
			try {
				stateMachine.eventCounterRequest();
			} catch (TimException exception) {
				notifyCounterRequestCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "counterRequestAsync2");
		}
		
		internal override void CounterRequestAsync(CounterType type) {
			Request_CounterRequest request = new Request_CounterRequest();
			// Maps the API counter type to its protocol constant before storing the request.
			request.CounterType = Protocol.Constants.CounterType.convert(type);
			this.stateMachine.setRequestCounterRequest(request);
			PostRequest(RequestTypes.CounterRequest);
		}
		
		/// <summary>
		/// Same gate pattern, with a null result on failure.
		/// </summary>
		internal void DeactivateAsync2() {
			logger.entering(CLASS_NAME, "deactivateAsync2");

			if (!hasAdminFunction(AdminFunctions.Deactivate)) {
				notifyDeactivateCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyDeactivateCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Deactivate;
			try {
				stateMachine.eventDeactivate();
			} catch (TimException exception) {
				notifyDeactivateCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "deactivateAsync2");
		}
		
		internal override void DeactivateAsync() {
			PostRequest(RequestTypes.Deactivate);
		}
		
		internal void Disconnect2() {
			// Has no gate and swallows TimException. Whether the later socket close is reported as
			// a failure depends on commDisconnecting, which commDisconnect sets.
			logger.entering(CLASS_NAME, "disconnect2");
			try {
				stateMachine.eventDisconnect();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "disconnect2");
		}
		
		internal override void Disconnect() {
			PostRequest(RequestTypes.Disconnect);
		}

		/// <summary>
		/// Same gate pattern, with a null rates result on failure.
		/// </summary>
		internal void DccRatesAsync2() {
			logger.entering(CLASS_NAME, "dccRatesAsync2");

			if (!hasAdminFunction(AdminFunctions.DccRates)) {
				notifyDccRatesCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyDccRatesCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.DccRates;
			try {
				stateMachine.eventDccRates();
			} catch (TimException exception) {
				notifyDccRatesCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "dccRatesAsync2");
		}
		
		internal override void DccRatesAsync() {
			PostRequest(RequestTypes.DccRates);
		}
		
		/// <summary>
		/// Gated by a status function, like application and system information.
		/// </summary>
		internal void HardwareInformationAsync2() {
			logger.entering(CLASS_NAME, "hardwareInformationAsync2");

			if (!hasStatusFunction(StatusFunctions.HardwareInformation)) {
				notifyHardwareInformationCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyHardwareInformationCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.HardwareInformation;
			try {
				stateMachine.eventHardwareInformation();
			} catch (TimException exception) {
				notifyHardwareInformationCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "hardwareInformationAsync2");
		}
		
		internal override void HardwareInformationAsync() {
			PostRequest(RequestTypes.HardwareInformation);
		}
		
		/// <summary>
		/// Gated by a non-financial function. The display flag and amount were stored by
		/// InitTransactionAsync.
		/// </summary>
		internal void InitTransactionAsync2() {
			logger.entering(CLASS_NAME, "initTransactionAsync2");

			if (!hasNonFinancialFunction(NonFinancialTransactions.InitTransaction)) {
				notifyInitTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyInitTransactionCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.InitTransaction;
			try {
				stateMachine.eventInitTransaction();
			} catch (TimException exception) {
				notifyInitTransactionCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "initTransactionAsync2");
		}

		internal override void InitTransactionAsync(bool displayAmount, Amount amount) {
			Request_InitTransaction request = new Request_InitTransaction();
			request.DisplayAmountFlag = displayAmount;
			// The amount may be absent; convertAmountOrNull is used so a null amount does not stop
			// the request from being built.
			request.Amount = ConvertTimApi2GalteDex.convertAmountOrNull(amount);
			this.stateMachine.setRequestInitTransaction(request);
			PostRequest(RequestTypes.InitTransaction);
		}

        internal override void LoginAsync() {
            // The login request is built from the terminal's state at call time, not when the
            // request is processed.
            this.stateMachine.setRequestLogin(ConvertTimApi2GalteDex.createLoginRequest(this.Terminal));
            PostRequest(RequestTypes.Login);
        }

        /// <summary>
        /// Same gate pattern, using the login request stored by LoginAsync.
        /// </summary>
        internal void LoginAsync2() {
			logger.entering(CLASS_NAME, "loginAsync2");

			if (!hasAdminFunction(AdminFunctions.Login)) {
				notifyLoginCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyLoginCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.Login;
			try {
				stateMachine.eventLogin();
			} catch (TimException exception) {
				notifyLoginCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "loginAsync2");
		}

        /// <summary>
        /// Same gate pattern. Logout carries no request data.
        /// </summary>
        internal void LogoutAsync2() {
			logger.entering(CLASS_NAME, "logoutAsync2");

			if (!hasAdminFunction(AdminFunctions.Logout)) {
				notifyLogoutCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyLogoutCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.Logout;
			try {
				stateMachine.eventLogout();
			} catch (TimException exception) {
				notifyLogoutCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "logoutAsync2");
		}
		
		internal override void LogoutAsync() {
			PostRequest(RequestTypes.Logout);
		}
		
		/// <summary>
		/// Same gate pattern, with no result on failure.
		/// </summary>
		internal void RebootAsync2() {
			logger.entering(CLASS_NAME, "rebootAsync2");

			if (!hasAdminFunction(AdminFunctions.Reboot)) {
				notifyRebootCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyRebootCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.Reboot;
			try {
				stateMachine.eventReboot();
			} catch (TimException exception) {
				notifyRebootCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "rebootAsync2");
		}
		
		internal override void RebootAsync() {
			PostRequest(RequestTypes.Reboot);
		}
		
		/// <summary>
		/// Same gate pattern, with a null reconciliation result on failure.
		/// </summary>
		internal void ReconciliationAsync2() {
			logger.entering(CLASS_NAME, "reconciliationAsync2");

			if (!hasAdminFunction(AdminFunctions.Reconciliation)) {
				notifyReconciliationCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyReconciliationCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Reconciliation;
			try {
				stateMachine.eventReconciliation();
			} catch (TimException exception) {
				notifyReconciliationCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "reconciliationAsync2");
		}
		
		internal override void ReconciliationAsync() {
			PostRequest(RequestTypes.Reconciliation);
		}

		/// <summary>
		/// Same gate pattern. The receipt type was stored by ReceiptRequestAsync.
		/// </summary>
		internal void ReceiptRequestAsync2() {
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "receiptRequestAsync2");
			else
				logger.entering(CLASS_NAME, "receiptRequestAsync2");

			if (!hasAdminFunction(AdminFunctions.ReceiptRequest)) {
				notifyReceiptRequestCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyReceiptRequestCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.ReceiptRequest;
			try {
				stateMachine.eventReceiptRequest();
			} catch (TimException exception) {
				notifyReceiptRequestCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "receiptRequestAsync2");
		}
		
		internal override void ReceiptRequestAsync(ReceiptRequestType receiptType) {
			Request_ReceiptRequest request = new Request_ReceiptRequest();
			// Converts the API receipt type to its protocol constant before storing the request.
			request.ReceiptRequestType = Protocol.Constants.ReceiptRequestType.convert(receiptType);
			this.stateMachine.setRequestReceiptRequest(request);
			PostRequest(RequestTypes.ReceiptRequest);
		}
		
		/// <summary>
		/// Same gate pattern, with a null result on failure.
		/// </summary>
		internal void ReconfigAsync2() {
			logger.entering(CLASS_NAME, "reconfigAsync2");

			if (!hasAdminFunction(AdminFunctions.Reconfig)) {
				notifyReconfigCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyReconfigCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Reconfig;
			try {
				stateMachine.eventReconfig();
			} catch (TimException exception) {
				notifyReconfigCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "reconfigAsync2");
		}
		
		internal override void ReconfigAsync() {
			PostRequest(RequestTypes.Reconfig);
		}
		
		//
		// Rollback
		//
		
		internal void RollbackAsync2() {
			// Gated by a financial function, like Commit.
			logger.entering(CLASS_NAME, "rollbackAsync2");

			if (!hasFinancialFunction(FinancialTransactions.Rollback)) {
				notifyRollbackCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyRollbackCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Rollback;
			try {
				stateMachine.eventRollback();
			} catch (TimException exception) {
				notifyRollbackCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "rollbackAsync2");
		}

		internal override void RollbackAsync() {
			PostRequest(RequestTypes.Rollback);
		}
		
		/// <summary>
		/// Same gate pattern, but every failure path reports UpdateStatus.Unknown instead of a null
		/// result.
		/// </summary>
		internal void SoftwareUpdateAsync2() {
			logger.entering(CLASS_NAME, "softwareUpdateAsync2");

			if (!hasAdminFunction(AdminFunctions.SoftwareUpdate)) {
				notifySoftwareUpdateCompleted(new TimException(ResultCode.ApiFunctionDisallowed), UpdateStatus.Unknown);
				return;
			}
			if (hasRunningRequest()) {
				notifySoftwareUpdateCompleted(new TimException(ResultCode.RequestPending), UpdateStatus.Unknown);
				return;
			}
			
			RunningRequest = RequestTypes.SoftwareUpdate;
			try {
				stateMachine.eventSoftwareUpdate();
			} catch (TimException exception) {
				notifySoftwareUpdateCompleted(exception, UpdateStatus.Unknown);
			}
			logger.exiting(CLASS_NAME, "softwareUpdateAsync2");
		}
		
		internal override void SoftwareUpdateAsync() {
			PostRequest(RequestTypes.SoftwareUpdate);
		}
		
		/// <summary>
		/// Gated by a status function, with a null result on failure.
		/// </summary>
		internal void SystemInformationAsync2() {
			logger.entering(CLASS_NAME, "systemInformationAsync2");

			if (!hasStatusFunction(StatusFunctions.SystemInformation)) {
				notifySystemInformationCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifySystemInformationCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.SystemInformation;
			try {
				stateMachine.eventSystemInformation();
			} catch (TimException exception) {
				notifySystemInformationCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "systemInformationAsync2");
		}
		
		internal override void SystemInformationAsync() {
			PostRequest(RequestTypes.SystemInformation);
		}
		
		/// <summary>
		/// Picks the financial function to check from failTransactionType. Only the function is
		/// checked here; the guide conditions applied to some of these types appear in
		/// isPendingRequestAllowed. A type with no case passes straight on to the running-request
		/// check.
		/// </summary>
		internal void TransactionAsync2() {
			logger.entering(CLASS_NAME, "transactionAsync2");

			switch (failTransactionType) {
				case TransactionType.Purchase:
					if (!hasFinancialFunction(FinancialTransactions.Purchase)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.Credit:
					if (!hasFinancialFunction(FinancialTransactions.Credit)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.Reversal:
					if (!hasFinancialFunction(FinancialTransactions.Reversal)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.PreAuthorization:
					if (!hasFinancialFunction(FinancialTransactions.PreAuthorization)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.FinalizePurchase:
					if (!hasFinancialFunction(FinancialTransactions.FinalizePurchase)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.PurchaseForcedAcceptance:
					if (!hasFinancialFunction(FinancialTransactions.PurchaseForcedAcceptance)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.CashAdvance:
					if (!hasFinancialFunction(FinancialTransactions.CashAdvance)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.PurchaseWithCashback:
					if (!hasFinancialFunction(FinancialTransactions.PurchaseWithCashback)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
				case TransactionType.PurchasePhoneAuthorized:
					if (!hasFinancialFunction(FinancialTransactions.PurchasePhoneAuthorized)) {
						notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
						return;
					}
					break;
			}
			// The running-request check comes after the permission check, so a disallowed
			// transaction is reported as disallowed even while another request runs.
			if (hasRunningRequest()) {
				notifyTransactionCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.Transaction;
			try {
				stateMachine.eventTransaction();
			} catch (TimException exception) {
				notifyTransactionCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "transactionAsync2");
		}

		internal override void TransactionAsync(TransactionType type, Amount amount) {
			// Builds the request from the terminal's current merchant options, user id and
			// transaction data, and converts it with the configured guides before posting.
			Terminal terminal = this.Terminal;
			this.failTransactionType = type;
			
			TransactionRequest request = new TransactionRequest();
			request.Amount = amount;
			// Merchant options are copied only when there is at least one, so an empty collection
			// leaves the request's own default in place.
			if (terminal.MerchantOptions.Count > 0)
				request.MerchantOptions = terminal.MerchantOptions;
			request.UserId = terminal.UserId;
			request.TransactionData = terminal.TransactionData;
			this.stateMachine.setRequestTransaction(ConvertTimApi2GalteDex.convertTransactionRequest(terminal, request, type, this.Terminal.Settings.Guides));
			PostRequest(RequestTypes.Transaction);
		}

		/// <summary>
		/// Uses the caller's request as given, without adding terminal data, and converts it with
		/// the same guides.
		/// </summary>
		internal override void TransactionAsync(TransactionType type, TransactionRequest request) {
			this.failTransactionType = type;
			
			this.stateMachine.setRequestTransaction(ConvertTimApi2GalteDex.convertTransactionRequest(terminal, request, type, this.Terminal.Settings.Guides));
			PostRequest(RequestTypes.Transaction);
		}

		/// <summary>
		/// Tip variant: it requires the Gastro guide and otherwise builds the request the same way
		/// as TransactionAsync, with the tip amount added.
		/// </summary>
		public override void TransactionTipAsync(TransactionType type, Amount amount, Amount tipAmount) {
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "transactionTipAsync(TransactionType,Amount,Amount)", type, amount, tipAmount);
			else
				logger.entering(CLASS_NAME, "transactionTipAsync(TransactionType,Amount,Amount)");

			Terminal terminal = this.Terminal;
			// Set before the guide check, so even a rejected call replaces the type used by later
			// permission checks and failure responses.
			this.failTransactionType = type;
			
			if (!this.Terminal.Settings.Guides.Contains(Guides.Gastro))
			{
				// A rejection still goes through the queue, so the caller receives
				// notifyTransactionCompleted from NotAllowedRequest2 asynchronously, like any
				// other failure.
				PostRequest(RequestTypes.NotAllowedRequest);
				return;
			}

			TransactionRequest request = new TransactionRequest();
			request.Amount = amount;
			request.AmountTip = tipAmount;
			if (terminal.MerchantOptions.Count > 0)
				request.MerchantOptions = terminal.MerchantOptions;
			request.UserId = terminal.UserId;
			request.TransactionData = terminal.TransactionData;
			this.stateMachine.setRequestTransaction(ConvertTimApi2GalteDex.convertTransactionRequest(terminal, request, type, this.Terminal.Settings.Guides));

			PostRequest(RequestTypes.Transaction);
			logger.exiting(CLASS_NAME, "transactionTipAsync(TransactionType,Amount,Amount)");
		}

		/// <summary>
		/// Cashback variant: it requires the AdvancedRetail guide and carries the cash amount in
		/// AmountOther.
		/// </summary>
		public override void TransactionCashbackAsync(TransactionType type, Amount amount, Amount amountOther) {
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "TransactionCashbackAsync(TransactionType,Amount,Amount)", type, amount, amountOther);
			else
				logger.entering(CLASS_NAME, "TransactionCashbackAsync(TransactionType,Amount,Amount)");

			Terminal terminal = this.Terminal;
			this.failTransactionType = type;
			
			if (!this.Terminal.Settings.Guides.Contains(Guides.AdvancedRetail))
			{
				PostRequest(RequestTypes.NotAllowedRequest);
				return;
			}

			TransactionRequest request = new TransactionRequest();
			request.Amount = amount;
			request.AmountOther = amountOther;
			if (terminal.MerchantOptions.Count > 0)
				request.MerchantOptions = terminal.MerchantOptions;
			request.UserId = terminal.UserId;
			request.TransactionData = terminal.TransactionData;
			this.stateMachine.setRequestTransaction(ConvertTimApi2GalteDex.convertTransactionRequest(terminal, request, type, this.Terminal.Settings.Guides));

			PostRequest(RequestTypes.Transaction);
			logger.exiting(CLASS_NAME, "TransactionCashbackAsync(TransactionType,Amount,Amount)");
		}

		/// <summary>
		/// Reports ApiFunctionDisallowed with no response. It neither checks nor sets
		/// RunningRequest, so a running request is left untouched.
		/// </summary>
		internal void NotAllowedRequest2() {
			notifyTransactionCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
		}
		
		//
		// Unattended Events
		//
		
		internal void CloseReaderAsync2() {
			// Only the admin function is checked here. isPendingRequestAllowed also requires the
			// Unattended guide for CloseReader.
			logger.entering(CLASS_NAME, "CloseReaderAsync2");

			if (!hasAdminFunction(AdminFunctions.CloseReader)) {
				notifyCloseReaderCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyCloseReaderCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.CloseReader;
			try {
				stateMachine.eventCloseReader();
			} catch (TimException exception) {
				notifyCloseReaderCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "CloseReaderAsync2");
		}
		
		public override void CloseReaderAsync() {
			PostRequest(RequestTypes.CloseReader);
		}
		
		internal void OpenReaderAsync2() {
			// The guide is checked before the admin function, and both failures report
			// ApiFunctionDisallowed.
			logger.entering(CLASS_NAME, "OpenReaderAsync2");

			if (!hasGuide(Guides.Unattended)) {
				notifyOpenReaderCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.OpenReader)) {
				notifyOpenReaderCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyOpenReaderCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.OpenReader;
			try {
				stateMachine.eventOpenReader();
			} catch (TimException exception) {
				notifyOpenReaderCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "OpenReaderAsync2");
		}
		
		public override void OpenReaderAsync() {
			PostRequest(RequestTypes.OpenReader);
		}
		
		internal void EjectCardAsync2() {
			// Same guide-then-function gate as OpenReaderAsync2.
			logger.entering(CLASS_NAME, "EjectCardAsync2");

			if (!hasGuide(Guides.Unattended)) {
				notifyEjectCardCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.EjectCard)) {
				notifyEjectCardCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyEjectCardCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.EjectCard;
			try {
				stateMachine.eventEjectCard();
			} catch (TimException exception) {
				notifyEjectCardCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "EjectCardAsync2");
		}
		
		public override void EjectCardAsync() {
			PostRequest(RequestTypes.EjectCard);
		}
		
		/// <summary>
		/// Same guide-then-function gate, with a notifier that takes only the exception.
		/// </summary>
		internal void OpenMaintenanceWindowAsync2() {
			logger.entering(CLASS_NAME, "OpenMaintenanceWindowAsync2");

			if (!hasGuide(Guides.Unattended)) {
				notifyOpenMaintenanceWindowCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.OpenMaintenanceWindow)) {
				notifyOpenMaintenanceWindowCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyOpenMaintenanceWindowCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.OpenMaintenanceWindow;
			try {
				stateMachine.eventOpenMaintenanceWindow();
			} catch (TimException exception) {
				notifyOpenMaintenanceWindowCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "OpenMaintenanceWindowAsync2");
		}
		
		public override void OpenMaintenanceWindowAsync() {
			PostRequest(RequestTypes.OpenMaintenanceWindow);
		}
		
		/// <summary>
		/// Same guide-then-function gate as OpenMaintenanceWindowAsync2.
		/// </summary>
		internal void CloseMaintenanceWindowAsync2() {
			logger.entering(CLASS_NAME, "CloseMaintenanceWindowAsync2");

			if (!hasGuide(Guides.Unattended)) {
				notifyCloseMaintenanceWindowCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.CloseMaintenanceWindow)) {
				notifyCloseMaintenanceWindowCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyCloseMaintenanceWindowCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.CloseMaintenanceWindow;
			try {
				stateMachine.eventCloseMaintenanceWindow();
			} catch (TimException exception) {
				notifyCloseMaintenanceWindowCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "CloseMaintenanceWindowAsync2");
		}
		
		public override void CloseMaintenanceWindowAsync() {
			PostRequest(RequestTypes.CloseMaintenanceWindow);
		}
		
		/// <summary>
		/// Same guide-then-function gate for the Unattended service menu.
		/// </summary>
		internal void ActivateServiceMenuAsync2() {
			logger.entering(CLASS_NAME, "ActivateServiceMenuAsync2");

			if (!hasGuide(Guides.Unattended)) {
				notifyActivateServiceMenuCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.ActivateServiceMenu)) {
				notifyActivateServiceMenuCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyActivateServiceMenuCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.ActivateServiceMenu;
			try {
				stateMachine.eventActivateServiceMenu();
			} catch (TimException exception) {
				notifyActivateServiceMenuCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "ActivateServiceMenuAsync2");
		}
		
		public override void ActivateServiceMenuAsync() {
			PostRequest(RequestTypes.ActivateServiceMenu);
		}
		
		internal void HoldCommit2() {
			// Fire-and-forget: it reports nothing, does not check or set RunningRequest, and a
			// missing guide or function simply drops the request.
			logger.entering(CLASS_NAME, "HoldCommit2");

			// no notification

			// guard condition: does not show up on UML state charts
			if (!hasGuide(Guides.Unattended))
				return;
			// guard condition: does not show up on UML state charts
			if (!hasNonFinancialFunction(NonFinancialTransactions.HoldCommit))
				return;

			// A TimException from the event is swallowed, in line with having no notification.
			try {
				stateMachine.eventHoldCommit();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "HoldCommit2");
		}
		
		public override void HoldCommit() {
			PostRequest(RequestTypes.HoldCommit);
		}
		
		//
		// Utility methods
		//
		
		public void failRunningRequest(TimException exception) {
			// Fails the running request first and then the state machine's pending request, so
			// both can be notified in one call. RunningRequest is not reset here.
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "failRunningRequest", exception);
			else
				logger.entering(CLASS_NAME, "failRunningRequest");
			// fail finite /inifinite requests
			if (RunningRequest != RequestTypes.NoRequest)
				failRequest(RunningRequest, exception);
			failPendingRequest(exception);
			logger.exiting(CLASS_NAME, "failRunningRequest");
		}

		//
		// DialogMode Events
		//
		
		internal void OpenDialogModeAsync2() {
			// Dialog-mode requests need the Dialog guide before the admin function is checked.
			logger.entering(CLASS_NAME, "OpenDialogModeAsync2");

			if (!hasGuide(Guides.Dialog)) {
				notifyOpenDialogModeCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.OpenDialogMode)) {
				notifyOpenDialogModeCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyOpenDialogModeCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.OpenDialogMode;
			try {
				stateMachine.eventOpenDialogMode();
			} catch (TimException exception) {
				notifyOpenDialogModeCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "OpenDialogModeAsync2");
		}
		
		public override void OpenDialogModeAsync() {
			PostRequest(RequestTypes.OpenDialogMode);
		}
		
		/// <summary>
		/// Same Dialog guide and admin function gate as OpenDialogModeAsync2.
		/// </summary>
		internal void CloseDialogModeAsync2() {
			logger.entering(CLASS_NAME, "CloseDialogModeAsync2");

			if (!hasGuide(Guides.Dialog)) {
				notifyCloseDialogModeCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (!hasAdminFunction(AdminFunctions.CloseDialogMode)) {
				notifyCloseDialogModeCompleted(new TimException(ResultCode.ApiFunctionDisallowed));
				return;
			}
			if (hasRunningRequest()) {
				notifyCloseDialogModeCompleted(new TimException(ResultCode.RequestPending));
				return;
			}
			
			RunningRequest = RequestTypes.CloseDialogMode;
			try {
				stateMachine.eventCloseDialogMode();
			} catch (TimException exception) {
				notifyCloseDialogModeCompleted(exception);
			}
			logger.exiting(CLASS_NAME, "CloseDialogModeAsync2");
		}
		
		public override void CloseDialogModeAsync() {
			PostRequest(RequestTypes.CloseDialogMode);
		}
		
		/// <summary>
		/// Gated by the Dialog guide and a dialog function rather than an admin function.
		/// </summary>
		internal void ShowSignatureCaptureAsync2() {
			logger.entering(CLASS_NAME, "ShowSignatureCaptureAsync2");

			if (!hasGuide(Guides.Dialog)) {
				notifyShowSignatureCaptureCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (!hasDialogFunction(DialogFunctions.ShowSignatureCapture)) {
				notifyShowSignatureCaptureCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyShowSignatureCaptureCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.ShowSignatureCapture;
			try {
				stateMachine.eventShowSignatureCapture();
			} catch (TimException exception) {
				notifyShowSignatureCaptureCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "ShowSignatureCaptureAsync2");
		}
		
		public override void ShowSignatureCaptureAsync(ShowSignatureCaptureRequest request) {
			// The signature-capture request is converted to protocol form before it is stored and
			// the request is posted.
			this.stateMachine.setRequestShowSignatureCapture(ConvertTimApi2GalteDex.convertRequestShowSignatureCapture(request));
			PostRequest(RequestTypes.ShowSignatureCapture);
		}
		
		/// <summary>
		/// Same Dialog guide and dialog-function gate, with a null result on failure.
		/// </summary>
		internal void ShowDialogAsync2() {
			logger.entering(CLASS_NAME, "ShowDialogAsync2");

			if (!hasGuide(Guides.Dialog)) {
				notifyShowDialogCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (!hasDialogFunction(DialogFunctions.ShowDialog)) {
				notifyShowDialogCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyShowDialogCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.ShowDialog;
			try {
				stateMachine.eventShowDialog();
			} catch (TimException exception) {
				notifyShowDialogCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "ShowDialogAsync2");
		}
		
		public override void ShowDialogAsync(ShowDialogRequest request) {
			this.stateMachine.setRequestShowDialog(ConvertTimApi2GalteDex.convertRequestShowDialog(request));
			PostRequest(RequestTypes.ShowDialog);
		}
		
		//
		// Advanced Retail Events
		//
		
		internal void BalanceInquiryAsync2() {
			// Needs the AdvancedRetail guide and a non-financial function.
			logger.entering(CLASS_NAME, "BalanceInquiryAsync2");

			if (!hasGuide(Guides.AdvancedRetail)) {
				notifyBalanceInquiryCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (!hasNonFinancialFunction(NonFinancialTransactions.BalanceInquiry)) {
				notifyBalanceInquiryCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyBalanceInquiryCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.BalanceInquiry;
			try {
				stateMachine.eventBalanceInquiry();
			} catch (TimException exception) {
				notifyBalanceInquiryCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "BalanceInquiryAsync2");
		}
		
		public override void BalanceInquiryAsync() {
			PostRequest(RequestTypes.BalanceInquiry);
		}
		
		/// <summary>
		/// Same AdvancedRetail guide and non-financial function gate as BalanceInquiryAsync2.
		/// </summary>
		internal void QueryLoyaltyAsync2() {
			logger.entering(CLASS_NAME, "QueryLoyaltyAsync2");

			if (!hasGuide(Guides.AdvancedRetail)) {
				notifyQueryLoyaltyCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (!hasNonFinancialFunction(NonFinancialTransactions.QueryLoyalty)) {
				notifyQueryLoyaltyCompleted(new TimException(ResultCode.ApiFunctionDisallowed), null);
				return;
			}
			if (hasRunningRequest()) {
				notifyQueryLoyaltyCompleted(new TimException(ResultCode.RequestPending), null);
				return;
			}
			
			RunningRequest = RequestTypes.QueryLoyalty;
			try {
				stateMachine.eventQueryLoyalty();
			} catch (TimException exception) {
				notifyQueryLoyaltyCompleted(exception, null);
			}
			logger.exiting(CLASS_NAME, "QueryLoyaltyAsync2");
		}
		
		public override void QueryLoyaltyAsync(bool retainCard, string loyaltyInfoType) {
			Request_QueryLoyalty request = new Request_QueryLoyalty();
			request.RetainCardFlag = retainCard;
			// The loyalty info type is passed on unchanged, without conversion.
			request.LoyaltyInfoType = loyaltyInfoType;
			this.stateMachine.setRequestQueryLoyalty(request);
			PostRequest(RequestTypes.QueryLoyalty);
		}

		//
		// Utility methods
		//
		
		// fail pending request
		private void failPendingRequest(TimException exception) {
			// Does nothing when the state machine has no pending request. Otherwise it clears the
			// pending event first and then notifies, and an error while clearing is ignored so the
			// caller is still notified.
			logger.entering(CLASS_NAME, "failPendingRequest", exception);
			
			// get pending request
			RequestTypes request = stateMachine.getPendingRequest();
			// exit if no pending request
			if (request == RequestTypes.NoRequest)
				return;
			try {
				// this chases a Response-event which was not handled because of an error
				// maybe it will become legal later and then it is ignored silently, then let's fail the request
				stateMachine.actionClearPendingEvent();
			} catch (System.Exception) {
			}
			// fail request
			failRequest(request, exception);
			logger.exiting(CLASS_NAME, "failPendingRequest");
		}
		
		// fail request
		public void failRequest(RequestTypes requestType, TimException exception) {
			// Maps a request type to its notifier and passes the exception with an empty result
			// (null, or UpdateStatus.Unknown for a software update). Connect is skipped because
			// connect failures are reported by commEndpoint_OnConnectFailed2. NoRequest and
			// unknown types are only logged as SEVERE.
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "failRequest", requestType, exception);
			else
				logger.entering(CLASS_NAME, "failRequest");
			logger.info("Fail request " + requestType);
			switch (requestType) {
				case RequestTypes.Activate:
					notifyActivateCompleted(exception, null);
					break;
				case RequestTypes.ApplicationInformation:
					notifyApplicationInformationCompleted(exception);
					break;
				case RequestTypes.Balance:
					notifyBalanceCompleted(exception, null);
					break;
				case RequestTypes.Commit:
					notifyCommitCompleted(exception);
					break;
				case RequestTypes.CounterRequest:
					notifyCounterRequestCompleted(exception, null);
					break;
				case RequestTypes.DccRates:
					notifyDccRatesCompleted(exception, null);
					break;
				case RequestTypes.Deactivate:
					notifyDeactivateCompleted(exception, null);
					break;
				case RequestTypes.HardwareInformation:
					notifyHardwareInformationCompleted(exception, null);
					break;
				case RequestTypes.ChangeSettings:
					notifyChangeSettingsCompleted(exception);
					break;
				case RequestTypes.InitTransaction:
					notifyInitTransactionCompleted(exception, null);
					break;
				case RequestTypes.Login:
					notifyLoginCompleted(exception);
					break;
				case RequestTypes.Logout:
					notifyLogoutCompleted(exception);
					break;
				case RequestTypes.Reboot:
					notifyRebootCompleted(exception);
					break;
				case RequestTypes.ReceiptRequest:
					notifyReceiptRequestCompleted(exception, null);
					break;
				case RequestTypes.Reconciliation:
					notifyReconciliationCompleted(exception, null);
					break;
				case RequestTypes.Reconfig:
					notifyReconfigCompleted(exception, null);
					break;
				case RequestTypes.Rollback:
					notifyRollbackCompleted(exception, null);
					break;
				case RequestTypes.SoftwareUpdate:
					notifySoftwareUpdateCompleted(exception, UpdateStatus.Unknown);
					break;
				case RequestTypes.SystemInformation:
					notifySystemInformationCompleted(exception, null);
					break;
				case RequestTypes.Transaction:
					// The failure response keeps only the transaction type; for example, a failed
					// Credit gives a TransactionResponse whose type is Credit and whose eleven
					// other fields are null.
					notifyTransactionCompleted(exception, new TransactionResponse(failTransactionType,null,null,null,null,null,null,null,null,null,null,null));
					break;
				case RequestTypes.OpenReader:
					notifyOpenReaderCompleted(exception);
					break;
				case RequestTypes.CloseReader:
					notifyCloseReaderCompleted(exception);
					break;
				case RequestTypes.EjectCard:
					notifyEjectCardCompleted(exception);
					break;
				case RequestTypes.OpenMaintenanceWindow:
					notifyOpenMaintenanceWindowCompleted(exception);
					break;
				case RequestTypes.CloseMaintenanceWindow:
					notifyCloseMaintenanceWindowCompleted(exception);
					break;
				case RequestTypes.ActivateServiceMenu:
					notifyActivateServiceMenuCompleted(exception);
					break;
				case RequestTypes.OpenDialogMode:
					notifyOpenDialogModeCompleted(exception);
					break;
				case RequestTypes.CloseDialogMode:
					notifyCloseDialogModeCompleted(exception);
					break;
				case RequestTypes.ShowSignatureCapture:
					notifyShowSignatureCaptureCompleted(exception, null);
					break;
				case RequestTypes.ShowDialog:
					notifyShowDialogCompleted(exception, null);
					break;
				case RequestTypes.BalanceInquiry:
					notifyBalanceInquiryCompleted(exception, null);
					break;
				case RequestTypes.QueryLoyalty:
					notifyQueryLoyaltyCompleted(exception, null);
					break;
				case RequestTypes.Connect:
					break;
				default:
					logger.log(Level.SEVERE, "Tried to fail unknown request " + requestType);
					break;
			}
			logger.exiting(CLASS_NAME, "failRequest");
		}
		
		// get next sequence number for message
		public long consumeNextSequenceNumber() {
			// Returns the current value and then advances it. The first call returns 0 because the
			// field starts at 0. At int.MaxValue (2147483647) it returns 2147483647 and resets to
			// 1, so the following call returns 1 and 0 never comes back. The FINEST exit log shows
			// the value after the increment.
			logger.entering(CLASS_NAME, "consumeNextSequenceNumber");
			// check sequence number overflow
			if (this.nextSequenceNumber == int.MaxValue) {
				this.nextSequenceNumber = 1;
				return int.MaxValue;
			}
			if (logger.isLoggable(Level.FINEST))
				logger.exiting(CLASS_NAME, "consumeNextSequenceNumber", this.nextSequenceNumber + 1);
			else
				logger.exiting(CLASS_NAME, "consumeNextSequenceNumber");
			return this.nextSequenceNumber++;
		}
		
		// check for existance of pending message
		protected bool hasPendingMessage() {
			// True between a successful sendMessage and the matching Response.
			return (this.pendingMessage != null);
		}
		
		// send message to terminal
		public void sendMessage(Protocol.Message message) {
			// Logs the message before the connection check, so even a message that is never sent
			// appears in the log. A missing link or any send error becomes
			// TimCommunicationFailure.
			logger.entering(CLASS_NAME, "sendMessage");
			// log message
			if (logger.isLoggable(Level.INFO))
				logger.log(Level.INFO, "Send Message:", m_xmlWriterLogger.writeXml(message.toXmlNode()));
			
			// check connected
			if (!isCommConnected()) {
				 throw new TimException(ResultCode.TimCommunicationFailure);
			}
			
			// serial message
			int prot = 1;
			// Encoding.ASCII replaces any character outside ASCII with '?', so the XML must be
			// ASCII to reach the terminal unchanged. The value 1 is the protocol number passed to
			// SendMessage.
			byte[] data = System.Text.Encoding.ASCII.GetBytes(m_xmlWriter.writeXml(message.toXmlNode()));

			// send
			try {
				getCommEndpoint().SendMessage(prot, data);
				// Set only after a successful send, so a failed send leaves the previous pending
				// message in place.
				this.pendingMessage = message;
			} catch (System.Exception) {
				throw new TimException(ResultCode.TimCommunicationFailure);
			}
			logger.exiting(CLASS_NAME, "sendMessage");
		}
		
		//Used for peripheral notifications
	    public void sendNotification(Protocol.Message message) {
			// Unlike sendMessage, it does not set pendingMessage, so no Response is expected.
			// Exceptions from SendMessage pass through unchanged instead of being wrapped in
			// TimException.
			logger.entering(CLASS_NAME, "sendNotification");
			// log message
			if (logger.isLoggable(Level.INFO))
				logger.log(Level.INFO, "Send Notification:", m_xmlWriterLogger.writeXml(message.toXmlNode()));
			
			// check connected
			if (!isCommConnected()) {
				 throw new TimException(ResultCode.TimCommunicationFailure);
			}
			
			// serial message
			int prot = 1;
			byte[] data = System.Text.Encoding.ASCII.GetBytes(m_xmlWriter.writeXml(message.toXmlNode()));

			// send
			getCommEndpoint().SendMessage(prot, data);
			logger.exiting(CLASS_NAME, "sendNotification");
		}

		internal void setDisconnectedTerminalStatus() {
			// Resets every status field: no features, disconnected, management closed, card reader
			// empty, idle, sleep mode unknown.
			this.TerminalStatus = new TerminalStatus(new List<string>(), ConnectionStatus.Disconnected,
				ManagementStatus.Closed, CardReaderStatus.CardReaderEmpty, TransactionStatus.Idle, SleepModeStatus.Unknown, false, null, false);
		}
		
		internal void setConnectedTerminalStatus() {
			// Identical to the disconnected status except that the connection is LoggedOut,
			// meaning the link is up but no login has completed.
			this.TerminalStatus = new TerminalStatus(new List<string>(), ConnectionStatus.LoggedOut,
				ManagementStatus.Closed, CardReaderStatus.CardReaderEmpty, TransactionStatus.Idle, SleepModeStatus.Unknown, false, null, false);
		}
		
		
		//
		// Comm Socket
		//
		
		protected CommEndpoint getCommEndpoint() {
			// May return null before the first commConnect or after Dispose; callers check
			// isCommConnected first.
			return this.commEndpoint;
		}

		protected bool isCommConnected() {
			// A null endpoint counts as not connected, so sending before the first connect fails
			// with TimCommunicationFailure instead of a null reference.
			if (this.commEndpoint == null)
				return false;
			return this.commEndpoint.isConnected();
		}
		
		public void commConnect() {
			// Creates the socket endpoint once from the terminal settings and attaches the four
			// handlers only then, so repeated connects add no duplicate subscriptions. Settings
			// changed after creation do not reach the existing endpoint.
			logger.entering(CLASS_NAME, "commConnect");
			logger.info("Connecting to terminal " + this.terminal.Settings.TerminalId);
			if (this.commEndpoint == null) {
				this.commEndpoint = new SocketCommEndpoint(terminal.Settings);
				this.commEndpoint.OnConnected += commEndpoint_OnConnected;
				this.commEndpoint.OnConnectFailed += commEndpoint_OnConnectFailed;
				this.commEndpoint.OnDisconnected += commEndpoint_OnDisconnected;
				this.commEndpoint.MessageReceived += commEndpoint_MessageReceived;
			}
			this.commEndpoint.Connect();
			logger.exiting(CLASS_NAME, "commConnect");
		}
		
		public override void commDisconnect() {
			logger.entering(CLASS_NAME, "commDisconnect");
			// If the link is already down, commDisconnecting stays false, so a close event
			// arriving later would still be handled as a failure.
			if (this.commEndpoint != null) {
				// the close of a connection ended here is no loss: actionDisconnect has reported it
				this.commDisconnecting = this.commEndpoint.isConnected();
				this.commEndpoint.Disconnect();
			}
			logger.exiting(CLASS_NAME, "commDisconnect");
		}

		/// <summary>
		/// Runs on the endpoint's callback and only posts the data, so parsing and state-machine
		/// events happen later in OnMessage.
		/// </summary>
		private void commEndpoint_MessageReceived(GalteDexMsgData data) {
			Message message = new Message(MessageType.P_M_DATA);
			message.data = data;
			MessageHandler.MsgSend(message, this);
		}
		
		/// <summary>
		/// Only protGalteDexXML data is parsed; other protocol values are dropped without an event.
		/// Every parsed message rearms the keep-alive timeout before its type is examined. Node
		/// names other than Notification and Response produce no further event. A Response that
		/// does not match the pending message is dropped without an event, and pendingMessage stays
		/// set.
		/// </summary>
		private void commEndpoint_MessageReceived2(GalteDexMsgData data) {
			if (logger.isLoggable(Level.FINEST))
				logger.entering(CLASS_NAME, "messageReceived", "bytes = " + data.message.Length);
			else
				logger.entering(CLASS_NAME, "messageReceived");
			try {
				switch (data.prot) {
				case ProtocolTypes.protGalteDexXML:
					// build encoding independent xml string
					string recvMessage = System.Text.Encoding.ASCII.GetString(data.message);
					
					// build xml node from string received
					XmlNode receivedNode = m_xmlReader.readXml(recvMessage);
					
					// get node name
					string nodeName = receivedNode.Name;
					
					// log reveived message
					logger.info("Received message:" + m_xmlWriterLogger.writeXml(receivedNode));
					
					// set event parameter
					this.stateMachine.setLastReceivedMessage(receivedNode);
					
					// rearm keepalive
					stateMachine.armKeepAliveTimeout();
					
					// decide which message type has been received
					if (nodeName == "galtedex:Notification") {
						// convert message
						Notification notification = new Notification(receivedNode);
						// check galtedex message validity
						if (notification.FunctionGroup == Protocol.Constants.FunctionGroup.convert(Protocol.Constants.FunctionGroup.Enum.Status)) {
							// Status notifications are told apart only by function. An unknown
							// function is treated like an invalid response.
							if (notification.Function == Protocol.Constants.Function.convert(Protocol.Constants.Function.Enum.TerminalStatus)) {
								// send event
								this.stateMachine.eventNotificationStatusChanged();
							} else if (notification.Function == Protocol.Constants.Function.convert(Protocol.Constants.Function.Enum.LicenseChanged)) {
								// send event
								this.stateMachine.eventNotificationLicenseChanged();
							} else if (notification.Function == Protocol.Constants.Function.convert(Protocol.Constants.Function.Enum.KeepAlive)) {
								// send event
								this.stateMachine.eventNotificationKeepAlive();
							} else {
								// send event
								this.stateMachine.eventResponseInvalid();
							}
						} else {
							// send event
							this.stateMachine.eventResponseInvalid();
						}
					} else if (nodeName == "galtedex:Response") {
						// check for pending message
						if (this.pendingMessage == null) {
							// send event
							this.stateMachine.eventResponseInvalid();
						} else {
							// convert message
							Response response = new Response(receivedNode);
							// check response sequence number, function group and function
							if (response.SequenceNumber == this.pendingMessage.getSequenceNumber() &&
											response.FunctionGroup == this.pendingMessage.getFunctionGroup() &&
											response.Function == this.pendingMessage.getFunction()) {
								// remove message from outside pending context
								pendingMessage = null;

								// check result code for 0
								if (response.ResultCode == 0) {
									// send event
									this.stateMachine.eventResponseRequest();
								} else {
									// send event
									this.stateMachine.eventResponseError();
								}
							}
						}
					}
					// The keep-alive rearm and the stored last message above apply to every parsed
					// message, including ones that then raise no event.
					break;
				}
			} catch (System.Exception exception) {
				// Any parse or event error is logged, together with the raw text for XML data, and
				// then reported to the state machine as an invalid response. A TimException from
				// that event is ignored.
				logger.log(Level.SEVERE, "Failed to parse received message", exception);
				if (data.prot == ProtocolTypes.protGalteDexXML) {
					logger.log(Level.SEVERE, System.Text.Encoding.ASCII.GetString(data.message));
				}
				try {
					this.stateMachine.eventResponseInvalid();
				} catch (TimException) {
				}
			}
			logger.exiting(CLASS_NAME, "messageReceived");
		}
		
		public void commEndpoint_OnDisconnected() {
			// Runs on the endpoint's callback and only posts the event, so failure handling runs
			// later from OnMessage.
			Message message = new Message(MessageType.E_SOCKET_CLOSED);
			MessageHandler.MsgSend(message, this);
		}
		
		private void commEndpoint_OnDisconnected2() {
			// An expected close only resets the flag. An unexpected one fails the running and
			// pending requests first, then sets the disconnected status, notifies the caller and
			// finally raises eventDisconnected. A TimException at any step skips the steps after
			// it.
			logger.entering(CLASS_NAME, "disconnected");
			if (this.commDisconnecting) {
				// closed as asked: the next connection's request must not fail with it
				this.commDisconnecting = false;
				logger.exiting(CLASS_NAME, "disconnected");
				return;
			}
			// fail active/pending request
			TimException exception = new TimException(ResultCode.TimCommunicationFailure);
			try {
				failRunningRequest(exception);

				// set terminal status
				setDisconnectedTerminalStatus();
				
				// send connect completed notify
				notifyDisconnected(exception);

				// send event
				stateMachine.eventDisconnected();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "disconnected");
		}
		
		public void commEndpoint_OnConnectFailed(int error) {
			// The error code is not passed on; the posted message carries only the event type.
			Message message = new Message(MessageType.E_SOCKET_OPEN_FAILED);
			MessageHandler.MsgSend(message, this);
		}
		
		private void commEndpoint_OnConnectFailed2() {
			// Sets the disconnected status and reports ApiConnectFailTerminal before raising
			// eventConnectFailed. A TimException skips the remaining steps.
			logger.entering(CLASS_NAME, "connect failed");
			try {
				// set terminal status
				setDisconnectedTerminalStatus();
				
				// send connect completed notify
				
				notifyConnectCompleted(new TimException(ResultCode.ApiConnectFailTerminal));
				
				// send event
				stateMachine.eventConnectFailed();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "connect faied");
		}
		
		public void commEndpoint_OnConnected() {
			// Only posts the event; the status change and the notification happen in
			// commEndpoint_OnConnected2.
			Message message = new Message(MessageType.E_SOCKET_OPEN);
			MessageHandler.MsgSend(message, this);
		}
		
		private void commEndpoint_OnConnected2() {
			// Sets the logged-out connected status, reports a successful connect with a null
			// exception, and then raises eventConnected, so the caller sees the new status before
			// the state machine reacts.
			logger.entering(CLASS_NAME, "connected");
			try {
				// set terminal status
				setConnectedTerminalStatus();
		
				// send connect completed notify
				notifyConnectCompleted(null);

				// send event
				stateMachine.eventConnected();
			} catch (TimException) {
			}
			logger.exiting(CLASS_NAME, "connected");
		}
	}
}
