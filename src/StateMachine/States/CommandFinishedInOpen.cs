/*
 * After a command finishes in the open state, this state starts deactivation and moves to
 * Deactivating when auto-deactivate is enabled; otherwise it returns to Open, and it also falls
 * back to Open if actionDeactivate throws.
 */
using System;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    public class CommandFinishedInOpen : DefaultState
    {
        public CommandFinishedInOpen(AbstractContext context)
            : base(context)
        {
        }


        public override void enterState()
        {
            base.enterState();

            if (Context.conditionIsEnabledAutoDeactivate())
            {
                try
                {
                    Context.actionDeactivate();
                }
                catch (Exception)
                {
                    // The command sent was finished, but the deactivation did not work
                    Context.setState(new Open(Context));

                    return;
                }

                // Reached only when actionDeactivate returned without throwing.
                Context.setState(new Deactivating(Context));

                return;
            }
            Context.setState(new Open(Context));
        }


        public override String getName()
        {
            return "CommandFinishedInOpen";
        }
    }
}
