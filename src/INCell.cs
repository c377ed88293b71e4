/*
 * Drives an imaging instrument by sending SOAP robotics messages over a Communicate link and
 * parsing the replies back into message objects. Connect must come first, because SendMessage
 * returns an empty string while no link exists. Run checks the paths and stores the scan settings
 * in _scanParameters. It then sends Protocol, ImageStack and PlateInserted, polls the imager state
 * until it reaches WaitingForStartScan, polls GetStatus, and sends StartScan, making up to three
 * passes. GetReturnMessage parses and de-duplicates replies and turns known failure texts into
 * ScanFailedException. The polling loops pump Windows Forms events and send Cancel when
 * Core.RunEngineAborted is set, while the worklist methods copy worklist entries into
 * Core.Variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Overlord.Commands.GEIncell2000.Exceptions;
using Overlord.Commands.GEIncell2000.Messages;
using Overlord.Commands.GEIncell2000.Properties;
using Overlord.Commands.GEIncell2000.Worklist;
using Overlord.Utilities;

namespace Overlord.Commands.GEIncell2000
{
    /// <summary>
    ///   Control class for the GE INCell 2000
    /// </summary>
    internal class INCell : IDisposable
    {
        // 'messageType' values
        internal const string MessageAbort = "Abort";
        /// <summary>
        /// These strings are the switch keys in both SendMessage and GetRobotMessageFromType, so a
        /// value must appear in the factory switch to get its own message class; any unmatched
        /// value silently becomes a GetStatus message.
        /// </summary>
        internal const string MessageCancel = "Cancel";
        internal const string MessageClientMessage = "ClientMessage";
        internal const string MessageGetImagerState = "GetImagerState";
        internal const string MessageGetLampStatus = "GetLampStatus";
        internal const string MessageGetLastImageStack = "GetLastImageStack";
        internal const string MessageGetPlateHeaterStatus = "GetPlateHeaterStatus";
        internal const string MessageGetPlateStatus = "GetPlateStatus";
        internal const string MessageGetStatus = "GetStatus";
        internal const string MessageImagerMessage = "ImagerMessage";
        internal const string MessageImagerState = "ImagerState";
        internal const string MessageImagerStatus = "ImagerStatus";
        internal const string MessageImageStack = "ImageStack";
        internal const string MessageLamp = "Lamp";
        internal const string MessageLastImageStack = "LastImageStack";
        internal const string MessageLoaded = "Loaded";
        internal const string MessagePassword = "Password";
        internal const string MessagePlate = "Plate";
        internal const string MessagePlateHeater = "PlateHeater";
        internal const string MessagePlateInserted = "PlateInserted";
        internal const string MessageProtocol = "Protocol";
        internal const string MessageProtocolList = "ProtocolList";
        internal const string MessageReady = "Ready";
        internal const string MessageScanCancelled = "ScanCancelled";
        internal const string MessageScanComplete = "ScanComplete";
        internal const string MessageStartScan = "StartScan";
        // error messages from the machine
        internal const string ErrorImagerMessageScanFailedLaserAutofocusFailed = "SCAN FAILED : LASER AUTOFOCUS FAILED";
        /// <summary>
        /// CheckForMessageErrors compares the upper-cased imager text against these whole strings,
        /// so they must stay fully upper case and exact; a failure text with extra words would not
        /// match and would pass as a normal reply.
        /// </summary>
        internal const string ErrorImagerMessageScanFailedNoScanAreaDefined = "SCAN FAILED : NO SCAN AREA IS DEFINED";
        internal const string ErrorImagerMessageScanFailedSocketConnectionLost = "SCAN FAILED : SOCKET CONNECTION BETWEEN IMAGER AND ICS LOST";
        internal const string ErrorImagerMessageScanFailedUnknownResponse = "SCAN FAILED : UNKNOWN RESPONSE IS RECEIVED FROM ICS";
        internal const string ErrorImagerMessageScanFailedScannerIoException = "SCAN FAILED : SOCKET CONNECTION IO ERROR";

        private static System.Net.IPAddress _localHostIPAddress = System.Net.IPAddress.Loopback;

        /// <summary>
        /// Null whenever not connected; SendMessage(string) then returns an empty string instead of
        /// sending.
        /// </summary>
        private Communicate _comm;
        /// <summary>
        /// Decides whether Run checks the protocol file and creates the output subfolder on this
        /// machine's own drives.
        /// </summary>
        private bool _isLocalHost;
        /// <summary>
        /// Cached after the first load in GetWorklistParameters and replaced whenever
        /// CreateWorklist saves a new worklist.
        /// </summary>
        private WorklistCollection _worklist;
        /// <summary>
        /// Assigned only in Run; SendMessage reads it to fill the Protocol and ImageStack messages,
        /// so those two must be sent after Run has set it.
        /// </summary>
        private ScanParameters _scanParameters;

        internal void Connect(string hostname, int port)
        {
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Connect - hostname={0} | port={1}",
                hostname,
                port));

            // Closing any existing link first means repeated Connect calls replace the old
            // Communicate rather than leaving it open alongside the new one.
            Disconnect();
            System.Net.IPAddress ipAddress;
            // TryParse only accepts a literal IP address; a host name is looked up instead, and
            // its first IPv4 address is used, as the client connects over IPv4.
            if (!System.Net.IPAddress.TryParse(hostname, out ipAddress))
                ipAddress = Array.Find(System.Net.Dns.GetHostAddresses(hostname),
                    address => address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            _isLocalHost = _localHostIPAddress.Equals(ipAddress);
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Connect - ipAddress={0}",
                ipAddress));

            _comm = new Communicate(ipAddress, port);
            Core.OverlordTraceSourceWrite("GEINCell.INCell.Connect - Complete");
        }

        internal void Disconnect()
        {
            Core.OverlordTraceSourceWrite("GEINCell.INCell.Disconnect");

            // Clearing _comm after disconnecting makes a second Disconnect, for example the one
            // from Dispose, do nothing.
            if (_comm != null)
            {
                Core.OverlordTraceSourceWrite("GEINCell.INCell.Disconnect - Comm Exists");
                _comm.Disconnect();
                _comm = null;
            }

            Core.OverlordTraceSourceWrite("GEINCell.INCell.Disconnect - Complete");
        }

        /// <summary>
        /// A reply within the short CheckConnectionTimeout (in seconds) counts as connected;
        /// GetImagerStateNumber returning -1 after an abort also returns true here, and with
        /// throwError false every failure becomes false.
        /// </summary>
        internal bool CheckConnection(bool throwError = true)
        {
            try
            {
                Core.OverlordTraceSourceWrite("GEINCell.INCell.CheckConnection");
                var state = GetImagerStateNumber(Settings.Default.CheckConnectionTimeout);
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.CheckConnection - state={0}", state));
                return true;
            }
            catch (Exception ex)
            {
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.CheckConnection - error={0}", ex));
                if (throwError) throw;
                return false;
            }
        }

        internal void Cancel(string source)
        {
            try
            {
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Cancel - {0}", source));
                // Cancel goes out without waiting for a reply; the short sleep and DoEvents give
                // the message time to leave and let the UI process pending events.
                SendMessage(MessageCancel);
                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Cancel - {0} - Complete", source));
            }
            catch (Exception ex)
            {
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Cancel - {0} - error={1}", source, ex));
                throw;
            }
        }

        /// <summary>
        /// timeout is in seconds; 0 selects the setting, which is in minutes, so a setting of 2
        /// gives 120 seconds of polling.
        /// </summary>
        internal int GetImagerStateNumber(int timeout = 0)
        {
            if (timeout == 0) timeout = Settings.Default.GetImagerStateNumberTimeout * 60;
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetImagerStateNumber - timeout={0}", timeout));

            // The loop repeats while now is not later than endTime, since DateTime.Compare returns
            // 1 only when the first time is later.
            var endTime = DateTime.Now.AddSeconds(timeout);
            Exception exStored = null;
            do
            {
                // Reset on every pass, so the final timeout message only quotes an error from the
                // last pass; a last pass that parsed a reply without an ImagerState leaves it null
                // and gives the plain message.
                exStored = null;
                try
                {
                    string allMessages = SendMessage(MessageGetImagerState);
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetImagerStateNumber - response={0}",
                        allMessages));
                    // Filtering by ImagerState means a reply holding only other message types
                    // yields an empty list and the loop simply polls again.
                    var messages = GetReturnMessage(allMessages, typeof (ImagerState));
                    if (messages.Count > 0)
                    {
                        int state = ((ImagerState) messages[0]).GetImagerState();
                        Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetImagerStateNumber - state={0}", state));
                        return state;
                    }
                }
                catch (ScanFailedException ex)
                {
                    // A scan failure reported by the imager ends polling at once, while any other
                    // exception is stored and retried until the timeout.
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetImagerStateNumber - ScanFailedException - error={0}",
                        ex));
                    throw;
                }
                catch (Exception ex)
                {
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetImagerStateNumber - error={0}", ex));
                    exStored = ex;
                }

                // The abort check runs only on passes that did not return a state; -1 tells
                // callers no state was read.
                if (Core.RunEngineAborted)
                {
                    Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                    Cancel("INCell.GetImagerStateNumber");
                    return -1;
                }

                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            } while (DateTime.Compare(DateTime.Now, endTime) != 1);

            // Reached only after every pass failed to return a state before endTime passed.
            if (exStored == null) throw new INCellException("Timeout waiting for imager state");
            throw new INCellException(String.Format("Timeout waiting for imager state. Last error reported: '{0}'",
                exStored.Message));
        }

        /// <summary>
        /// Returns true for every status except exactly "UNLOADED", so the fallback "Plate status
        /// unknown" also counts as loaded; the loop only repeats if GetPlateStatus returns an empty
        /// string.
        /// </summary>
        internal bool IsPlateLoaded()
        {
            string response = String.Empty;
            string plateStatus = String.Empty;
            Core.OverlordTraceSourceWrite("GEINCell.INCell.IsPlateLoaded");
            // IsPlateLoadedTimeout is in minutes, unlike the seconds used by GetImagerStateNumber.
            var endTime = DateTime.Now.AddMinutes(Settings.Default.IsPlateLoadedTimeout);
            while (plateStatus == String.Empty)
            {
                try
                {
                    response = SendMessage(MessageGetPlateStatus);
                    var messages = GetReturnMessage(response, typeof (Plate));
                    // The first reply without a Plate message still sets a non-empty status, which
                    // ends the loop after this pass.
                    plateStatus = messages.Count > 0 ? ((Plate) messages[0]).GetPlateStatus() : "Plate status unknown";
                    System.Threading.Thread.Sleep(500);
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.IsPlateLoaded - plateStatus={0}",
                        plateStatus));
                    System.Windows.Forms.Application.DoEvents();

                    // The abort and timeout checks sit inside the try, so the timeout
                    // INCellException thrown below is caught by the catch that follows.
                    if (Core.RunEngineAborted)
                    {
                        Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                        Cancel("INCell.IsPlateLoaded");
                        return false;
                    }
                    if (DateTime.Compare(DateTime.Now, endTime) == 1)
                    {
                        throw new INCellException("Timeout waiting for plate status");
                    }
                }
                catch (Exception ex)
                {
                    // This inner block always ends in the bare catch, because both a parse failure
                    // and the INCellException built here are caught by it; the caller therefore
                    // always receives the original exception ex, rethrown with throw ex, which
                    // resets its stack trace.
                    try
                    {
                        var messages = GetReturnMessage(response, typeof (Plate));
                        plateStatus = messages.Count > 0
                            ? ((Plate) messages[0]).GetPlateStatus()
                            : "Plate status unknown";
                        throw new INCellException(plateStatus, ex);
                    }
                    catch
                    {
                        throw ex;
                    }
                }
            }

            // The comparison is case-sensitive, so "Unloaded" would count as loaded.
            var plateLoaded = plateStatus != "UNLOADED";
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.IsPlateLoaded - plateLoaded={0}", plateLoaded));
            return plateLoaded;
        }

        internal void Run(string protocol, string basepath, string annotation, string saveType)
        {
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - protocol={0} | basepath={1} | annotation={2} | saveType={3}",
                protocol,
                basepath,
                annotation,
                saveType));

            // clean the folder portion of the passed annotation text
            annotation = annotation.Replace("&", String.Empty)
                .Replace("\"", String.Empty)
                .Replace("\\", String.Empty)
                .Replace("/", String.Empty)
                .Replace(":", String.Empty)
                .Replace("*", String.Empty)
                .Replace("?", String.Empty)
                .Replace("<", String.Empty)
                .Replace(">", String.Empty)
                .Replace("|", String.Empty);
            // The cap applies after stripping, so "a/b:c" becomes "abc", and a 40-character
            // annotation with 5 removed characters keeps the first 30 of the remaining 35.
            if (annotation.Length > 30) annotation = annotation.Substring(0, 30);
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - updated annotation='{0}'", annotation));

            // if base path is directory does not exist then this is enough:
            // * Operation will fail
            if (!Directory.Exists(basepath))
            {
                // The base path is checked on this machine's file system whether or not the imager
                // is local.
                throw new INCellException("Selected base path does not exist, check selection in Edit");
            }

            // Only the bare name goes to the imager, for example "C:\Protocols\Assay1.xml" becomes
            // "Assay1".
            var protocolName = Path.GetFileNameWithoutExtension(protocol);
            // With a remote imager, neither the protocol file check nor the subfolder creation
            // happens, because its paths may not be visible from here.
            if (_isLocalHost)
            {
                if (File.Exists(protocol))
                {
                    // perform a test to see if we can create a folder in the given path
                    try
                    {
                        // is the annotation folder available (if so, don't attempt to 
                        // create it again)
                        var subfolder = Path.Combine(basepath, protocolName ?? String.Empty);
                        // The subfolder is named after the protocol, not the annotation, and a
                        // failure to create it is only logged.
                        if (!Directory.Exists(subfolder))
                        {
                            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - subfolder={0}",
                                subfolder));
                            Directory.CreateDirectory(subfolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - Generate sub-folder - error={0}", ex));
                        // Some ICS instruments are stand-alone and so they have access to all the
                        // drives on the client machine (i.e. they are also the server), however they
                        // cannot access remote servers, other network attached devices or storage.
                        // Alternatively some ICS instruments may be client-server and so can only
                        // see their own drives and those drives on the server as well - they do
                        // not have direct access to the client's own drivves. Also note, that 
                        // other remote laptops operating as ICS clients would appear to the 
                        // connected ICS instruments to be remote servers and hence work in a similar
                        // fashion to a local client-server system (and hence not see the client that
                        // connects to it, just the drives on that machine). 
                        // * Therefore no exception is thrown here as it is not known
                        // * if the user defines a correct path or not.
                    }
                }
                else
                    throw new INCellException(String.Format("Selected protocol file does not appear to exist " +
                                                            "since selection, re-select in Edit. Location of " +
                                                            "missing file is '{0}'", protocol));
            }

            // issue parameters for the scan as a whole
            _scanParameters = new ScanParameters
            {
                Protocol = protocolName,
                FolderPath = basepath,
                FolderAnnotation = annotation,
                SaveType = saveType
            };
            // _scanParameters must be in place before the loop, because SendMessage reads it to
            // build the Protocol and ImageStack messages.
            Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - Scan parameters created");

            // state will depend on settings, so it is not good enough just to issue
            // the 'StartScan' messages, we have to wait for the state to change to
            // 'waiting for startscan'... and hence validation.

            // failed flag
            var success = false;

            // try a number of times to guarantee success
            const int maxAttempts = 3;
            // Up to maxAttempts full passes of Protocol, ImageStack, PlateInserted, state wait,
            // status check and StartScan happen before giving up. A pass only counts as failed
            // when the StartScan reply contains "NOT BEEN ASSIGNED"; any exception thrown inside a
            // pass leaves the loop at once with no retry.
            for (var i = 0; i < maxAttempts; ++i)
            {
                // set the current protocol to be used for next back
                Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - Send set protocol");
                // Protocol, ImageStack and PlateInserted are sent without waiting for a reply (see
                // SendMessage), so the logged responses are whatever Communicate returns; each is
                // followed by a one-second pause.
                var allMessages = SendMessage(MessageProtocol);
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - Protocol - response={0}",
                    allMessages));
                System.Threading.Thread.Sleep(1000);

                // set the image save parameters
                allMessages = SendMessage(MessageImageStack);
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - ImageStack - response={0}",
                    allMessages));
                System.Threading.Thread.Sleep(1000);

                // set machine loaded state
                allMessages = SendMessage(MessagePlateInserted);
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - PlateInserted - response={0}",
                    allMessages));
                System.Threading.Thread.Sleep(1000);

                // wait for machine to move from 'Waiting for PlateInserted' to 'Waiting for StartScan'
                var endTime = DateTime.Now.AddMinutes(Settings.Default.PreRunCheckTimeout);
                // Starting at -1 guarantees the wait loop is entered; -1 is not a StateValue that
                // GetStateDescription names.
                var state = -1;
                while (state != (int) ImagerState.StateValue.WaitingForStartScan)
                {
                    System.Threading.Thread.Sleep(1000);
                    // Each call may itself poll for GetImagerStateNumberTimeout minutes and throw;
                    // a -1 from an abort is caught by the abort check below, which returns.
                    state = GetImagerStateNumber();
                    var stateDescription = GetStateDescription(state);

                    Core.OverlordTraceSourceWrite(
                        String.Format("GEINCell.INCell.Run - state={0} | description={1}",
                            state,
                            stateDescription));

                    if (state == (int) ImagerState.StateValue.WaitingForStartScan) break;

                    if (Core.RunEngineAborted)
                    {
                        Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                        Cancel("INCell.Run.1");
                        return;
                    }

                    // The PreRunCheckTimeout deadline covers only this state wait; the status wait
                    // after it gets a fresh deadline.
                    if (DateTime.Compare(DateTime.Now, endTime) == 1)
                    {
                        throw new INCellException(
                            String.Format("Timeout waiting for 'StartScan'. Imager is not ready, " +
                                          "current state is {0} ({1})", stateDescription, state));
                    }
                }

                // get imager ready for an actual StartScan
                Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - StartScan beginning soon...");
                System.Threading.Thread.Sleep(1000);
                // PreRunCheckTimeout is in minutes, as in the state wait above.
                endTime = DateTime.Now.AddMinutes(Settings.Default.PreRunCheckTimeout);
                // Distinguishes a break after a parsed reply from the loop running out of time.
                var statusReceived = false;
                do
                {
                    // GetStatus falls to SendMessage's default branch and waits for a reply; there
                    // is no pause between attempts in this loop.
                    allMessages = SendMessage(MessageGetStatus);
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - GetStatus - response={0}",
                        allMessages));
                    try
                    {
                        // Any reply that parses and passes CheckForMessageErrors counts, even an
                        // empty list, since no return type is requested.
                        GetReturnMessage(allMessages);
                        statusReceived = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        // A ScanFailedException raised by the parse is also caught here and
                        // retried until the deadline.
                        Core.OverlordTraceSourceWrite(
                            String.Format("GEINCell.INCell.Run - Wrong state result, attempting STATUS... - error={0}", ex));
                    }

                    if (Core.RunEngineAborted)
                    {
                        Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                        Cancel("INCell.Run.2");
                        return;
                    }
                } while (DateTime.Compare(DateTime.Now, endTime) != 1);

                if (!statusReceived)
                    throw new INCellException("Timeout waiting for status response");

                Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - Requesting ImagerStatus...");
                // StartScan is sent without waiting, and a case-insensitive "NOT BEEN ASSIGNED" in
                // the reply marks the pass as failed and starts the next one, resending all setup
                // messages.
                allMessages = SendMessage(MessageStartScan);
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Run - StartScan - response={0}",
                    allMessages));
                System.Threading.Thread.Sleep(1000);
                if (allMessages.ToUpper().Contains("NOT BEEN ASSIGNED"))
                {
                    Core.OverlordTraceSourceWrite(
                        String.Format("GEINCell.INCell.Run - Checking parameters, FAILED ATTEMPT {0}...", i + 1));
                }
                else
                {
                    Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - Checking parameters success");
                    success = true;
                    break;
                }
            }

            // Only reached after three passes that each got a "NOT BEEN ASSIGNED" reply; every
            // other failure already threw or returned inside the loop.
            if (!success)
            {
                throw new INCellException(String.Format("Error setting parameters for run. {0} unsuccessful attempts.",
                    maxAttempts));
            }

            Core.OverlordTraceSourceWrite("GEINCell.INCell.Run - Complete");
        }

        /// <summary>
        /// Maps the five named StateValue members to text for logs and errors; anything else,
        /// including -1, gives the "Unable to determine state" text with the number.
        /// </summary>
        private static string GetStateDescription(int state)
        {
            switch (state)
            {
                case (int) ImagerState.StateValue.WaitingForPlate:
                    return "Waiting for Next Plate";
                case (int) ImagerState.StateValue.LoadDelay:
                    return "Load delay";
                case (int) ImagerState.StateValue.WaitingForStartScan:
                    return "Waiting for StartScan";
                case (int) ImagerState.StateValue.LampWarmup:
                    return "Lamp Warm Up";
                case (int) ImagerState.StateValue.Scanning:
                    return "Scanning";
                default:
                    return String.Format("Unable to determine state given: {0}", state);
            }
        }

        /// <summary>
        /// Builds the message object for messageType, fills it where needed, and sends it; only the
        /// default branch waits for a reply, so the query messages return the imager's answer.
        /// </summary>
        private string SendMessage(string messageType)
        {
            // An empty or null type sends nothing and returns an empty string.
            if (String.IsNullOrEmpty(messageType)) return String.Empty;
            var message = GetRobotMessageFromType(messageType);
            // The message is built before this check, so the factory still logs the type even when
            // no link exists.
            if (_comm != null)
            {
                switch (messageType)
                {
                    case MessageProtocol:
                        ((Protocol) message).SetProtocolName(_scanParameters.Protocol);
                        return SendMessage(message);

                    case MessageImageStack:
                        ((ImageStack) message).SetBaseFolderPath(_scanParameters.FolderPath);
                        ((ImageStack) message).SetFolderNaming(_scanParameters.SaveType);
                        ((ImageStack) message).SetAnnotation(_scanParameters.FolderAnnotation);
                        return SendMessage(message);

                    case MessageLoaded:
                    case MessagePlateInserted:
                    case MessageStartScan:
                        return SendMessage(message);

                    case MessageAbort:
                        ((Abort) message).SetReason("Overlord STOP requested - Abort");
                        return SendMessage(message);

                    case MessageCancel:
                        ((Messages.Cancel) message).SetReason("Overlord STOP requested - Cancel");
                        return SendMessage(message);

                    default:
                        // Any type not listed above, including unknown types that the factory
                        // turned into GetStatus, is sent and waits for a response.
                        return SendMessage(message, true);
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Requires _comm to be non-null; the string overload above checks this before calling
        /// here.
        /// </summary>
        private string SendMessage(RoboticsMessage message, bool waitForResponse = false)
        {
            return _comm.SendMessage(message.GetSoapMessage(), waitForResponse);
        }

        /// <summary>
        /// Parses raw reply text into messages, logs each body, drops repeated copies, raises known
        /// imager failures, and, if returnType is given, keeps only messages of exactly that type.
        /// </summary>
        internal static List<RoboticsMessage> GetReturnMessage(string messageContent, Type returnType = null)
        {
            var allMessages = RoboticsMessageHandler.ParseXML(messageContent);
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Connect - allMessages.Count={0}",
                allMessages.Count));
            // An empty parse returns at once, skipping the duplicate removal and the error check.
            if (allMessages.Count == 0) return allMessages;

            foreach (var message in allMessages)
            {
                Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.Connect - messageBody={0}",
                    message.GetSoapMessageBody()));
            }

            // The first copy of each distinct SOAP text is kept in arrival order, so A, A(copy), B
            // becomes A, B.
            if (allMessages.Count > 1)
            {
                // due to 2 copies of same response coming back...
                var uniqueMessages = new List<RoboticsMessage>();
                foreach (var message in allMessages)
                {
                    var isUnique = true;
                    foreach (var existing in uniqueMessages)
                    {
                        // The reference test only excludes the same instance; duplicates are
                        // detected by comparing the full serialised SOAP text.
                        if (message != existing && message.GetSoapMessage() == existing.GetSoapMessage())
                        {
                            isUnique = false;
                            break;
                        }
                    }

                    if (isUnique) uniqueMessages.Add(message);
                }

                allMessages = uniqueMessages;
            }

            // Runs before type filtering, so a failure message throws even when the caller asked
            // only for, say, ImagerState.
            CheckForMessageErrors(allMessages);

            // no return type type required?
            if (returnType == null) return allMessages;

            // filter
            var messages = new List<RoboticsMessage>();
            foreach (var message in allMessages)
            {
                // GetType() equality matches the exact class only; instances of a subclass of
                // returnType are dropped.
                if (message.GetType() == returnType) messages.Add(message);
            }

            return messages;
        }

        private static void CheckForMessageErrors(IEnumerable<RoboticsMessage> messages)
        {
            // With the CheckForMessageErrors setting off, failure texts from the imager are
            // returned as ordinary messages.
            if (!Settings.Default.CheckForMessageErrors) return;

            // check all messages for errors on the machine side and throw 
            // an instance of the known .NET exceptions if we find one.
            foreach (var message in messages)
            {
                var imagerMessage = message as ImagerMessage;
                if (imagerMessage != null)
                {
                    var messageText = imagerMessage.GetImagerMessage();
                    // The upper-cased text is matched, but the exception carries the imager's
                    // original wording.
                    switch (messageText.ToUpper())
                    {
                        case ErrorImagerMessageScanFailedLaserAutofocusFailed:
                        case ErrorImagerMessageScanFailedNoScanAreaDefined:
                        case ErrorImagerMessageScanFailedSocketConnectionLost:
                        case ErrorImagerMessageScanFailedUnknownResponse:
                        case ErrorImagerMessageScanFailedScannerIoException:
                            throw new ScanFailedException(messageText);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each messageType constant to a new, empty message instance; callers set any fields
        /// afterwards.
        /// </summary>
        internal static RoboticsMessage GetRobotMessageFromType(string messageType)
        {
            Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetRobotMessageFromType - messageType={0}",
                messageType));
            switch (messageType)
            {
                case MessageAbort:
                    return new Abort();
                case MessageCancel:
                    return new Messages.Cancel();
                case MessageClientMessage:
                    return new ClientMessage();
                case MessageGetImagerState:
                    return new GetImagerState();
                case MessageGetLampStatus:
                    return new GetLampStatus();
                case MessageGetLastImageStack:
                    return new GetLastImageStack();
                case MessageGetPlateHeaterStatus:
                    return new GetPlateHeaterStatus();
                case MessageGetPlateStatus:
                    return new GetPlateStatus();
                case MessageGetStatus:
                    return new GetStatus();
                case MessageImagerMessage:
                    return new ImagerMessage();
                case MessageImagerState:
                    return new ImagerState();
                case MessageImagerStatus:
                    return new ImagerStatus();
                case MessageImageStack:
                    return new ImageStack();
                case MessageLamp:
                    return new Lamp();
                case MessageLastImageStack:
                    return new LastImageStack();
                case MessageLoaded:
                    return new Loaded();
                case MessagePassword:
                    return new Password();
                case MessagePlate:
                    return new Plate();
                case MessagePlateHeater:
                    return new PlateHeater();
                case MessagePlateInserted:
                    return new PlateInserted();
                case MessageProtocol:
                    return new Protocol();
                case MessageProtocolList:
                    return new ProtocolList();
                case MessageReady:
                    return new Ready();
                case MessageScanCancelled:
                    return new ScanCancelled();
                case MessageScanComplete:
                    return new ScanComplete();
                case MessageStartScan:
                    return new StartScan();
            }

            // Unknown or null type names fall back to a GetStatus request rather than failing.
            return new GetStatus();
        }

        /// <summary>
        /// Loads the worklist once, trying the WorklistDefaultPath setting first and then
        /// Worklists\Worklist.xml in the install folder. It then copies one plate entry's protocol
        /// name and annotation, plus the worklist's base path, into the named variables.
        /// </summary>
        internal void GetWorklistParameters(string plateNumberVariable, string protocolVariable,
            string basePathVariable, string annotationVariable)
        {
            if (_worklist == null)
            {
                // try to load it from the last default path
                var filename = Settings.Default.WorklistDefaultPath;
                if (!File.Exists(filename))
                {
                    // if we cant then load it from the installed worklist
                    filename = Path.Combine(Core.InstallDirectory.FullName,
                        "Worklists\\Worklist.xml");
                    if (!File.Exists(filename))
                    {
                        throw new INCellException("Worklist cannot be loaded. Default worklist " +
                                                  "file does not exist.");
                    }
                }
                try
                {
                    _worklist = new WorklistCollection(filename);
                }
                catch (Exception ex)
                {
                    Core.OverlordTraceSourceWrite(String.Format("GEINCell.INCell.GetWorklistParameters - error={0}",
                        ex));
                    throw new INCellException(String.Format("Worklist cannot be loaded: {0}", ex.Message));
                }
            }

            // get the plate number to use
            int plateNumber;
            var plateNumberString = Core.Variables.QueryAsString(plateNumberVariable);
            // The plate variable's text must parse as an integer, so "3" works while "3.0" or an
            // empty value throws.
            if (!Int32.TryParse(plateNumberString, out plateNumber))
            {
                throw new INCellException("Invalid plate number - value must be numeric");
            }

            // Variables are written in order, so a missing base path or annotation variable throws
            // after the earlier variables have already been set.
            if (Core.Variables.ContainsKey(protocolVariable))
            {
                Core.Variables[protocolVariable].Value = _worklist[plateNumber].ProtocolName;
            }
            else throw new INCellException("Variable " + protocolVariable + " does not exist");

            if (Core.Variables.ContainsKey(basePathVariable))
            {
                Core.Variables[basePathVariable].Value = _worklist.BasePath;
            }
            else throw new INCellException("Variable " + basePathVariable + " does not exist");

            if (Core.Variables.ContainsKey(annotationVariable))
            {
                Core.Variables[annotationVariable].Value = _worklist[plateNumber].Annotation;
            }
            else throw new INCellException("Variable " + annotationVariable + " does not exist");
        }

        /// <summary>
        /// Shows the worklist dialog and, only when it returns OK, saves its XML, rebuilds the
        /// cached worklist and updates the plate count variable; cancelling changes nothing.
        /// </summary>
        internal void CreateWorklist(Command.eIncellType incellType, string cancelVariable, string plateCountVariable)
        {
            using (var form = new WorklistForm(incellType, cancelVariable))
            {
                var result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    var xml = form.Worklist;
                    var filename = Settings.Default.WorklistDefaultPath;
                    // Only an empty setting falls back to the install path here, whereas
                    // GetWorklistParameters falls back whenever the file does not exist.
                    if (String.IsNullOrEmpty(filename))
                    {
                        filename = Path.Combine(Core.InstallDirectory.FullName,
                            "Worklists\\Worklist.xml");
                    }
                    var directory = Path.GetDirectoryName(filename);
                    if (directory != null && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
                    File.WriteAllText(filename, xml);
                    // The cached worklist is built from the XML text itself rather than from the
                    // file just written.
                    _worklist = new WorklistCollection(xml);

                    // update the plate count variable
                    if (Core.Variables.ContainsKey(plateCountVariable))
                    {
                        // A missing plate count variable is skipped silently, unlike the missing
                        // variables in GetWorklistParameters, which throw.
                        Core.Variables[plateCountVariable].Value = _worklist.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Disposing only closes the link, and calling it more than once is harmless because
        /// Disconnect clears _comm.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }
    }
}
