/*
 * Runs the Terminal's administrative jobs against h.StandIn through a Harness and checks both the
 * typed responses and, where no response shows it, the request XML and function names that reached
 * the terminal. Each test sets up its own state with purchases or credits first, because counters,
 * receipts and commit checks depend on earlier transactions. The blocking calls return their
 * responses directly. The async variant is observed through its completion event, which arrives on
 * another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using Xunit;

namespace TimApi.Tests
{
    // Jobs: balance, reconciliation, counters, receipt request, DCC rates, change settings, reconfig, software update, reboot.
    public class AdminTests
    {
        [Fact]
        public void BalanceSumsTheTransactionsSinceTheLastBalance()
        {
            // The using block disposes both the Terminal and the StandIn terminal even when an
            // assertion throws, so the next test gets a fresh pair.
            using (var h = new Harness())
            {
                // 10.00 plus 2.50 gives 12.50 CHF, which the test expects back as an AmountSum of
                // 1250.
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(10m));
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(2.50m));

                BalanceResponse balance = h.Terminal.Balance();

                // Single() throws unless exactly one brand counter exists, so both purchases must
                // be counted under the same brand.
                Counter visa = balance.Counters.Counters.Single();
                Assert.Equal("Visa", visa.BrandName);
                Assert.Equal(2, visa.Count);
                Assert.Equal(1250, visa.Totals.Single().AmountSum.Value);
                Assert.Contains("Visa 2x", balance.PrintData.MerchantReceipt);
                // A second balance straight after the first has no counters, so a balance resets
                // what it reported.
                Assert.Empty(h.Terminal.Balance().Counters.Counters);
            }
        }

        [Fact]
        public void BalanceAsyncRaisesBalanceCompleted()
        {
            using (var h = new Harness())
            {
                // The event is raised on a pool thread, so a TaskCompletionSource carries its
                // arguments back; TrySetResult ignores any later raise instead of throwing.
                var completed = new TaskCompletionSource<Terminal.BalanceCompletedEventArgs>();
                h.Terminal.BalanceCompleted += (s, e) => completed.TrySetResult(e);

                h.Terminal.BalanceAsync();

                var args = Harness.Await(completed);
                Assert.Null(args.TimError);
                Assert.NotNull(args.BalanceResponse.PrintData);
            }
        }

        [Fact]
        public void ReconciliationAndCounterRequestReportTheCounters()
        {
            using (var h = new Harness())
            {
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(4m));
                h.Terminal.Transaction(TransactionType.Credit, Harness.Chf(1m));

                // One Visa counter holds both a purchase and a credit, so Count is 2 and one total
                // lists both transaction types.
                CounterList counters = h.Terminal.CounterRequest(CounterType.Balance);
                Assert.Equal(CounterType.Balance, counters.CounterType);
                Assert.Equal(2, counters.Counters.Single().Count);
                // Ordering by name makes the check independent of the order the terminal reports:
                // "Credit" sorts before "Purchase".
                Assert.Equal(new[] { TransactionType.Credit, TransactionType.Purchase },
                    counters.Counters.Single().Totals.Single().TrxDetails.Select(d => d.TransactionType).OrderBy(t => t.ToString()));

                // The reconciliation still finds 2 transactions, so the counter request before it
                // left the counters in place.
                ReconciliationResponse reconciliation = h.Terminal.Reconciliation();
                Assert.Equal(2, reconciliation.Counters.Counters.Single().Count);
            }
        }

        [Fact]
        public void ReceiptRequestReprintsAndDccRatesArePrinted()
        {
            using (var h = new Harness())
            {
                TransactionResponse purchase = h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(8m));

                ReceiptRequestResponse reprint = h.Terminal.ReceiptRequest(ReceiptRequestType.Reprint);
                // The reprint is matched to the last purchase through its TransRef appearing on
                // the merchant receipt.
                Assert.Contains(purchase.TransactionInformation.TransRef, reprint.PrintData.MerchantReceipt);

                Assert.False(string.IsNullOrEmpty(h.Terminal.DccRates().MerchantReceipt));
            }
        }

        [Fact]
        public void SettingsReconfigSoftwareUpdateAndRebootReachTheTerminal()
        {
            using (var h = new Harness())
            {
                h.Terminal.ChangeSettings(new List<Setting> { new Setting(SettingType.DisplayBrightness, 80) });
                // ChangeSettings returns nothing to check, so the XML last received for that
                // function is searched for the setting name and its value.
                Assert.Contains("DisplayBrightness", h.StandIn.LastRequestXml("ChangeSettings"));
                Assert.Contains("80", h.StandIn.LastRequestXml("ChangeSettings"));

                Assert.NotNull(h.Terminal.Reconfig());
                Assert.NotEqual(UpdateStatus.Unknown, h.Terminal.SoftwareUpdate());
                h.Terminal.Reboot();

                // Other traffic such as KeepAlive is filtered out, and the remaining four names
                // must arrive in exactly the order called.
                Assert.Equal(new[] { "ChangeSettings", "Reconfig", "SoftwareUpdate", "Reboot" },
                    h.StandIn.ReceivedFunctions.Where(f => f == "ChangeSettings" || f == "Reconfig" || f == "SoftwareUpdate" || f == "Reboot"));
            }
        }

        [Fact]
        public void BalanceWhileATransactionWaitsForCommitIsRefused()
        {
            // With AutoCommit off, the purchase stays open until Commit is called explicitly.
            using (var h = new Harness(s => s.AutoCommit = false))
            {
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(5m));

                var refused = Assert.Throws<TimException>(() => h.Terminal.Balance());

                // Only a non-Ok result code is required, not a specific one.
                Assert.NotEqual(ResultCode.Ok, refused.ResultCode);
                h.Terminal.Commit();
                // After the commit, the balance is accepted and counts the one committed purchase.
                Assert.Equal(1, h.Terminal.Balance().Counters.Counters.Single().Count);
            }
        }
    }
}
