/*
 * Drives the terminal's maintenance window, service menu, dialog mode and signature capture
 * requests, mostly in two forms: a blocking call that starts the backend operation and waits for
 * it to complete, and an Async call that returns at once and reports through an event. Both forms
 * of a request start the same backend method. Where a notify method is present here, the backend
 * reports completion through it with a TimException or null. The notify method checks
 * RunningSyncRequest first and passes the result to the waiting blocking call through
 * lastTimException and CommandCompleted; otherwise it checks RunningRequest and raises the
 * completion event. The event is posted through m_AsyncOp to the synchronization context captured
 * by the Async call, or invoked directly on the notifying thread.
 */
using System;
using System.ComponentModel;
using System.Threading;

using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Utility.Logger;

namespace SOLVEFEN.TimApi
{
    public partial class Terminal
    {
        #region openMaintenanceWindow

        /// <summary>
        /// Starts opening the maintenance window without waiting. The outcome arrives later through
        /// notifyOpenMaintenanceWindowCompleted, which raises OpenMaintenanceWindowCompleted.
        /// </summary>
        public void OpenMaintenanceWindowAsync()
        {
            // RunningRequest is set before the backend call so that even a very fast completion
            // already finds OpenMaintenanceWindow as the running async request. If it found
            // another value, notify would raise no event.
            RunningRequest = RequestTypes.OpenMaintenanceWindow;

            logger.entering(CLASS_NAME, "OpenMaintenanceWindowAsync");

            // AsyncOperationManager.CreateOperation captures the SynchronizationContext current on
            // the calling thread, so the completion event can later be posted back to that thread
            // (for example, a UI thread). Each Async call in this file overwrites the single
            // shared m_AsyncOp.
            if (UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                // If starting the request throws, the failure is logged at SEVERE and the exiting
                // trace is written so entering and exiting stay paired. The exception then goes
                // back to the caller.
                backend.OpenMaintenanceWindowAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "OpenMaintenanceWindowAsync Failed", exception);
                logger.exiting(CLASS_NAME, "OpenMaintenanceWindowAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "OpenMaintenanceWindowAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="OpenMaintenanceWindowAsync()">OpenMaintenanceWindow</see> operation 
        /// completes.
        /// </summary>
        private OpenMaintenanceWindowCompletedEventHandler openMaintenanceWindowCompleted;
        /// <summary>
        /// Custom accessors replace the delegate field with a lock-free compare-and-swap loop
        /// instead of taking a lock. Subscribers can therefore be added or removed from any thread
        /// while notify reads the field.
        /// </summary>
        public event OpenMaintenanceWindowCompletedEventHandler OpenMaintenanceWindowCompleted
        {
            add
            {
                OpenMaintenanceWindowCompletedEventHandler handler;
                OpenMaintenanceWindowCompletedEventHandler newHandler;

                do
                {
                    // Each pass takes a snapshot of the current list and builds a new delegate
                    // from it, because delegates are immutable.
                    handler = openMaintenanceWindowCompleted;
                    // Delegate.Combine with a null snapshot returns value itself, so the first
                    // subscriber becomes the whole invocation list.
                    newHandler = (OpenMaintenanceWindowCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref openMaintenanceWindowCompleted, newHandler, handler) != handler);
            }
            remove
            {
                OpenMaintenanceWindowCompletedEventHandler handler;
                OpenMaintenanceWindowCompletedEventHandler newHandler;

                do
                {
                    handler = openMaintenanceWindowCompleted;
                    // Delegate.Remove returns null once the last handler is removed, which makes
                    // notify's null check skip raising the event. Removing a handler that is not
                    // in the list leaves the list unchanged.
                    newHandler = (OpenMaintenanceWindowCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref openMaintenanceWindowCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Receives null on success or the failure otherwise, and routes it to a waiting blocking
        /// call or to the async event. The sync case is checked first.
        /// </summary>
        internal void notifyOpenMaintenanceWindowCompleted(TimException exception)
        {
            // At FINEST the exception argument, even when null, goes into the entering trace. At
            // other levels entering is logged without arguments, and a non-null exception gets a
            // separate SEVERE entry.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyOpenMaintenanceWindowCompleted", exception);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyOpenMaintenanceWindowCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyOpenMaintenanceWindowCompleted");
                    logger.log(Level.SEVERE, "notifyOpenMaintenanceWindowCompleted with exception", exception);
                }
            }

            // Because this test comes first, a waiting blocking call takes the result and the
            // event is not raised, even if handlers are subscribed.
            if (RunningSyncRequest == RequestTypes.OpenMaintenanceWindow)
            {
                // Clearing on success matters: otherwise an exception stored by an earlier request
                // could be thrown by the call now waiting.
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }

                // lastTimException is written before CommandCompleted so that the woken call reads
                // this request's result and not an older one.
                CommandCompleted();
                
            // CommandCompleted() releases WaitCommandComplete() in OpenMaintenanceWindow(), 
            // but transaction can get fast a new command so next instruction is not executed in the right context
            // to launch OpenMaintenanceWindowCompletedThread() thread
            }
            else if (RunningRequest == RequestTypes.OpenMaintenanceWindow && openMaintenanceWindowCompleted != null)
            {
                // Posting needs the operation the Async call captured. Without it, the event is
                // raised directly on the thread that called notify.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    // PostOperationCompleted queues the callback on the captured context and ends
                    // that AsyncOperation, so notify returns without waiting for the handlers to
                    // run.
                    this.m_AsyncOp.PostOperationCompleted(
                        new SendOrPostCallback(OpenMaintenanceWindowCompletedThread),
                        new OpenMaintenanceWindowCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.OpenMaintenanceWindow)));
                }
                else
                {
                    // On the direct path the handlers run synchronously, so notify logs its exit
                    // only after every handler has returned.
                    OpenMaintenanceWindowCompletedThread(new OpenMaintenanceWindowCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.OpenMaintenanceWindow)));
                }
            }

            logger.exiting(CLASS_NAME, "notifyOpenMaintenanceWindowCompleted");
        }

        // Thread to allow fast start a new command
        private void OpenMaintenanceWindowCompletedThread(Object eventArgs)
        {
            // The as-cast gives null for any other argument type, and the handlers would then
            // receive null args. Both callers in notify pass this exact type.
            OpenMaintenanceWindowCompletedEventArgs asyncArgs = eventArgs as OpenMaintenanceWindowCompletedEventArgs;

            logger.entering(CLASS_NAME, "OpenMaintenanceWindowCompleted");

            try
            {
                // The field is read again at invocation time. An exception from a handler is
                // logged and swallowed so it cannot reach the posting context or the backend
                // thread. Handlers later in the multicast list than the throwing one do not run.
                openMaintenanceWindowCompleted(this, asyncArgs);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "OpenMaintenanceWindowCompleted Failed in UserApplication", exception);
            }

            // The running async request is cleared only after the handlers return. This writes the
            // field directly rather than going through the RunningRequest property.
            m_RunningRequest = RequestTypes.NoRequest;

            logger.exiting(CLASS_NAME, "OpenMaintenanceWindowCompleted");
        }

        #endregion

        #region closeMaintenanceWindow

        /// <summary>
        /// Closes the maintenance window. This method is for synchronous usage. Call 
        /// <see cref="Terminal.CloseMaintenanceWindowAsync()">Terminal.CloseMaintenanceWindowAsync()</see> to run it as an
        /// async method. This method throws a TimException if the call is already open ect..
        /// </summary>
        public void CloseMaintenanceWindow()
        {
            // Setting RunningSyncRequest before the backend call makes
            // notifyCloseMaintenanceWindowCompleted store the result for this waiting call instead
            // of raising CloseMaintenanceWindowCompleted.
            RunningSyncRequest = RequestTypes.CloseMaintenanceWindow;

            logger.entering(CLASS_NAME, "CloseMaintenanceWindow");           
            try
            {
                // The backend start is the same non-blocking method the async form uses. The
                // blocking comes only from WaitCommandComplete below.
                backend.CloseMaintenanceWindowAsync();                
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseMaintenanceWindow Failed", exception);
                logger.exiting(CLASS_NAME, "CloseMaintenanceWindow");

                throw exception;
            }

            // WaitCommandComplete returns false if CommandCompleted was not called within the
            // 720000 limit. The call then fails with a TimException carrying
            // ResultCode.ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "CloseMaintenanceWindow Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "CloseMaintenanceWindow");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }

            // The stored failure is read into a local and the field cleared before throwing, so
            // this caller gets it once and the next blocking call starts clean.
            if (lastTimException != null)
            {
                TimException exception = lastTimException;
                lastTimException = null;

                logger.log(Level.SEVERE, "CloseMaintenanceWindow Failed", exception);

                logger.exiting(CLASS_NAME, "CloseMaintenanceWindow");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "CloseMaintenanceWindow");

            // On success the sync marker goes back to NoRequest after the exit trace.
            RunningSyncRequest = RequestTypes.NoRequest;
        }

        /// <summary>
        /// Closes the maintenance window. This method is to be used only in async mode, 
        /// <see cref="Terminal.CloseMaintenanceWindow()">Terminal.CloseMaintenanceWindow()</see> should be used for 
        /// synchronous call (simple and not asynchronous mode).
        /// This method throws a TimException if the call is already open ect..
        /// </summary>
        public void CloseMaintenanceWindowAsync()
        {

            // Marks CloseMaintenanceWindow as the running async request before the backend starts,
            // so a quick completion is routed to the event.
            RunningRequest = RequestTypes.CloseMaintenanceWindow;

            logger.entering(CLASS_NAME, "CloseMaintenanceWindowAsync");

            // A fresh AsyncOperation replaces whatever m_AsyncOp held, tying the coming completion
            // to the current thread's context.
            if (UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.CloseMaintenanceWindowAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseMaintenanceWindowAsync Failed", exception);
                logger.exiting(CLASS_NAME, "CloseMaintenanceWindowAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "CloseMaintenanceWindowAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="CloseMaintenanceWindowAsync()">CloseMaintenanceWindow</see> operation 
        /// completes.
        /// </summary>
        private CloseMaintenanceWindowCompletedEventHandler closeMaintenanceWindowCompleted;
        /// <summary>
        /// Same compare-and-swap subscription scheme as OpenMaintenanceWindowCompleted, over
        /// closeMaintenanceWindowCompleted.
        /// </summary>
        public event CloseMaintenanceWindowCompletedEventHandler CloseMaintenanceWindowCompleted
        {
            add
            {
                CloseMaintenanceWindowCompletedEventHandler handler;
                CloseMaintenanceWindowCompletedEventHandler newHandler;

                do
                {
                    handler = closeMaintenanceWindowCompleted;
                    newHandler = (CloseMaintenanceWindowCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref closeMaintenanceWindowCompleted, newHandler, handler) != handler);
            }
            remove
            {
                CloseMaintenanceWindowCompletedEventHandler handler;
                CloseMaintenanceWindowCompletedEventHandler newHandler;

                do
                {
                    handler = closeMaintenanceWindowCompleted;
                    newHandler = (CloseMaintenanceWindowCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref closeMaintenanceWindowCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Routes the close result like notifyOpenMaintenanceWindowCompleted does, keyed on
        /// RequestTypes.CloseMaintenanceWindow in both the sync and async checks.
        /// </summary>
        internal void notifyCloseMaintenanceWindowCompleted(TimException exception)
        {            
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyCloseMaintenanceWindowCompleted", exception);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyCloseMaintenanceWindowCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyCloseMaintenanceWindowCompleted");
                    logger.log(Level.SEVERE, "notifyCloseMaintenanceWindowCompleted with exception", exception);
                }
            }

            // A waiting CloseMaintenanceWindow call takes priority, and in that case no
            // CloseMaintenanceWindowCompleted event is raised.
            if (RunningSyncRequest == RequestTypes.CloseMaintenanceWindow)
            {
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }

                // The result is stored first, then the waiter is released, so
                // CloseMaintenanceWindow sees this outcome when it wakes.
                CommandCompleted();
                
            // CommandCompleted() releases WaitCommandComplete() in CloseMaintenanceWindow(), 
            // but transaction can get fast a new command so next instruction is not executed in the right context
            // to launch CloseMaintenanceWindowCompletedThread() thread
            }
            else if (RunningRequest == RequestTypes.CloseMaintenanceWindow && closeMaintenanceWindowCompleted != null)
            {
                // The event is raised only when the async form started this request and at least
                // one handler is subscribed. It is posted when an operation was captured and
                // called directly otherwise.
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    this.m_AsyncOp.PostOperationCompleted(
                        new SendOrPostCallback(CloseMaintenanceWindowCompletedThread),
                        new CloseMaintenanceWindowCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.CloseMaintenanceWindow)));
                }
                else
                {
                    CloseMaintenanceWindowCompletedThread(new CloseMaintenanceWindowCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.CloseMaintenanceWindow)));
                }
            }

            logger.exiting(CLASS_NAME, "notifyCloseMaintenanceWindowCompleted");
        }

        // Thread to allow fast start a new command
        private void CloseMaintenanceWindowCompletedThread(Object eventArgs)
        {
            // The argument is expected to be a CloseMaintenanceWindowCompletedEventArgs, which
            // wraps a RequestCompletedEventArgs holding the exception and the request type.
            CloseMaintenanceWindowCompletedEventArgs asyncArgs = eventArgs as CloseMaintenanceWindowCompletedEventArgs;

            logger.entering(CLASS_NAME, "CloseMaintenanceWindowCompleted");

            try
            {
                // A handler exception is logged as a failure in the user application and then
                // dropped, so the reset of the running request below still runs.
                closeMaintenanceWindowCompleted(this, asyncArgs);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseMaintenanceWindowCompleted Failed in UserApplication", exception);
            }

            // Cleared after the handlers return, so while they run the request still counts as
            // CloseMaintenanceWindow.
            m_RunningRequest = RequestTypes.NoRequest;
            
            logger.exiting(CLASS_NAME, "CloseMaintenanceWindowCompleted");
        }

        #endregion

        /// <summary>
        /// Holds the commit. Only necessary if you perform a refund and the payment card
        /// is still in the reader.
        /// </summary>
        public void HoldCommit()
        {
            // Forwards straight to the backend without setting a running request, creating an
            // async operation or waiting. Because there is no try block, a backend exception
            // propagates without the exiting trace.
            logger.entering(CLASS_NAME, "holdCommit");

            backend.HoldCommit();

            logger.exiting(CLASS_NAME, "holdCommit");
        }

        #region activateServiceMenu

        /// <summary>
        /// Blocking form: it starts the service menu, waits for notifyActivateServiceMenuCompleted,
        /// then throws the stored failure or returns normally.
        /// </summary>
        public void ActivateServiceMenu()
        {
            // Must come before the backend call so that notifyActivateServiceMenuCompleted stores
            // the result for this call rather than raising the event.
            RunningSyncRequest = RequestTypes.ActivateServiceMenu;

            logger.entering(CLASS_NAME, "ActivateServiceMenu");

            try
            {
                backend.ActivateServiceMenuAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ActivateServiceMenu Failed", exception);
                logger.exiting(CLASS_NAME, "ActivateServiceMenu");

                throw exception;
            }

            // If the completion does not arrive within the 720000 limit passed to
            // WaitCommandComplete, the caller gets ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "ActivateServiceMenu Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "ActivateServiceMenu");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }

            // A non-null value here was stored by notifyActivateServiceMenuCompleted for this
            // request. It is cleared before being thrown so the next call starts without it.
            if (lastTimException != null)
            {
                TimException exception = lastTimException;
                lastTimException = null;

                logger.log(Level.SEVERE, "ActivateServiceMenu Failed", exception);
                logger.exiting(CLASS_NAME, "ActivateServiceMenu");
                
                throw exception;
            }

            logger.exiting(CLASS_NAME, "ActivateServiceMenu");

            RunningSyncRequest = RequestTypes.NoRequest;
        }

        /// <summary>
        /// Non-blocking form. The result comes back only through ActivateServiceMenuCompleted, and
        /// only if a handler is subscribed when notify runs.
        /// </summary>
        public void ActivateServiceMenuAsync()
        {
            RunningRequest = RequestTypes.ActivateServiceMenu;

            logger.entering(CLASS_NAME, "ActivateServiceMenuAsync");

            // With this flag off, m_AsyncOp is not replaced, and notify decides between posting
            // and a direct call from the flag together with the field.
            if (UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.ActivateServiceMenuAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ActivateServiceMenuAsync Failed", exception);
                logger.exiting(CLASS_NAME, "ActivateServiceMenuAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "ActivateServiceMenuAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="ActivateServiceMenuAsync()">ActivateServiceMenu</see> operation completes.
        /// </summary>
        private ActivateServiceMenuCompletedEventHandler activateServiceMenuCompleted;
        /// <summary>
        /// Subscribes through the same lock-free compare-and-swap loop as the other completion
        /// events. A concurrent change makes CompareExchange return a different value, and the loop
        /// retries.
        /// </summary>
        public event ActivateServiceMenuCompletedEventHandler ActivateServiceMenuCompleted
        {
            add
            {
                ActivateServiceMenuCompletedEventHandler handler;
                ActivateServiceMenuCompletedEventHandler newHandler;

                do
                {
                    handler = activateServiceMenuCompleted;
                    newHandler = (ActivateServiceMenuCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref activateServiceMenuCompleted, newHandler, handler) != handler);
            }
            remove
            {
                ActivateServiceMenuCompletedEventHandler handler;
                ActivateServiceMenuCompletedEventHandler newHandler;

                do
                {
                    handler = activateServiceMenuCompleted;
                    newHandler = (ActivateServiceMenuCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref activateServiceMenuCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Routing for the service menu result. The sync waiter takes priority, then the async
        /// event if ActivateServiceMenuAsync started the request and a handler exists.
        /// </summary>
        internal void notifyActivateServiceMenuCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyActivateServiceMenuCompleted", exception);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyActivateServiceMenuCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyActivateServiceMenuCompleted");
                    logger.log(Level.SEVERE, "notifyActivateServiceMenuCompleted with exception", exception);
                }
            }

            // When ActivateServiceMenu is blocked in WaitCommandComplete, the result goes only to
            // lastTimException.
            if (RunningSyncRequest == RequestTypes.ActivateServiceMenu)
            {
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }

                // Writing lastTimException before releasing the waiter keeps the woken
                // ActivateServiceMenu from reading a stale value.
                CommandCompleted();
                
            // CommandCompleted() releases WaitCommandComplete() in ActivateServiceMenu(), 
            // but transaction can get fast a new command so next instruction is not executed in the right context
            // to launch ActivateServiceMenuCompletedThread() thread
            }
            else if (RunningRequest == RequestTypes.ActivateServiceMenu && activateServiceMenuCompleted != null)
            {
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    // The callback runs on the context captured in ActivateServiceMenuAsync, and
                    // this posting completes that AsyncOperation.
                    this.m_AsyncOp.PostOperationCompleted(
                        new SendOrPostCallback(ActivateServiceMenuCompletedThread),
                        new ActivateServiceMenuCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.ActivateServiceMenu)));
                }
                else
                {
                    // Without a captured operation, the handlers run right here on the thread that
                    // called notify.
                    ActivateServiceMenuCompletedThread(new ActivateServiceMenuCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.ActivateServiceMenu)));
                }
            }

            logger.exiting(CLASS_NAME, "notifyActivateServiceMenuCompleted");
        }

        // Thread to allow fast start a new command
        private void ActivateServiceMenuCompletedThread(Object eventArgs)
        {
            // Cast back from the object parameter required by SendOrPostCallback, so that one
            // method serves both the posted path and the direct path.
            ActivateServiceMenuCompletedEventArgs asyncArgs = eventArgs as ActivateServiceMenuCompletedEventArgs;

            logger.entering(CLASS_NAME, "ActivateServiceMenuCompleted");

            try
            {
                // Any handler exception is logged and swallowed, so a faulty subscriber cannot
                // break the backend's notification path.
                activateServiceMenuCompleted(this, asyncArgs);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ActivateServiceMenuCompleted Failed in UserApplication", exception);
            }

            // Marks no async request as running once the handlers have returned.
            m_RunningRequest = RequestTypes.NoRequest;
            
            logger.exiting(CLASS_NAME, "ActivateServiceMenuCompleted");
        }
        #endregion

        #region openDialogMode

        /// <summary>
        /// Blocking form of opening dialog mode, built the same way as ActivateServiceMenu: mark as
        /// sync, start the backend, wait, then rethrow any stored failure.
        /// </summary>
        public void OpenDialogMode()
        {
            // Set before the backend starts, because notifyOpenDialogModeCompleted decides on this
            // value whether to wake this call or raise the event.
            RunningSyncRequest = RequestTypes.OpenDialogMode;

            logger.entering(CLASS_NAME, "OpenDialogMode");

            try
            {
                backend.OpenDialogModeAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "OpenDialogMode Failed", exception);
                logger.exiting(CLASS_NAME, "OpenDialogMode");

                throw exception;
            }

            // A false return means the completion never arrived within the 720000 limit, and the
            // caller receives ApiTimeoutServer.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "OpenDialogMode Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "OpenDialogMode");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }

            // Read-and-clear delivers the failure once and leaves lastTimException null for the
            // next request.
            if (lastTimException != null)
            {
                TimException exception = lastTimException;
                lastTimException = null;

                logger.log(Level.SEVERE, "OpenDialogMode Failed", exception);
                logger.exiting(CLASS_NAME, "OpenDialogMode");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "OpenDialogMode");

            RunningSyncRequest = RequestTypes.NoRequest;
        }

        /// <summary>
        /// Non-blocking form. It returns as soon as the backend has accepted the request, and the
        /// outcome is reported by OpenDialogModeCompleted.
        /// </summary>
        public void OpenDialogModeAsync()
        {

            RunningRequest = RequestTypes.OpenDialogMode;

            logger.entering(CLASS_NAME, "OpenDialogModeAsync");

            // The AsyncOperation captured here decides on which thread OpenDialogModeCompleted
            // handlers run when the result is posted.
            if (UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.OpenDialogModeAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "OpenDialogModeAsync Failed", exception);
                logger.exiting(CLASS_NAME, "OpenDialogModeAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "OpenDialogModeAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="OpenDialogModeAsync">OpenDialogMode</see> operation 
        /// completes.
        /// </summary>
        private OpenDialogModeCompletedEventHandler openDialogModeCompleted;
        /// <summary>
        /// Add and remove retry until CompareExchange confirms that no other thread changed
        /// openDialogModeCompleted between the snapshot and the write.
        /// </summary>
        public event OpenDialogModeCompletedEventHandler OpenDialogModeCompleted
        {
            add
            {
                OpenDialogModeCompletedEventHandler handler;
                OpenDialogModeCompletedEventHandler newHandler;

                do
                {
                    handler = openDialogModeCompleted;
                    newHandler = (OpenDialogModeCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref openDialogModeCompleted, newHandler, handler) != handler);
            }
            remove
            {
                OpenDialogModeCompletedEventHandler handler;
                OpenDialogModeCompletedEventHandler newHandler;

                do
                {
                    handler = openDialogModeCompleted;
                    newHandler = (OpenDialogModeCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref openDialogModeCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Routing for the dialog mode result, identical in order to the other notify methods but
        /// keyed on RequestTypes.OpenDialogMode.
        /// </summary>
        internal void notifyOpenDialogModeCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyOpenDialogModeCompleted", exception);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyOpenDialogModeCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyOpenDialogModeCompleted");
                    logger.log(Level.SEVERE, "notifyOpenDialogModeCompleted with exception", exception);
                }
            }

            // A blocked OpenDialogMode call wins over any subscribed handler, so the event is
            // skipped in that case.
            if (RunningSyncRequest == RequestTypes.OpenDialogMode)
            {
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }

                // The result is stored first so that OpenDialogMode reads it after
                // CommandCompleted wakes it.
                CommandCompleted();
                
            // CommandCompleted() releases WaitCommandComplete() in OpenDialogMode(), 
            // but transaction can get fast a new command so next instruction is not executed in the right context
            // to launch OpenDialogModeCompletedThread() thread
            }
            else if (RunningRequest == RequestTypes.OpenDialogMode && openDialogModeCompleted != null)
            {
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    // The event is posted to the context captured by OpenDialogModeAsync. This
                    // returns without waiting for the handlers.
                    this.m_AsyncOp.PostOperationCompleted(
                        new SendOrPostCallback(OpenDialogModeCompletedThread ),
                        new OpenDialogModeCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.OpenDialogMode)));
                }
                else
                {
                    OpenDialogModeCompletedThread(new OpenDialogModeCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.OpenDialogMode)));
                }
            }

            logger.exiting(CLASS_NAME, "notifyOpenDialogModeCompleted");
        }

        // Thread to allow fast start a new command
        private void OpenDialogModeCompletedThread(Object eventArgs)
        {
            OpenDialogModeCompletedEventArgs asyncArgs = eventArgs as OpenDialogModeCompletedEventArgs;

            logger.entering(CLASS_NAME, "OpenDialogModeCompleted");

            try
            {
                // The handler list is read at call time, and exceptions from the user application
                // are logged and not rethrown.
                openDialogModeCompleted(this, asyncArgs);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "OpenDialogModeCompleted Failed in UserApplication", exception);
            }

            // Reset after the handlers finish, going directly to the field and not through
            // RunningRequest.
            m_RunningRequest = RequestTypes.NoRequest;
            
            logger.exiting(CLASS_NAME, "OpenDialogModeCompleted");
        }
        #endregion

        #region closeDialogMode
        /// <summary>
        /// Close the dialog mode. This method is for synchronous usage. Call 
        /// <see cref="Terminal.CloseDialogModeAsync()">Terminal.CloseDialogModeAsync()</see> to run it as an async method.
        /// This method throws a TimException if the call is failed ect..
        /// </summary>
        public void CloseDialogMode()
        {
            // Must be set before the backend call so notifyCloseDialogModeCompleted passes the
            // result to this waiting call.
            RunningSyncRequest = RequestTypes.CloseDialogMode;

            logger.entering(CLASS_NAME, "CloseDialogMode");          
            try
            {
                // Starts the non-blocking backend operation. This method then blocks in
                // WaitCommandComplete until notify calls CommandCompleted.
                backend.CloseDialogModeAsync();
                
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseDialogMode Failed", exception);
                logger.exiting(CLASS_NAME, "CloseDialogMode");

                throw exception;
            }

            // The 720000 limit bounds the wait. On expiry, ApiTimeoutServer is thrown.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "CloseDialogMode Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "CloseDialogMode");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }

            // A failure stored by notifyCloseDialogModeCompleted is taken into a local and cleared
            // before it is thrown.
            if (lastTimException != null)
            {
                TimException exception = lastTimException;
                lastTimException = null;

                logger.log(Level.SEVERE, "CloseDialogMode Failed", exception);
                logger.exiting(CLASS_NAME, "CloseDialogMode");
                throw exception;
            }

            logger.exiting(CLASS_NAME, "CloseDialogMode");

            RunningSyncRequest = RequestTypes.NoRequest;
        }

        /// <summary>
        /// Close the dialog mode. This method is to be used only in async mode, 
        /// <see cref="Terminal.CloseDialogMode()">Terminal.CloseDialogMode()</see> should be used for 
        /// synchronous call (simple and not asynchronous mode).
        /// This method throws a TimException if the call is failed ect..
        /// </summary>
        public void CloseDialogModeAsync()
        {

            // Set before the backend call so that a completion arriving at once is still
            // recognised as this async request.
            RunningRequest = RequestTypes.CloseDialogMode;

            logger.entering(CLASS_NAME, "CloseDialogModeAsync");

            if (UseAsyncOperationInSyncContext)
            {
                // This replaces any earlier m_AsyncOp with one bound to the current context.
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.CloseDialogModeAsync();
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseDialogModeAsync Failed", exception);
                logger.exiting(CLASS_NAME, "CloseDialogModeAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "CloseDialogModeAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="CloseDialogModeAsync()">CloseDialogMode</see> operation 
        /// completes.
        /// </summary>
        private CloseDialogModeCompletedEventHandler closeDialogModeCompleted;
        /// <summary>
        /// Lock-free subscription over closeDialogModeCompleted, using the same retry loop as the
        /// other events here.
        /// </summary>
        public event CloseDialogModeCompletedEventHandler CloseDialogModeCompleted
        {
            add
            {
                CloseDialogModeCompletedEventHandler handler;
                CloseDialogModeCompletedEventHandler newHandler;

                do
                {
                    handler = closeDialogModeCompleted;
                    newHandler = (CloseDialogModeCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref closeDialogModeCompleted, newHandler, handler) != handler);
            }
            remove
            {
                CloseDialogModeCompletedEventHandler handler;
                CloseDialogModeCompletedEventHandler newHandler;

                do
                {
                    handler = closeDialogModeCompleted;
                    newHandler = (CloseDialogModeCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref closeDialogModeCompleted, newHandler, handler) != handler);
            }
        }

        /// <summary>
        /// Routing for the close dialog result, checking the blocking call first and the async
        /// event second.
        /// </summary>
        internal void notifyCloseDialogModeCompleted(TimException exception)
        {
            if (logger.isLoggable(Level.FINEST))
            {
                logger.entering(CLASS_NAME, "notifyCloseDialogModeCompleted", exception);
            }
            else
            {
                if (exception == null)
                {
                    logger.entering(CLASS_NAME, "notifyCloseDialogModeCompleted");
                }
                else
                {
                    logger.entering(CLASS_NAME, "notifyCloseDialogModeCompleted");
                    logger.log(Level.SEVERE, "notifyCloseDialogModeCompleted with exception", exception);
                }
            }

            // When CloseDialogMode is waiting, the result goes into lastTimException and no event
            // is raised.
            if (RunningSyncRequest == RequestTypes.CloseDialogMode)
            {
                if (exception == null)
                {
                    lastTimException = null;
                }
                else
                {
                    lastTimException = exception;
                }

                // Releasing the waiter only after storing the result keeps the order
                // CloseDialogMode depends on.
                CommandCompleted();
                
            // CommandCompleted() releases WaitCommandComplete() in CloseDialogMode(), 
            // but transaction can get fast a new command so next instruction is not executed in the right context
            // to launch CloseDialogModeCompletedThread() thread
            }
            else if (RunningRequest == RequestTypes.CloseDialogMode && closeDialogModeCompleted != null)
            {
                if (UseAsyncOperationInSyncContext && m_AsyncOp != null)
                {
                    // The callback is queued on the context captured by CloseDialogModeAsync, and
                    // that operation is ended.
                    this.m_AsyncOp.PostOperationCompleted(
                        new SendOrPostCallback(CloseDialogModeCompletedThread),
                        new CloseDialogModeCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.CloseDialogMode)));
                }
                else
                {
                    CloseDialogModeCompletedThread(new CloseDialogModeCompletedEventArgs(
                        new RequestCompletedEventArgs(exception, RequestTypes.CloseDialogMode)));
                }
            }

            logger.exiting(CLASS_NAME, "notifyCloseDialogModeCompleted");
        }

        // Thread to allow fast start a new command
        private void CloseDialogModeCompletedThread(Object eventArgs)
        {
            CloseDialogModeCompletedEventArgs asyncArgs = eventArgs as CloseDialogModeCompletedEventArgs;

            logger.entering(CLASS_NAME, "CloseDialogModeCompleted");

            try
            {
                // A throwing handler is logged and ignored, so the reset below still happens.
                closeDialogModeCompleted(this, asyncArgs);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "CloseDialogModeCompleted Failed in UserApplication", exception);
            }

            // Cleared after the handlers return, so the request still counts as running while they
            // execute.
            m_RunningRequest = RequestTypes.NoRequest;
            
            logger.exiting(CLASS_NAME, "CloseDialogModeCompleted");
        }
        #endregion

        #region showSignatureCapture

        /// <summary>
        /// Blocking signature capture. It follows the same wait-and-rethrow sequence as the other
        /// blocking calls and also returns a response object.
        /// </summary>
        public ShowSignatureCaptureResponse ShowSignatureCapture(ShowSignatureCaptureRequest request)
        {
            RunningSyncRequest = RequestTypes.ShowSignatureCapture;

            // The request object itself is passed to the entering trace.
            logger.entering(CLASS_NAME, "ShowSignatureCapture", request);

            try
            {
                // The backend receives the caller's request unchanged.
                backend.ShowSignatureCaptureAsync(request);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ShowSignatureCapture Failed", exception);
                logger.exiting(CLASS_NAME, "ShowSignatureCapture");

                throw exception;
            }

            // If the capture does not complete within the 720000 limit, the caller gets
            // ApiTimeoutServer instead of a response.
            if (!WaitCommandComplete(720000))
            {
                logger.log(Level.SEVERE, "ShowSignatureCapture Timeout", "WaitCommandComplete");
                logger.exiting(CLASS_NAME, "ShowSignatureCapture");
                throw new TimException(ResultCode.ApiTimeoutServer);
            }

            if (lastTimException != null)
            {
                TimException exception = lastTimException;
                lastTimException = null;

                logger.log(Level.SEVERE, "ShowSignatureCapture Failed", exception);
                logger.exiting(CLASS_NAME, "ShowSignatureCapture");
                
                throw exception;
            }

            // The response is taken from lastShowSignatureCaptureResponse and the field is
            // cleared, so a later call does not return this response again. If nothing was stored,
            // the caller gets null.
            ShowSignatureCaptureResponse response = lastShowSignatureCaptureResponse;
            lastShowSignatureCaptureResponse = null;

            // The whole response is written to the exit trace only at FINEST.
            if (logger.isLoggable(Level.FINEST))
            {
                logger.exiting(CLASS_NAME, "ShowSignatureCapture", response);
            }
            else
            {
                logger.exiting(CLASS_NAME, "ShowSignatureCapture");
            }

            RunningSyncRequest = RequestTypes.NoRequest;

            return response;
        }

        /// <summary>
        /// Non-blocking signature capture. It marks the async request, captures the context when
        /// enabled, and hands the request to the backend.
        /// </summary>
        public void ShowSignatureCaptureAsync(ShowSignatureCaptureRequest request)
        {

            RunningRequest = RequestTypes.ShowSignatureCapture;

            logger.entering(CLASS_NAME, "ShowSignatureCaptureAsync", request);

            if (UseAsyncOperationInSyncContext)
            {
                m_AsyncOp = AsyncOperationManager.CreateOperation(null);
            }

            try
            {
                backend.ShowSignatureCaptureAsync(request);
            }
            catch (Exception exception)
            {
                logger.log(Level.SEVERE, "ShowSignatureCaptureAsync Failed", exception);
                logger.exiting(CLASS_NAME, "ShowSignatureCaptureAsync");

                throw exception;
            }

            logger.exiting(CLASS_NAME, "ShowSignatureCaptureAsync");
        }

        /// <summary>
        /// Occurs when the <see cref="ShowSignatureCaptureAsync(ShowSignatureCaptureRequest)">ShowSignatureCapture</see> operation 
        /// completes.
        /// </summary>
        private ShowSignatureCaptureCompletedEventHandler showSignatureCaptureCompleted;
        /// <summary>
        /// Same compare-and-swap subscription loop as the other completion events, updating
        /// showSignatureCaptureCompleted.
        /// </summary>
        public event ShowSignatureCaptureCompletedEventHandler ShowSignatureCaptureCompleted
        {
            add
            {
                ShowSignatureCaptureCompletedEventHandler handler;
                ShowSignatureCaptureCompletedEventHandler newHandler;

                do
                {
                    handler = showSignatureCaptureCompleted;
                    newHandler = (ShowSignatureCaptureCompletedEventHandler)System.Delegate.Combine(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref showSignatureCaptureCompleted, newHandler, handler) != handler);
            }
            remove
            {
                ShowSignatureCaptureCompletedEventHandler handler;
                ShowSignatureCaptureCompletedEventHandler newHandler;

                do
                {
                    handler = showSignatureCaptureCompleted;
                    newHandler = (ShowSignatureCaptureCompletedEventHandler)System.Delegate.Remove(handler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref showSignatureCaptureCompleted, newHandler, handler) != handler);
            }
        }
        #endregion
    }
}
