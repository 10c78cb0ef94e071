using System;

using SOLVEFEN.TimApi.StateMachine;

namespace SOLVEFEN.TimApi.StateMachine.States {
  /// <summary>
  /// Entered when an event or a state change failed with an exception. Recovers by failing the
  /// running request, dropping pending events and disconnecting; then continues in Disconnected.
  /// Must never throw: AbstractContext.setState enters ErrorState when entering a state throws.
  /// </summary>
  public class ErrorState: DefaultState {

    public ErrorState(AbstractContext context): base(context) {
    }

    // Entry/Exit Actions

    public override void enterState() {
      // Each step is wrapped on its own, so one failing action does not skip the later ones. The
      // change to Disconnected at the end is always reached.
      try {
        base.enterState();
      } catch (Exception) {
        // ignore, recovering anyway
      }
      try {
        Context.actionCancelTimeout();
      } catch (Exception) {
        // ignore, recovering anyway
      }
      try {
        // the running request (if any) would never be answered otherwise
        Context.actionSendErrorResponseDisconnect();
      } catch (Exception) {
        // ignore, recovering anyway
      }
      try {
        Context.actionClearPendingEvent();
        Context.actionClearPendingCancel();
      } catch (Exception) {
        // ignore, recovering anyway
      }
      try {
        Context.actionDisconnect();
      } catch (Exception) {
        // ignore, connection is dropped anyway
      }
      // Disconnected.enterState catches its own failures, so this change does not fail back into
      // recovery.
      Context.setState(new Disconnected(Context));
    }

    public override void exitState() {
    }

    // Transition Actions

    public override string getName() {
      return "ErrorState";
    }
  }
}
