/*
 * Runs five terminal commands (receipt request, reconfig, rollback, software update, system
 * information) either blocking or event-driven, and runs a transaction in blocking form only. A
 * blocking call records its kind in RunningSyncRequest, starts the command on the backend, waits
 * up to 720000 ms through WaitCommandComplete, then takes the result or error that the matching
 * notify method left in the shared last* fields. An event-driven call records its kind in
 * RunningRequest, can capture an AsyncOperation, and returns at once. Its notify method later
 * raises the matching Completed event, either posted through that AsyncOperation or called
 * directly. The *CompletedThread helper then sets m_RunningRequest back to NoRequest.
 */
using System;
using System.Threading;
using System.ComponentModel;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Utility.Logger;
using TimException = SOLVEFEN.TimApi.TimException;

namespace SOLVEFEN.TimApi 
{
    public partial class Terminal
    {
        /// <summary>
        ///     Called by the user application when the user has
        ///     filled in the Terminal definition to issue a receipt to the
        ///     API.
        /// </summary>
        /// 
        /// <param name="ReceiptType">
        /// The kind of receipt request.
        /// </param>
        public ReceiptRequestResponse ReceiptRequest(ReceiptRequestType ReceiptType)
        {
            // Set before the backend call so that notifyReceiptRequestCompleted, which checks
            // RunningSyncRequest first, stores the result in the shared fields and wakes this
            // thread instead of raising the event.
            RunningSyncRequest = RequestTypes.ReceiptRequest;
            // At FINEST the receipt type is written into the entry trace; at any other level only
            // the method name is logged.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "ReceiptRequest(ReceiptRequestType)", ReceiptType);
            }
            else
            {
                logger.entering(CLASS_NAME, "ReceiptRequest(ReceiptRequestType)");
            }
            try
            {
                // Only starts the command; the outcome comes back later through
                // notifyReceiptRequestCompleted, which this thread waits for below.
                backend.ReceiptRequestAsync(ReceiptType);
            }
            catch (System.Exception ex)
            {
                // A failure while starting the command is logged and rethrown before any wait, so
                // no result fields are read on this path.
                logger.log(Level.SEVERE, "ReceiptRequest Failed", ex);
                logger.exiting(CLASS_NAME, "ReceiptRequest");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // When the wait reports false (720000 ms is 720 s, or 12 minutes), no result field
                // is read and the caller gets an ApiTimeoutServer TimException.
                logger.log(Level.SEVERE, "ReceiptRequest Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "ReceiptRequest");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // A non-null lastTimException means notifyReceiptRequestCompleted delivered an error
            // instead of a response.
            if (lastTimException != null)
            {
                // The exception is held in a local so the shared field can be cleared before it is
                // thrown; the next blocking call then does not see this stale error.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "ReceiptRequest Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "ReceiptRequest");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // The response is read and the field set back to null, so a later call never returns
            // this same object again.
            ReceiptRequestResponse ret = lastReceiptRequestResponse; 
            lastReceiptRequestResponse = null;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "ReceiptRequest", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "ReceiptRequest");
            }
            // Clears the blocking marker only after a successful run, once the result has been
            // taken.
            RunningSyncRequest = RequestTypes.NoRequest;
            return ret;
        }

        /// <summary>
        /// Event-driven form: returns as soon as the backend has accepted the command, and the
        /// response arrives later through the ReceiptRequestCompleted event.
        /// </summary>
        public void ReceiptRequestAsync(ReceiptRequestType ReceiptType)
        {
            // RunningRequest must name this command before the backend can answer, or
            // notifyReceiptRequestCompleted will not raise the event.
            RunningRequest = RequestTypes.ReceiptRequest;
            logger.entering(CLASS_NAME, "ReceiptRequestAsync(ReceiptRequestType)", ReceiptType);
            // With UseAsyncOperationInSyncContext set, the AsyncOperation captures the current
            // SynchronizationContext, and the completion is later posted there (for example, a UI
            // thread) instead of running on the thread that reports it.
            if (this.UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }
            try
            {
                // If this call throws, RunningRequest and m_AsyncOp already hold the values set
                // above.
                backend.ReceiptRequestAsync(ReceiptType);
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "ReceiptRequestAsync Failed", ex);
                logger.exiting(CLASS_NAME, "ReceiptRequestAsync");
                // Dispatch the exception.
                throw ex;
            }
            logger.exiting(CLASS_NAME, "ReceiptRequestAsync");
        }
            
        /// <summary>
        ///     Triggered by the user application to notify it of
        ///     its completion of the call to CashRegisterReceiptRequest.
        /// </summary>
        private ReceiptRequestCompletedEventHandler receiptRequestCompleted;
        /// <summary>
        /// Subscriptions are changed without a lock, using a compare-and-swap loop, so add and
        /// remove from several threads at once cannot lose a handler.
        /// </summary>
        public event ReceiptRequestCompletedEventHandler ReceiptRequestCompleted
        {
            add
            {
                ReceiptRequestCompletedEventHandler handler;
                ReceiptRequestCompletedEventHandler newHandler;
                do
                {
                    // Reads a snapshot of the current delegate list and builds a new combined list
                    // from it. Delegates are immutable, so the snapshot itself is not changed.
                    handler = receiptRequestCompleted;
                    // CompareExchange stores newHandler only if the field still equals the
                    // snapshot. If another thread changed it in between, the loop rereads and
                    // combines again.
                    newHandler =
                        (ReceiptRequestCompletedEventHandler) Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(
                    ref receiptRequestCompleted, newHandler, handler) != handler);
            }
            // Same retry pattern as add, but uses Delegate.Remove. Removing the last handler
            // leaves the field null, which notifyReceiptRequestCompleted treats as having no
            // subscribers.
            remove
            {
                ReceiptRequestCompletedEventHandler handler;
                ReceiptRequestCompletedEventHandler newHandler;
                do
                {
                    handler = receiptRequestCompleted;
                    newHandler =
                        (ReceiptRequestCompletedEventHandler) Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(
                    ref receiptRequestCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        ///     This function is used internally by the API to
        ///     notify the IDE of the completion of the ReceiptRequest
        ///     command.
        /// </summary>
        internal void notifyReceiptRequestCompleted(SOLVEFEN.TimApi.TimException exception, ReceiptRequestResponse data)
        {
            // At FINEST both the exception and the response go into the entry trace. Below FINEST
            // a non-null exception is also logged at SEVERE, so errors are recorded at any level.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyReceiptRequestCompleted", exception, data);
            }
            else if (exception == null)
            {
                logger.entering(CLASS_NAME, "notifyReceiptRequestCompleted");
            }
            else
            {
                logger.entering(CLASS_NAME, "notifyReceiptRequestCompleted");
                logger.log(Level.SEVERE, "notifyReceiptRequestCompleted with exception", exception);
            }

            // Blocking callers take priority: if ReceiptRequest is waiting, the result goes into
            // the shared fields and the event is not raised, even if handlers are subscribed.
            if (RunningSyncRequest == RequestTypes.ReceiptRequest)  
            {
                // Set global result
                if (exception != null)
                {
                    // On error only lastTimException is set. lastReceiptRequestResponse keeps its
                    // value, but the waiting ReceiptRequest throws before reading it.
                    lastTimException = exception;
                }
                else
                {
                    // On success the error field is cleared first, so the waiting thread's null
                    // check sees this run's outcome and not an error left by an earlier one.
                    lastTimException = null;
                    lastReceiptRequestResponse = data; 
                }
                // Wakes the thread blocked in WaitCommandComplete. The fields above are written
                // before this call so the woken thread finds them filled in.
                CommandCompleted();
            }
            else if ((RunningRequest == RequestTypes.ReceiptRequest)
                && (receiptRequestCompleted != null))
            {
                // If neither branch matches (no blocking call of this kind, a different
                // event-driven request, or no subscriber), the notification is only logged and
                // dropped.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    // PostOperationCompleted runs ReceiptRequestCompletedThread on the
                    // SynchronizationContext captured in ReceiptRequestAsync and ends that
                    // AsyncOperation.
                    m_AsyncOp.PostOperationCompleted(this.ReceiptRequestCompletedThread, 
                        new ReceiptRequestCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.ReceiptRequest),
                                                        data));
                }
                else
                {
                    // Without a captured operation, the handlers run right here, on the thread
                    // that called this notify method, before it returns.
                    ReceiptRequestCompletedThread(
                        new ReceiptRequestCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.ReceiptRequest),
                                                        data));
                }
            }
            // Logged on every path, including when the event was not raised.
            logger.exiting(CLASS_NAME, "notifyReceiptRequestCompleted");
        }

        /// <summary>
        /// Takes object so it matches the SendOrPostCallback delegate used by
        /// PostOperationCompleted. The direct call passes the same argument type.
        /// </summary>
        private void ReceiptRequestCompletedThread(object eventArgs)
        {
            // The cast uses as, so any other argument type would reach the handlers as null.
            ReceiptRequestCompletedEventArgs evArgs = eventArgs as ReceiptRequestCompletedEventArgs;
            logger.entering(CLASS_NAME, "ReceiptRequestCompleted");
            try
            {
                // Reads the field at the moment it is called and invokes every handler currently
                // subscribed, in subscription order.
                receiptRequestCompleted(this, evArgs);
            }
            catch(System.Exception ex)
            {
                // An exception from a user handler is logged and not passed on, so it cannot
                // escape into the thread that delivered the notification.
                logger.log(Level.SEVERE, "ReceiptRequestCompleted Failed in UserApplication", ex);
            }
            // Runs whether or not a handler threw, freeing RunningRequest after the event has been
            // delivered.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "ReceiptRequestCompleted");
        }
        
        /// <summary>
        ///     local member functions
        /// </summary>
        public PrintData Reconfig()
        {
            // Marks a blocking reconfig so that notifyReconfigCompleted routes its PrintData into
            // lastPrintData and signals this thread.
            RunningSyncRequest = RequestTypes.Reconfig;
	        logger.entering(CLASS_NAME, "Reconfig");
            try
            {
                // Reconfig takes no arguments; the backend call only starts it, and this method
                // blocks below until the notification arrives.
                backend.ReconfigAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "Reconfig Failed", ex);
                logger.exiting(CLASS_NAME, "Reconfig");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // Reached when WaitCommandComplete gives false within its 720000 ms limit; the
                // caller gets an ApiTimeoutServer TimException.
                logger.log(Level.SEVERE, "Reconfig Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Reconfig");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                // The error is moved out of lastTimException before it is thrown, so the next
                // blocking request starts without it.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "Reconfig Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "Reconfig");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // lastPrintData is shared with Rollback, which also returns PrintData. Reading and
            // then nulling it hands this result to exactly one caller.
            PrintData ret = lastPrintData; 
            lastPrintData = null;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "Reconfig", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "Reconfig");
            }
	        RunningSyncRequest = RequestTypes.NoRequest;
	        return ret;
        }

        public void ReconfigAsync()
        {
            // Event-driven reconfig: the result comes back through ReconfigCompleted, and only
            // while RunningRequest still names Reconfig.
            RunningRequest = RequestTypes.Reconfig;
            logger.entering(CLASS_NAME, "ReconfigAsync");
            if(this.UseAsyncOperationInSyncContext)
            {
                // Captures the caller's synchronization context for the later
                // PostOperationCompleted in notifyReconfigCompleted.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }
            try
            {
                backend.ReconfigAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "ReconfigAsync Failed", ex);
                logger.exiting(CLASS_NAME, "ReconfigAsync");
                // Dispatch the exception.
                throw ex;
            }
            logger.exiting(CLASS_NAME, "ReconfigAsync");
        }
            
        /// <summary>
        ///     Triggered by the user application to notify it
        ///     of its completion of the call to Reconfig.
        /// </summary>
        private ReconfigCompletedEventHandler reconfigCompleted;
        /// <summary>
        /// Uses the same lock-free compare-and-swap subscription pattern as
        /// ReceiptRequestCompleted, working on the reconfigCompleted field.
        /// </summary>
        public event ReconfigCompletedEventHandler ReconfigCompleted
        {
            add
            {
                ReconfigCompletedEventHandler handler;
                ReconfigCompletedEventHandler newHandler;
                do
                {
                    // If another thread swaps the field between this read and the CompareExchange,
                    // the exchange fails and the combine is redone from the new value.
                    handler = reconfigCompleted;
                    newHandler =
                        (ReconfigCompletedEventHandler) Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(
                    ref reconfigCompleted, newHandler, handler) != handler);
            }
            remove
            {
                ReconfigCompletedEventHandler handler;
                ReconfigCompletedEventHandler newHandler;
                do
                {
                    // Delegate.Remove drops the last matching occurrence of the handler; if it is
                    // not subscribed, the list is unchanged.
                    handler = reconfigCompleted;
                    newHandler =
                        (ReconfigCompletedEventHandler) Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(
                    ref reconfigCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        ///     This function is used internally by the API to
        ///     notify the IDE of the completion of the Reconfig
        ///     command.
        /// </summary>
        internal void notifyReconfigCompleted(SOLVEFEN.TimApi.TimException exception, PrintData data)
        {
            // Entry logging follows the same rule as the other notify methods: details at FINEST,
            // and an extra SEVERE record for an exception below FINEST.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyReconfigCompleted", exception, data);
            }
            else if (exception == null)
            {
                logger.entering(CLASS_NAME, "notifyReconfigCompleted");
            }
            else
            {
                logger.entering(CLASS_NAME, "notifyReconfigCompleted");
                logger.log(Level.SEVERE, "notifyReconfigCompleted with exception", exception);
            }

            // A waiting Reconfig gets the outcome through lastTimException or lastPrintData and is
            // woken by CommandCompleted.
            if (RunningSyncRequest == RequestTypes.Reconfig)  
            {
                // Set global result
                if (exception != null)
                {
                    lastTimException = exception;
                }
                else
                {
                    lastTimException = null;
                    // Stored only when there is no exception; the blocking caller reads it after
                    // checking lastTimException.
                    lastPrintData = data; 
                }
                CommandCompleted();
            }
            else if ((RunningRequest == RequestTypes.Reconfig)
                && (reconfigCompleted != null))
            {
                // Both the data and the exception go into the event arguments, so handlers must
                // check the exception themselves.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    m_AsyncOp.PostOperationCompleted(this.ReconfigCompletedThread, 
                        new ReconfigCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.Reconfig),
                                                        data));
                }
                else
                {
                    // Direct call path used when no AsyncOperation was captured, or when
                    // UseAsyncOperationInSyncContext is off.
                    ReconfigCompletedThread(
                        new ReconfigCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.Reconfig),
                                                        data));
                }
            }
            logger.exiting(CLASS_NAME, "notifyReconfigCompleted");
        }

        private void ReconfigCompletedThread(object eventArgs)
        {
            // The handlers receive the ReconfigCompletedEventArgs built in
            // notifyReconfigCompleted.
            ReconfigCompletedEventArgs evArgs = eventArgs as ReconfigCompletedEventArgs;
            logger.entering(CLASS_NAME, "ReconfigCompleted");
            try
            {
                reconfigCompleted(this, evArgs);
            }
            catch(System.Exception ex)
            {
                // A handler failure is logged as SEVERE and swallowed.
                logger.log(Level.SEVERE, "ReconfigCompleted Failed in UserApplication", ex);
            }
            // Clears RunningRequest whether or not a handler threw, after the event has been
            // raised.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "ReconfigCompleted");
        }
        
        /// <summary>
        ///     local member functions
        /// </summary>
        public PrintData Rollback()
        {
            // Rollback follows the same blocking sequence as Reconfig and shares lastPrintData
            // with it, but is told apart by the Rollback request type.
            RunningSyncRequest = RequestTypes.Rollback;
	        logger.entering(CLASS_NAME, "Rollback");
            try
            {
                // Only starts the rollback; notifyRollbackCompleted later fills the shared fields
                // and signals this thread.
                backend.RollbackAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "Rollback Failed", ex);
                logger.exiting(CLASS_NAME, "Rollback");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // A false result from the 720000 ms wait gives ApiTimeoutServer; any later
                // notification for this command will still set lastPrintData or lastTimException.
                logger.log(Level.SEVERE, "Rollback Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Rollback");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                // The local copy lets the field be cleared before the throw.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "Rollback Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "Rollback");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // Takes the PrintData the notification stored and nulls the field so it is returned
            // once.
            PrintData ret = lastPrintData; 
            lastPrintData = null;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "Rollback", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "Rollback");
            }
	        // Reset only on the normal return path.
	        RunningSyncRequest = RequestTypes.NoRequest;
	        return ret;
        }

        public void RollbackAsync()
        {
            // Sets the event-driven marker that notifyRollbackCompleted compares against before
            // raising RollbackCompleted.
            RunningRequest = RequestTypes.Rollback;
            logger.entering(CLASS_NAME, "RollbackAsync");
            if (this.UseAsyncOperationInSyncContext)
            {
                // The AsyncOperation stored in m_AsyncOp is the one every notify method posts
                // through. Starting another event-driven command replaces it.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }
            try
            {
                backend.RollbackAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "RollbackAsync Failed", ex);
                logger.exiting(CLASS_NAME, "RollbackAsync");
                // Dispatch the exception.
                throw ex;
            }
            logger.exiting(CLASS_NAME, "RollbackAsync");
        }
            
        /// <summary>
        ///     Triggered by the user application to notify it
        ///     of its completion of the call to Rollback.
        /// </summary>
        private RollbackCompletedEventHandler rollbackCompleted;
        /// <summary>
        /// Lock-free add/remove on rollbackCompleted, built the same way as the other Completed
        /// events.
        /// </summary>
        public event RollbackCompletedEventHandler RollbackCompleted
        {
            add
            {
                RollbackCompletedEventHandler handler;
                RollbackCompletedEventHandler newHandler;
                do
                {
                    // Snapshot for the CompareExchange; the loop ends only when no other thread
                    // has changed the field since this read.
                    handler = rollbackCompleted;
                    newHandler =
                        (RollbackCompletedEventHandler) Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(
                    ref rollbackCompleted, newHandler, handler) != handler);
            }
            remove
            {
                RollbackCompletedEventHandler handler;
                RollbackCompletedEventHandler newHandler;
                do
                {
                    // Removing a handler that is not subscribed leaves the list unchanged and the
                    // loop ends on the first pass.
                    handler = rollbackCompleted;
                    newHandler =
                        (RollbackCompletedEventHandler) Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(
                    ref rollbackCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        ///     This function is used internally by the API to
        ///     notify the IDE of the completion of the Rollback
        ///     command.
        /// </summary>
        internal void notifyRollbackCompleted(SOLVEFEN.TimApi.TimException exception, PrintData data)
        {
            // FINEST logs both arguments; otherwise only the name, plus a SEVERE entry when
            // exception is non-null.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyRollbackCompleted", exception, data);
            }
            else if (exception == null)
            {
                logger.entering(CLASS_NAME, "notifyRollbackCompleted");
            }
            else
            {
                logger.entering(CLASS_NAME, "notifyRollbackCompleted");
                logger.log(Level.SEVERE, "notifyRollbackCompleted with exception", exception);
            }

            // RunningSyncRequest is tested before RunningRequest, so a blocking Rollback takes the
            // result even if an event-driven Rollback is also marked.
            if (RunningSyncRequest == RequestTypes.Rollback)  
            {
                // Set global result
                if (exception != null)
                {
                    // Error case: lastPrintData is left unchanged.
                    lastTimException = exception;
                }
                else
                {
                    lastTimException = null;
                    lastPrintData = data; 
                }
                // Releases the thread waiting in Rollback.
                CommandCompleted();
            }
            else if ((RunningRequest == RequestTypes.Rollback)
                && (rollbackCompleted != null))
            {
                // Posting requires both the setting and a captured operation; otherwise the
                // handlers run on the calling thread.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    m_AsyncOp.PostOperationCompleted(this.RollbackCompletedThread, 
                        new RollbackCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.Rollback),
                                                        data));
                }
                else
                {
                    // Runs synchronously; notifyRollbackCompleted returns only after every handler
                    // has finished.
                    RollbackCompletedThread(
                        new RollbackCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.Rollback),
                                                        data));
                }
            }
            logger.exiting(CLASS_NAME, "notifyRollbackCompleted");
        }

        private void RollbackCompletedThread(object eventArgs)
        {
            // Unpacks the arguments built in notifyRollbackCompleted.
            RollbackCompletedEventArgs evArgs = eventArgs as RollbackCompletedEventArgs;
            logger.entering(CLASS_NAME, "RollbackCompleted");
            try
            {
                rollbackCompleted(this, evArgs);
            }
            catch(System.Exception ex)
            {
                // Handler exceptions are logged so they do not escape.
                logger.log(Level.SEVERE, "RollbackCompleted Failed in UserApplication", ex);
            }
            // Frees RunningRequest once the event has been delivered.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "RollbackCompleted");
        }
        
        /// <summary>
        ///     local member functions
        /// </summary>
        public UpdateStatus SoftwareUpdate()
        {
            // Software update returns an UpdateStatus value, not an object, so its result field is
            // reset to UpdateStatus.Unknown instead of null.
            RunningSyncRequest = RequestTypes.SoftwareUpdate;
	        logger.entering(CLASS_NAME, "SoftwareUpdate");
            try
            {
                // Only starts the update; this thread waits below for
                // notifySoftwareUpdateCompleted.
                backend.SoftwareUpdateAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "SoftwareUpdate Failed", ex);
                logger.exiting(CLASS_NAME, "SoftwareUpdate");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // A false return from WaitCommandComplete ends the call with ApiTimeoutServer.
                logger.log(Level.SEVERE, "SoftwareUpdate Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "SoftwareUpdate");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                // The pending error is copied and cleared, then thrown to the caller.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "SoftwareUpdate Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "SoftwareUpdate");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // After a successful run this is the status passed to notifySoftwareUpdateCompleted.
            UpdateStatus ret = lastUpdateStatus;
            // Resetting to Unknown means a later read without a new notification yields Unknown,
            // not this run's status.
            lastUpdateStatus = UpdateStatus.Unknown;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "SoftwareUpdate", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "SoftwareUpdate");
            }
	        // The blocking marker is cleared only here, after the status has been taken.
	        RunningSyncRequest = RequestTypes.NoRequest;
	        return ret;
        }

        public void SoftwareUpdateAsync()
        {
            // Event-driven software update; the status is delivered in
            // SoftwareUpdateCompletedEventArgs.
            RunningRequest = RequestTypes.SoftwareUpdate;
            logger.entering(CLASS_NAME, "SoftwareUpdateAsync");
            if(this.UseAsyncOperationInSyncContext)
            {
                // Captures the context for posting SoftwareUpdateCompletedThread later.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }
            try
            {
                backend.SoftwareUpdateAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "SoftwareUpdateAsync Failed", ex);
                logger.exiting(CLASS_NAME, "SoftwareUpdateAsync");
                // Dispatch the exception.
                throw ex;
            }
            logger.exiting(CLASS_NAME, "SoftwareUpdateAsync");
        }
            
        /// <summary>
        ///     Triggered by the user application to notify it
        ///     of its completion of the call to SoftwareUpdate.
        /// </summary>
        private SoftwareUpdateCompletedEventHandler softwareUpdateCompleted;
        /// <summary>
        /// Same compare-and-swap subscription scheme as the other Completed events.
        /// </summary>
        public event SoftwareUpdateCompletedEventHandler SoftwareUpdateCompleted
        {
            add
            {
                SoftwareUpdateCompletedEventHandler handler;
                SoftwareUpdateCompletedEventHandler newHandler;
                do
                {
                    // The loop retries until no other thread has changed softwareUpdateCompleted
                    // between this read and the exchange.
                    handler = softwareUpdateCompleted;
                    newHandler =
                        (SoftwareUpdateCompletedEventHandler) Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(
                    ref softwareUpdateCompleted, newHandler, handler) != handler);
            }
            remove
            {
                SoftwareUpdateCompletedEventHandler handler;
                SoftwareUpdateCompletedEventHandler newHandler;
                do
                {
                    // Snapshot for removal; when the result is null, the notify method skips
                    // raising the event.
                    handler = softwareUpdateCompleted;
                    newHandler =
                        (SoftwareUpdateCompletedEventHandler) Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(
                    ref softwareUpdateCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        ///     This function is used internally by the API to
        ///     notify the IDE of the completion of the SoftwareUpdate
        ///     command.
        /// </summary>
        internal void notifySoftwareUpdateCompleted(SOLVEFEN.TimApi.TimException exception, UpdateStatus updateStatus)
        {
            // The parameter here is updateStatus rather than data; at FINEST both it and the
            // exception are logged.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifySoftwareUpdateCompleted", exception, updateStatus);
            }
            else if (exception == null)
            {
                logger.entering(CLASS_NAME, "notifySoftwareUpdateCompleted");
            }
            else
            {
                logger.entering(CLASS_NAME, "notifySoftwareUpdateCompleted");
                logger.log(Level.SEVERE, "notifySoftwareUpdateCompleted with exception", exception);
            }

            // Blocking software update: store the outcome and wake the waiter instead of raising
            // the event.
            if (RunningSyncRequest == RequestTypes.SoftwareUpdate)  
            {
                // Set global result
                if (exception != null)
                {
                    lastTimException = exception;
                }
                else
                {
                    lastTimException = null;
                    // Stored only on success; on error lastUpdateStatus keeps its old value.
                    lastUpdateStatus = updateStatus; 
                }
                // Signals WaitCommandComplete in SoftwareUpdate.
                CommandCompleted();
            }
            else if ((RunningRequest == RequestTypes.SoftwareUpdate)
                && (softwareUpdateCompleted != null))
            {
                // The event carries updateStatus even when exception is non-null.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    m_AsyncOp.PostOperationCompleted(this.SoftwareUpdateCompletedThread, 
                        new SoftwareUpdateCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.SoftwareUpdate),
                                                        updateStatus));
                }
                else
                {
                    // Synchronous delivery on the reporting thread when no AsyncOperation is in
                    // use.
                    SoftwareUpdateCompletedThread(
                        new SoftwareUpdateCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.SoftwareUpdate),
                                                        updateStatus));
                }
            }
            logger.exiting(CLASS_NAME, "notifySoftwareUpdateCompleted");
        }

        private void SoftwareUpdateCompletedThread(object eventArgs)
        {
            // Recovers the typed arguments from the object parameter.
            SoftwareUpdateCompletedEventArgs evArgs = eventArgs as SoftwareUpdateCompletedEventArgs;
            logger.entering(CLASS_NAME, "SoftwareUpdateCompleted");
            try
            {
                softwareUpdateCompleted(this, evArgs);
            }
            catch(System.Exception ex)
            {
                // Exceptions thrown by the handlers are logged and swallowed.
                logger.log(Level.SEVERE, "SoftwareUpdateCompleted Failed in UserApplication", ex);
            }
            // Frees RunningRequest after delivery.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "SoftwareUpdateCompleted");
        }
        
        /// <summary>
        ///     local member functions
        /// </summary>
        public SystemInformationResponse SystemInformation()
        {
            // Blocking system information query; the response comes back through
            // lastSystemInformationResponse.
            RunningSyncRequest = RequestTypes.SystemInformation;
	        logger.entering(CLASS_NAME, "SystemInformation");
            try
            {
                // Starts the query; notifySystemInformationCompleted delivers the outcome.
                backend.SystemInformationAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "SystemInformation Failed", ex);
                logger.exiting(CLASS_NAME, "SystemInformation");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // No notification within 720000 ms, or another wait failure, ends here with
                // ApiTimeoutServer.
                logger.log(Level.SEVERE, "SystemInformation Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "SystemInformation");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                // Clearing before the throw keeps the error from being seen by the next blocking
                // call.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "SystemInformation Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "SystemInformation");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // Takes the response and nulls the field so it is handed out once.
            SystemInformationResponse ret = lastSystemInformationResponse; 
            lastSystemInformationResponse = null;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "SystemInformation", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "SystemInformation");
            }
	        // Reset on the success path before returning.
	        RunningSyncRequest = RequestTypes.NoRequest;
	        return ret;
        }

        public void SystemInformationAsync()
        {
            // Marks an event-driven system information request for
            // notifySystemInformationCompleted.
            RunningRequest = RequestTypes.SystemInformation;
            logger.entering(CLASS_NAME, "SystemInformationAsync");
            if (this.UseAsyncOperationInSyncContext)
            {
                // Captures the synchronization context that SystemInformationCompletedThread will
                // be posted to.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }
            try
            {
                backend.SystemInformationAsync();
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "SystemInformationAsync Failed", ex);
                logger.exiting(CLASS_NAME, "SystemInformationAsync");
                // Dispatch the exception.
                throw ex;
            }
            logger.exiting(CLASS_NAME, "SystemInformationAsync");
        }
            
        /// <summary>
        ///     Triggered by the user application to notify it
        ///     of its completion of the call to SystemInformation.
        /// </summary>
        private SystemInformationCompletedEventHandler systemInformationCompleted;
        /// <summary>
        /// Thread-safe subscription through the same compare-and-swap loop used by the other
        /// events.
        /// </summary>
        public event SystemInformationCompletedEventHandler SystemInformationCompleted
        {
            add
            {
                SystemInformationCompletedEventHandler handler;
                SystemInformationCompletedEventHandler newHandler;
                do
                {
                    // The snapshot lets CompareExchange detect a concurrent change and retry.
                    handler = systemInformationCompleted;
                    newHandler =
                        (SystemInformationCompletedEventHandler) Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(
                    ref systemInformationCompleted, newHandler, handler) != handler);
            }
            remove
            {
                SystemInformationCompletedEventHandler handler;
                SystemInformationCompletedEventHandler newHandler;
                do
                {
                    // Removal snapshot; the loop repeats if another thread changed the list in
                    // between.
                    handler = systemInformationCompleted;
                    newHandler =
                        (SystemInformationCompletedEventHandler) Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(
                    ref systemInformationCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        ///     This function is used internally by the API to
        ///     notify the IDE of the completion of the SystemInformation
        ///     command.
        /// </summary>
        internal void notifySystemInformationCompleted(SOLVEFEN.TimApi.TimException exception, SystemInformationResponse data)
        {
            // Entry logging: detail at FINEST, and an extra SEVERE record for an exception
            // otherwise.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifySystemInformationCompleted", exception, data);
            }
            else if (exception == null)
            {
                logger.entering(CLASS_NAME, "notifySystemInformationCompleted");
            }
            else
            {
                logger.entering(CLASS_NAME, "notifySystemInformationCompleted");
                logger.log(Level.SEVERE, "notifySystemInformationCompleted with exception", exception);
            }

            // Routes the result to a waiting SystemInformation call before any event handling.
            if (RunningSyncRequest == RequestTypes.SystemInformation)  
            {
                // Set global result
                if (exception != null)
                {
                    lastTimException = exception;
                }
                else
                {
                    lastTimException = null;
                    // Only the success path writes the response; the error path sets
                    // lastTimException instead.
                    lastSystemInformationResponse = data; 
                }
                // Wakes the blocked SystemInformation call.
                CommandCompleted();
            }
            else if ((RunningRequest == RequestTypes.SystemInformation)
                && (systemInformationCompleted != null))
            {
                // Post through the captured operation when enabled; otherwise call the handlers
                // directly.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    m_AsyncOp.PostOperationCompleted(this.SystemInformationCompletedThread, 
                        new SystemInformationCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.SystemInformation),
                                                        data));
                }
                else
                {
                    // Handlers run on the current thread before this method returns.
                    SystemInformationCompletedThread(
                        new SystemInformationCompletedEventArgs(new RequestCompletedEventArgs(exception,
                                                                                           RequestTypes.SystemInformation),
                                                        data));
                }
            }
            logger.exiting(CLASS_NAME, "notifySystemInformationCompleted");
        }

        private void SystemInformationCompletedThread(object eventArgs)
        {
            // A non-matching argument type would give the handlers a null evArgs.
            SystemInformationCompletedEventArgs evArgs = eventArgs as SystemInformationCompletedEventArgs;
            logger.entering(CLASS_NAME, "SystemInformationCompleted");
            try
            {
                systemInformationCompleted(this, evArgs);
            }
            catch(System.Exception ex)
            {
                // A handler's exception is logged and not rethrown.
                logger.log(Level.SEVERE, "SystemInformationCompleted Failed in UserApplication", ex);
            }
            // Clears RunningRequest after delivery.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting(CLASS_NAME, "SystemInformationCompleted");
        }
        
        /// <summary>
        ///     local member functions
        /// </summary>
        public TransactionResponse Transaction(TransactionType type, Amount amount)
        {
            // Blocking transaction; there is no event-driven form or notify method for it in this
            // class part, and it returns whatever lastTransactionResponse holds after the wait.
            RunningSyncRequest = RequestTypes.Transaction;
            if (logger.isLoggable(Level.FINEST))
            {
                // At FINEST the transaction type and amount are written into the entry trace.
                logger.entering(CLASS_NAME, "Transaction(TransactionType,Amount)", type, amount);
            }
            else
            {
                logger.entering(CLASS_NAME, "Transaction(TransactionType,Amount)");
            }
            try
            {
                // Passes type and amount through unchanged; this thread then waits for the
                // completion signal.
                backend.TransactionAsync(type, amount);
            }
            catch (System.Exception ex)
            {
                logger.log(Level.SEVERE, "Transaction Failed", ex);
                logger.exiting(CLASS_NAME, "Transaction");
                // Dispatch the exception.
                throw ex;
            }
            // Ensure at least 12 Minutes Timeout because Optimizer needs 10 Minutes Timeout
            if (WaitCommandComplete(720000) == false)
            {
                // A false wait result throws ApiTimeoutServer without reading
                // lastTransactionResponse.
                logger.log(Level.SEVERE, "Transaction Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Transaction");
                // Dispatch Local Read timed out or other error
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            if (lastTimException != null)
            {
                // The pending error is copied, cleared and then thrown.
                TimException lastTimExceptionCopy = lastTimException;
                lastTimException = null;
                logger.log(Level.SEVERE, "Transaction Failed", lastTimExceptionCopy);
                logger.exiting(CLASS_NAME, "Transaction");
                // Throw lastTimException
                throw lastTimExceptionCopy;
            }

            // Takes the stored response and nulls the field so the next transaction cannot return
            // it.
            TransactionResponse ret = lastTransactionResponse; 
            lastTransactionResponse = null;
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "Transaction", ret);
            }
            else
            {
                logger.exiting(CLASS_NAME, "Transaction");
            }
	        // Cleared only when the transaction has succeeded and its response has been taken.
	        RunningSyncRequest = RequestTypes.NoRequest;
	        return ret;
        }
    }
}
