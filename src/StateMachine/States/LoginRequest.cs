using System;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Decision state before logging in: requests the terminal features first if they are not
    /// known yet (LoginRequestFeatures sends the login once they arrived), otherwise logs in.
    /// The login request has to be set before entering (actionSetDefaultLoginRequest).
    /// </summary>
    public class LoginRequest : DefaultState
    {
        public LoginRequest(AbstractContext context)
            : base(context)
        {
        }


        public override void enterState()
        {
            base.enterState();

            // Each path sends exactly one request. The returns keep enterState from sending both
            // the login and the feature request.
            if (Context.conditionHasTerminalFeatures())
            {
                try
                {
                    Context.actionLogin();
                }
                catch (Exception)
                {
                    // The login could not be sent: fail the request and reconnect from scratch
                    Context.setState(new ErrorState(Context));

                    return;
                }

                // Reached only when actionLogin did not throw.
                Context.setState(new LoggingIn(Context));

                return;
            }

            try
            {
                Context.actionRequestFeatures();
            }
            catch (Exception)
            {
                // The feature request could not be sent: fail the request and reconnect from scratch
                Context.setState(new ErrorState(Context));

                return;
            }

            // Reached only when the feature request was sent without an exception.
            Context.setState(new LoginRequestFeatures(Context));
        }


        public override String getName()
        {
            return "LoginRequest";
        }
    }
}
