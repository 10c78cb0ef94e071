using System;
using System.ComponentModel;
using System.Collections.Generic;
using SOLVEFEN.TimApi.Utility.Logger;
using SOLVEFEN.TimApi.Constants;

namespace SOLVEFEN.TimApi {
    public partial class Terminal {
        #region Transaction
        #region Transaction(tType, Amount)
        /// <summary>
        /// Starts a transaction for a plain amount and returns without waiting. It marks
        /// RunningRequest so that notifyTransactionCompleted raises TransactionCompleted for the
        /// result, then passes the type and amount to the backend.
        /// </summary>
        public void TransactionAsync(TransactionType type, Amount amount) {
            // Set before the backend call so that a completion arriving quickly already finds
            // RunningRequest equal to Transaction; the notify method skips the event when the
            // types differ.
            RunningRequest = RequestTypes.Transaction;
            // At FINEST the arguments go into the entry log; at every other level only the
            // signature is logged.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionAsync(TransactionType,Amount)", type, amount);
            else
                logger.entering(CLASS_NAME, "TransactionAsync(TransactionType,Amount)");

            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // CreateOperation captures the caller's current SynchronizationContext, so
                // notifyTransactionCompleted can post the event back to that context (for example
                // a UI thread) instead of running it on the thread that calls notify. When the
                // flag is off, notify does not use m_AsyncOp.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // The backend only starts the request here; the result reaches this class through
                // notifyTransactionCompleted, not through this call's return.
                backend.TransactionAsync(type, amount);
            } catch (Exception ex) {
                // A failure to start is logged at SEVERE and the exit is logged before rethrowing,
                // so entry and exit records stay paired in the trace.
                logger.log(Level.SEVERE, "TransactionAsync Failed", ex);
                logger.exiting(CLASS_NAME, "TransactionAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "TransactionAsync");
        } //end TransactionAsync

        /// <summary>
        /// Blocking transaction. It marks RunningSyncRequest, starts the backend request, and waits
        /// in WaitCommandComplete until notifyTransactionCompleted has stored the outcome and
        /// called CommandCompleted. It then returns the stored response or throws the stored
        /// TimException.
        /// </summary>
        public TransactionResponse Transaction(TransactionType type, TransactionRequest request) {
			// RunningSyncRequest is checked first in notifyTransactionCompleted. While it equals
			// Transaction, the outcome is stored in lastTransactionResponse or lastTimException
			// and no event is raised, even if RunningRequest is also Transaction.
			RunningSyncRequest = RequestTypes.Transaction;
            // The request object is logged only at FINEST, which keeps its contents out of
            // ordinary logs.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "Transaction(TransactionType,TransactionRequest)", type, request);
            else
                logger.entering(CLASS_NAME, "Transaction(TransactionType,TransactionRequest)");

            try {
				// The same backend call as the async overload. This method blocks only because of
				// the WaitCommandComplete below, not because of the backend.
				backend.TransactionAsync(type, request);
            } catch (Exception e) {
				logger.log(Level.SEVERE, "Transaction Failed", e);
                logger.exiting(CLASS_NAME, "Transaction");
				throw e;
            }
			//wait for entire completion (Notify-Done)
			if (!WaitCommandComplete(720000)) {
				// A false return means no completion arrived within the fixed limit. The caller
				// then gets a TimException with ApiTimeoutServer instead of a response.
				logger.log(Level.SEVERE, "Transaction Timeout", "WaitCommandComplete");
				logger.exiting(CLASS_NAME, "Transaction");
				throw new TimException(ResultCode.ApiTimeoutServer);
			}
            // no wait because event was processes at the end of the WaitCommandComplete
            if(lastTimException != null) {
                var tempException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                       //these private members in order to avoid
                // This is the same TimException instance that notifyTransactionCompleted stored,
                // including any print data it processed. It is logged at SEVERE and rethrown
                // unchanged.
                logger.log(Level.SEVERE, "Transaction Failed", tempException);
                logger.exiting(CLASS_NAME, "Transaction");
                throw tempException;                           //errors when the next request comes in
            }
			// On success, notify set lastTimException to null and put the backend data here, so
			// the response already carries the result of processPrintReceipts if it had print
			// data.
			var tmpTransactionResponse = lastTransactionResponse; //We need to keep a temp var because we reste
			lastTransactionResponse = null;                       //these private members in order to avoid
            if(logger.isLoggable(Level.FINEST))                   //errors when the next request comes in                 
                logger.exiting(CLASS_NAME, "Transaction", tmpTransactionResponse);
            else
                logger.exiting(CLASS_NAME, "Transaction");

            // Reset to NoRequest only after the response has been taken, so later completions no
            // longer match the synchronous branch of the notify methods.
            RunningSyncRequest = RequestTypes.NoRequest;
            // Can be null if notify reported success with null data.
            return tmpTransactionResponse;
        } //end Transaction

        /// <summary>
        /// Same flow as the Amount overload, but the backend receives a full TransactionRequest.
        /// The result is again delivered through TransactionCompleted.
        /// </summary>
        public void TransactionAsync(TransactionType type, TransactionRequest request) {
            // Both async overloads use the same RequestTypes.Transaction marker, so a handler
            // cannot tell from the request type which overload started the request.
            RunningRequest = RequestTypes.Transaction;
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionAsync(TransactionType,TransactionRequest)", type, request);
            else
                logger.entering(CLASS_NAME, "TransactionAsync(TransactionType,TransactionRequest)");

            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // Replaces any AsyncOperation left from an earlier async call, so the event of
                // this request is posted to the context of the current caller.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Only starts the request; completion is handled in notifyTransactionCompleted.
                backend.TransactionAsync(type, request);
            } catch (Exception ex) {
                // The exit is logged before rethrow so the trace shows where the call ended.
                logger.log(Level.SEVERE, "TransactionAsync Failed", ex);
                logger.exiting(CLASS_NAME, "TransactionAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "TransactionAsync");
        } //end TransactionAsync

        /// <summary>
        /// Blocking transaction with a separate tip amount. It uses the same mark, start, wait,
        /// read-and-clear sequence as Transaction but calls the backend tip variant. The result is
        /// also reported through notifyTransactionCompleted.
        /// </summary>
        public TransactionResponse TransactionTip(TransactionType type, Amount amount, Amount tipAmount) {
			// Tip transactions share the Transaction marker, so notifyTransactionCompleted routes
			// their result exactly like a plain transaction.
			RunningSyncRequest = RequestTypes.Transaction;
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionTip(TransactionType,Amount,Amount)", type, amount, tipAmount);
            else
                logger.entering(CLASS_NAME, "TransactionTip(TransactionType,Amount,Amount)");

            try {
                // The backend receives both amounts unchanged; this method does not combine or
                // check them.
                backend.TransactionTipAsync(type, amount, tipAmount);
            } catch (Exception e) {
				logger.log(Level.SEVERE, "TransactionTip", e);
                logger.exiting(CLASS_NAME, "TransactionTip");
				throw e;
            }
			//wait for entire completion (Notify-Done)
			if (!WaitCommandComplete(720000)) {
				// Timing out throws ApiTimeoutServer; no response is read in that case.
				logger.log(Level.SEVERE, "TransactionTip Timeout", "WaitCommandComplete");
				logger.exiting(CLASS_NAME, "TransactionTip");
				throw new TimException(ResultCode.ApiTimeoutServer);
			}
			// no wait because event was processes at the end of the WaitCommandComplete
			if (lastTimException != null) {
				// A stored failure takes precedence over any response, so a failed tip transaction
				// never returns a value.
				var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
				logger.log(Level.SEVERE, "TransactionTip Failed", tmpTimException);
				logger.exiting(CLASS_NAME, "TransactionTip");
				throw tmpTimException;                       //errors when the next request comes in
			}
			// Read and clear in one step, so the next synchronous request cannot return this
			// response if its own completion carries no data.
			var tmpTransactionResponse = lastTransactionResponse; //We need to keep a temp var because we reste
			lastTransactionResponse = null;                       //these private members in order to avoid 
            if(logger.isLoggable(Level.FINEST))                   //errors when the next request comes in                 
                logger.exiting(CLASS_NAME, "TransactionTip", tmpTransactionResponse);
            else
                logger.exiting(CLASS_NAME, "TransactionTip");

            // Cleared only on the success path, after the response has been taken.
            RunningSyncRequest = RequestTypes.NoRequest;
			return tmpTransactionResponse;
        } //end TransactionTip

        /// <summary>
        /// Starts a tip transaction without blocking. The result arrives through
        /// TransactionCompleted with RequestTypes.Transaction, like any other transaction.
        /// </summary>
        public void TransactionTipAsync(TransactionType type, Amount amount, Amount tipAmount) {
            RunningRequest = RequestTypes.Transaction;
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionTipAsync(TransactionType,Amount,Amount)", type, amount, tipAmount);
            else
                logger.entering(CLASS_NAME, "TransactionTipAsync(TransactionType,Amount,Amount)");

            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // Captures the current context only when UseAsyncOperationInSyncContext is set;
                // otherwise the event runs on the thread that reports the completion.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Returns as soon as the backend has accepted the request.
                backend.TransactionTipAsync(type, amount, tipAmount);
            } catch (Exception ex) {
                logger.log(Level.SEVERE, "TransactionTipAsync Failed", ex);
                logger.exiting(CLASS_NAME, "TransactionTipAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "TransactionTipAsync");
        } //end TransactionTipAsync

        /// <summary>
        /// Blocking cashback transaction. The second amount is passed to the backend as
        /// amountOther, and the outcome is collected the same way as in Transaction.
        /// </summary>
        public TransactionResponse TransactionCashback(TransactionType type, Amount amount, Amount amountOther) {
            RunningSyncRequest = RequestTypes.Transaction;
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionCashback(TransactionType,Amount,Amount)", type, amount, amountOther);
            else
                logger.entering(CLASS_NAME, "TransactionCashback(TransactionType,Amount,Amount)");

            try {
                // The backend starts the request. Any exception thrown here comes from starting
                // it, not from the terminal's answer, which is checked after the wait.
                backend.TransactionCashbackAsync(type, amount, amountOther);
            } catch (Exception e) {
                logger.log(Level.SEVERE, "TransactionCashback", e);
                logger.exiting(CLASS_NAME, "TransactionCashback");
                throw e;
            }
            //wait for entire completion (Notify-Done)
            if (!WaitCommandComplete(720000)) {
                // The wait failed, so the outcome of the request is unknown to the caller; only
                // ApiTimeoutServer is reported.
                logger.log(Level.SEVERE, "TransactionCashback Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "TransactionCashback");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // no wait because event was processes at the end of the WaitCommandComplete
            if(lastTimException != null) {
                // Reading the field into a local before clearing it keeps the exception available
                // to throw after lastTimException is already null.
                var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
                logger.log(Level.SEVERE, "TransactionCashback Failed", tmpTimException);
                logger.exiting(CLASS_NAME, "TransactionCashback");
                throw tmpTimException;                       //errors when the next request comes in
            }
            // A successful cashback returns whatever TransactionResponse notify stored.
            var tmpTransactionResponse = lastTransactionResponse; //We need to keep a temp var because we reste
            lastTransactionResponse = null;                       //these private members in order to avoid 
            if(logger.isLoggable(Level.FINEST))                   //errors when the next request comes in                 
                logger.exiting(CLASS_NAME, "TransactionCashback", tmpTransactionResponse);
            else
                logger.exiting(CLASS_NAME, "TransactionCashback");

            // From here on, completions are routed to the event branch again.
            RunningSyncRequest = RequestTypes.NoRequest;
            return tmpTransactionResponse;
        } //end TransactionCashback

        /// <summary>
        /// Non-blocking cashback. Completion goes through notifyTransactionCompleted and then
        /// TransactionCompleted.
        /// </summary>
        public void TransactionCashbackAsync(TransactionType type, Amount amount, Amount amountOther) {
            RunningRequest = RequestTypes.Transaction;
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "TransactionCashbackAsync(TransactionType,Amount,Amount)", type, amount, amountOther);
            else
                logger.entering(CLASS_NAME, "TransactionCashbackAsync(TransactionType,Amount,Amount)");

            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // One AsyncOperation per async call. PostOperationCompleted ends it, so each
                // request needs a fresh one.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Starts the request; its outcome arrives later through notify.
                backend.TransactionCashbackAsync(type, amount, amountOther);
            } catch (Exception ex) {
                logger.log(Level.SEVERE, "TransactionCashbackAsync Failed", ex);
                logger.exiting(CLASS_NAME, "TransactionCashbackAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "TransactionCashbackAsync");
        } //end TransactionCashbackAsync
        #endregion //end Transaction(tType, Amount)

        #region TransactionCompleted
        /// <summary>
        /// Backing delegate for TransactionCompleted; null means there are no subscribers. It is
        /// read directly by notifyTransactionCompleted and TransactionCompletedThread.
        /// </summary>
        private TransactionCompletedEventHandler transactionCompleted;
        /// <summary>
        /// The custom accessors update the delegate lock-free, so subscribing from one thread while
        /// another subscribes or unsubscribes loses no handler.
        /// </summary>
        public event TransactionCompletedEventHandler TransactionCompleted {
            add { TransactionCompletedEventHandler oldHandler;
                TransactionCompletedEventHandler assumedHandler = transactionCompleted;
                do {
                    oldHandler = assumedHandler;
                    // Delegate.Combine returns a new delegate and leaves oldHandler unchanged, so
                    // the swap below either publishes the whole new list or nothing.
                    TransactionCompletedEventHandler newHandler = (TransactionCompletedEventHandler)Delegate.Combine(oldHandler, value);
                    // CompareExchange writes newHandler only if the field still holds oldHandler,
                    // and returns what it found. If another thread changed the field in between,
                    // the result differs and the loop retries from that newer value.
                    assumedHandler = System.Threading.Interlocked.CompareExchange<TransactionCompletedEventHandler>(ref transactionCompleted, newHandler, oldHandler);
                } while(assumedHandler != oldHandler); }
            // Same retry loop with Delegate.Remove. Removing a handler that is not subscribed
            // leaves the list unchanged, and removing the last one sets the field to null.
            remove { TransactionCompletedEventHandler oldHandler;
                TransactionCompletedEventHandler assumedHandler = transactionCompleted;
                do {
                    oldHandler = assumedHandler;
                    TransactionCompletedEventHandler newHandler = (TransactionCompletedEventHandler)Delegate.Remove(oldHandler, value);
                    assumedHandler = System.Threading.Interlocked.CompareExchange<TransactionCompletedEventHandler>(ref transactionCompleted, newHandler, oldHandler);
                } while(assumedHandler != oldHandler); }
        }

        /// <summary>
        /// Notifies the terminal that a Transaction method was completed
        /// </summary>
        internal void notifyTransactionCompleted(TimException exception, TransactionResponse data) {
            // At FINEST the exception and data are part of the entry record. Below FINEST a
            // failure is logged separately at SEVERE, so it is still visible at normal levels.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyTransactionCompleted", exception, data);
            else if(exception == null)
                logger.entering(CLASS_NAME, "notifyTransactionCompleted");
            else {
                logger.entering(CLASS_NAME, "notifyTransactionCompleted");
                logger.log(Level.SEVERE, "notifyTransactionCompleted with exception", exception);
            }

            // we need to add the result of printing handler to the response
            if (data != null && data.PrintData != null) // Check if there are any printer request
            {
                // Process the print request and return the result  
                data.m_printData = processPrintReceipts(data.PrintData);
            }
            else if (exception != null && exception.PrintData != null)// Check if there are any printer request
            {
                // Process the print request and return the result  
                exception.printData = processPrintReceipts(exception.PrintData);
            }

            // By now any print data in the response, or in the exception when the response has
            // none, has been replaced with the result of processPrintReceipts, so both paths below
            // carry processed receipts.
            if(RunningSyncRequest == RequestTypes.Transaction) {
                // A synchronous Transaction, TransactionTip or TransactionCashback is waiting, so
                // the outcome is stored for it instead of being raised as an event.
                if(exception == null) {         //There is no exception because we dont need to wrap it
                    lastTimException = null;
                    // The previous failure is cleared on success so the waiting method does not
                    // throw an old error.
                    lastTransactionResponse = data;
                } else {
                    // On failure, lastTransactionResponse is not touched; the waiting method
                    // checks lastTimException first, so it throws.
                    lastTimException = exception;
                }
                // Called only after the fields are set, so the waiting method finds them filled
                // when its wait ends.
                CommandCompleted();         // Notify the waiting command that the request completed    
            } else {
                // Without a matching async request or without subscribers, the completion is only
                // logged and then dropped.
                if(RunningRequest == RequestTypes.Transaction && transactionCompleted != null) {
                    // Posts through the AsyncOperation only when the flag is on and one was
                    // created. Example: flag on with m_AsyncOp set, the handler runs on the
                    // captured context; flag off, it runs right here on the notifying thread.
                    if(UseAsyncOperationInSyncContext && m_AsyncOp != null) {
                        // PostOperationCompleted queues TransactionCompletedThread on the captured
                        // context and completes the AsyncOperation, so this instance cannot be
                        // posted to again.
                        m_AsyncOp.PostOperationCompleted(TransactionCompletedThread,
                            new TransactionCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Transaction), data));
                    } else {
                        // Direct call: the handlers run before notifyTransactionCompleted returns.
                        TransactionCompletedThread(new TransactionCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Transaction), data));
                    }
                }
            }
            // Logged whichever branch ran, including when the completion was dropped.
            logger.exiting(CLASS_NAME, "notifyTransactionCompleted");
        } //end notifyTransactionCompleted

        /// <summary>
        /// Takes an Object so it matches the SendOrPostCallback that PostOperationCompleted
        /// expects, and can also be called directly with the event args.
        /// </summary>
        private void TransactionCompletedThread(Object eventArgs) {
            // The as-cast yields null for any other argument type, and the handlers would then
            // receive null args.
            TransactionCompletedEventArgs args = eventArgs as TransactionCompletedEventArgs;
            logger.entering(CLASS_NAME, "TransactionCompleted");
            try {
                // Exceptions thrown by subscriber code are caught and logged, so they do not
                // propagate into notify's caller or the synchronization context.
                transactionCompleted(this, args);
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "TransactionCompleted Failed in UserApplication", ex);
            }
            // Sets the backing field directly after the handlers have run. A later transaction
            // completion raises the event only if a new async call marks RunningRequest again.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "TransactionCompleted");
        }
        #endregion //TransactionCompleted
        #endregion //Transaction

        #region OpenReader
        /// <summary>
        /// Opens the card reader and blocks until the completion arrives. It returns nothing on
        /// success and throws the terminal's TimException on failure.
        /// </summary>
        public void OpenReader() {
			// Makes notifyOpenReaderCompleted store the outcome instead of raising
			// OpenReaderCompleted.
			RunningSyncRequest = RequestTypes.OpenReader;
            logger.entering(CLASS_NAME, "OpenReader");
            try {
                // Only the start of the request is covered by this try; the outcome arrives
                // through notifyOpenReaderCompleted.
                backend.OpenReaderAsync();
            }
            catch(Exception e) {
                logger.log(Level.SEVERE, "OpenReader Failed", e);
                logger.exiting(CLASS_NAME, "OpenReader");
                throw e;
            }
            //wait for entire completion (Notify-Done)
            if(!WaitCommandComplete(720000)) {
                // After a timeout the caller gets ApiTimeoutServer, whatever the reader later
                // reports.
                logger.log(Level.SEVERE, "OpenReader Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "OpenReader");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // no wait because event was processes at the end of the WaitCommandComplete
            if(lastTimException != null) {
                var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
                // Rethrows the exact TimException that notifyOpenReaderCompleted stored.
                logger.log(Level.SEVERE, "OpenReader Failed", tmpTimException);
                logger.exiting(CLASS_NAME, "OpenReader");
                throw tmpTimException;                       //errors when the next request comes in
            }
            logger.exiting(CLASS_NAME, "OpenReader");
            // Here the exit is logged before the marker is reset; the order does not affect
            // routing.
            RunningSyncRequest = RequestTypes.NoRequest;
        } //end OpenReader

        /// <summary>
        /// Non-blocking reader open; the outcome arrives through OpenReaderCompleted.
        /// </summary>
        public void OpenReaderAsync() {
            RunningRequest = RequestTypes.OpenReader;
            logger.entering(CLASS_NAME, "OpenReaderAsync");

            // create async operation if necessary
            if (UseAsyncOperationInSyncContext) {
                // Captures the caller's context for the later post in notifyOpenReaderCompleted.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Returns once the backend has accepted the request.
                backend.OpenReaderAsync();
            } catch (Exception ex) {
                logger.log(Level.SEVERE, "OpenReaderAsync Failed", ex);
                logger.exiting(CLASS_NAME, "OpenReaderAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "OpenReaderAsync");
        } //end OpenReaderAsync
        #region OpenReaderCompleted
        /// <summary>
        /// Backing delegate for OpenReaderCompleted; null while nobody is subscribed.
        /// </summary>
        private OpenReaderCompletedEventHandler openReaderCompleted;
        public event OpenReaderCompletedEventHandler OpenReaderCompleted {
            // Same lock-free add as TransactionCompleted: build a combined delegate and publish it
            // only if the field has not changed meanwhile.
            add { OpenReaderCompletedEventHandler oldHandler;
                        OpenReaderCompletedEventHandler assumedHandler = openReaderCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    OpenReaderCompletedEventHandler newHandler = (OpenReaderCompletedEventHandler)Delegate.Combine(oldHandler, value);
                                    // A mismatch between the returned and expected delegate means
                                    // a concurrent update happened; the loop repeats with the
                                    // value just read.
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<OpenReaderCompletedEventHandler>(ref openReaderCompleted, newHandler, oldHandler);
                        } while(assumedHandler != oldHandler);
             }
            // Lock-free removal; the loop ends once the field held exactly the delegate the
            // removal was computed from.
            remove { OpenReaderCompletedEventHandler oldHandler;
                        OpenReaderCompletedEventHandler assumedHandler = openReaderCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    OpenReaderCompletedEventHandler newHandler = (OpenReaderCompletedEventHandler)Delegate.Remove(oldHandler, value);
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<OpenReaderCompletedEventHandler>(ref openReaderCompleted, newHandler, oldHandler);
                        } while (assumedHandler != oldHandler);
            }
        }

        /// <summary>
        /// Notifies the terminal that a OpenReader method was completed
        /// </summary>
        internal void notifyOpenReaderCompleted(TimException exception) {
            // Same logging rule as the transaction notify: the arguments at FINEST, otherwise a
            // separate SEVERE record on failure.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyOpenReaderCompleted", exception);
            else if(exception == null)
                logger.entering(CLASS_NAME, "notifyOpenReaderCompleted");
            else {
                logger.entering(CLASS_NAME, "notifyOpenReaderCompleted");
                logger.log(Level.SEVERE, "notifyOpenReaderCompleted with exception", exception);
            }

            // The synchronous OpenReader wins over any async registration of the same type.
            if(RunningSyncRequest == RequestTypes.OpenReader) {
                if(exception == null) {                 //There is no exception because we dont need to wrap it
                    lastTimException = null;
                } else {
                    lastTimException = exception;
                }
                // Wakes the blocked OpenReader after lastTimException has been set or cleared.
                CommandCompleted();                       // Notify the waiting command that the request completed   
            } else {
                // The event is raised only for a pending OpenReaderAsync with at least one
                // subscriber.
                if(RunningRequest == RequestTypes.OpenReader && openReaderCompleted != null) {
                    if(UseAsyncOperationInSyncContext && m_AsyncOp != null) {
                        // Posts to the context captured in OpenReaderAsync; the event args carry
                        // the exception and RequestTypes.OpenReader but no data.
                        m_AsyncOp.PostOperationCompleted(OpenReaderCompletedThread,
                            new OpenReaderCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.OpenReader)));
                    } else {
                        // No captured context, so the handlers run synchronously on the notifying
                        // thread.
                        OpenReaderCompletedThread(new OpenReaderCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.OpenReader)));
                    }
                }
            }
            logger.exiting(CLASS_NAME, "notifyOpenReaderCompleted");
        } //end notifyOpenReaderCompleted

        /// <summary>
        /// Runs the OpenReaderCompleted handlers, either posted or called directly.
        /// </summary>
        private void OpenReaderCompletedThread(Object eventArgs) {
            OpenReaderCompletedEventArgs args = eventArgs as OpenReaderCompletedEventArgs;
            logger.entering(CLASS_NAME, "OpenReaderCompleted");
            try {
                // Handler exceptions are caught and logged as application failures.
                openReaderCompleted(this, args);
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "OpenReaderCompleted Failed in UserApplication", ex);
            }
            // Clears the pending async request after the handlers have run.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "OpenReaderCompleted");
        }
        #endregion //OpenReaderCompleted
        #endregion //OpenReader

        #region CloseReader
        /// <summary>
        /// Blocking reader close with the same pattern as OpenReader, using the CloseReader marker.
        /// </summary>
        public void CloseReader() {
            RunningSyncRequest = RequestTypes.CloseReader;
            logger.entering(CLASS_NAME, "CloseReader");
            try {
                // Starts the close; the wait below is what makes this method blocking.
                backend.CloseReaderAsync();
            }
            catch(Exception e) {
                logger.log(Level.SEVERE, "CloseReader Failed", e);
                logger.exiting(CLASS_NAME, "CloseReader");
                throw e;
            }
            //wait for entire completion (Notify-Done)
            if(!WaitCommandComplete(720000)) {
                // A false return from the wait is reported as ApiTimeoutServer.
                logger.log(Level.SEVERE, "CloseReader Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "CloseReader");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // no wait because event was processes at the end of the WaitCommandComplete
            if(lastTimException != null) {
                // Clearing the stored failure before throwing means the next synchronous call
                // starts with no error pending.
                var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
                logger.log(Level.SEVERE, "CloseReader Failed", tmpTimException);
                logger.exiting(CLASS_NAME, "CloseReader");
                throw tmpTimException;                       //errors when the next request comes in
            }
            logger.exiting(CLASS_NAME, "CloseReader");
            RunningSyncRequest = RequestTypes.NoRequest;
        } //end CloseReader

        /// <summary>
        /// Non-blocking reader close; CloseReaderCompleted reports the result.
        /// </summary>
        public void CloseReaderAsync() {
            RunningRequest = RequestTypes.CloseReader;
            logger.entering(CLASS_NAME, "CloseReaderAsync");
            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // Captures the caller's context so CloseReaderCompleted can be raised on it.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Returns after the backend has accepted the request.
                backend.CloseReaderAsync();
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "CloseReaderAsync Failed", ex);
                logger.exiting(CLASS_NAME, "CloseReaderAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "CloseReaderAsync");
        } //end CloseReaderAsync
        #region CloseReaderCompleted

        /// <summary>
        /// Backing delegate for CloseReaderCompleted, changed only through the lock-free accessors
        /// below.
        /// </summary>
        private CloseReaderCompletedEventHandler closeReaderCompleted;
        public event CloseReaderCompletedEventHandler CloseReaderCompleted {
            // Compare-and-swap add: it retries until no other thread has changed the delegate
            // between the read and the write.
            add { CloseReaderCompletedEventHandler oldHandler;
                        CloseReaderCompletedEventHandler assumedHandler = closeReaderCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    CloseReaderCompletedEventHandler newHandler = (CloseReaderCompletedEventHandler)Delegate.Combine(oldHandler, value);
                                    // The write succeeds only if the field still equals
                                    // oldHandler.
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<CloseReaderCompletedEventHandler>(ref closeReaderCompleted, newHandler, oldHandler);
                        } while(assumedHandler != oldHandler);
            }
            // Compare-and-swap remove, with the same retry rule as add.
            remove { CloseReaderCompletedEventHandler oldHandler;
                        CloseReaderCompletedEventHandler assumedHandler = closeReaderCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    CloseReaderCompletedEventHandler newHandler = (CloseReaderCompletedEventHandler)Delegate.Remove(oldHandler, value);
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<CloseReaderCompletedEventHandler>(ref closeReaderCompleted, newHandler, oldHandler);
                        } while (assumedHandler != oldHandler);
            }
        }
        /// <summary>
        /// Notifies the terminal that a CloseReader method was completed
        /// </summary>
        internal void notifyCloseReaderCompleted(TimException exception) {
            // Logs the exception at FINEST as an argument, otherwise as a SEVERE record.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyCloseReaderCompleted", exception);
            else if(exception == null)
                logger.entering(CLASS_NAME, "notifyCloseReaderCompleted");
            else {
                logger.entering(CLASS_NAME, "notifyCloseReaderCompleted");
                logger.log(Level.SEVERE, "notifyCloseReaderCompleted with exception", exception);
            }

            // A blocked CloseReader gets the outcome through lastTimException and
            // CommandCompleted.
            if(RunningSyncRequest == RequestTypes.CloseReader) {
                if(exception == null) {                 //There is no exception because we dont need to wrap it
                    lastTimException = null;
                } else {
                    lastTimException = exception;
                }
                CommandCompleted();                       // Notify the waiting command that the request completed   
            } else {
                // With no pending CloseReaderAsync or no subscriber, the completion is not
                // delivered.
                if(RunningRequest == RequestTypes.CloseReader && closeReaderCompleted != null) {
                    if(UseAsyncOperationInSyncContext && m_AsyncOp != null) {
                        // Posted to the captured context and ends that AsyncOperation.
                        m_AsyncOp.PostOperationCompleted(CloseReaderCompletedThread,
                            new CloseReaderCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.CloseReader)));
                    } else {
                        CloseReaderCompletedThread(new CloseReaderCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.CloseReader)));
                    }
                }
            }
            logger.exiting(CLASS_NAME, "notifyCloseReaderCompleted");
        } //end notifyCloseReaderCompleted

        /// <summary>
        /// Runs the CloseReaderCompleted handlers and then clears the async marker.
        /// </summary>
        private void CloseReaderCompletedThread(Object eventArgs) {
            CloseReaderCompletedEventArgs args = eventArgs as CloseReaderCompletedEventArgs;
            logger.entering(CLASS_NAME, "CloseReaderCompleted");
            try {
                // Subscriber exceptions stop here and are logged at SEVERE.
                closeReaderCompleted(this, args);
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "CloseReaderCompleted Failed in UserApplication", ex);
            }
            // Uses the field, not the RunningRequest property.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "CloseReaderCompleted");
        }
        #endregion //CloseReaderCompleted
        #endregion //CloseReader

        #region EjectCard
        /// <summary>
        /// Ejects the card and blocks until notifyEjectCardCompleted reports the outcome. It throws
        /// the reported TimException, or ApiTimeoutServer if the wait fails.
        /// </summary>
        public void EjectCard() {
            RunningSyncRequest = RequestTypes.EjectCard;
            logger.entering(CLASS_NAME, "EjectCard");
            try {
                // The backend call only starts the eject.
                backend.EjectCardAsync();
            }
            catch(Exception e) {
                logger.log(Level.SEVERE, "EjectCard Failed", e);
                logger.exiting(CLASS_NAME, "EjectCard");
                throw e;
            }
            //wait for entire completion (Notify-Done)
            if(!WaitCommandComplete(720000)) {
                // Timeout path: nothing stored by notify is read.
                logger.log(Level.SEVERE, "EjectCard Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "EjectCard");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // no wait because event was processes at the end of the WaitCommandComplete
            if(lastTimException != null) {
                // The stored failure is moved into a local and cleared, then thrown.
                var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
                logger.log(Level.SEVERE, "EjectCard Failed", tmpTimException);
                logger.exiting(CLASS_NAME, "EjectCard");
                throw tmpTimException;                       //errors when the next request comes in
            }
            logger.exiting(CLASS_NAME, "EjectCard");
            RunningSyncRequest = RequestTypes.NoRequest;
        } //end EjectCard

        /// <summary>
        /// Non-blocking eject; EjectCardCompleted carries the outcome.
        /// </summary>
        public void EjectCardAsync() {
            RunningRequest = RequestTypes.EjectCard;
            logger.entering(CLASS_NAME, "EjectCardAsync");
            // create async operation if necessary
            if(UseAsyncOperationInSyncContext) {
                // Context capture for the later post.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try {
                // Exceptions here mean the request could not be started.
                backend.EjectCardAsync();
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "EjectCardAsync Failed", ex);
                logger.exiting(CLASS_NAME, "EjectCardAsync");
                throw ex;
            }
            logger.exiting(CLASS_NAME, "EjectCardAsync");
        } //end EjectCardAsync

        #region EjectCardCompleted
        /// <summary>
        /// Backing delegate for EjectCardCompleted; null when it has no handlers.
        /// </summary>
        private EjectCardCompletedEventHandler ejectCardCompleted;
        public event EjectCardCompletedEventHandler EjectCardCompleted {
            // Lock-free add by compare-and-swap retry.
            add { EjectCardCompletedEventHandler oldHandler;
                        EjectCardCompletedEventHandler assumedHandler = ejectCardCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    EjectCardCompletedEventHandler newHandler = (EjectCardCompletedEventHandler)Delegate.Combine(oldHandler, value);
                                    // Retries until the swap sees the delegate it combined from.
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<EjectCardCompletedEventHandler>(ref ejectCardCompleted, newHandler, oldHandler);
                        } while(assumedHandler != oldHandler);
             }
            // Lock-free remove using the same retry rule.
            remove { EjectCardCompletedEventHandler oldHandler;
                        EjectCardCompletedEventHandler assumedHandler = ejectCardCompleted;
                        do {
                                    oldHandler = assumedHandler;
                                    EjectCardCompletedEventHandler newHandler = (EjectCardCompletedEventHandler)Delegate.Remove(oldHandler, value);
                                    assumedHandler = System.Threading.Interlocked.CompareExchange<EjectCardCompletedEventHandler>(ref ejectCardCompleted, newHandler, oldHandler);
                        } while (assumedHandler != oldHandler);
            }
        }
        /// <summary>
        /// Notifies the terminal that a EjectCard method was completed
        /// </summary>
        internal void notifyEjectCardCompleted(TimException exception) {
            // The exception is logged at SEVERE unless FINEST already logged it with the entry.
            if(logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyEjectCardCompleted", exception);
            else if(exception == null)
                logger.entering(CLASS_NAME, "notifyEjectCardCompleted");
            else {
                logger.entering(CLASS_NAME, "notifyEjectCardCompleted");
                logger.log(Level.SEVERE, "notifyEjectCardCompleted with exception", exception);
            }

            // A waiting EjectCard receives the outcome through the shared fields.
            if(RunningSyncRequest == RequestTypes.EjectCard) {
                if(exception == null) {                 //There is no exception because we dont need to wrap it
                    lastTimException = null;
                } else {
                    lastTimException = exception;
                }
                CommandCompleted();                       // Notify the waiting command that the request completed   
            } else {
                // Async delivery needs both the EjectCard marker and a subscriber.
                if(RunningRequest == RequestTypes.EjectCard && ejectCardCompleted != null) {
                    if(UseAsyncOperationInSyncContext && m_AsyncOp != null) {
                        // Posts to the context captured in EjectCardAsync.
                        m_AsyncOp.PostOperationCompleted(EjectCardCompletedThread,
                            new EjectCardCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.EjectCard)));
                    } else {
                        EjectCardCompletedThread(new EjectCardCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.EjectCard)));
                    }
                }
            }
            logger.exiting(CLASS_NAME, "notifyEjectCardCompleted");
        } //end notifyEjectCardCompleted

        /// <summary>
        /// Runs the EjectCardCompleted handlers, catching their exceptions, then clears the async
        /// marker.
        /// </summary>
        private void EjectCardCompletedThread(Object eventArgs) {
            EjectCardCompletedEventArgs args = eventArgs as EjectCardCompletedEventArgs;
            logger.entering(CLASS_NAME, "EjectCardCompleted");

            try {
                // Handlers receive this terminal as sender and the exception wrapped with
                // RequestTypes.EjectCard.
                ejectCardCompleted(this, args);
            } catch(Exception ex) {
                logger.log(Level.SEVERE, "EjectCardCompleted Failed in UserApplication", ex);
            }
            // Resetting after the handlers lets later EjectCard completions be delivered only for
            // a new async request.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "EjectCardCompleted");
        }
        #endregion //EjectCardCompleted
        #endregion //EjectCard

        #region OpenMaintenanceWindow
        /// <summary>
        /// Opens the maintenance window and blocks until the completion arrives, using the same
        /// mark, start, wait and read-and-clear sequence as the reader methods.
        /// </summary>
        public void OpenMaintenanceWindow()
        {
            // The marker must be set before the backend call so a quick completion already matches
            // the synchronous branch.
            RunningSyncRequest = RequestTypes.OpenMaintenanceWindow;
            logger.entering(CLASS_NAME, "OpenMaintenanceWindow");
            try
            {
                // Starts the request only; the outcome is read after the wait.
                backend.OpenMaintenanceWindowAsync();
            }
            catch (Exception e)
            {
                logger.log(Level.SEVERE, "OpenMaintenanceWindow Failed", e);
                logger.exiting(CLASS_NAME, "OpenMaintenanceWindow");
                throw e;
            }
            //wait for entire completion (Notify-Done)
            if (!WaitCommandComplete(720000))
            {
                // The wait ran out, so the caller gets ApiTimeoutServer.
                logger.log(Level.SEVERE, "OpenMaintenanceWindow Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "OpenMaintenanceWindow");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // no wait because event was processes at the end of the WaitCommandComplete
            if (lastTimException != null)
            {
                // Reads and clears the stored failure so it cannot affect the next request.
                var tmpTimException = lastTimException;      //We need to keep a temp var because we reste
                lastTimException = null;                     //these private members in order to avoid 
                logger.log(Level.SEVERE, "OpenMaintenanceWindow Failed", tmpTimException);
                logger.exiting(CLASS_NAME, "OpenMaintenanceWindow");
                throw tmpTimException;                       //errors when the next request comes in
            }
            logger.exiting(CLASS_NAME, "OpenMaintenanceWindow");
            // Returning normally means no failure was stored for this request.
            RunningSyncRequest = RequestTypes.NoRequest;
        } //end OpenMaintenanceWindow
        #endregion //OpenMaintenanceWindow
    }
}
