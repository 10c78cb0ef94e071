/*
 * Carries terminal request outcomes to callers and runs the blocking and event-based forms of the
 * show-dialog, balance-inquiry and loyalty-query requests, plus completion handling for signature
 * capture. A blocking call records its request type in RunningSyncRequest, starts the backend's
 * asynchronous call, then waits in WaitCommandComplete until the matching notify method stores the
 * result or error in the shared last* fields and signals m_signal. An event-based call records
 * RunningRequest instead. Its notify method then wraps the outcome in event arguments and raises
 * the public event, either posted through the AsyncOperation captured at call time or run directly
 * on the notifying thread. processPrintReceipts turns raw receipt items into formatted receipts.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;

using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Receipts;
using TimException = SOLVEFEN.TimApi.TimException;
using SOLVEFEN.TimApi.Utility;
using SOLVEFEN.TimApi.Utility.Logger;

namespace SOLVEFEN.TimApi {
	public partial class Terminal {

		#region Events and Event-Types
		/// <summary>
		/// Base type for every completion argument here. Cancelled is passed as false and no user
		/// state is kept, so the only failure a caller sees is the TimException passed in as Error.
		/// </summary>
		public class RequestCompletedEventArgs : AsyncCompletedEventArgs {
			private RequestTypes m_RequestType;

			public TimException TimError {
				get {

					// The cast holds because both constructors hand the base either a TimException
					// or null as Error. On success this returns null.
					return (TimException)(Error);
				}
			}

			public RequestTypes RequestType {
				get {
					return m_RequestType;
				}
			}

			/// <summary>
			/// Failure form: excp becomes Error, so HasError-style checks and
			/// RaiseExceptionIfNecessary in subclasses see the failure.
			/// </summary>
			public RequestCompletedEventArgs(TimException excp, RequestTypes type)
				: base(excp, false, null) {
				m_RequestType = type;
			}

			/// <summary>
			/// used for success response of a command
			/// </summary>
			/// <param name="type"></param>
			public RequestCompletedEventArgs(RequestTypes type)
				: base(null, false, null) {
				m_RequestType = type;
			}

			/// <summary>
			/// For a success the result is "RequestCompleted [ RequestType=" plus the enum name
			/// plus "]". A failure adds " TimError=" and the exception text before the closing
			/// bracket.
			/// </summary>
			public override string ToString() {
				string str = "RequestCompleted [";
				str += " RequestType=" + RequestType.ToString();
				if (TimError != null) {
					str += " TimError=" + TimError.ToString();
				}
				str += "]";
				return str;
			}
		}

		#region Activate Event
		/// <summary>
		/// Each payload-carrying subclass copies error and type from a generic
		/// RequestCompletedEventArgs and keeps its payload only when there was no error.
		/// </summary>
		public class ActivateCompletedEventArgs : RequestCompletedEventArgs {
			protected ActivateResponse m_ActivateResponse;
			public ActivateResponse ActivateResponse {
				get {
					// AsyncCompletedEventArgs.RaiseExceptionIfNecessary throws a
					// TargetInvocationException wrapping Error when the request failed. Reading
					// the payload of a failed request therefore throws instead of returning null.
					RaiseExceptionIfNecessary();
					return m_ActivateResponse;
				}
			}

			public ActivateCompletedEventArgs(RequestCompletedEventArgs args, ActivateResponse activateResponse)
				: base(args.TimError, args.RequestType) {
				// On failure the field stays null, though the getter throws before it could be
				// returned anyway.
				if (args.TimError == null) {
					m_ActivateResponse = activateResponse;
				}
			}
		}
		#endregion

		#region Application Information Event
		public class ApplicationInformationCompletedEventArgs : RequestCompletedEventArgs {
			/// <summary>
			/// Result-free request: only the error, if any, and the request type are carried.
			/// </summary>
			public ApplicationInformationCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region Balance Event
		/// <summary>
		/// Same success-only payload pattern, holding the balance response.
		/// </summary>
		public class BalanceCompletedEventArgs : RequestCompletedEventArgs {
			protected BalanceResponse m_BalanceResponse;
			public BalanceResponse BalanceResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_BalanceResponse;
				}
			}

			public BalanceCompletedEventArgs(RequestCompletedEventArgs args, BalanceResponse balanceResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_BalanceResponse = balanceResponse;
				}
			}
		}
		#endregion

		#region ChangeSettings Event
		/// <summary>
		/// No payload: a settings change reports only success or its TimException.
		/// </summary>
		public class ChangeSettingsCompletedEventArgs : RequestCompletedEventArgs {
			public ChangeSettingsCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region Login Event
		public class LoginCompletedEventArgs : RequestCompletedEventArgs {

			public LoginCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region Logout Event
		public class LogoutCompletedEventArgs : RequestCompletedEventArgs {

			public LogoutCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region Commit Event
		public class CommitCompletedEventArgs : RequestCompletedEventArgs {
			public CommitCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region CounterRequest Event
		/// <summary>
		/// Holds the counter list; like the others, it is readable only when the request succeeded.
		/// </summary>
		public class CounterRequestCompletedEventArgs : RequestCompletedEventArgs {
			protected CounterList m_CounterList;
			public CounterList CounterList {
				get {
					RaiseExceptionIfNecessary();
					return m_CounterList;
				}
			}


			public CounterRequestCompletedEventArgs(RequestCompletedEventArgs args,
				CounterList counterList)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_CounterList = counterList;
				}
			}
		}
		#endregion

		#region Deactivate Event
		public class DeactivateCompletedEventArgs : RequestCompletedEventArgs {
			protected DeactivateResponse m_DeactivateResponse;
			public DeactivateResponse DeactivateResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_DeactivateResponse;
				}
			}

			public DeactivateCompletedEventArgs(RequestCompletedEventArgs args, DeactivateResponse deactivateResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_DeactivateResponse = deactivateResponse;
				}
			}
		}
		#endregion

		#region DccRates Event
		/// <summary>
		/// DCC rates, reconfiguration and rollback all deliver their outcome as PrintData.
		/// </summary>
		public class DccRatesCompletedEventArgs : RequestCompletedEventArgs {
			protected PrintData m_printData;
			public PrintData PrintData {
				get {
					RaiseExceptionIfNecessary();
					return m_printData;
				}
			}

			public DccRatesCompletedEventArgs(RequestCompletedEventArgs args,
				PrintData printData)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_printData = printData;
				}
			}
		}
		#endregion

		#region HardwareInformation Event
		/// <summary>
		/// Hardware information follows the same pattern: payload on success, exception on access
		/// after a failure.
		/// </summary>
		public class HardwareInformationCompletedEventArgs : RequestCompletedEventArgs {
			protected HardwareInformationResponse m_HardwareInformationResponse;
			public HardwareInformationResponse HardwareInformationResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_HardwareInformationResponse;
				}
			}

			public HardwareInformationCompletedEventArgs(RequestCompletedEventArgs args, HardwareInformationResponse hardwareInformationResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_HardwareInformationResponse = hardwareInformationResponse;
				}
			}
		}
		#endregion

		#region InitTransaction Event
		/// <summary>
		/// Card data returned by transaction initialisation, readable only on success.
		/// </summary>
		public class InitTransactionCompletedEventArgs : RequestCompletedEventArgs {
			protected CardData m_CardData;
			public CardData CardData {
				get {
					RaiseExceptionIfNecessary();
					return m_CardData;
				}
			}

			public InitTransactionCompletedEventArgs(RequestCompletedEventArgs args, CardData data)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_CardData = data;
				}
			}
		}
		#endregion

		#region Reboot Event
		public class RebootCompletedEventArgs : RequestCompletedEventArgs {

			public RebootCompletedEventArgs(RequestCompletedEventArgs args)
				: base(args.TimError, args.RequestType) {
			}
		}
		#endregion

		#region Reconciliation Event
		public class ReconciliationCompletedEventArgs : RequestCompletedEventArgs {
			/// <summary>
			/// The reconciliation response is kept only when args.TimError is null.
			/// </summary>
			protected ReconciliationResponse m_ReconciliationResponse;
			public ReconciliationResponse ReconciliationResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_ReconciliationResponse;
				}
			}

			public ReconciliationCompletedEventArgs(RequestCompletedEventArgs args, ReconciliationResponse reconciliationResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_ReconciliationResponse = reconciliationResponse;
				}
			}
		}
		#endregion

		#region ReceiptRequest Event
		public class ReceiptRequestCompletedEventArgs : RequestCompletedEventArgs {
			/// <summary>
			/// Receipt request response, guarded by RaiseExceptionIfNecessary like the other
			/// payloads.
			/// </summary>
			protected ReceiptRequestResponse m_ReceiptRequestResponse;
			public ReceiptRequestResponse ReceiptRequestResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_ReceiptRequestResponse;
				}
			}

			public ReceiptRequestCompletedEventArgs(RequestCompletedEventArgs args, ReceiptRequestResponse receiptRequestResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_ReceiptRequestResponse = receiptRequestResponse;
				}
			}
		}
		#endregion

		#region Reconfig Event
		public class ReconfigCompletedEventArgs : RequestCompletedEventArgs {
			protected PrintData m_printData;
			public PrintData PrintData {
				get {
					RaiseExceptionIfNecessary();
					return m_printData;
				}
			}

			public ReconfigCompletedEventArgs(RequestCompletedEventArgs args,
				PrintData printData)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_printData = printData;

				}
			}
		}
		#endregion

		#region Rollback Event
		public class RollbackCompletedEventArgs : RequestCompletedEventArgs {
			protected PrintData m_printData;
			public PrintData PrintData {
				get {
					RaiseExceptionIfNecessary();
					return m_printData;
				}
			}

			public RollbackCompletedEventArgs(RequestCompletedEventArgs args,
				PrintData printData)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_printData = printData;

				}
			}
		}
		#endregion

		#region SoftwareUpdate Event
		/// <summary>
		/// The software update status is available only for a successful request.
		/// </summary>
		public class SoftwareUpdateCompletedEventArgs : RequestCompletedEventArgs {
			protected UpdateStatus m_updateStatus;
			public UpdateStatus UpdateStatus {
				get {
					RaiseExceptionIfNecessary();
					return m_updateStatus;
				}
			}

			public SoftwareUpdateCompletedEventArgs(RequestCompletedEventArgs args,
				UpdateStatus updateStatus)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_updateStatus = updateStatus;

				}
			}
		}
		#endregion

		#region SystemInformation Event
		public class SystemInformationCompletedEventArgs : RequestCompletedEventArgs {
			/// <summary>
			/// System information response, stored only on success.
			/// </summary>
			protected SystemInformationResponse m_SystemInformationResponse;
			public SystemInformationResponse SystemInformationResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_SystemInformationResponse;
				}
			}

			public SystemInformationCompletedEventArgs(RequestCompletedEventArgs args, SystemInformationResponse systemInformationResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_SystemInformationResponse = systemInformationResponse;
				}
			}
		}
		#endregion

		#region Transaction Event
		public class TransactionCompletedEventArgs : RequestCompletedEventArgs {
			/// <summary>
			/// Transaction response, stored only on success and guarded on read.
			/// </summary>
			protected TransactionResponse m_TransactionResponse;
			public TransactionResponse TransactionResponse {
				get {
					RaiseExceptionIfNecessary();
					return m_TransactionResponse;
				}
			}

			public TransactionCompletedEventArgs(RequestCompletedEventArgs args, TransactionResponse transactionResponse)
				: base(args.TimError, args.RequestType) {
				if (args.TimError == null) {
					m_TransactionResponse = transactionResponse;
				}
			}
		}
		#endregion
		#endregion

		public static string LOGGER_NAME = "TimApi.Terminal";
		public static string CLASS_NAME = "SOLVEFEN.TimApi.Terminal";
		/// <summary>
		/// The static initializer runs once, so the logger is bound to the initial LOGGER_NAME.
		/// Reassigning the public field later does not change which logger this class uses.
		/// </summary>
		private static Logger logger = Logger.getLogger(LOGGER_NAME);

		#region ShowSignatureCapture Method

		/// <summary>
		/// Entry point for the backend to report the end of a signature capture, with either an
		/// exception or a result. It routes the outcome to a waiting blocking call or to the
		/// subscribed event handler.
		/// </summary>
		internal void notifyShowSignatureCaptureCompleted(TimException exception, ShowSignatureCaptureResponse result) {
			// At FINEST the arguments are logged on entry. Otherwise entry is logged without them,
			// and a failure is also logged at SEVERE.
			if (logger.isLoggable(Level.FINEST)) {
				logger.entering(CLASS_NAME, "notifyShowSignatureCaptureCompleted", new object[] { exception, result });
			}
			else if (exception == null) {
				logger.entering(CLASS_NAME, "notifyShowSignatureCaptureCompleted");
			}
			else {
				logger.entering(CLASS_NAME, "notifyShowSignatureCaptureCompleted");
				logger.log(Level.SEVERE, "notifyShowSignatureCaptureCompleted with exception", exception);
			}
			// The blocking-call check comes first. If a blocking call of this type is waiting, the
			// outcome goes into the shared fields and no event is raised.
			if (RunningSyncRequest == RequestTypes.ShowSignatureCapture) {
				if (exception == null) {
					lastShowSignatureCaptureResponse = result;
					// Clearing the error on success keeps a leftover exception from an earlier
					// request from being thrown by the waiting call.
					lastTimException = null;
				}
				else {
					lastTimException = exception;
				}
				// Signalling must come after the fields are written, because the waiting thread
				// reads them as soon as it wakes.
				CommandCompleted();
			}
			else if (RunningRequest == RequestTypes.ShowSignatureCapture && showSignatureCaptureCompleted != null) {
				// PostOperationCompleted runs the callback on the SynchronizationContext captured
				// when the request started, for example a UI thread. It also ends that operation,
				// so the same m_AsyncOp cannot be posted to again.
				if (UseAsyncOperationInSyncContext && m_AsyncOp != null) {
					m_AsyncOp.PostOperationCompleted(ShowSignatureCaptureCompletedThread, new Terminal.ShowSignatureCaptureCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.ShowSignatureCapture), result));
				} else {
					// Without a captured operation, the handler runs synchronously on the thread
					// that called the notify method.
					ShowSignatureCaptureCompletedThread(new Terminal.ShowSignatureCaptureCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.ShowSignatureCapture), result));
				}
			}

			logger.exiting(CLASS_NAME, "notifyShowSignatureCaptureCompleted");
		}

		/// <summary>
		/// Callback body shared by both delivery paths. The object parameter matches
		/// SendOrPostCallback, so it is cast back to the concrete argument type.
		/// </summary>
		private void ShowSignatureCaptureCompletedThread(object eventArgs) {
			ShowSignatureCaptureCompletedEventArgs args = eventArgs as ShowSignatureCaptureCompletedEventArgs;

			logger.entering(CLASS_NAME, "ShowSignatureCaptureCompleted");
			// Exceptions from the application's handler are caught and logged, so they do not
			// propagate into the backend's notifying thread or the posting context.
			try {
				showSignatureCaptureCompleted(this, args);
			} catch (System.Exception ex) {
				logger.log(Level.SEVERE, "ShowSignatureCaptureCompleted Failed in UserApplication", ex);
			}
			// Marks the event-based request as finished after the handler has run, whether or not
			// it threw.
			m_RunningRequest = RequestTypes.NoRequest;
			logger.exiting(CLASS_NAME, "ShowSignatureCaptureCompleted");
		}

		#endregion ShowSignatureCapture Method

		#region ShowDialog Method

		/// <summary>
		/// Blocking form of ShowDialog. It starts the backend request, waits up to 720000 ms for
		/// the notify method, then returns the response or throws the reported TimException.
		/// </summary>
		public ShowDialogResponse ShowDialog(ShowDialogRequest request) {
			// Set before the backend call, so an answer arriving quickly on another thread already
			// sees that a blocking ShowDialog is waiting.
			RunningSyncRequest = RequestTypes.ShowDialog;
			logger.entering(CLASS_NAME, "ShowDialog", request);
			try {
				backend.ShowDialogAsync(request);
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "ShowDialog Failed", nException);
				// A request that fails to start clears the flag, so a later notification is not
				// taken as this call's answer.
				RunningSyncRequest = RequestTypes.NoRequest;
				logger.exiting(CLASS_NAME, "ShowDialog");
				throw nException;
			}

			// 720000 ms is 720 seconds, or 12 minutes. On timeout a TimException with
			// ApiTimeoutServer is thrown. WaitCommandComplete has already cleared
			// RunningSyncRequest by then.
			if (!WaitCommandComplete(720000)) {
				logger.log(Level.SEVERE, "ShowDialog Timeout", "WaitCommandComplete");
				logger.exiting(CLASS_NAME, "ShowDialog");
				throw new TimException(ResultCode.ApiTimeoutServer);
			}

			if (lastTimException != null) {
				// The shared error is taken and cleared, so it is thrown exactly once and not by
				// the next blocking call.
				TimException exc = lastTimException;
				lastTimException = null;
				logger.log(Level.SEVERE, "ShowDialog Failed", exc);
				logger.exiting(CLASS_NAME, "ShowDialog");
				throw exc;
			}

			// The response is taken and cleared, so a later call cannot return this stale value.
			ShowDialogResponse ret = lastShowDialogResponse;
			lastShowDialogResponse = null;
			if (logger.isLoggable(Level.FINEST)) {
				logger.exiting(CLASS_NAME, "ShowDialog", ret);
			}
			else {
				logger.exiting(CLASS_NAME, "ShowDialog");
			}
			RunningSyncRequest = RequestTypes.NoRequest;
			return ret;
		}

		/// <summary>Shows a dialog on the attached terminal. This request can be used to enter data on the terminal. For example: debit/credit cards or customer cards.</summary>
		/// <param name="request">Request containing the required and optional fields.</param>
		/// <exception> May throw a subclass of TimException</exception>
		public void ShowDialogAsync(ShowDialogRequest request) {
			// Set before the backend call so notifyShowDialogCompleted routes the answer to the
			// ShowDialogCompleted event.
			RunningRequest = RequestTypes.ShowDialog;
			logger.entering(CLASS_NAME, "ShowDialogAsync", request);
			if (UseAsyncOperationInSyncContext) {
				// CreateOperation captures the current SynchronizationContext, so this call must
				// be made on the thread that should receive the event.
				m_AsyncOp = AsyncOperationManager.CreateOperation(null);
			}
			try {
				backend.ShowDialogAsync(request);
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "ShowDialogAsync Failed", nException);
				logger.exiting(CLASS_NAME, "ShowDialogAsync");
				throw nException;
			}
			logger.exiting(CLASS_NAME, "ShowDialogAsync");
		}

		/// <summary>
		/// Raised only for requests started with ShowDialogAsync. Blocking ShowDialog calls receive
		/// their result through the return value instead.
		/// </summary>
		public event ShowDialogCompletedEventHandler ShowDialogCompleted;

		/// <summary>
		/// Same routing as notifyShowSignatureCaptureCompleted, keyed on ShowDialog, with the
		/// response kept in lastShowDialogResponse for a blocking caller.
		/// </summary>
		internal void notifyShowDialogCompleted(TimException exception, ShowDialogResponse result) {
			if (logger.isLoggable(Level.FINEST)) {
				logger.entering(CLASS_NAME, "notifyShowDialogCompleted", exception, result);
			}
			else if (exception == null) {
				logger.entering(CLASS_NAME, "notifyShowDialogCompleted");
			}
			else {
				logger.entering(CLASS_NAME, "notifyShowDialogCompleted");
				logger.log(Level.SEVERE, "notifyShowDialogCompleted with exception", exception);
			}
			if (RunningSyncRequest == RequestTypes.ShowDialog) {
				if (exception == null) {
					lastShowDialogResponse = result;
					lastTimException = null;
				}
				else {
					lastTimException = exception;
				}
				CommandCompleted();
			}
			else if (RunningRequest == RequestTypes.ShowDialog && ShowDialogCompleted != null) {
				if (UseAsyncOperationInSyncContext && m_AsyncOp != null) {
					m_AsyncOp.PostOperationCompleted(ShowDialogCompletedThread, new Terminal.ShowDialogCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.ShowDialog), result));
				} else {
					ShowDialogCompletedThread(new Terminal.ShowDialogCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.ShowDialog), result));
				}
			}

			logger.exiting(CLASS_NAME, "notifyShowDialogCompleted");
		}

		/// <summary>
		/// Invokes ShowDialogCompleted with the prepared arguments, logs any handler exception,
		/// then frees the event-based request slot.
		/// </summary>
		private void ShowDialogCompletedThread(object eventArgs) {
			ShowDialogCompletedEventArgs args = eventArgs as ShowDialogCompletedEventArgs;

			logger.entering(CLASS_NAME, "ShowDialogCompleted");
			try {
				ShowDialogCompleted(this, args);
			} catch (System.Exception ex) {
				logger.log(Level.SEVERE, "ShowDialogCompleted Failed in UserApplication", ex);
			}
			m_RunningRequest = RequestTypes.NoRequest;
			logger.exiting(CLASS_NAME, "ShowDialogCompleted");
		}

		#endregion ShowDialog Method

		#region BalanceInquiry Method

		/// <summary>
		/// Blocking balance inquiry. It follows ShowDialog's sequence: start the backend call, wait
		/// up to 12 minutes, throw a stored error or return and clear lastBalanceInquiryResponse.
		/// </summary>
		public BalanceInquiryResponse BalanceInquiry() {
			RunningSyncRequest = RequestTypes.BalanceInquiry;
			logger.entering(CLASS_NAME, "BalanceInquiry");
			try {
				backend.BalanceInquiryAsync();
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "BalanceInquiry Failed", nException);
				logger.exiting(CLASS_NAME, "BalanceInquiry");
				throw nException;
			}

			if (!WaitCommandComplete(720000)) {
				logger.log(Level.SEVERE, "BalanceInquiry Timeout", "WaitCommandComplete");
				logger.exiting(CLASS_NAME, "BalanceInquiry");
				throw new TimException(ResultCode.ApiTimeoutServer);
			}

			if (lastTimException != null) {
				TimException exc = lastTimException;
				lastTimException = null;
				logger.log(Level.SEVERE, "BalanceInquiry Failed", exc);
				logger.exiting(CLASS_NAME, "BalanceInquiry");
				throw exc;
			}

			// Reached only when no error was recorded. The response read here was written by
			// notifyBalanceInquiryCompleted before it signalled.
			BalanceInquiryResponse ret = lastBalanceInquiryResponse;
			lastBalanceInquiryResponse = null;
			if (logger.isLoggable(Level.FINEST)) {
				logger.exiting(CLASS_NAME, "BalanceInquiry", ret);
			}
			else {
				logger.exiting(CLASS_NAME, "BalanceInquiry");
			}
			RunningSyncRequest = RequestTypes.NoRequest;
			return ret;
		}

		/// <summary>Queries the balance-information from a debit-card</summary>
		/// <exception> May throw a subclass of TimException</exception>				
		public void BalanceInquiryAsync() {
			// Marks an event-based balance inquiry so the notify method raises
			// BalanceInquiryCompleted instead of signalling a waiter.
			RunningRequest = RequestTypes.BalanceInquiry;
			logger.entering(CLASS_NAME, "BalanceInquiryAsync");
			if (UseAsyncOperationInSyncContext) {
				m_AsyncOp = AsyncOperationManager.CreateOperation(null);
			}
			try {
				backend.BalanceInquiryAsync();
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "BalanceInquiryAsync Failed", nException);
				logger.exiting(CLASS_NAME, "BalanceInquiryAsync");
				throw nException;
			}
			logger.exiting(CLASS_NAME, "BalanceInquiryAsync");
		}

		public event BalanceInquiryCompletedEventHandler BalanceInquiryCompleted;

		/// <summary>
		/// Routes the balance outcome either into lastBalanceInquiryResponse and lastTimException
		/// for a blocking caller, or into BalanceInquiryCompletedEventArgs for the event.
		/// </summary>
		internal void notifyBalanceInquiryCompleted(TimException exception, BalanceInquiryResponse result) {
			if (logger.isLoggable(Level.FINEST)) {
				logger.entering(CLASS_NAME, "notifyBalanceInquiryCompleted", exception, result);
			}
			else if (exception == null) {
				logger.entering(CLASS_NAME, "notifyBalanceInquiryCompleted");
			}
			else {
				logger.entering(CLASS_NAME, "notifyBalanceInquiryCompleted");
				logger.log(Level.SEVERE, "notifyBalanceInquiryCompleted with exception", exception);
			}
			if (RunningSyncRequest == RequestTypes.BalanceInquiry) {
				if (exception == null) {
					lastBalanceInquiryResponse = result;
					lastTimException = null;
				}
				else {
					lastTimException = exception;
				}
				CommandCompleted();
			}
			else if (RunningRequest == RequestTypes.BalanceInquiry && BalanceInquiryCompleted != null) {
				if (UseAsyncOperationInSyncContext && m_AsyncOp != null) {
					m_AsyncOp.PostOperationCompleted(BalanceInquiryCompletedThread, new Terminal.BalanceInquiryCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.BalanceInquiry), result));
				} else {
					BalanceInquiryCompletedThread(new Terminal.BalanceInquiryCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.BalanceInquiry), result));
				}
			}

			logger.exiting(CLASS_NAME, "notifyBalanceInquiryCompleted");
		}

		/// <summary>
		/// Runs the subscribed handler, posted or direct, and resets m_RunningRequest afterwards,
		/// even if the handler threw.
		/// </summary>
		private void BalanceInquiryCompletedThread(object eventArgs) {
			BalanceInquiryCompletedEventArgs args = eventArgs as BalanceInquiryCompletedEventArgs;

			logger.entering(CLASS_NAME, "BalanceInquiryCompleted");
			try {
				BalanceInquiryCompleted(this, args);
			} catch (System.Exception ex) {
				logger.log(Level.SEVERE, "BalanceInquiryCompleted Failed in UserApplication", ex);
			}
			m_RunningRequest = RequestTypes.NoRequest;
			logger.exiting(CLASS_NAME, "BalanceInquiryCompleted");
		}

		#endregion BalanceInquiry Method

		#region QueryLoyalty Method

		/// <summary>
		/// Blocking loyalty query. retainCard and loyaltyInfoType are passed unchanged to the
		/// backend, and the card data reported by notifyQueryLoyaltyCompleted is returned.
		/// </summary>
		public CardData QueryLoyalty(bool retainCard, String loyaltyInfoType) {
			RunningSyncRequest = RequestTypes.QueryLoyalty;
			logger.entering(CLASS_NAME, "QueryLoyalty");
			try {
				backend.QueryLoyaltyAsync(retainCard, loyaltyInfoType);
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "QueryLoyalty Failed", nException);
				logger.exiting(CLASS_NAME, "QueryLoyalty");
				throw nException;
			}

			if (!WaitCommandComplete(720000)) {
				logger.log(Level.SEVERE, "QueryLoyalty Timeout", "WaitCommandComplete");
				logger.exiting(CLASS_NAME, "QueryLoyalty");
				throw new TimException(ResultCode.ApiTimeoutServer);
			}

			if (lastTimException != null) {
				TimException exc = lastTimException;
				lastTimException = null;
				logger.log(Level.SEVERE, "QueryLoyalty Failed", exc);
				logger.exiting(CLASS_NAME, "QueryLoyalty");
				throw exc;
			}

			// Card data is taken from the shared field and cleared, so each blocking query returns
			// only its own answer.
			CardData ret = lastQueryLoyaltyResponse;
			lastQueryLoyaltyResponse = null;
			if (logger.isLoggable(Level.FINEST)) {
				logger.exiting(CLASS_NAME, "QueryLoyalty", ret);
			}
			else {
				logger.exiting(CLASS_NAME, "QueryLoyalty");
			}
			RunningSyncRequest = RequestTypes.NoRequest;
			return ret;
		}

		/// <summary>Queries the loyalty-data from a loyalty-card. The request should in general be conducted immediately
		/// after the card-holder places the loyalty-card on the terminal's basis. The request is typically used at the
		/// start of a transaction-processing procedure.</summary>
		/// <param name="retainCard">Flag, if true the loyalty-card is retained on the terminal's basis.</param>
		/// <param name="loyaltyInfoType">What authentication-data is expected in the command-response.</param>
		/// <exception cref="TimException">May throw a subclass of TimException</exception>
		public void QueryLoyaltyAsync(bool retainCard, string loyaltyInfoType) {
			// Event-based loyalty query. The result arrives later through QueryLoyaltyCompleted,
			// not as a return value.
			RunningRequest = RequestTypes.QueryLoyalty;
			logger.entering(CLASS_NAME, "QueryLoyaltyAsync");
			if (UseAsyncOperationInSyncContext) {
				m_AsyncOp = AsyncOperationManager.CreateOperation(null);
			}
			try {
				backend.QueryLoyaltyAsync(retainCard, loyaltyInfoType);
			} catch (System.Exception nException) {
				logger.log(Level.SEVERE, "QueryLoyaltyAsync Failed", nException);
				logger.exiting(CLASS_NAME, "QueryLoyaltyAsync");
				throw nException;
			}
			logger.exiting(CLASS_NAME, "QueryLoyaltyAsync");
		}

		public event QueryLoyaltyCompletedEventHandler QueryLoyaltyCompleted;

		/// <summary>
		/// Loyalty completion routing: a waiting QueryLoyalty gets lastQueryLoyaltyResponse and a
		/// signal, otherwise a subscribed QueryLoyaltyCompleted handler is invoked.
		/// </summary>
		internal void notifyQueryLoyaltyCompleted(TimException exception, CardData result) {
			if (logger.isLoggable(Level.FINEST)) {
				logger.entering(CLASS_NAME, "notifyQueryLoyaltyCompleted", exception, result);
			}
			else if (exception == null) {
				logger.entering(CLASS_NAME, "notifyQueryLoyaltyCompleted");
			}
			else {
				logger.entering(CLASS_NAME, "notifyQueryLoyaltyCompleted");
				logger.log(Level.SEVERE, "notifyQueryLoyaltyCompleted with exception", exception);
			}
			if (RunningSyncRequest == RequestTypes.QueryLoyalty) {
				if (exception == null) {
					lastQueryLoyaltyResponse = result;
					lastTimException = null;
				}
				else {
					lastTimException = exception;
				}
				CommandCompleted();
			}
			else if (RunningRequest == RequestTypes.QueryLoyalty && QueryLoyaltyCompleted != null) {
				if (UseAsyncOperationInSyncContext && m_AsyncOp != null) {
					m_AsyncOp.PostOperationCompleted(QueryLoyaltyCompletedThread, new Terminal.QueryLoyaltyCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.QueryLoyalty), result));
				} else {
					QueryLoyaltyCompletedThread(new Terminal.QueryLoyaltyCompletedEventArgs(new Terminal.RequestCompletedEventArgs(exception, RequestTypes.QueryLoyalty), result));
				}
			}

			logger.exiting(CLASS_NAME, "notifyQueryLoyaltyCompleted");
		}

		/// <summary>
		/// Delivers QueryLoyaltyCompletedEventArgs to the application and then releases the
		/// event-based request slot.
		/// </summary>
		private void QueryLoyaltyCompletedThread(object eventArgs) {
			QueryLoyaltyCompletedEventArgs args = eventArgs as QueryLoyaltyCompletedEventArgs;

			logger.entering(CLASS_NAME, "QueryLoyaltyCompleted");
			try {
				QueryLoyaltyCompleted(this, args);
			} catch (System.Exception ex) {
				logger.log(Level.SEVERE, "QueryLoyaltyCompleted Failed in UserApplication", ex);
			}
			m_RunningRequest = RequestTypes.NoRequest;
			logger.exiting(CLASS_NAME, "QueryLoyaltyCompleted");
		}

		#endregion QueryLoyalty Method

		#region Async-Helper-Functions

		/// <summary>
		/// Blocks the calling thread until a notify method calls CommandCompleted or timeout
		/// milliseconds pass. Returns true only when the signal arrived in time, and false on
		/// timeout or when the wait itself throws.
		/// </summary>
		protected bool WaitCommandComplete(int timeout) {
			try {
				// The second argument, false, means the wait does not exit a synchronization
				// context first.
				if (m_signal.WaitOne(timeout, false)) {
					return true;
				}

				return false;
			} catch (System.Exception) {
				// An exception during the wait is reported as a failed wait. The caller then
				// treats it as a timeout.
				return false;
			} finally {
				// the sync request ends here, answered or not: a late answer must not release the next one
				RunningSyncRequest = RequestTypes.NoRequest;
			}
		}

		/// <summary>
		/// Called from the notify methods, usually on a backend thread, after the result fields are
		/// written. It wakes the thread blocked in WaitCommandComplete.
		/// </summary>
		protected void CommandCompleted() {
			m_signal.Set();
		}
		#endregion Async-Helper-Functions

		#region Print-Screen-Receipts

		/// <summary>
		/// Returns null for null input. When raw receipt items are present, each is formatted
		/// through the ReceiptFormatter and all resulting receipts are collected in order. For
		/// example, two items yielding one and two receipts give a PrintData with three receipts.
		/// </summary>
		protected PrintData processPrintReceipts(PrintData printData) {
			if (printData == null) {
				return null;
			} else if (printData.ReceiptItems.Count > 0) {
				// The formatter is read once, so every item in this call uses the same instance.
				ReceiptFormatter rf = ReceiptFormatter;
				List<Receipt> newReceiptList = new List<Receipt>();

				foreach (ReceiptItems ri in printData.ReceiptItems) {
					// format current receiptItem
					List<Receipt> newRList = rf.formatReceipt(this, ri);
					
					// process the list
					foreach (Receipt r in newRList) {
						newReceiptList.Add(r);
					}
				}

				// The result has no receipt items left. Passing it through again takes the
				// unchanged branch, so formatting happens only once.
				return new PrintData(newReceiptList, new List<ReceiptItems>());

			} else {
				// With zero receipt items the input is returned as is, including any receipts it
				// already holds.
				return printData;
			}
		}
		#endregion Print-Screen-Receipts

		#region receiptFormatter
		/// <summary>
		/// Private accessor over the receiptFormatter field, which processPrintReceipts uses to
		/// format receipt items.
		/// </summary>
		private ReceiptFormatter ReceiptFormatter {
			get {
				return this.receiptFormatter;
			}

			set {
				this.receiptFormatter = value;
			}
		}
		#endregion receiptFormatter
	}
}
