/*
 * Runs the imager-facing steps of the IN Cell command end to end against a local ImagerStandIn.
 * Each test builds a command configured for that listener's port, runs one step through Runtime,
 * and then checks the ordered request names the listener recorded in Received, or the exception
 * the step threw. Step parameters hold variable names, not values, so each test sets the host
 * variables that the command resolves at run time. xUnit creates a fresh instance per test, so the
 * constructor and Dispose give every test its own listener and folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Imager;
using Overlord.Commands.GEIncell2000.Exceptions;
using Overlord.Commands.GEIncell2000.Properties;
using Overlord.Utilities;
using Xunit;
using Action = Overlord.Model.Action;

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// The steps that talk to the imager, run through Command as the host runs them, against the
    /// imager stand-in.
    /// </summary>
    public class ImagerJobTests : Host, IDisposable
    {
        /// <summary>
        /// Port 0 is passed in, and the port actually in use is read back from Port whenever a
        /// command is configured.
        /// </summary>
        private readonly ImagerStandIn _imager = new ImagerStandIn(0, TextWriter.Null, scanSeconds: 1);
        private readonly string _folder = NewFolder();
        private readonly string _protocolFile;

        public ImagerJobTests()
        {
            // The protocol file is written into the per-test folder, so Run can send its name and
            // create a folder beside it.
            _protocolFile = WriteProtocol(_folder, "Assay.xaqp");
            SetVariable("protocolVar", _protocolFile);
            SetVariable("folderVar", _folder);
            // The colon and slash in this annotation are removed before it is sent; the Run test
            // expects "Plate1A".
            SetVariable("annoVar", "Plate:1/A");
        }

        public void Dispose()
        {
            _imager.Dispose();
            // The delete is recursive because Run leaves a protocol-named folder under the base
            // folder.
            Directory.Delete(_folder, true);
        }

        private static Action RunStep()
        {
            // Each parameter names a variable set in the constructor, so a test changes what Run
            // sends by calling SetVariable again.
            return Step(Command.ActionTypeEnum.Run, p => { p.ProtocolFile = "protocolVar"; p.BasePath = "folderVar"; p.Annotation = "annoVar"; });
        }

        [Fact]
        public void Check_connection_succeeds_against_the_imager_and_fails_when_nothing_listens()
        {
            Configured(_imager.Port.ToString()).Runtime(Step(Command.ActionTypeEnum.CheckConnection));
            // A successful check sends exactly one state request.
            Assert.Equal(new[] { "GetImagerState" }, _imager.Received);

            // A host name is looked up, and a reply that comes in two writes is read whole.
            var named = Configured(_imager.Port.ToString());
            // Setting Options after Configured replaces the host address, so the name has to be
            // resolved before connecting.
            named.Options["hostName"] = "localhost";
            _imager.SplitReplies = true;
            named.Runtime(Step(Command.ActionTypeEnum.CheckConnection));
            // Received accumulates across commands, so the second check shows up as a second
            // GetImagerState.
            Assert.Equal(new[] { "GetImagerState", "GetImagerState" }, _imager.Received);

            // The check timeout is lowered to 1 so the check against a port with nothing listening
            // gives up quickly instead of waiting out the default.
            Settings.Default["CheckConnectionTimeout"] = 1;
            var error = Assert.Throws<INCellException>(() => Configured(FreePort().ToString()).Runtime(Step(Command.ActionTypeEnum.CheckConnection)));
            Assert.StartsWith("Timeout waiting for imager state. Last error reported", error.Message);
        }

        [Fact]
        public void Run_sends_the_scan_and_waits_until_it_has_ended()
        {
            // The space and ampersand in the folder name must reach the imager unchanged;
            // BaseFolder is compared with the full path below.
            var folder = Path.Combine(_folder, "Plates & Lids");
            Directory.CreateDirectory(folder);
            SetVariable("folderVar", folder);
            Configured(_imager.Port.ToString()).Runtime(RunStep());

            // State polls are filtered out because their number depends on timing; the remaining
            // requests must arrive in exactly this order.
            Assert.Equal(new[] { "Protocol", "ImageStack", "PlateInserted", "GetStatus", "StartScan" },
                _imager.Received.Where(name => name != "GetImagerState"));
            // A state poll as the last request shows that Runtime waited on the imager's state
            // after StartScan before returning.
            Assert.Equal("GetImagerState", _imager.Received.Last());
            Assert.Equal("Assay.xaqp", _imager.Protocol);
            Assert.Equal(folder, _imager.BaseFolder);
            Assert.Equal("Plate1A", _imager.Annotation);
            Assert.Equal("UNIQUE", _imager.FolderNaming);
            Assert.Equal(ImagerStandIn.WaitingForNextPlate, _imager.State);
            // A folder named after the protocol file without its extension exists under the base
            // folder after the run.
            Assert.True(Directory.Exists(Path.Combine(folder, "Assay")));
        }

        [Fact]
        public void Run_fails_when_the_base_folder_is_missing()
        {
            SetVariable("folderVar", Path.Combine(_folder, "missing"));
            var error = Assert.Throws<INCellException>(() => Configured(_imager.Port.ToString()).Runtime(RunStep()));
            Assert.Equal("Selected base path does not exist, check selection in Edit", error.Message);
            // The missing folder is reported before anything reaches the imager, so no Protocol
            // request is recorded.
            Assert.DoesNotContain("Protocol", _imager.Received);
        }

        [Fact]
        public void Run_with_plate_detection_fails_when_no_plate_is_loaded()
        {
            _imager.PlateStatus = "UNLOADED";
            var error = Assert.Throws<INCellException>(() => Configured(_imager.Port.ToString(), checkPlate: "True").Runtime(RunStep()));
            Assert.Equal("Plate not loaded on IN Cell", error.Message);
            // With plate detection on, only the plate status is requested before the step fails;
            // no protocol or scan request follows.
            Assert.Equal(new[] { "GetPlateStatus" }, _imager.Received);
        }

        [Fact]
        public void Run_passes_a_failed_scan_to_the_host()
        {
            _imager.ScanFailure = INCell.ErrorImagerMessageScanFailedLaserAutofocusFailed;
            // A scan failure surfaces as ScanFailedException carrying the imager's message text
            // unchanged.
            var error = Assert.Throws<ScanFailedException>(() => Configured(_imager.Port.ToString()).Runtime(RunStep()));
            Assert.Equal(INCell.ErrorImagerMessageScanFailedLaserAutofocusFailed, error.Message);
        }

        [Fact]
        public void Run_aborted_during_the_scan_cancels_it_and_returns()
        {
            // A 60-second scan keeps the scan running long enough for the abort to arrive
            // mid-scan.
            using (var imager = new ImagerStandIn(0, TextWriter.Null, scanSeconds: 60))
            {
                // The thread polls Received every 50 ms until StartScan is seen and then raises
                // the host's abort flag; IsBackground keeps it from holding the process open if
                // the run never reaches the scan.
                var abort = new Thread(() =>
                {
                    while (!imager.Received.Contains("StartScan")) Thread.Sleep(50);
                    Core.RunEngineAborted = true;
                }) { IsBackground = true };
                abort.Start();

                // An aborted run returns normally instead of throwing.
                Configured(imager.Port.ToString()).Runtime(RunStep());

                // Cancel being the last request shows the scan was cancelled on the imager before
                // Runtime returned.
                Assert.Equal("Cancel", imager.Received.Last());
                Assert.Equal(ImagerStandIn.WaitingForNextPlate, imager.State);
            }
        }

        [Fact]
        public void Setup_test_connection_reports_success_and_failure()
        {
            // The first action presses the test button while the dialog is open, and the second
            // closes it; driver.Messages collects the message texts the dialog showed.
            var driver = Operator.Drive(Configured(_imager.Port.ToString()).Setup,
                form => Operator.Click(form, "btnTestConnection"), form => Operator.Click(form, "btnCancel"));
            Assert.Equal(new[] { "Test connection successful" }, driver.Messages);

            Settings.Default["CheckConnectionTimeout"] = 1;
            driver = Operator.Drive(Configured(FreePort().ToString()).Setup,
                form => Operator.Click(form, "btnTestConnection"), form => Operator.Click(form, "btnCancel"));
            Assert.Equal(new[] { "Test connection failed. Check IN Cell software has robotics mode enabled." }, driver.Messages);
        }
    }
}
