/*
 * Drives payment flows through Terminal: plain transactions and reversals, finalization with a
 * basket, tip and cashback, commit and rollback, cancel, init transaction and receipt formatting.
 * Each test opens a Harness in a using block, optionally enabling guides or turning off AutoCommit
 * through the setup delegate. It then checks the parsed TransactionResponse together with what the
 * terminal recorded in ReceivedFunctions or LastRequestXml. The last test checks, without a
 * terminal, how Amount turns a decimal into minor units.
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
    // Jobs: transactions, commit, rollback, init transaction, receipts.
    public class TransactionTests
    {
        [Theory]
        [InlineData(TransactionType.Purchase)]
        [InlineData(TransactionType.Credit)]
        [InlineData(TransactionType.PreAuthorization)]
        [InlineData(TransactionType.CashAdvance)]
        [InlineData(TransactionType.PurchaseForcedAcceptance)]
        [InlineData(TransactionType.PurchasePhoneAuthorized)]
        public void TransactionWithAmountReturnsWhatTheTerminalAnswered(TransactionType type)
        {
            // Petrol and AdvancedRetail are both enabled so that each listed type is allowed; the
            // theory runs once per InlineData.
            using (var h = new Harness(s => s.Guides.AddRange(new[] { Guides.Petrol, Guides.AdvancedRetail })))
            {
                // CHF uses two decimals, so Chf(12.50m) becomes Value 1250.
                TransactionResponse response = h.Terminal.Transaction(type, Harness.Chf(12.50m));

                Assert.Equal(type, response.TransactionType);
                Assert.Equal(1250, response.Amount.Value);
                Assert.Equal("Visa", response.CardData.BrandName);
                // Each Harness starts fresh, so its first transaction gets TransSeq "1".
                Assert.Equal("1", response.TransactionInformation.TransSeq);
                // The merchant receipt shows the amount in major units with two decimals.
                Assert.Contains("12.50", response.PrintData.MerchantReceipt);
                // The function name sent to the terminal equals the enum member's name.
                Assert.Contains(type.ToString(), h.StandIn.ReceivedFunctions);
            }
        }

        [Fact]
        public void ReversalTakesBackTheTransactionNamedInTransactionData()
        {
            using (var h = new Harness())
            {
                TransactionResponse purchase = h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(7m));
                // The reversal finds its target through TransactionData, not through the amount.
                h.Terminal.TransactionData.TransSeq = purchase.TransactionInformation.TransSeq;

                TransactionResponse reversal = h.Terminal.Transaction(TransactionType.Reversal, Harness.Chf(7m));

                Assert.Equal(700, reversal.Amount.Value);
                // The reversal is itself the second transaction and gets TransSeq "2".
                Assert.Equal("2", reversal.TransactionInformation.TransSeq);
            }
        }

        [Fact]
        public void FinalizePurchaseWithRequestCarriesBasketAndTransactionData()
        {
            using (var h = new Harness(s => s.Guides.Add(Guides.Petrol)))
            {
                // The pre-authorization supplies the TransRef and TransSeq that the finalization
                // refers to.
                TransactionResponse preAuthorization = h.Terminal.Transaction(TransactionType.PreAuthorization, Harness.Chf(50m));
                var request = new TransactionRequest();
                request.Amount = Harness.Chf(42m);
                request.TransactionData = new TransactionData();
                request.TransactionData.TransRef = preAuthorization.TransactionInformation.TransRef;
                request.TransactionData.TransSeq = preAuthorization.TransactionInformation.TransSeq;
                var item = new BasketItem();
                item.ItemId = "4711";
                item.Amount = Harness.Chf(42m);
                item.AmountTax = Harness.Chf(3m);
                item.AmountTotal = Harness.Chf(42m);
                item.ItemQuantity = new ItemQuantity(2, 0, "Pieces");
                request.Basket = new List<BasketItem> { item };

                // The request overload sends the whole TransactionRequest; the finalized value is
                // the requested 42 CHF, i.e. 4200, not the 50 CHF pre-authorized.
                TransactionResponse finalized = h.Terminal.Transaction(TransactionType.FinalizePurchase, request);

                Assert.Equal(4200, finalized.Amount.Value);
                string sent = h.StandIn.LastRequestXml("FinalizePurchase");
                Assert.Contains("4711", sent);
                // TransSeq is written as an attribute in the request XML.
                Assert.Contains("TransSeq=\"" + preAuthorization.TransactionInformation.TransSeq + "\"", sent);
            }
        }

        [Fact]
        public void TipNeedsGuideGastroAndCashbackNeedsGuideAdvancedRetail()
        {
            using (var h = new Harness())
            {
                // Both calls fail before the guides are added, each needing its own guide.
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(
                    () => h.Terminal.TransactionTip(TransactionType.Purchase, Harness.Chf(20m), Harness.Chf(2m))).ResultCode);
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(
                    () => h.Terminal.TransactionCashback(TransactionType.PurchaseWithCashback, Harness.Chf(20m), Harness.Chf(5m))).ResultCode);

                h.Settings.Guides.Add(Guides.Gastro);
                h.Settings.Guides.Add(Guides.AdvancedRetail);

                // A 2 CHF tip comes back as AmountTip Value 200.
                Assert.Equal(200, h.Terminal.TransactionTip(TransactionType.Purchase, Harness.Chf(20m), Harness.Chf(2m)).AmountTip.Value);
                TransactionResponse cashback = h.Terminal.TransactionCashback(TransactionType.PurchaseWithCashback, Harness.Chf(20m), Harness.Chf(5m));
                Assert.Equal(TransactionType.PurchaseWithCashback, cashback.TransactionType);
                // The 5 CHF cashback appears in the request as element text 500; the angle
                // brackets make the match a whole element value.
                Assert.Contains(">500<", h.StandIn.LastRequestXml("PurchaseWithCashback"));
            }
        }

        [Fact]
        public void CommitAndRollbackEndATransactionWaitingForCommit()
        {
            // With AutoCommit off, each transaction stays waiting until Commit or Rollback ends
            // it.
            using (var h = new Harness(s => { s.AutoCommit = false; s.Guides.Add(Guides.Unattended); }))
            {
                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(10m));
                h.Terminal.HoldCommit();
                h.Terminal.Commit();

                h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(20m));
                // The second purchase, over 20 CHF, is rolled back instead of committed.
                h.Terminal.Rollback();

                Assert.Equal(new[] { "HoldCommit", "Commit", "Rollback" },
                    h.StandIn.ReceivedFunctions.Where(f => f == "HoldCommit" || f == "Commit" || f == "Rollback"));
                // The balance counter shows one transaction: the committed one, while the
                // rolled-back one is not counted.
                Assert.Equal(1, h.Terminal.CounterRequest(CounterType.Balance).Counters.Single().Count);
            }
        }

        [Fact]
        public void CancelEndsARunningTransaction()
        {
            using (var h = new Harness())
            {
                h.Terminal.Activate();
                // The delay keeps the purchase open long enough for Cancel to reach it.
                h.StandIn.TransactionDelay = TimeSpan.FromSeconds(5);
                var completed = new TaskCompletionSource<Terminal.TransactionCompletedEventArgs>();
                h.Terminal.TransactionCompleted += (s, e) => completed.TrySetResult(e);

                h.Terminal.TransactionAsync(TransactionType.Purchase, Harness.Chf(9m));
                // Cancel is sent only once the terminal has seen Purchase, so it hits a running
                // transaction instead of arriving first.
                Assert.True(h.StandIn.WaitForFunction("Purchase", TimeSpan.FromSeconds(10)));
                h.Terminal.Cancel();

                // The cancelled transaction ends through TransactionCompleted with ApiCancelEcr in
                // TimError.
                Assert.Equal(ResultCode.ApiCancelEcr, Harness.Await(completed).TimError.ResultCode);
            }
        }

        [Fact]
        public void InitTransactionReturnsTheCardData()
        {
            using (var h = new Harness())
            {
                CardData card = h.Terminal.InitTransaction(true, Harness.Chf(15m));

                Assert.False(string.IsNullOrEmpty(card.BrandName));
                // The last four characters of CardNumberPrintableCh must also end
                // CardNumberPrintable, so both printable forms agree on the final digits.
                Assert.EndsWith(card.CardNumberPrintableCh.Substring(card.CardNumberPrintableCh.Length - 4), card.CardNumberPrintable);
            }
        }

        [Fact]
        public void FieldsOnlyReceiptsAreFormattedAndNormalReceiptsPassedOn()
        {
            using (var h = new Harness())
            {
                // FieldsOnly on both recipients makes the library build the receipts itself from
                // the response fields.
                h.Terminal.PrintOptions.Merchant.PrintFormat = PrintFormat.FieldsOnly;
                h.Terminal.PrintOptions.Cardholder.PrintFormat = PrintFormat.FieldsOnly;
                TransactionResponse fields = h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(12.50m));

                foreach (string receipt in new[] { fields.PrintData.MerchantReceipt, fields.PrintData.CardholderReceipt })
                {
                    // The amount line is padded to a fixed width, with the label on the left and
                    // 12.50 on the right.
                    Assert.Contains("Total-EFT CHF                      12.50", receipt);
                    Assert.Contains("Visa", receipt);
                    Assert.Contains(fields.TransactionInformation.TransSeq, receipt);
                }
                // TransRef is checked only on the merchant receipt.
                Assert.Contains(fields.TransactionInformation.TransRef, fields.PrintData.MerchantReceipt);
                // The receipt built from fields leaves out the terminal's own receipt text, which
                // the second harness shows passed on when the print format is left unchanged.
                Assert.DoesNotContain("stand-in", fields.PrintData.MerchantReceipt);
            }
            using (var h = new Harness())
            {
                TransactionResponse normal = h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(1m));
                Assert.Contains("stand-in", normal.PrintData.MerchantReceipt);
            }
        }

        [Fact]
        public void AmountUsesTheExponentOfItsCurrency()
        {
            // Value is the amount times ten to the currency's exponent: CHF has exponent 2, so
            // 12.50 becomes 1250, and ToString puts the code before the decimal form.
            Assert.Equal(1250, new Amount(12.50m, "CHF").Value);
            Assert.Equal("CHF 12.50", new Amount(12.50m, "CHF").ToString());
            // JPY has exponent 0, so 1234 stays 1234 and prints with no decimals.
            Assert.Equal(1234, new Amount(1234m, "JPY").Value);
            Assert.Equal("JPY 1234", new Amount(1234m, "JPY").ToString());
            // KWD has exponent 3: 1.25 × 1000 = 1250.
            Assert.Equal(1250, new Amount(1.25m, "KWD").Value);
            // Negative amounts keep their sign: -5.50 CHF becomes -550.
            Assert.Equal(-550, new Amount(-5.50m, "CHF").Value);
            // 25000000 × 100 = 2500000000, above int's maximum of 2147483647, so Value holds a
            // type wider than int.
            Assert.Equal(2500000000, new Amount(25000000m, "CHF").Value);
        }
    }
}
