/*
 * Base state for the session state machine: every event has a default handler, and concrete states
 * override only the events they accept. User requests fall back to a wrong-state error, and
 * unexpected responses drop the connection. Connect, connected and timeout throw because they are
 * internal events. Handlers act through the shared context and change state by passing a new state
 * object to Context.setState.
 */
using System;

using SOLVEFEN.TimApi.StateMachine;

namespace SOLVEFEN.TimApi.StateMachine.States {
  public class DefaultState: IAbstractState {
    /// <summary>
    /// Set once in the constructor and never null afterwards.
    /// </summary>
    private AbstractContext context;

    public DefaultState(AbstractContext context) {
      // Rejecting null here lets every handler use Context without checks.
      if (context == null) {
        throw new ArgumentException("context is null");
      }
      this.context = context;
    }

    // Entry/Exit Actions

    public virtual void enterState() {
    }
    
    public virtual void exitState() {
    }

    // Transition Actions

    public virtual void activate() {
      Context.actionErrorWrongState();
    }
    
    public virtual void applicationInformation() {
      Context.actionErrorWrongState();
    }

    public virtual void balance() {
      Context.actionErrorWrongState();
    }

    public virtual void cancel() {
      Context.actionErrorWrongState();
    }

    public virtual void changeSettings() {
      Context.actionErrorWrongState();
    }

    public virtual void commit() {
      Context.actionErrorWrongState();
    }

    public virtual void connect() {
      // A state in which connect can occur must override this; otherwise the event throws.
      throw new InvalidOperationException("...");  // internal state event, cannot happen
    }

    public virtual void counterRequest() {
      Context.actionErrorWrongState();
    }

    public virtual void deactivate() {
      Context.actionErrorWrongState();
    }
    
    public virtual void disconnect() {
      // Closes the link first and then moves to Disconnected.
      Context.actionDisconnect();
      Context.setState(new Disconnected(Context));
    }

    public virtual void dccRates() {
      Context.actionErrorWrongState();
    }

    public virtual void hardwareInformation() {
      Context.actionErrorWrongState();
    }

    public virtual void initTransaction() {
      Context.actionErrorWrongState();
    }
    
    public virtual void login() {
      Context.actionErrorWrongState();
    }

    public virtual void logout() {
      Context.actionErrorWrongState();
    }

    public virtual void reboot() {
      Context.actionErrorWrongState();
    }

    public virtual void reconciliation() {
      Context.actionErrorWrongState();
    }

    public virtual void receiptRequest() {
      Context.actionErrorWrongState();
    }

    public virtual void reconfig() {
      Context.actionErrorWrongState();
    }

    public virtual void rollback() {
      Context.actionErrorWrongState();
    }

    public virtual void softwareUpdate() {
      Context.actionErrorWrongState();
    }

    public virtual void systemInformation() {
      Context.actionErrorWrongState();
    }

    public virtual void transaction() {
      Context.actionErrorWrongState();
    }

    public virtual void connected() {
      throw new InvalidOperationException("..."); // internal state event, cannot happen
    }

    public virtual void connectFailed() {
      // A failed connect drops the pending event before entering ErrorState.
      Context.actionClearPendingEvent();
      Context.setState(new ErrorState(Context));
    }

    public virtual void disconnected() {
      // Example: if auto-connect is on and conditionRunAwayProtection returns false, the loss is
      // reported and a new connect starts in Connecting. In every other case the machine goes to
      // Disconnected.
      if (Context.conditionIsEnabledAutoConnect() && !Context.conditionRunAwayProtection()) {
        // when connection is lost while connected, try to reconnect
        // if run away protection is enabled, don't try to connect again!
        Context.actionErrorConnectionLost();
        Context.actionConnect();
        Context.setState(new Connecting(Context));
      } else {
        Context.actionErrorConnectionLost();
        Context.setState(new Disconnected(Context));
      }
    }

    public virtual void responseRequest() {
      // A response in a state that is not awaiting one counts as invalid: the link is closed
      // before the error is reported.
      Context.actionDisconnect();
      Context.actionErrorInvalidResponse();
      Context.setState(new Disconnected(Context));
    }

    public virtual void responseError() {
      Context.actionDisconnect();
      Context.actionErrorInvalidResponse();
      Context.setState(new Disconnected(Context));
    }

    public virtual void responseInvalid() {
      Context.actionDisconnect();
      Context.actionErrorInvalidResponse();
      Context.setState(new Disconnected(Context));
    }

    public virtual void notificationStatusChanged() {
      // Every state that does not override these handles notifications the same way.
      Context.actionProcessNotificationStatusChanged();
    }

    public virtual void notificationLicenseChanged() {
      Context.actionProcessNotificationLicenseChanged();
    }

    /// <summary>
    /// Keep-alive notifications need no action by default.
    /// </summary>
    public virtual void notificationKeepAlive() {
    }
  
    public virtual void timeout() {
      // States that arm a request timeout must override this.
      throw new InvalidOperationException("...");   // internal state event, cannot happen
    }
    
    public virtual void keepAliveTimeout() {
      // A keep-alive timeout is treated as a dropped link: close it, report it, and go to
      // Disconnected.
      Context.actionDisconnect();
      Context.actionErrorConnectionLost();
      Context.setState(new Disconnected(Context));
    }

    public virtual void keepAliveTimer() {
      // Sends a keep-alive notification on each timer tick in any state that does not override
      // this.
      Context.actionSendKeepAliveNotification();
    }
    
    public virtual void closeReader() {
      Context.actionErrorWrongState();
    }

    public virtual void openReader() {
      Context.actionErrorWrongState();
    }

    public virtual void ejectCard() {
      Context.actionErrorWrongState();
    }
    
    public virtual void openMaintenanceWindow() {
      Context.actionErrorWrongState();
    }

    public virtual void closeMaintenanceWindow() {
      Context.actionErrorWrongState();
    }
    
    public virtual void holdCommit() {
      // The disabled-feature check runs first, so a missing unattended-guide feature is reported
      // instead of a wrong-state error.
      if (!Context.conditionHasGuideUnattended()) {
        Context.actionErrorDisabledFeature();
        return;
      }
      Context.actionErrorWrongState();
    }

    public virtual void activateServiceMenu() {
      Context.actionErrorWrongState();
    }
    
    public virtual void balanceInquiry() {
      Context.actionErrorWrongState();
    }
    
    public virtual void queryLoyalty() {
      Context.actionErrorWrongState();
    }

    public virtual void openDialogMode() {
      Context.actionErrorWrongState();
    }

    public virtual void closeDialogMode() {
      Context.actionErrorWrongState();
    }

		public virtual void showSignatureCapture() {
			Context.actionErrorWrongState();
		}

		public virtual void showDialog() {
			Context.actionErrorWrongState();
		}
		
    public virtual string getName() {
      return "DefaultState";
    }

    /// <summary>
    /// Returns the state name from getName, so subclasses only override getName.
    /// </summary>
    public string toString() {
      return getName();
    }

    public AbstractContext Context {
      get { return context; }
    }
  }
}
