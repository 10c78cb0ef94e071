using System;
using System.Threading;
using System.ComponentModel;
using SOLVEFEN.TimApi.Utility.Logger;


namespace  SOLVEFEN.TimApi
{
    using ResultCode = Constants.ResultCode;

    public partial class Terminal {

        /// <summary>
        ///  HardwareInformation sync method
        /// </summary>
        public HardwareInformationResponse HardwareInformation()
        {
            // The sync request type is set before the backend call so that a completion arriving
            // on another thread, even one raised while the backend call is still running, goes
            // into the wait path in notifyHardwareInformationCompleted. While this value is set,
            // the HardwareInformationCompleted event is not raised.
            RunningSyncRequest = RequestTypes.HardwareInformation;

            logger.entering(CLASS_NAME, "HardwareInformation");
            // Perform a backend.HardwareInformation using the backends Synchronized Method
            try {
                // perform an synced call of the backend HardwareInformation method, this will start the operation
                backend.HardwareInformationAsync ();
            } catch(Exception e) {
                // Only a failure to start the operation lands here. Failures reported on
                // completion arrive later through lastTimException.
                logger.log(Level.SEVERE, "HardwareInformation Failed", e);
                logger.exiting(CLASS_NAME, "HardwareInformation");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // 720000 ms is 12 minutes. If no completion arrives in that time, the caller gets
                // ApiTimeoutServer, whatever the terminal is still doing.
                logger.log (Level.SEVERE, "HardwareInformation Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "HardwareInformation");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // lastTimException was cleared just above so that a later sync call does not see
                // this failure again.
                logger.log (Level.SEVERE, "HardwareInformation Failed", timeEx);
                logger.exiting (CLASS_NAME, "HardwareInformation");
                throw timeEx;
            }

            // get the result data
            HardwareInformationResponse resultData = lastHardwareInformation;
            // reset the local value
            lastHardwareInformation = null;
            // lastHardwareInformation was cleared after reading so that each response is returned
            // once. The response itself goes into the trace only at FINEST.
            if(logger.isLoggable(Level.FINEST))
                logger.exiting (CLASS_NAME, "HardwareInformation", resultData);
            else
                logger.exiting (CLASS_NAME, "HardwareInformation");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
            // deliver the data
            return resultData;
        }

        /// <summary>
        /// HardwareInformation async method 
        /// </summary>
        public void HardwareInformationAsync(){
            // enter request
            RunningRequest = RequestTypes.HardwareInformation;
            // RunningRequest is set before the backend call so the notify method accepts the
            // completion. It is reset to NoRequest in HardwareInformationCompletedThread after the
            // user handler has run. The AsyncOperation is also created before the call, capturing
            // the caller's current SynchronizationContext, and each async call replaces the
            // previous m_AsyncOp. This method returns once the backend call has started.
            logger.entering (CLASS_NAME, "HardwareInformationAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend HardwareInformation method, this will start the operation
            try {
                // A completion may already fire during this call, which is why RunningRequest and
                // m_AsyncOp are prepared above it.
                backend.HardwareInformationAsync ();
            } catch(Exception e) {
                logger.log (Level.SEVERE, "HardwareInformationAsync Failed", e);
                logger.exiting (CLASS_NAME, "HardwareInformationAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "HardwareInformationAsync");
        }

        /// <summary>
        /// Event is raised if the HardwareInformation was complete
        /// </summary>
        private HardwareInformationCompletedEventHandler hardwareInformationCompleted;
        /// <summary>
        /// The custom accessors use a lock-free compare-and-swap loop instead of a lock. Delegates
        /// are immutable, so Delegate.Combine builds a new invocation list. The swap only succeeds
        /// if the field still holds the list it was built from; otherwise the loop retries with the
        /// value another thread wrote.
        /// </summary>
        public event HardwareInformationCompletedEventHandler HardwareInformationCompleted
        {
            add
            {
                HardwareInformationCompletedEventHandler newEvent = hardwareInformationCompleted;
                HardwareInformationCompletedEventHandler oldEvent;
                do
                {
                    // The loop test casts to object so it compares references, which is what
                    // CompareExchange reports. The delegate == operator compares invocation lists
                    // by content and could end the loop on a list that was never swapped in.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of hardwareInformationCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref hardwareInformationCompleted, (HardwareInformationCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            // Removing a handler that is not subscribed yields the same list, so the swap succeeds
            // at once and nothing changes. Removing the last handler leaves the field null, and
            // later completions are then not forwarded.
            remove
            {
                HardwareInformationCompletedEventHandler newEvent = hardwareInformationCompleted;
                HardwareInformationCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of hardwareInformationCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref hardwareInformationCompleted, (HardwareInformationCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// Called when the backend finishes HardwareInformation, possibly on a worker thread. A
        /// running sync request takes precedence: the outcome goes to the waiting sync method and
        /// the event is not raised. Otherwise the event is raised only if an async
        /// HardwareInformation is running and a handler is subscribed; any other completion is
        /// logged and dropped. With an AsyncOperation, PostOperationCompleted queues the handler on
        /// the captured context and ends that operation.
        /// </summary>
        internal void notifyHardwareInformationCompleted(TimException exception, HardwareInformationResponse data)
        {
            // At FINEST the exception, which may be null, goes into the entry trace. Below FINEST
            // a non-null exception is logged as SEVERE on its own.
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyHardwareInformationCompleted", exception);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyHardwareInformationCompleted");
                logger.log (Level.SEVERE, "notifyHardwareInformationCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyHardwareInformationCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.HardwareInformation)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request, deliver the data
                    lastTimException = null;
                    // The outcome fields are written before CommandCompleted releases the waiter,
                    // so the sync method finds them set when the wait returns. On failure the data
                    // field is left untouched, because the sync method throws before reading it.
                    lastHardwareInformation = data;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.HardwareInformation && hardwareInformationCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(HardwareInformationCompletedThread, new HardwareInformationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.HardwareInformation), data));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        HardwareInformationCompletedThread(new HardwareInformationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.HardwareInformation), data));
                    }
                }
            // Reached on every path, including when the completion matched no running request.
            logger.exiting (CLASS_NAME, "notifyHardwareInformationCompleted");
        }

        /// <summary>
        /// Generic thread launch the HardwareInformationCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with HardwareInformationCompletedEventArgs</param>
        private void HardwareInformationCompletedThread(object eventArgs)
        {
            // The as cast gives null for any other argument type. Both calls in
            // notifyHardwareInformationCompleted pass HardwareInformationCompletedEventArgs. When
            // posted, this runs in the captured synchronization context; otherwise it runs on the
            // thread that delivered the completion.
            HardwareInformationCompletedEventArgs data = eventArgs as HardwareInformationCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "HardwareInformation");
            // Exceptions from the user's handler are caught and logged so they do not unwind into
            // the backend or into the synchronization context that ran this.
            try {
                // call the eventHandler of the user
                this.hardwareInformationCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "HardwareInformationCompleted Failed in UserApplication", e);
            }
            // The backing field is reset after the handler returns or throws, which ends the async
            // request.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "HardwareInformationCompleted");
        }

        /// <summary>
        /// InitTransaction sync method
        /// </summary>
        public CardData InitTransaction(bool displayAmount, Amount amount)
        {
            // This is set first for the same routing as in HardwareInformation:
            // notifyInitTransactionCompleted then hands the card data to this wait instead of
            // raising InitTransactionCompleted. displayAmount and amount are passed to the backend
            // unchanged.
            RunningSyncRequest = RequestTypes.InitTransaction;

            logger.entering(CLASS_NAME, "InitTransaction");
            // Perform a backend.InitTransaction using the backends Synchronized Method
            try {
                // perform an synced call of the backend InitTransaction method, this will start the operation
                backend.InitTransactionAsync (displayAmount, amount);
            } catch(Exception e) {
                // Only a failure to start the operation lands here.
                logger.log (Level.SEVERE, "InitTransaction Failed", e);
                logger.exiting (CLASS_NAME, "InitTransaction");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // The same 12-minute limit (720000 ms) as the other sync commands.
                logger.log (Level.SEVERE, "InitTransaction Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "InitTransaction");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // The exception was taken out of lastTimException before rethrowing so the next
                // sync call starts without it.
                logger.log (Level.SEVERE, "InitTransaction Failed", timeEx);
                logger.exiting (CLASS_NAME, "InitTransaction");
                throw timeEx;
            }

            // get the result data
            CardData resultData = lastInitTransactionInformation;
            // reset the local value
            lastInitTransactionInformation = null;
            // lastInitTransactionInformation was cleared just above, so each CardData is returned
            // once. Unlike HardwareInformation, the result is never written to the trace.
            logger.exiting (CLASS_NAME, "InitTransaction");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
            // deliver the data
            return resultData;
        }

        /// <summary>
        /// InitTransaction async method 
        /// </summary>
        public void InitTransactionAsync(bool displayAmount, Amount amount){
            // enter request
            RunningRequest = RequestTypes.InitTransaction;
            // The order matches HardwareInformationAsync: RunningRequest and m_AsyncOp must be in
            // place before the backend can complete.
            logger.entering (CLASS_NAME, "InitTransactionAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend InitTransaction method, this will start the operation
            try {
                backend.InitTransactionAsync (displayAmount, amount);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "InitTransactionAsync Failed", e);
                logger.exiting (CLASS_NAME, "InitTransactionAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "InitTransactionAsync");
        }

        /// <summary>
        /// Event is raised if the InitTransaction was complete
        /// </summary>
        private InitTransactionCompletedEventHandler initTransactionCompleted;
        /// <summary>
        /// This uses the same compare-and-swap subscription loop as HardwareInformationCompleted,
        /// applied to initTransactionCompleted.
        /// </summary>
        public event InitTransactionCompletedEventHandler InitTransactionCompleted
        {
            add
            {
                InitTransactionCompletedEventHandler newEvent = initTransactionCompleted;
                InitTransactionCompletedEventHandler oldEvent;
                do
                {
                    // The reference comparison in the loop test decides whether this thread's swap
                    // took effect.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of initTransactionCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref initTransactionCompleted, (InitTransactionCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                InitTransactionCompletedEventHandler newEvent = initTransactionCompleted;
                InitTransactionCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of initTransactionCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref initTransactionCompleted, (InitTransactionCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// A running sync InitTransaction takes precedence over the event. The event goes only to
        /// subscribers of an async InitTransaction, and other completions are dropped.
        /// </summary>
        internal void notifyInitTransactionCompleted(TimException exception, CardData data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyInitTransactionCompleted", exception);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyInitTransactionCompleted");
                logger.log (Level.SEVERE, "notifyInitTransactionCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyInitTransactionCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.InitTransaction)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request, deliver the data
                    lastTimException = null;
                    // The data is stored before CommandCompleted wakes the waiting InitTransaction
                    // call.
                    lastInitTransactionInformation = data;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.InitTransaction && initTransactionCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(InitTransactionCompletedThread, new InitTransactionCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.InitTransaction), data));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        InitTransactionCompletedThread(new InitTransactionCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.InitTransaction), data));
                    }
                }
            logger.exiting (CLASS_NAME, "notifyInitTransactionCompleted");
        }

        /// <summary>
        /// Generic thread launch the InitTransactionCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with InitTransactionCompletedEventArgs</param>
        private void InitTransactionCompletedThread(object eventArgs)
        {
            // The argument comes from notifyInitTransactionCompleted, either posted to the
            // captured context or passed directly.
            InitTransactionCompletedEventArgs data = eventArgs as InitTransactionCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "InitTransaction");
            // A failing user handler is logged and does not stop the request reset below.
            try {
                // call the eventHandler of the user
                this.initTransactionCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "InitTransactionCompleted Failed in UserApplication", e);
            }
            // The reset comes after the handler, so the async InitTransaction counts as running
            // until its handler has finished.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "InitTransactionCompleted");
        }


        /// <summary>
        /// Login sync method
        /// </summary>
        public void Login()
        {
            // Login has no result. Success means a completion without an exception arrived within
            // the wait.
            RunningSyncRequest = RequestTypes.Login;

            logger.entering(CLASS_NAME, "Login");
            // Perform a backend.Login using the backends Synchronized Method
            try {
                // perform an synced call of the backend Login method, this will start the operation
                backend.LoginAsync ();
            } catch(Exception e) {
                // Only a failure to start the login lands here.
                logger.log (Level.SEVERE, "Login Failed", e);
                logger.exiting (CLASS_NAME, "Login");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // 720000 ms, that is 12 minutes, without a completion.
                logger.log (Level.SEVERE, "Login Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "Login");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // lastTimException was cleared before rethrowing so the next sync call does not
                // inherit this failure.
                logger.log (Level.SEVERE, "Login Failed", timeEx);
                logger.exiting (CLASS_NAME, "Login");
                throw timeEx;
            }

            // There is no data field to read or clear, because notifyLoginCompleted only carries
            // an exception.
            logger.exiting (CLASS_NAME, "Login");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Login async method 
        /// </summary>
        public void LoginAsync(){
            // enter request
            RunningRequest = RequestTypes.Login;
            // RunningRequest is set before the backend call so an early completion is already
            // recognised as Login.
            logger.entering (CLASS_NAME, "LoginAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend Login method, this will start the operation
            try {
                backend.LoginAsync ();
            } catch(Exception e) {
                logger.log (Level.SEVERE, "LoginAsync Failed", e);
                logger.exiting (CLASS_NAME, "LoginAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "LoginAsync");
        }

        /// <summary>
        /// Event is raised if the Login was complete
        /// </summary>
        private LoginCompletedEventHandler loginCompleted;
        /// <summary>
        /// This is the same lock-free subscription loop as the other completion events, applied to
        /// loginCompleted.
        /// </summary>
        public event LoginCompletedEventHandler LoginCompleted
        {
            add
            {
                LoginCompletedEventHandler newEvent = loginCompleted;
                LoginCompletedEventHandler oldEvent;
                do
                {
                    // The retry uses whatever list CompareExchange found, so concurrent
                    // subscriptions are never lost.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of loginCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref loginCompleted, (LoginCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                LoginCompletedEventHandler newEvent = loginCompleted;
                LoginCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of loginCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref loginCompleted, (LoginCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// Only the exception is delivered. A null exception means the login succeeded.
        /// </summary>
        internal void notifyLoginCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyLoginCompleted", exception);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyLoginCompleted");
                logger.log (Level.SEVERE, "notifyLoginCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyLoginCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.Login)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request
                    lastTimException = null;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.Login && loginCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(LoginCompletedThread, new LoginCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Login)));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        LoginCompletedThread(new LoginCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Login)));
                    }
                }
            logger.exiting (CLASS_NAME, "notifyLoginCompleted");
        }

        /// <summary>
        /// Generic thread launch the LoginCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with LoginCompletedEventArgs</param>
        private void LoginCompletedThread(object eventArgs)
        {
            // The args come only from notifyLoginCompleted.
            LoginCompletedEventArgs data = eventArgs as LoginCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "Login");
            // User handler exceptions are contained here.
            try {
                // call the eventHandler of the user
                this.loginCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "LoginCompleted Failed in UserApplication", e);
            }
            // Cleared after the handler, whether it returned or threw.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "LoginCompleted");
        }


        /// <summary>
        /// Logout sync method
        /// </summary>
        public void Logout()
        {
            // Like Login, Logout returns nothing, and success is the absence of an exception after
            // the wait.
            RunningSyncRequest = RequestTypes.Logout;

            logger.entering(CLASS_NAME, "Logout");
            // Perform a backend.Logout using the backends Synchronized Method
            try {
                // perform an synced call of the backend Logout method, this will start the operation
                backend.LogoutAsync ();
            } catch(Exception e) {
                // Only a failure to start the logout lands here.
                logger.log (Level.SEVERE, "Logout Failed", e);
                logger.exiting (CLASS_NAME, "Logout");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // The 720000 ms (12 minute) limit elapsed.
                logger.log (Level.SEVERE, "Logout Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "Logout");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // The exception was cleared first so it is thrown once only.
                logger.log (Level.SEVERE, "Logout Failed", timeEx);
                logger.exiting (CLASS_NAME, "Logout");
                throw timeEx;
            }

            // There is no result to clear; notifyLogoutCompleted only carries an exception.
            logger.exiting (CLASS_NAME, "Logout");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Logout async method 
        /// </summary>
        public void LogoutAsync(){
            // enter request
            RunningRequest = RequestTypes.Logout;
            // RunningRequest and m_AsyncOp are prepared before the backend call, as in the other
            // async methods.
            logger.entering (CLASS_NAME, "LogoutAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend Logout method, this will start the operation
            try {
                backend.LogoutAsync ();
            } catch(Exception e) {
                logger.log (Level.SEVERE, "LogoutAsync Failed", e);
                logger.exiting (CLASS_NAME, "LogoutAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "LogoutAsync");
        }

        /// <summary>
        /// Event is raised if the Logout was complete
        /// </summary>
        private LogoutCompletedEventHandler logoutCompleted;
        /// <summary>
        /// This is the same compare-and-swap event pattern, applied to logoutCompleted.
        /// </summary>
        public event LogoutCompletedEventHandler LogoutCompleted
        {
            add
            {
                LogoutCompletedEventHandler newEvent = logoutCompleted;
                LogoutCompletedEventHandler oldEvent;
                do
                {
                    // The reference comparison in the loop test tells whether this thread's swap
                    // took effect.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of logoutCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref logoutCompleted, (LogoutCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                LogoutCompletedEventHandler newEvent = logoutCompleted;
                LogoutCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of logoutCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref logoutCompleted, (LogoutCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// A running sync Logout receives the outcome; otherwise it goes to LogoutCompleted
        /// subscribers of an async Logout, or is dropped.
        /// </summary>
        internal void notifyLogoutCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyLogoutCompleted", exception);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyLogoutCompleted");
                logger.log (Level.SEVERE, "notifyLogoutCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyLogoutCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.Logout)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request
                    lastTimException = null;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.Logout && logoutCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(LogoutCompletedThread, new LogoutCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Logout)));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        LogoutCompletedThread(new LogoutCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Logout)));
                    }
                }
            logger.exiting (CLASS_NAME, "notifyLogoutCompleted");
        }

        /// <summary>
        /// Generic thread launch the LogoutCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with LogoutCompletedEventArgs</param>
        private void LogoutCompletedThread(object eventArgs)
        {
            // The args come only from notifyLogoutCompleted.
            LogoutCompletedEventArgs data = eventArgs as LogoutCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "Logout");
            // Handler exceptions are logged, not propagated.
            try {
                // call the eventHandler of the user
                this.logoutCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "LogoutCompleted Failed in UserApplication", e);
            }
            // The async request ends only after the user handler has run.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "LogoutCompleted");
        }


        /// <summary>
        /// Reboot sync method
        /// </summary>
        public void Reboot()
        {
            // Reboot returns nothing. The completion only reports whether it failed, within the
            // same 12-minute wait as the other commands.
            RunningSyncRequest = RequestTypes.Reboot;

            logger.entering(CLASS_NAME, "Reboot");
            // Perform a backend.Reboot using the backends Synchronized Method
            try {
                // perform an synced call of the backend Reboot method, this will start the operation
                backend.RebootAsync ();
            } catch(Exception e) {
                // Only a failure to start the reboot lands here.
                logger.log (Level.SEVERE, "Reboot Failed", e);
                logger.exiting (CLASS_NAME, "Reboot");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // No completion arrived within 720000 ms.
                logger.log (Level.SEVERE, "Reboot Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "Reboot");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // lastTimException was cleared before rethrowing so the next sync call starts
                // clean.
                logger.log (Level.SEVERE, "Reboot Failed", timeEx);
                logger.exiting (CLASS_NAME, "Reboot");
                throw timeEx;
            }

            // There is no result field to clear for Reboot.
            logger.exiting (CLASS_NAME, "Reboot");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
        }


        /// <summary>
        /// Reboot async method 
        /// </summary>
        public void RebootAsync(){
            // enter request
            RunningRequest = RequestTypes.Reboot;
            // The request type and AsyncOperation are set up before the backend call so an early
            // completion is not dropped.
            logger.entering (CLASS_NAME, "RebootAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend Reboot method, this will start the operation
            try {
                backend.RebootAsync ();
            } catch(Exception e) {
                logger.log (Level.SEVERE, "RebootAsync Failed", e);
                logger.exiting (CLASS_NAME, "RebootAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "RebootAsync");
        }

        /// <summary>
        /// Event is raised if the Reboot was complete
        /// </summary>
        private RebootCompletedEventHandler rebootCompleted;
        /// <summary>
        /// This is the same lock-free subscription loop as the other events, applied to
        /// rebootCompleted.
        /// </summary>
        public event RebootCompletedEventHandler RebootCompleted
        {
            add
            {
                RebootCompletedEventHandler newEvent = rebootCompleted;
                RebootCompletedEventHandler oldEvent;
                do
                {
                    // The retry uses the list another thread installed.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of rebootCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref rebootCompleted, (RebootCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                RebootCompletedEventHandler newEvent = rebootCompleted;
                RebootCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of rebootCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref rebootCompleted, (RebootCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// A running sync Reboot receives the outcome; otherwise it goes to RebootCompleted
        /// subscribers of an async Reboot, or is dropped.
        /// </summary>
        internal void notifyRebootCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyRebootCompleted", exception);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyRebootCompleted");
                logger.log (Level.SEVERE, "notifyRebootCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyRebootCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.Reboot)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request
                    lastTimException = null;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.Reboot && rebootCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(RebootCompletedThread, new RebootCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Reboot)));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        RebootCompletedThread(new RebootCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Reboot)));
                    }
                }
            logger.exiting (CLASS_NAME, "notifyRebootCompleted");
        }

        /// <summary>
        /// Generic thread launch the RebootCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with RebootCompletedEventArgs</param>
        private void RebootCompletedThread(object eventArgs)
        {
            // The args come only from notifyRebootCompleted.
            RebootCompletedEventArgs data = eventArgs as RebootCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "Reboot");
            // Handler exceptions are logged so they do not reach the backend or the
            // synchronization context.
            try {
                // call the eventHandler of the user
                this.rebootCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "RebootCompleted Failed in UserApplication", e);
            }
            // The request is reset after the handler has returned or thrown.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "RebootCompleted");
        }

        /// <summary>
        ///  Reconciliation sync method
        /// </summary>
        public ReconciliationResponse Reconciliation()
        {
            // Set first so notifyReconciliationCompleted hands the response to this wait instead
            // of raising ReconciliationCompleted.
            RunningSyncRequest = RequestTypes.Reconciliation;

            logger.entering(CLASS_NAME, "Reconciliation");
            // Perform a backend.Reconciliation using the backends Synchronized Method
            try {
                // perform an synced call of the backend Reconciliation method, this will start the operation
                backend.ReconciliationAsync ();
            } catch(Exception e) {
                // Only a failure to start the reconciliation lands here.
                logger.log (Level.SEVERE, "Reconciliation Failed", e);
                logger.exiting (CLASS_NAME, "Reconciliation");
                throw e;
            }

            // wait until the completed event is fired, CommandComplete() will be fired
            if(!WaitCommandComplete (720000))
            {
                // 720000 ms is 12 minutes.
                logger.log (Level.SEVERE, "Reconciliation Timeout", "WaitCommandComplete");
                logger.exiting (CLASS_NAME, "Reconciliation");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }
            // check if the event has delivered an exception
            if(lastTimException!=null){
                // yes, get the exception
                var timeEx = lastTimException;
                // reset the local value
                lastTimException = null;
                // The exception was cleared before rethrowing so it is not reported twice.
                logger.log (Level.SEVERE, "Reconciliation Failed", timeEx);
                logger.exiting (CLASS_NAME, "Reconciliation");
                throw timeEx;
            }

            // get the result data
            ReconciliationResponse resultData = lastReconciliationResponse;
            // reset the local value
            lastReconciliationResponse = null;
            // lastReconciliationResponse was cleared after reading so each response is returned
            // once. It is traced only at FINEST.
            if(logger.isLoggable(Level.FINEST))
                logger.exiting (CLASS_NAME, "Reconciliation", resultData);
            else
                logger.exiting (CLASS_NAME, "Reconciliation");
            // reset the request ids
            RunningSyncRequest = RequestTypes.NoRequest;
            // deliver the data
            return resultData;
        }

        /// <summary>
        /// Reconciliation async method 
        /// </summary>
        public void ReconciliationAsync(){
            // enter request
            RunningRequest = RequestTypes.Reconciliation;
            // RunningRequest and m_AsyncOp must exist before the backend call, which may complete
            // at once.
            logger.entering (CLASS_NAME, "ReconciliationAsync");

            // prepare the AsyncOp
            if (UseAsyncOperationInSyncContext)
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            // perform an asynced call of the backend Reconciliation method, this will start the operation
            try {
                backend.ReconciliationAsync ();
            } catch(Exception e) {
                logger.log (Level.SEVERE, "ReconciliationAsync Failed", e);
                logger.exiting (CLASS_NAME, "ReconciliationAsync");
                throw e;
            }
            logger.exiting (CLASS_NAME, "ReconciliationAsync");
        }

        /// <summary>
        /// Event is raised if the Reconciliation was complete
        /// </summary>
        private ReconciliationCompletedEventHandler reconciliationCompleted;
        /// <summary>
        /// This is the same compare-and-swap subscription loop as the other completion events,
        /// applied to reconciliationCompleted.
        /// </summary>
        public event ReconciliationCompletedEventHandler ReconciliationCompleted
        {
            add
            {
                ReconciliationCompletedEventHandler newEvent = reconciliationCompleted;
                ReconciliationCompletedEventHandler oldEvent;
                do
                {
                    // The reference comparison in the loop test decides whether this thread's swap
                    // took effect.
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of reconciliationCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref reconciliationCompleted, (ReconciliationCompletedEventHandler)Delegate.Combine(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                ReconciliationCompletedEventHandler newEvent = reconciliationCompleted;
                ReconciliationCompletedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    // Restart the CompareExchange because a different thread has changed the value of reconciliationCompleted
                    newEvent = System.Threading.Interlocked.CompareExchange(ref reconciliationCompleted, (ReconciliationCompletedEventHandler)Delegate.Remove(oldEvent, value), oldEvent);
                } while ((object)newEvent != (object)oldEvent);
            }
        }


        /// <summary>
        /// Unlike the other notify methods, the FINEST trace here records both the exception and
        /// the response. A running sync Reconciliation takes precedence over the event.
        /// </summary>
        internal void notifyReconciliationCompleted(TimException exception, ReconciliationResponse data)
        {
            if (logger.isLoggable(Level.FINEST))
                logger.entering (CLASS_NAME, "notifyReconciliationCompleted", exception, data);
            else if (exception != null){
                logger.entering (CLASS_NAME, "notifyReconciliationCompleted");
                logger.log (Level.SEVERE, "notifyReconciliationCompleted with exception", exception);

            } else
                logger.entering (CLASS_NAME, "notifyReconciliationCompleted");
            // check if the request name is the same as the running request, we received an event about a different command
            if (RunningSyncRequest == RequestTypes.Reconciliation)
            {
                // inform the sync wait handler
                if (exception == null)
                {
                    // no error in request, deliver the data
                    lastTimException = null;
                    // The response is stored before CommandCompleted releases the waiting
                    // Reconciliation call.
                    lastReconciliationResponse = data;
                }
                else
                {
                    // there was an error in request, deliver the Exception
                    lastTimException = exception;
                }
                // let the WaitCommandComplete know that the response was recived
                CommandCompleted();
            }
            else
                // check if the request name is the same as the running, if the async has started and there is a handler to forward the event
                if (RunningRequest == RequestTypes.Reconciliation && reconciliationCompleted!=null)
                {
                    // check if AsyncOp was instantiated
                    if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                    {
                        // ** use the AsyncOperation ** , this will fire the Event in the Synchronization Context (UI main thread)
                        //                               with the given additional info
                        m_AsyncOp.PostOperationCompleted(ReconciliationCompletedThread, new ReconciliationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Reconciliation), data));
                    }
                    else
                    {
                        // directly inform the eventhandler
                        ReconciliationCompletedThread(new ReconciliationCompletedEventArgs(new RequestCompletedEventArgs(exception, RequestTypes.Reconciliation), data));
                    }
                }
            logger.exiting (CLASS_NAME, "notifyReconciliationCompleted");
        }

        /// <summary>
        /// Generic thread launch the ReconciliationCompleted within the syncronization context
        /// </summary>
        /// <param name="eventArgs">Data of the event, forwarded with ReconciliationCompletedEventArgs</param>
        private void ReconciliationCompletedThread(object eventArgs)
        {
            // The args come only from notifyReconciliationCompleted.
            ReconciliationCompletedEventArgs data = eventArgs as ReconciliationCompletedEventArgs;
            // inform the synchronized event receiver about the event
            logger.entering (CLASS_NAME, "ReconciliationCompleted");
            // Exceptions from the user's handler are caught so the request still resets below.
            try {
                // call the eventHandler of the user
                this.reconciliationCompleted(this, data);
            } catch(Exception e) {
                logger.log (Level.SEVERE, "ReconciliationCompleted Failed in UserApplication", e);
            }
            // The async Reconciliation counts as running until its handler has finished.
            m_RunningRequest = RequestTypes.NoRequest;
            logger.exiting (CLASS_NAME, "ReconciliationCompleted");
        }
    }
}
