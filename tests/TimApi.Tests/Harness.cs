using System;
using System.Threading;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using TerminalStandIn;
using Xunit;

// The library keeps its message thread, logger and UDP socket in statics that one program sets up once:
// the tests run one after another, as one cash register would use them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimApi.Tests
{
    // A library Terminal joined to the stand-in terminal on a free loopback port; disposing ends both.
    public sealed class Harness : IDisposable
    {
        public readonly StandInTerminal StandIn;
        public readonly TerminalSettings Settings;
        public Terminal Terminal;

        public Harness(Action<TerminalSettings> configure = null, string terminalId = "21000001")
        {
            // run like a console application: no synchronization context, events come on pool threads
            SynchronizationContext.SetSynchronizationContext(null);
            // Port 0 gives StandIn a free port, which it exposes as Port.
            StandIn = new StandInTerminal(0, terminalId);
            StandIn.Start();
            Settings = new TerminalSettings();
            Settings.ConnectionMode = ConnectionMode.ON_FIX_IP;
            Settings.ConnectionIPString = "127.0.0.1";
            Settings.ConnectionIPPort = StandIn.Port;
            // configure runs after the defaults are set, so it can override any of them, such as
            // the connection mode.
            if (configure != null)
            {
                configure(Settings);
            }
            Terminal = new Terminal(Settings);
        }

        public static Amount Chf(decimal value)
        {
            return new Amount(value, "CHF");
        }

        // waits for an event raised on another thread
        public static T Await<T>(System.Threading.Tasks.TaskCompletionSource<T> source)
        {
            // The 20 second bound turns a missing event into a failure instead of a hang. Once
            // Wait succeeds, Result does not block.
            Assert.True(source.Task.Wait(TimeSpan.FromSeconds(20)), "event not raised");
            return source.Task.Result;
        }

        public void Dispose()
        {
            Terminal.Dispose();
            StandIn.Dispose();
        }
    }
}
