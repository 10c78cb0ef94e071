/*
 * Transient state after a failed login; its enterState decides at once where the machine goes
 * next.
 */
using System;

using SOLVEFEN.TimApi.StateMachine;

namespace SOLVEFEN.TimApi.StateMachine.States {
  public class LoggingInFailed: DefaultState {

		public LoggingInFailed(AbstractContext context): base(context) {
    }

    // Entry/Exit Actions

    public override void enterState() {
      base.enterState();
      // With auto-disconnect, the machine ends in Disconnected even if clearing or disconnecting
      // throws. Without it, a failure to clear leads to ErrorState instead of LoggedOut.
      if (Context.conditionIsEnabledAutoDisconnect()) {
        try {
  		    Context.actionClearPendingEvent();
		      Context.actionDisconnect();
        } catch (Exception) {
          Context.setState(new Disconnected(Context));
          return;
        }
        Context.setState(new Disconnected(Context));
      } else {
        try {
  		    Context.actionClearPendingEvent();
        } catch (Exception) {
          Context.setState(new ErrorState(Context));
          return;
        }
        Context.setState(new LoggedOut(Context));
      }
   }

    // Transition Actions

    public override string getName() {
      return "LoggingInFailed";
    }
   
	}
}
