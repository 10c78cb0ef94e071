using System;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Decision state after a request on the closed side (logged in, shift closed) finished:
    /// logs out if auto logout is enabled, otherwise returns to LoggedIn.
    /// </summary>
    public class CommandFinishedInClosed : DefaultState
    {
        public CommandFinishedInClosed(AbstractContext context)
            : base(context)
        {
        }


        public override void enterState()
        {
            base.enterState();

            // With auto logout, LoggingOut is entered only after actionLogout returned. If the
            // logout throws, the machine stays in LoggedIn, because the command itself already
            // finished.
            if (Context.conditionIsEnabledAutoLogout())
            {
                try
                {
                    Context.actionLogout();
                }
                catch (Exception)
                {
                    // The command sent was finished, but the logout did not work
                    Context.setState(new LoggedIn(Context));

                    return;
                }

                Context.setState(new LoggingOut(Context));

                return;
            }
            // Without auto logout the session stays logged in for the next request.
            Context.setState(new LoggedIn(Context));
        }


        public override String getName()
        {
            return "CommandFinishedInClosed";
        }
    }
}
