/*
 * Exercises the Terminal's connection lifecycle against h.StandIn: connect and disconnect events,
 * reconnecting after a disconnect, a connection closed by the terminal, broadcast discovery, login
 * and logout, shift activation, status notifications, and refusal of a concurrent request. Events
 * are raised on pool threads and are captured through TaskCompletionSource objects that are
 * awaited with a timeout. Several tests also check which function names reached the terminal and
 * in what order, using h.StandIn.ReceivedFunctions with KeepAlive filtered out.
 */
using System.Linq;
using System.Threading.Tasks;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using Xunit;

namespace TimApi.Tests
{
    // Jobs: connect, disconnect, login, logout, activate, deactivate, terminal status.
    public class ConnectionTests
    {
        [Fact]
        public void ConnectAndDisconnectRaiseTheirEvents()
        {
            using (var h = new Harness())
            {
                // Handlers are attached before Connect so that no event raised during the connect
                // is missed.
                var connected = new TaskCompletionSource<TimException>();
                var status = new TaskCompletionSource<TerminalStatus>();
                var disconnected = new TaskCompletionSource<TimException>();
                h.Terminal.ConnectCompleted += (s, e) => connected.TrySetResult(e);
                h.Terminal.TerminalStatusChanged += (s, e) => status.TrySetResult(e);
                h.Terminal.Disconnected += (s, e) => disconnected.TrySetResult(e);

                h.Terminal.Connect();
                Assert.Null(Harness.Await(connected));
                // The first status after connecting is LoggedOut: the connection is up, but no
                // login has been made.
                Assert.Equal(ConnectionStatus.LoggedOut, Harness.Await(status).ConnectionStatus);
                Assert.Equal(1, h.StandIn.ConnectionsAccepted);

                h.Terminal.Disconnect();
                Harness.Await(disconnected);
                // By the time Disconnected is raised, TerminalStatus already reads Disconnected.
                Assert.Equal(ConnectionStatus.Disconnected, h.Terminal.TerminalStatus.ConnectionStatus);
            }
        }

        [Fact]
        public void PurchaseRightAfterDisconnectGetsItsOwnAnswer()
        {
            using (var h = new Harness())
            {
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(2.10m));
                h.Terminal.Disconnect();

                // Each answer carries its own request's amount (2.20 gives 220, 2.30 gives 230),
                // so no response is matched to the wrong request after the disconnect.
                Assert.Equal(220, h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(2.20m)).Amount.Value);
                Assert.Equal(230, h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(2.30m)).Amount.Value);
            }
        }

        [Fact]
        public void TerminalClosingTheConnectionRaisesDisconnected()
        {
            using (var h = new Harness())
            {
                var disconnected = new TaskCompletionSource<TimException>();
                h.Terminal.Disconnected += (s, e) => disconnected.TrySetResult(e);
                h.Terminal.Login();

                // The close comes from the terminal side, which must surface as Disconnected with
                // TimCommunicationFailure rather than as a clean disconnect.
                h.StandIn.CloseConnections();

                Assert.Equal(ResultCode.TimCommunicationFailure, Harness.Await(disconnected).ResultCode);
            }
        }

        [Fact]
        public void DiscoveryOnLoopbackFindsTheTerminal()
        {
            // The same random id goes into both the settings and the Harness, so the terminal
            // found by discovery must carry this exact id.
            string terminalId = new System.Random().Next(21000100, 21999999).ToString();
            using (var h = new Harness(s =>
            {
                s.TerminalId = terminalId;
                s.ConnectionMode = ConnectionMode.BROADCAST;
                // Port 1 is a placeholder that discovery must replace, as the check against
                // StandIn.Port shows.
                s.ConnectionIPPort = 1;
                s.BroadcastInterface = "lo";
            }, terminalId))
            {
                // Discovery is started before Login, so the terminal can answer the broadcast that
                // Login triggers.
                h.StandIn.StartDiscovery();

                h.Terminal.Login();

                Assert.Equal(h.StandIn.Port, h.Settings.ConnectionIPPort);
                Assert.Equal(ConnectionStatus.LoggedIn, h.Terminal.TerminalStatus.ConnectionStatus);
            }
        }

        [Fact]
        public void LoginReadsFeaturesAndBrandsAndLogoutEndsIt()
        {
            using (var h = new Harness())
            {
                h.Terminal.Login();

                Assert.Equal(h.StandIn.TerminalId, h.Terminal.Features.TerminalId);
                Assert.Contains(Guides.Retail, h.Terminal.Features.Galtedex.Guides);
                Assert.Contains(h.Terminal.Brands, b => b.BrandName == "Visa");
                // A login sends exactly these three functions in this order. KeepAlive can be
                // interleaved at any time, so it is excluded.
                Assert.Equal(new[] { "FeatureRequest", "Login", "ApplicationInformation" },
                    h.StandIn.ReceivedFunctions.Where(f => f != "KeepAlive"));

                h.Terminal.Logout();
                Assert.Equal("Logout", h.StandIn.ReceivedFunctions.Last(f => f != "KeepAlive"));
            }
        }

        [Fact]
        public void DeactivateBeforeActivateIsDoneAndDeactivateReturnsTheShift()
        {
            using (var h = new Harness())
            {
                h.Terminal.Login();
                // A deactivate with no open shift must complete without throwing.
                h.Terminal.Deactivate();

                // the purchase after it opens the shift itself (AutoShiftManagement)
                TransactionResponse purchase = h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(3.20m));
                Assert.Equal(320, purchase.Amount.Value);
                // The deactivate response holds the shift's counters and receipt, which here
                // contain the one Visa purchase.
                DeactivateResponse deactivated = h.Terminal.Deactivate();
                Assert.Contains("Visa", deactivated.PrintData.MerchantReceipt);
                Assert.Equal(1, deactivated.Counters.Counters.Single().Count);

                // The shift opened by the purchase was activation 1, so this explicit activation
                // is number 2.
                Assert.Equal(2, h.Terminal.Activate().ActSeqCounter);
            }
        }

        [Fact]
        public void ActivateAsyncRaisesActivateCompleted()
        {
            using (var h = new Harness())
            {
                var completed = new TaskCompletionSource<Terminal.ActivateCompletedEventArgs>();
                h.Terminal.ActivateCompleted += (s, e) => completed.TrySetResult(e);

                h.Terminal.ActivateAsync();

                var args = Harness.Await(completed);
                Assert.Null(args.TimError);
                // On a fresh harness, the first activation has sequence counter 1.
                Assert.Equal(1, args.ActivateResponse.ActSeqCounter);
            }
        }

        [Fact]
        public void TerminalStatusChangedDeliversTheNotifiedStatus()
        {
            using (var h = new Harness())
            {
                var open = new TaskCompletionSource<TerminalStatus>();
                // Earlier notifications, such as LoggedOut on connect, also raise this event, so
                // only the first one with ManagementStatus Open is kept.
                h.Terminal.TerminalStatusChanged += (s, status) =>
                {
                    if (status.ManagementStatus == ManagementStatus.Open) open.TrySetResult(status);
                };

                h.Terminal.Activate();

                TerminalStatus notified = Harness.Await(open);
                Assert.Equal(ConnectionStatus.LoggedIn, notified.ConnectionStatus);
                Assert.NotEqual(CardReaderStatus.Unknown, notified.CardReaderStatus);
                Assert.NotEmpty(notified.DisplayContent);
            }
        }

        [Fact]
        public void SecondRequestWhileOneRunsIsRefused()
        {
            using (var h = new Harness())
            {
                h.Terminal.Activate();
                // The delay keeps the async purchase running while Balance is called.
                h.StandIn.TransactionDelay = System.TimeSpan.FromSeconds(2);
                h.Terminal.TransactionAsync(TransactionType.Purchase, Harness.Chf(1m));

                // A blocking call made while another request is running throws at once with
                // RequestPending instead of waiting.
                var refused = Assert.Throws<TimException>(() => h.Terminal.Balance());

                Assert.Equal(ResultCode.RequestPending, refused.ResultCode);
            }
        }
    }
}
