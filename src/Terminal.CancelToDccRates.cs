/*
 * Gives each terminal command a blocking form and an Async form, and both forms share one backend.
 * A blocking form first writes its request type into RunningSyncRequest. It then starts the
 * backend's asynchronous call, waits in WaitCommandComplete, and reads and clears the shared
 * lastTimException and result fields. The matching notify method fills those fields before it
 * calls CommandCompleted. An Async form sets RunningRequest, may capture an AsyncOperation, and
 * returns at once; the notify method later raises the matching Completed event, and the
 * *CompletedThread methods run user handlers, log their exceptions, and reset m_RunningRequest.
 */
namespace SOLVEFEN.TimApi
{
    using SOLVEFEN.TimApi.Constants;
    using SOLVEFEN.TimApi.Utility.Logger;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;

    public partial class Terminal
    {
        /// <summary>
        /// Runs the BalanceCompleted handlers. The parameter is typed object so the method fits the
        /// SendOrPostCallback shape used by the other completion methods. The as-cast yields null
        /// if an argument of another type is passed.
        /// </summary>
        private void BalanceCompletedThread(object eventArgs)
        {
            BalanceCompletedEventArgs e = eventArgs as BalanceCompletedEventArgs;

            logger.entering(CLASS_NAME, "BalanceCompleted");

            //notify user App
            try
            {
                // Handlers run inside the try, so an exception thrown by user code is logged as
                // SEVERE and does not reach whoever delivered the completion.
                BalanceCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "BalanceCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Releases the async request slot for the next Async call, whether or not a handler
            // threw.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "BalanceCompleted");
        }


        /// <summary>
        /// Sends a cancel to the backend without touching RunningRequest or RunningSyncRequest. Any
        /// exception is logged and swallowed, so the caller never sees a cancel failure, unlike
        /// Connect.
        /// </summary>
        public void Cancel()
        {
            logger.entering(CLASS_NAME, "Cancel");

            try
            {
                backend.Cancel();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Cancel Failed", ex);
                logger.exiting(CLASS_NAME, "Cancel");
            }

            logger.exiting(CLASS_NAME, "Cancel");
        }


        /// <summary>
        /// Works like Cancel() but passes both flags unchanged to the backend. Failures are
        /// likewise logged and not rethrown.
        /// </summary>
        public void Cancel(bool silent, bool retainCard)
        {

            // Argument values go to the logger only at FINEST. At coarser levels only the entry is
            // recorded and no object array is built.
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "Cancel(silent,retainCard)",
                                new Object[] {silent, retainCard});
            else
                logger.entering(CLASS_NAME, "Cancel(silent,retainCard)");

            try
            {
                backend.Cancel(silent, retainCard);
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Cancel Failed", ex);
                logger.exiting(CLASS_NAME, "Cancel");
            }

            logger.exiting(CLASS_NAME, "Cancel");
        }


        /// <summary>
        /// Blocking form of ChangeSettingsAsync. It reuses the backend's asynchronous call, waits
        /// for notifyChangeSettingsCompleted to report back, and turns a reported failure into a
        /// thrown TimException.
        /// </summary>
        public void ChangeSettings(List<Setting> settings)
        {
            TimException ex;
            // Must be set before the backend call, because notifyChangeSettingsCompleted routes
            // the outcome to this waiting caller only if RunningSyncRequest already equals
            // ChangeSettings when it runs.
            RunningSyncRequest = RequestTypes.ChangeSettings;

            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "ChangeSettings(List<Setting>)",
                                new Object[] {settings});
            else
                logger.entering(CLASS_NAME, "ChangeSettings(List<Setting>)");

            try
            {
                // This only starts the request; the outcome comes back later through
                // notifyChangeSettingsCompleted.
                backend.ChangeSettingsAsync(settings);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ChangeSettings Failed", exception);
                logger.exiting(CLASS_NAME, "ChangeSettings");
                throw exception;
            }

            // A false result means no completion was signalled within the timeout passed here, and
            // it is reported as ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "ChangeSettings Timeout",
                           "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "ChangeSettings");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            else
            {
                // The error stored by the notify method is taken and the field cleared before
                // throwing, so a later blocking call does not see this stale failure.
                if (lastTimException != null)
                {
                    ex = lastTimException;
                    lastTimException = null;

                    logger.log(Level.SEVERE, "ChangeSettings Failed", ex);
                    logger.exiting(CLASS_NAME, "ChangeSettings");
                    throw ex;
                }
            }

            logger.exiting(CLASS_NAME, "ChangeSettings");

            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Starts a settings change and returns at once. The outcome arrives through the
        /// ChangeSettingsCompleted event, and only if someone is subscribed.
        /// </summary>
        public void ChangeSettingsAsync(List<Setting> settings)
        {
            // RunningRequest must name this request, or notifyChangeSettingsCompleted will not
            // raise ChangeSettingsCompleted for the completion.
            RunningRequest = RequestTypes.ChangeSettings;

            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "ChangeSettingsAsync(List<Setting>)",
                                new Object[] {settings});
            else
                logger.entering(CLASS_NAME, "ChangeSettingsAsync(List<Setting>)");

            // AsyncOperationManager.CreateOperation captures the caller's current
            // SynchronizationContext. Creating it before the backend call means it exists by the
            // time the completion is posted, so handlers run in that context, such as a UI thread.
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);

            try
            {
                backend.ChangeSettingsAsync(settings);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ChangeSettingsAsync Failed", exception);
                logger.exiting(CLASS_NAME, "ChangeSettingsAsync");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "ChangeSettingsAsync");
        }


        /// <summary>
        /// Backing delegate for ChangeSettingsCompleted. Keeping it in a field lets the notify code
        /// test it for null and lets the thread method invoke it directly.
        /// </summary>
        private ChangeSettingsCompletedEventHandler changeSettingsCompleted;
        public event ChangeSettingsCompletedEventHandler ChangeSettingsCompleted
        {
            add { changeSettingsCompleted += value; }
            remove { changeSettingsCompleted -= value; }
        }


        /// <summary>
        /// Receives a finished settings change from the backend, with exception null on success. It
        /// hands the outcome to a blocked ChangeSettings call or raises the async event, depending
        /// on which request slot names ChangeSettings.
        /// </summary>
        internal void notifyChangeSettingsCompleted(TimException exception)
        {
            // At FINEST the exception is recorded only as an entry argument. At other levels a
            // non-null exception is also logged as SEVERE.
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyChangeSettingsCompleted",
                                new Object[] {exception});
            else if (exception == null)
                       logger.entering(CLASS_NAME, "notifyChangeSettingsCompleted");
            else
            {
                   logger.entering(CLASS_NAME, "notifyChangeSettingsCompleted");
                   logger.log(Level.SEVERE,
                              "notifyChangeSettingsCompleted with exception", exception);
            }

            // The blocking slot is checked first, so if both slots name ChangeSettings, the
            // waiting caller gets the outcome and no event is raised.
            if (RunningSyncRequest == RequestTypes.ChangeSettings)
            {
                if (exception == null)
                    lastTimException = null;
                else
                    lastTimException = exception;

                // The error field is set before this call, so it is already in place when
                // ChangeSettings reads it after its wait returns.
                CommandCompleted();
            }
            else if (RunningRequest == RequestTypes.ChangeSettings)
                 {
                     if (changeSettingsCompleted != null)
                     {
                         // Posting through the captured AsyncOperation runs
                         // ChangeSettingsCompletedThread in that operation's
                         // SynchronizationContext and ends the operation. Otherwise the handlers
                         // run synchronously on the thread that called this notify method.
                         if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                             m_AsyncOp.
                                 PostOperationCompleted(new
                                     SendOrPostCallback(ChangeSettingsCompletedThread),
                                     new ChangeSettingsCompletedEventArgs(new
                                         RequestCompletedEventArgs(exception, RequestTypes.ChangeSettings)));
                         else
                             ChangeSettingsCompletedThread(new ChangeSettingsCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.ChangeSettings)));
                     }
                 }
            logger.exiting(CLASS_NAME, "notifyChangeSettingsCompleted");
        }


        /// <summary>
        /// Invokes the ChangeSettingsCompleted subscribers. Its object parameter matches
        /// SendOrPostCallback so that PostOperationCompleted can target it.
        /// </summary>
        private void ChangeSettingsCompletedThread(object eventArgs)
        {
            ChangeSettingsCompletedEventArgs e = eventArgs as ChangeSettingsCompletedEventArgs;

            logger.entering(CLASS_NAME, "ChangeSettings");

            //notify user App
            try
            {
                // Reached only after the notify method found the delegate non-null. A handler
                // exception is logged here and does not propagate to the notify caller.
                changeSettingsCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "ChangeSettingsCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Frees the async request slot once the handlers have returned, even if one of them
            // threw.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "ChangeSettingsCompleted");
        }


        /// <summary>
        /// Blocking commit built on backend.CommitAsync. It follows the same order as
        /// ChangeSettings: set the slot, start the call, wait, then rethrow any stored error.
        /// </summary>
        public void Commit()
        {
            TimException ex;
            // Set before starting the backend call so that notifyCommitCompleted sends the outcome
            // to this waiting caller.
            RunningSyncRequest = RequestTypes.Commit;

            logger.entering(CLASS_NAME, "Commit");

            try
            {
                backend.CommitAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "Commit Failed", exception);
                logger.exiting(CLASS_NAME, "Commit");
                throw exception;
            }

            // A false result means no completion was signalled in time, and it becomes an
            // ApiTimeoutServer TimException.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "Commit Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Commit");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            else
            {
                // The stored error is consumed and cleared, so it is thrown once and cannot leak
                // into the next blocking call.
                if (lastTimException != null)
                {
                    ex = lastTimException;
                    lastTimException = null;

                    logger.log(Level.SEVERE, "Commit Failed", ex);
                    logger.exiting(CLASS_NAME, "Commit");
                    throw ex;
                }
            }

            logger.exiting(CLASS_NAME, "Commit");

            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Starts a commit and returns immediately. The outcome is delivered through
        /// CommitCompleted.
        /// </summary>
        public void CommitAsync()
        {
            // Lets notifyCommitCompleted recognise the completion as belonging to an async
            // request.
            RunningRequest = RequestTypes.Commit;

            logger.entering(CLASS_NAME, "CommitAsync");

            // Captures the current SynchronizationContext for posting CommitCompleted, and must
            // happen before the backend can complete.
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);

            try
            {
                backend.CommitAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CommitAsync Failed", exception);
                logger.exiting(CLASS_NAME, "CommitAsync");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "CommitAsync");
        }


        /// <summary>
        /// Backing delegate for CommitCompleted, null while nobody is subscribed.
        /// </summary>
        private CommitCompletedEventHandler commitCompleted;
        public event CommitCompletedEventHandler CommitCompleted
        {
            add { commitCompleted += value; }
            remove { commitCompleted -= value; }
        }


        /// <summary>
        /// Receives a finished commit. It carries no payload besides the exception, which is null
        /// on success.
        /// </summary>
        internal void notifyCommitCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyCommitCompleted",
                                new Object[] {exception});
            else if (exception == null)
                       logger.entering(CLASS_NAME, "notifyCommitCompleted");
            else
            {
                   logger.entering(CLASS_NAME, "notifyCommitCompleted");
                   logger.log(Level.SEVERE,
                              "notifyCommitCompleted with exception", exception);
            }

            // The blocking slot wins over the async slot when both name Commit.
            if (RunningSyncRequest == RequestTypes.Commit)
            {
                if (exception == null)
                    lastTimException = null;
                else
                    lastTimException = exception;

                // lastTimException is updated before this call, so Commit reads the current
                // outcome once its wait returns.
                CommandCompleted();
            }
            else if (RunningRequest == RequestTypes.Commit)
                 {
                     if (commitCompleted != null)
                     {
                         // Posts through the captured AsyncOperation when one exists, so handlers
                         // run in the caller's context. Otherwise they run on the notifying
                         // thread.
                         if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                             m_AsyncOp.
                                 PostOperationCompleted(new
                                     SendOrPostCallback(CommitCompletedThread),
                                     new CommitCompletedEventArgs(new
                                         RequestCompletedEventArgs(exception, RequestTypes.Commit)));
                         else
                             CommitCompletedThread(new CommitCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Commit)));
                     }
                 }
            logger.exiting(CLASS_NAME, "notifyCommitCompleted");
        }


        /// <summary>
        /// Invokes the CommitCompleted subscribers. The as-cast yields null for an argument of
        /// another type.
        /// </summary>
        private void CommitCompletedThread(object eventArgs)
        {
            CommitCompletedEventArgs e = eventArgs as CommitCompletedEventArgs;

            logger.entering(CLASS_NAME, "Commit");

            //notify user App
            try
            {
                // User handler exceptions are logged, not rethrown.
                commitCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "CommitCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Clears the async slot after handlers finish, whatever their outcome.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "CommitCompleted");
        }


        /// <summary>
        /// Opens the backend connection. Unlike Cancel, a failure is logged and rethrown, and no
        /// request slot is set.
        /// </summary>
        public void Connect()
        {
            logger.entering(CLASS_NAME, "Connect");

            try
            {
                backend.Connect();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Connect Failed", ex);
                logger.exiting(CLASS_NAME, "Connect");
                throw ex;
            }

            logger.exiting(CLASS_NAME, "Connect");
        }


        /// <summary>
        /// Blocking counter query. For example, if notifyCounterRequestCompleted(null, list)
        /// arrives while RunningSyncRequest is CounterRequest, list is stored, the wait returns
        /// true, lastTimException is null, and list is returned. If notify(ex, list) arrives
        /// instead, only ex is stored, and this method throws it.
        /// </summary>
        public CounterList CounterRequest(CounterType type)
        {
            TimException ex;
            CounterList counterList;
            // Set before the backend call so that the completion is routed to this waiting caller
            // rather than to the event.
            RunningSyncRequest = RequestTypes.CounterRequest;

            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "CounterRequest(CounterType)",
                                new Object[] {type});
            else
                logger.entering(CLASS_NAME, "CounterRequest(CounterType)");

            try
            {
                backend.CounterRequestAsync(type);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CounterRequest Failed", exception);
                logger.exiting(CLASS_NAME, "CounterRequest");
                throw exception;
            }

            // A false result from the wait becomes an ApiTimeoutServer TimException, and no
            // counter list is returned.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "CounterRequest Timeout",
                           "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "CounterRequest");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            else
            {
                // A stored failure is consumed and thrown, and the list field is not read on that
                // path.
                if (lastTimException != null)
                {
                    ex = lastTimException;
                    lastTimException = null;

                    logger.log(Level.SEVERE, "CounterRequest Failed", ex);
                    logger.exiting(CLASS_NAME, "CounterRequest");
                    throw ex;
                }
            }

            // The list stored by the notify method is taken and the field cleared, so the same
            // list is never returned to two calls. It is null if the notify method delivered null
            // data.
            counterList = lastCounterRequestList;
            lastCounterRequestList = null;

            if (logger.isLoggable(Level.FINEST))
                logger.exiting(CLASS_NAME, "CounterRequest", counterList);
            else
                logger.exiting(CLASS_NAME, "CounterRequest");

            RunningSyncRequest = RequestTypes.NoRequest;

            return counterList;
        }


        /// <summary>
        /// Starts a counter query of the given type and returns at once. The list arrives in
        /// CounterRequestCompletedEventArgs.
        /// </summary>
        public void CounterRequestAsync(CounterType type)
        {
            RunningRequest = RequestTypes.CounterRequest;

            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "CounterRequestAsync(CounterType)",
                                new Object[] {type});
            else
                logger.entering(CLASS_NAME, "CounterRequestAsync(CounterType)");

            // Captures the caller's SynchronizationContext before the backend can complete, so the
            // event can be posted back to it.
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);

            try
            {
                backend.CounterRequestAsync(type);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CounterRequestAsync Failed", exception);
                logger.exiting(CLASS_NAME, "CounterRequestAsync");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "CounterRequestAsync");
        }


        /// <summary>
        /// Backing delegate for CounterRequestCompleted.
        /// </summary>
        private CounterRequestCompletedEventHandler counterRequestCompleted;
        public event CounterRequestCompletedEventHandler CounterRequestCompleted
        {
            add { counterRequestCompleted += value; }
            remove { counterRequestCompleted -= value; }
        }


        /// <summary>
        /// Receives the counter result. When the blocking slot matches, a success stores data and a
        /// failure stores only the exception, leaving lastCounterRequestList unset.
        /// </summary>
        internal void notifyCounterRequestCompleted(TimException exception, CounterList data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyCounterRequestCompleted",
                                new Object[] {exception, data});
            else if (exception == null)
                       logger.entering(CLASS_NAME, "notifyCounterRequestCompleted");
            else
            {
                   logger.entering(CLASS_NAME, "notifyCounterRequestCompleted");
                   logger.log(Level.SEVERE,
                              "notifyCounterRequestCompleted with exception", exception);
            }

            // Checked before the async slot, so a blocking CounterRequest takes precedence over an
            // event.
            if (RunningSyncRequest == RequestTypes.CounterRequest)
            {
                if (exception == null)
                {
                    lastTimException = null;
                    lastCounterRequestList = data;
                }
                else
                    lastTimException = exception;

                // Both fields are assigned before this call, so CounterRequest reads them only
                // after they are final.
                CommandCompleted();
            }
            else if (RunningRequest == RequestTypes.CounterRequest)
                 {
                     if (counterRequestCompleted != null)
                     {
                         // On the async path the data travels inside the event args, even when an
                         // exception is present, and is never placed in lastCounterRequestList.
                         if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                             m_AsyncOp.
                                 PostOperationCompleted(new
                                     SendOrPostCallback(CounterRequestCompletedThread),
                                     new CounterRequestCompletedEventArgs(new
                                         RequestCompletedEventArgs(exception, RequestTypes.CounterRequest), data));
                         else
                             CounterRequestCompletedThread(new CounterRequestCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.CounterRequest), data));
                     }
                 }
            logger.exiting(CLASS_NAME, "notifyCounterRequestCompleted");
        }


        /// <summary>
        /// Invokes the CounterRequestCompleted subscribers with the posted or directly passed
        /// arguments.
        /// </summary>
        private void CounterRequestCompletedThread(object eventArgs)
        {
            CounterRequestCompletedEventArgs e = eventArgs as CounterRequestCompletedEventArgs;

            logger.entering(CLASS_NAME, "CounterRequestCompleted");

            //notify user App
            try
            {
                // Handler exceptions are logged and do not reach the notifying thread.
                counterRequestCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "CounterRequestCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Frees the async slot after the handlers have run.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "CounterRequestCompleted");
        }


        /// <summary>
        /// Blocking deactivation that returns the DeactivateResponse delivered by
        /// notifyDeactivateCompleted, or throws a reported failure or a timeout.
        /// </summary>
        public DeactivateResponse Deactivate()
        {
            TimException ex;
            DeactivateResponse deactivateResponse;
            // Must precede the backend call so that notifyDeactivateCompleted routes the response
            // to this caller.
            RunningSyncRequest = RequestTypes.Deactivate;

            logger.entering(CLASS_NAME, "Deactivate");

            try
            {
                backend.DeactivateAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "Deactivate Failed", exception);
                logger.exiting(CLASS_NAME, "Deactivate");
                throw exception;
            }

            // Without a completion within the timeout, ApiTimeoutServer is thrown and no response
            // is returned.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "Deactivate Timeout",
                           "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "Deactivate");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            else
            {
                // The stored error is taken and cleared before it is thrown, so the next blocking
                // call starts clean.
                if (lastTimException != null)
                {
                    ex = lastTimException;
                    lastTimException = null;

                    logger.log(Level.SEVERE, "Deactivate Failed", ex);
                    logger.exiting(CLASS_NAME, "Deactivate");
                    throw ex;
                }
            }

            // The response is taken and the field cleared, so it is handed out once. It is null if
            // the notify method delivered null.
            deactivateResponse = lastDeactivateResponse;
            lastDeactivateResponse = null;

            if (logger.isLoggable(Level.FINEST))
                logger.exiting(CLASS_NAME, "Deactivate", deactivateResponse);
            else
                logger.exiting(CLASS_NAME, "Deactivate");

            RunningSyncRequest = RequestTypes.NoRequest;

            return deactivateResponse;
        }


        /// <summary>
        /// Starts a deactivation and returns at once. The response arrives in
        /// DeactivateCompletedEventArgs.
        /// </summary>
        public void DeactivateAsync()
        {
            RunningRequest = RequestTypes.Deactivate;

            logger.entering(CLASS_NAME, "DeactivateAsync");

            // The AsyncOperation is created before the backend call, so it is ready when the
            // completion is posted.
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);

            try
            {
                backend.DeactivateAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "DeactivateAsync Failed", exception);
                logger.exiting(CLASS_NAME, "DeactivateAsync");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "DeactivateAsync");
        }


        /// <summary>
        /// Backing delegate for DeactivateCompleted.
        /// </summary>
        private DeactivateCompletedEventHandler deactivateCompleted;
        public event DeactivateCompletedEventHandler DeactivateCompleted
        {
            add { deactivateCompleted += value; }
            remove { deactivateCompleted -= value; }
        }


        /// <summary>
        /// Receives a finished deactivation. On the blocking path a success stores data and a
        /// failure stores only the exception.
        /// </summary>
        internal void notifyDeactivateCompleted(TimException exception, DeactivateResponse data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyDeactivateCompleted",
                                new Object[] {exception, data});
            else if (exception == null)
                       logger.entering(CLASS_NAME, "notifyDeactivateCompleted");
            else
            {
                   logger.entering(CLASS_NAME, "notifyDeactivateCompleted");
                   logger.log(Level.SEVERE,
                              "notifyDeactivateCompleted with exception", exception);
            }

            // The blocking slot is checked before the async slot.
            if (RunningSyncRequest == RequestTypes.Deactivate)
            {
                if (exception == null)
                {
                    lastTimException = null;
                    lastDeactivateResponse = data;
                }
                else
                    lastTimException = exception;

                // Fields are assigned before this call, so Deactivate sees them after its wait.
                CommandCompleted();
            }
            else if (RunningRequest == RequestTypes.Deactivate)
                 {
                     if (deactivateCompleted != null)
                     {
                         // Uses the captured AsyncOperation when present, and otherwise raises the
                         // event synchronously on this thread.
                         if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                             m_AsyncOp.
                                 PostOperationCompleted(new
                                     SendOrPostCallback(DeactivateCompletedThread),
                                     new DeactivateCompletedEventArgs(new
                                         RequestCompletedEventArgs(exception, RequestTypes.Deactivate), data));
                         else
                             DeactivateCompletedThread(new DeactivateCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Deactivate), data));
                     }
                 }
            logger.exiting(CLASS_NAME, "notifyDeactivateCompleted");
        }


        /// <summary>
        /// Invokes the DeactivateCompleted subscribers.
        /// </summary>
        private void DeactivateCompletedThread(object eventArgs)
        {
            DeactivateCompletedEventArgs e = eventArgs as DeactivateCompletedEventArgs;

            logger.entering(CLASS_NAME, "DeactivateCompleted");

            //notify user App
            try
            {
                // A user handler that throws is logged; the exception is not propagated.
                deactivateCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "DeactivateCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Releases the async request slot after the handlers have finished.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "DeactivateCompleted");
        }


        /// <summary>
        /// Calls backend.Disconnect directly and does not wait for a completion, so
        /// RunningSyncRequest names Disconnect only while that call is running.
        /// </summary>
        public void Disconnect()
        {
            RunningSyncRequest = RequestTypes.Disconnect;

            logger.entering(CLASS_NAME, "Disconnect");

            try
            {
                // A failure here is logged and rethrown to the caller.
                backend.Disconnect();
            }
            catch (Exception ex)
            {
                logger.log(Level.SEVERE, "Disconnect Failed", ex);
                logger.exiting(CLASS_NAME, "Disconnect");
                throw ex;
            }

            logger.exiting(CLASS_NAME, "Disconnect");

            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Blocking request for DCC rates that returns the PrintData delivered by
        /// notifyDccRatesCompleted.
        /// </summary>
        public PrintData DccRates()
        {
            TimException ex;
            PrintData printData;
            // Set before the backend call so that the completion is routed to this waiting caller.
            RunningSyncRequest = RequestTypes.DccRates;

            logger.entering(CLASS_NAME, "DccRates");

            try
            {
                backend.DccRatesAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "DccRates Failed", exception);
                logger.exiting(CLASS_NAME, "DccRates");
                throw exception;
            }

            // No completion within the timeout leads to ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "DccRates Timeout",
                           "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "DccRates");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            else
            {
                // A stored failure is consumed and thrown before any print data is read.
                if (lastTimException != null)
                {
                    ex = lastTimException;
                    lastTimException = null;

                    logger.log(Level.SEVERE, "Activate Failed", ex);
                    logger.exiting(CLASS_NAME, "Activate");
                    throw ex;
                }
            }

            // The print data is taken and the field cleared so that it is returned once. It is
            // null if the notify method delivered null.
            printData = lastPrintData;
            lastPrintData = null;

            if (logger.isLoggable(Level.FINEST))
                logger.exiting(CLASS_NAME, "DccRates", printData);
            else
                logger.exiting(CLASS_NAME, "DccRates");

            RunningSyncRequest = RequestTypes.NoRequest;

            return printData;
        }


        /// <summary>
        /// Starts a DCC rates request and returns at once. The PrintData arrives in
        /// DccRatesCompletedEventArgs.
        /// </summary>
        public void DccRatesAsync()
        {
            RunningRequest = RequestTypes.DccRates;

            logger.entering(CLASS_NAME, "DccRatesAsync");

            // Captures the caller's SynchronizationContext before the backend can report back.
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);

            try
            {
                backend.DccRatesAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "DccRatesAsync Failed", exception);
                logger.exiting(CLASS_NAME, "DccRatesAsync");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "DccRatesAsync");
        }


        /// <summary>
        /// Backing delegate for DccRatesCompleted.
        /// </summary>
        private DccRatesCompletedEventHandler dccRatesCompleted;
        public event DccRatesCompletedEventHandler DccRatesCompleted
        {
            add { dccRatesCompleted += value; }
            remove { dccRatesCompleted -= value; }
        }


        /// <summary>
        /// Receives the DCC rates result. On the blocking path, success stores data in
        /// lastPrintData and failure stores only the exception.
        /// </summary>
        internal void notifyDccRatesCompleted(TimException exception, PrintData data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering(CLASS_NAME, "notifyDccRatesCompleted",
                                new Object[] {exception, data});
            else if (exception == null)
                       logger.entering(CLASS_NAME, "notifyDccRatesCompleted");
            else
            {
                   logger.entering(CLASS_NAME, "notifyDccRatesCompleted");
                   logger.log(Level.SEVERE,
                              "notifyDccRatesCompleted with exception", exception);
            }

            // Takes precedence over the async slot when both name DccRates.
            if (RunningSyncRequest == RequestTypes.DccRates)
            {
                if (exception == null)
                {
                    lastTimException = null;
                    lastPrintData = data;
                }
                else
                    lastTimException = exception;

                // Fields are assigned before this call, so DccRates reads the final values after
                // its wait.
                CommandCompleted();
            }
            else if (RunningRequest == RequestTypes.DccRates)
                 {
                     if (dccRatesCompleted != null)
                     {
                         // Posts through the AsyncOperation when one was captured, so handlers run
                         // in the caller's context. Otherwise it calls DccRatesCompletedThread
                         // directly.
                         if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                             m_AsyncOp.
                                 PostOperationCompleted(new
                                     SendOrPostCallback(DccRatesCompletedThread),
                                     new DccRatesCompletedEventArgs(new
                                         RequestCompletedEventArgs(exception, RequestTypes.DccRates), data));
                         else
                             DccRatesCompletedThread(new DccRatesCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.DccRates), data));
                     }
                 }
            logger.exiting(CLASS_NAME, "notifyDccRatesCompleted");
        }


        /// <summary>
        /// Invokes the DccRatesCompleted subscribers with the event args built by the notify
        /// method.
        /// </summary>
        private void DccRatesCompletedThread(object eventArgs)
        {
            DccRatesCompletedEventArgs e = eventArgs as DccRatesCompletedEventArgs;

            logger.entering(CLASS_NAME, "DccRatesCompleted");

            //notify user App
            try
            {
                // Handler exceptions are logged rather than rethrown.
                dccRatesCompleted(this, e);
            }
            catch (Exception ex)
            {
                // allow failure in user application.
                logger.log(Level.SEVERE, "DccRatesCompleted " +
                                         "Failed in UserApplication", ex);
            }

            // Frees the async slot for the next Async request once the handlers are done.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "DccRatesCompleted");
        }

    }
}
