/*
 * State after a failed login that logs out first. Entry clears the pending event, arms the request
 * timeout and sends a logout. The logout response, an error response or the timeout then picks the
 * next state.
 */
using SOLVEFEN.TimApi.StateMachine;

namespace SOLVEFEN.TimApi.StateMachine.States {
  public class LoggingInFailedLogout: DefaultState {

    public LoggingInFailedLogout(AbstractContext context): base(context) {
    }

    // Entry/Exit Actions

    public override void enterState() {
      base.enterState();
      Context.actionClearPendingEvent();
      Context.actionArmTimeoutRequest();
      Context.actionLogout();
    }

    // Transition Actions

    public override void responseRequest() {
      // The logout response is processed in both branches; only auto-disconnect adds closing the
      // link.
      if (Context.conditionIsEnabledAutoDisconnect()) {
        Context.actionProcessResponseLogout();
        Context.actionDisconnect();
        Context.setState(new Disconnected(Context));
      } else {
        Context.actionProcessResponseLogout();
        Context.setState(new LoggedOut(Context));
      }
    }

    public override void responseError() {
      Context.actionProcessResponseError();
      Context.setState(new ErrorState(Context));
    }

    /// <summary>
    /// If no logout response arrives before the timeout, the machine goes to ErrorState.
    /// </summary>
    public override void timeout() {
      Context.actionErrorTimeout();
      Context.setState(new ErrorState(Context));
    }

    public override string getName() {
      return "LoggingInFailedLogout";
    }
  }
}
