using System;

namespace SOLVEFEN.TimApi.StateMachine.States
{
    /// <summary>
    /// Initial state, armed by AbstractContext.start(). Connects right away if auto connect is
    /// enabled, otherwise the state machine waits in Disconnected.
    /// </summary>
    public class Initial : DefaultState
    {
        public Initial(AbstractContext context)
            : base(context)
        {
        }


        public override void enterState()
        {
            base.enterState();

            // Only a failure to start connecting is caught. It ends in Disconnected, just as auto
            // connect off does, and the next request or connect tries again.
            if (Context.conditionIsEnabledAutoConnect())
            {
                try
                {
                    Context.actionConnect();
                }
                catch (Exception)
                {
                    // Connecting could not be started, wait for the next request or connect
                    Context.setState(new Disconnected(Context));

                    return;
                }

                Context.setState(new Connecting(Context));

                return;
            }
            Context.setState(new Disconnected(Context));
        }


        public override String getName()
        {
            return "Initial";
        }
    }
}
