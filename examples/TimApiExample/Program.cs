/*
 * Reads the host, port and amount from optional command-line arguments, falling back to defaults,
 * and points a terminal at that fixed IP address. The purchase and the balance share one Terminal
 * instance. Any TimException turns into exit code 1. The finally block releases the instance and
 * then the library-wide state, whether the run succeeds or fails.
 */
using System;
using System.Globalization;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;

// The start of TimApi: connect to a payment terminal, run a purchase, print its receipts,
// run the day-end balance and end.
//   dotnet run --project examples/TimApiExample -- <host> <port> <amount>
public static class Program
{
    public static int Main(string[] args)
    {
        string host = args.Length > 0 ? args[0] : "127.0.0.1";
        // Parsing runs before the try, so a non-numeric port ends the program with an unhandled
        // exception instead of exit code 1.
        int port = args.Length > 1 ? int.Parse(args[1]) : 7784;
        // The invariant culture makes "12.50" parse with a dot whatever the machine's locale.
        decimal amount = args.Length > 2 ? decimal.Parse(args[2], CultureInfo.InvariantCulture) : 12.50m;

        TerminalSettings settings = new TerminalSettings();
        settings.ConnectionMode = ConnectionMode.ON_FIX_IP;
        settings.ConnectionIPString = host;
        settings.ConnectionIPPort = port;

        Terminal terminal = new Terminal(settings);
        try
        {
            TransactionResponse purchase = terminal.Transaction(TransactionType.Purchase, new Amount(amount, "CHF"));
            Console.WriteLine("Purchase of " + purchase.Amount + " done.");
            Console.WriteLine("--- merchant receipt ---");
            Console.WriteLine(purchase.PrintData.MerchantReceipt);
            Console.WriteLine("--- cardholder receipt ---");
            Console.WriteLine(purchase.PrintData.CardholderReceipt);

            // This is reached only when the purchase returned without throwing.
            BalanceResponse balance = terminal.Balance();
            Console.WriteLine("--- balance ---");
            Console.WriteLine(balance.PrintData.MerchantReceipt);
            return 0;
        }
        catch (TimException e)
        {
            Console.WriteLine("Failed: " + e.ResultCode + " " + e.Message);
            return 1;
        }
        finally
        {
            terminal.Dispose();
            Terminal.TimApiDispose();
        }
    }
}
