// Stand-in for the payment terminal (a device), not the real terminal: written for the tests
// and the example. Console entry:
//   dotnet run --project stubs/TerminalStandIn -- [port] [--verbose]
// listens on 127.0.0.1:<port> (7784 by default), answers UDP discovery, runs until Ctrl-C / SIGTERM.

using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace TerminalStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 7784;
            bool verbose = false;
            foreach (string a in args)
            {
                if (a == "--verbose" || a == "-v") verbose = true;
                else if (!int.TryParse(a, out port) || port < 0 || port > 65535)
                {
                    Console.Error.WriteLine("usage: TerminalStandIn [port] [--verbose]");
                    return 2;
                }
            }

            using var terminal = new StandInTerminal(port);
            if (verbose) terminal.Log = line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + line);
            try { terminal.Start(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + e.Message);
                return 1;
            }
            string discovery = "answering discovery on UDP " + StandInTerminal.DiscoveryRequestPort;
            try { terminal.StartDiscovery(); }
            catch (SocketException e) { discovery = "discovery off (" + e.Message + ")"; }

            var stop = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            Console.WriteLine("Payment terminal stand-in " + terminal.TerminalId + " listening on 127.0.0.1:" + terminal.Port
                + ", " + discovery + "; Ctrl-C stops it");
            stop.Wait();
            return 0;
        }
    }
}
