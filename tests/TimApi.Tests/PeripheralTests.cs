/*
 * Checks that card-reader, maintenance, dialog, signature, balance and loyalty calls are refused
 * with ApiFunctionDisallowed until the matching guide is in the settings' Guides, and then reach
 * the terminal in the order made. Guides are added either after construction through h.Settings or
 * in the Harness setup delegate, so a guide added while the Terminal already exists takes effect
 * on the next call. Results are checked against the terminal's answers, its ReceivedFunctions log,
 * and LastRequestXml for the body of a request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using Xunit;

namespace TimApi.Tests
{
    // Jobs: card reader, maintenance window, service menu, dialogs, signature capture, balance inquiry, loyalty.
    public class PeripheralTests
    {
        [Fact]
        public void ReaderAndMaintenanceRequestsNeedGuideUnattended()
        {
            using (var h = new Harness())
            {
                // The refused calls are not sent: the sequence checked at the end holds each name
                // only once.
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(() => h.Terminal.OpenReader()).ResultCode);
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(() => h.Terminal.OpenMaintenanceWindow()).ResultCode);

                // Adding the guide to the live settings is enough; the same Terminal then accepts
                // the calls.
                h.Settings.Guides.Add(Guides.Unattended);
                h.Terminal.OpenReader();
                h.Terminal.EjectCard();
                h.Terminal.CloseReader();
                h.Terminal.OpenMaintenanceWindow();
                h.Terminal.ActivateServiceMenu();
                h.Terminal.CloseMaintenanceWindow();

                // The filter keeps only names containing these words, so other traffic such as
                // KeepAlive does not disturb the order check.
                Assert.Equal(new[] { "OpenReader", "EjectCard", "CloseReader", "OpenMaintenanceWindow", "ActivateServiceMenu", "CloseMaintenanceWindow" },
                    h.StandIn.ReceivedFunctions.Where(f => f.Contains("Reader") || f.Contains("Card") || f.Contains("Maintenance") || f.Contains("Service")));
            }
        }

        [Fact]
        public void OpenReaderAsyncRaisesOpenReaderCompleted()
        {
            using (var h = new Harness(s => s.Guides.Add(Guides.Unattended)))
            {
                var completed = new TaskCompletionSource<Terminal.OpenReaderCompletedEventArgs>();
                h.Terminal.OpenReaderCompleted += (s, e) => completed.TrySetResult(e);

                // The result comes back through OpenReaderCompleted, where a null TimError means
                // success.
                h.Terminal.OpenReaderAsync();

                Assert.Null(Harness.Await(completed).TimError);
                Assert.Contains("OpenReader", h.StandIn.ReceivedFunctions);
            }
        }

        [Fact]
        public void DialogsAndSignatureCaptureRunInDialogMode()
        {
            using (var h = new Harness())
            {
                // Dialog mode needs Guides.Dialog in the same way the reader needs
                // Guides.Unattended.
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(() => h.Terminal.OpenDialogMode()).ResultCode);
                h.Settings.Guides.Add(Guides.Dialog);

                h.Terminal.OpenDialogMode();
                var dialog = new ShowDialogRequest();
                dialog.ResourceId = ResourceId.EnterMileage;
                // The check below expects UserInput to equal this placeholder value.
                dialog.PlaceholderItems.Add(1, "12345");
                ShowDialogResponse answer = h.Terminal.ShowDialog(dialog);
                Assert.Equal(Reason.Ok, answer.Reason);
                Assert.Equal("12345", answer.UserInput);

                var capture = new ShowSignatureCaptureRequest();
                ShowSignatureCaptureResponse signature = h.Terminal.ShowSignatureCapture(capture);
                Assert.Equal(ImageFileFormat.Png, signature.ImageFileFormat);
                // The first four bytes are the PNG file signature, matching the reported
                // ImageFileFormat.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, signature.ImageData.Take(4));
                // The width left at the request's default comes back unchanged in the response.
                Assert.Equal(capture.ImageFileWidth, signature.ImageWidth);

                h.Terminal.CloseDialogMode();
                // KeepAlive messages can arrive at any time, so they are skipped when looking for
                // the last function sent.
                Assert.Equal("CloseDialogMode", h.StandIn.ReceivedFunctions.Last(f => f != "KeepAlive"));
            }
        }

        [Fact]
        public void CloseDialogModeInAClosedShiftIsWrongStateAndThePurchaseGoesOn()
        {
            using (var h = new Harness(s => s.Guides.Add(Guides.Dialog)))
            {
                // CloseDialogMode is then sent although dialog mode was never opened, and the
                // terminal answers GaltedexWrongState.
                h.Terminal.Login();
                var completed = new TaskCompletionSource<Terminal.CloseDialogModeCompletedEventArgs>();
                h.Terminal.CloseDialogModeCompleted += (s, e) => completed.TrySetResult(e);

                h.Terminal.CloseDialogModeAsync();

                // The failure arrives in the event's TimError, not as an exception.
                Assert.Equal(ResultCode.GaltedexWrongState, Harness.Await(completed).TimError.ResultCode);
                // The failed close leaves the terminal usable: a purchase of 4.10 CHF still
                // returns Value 410.
                Assert.Equal(410, h.Terminal.Transaction(TransactionType.Purchase, Harness.Chf(4.10m)).Amount.Value);
            }
        }

        [Fact]
        public void ShowDialogOutsideDialogModeOpensItFirst()
        {
            using (var h = new Harness(s => s.Guides.Add(Guides.Dialog)))
            {
                var dialog = new ShowDialogRequest();
                dialog.ResourceId = ResourceId.CheckCode;

                // CheckCode answers with Reason.CodeOk rather than Reason.Ok.
                Assert.Equal(Reason.CodeOk, h.Terminal.ShowDialog(dialog).Reason);

                var functions = h.StandIn.ReceivedFunctions.ToList();
                // ShowDialog opened dialog mode on its own: the terminal saw OpenDialogMode before
                // ShowDialog.
                Assert.True(functions.IndexOf("OpenDialogMode") < functions.IndexOf("ShowDialog"));
            }
        }

        [Fact]
        public void BalanceInquiryAndQueryLoyaltyNeedGuideAdvancedRetail()
        {
            using (var h = new Harness())
            {
                Assert.Equal(ResultCode.ApiFunctionDisallowed, Assert.Throws<TimException>(() => h.Terminal.BalanceInquiry()).ResultCode);
                h.Settings.Guides.Add(Guides.AdvancedRetail);

                BalanceInquiryResponse balance = h.Terminal.BalanceInquiry();
                Assert.Equal("CHF", balance.Amount.Currency);
                // Only the sign of the balance is checked, so any positive value the terminal
                // returns passes.
                Assert.True(balance.Amount.Value > 0);

                CardData card = h.Terminal.QueryLoyalty(true, "Points");
                Assert.False(string.IsNullOrEmpty(card.BrandName));
                // The XML sent for QueryLoyalty must carry both arguments passed above: the
                // loyalty type and the retain-card flag.
                string sent = h.StandIn.LastRequestXml("QueryLoyalty");
                Assert.Contains("Points", sent);
                Assert.Contains("RetainCard", sent);
            }
        }
    }
}
