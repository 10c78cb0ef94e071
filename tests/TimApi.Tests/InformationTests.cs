/*
 * Checks that the library's information calls, error texts, daily log file and settings file
 * reflect the terminal on the other end of the connection. Most tests open a Harness in a using
 * block and drive its Terminal, then compare the parsed responses with the fixed values the
 * terminal answers with. The settings test instead starts its own StandInTerminal, writes a
 * TimApi.cfg beside the library, builds TerminalSettings from it and logs in with a Terminal made
 * from those settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SOLVEFEN.TimApi;
using SOLVEFEN.TimApi.Constants;
using TerminalStandIn;
using Xunit;

namespace TimApi.Tests
{
    // Jobs: information requests, error texts, logging, settings file.
    public class InformationTests
    {
        [Fact]
        public void InformationRequestsReturnTheTerminalsData()
        {
            using (var h = new Harness())
            {
                // The return value is ignored, and the brands are read from the Terminal's Brands
                // property afterwards, so this call must fill that state before the assertion.
                h.Terminal.ApplicationInformation();
                Assert.Contains(h.Terminal.Brands, b => b.BrandName == "Visa");

                SystemInformationResponse system = h.Terminal.SystemInformation();
                Assert.Equal("127.0.0.1", system.NetworkInformation.TerminalIp);
                // The language is read from ConfigData after SystemInformation, so the check
                // relies on that call having updated the terminal's configuration data.
                Assert.Equal("en", h.Terminal.ConfigData.Language);

                HardwareInformationResponse hardware = h.Terminal.HardwareInformation();
                Assert.NotEmpty(hardware.Hardwares);
                Assert.NotEmpty(hardware.KernelVersions);
                // Settings is indexed by SettingType, and the brightness comes back as a string,
                // not a number.
                Assert.Equal("80", hardware.Settings[SettingType.DisplayBrightness]);
            }
        }

        [Fact]
        public void SystemInformationAsyncRaisesSystemInformationCompleted()
        {
            using (var h = new Harness())
            {
                // TrySetResult is used, not SetResult, so a second raise of the event does not
                // throw inside the handler.
                var completed = new TaskCompletionSource<Terminal.SystemInformationCompletedEventArgs>();
                h.Terminal.SystemInformationCompleted += (s, e) => completed.TrySetResult(e);

                // The result arrives only through SystemInformationCompleted, which completes the
                // source read below.
                h.Terminal.SystemInformationAsync();

                Assert.Equal("127.0.0.1", Harness.Await(completed).SystemInformationResponse.NetworkInformation.TerminalIp);
            }
            // A second harness repeats the same check with the other way of raising the event.
            using (var h = new Harness())
            {
                // without the synchronization context the event is raised straight from the library's thread
                h.Terminal.UseAsyncOperationInSyncContext = false;
                var completed = new TaskCompletionSource<Terminal.SystemInformationCompletedEventArgs>();
                h.Terminal.SystemInformationCompleted += (s, e) => completed.TrySetResult(e);

                h.Terminal.SystemInformationAsync();

                Assert.Equal("127.0.0.1", Harness.Await(completed).SystemInformationResponse.NetworkInformation.TerminalIp);
            }
        }

        [Fact]
        public void ReversalOfATransactionTheTerminalNeverMadeIsDeclinedWithCodeTextAndNativeError()
        {
            using (var h = new Harness())
            {
                // TransSeq names a transaction the terminal never made, so the reversal has
                // nothing to take back.
                h.Terminal.TransactionData.TransSeq = "42";

                // The decline surfaces as a TimException rather than as a response.
                var declined = Assert.Throws<TimException>(() => h.Terminal.Transaction(TransactionType.Reversal, Harness.Chf(1m)));

                Assert.Equal(ResultCode.GaltedexUnknownReferenceNumber, declined.ResultCode);
                Assert.Equal("Galtedex unknown reference number", declined.ErrorMessage);
                // NativeError keeps the terminal's own source and text beside the library's mapped
                // code and message.
                Assert.Equal("Terminal", declined.NativeError.Source);
                Assert.Contains("reverse", declined.NativeError.Message);
            }
        }

        [Fact]
        public void ErrorTextsComeFromErrorMessagesCsvInEnglishByDefault()
        {
            // Texts are looked up by result code and language name.
            Assert.Equal("Api function disallowed", ErrorMessages.GetErrorMessage(ResultCode.ApiFunctionDisallowed, "English"));
            // An unknown language name falls back to the English text instead of failing.
            Assert.Equal("Request pending", ErrorMessages.GetErrorMessage(ResultCode.RequestPending, "Klingon"));
        }

        [Fact]
        public void LogFileOfTheDayIsWrittenIntoLogDir()
        {
            // A fresh directory named with a GUID keeps repeated or parallel runs from reading
            // each other's log.
            string dir = Path.Combine(Path.GetTempPath(), "timapi-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (var h = new Harness(s => s.LogDir = dir))
            {
                h.Terminal.Login();
            }

            // The log file is named TimApi_ followed by the local date in yyyyMMdd form.
            string file = Path.Combine(dir, "TimApi_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            // The file may be written after the terminal is disposed, so the check polls for up to
            // ten seconds until it exists and contains Login.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(file) && File.ReadAllText(file).Contains("Login"), 10000));
            // LogDir is static on Logger, so it is reset before the directory is deleted;
            // otherwise later tests in the same process would still point at the removed
            // directory.
            SOLVEFEN.TimApi.Utility.Logger.Logger.LogDir = "";
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SettingsFileBesideTheLibrarySetsTheConnection()
        {
            // Clears any synchronization context on the test thread before the Terminal below is
            // created.
            SynchronizationContext.SetSynchronizationContext(null);
            using (var standIn = new StandInTerminal())
            {
                standIn.Start();
                // The file is placed in the directory of the library's own assembly, which is
                // where the settings are read from.
                string cfg = Path.Combine(Path.GetDirectoryName(typeof(Terminal).Assembly.Location), "TimApi.cfg");
                // Section 21000042 points at this terminal's port with AutoCommit off; section
                // 21000043 holds only an unrelated key.
                File.WriteAllText(cfg + ".tmp", "[21000042]\nConnectionMode=OnFixIP\nConnectionIPString=127.0.0.1\n"
                    + "ConnectionIPPort=" + standIn.Port + "\nAutoCommit=Off\n[21000043]\nColour=Blue\n");
                // Writing to a .tmp file and moving it over with overwrite replaces the file in
                // one step, so a reader never sees half-written content.
                File.Move(cfg + ".tmp", cfg, true);

                TerminalSettings settings = new TerminalSettings("21000042");
                // A section without connection settings is rejected with ArgumentException.
                Assert.Throws<ArgumentException>(() => new TerminalSettings("21000043"));
                // The file is deleted once both constructors ran, so the values checked below were
                // read at construction.
                File.Delete(cfg);

                Assert.Equal(standIn.Port, settings.ConnectionIPPort);
                Assert.False(settings.AutoCommit);
                Terminal terminal = new Terminal(settings);
                terminal.Login();
                terminal.Dispose();
                // Login showing up in ReceivedFunctions proves the Terminal connected to the port
                // read from the file.
                Assert.Contains("Login", standIn.ReceivedFunctions);
            }
        }
    }
}
