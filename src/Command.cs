/*
 * Adds one device command to a step-based host: it stores connection and run settings, shows
 * setup, edit and selection forms, and executes steps against an imager over TCP. Setup writes
 * five option keys that Validate later checks and that Image, Edit, Runtime and ToString read back
 * by parsing the stored strings. Runtime connects an INCell instance on the first step that runs
 * and keeps it for later steps. It then dispatches on the step's action type. A Run step waits for
 * a ready state, starts the scan and polls until the state drops. Any Runtime error, and host
 * shutdown, disposes and drops that instance, so the next step reconnects.
 */
using Overlord.Utilities;
using Overlord.Utilities.Commands;
using Overlord.Utilities.Help;
using Overlord.Commands.GEIncell2000.Exceptions;
using Overlord.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Overlord.Commands.GEIncell2000
{
    [GARBEMEXCommand]
    public class Command : Overlord.Utilities.Command
    {
        #region Enumerations
        /// <summary>
        /// Stored in Options as the member name from ToString() and read back with Enum.Parse, so
        /// renaming a member makes saved settings fail to parse with an exception.
        /// </summary>
        public enum eIncellType
        {
            e2000,
            e6000,
            e2200
        }
        /// <summary>
        /// The step kinds read from ParameterHelper.ActionType; Runtime, ToString and
        /// GetActionTimeParameters each switch on these values.
        /// </summary>
        internal enum ActionTypeEnum { Run, Select, CreateWorklist, GetWorklistValue, CheckConnection };
        #endregion

        #region Private Constants
        /// <summary>
        /// Option keys shared by Setup (writer), Validate (presence check) and the readers; all
        /// five are written together whenever Setup is confirmed.
        /// </summary>
        private const string SettingHostname = "hostName";
        private const string SettingRunTimeout = "runTimeout";
        private const string SettingCheckPlate = "checkPlate";
        private const string SettingSaveType = "savetype";
        private const string SettingIncellType = "incellType";
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Created and connected lazily by the first Runtime call and reused by later steps;
        /// OnRuntimeShutdown disposes it and sets it to null, which is how Runtime knows to
        /// reconnect.
        /// </summary>
        private INCell _inCell;
        #endregion

        #region Public Constructors
        public Command(Guid id, string port, string commandAlias) : base(id, port, commandAlias)
        {
            // Called in the constructor, so it runs for every instance before any Setup, Edit or
            // Runtime call.
            Overlord.Utilities.Security.Control.ValidateSockets(1);
        }
        #endregion

        #region Public Override Properties

        /// <summary>
        /// Type of Device for this Command
        /// Probably always DeviceTypes.SimPlateFormat
        /// This determines which Step in the Workflow this Device is loaded and the icon that is shown
        /// </summary>
        public override Overlord.Utilities.Command.DeviceTypes DeviceType
        {
            get { return DeviceTypes.SimPlateFormat; }
        }

        /// <summary>
        /// Type of Communications layers used by this commmand
        /// Probably always ComTypes.TCP
        /// Future may have Gigabit
        /// </summary>
        public override Overlord.Utilities.Command.ComTypes ComType
        {
            get { return ComTypes.TCP; }
        }

        /// <summary>
        /// The name of the command
        /// </summary>
        public override string CommandName
        {
            get { return "GEIncell 2000"; }
        }

        /// <summary>
        /// The icon that shows up for this Command in Overlord - usually 32x32
        /// This is variable based on setting chosen by user
        /// </summary>
        public override Image Image
        {
            // Re-reads the type option on every access, so the icon follows the latest Setup. A
            // stored string that is not an eIncellType name makes Enum.Parse throw here.
            get
            {
                // With no type saved yet, the 2000 icon is shown.
                eIncellType incellType = eIncellType.e2000;
                if (Options.ContainsKey(SettingIncellType))
                {
                    incellType = (eIncellType)Enum.Parse(typeof(eIncellType), Options[SettingIncellType]);
                }
                return GetImage(incellType);
            }
        }

        /// <summary>
        /// Not Used
        /// </summary>
        public override Image DisabledImage
        {
            // Both alternate images return the same icon as Image, so they follow the saved type
            // too.
            get { return Image; }
        }

        /// <summary>
        /// Not Used
        /// </summary>
        public override Image HighlightedImage
        {
            get { return Image; }
        }
        #endregion

        #region Public Override Methods
        /// <summary>
        /// Note that no Port integer is passed into this version of Setup
        /// </summary>
        public override void Setup()
        {
            // EthernetPort based command or others that don't require port assignment
            string hostname = string.Empty;
            if (Options.ContainsKey(SettingHostname))
            {
                hostname = Options[SettingHostname];
            }

            // Setup falls back to e2000 when nothing is saved, while Edit and Runtime throw
            // instead; only Setup works on a fresh command.
            eIncellType incellType = eIncellType.e2000;
            if (Options.ContainsKey(SettingIncellType))
            {
                incellType = (eIncellType)Enum.Parse(typeof(eIncellType), Options[SettingIncellType]);
            }

            bool checkPlate = false;
            if (Options.ContainsKey(SettingCheckPlate))
            {
                checkPlate = bool.Parse(Options[SettingCheckPlate]);
            }

            // Minutes, not seconds: Runtime passes this value to AddMinutes when it waits for a
            // scan to finish.
            int runTimeout = 10;
            if (Options.ContainsKey(SettingRunTimeout))
            {
                runTimeout = int.Parse(Options[SettingRunTimeout]);
            }

            // Same default that Runtime uses when the key is absent, so the form and the run agree
            // on the starting value.
            string saveType = "UNIQUE";
            if (Options.ContainsKey(SettingSaveType))
            {
                saveType = Options[SettingSaveType];
            }

            using (SetupForm form = new SetupForm(Port, hostname, incellType, checkPlate, runTimeout, saveType))
            {
                // Visual styles are enabled before the dialog is shown so the form's controls are
                // drawn with them.
                Application.EnableVisualStyles();
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Clearing first means each Add below goes into an empty collection, so no key
                    // is added twice and any other stored key is dropped.
                    Options.Clear();
                    Options.Add(SettingHostname, form.HostName);
                    Options.Add(SettingIncellType, form.IncellType.ToString());
                    Options.Add(SettingCheckPlate, form.CheckPlate.ToString());
                    Options.Add(SettingRunTimeout, form.RunTimeout.ToString());
                    Options.Add(SettingSaveType, form.SaveType);
                    // Persisted only on OK; a cancelled dialog leaves the current Options
                    // unchanged and unsaved.
                    Core.Commands.PersistCommand(this);
                }
            }
        }

        /// <summary>
        /// Runs each time the Edit button is selected on a step
        /// </summary>
        public override Overlord.Model.Action Edit(Overlord.Model.Action currentAction)
        {
            // A null action, as for a new step, is replaced by an empty Action so the form always
            // has an object to fill in.
            this.Action = currentAction ?? new Overlord.Model.Action();

            Application.EnableVisualStyles();
            eIncellType incellType;

            if (Options.ContainsKey(SettingIncellType))
            {
                incellType = (eIncellType)Enum.Parse(typeof(eIncellType), Options[SettingIncellType]);
            }
            else
            {
                // Edit requires a saved type because the edit form is built for one specific type;
                // the default used by Setup is not applied here.
                throw new INCellException("IN Cell type has not been set. Go to INCell Setup to select value (2000 or 6000).");
            }

            // Run the Action Form
            using (EditForm form = new EditForm(this.Action, incellType))
            {
                // Save settings from form only if OK was pressed
                return form.ShowDialog() == DialogResult.OK ? this.Action : null;
            }
        }

        /// <summary>
        /// Not sure if this is used
        /// </summary>
        public override void Initialize()
        {
        }

        /// <summary>
        /// Runs after the Command is loaded into Overlord - can be used to perform Initialization
        /// </summary>
        public override void OnRuntimeInitialize()
        {
        }

        /// <summary>
        /// Runs when Overlord is shut down
        /// </summary>
        public override void OnRuntimeShutdown()
        {
            // A second call finds the field null and does nothing, so Runtime's error path and
            // host shutdown can both call this without conflict.
            if (_inCell != null)
            {
                try
                {
                    // A Dispose failure is only logged, so the reference is still cleared and a
                    // later Runtime builds a new connection.
                    _inCell.Dispose();
                }
                catch (Exception shutdownException)
                {
                    Core.OverlordTraceSourceWrite($"GEINCell.Command.OnRuntimeShutdown - Dispose - error={shutdownException}");
                }
                try
                {
                    _inCell = null;
                }
                catch (Exception refException)
                {
                    Core.OverlordTraceSourceWrite($"GEINCell.Command.OnRuntimeShutdown - error={refException}");
                }
            }
        }

        /// <summary>
        /// This is the primary function that executes when a step runs
        /// </summary>
        public override void Runtime(Overlord.Model.Action action)
        {
            try
            {
                Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime");
                eIncellType incellType;
                if (Options.ContainsKey(SettingIncellType))
                {
                    incellType = (eIncellType)Enum.Parse(typeof(eIncellType), Options[SettingIncellType]);
                }
                else
                {
                    throw new INCellException("IN Cell type has not been set. Go to INCell Setup to select value (2000 or 6000).");
                }

                // If Connect throws, _inCell is already assigned. The outer catch then calls
                // OnRuntimeShutdown, which disposes and clears it so the next step retries from
                // scratch.
                if (_inCell == null)
                {
                    _inCell = new INCell();
                    // The host comes from the hostname option and the port from the command's Port
                    // string; a Port that is not an integer makes int.Parse throw and the step
                    // fails.
                    _inCell.Connect(Options[SettingHostname], int.Parse(Port));
                }

                // Get the parameters to determine the type of step
                var parms = new ParameterHelper(action.Parameters);
                // The default message if the IN Cell does not become ready
                string messageToOperator = "unknown error";
                // There is no default branch, so an action type outside these cases finishes
                // without any call to the device.
                switch (parms.ActionType)
                {
                    // Open up the form that allows user to select a protocol
                    case ActionTypeEnum.Select:
                        using (SelectForm form = new SelectForm(action, incellType))
                        {
                            System.Windows.Forms.DialogResult result = form.ShowDialog();
                            // Only OK counts as success; closing the form any other way is treated
                            // as a cancel.
                            if (result == System.Windows.Forms.DialogResult.OK)
                            {
                                // Set Variable to false on success to allow following step to process
                                if (Core.Variables.ContainsKey(parms.Cancel))
                                {
                                    Core.Variables[parms.Cancel].Value = false;
                                }
                            }
                            else
                            {
                                // Set Variable to true on cancel to allow following step to process
                                if (Core.Variables.ContainsKey(parms.Cancel))
                                {
                                    Core.Variables[parms.Cancel].Value = true;
                                }
                            }
                        }
                        break;

                    // Create a worklist
                    case ActionTypeEnum.CreateWorklist:
                        // The Cancel and PlateCount parameters are passed through as given rather
                        // than resolved here.
                        _inCell.CreateWorklist(incellType, parms.Cancel, parms.PlateCount);
                        break;

                    // Read a worklist value
                    case ActionTypeEnum.GetWorklistValue:
                        _inCell.GetWorklistParameters(parms.PlateNumber, parms.ProtocolFile, parms.BasePath, parms.Annotation);
                        break;

                    case ActionTypeEnum.CheckConnection:
                        // The argument true is passed through unchanged.
                        _inCell.CheckConnection(true);
                        break;

                    // Perform the action
                    case ActionTypeEnum.Run:
                        // The plate check is opt-in: with the option absent or false,
                        // IsPlateLoaded is never queried.
                        bool checkPlate = false;
                        if (Options.ContainsKey(SettingCheckPlate))
                        {
                            checkPlate = bool.Parse(Options[SettingCheckPlate]);
                        }
                        if (checkPlate && !_inCell.IsPlateLoaded())
                        {
                            Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - Plate Not Loaded");
                            throw new INCellException("Plate not loaded on IN Cell");
                        }

                        // Wait until IN Cell is ready to run
                        bool ready = false;
                        Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Start Wait Until Ready");
                        // Both are declared outside the try because the completion wait below
                        // reuses them after the ready wait finishes.
                        int state;
                        DateTime timeoutAt;
                        try
                        {
                            // This first deadline uses the LoadDelayTimeout application setting in
                            // minutes, not the per-command run timeout.
                            timeoutAt = DateTime.Now.AddMinutes(Properties.Settings.Default.LoadDelayTimeout);
                            // The loop goes round again only while the state equals LoadDelay. For
                            // example, Idle sets ready and exits; Scanning sets the message and
                            // exits with ready false; any other state exits with ready false. The
                            // Run case then throws with the current message.
                            do
                            {
                                // An abort cancels the device operation and returns normally, so
                                // the step ends without an error being raised.
                                if (Core.RunEngineAborted)
                                {
                                    Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                                    _inCell.Cancel("Command.Runtime.1");
                                    return;
                                }

                                state = _inCell.GetImagerStateNumber(0);
                                // Only Idle, WaitingForPlate and WaitingForStartScan let the scan
                                // start. LoadDelay keeps waiting, Scanning only changes the message
                                // the operator will see, and unlisted states fall through as not
                                // ready.
                                switch (state)
                                {
                                    case (int)Messages.ImagerState.StateValue.Idle:
                                    case (int)Messages.ImagerState.StateValue.WaitingForPlate:
                                    case (int)Messages.ImagerState.StateValue.WaitingForStartScan:
                                        ready = true;
                                        break;
                                    case (int)Messages.ImagerState.StateValue.LoadDelay:
                                        // Sleep for 1 second and then try check again - until timeout is reached
                                        System.Threading.Thread.Sleep(1000);
                                        // The deadline is only checked in LoadDelay, after the
                                        // one-second sleep. A loop that leaves LoadDelay never
                                        // reaches it.
                                        if (System.DateTime.Compare(System.DateTime.Now, timeoutAt) == 1)
                                        {
                                            Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - Timeout waiting for Load Delay to change - state={state}");
                                            throw new INCellException($"Timeout waiting for IN Cell to become ready. Last status: {state}");
                                        }
                                        break;
                                    case (int)Messages.ImagerState.StateValue.Scanning:
                                        messageToOperator = "IN Cell is already scanning";
                                        break;
                                    default:
                                        break;
                                }
                            }
                            while (!ready && (state < (int)Messages.ImagerState.StateValue.Error && state == (int)Messages.ImagerState.StateValue.LoadDelay));
                        }
                        catch (Exception errorCheckingReadyState)
                        {
                            // The error is logged here and rethrown; the outer catch logs it again
                            // and shuts the connection down.
                            Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - Wait Until Ready - error={errorCheckingReadyState}");
                            throw;
                        }

                        // The ready loop can exit on a ready state without rechecking abort, so
                        // the abort is checked once more before a scan is started.
                        if (Core.RunEngineAborted)
                        {
                            Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                            _inCell.Cancel("Command.Runtime.2");
                            return;
                        }

                        // Run the INCell Scan
                        Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - Wait Until Ready Complete - ready={ready} | state={state}");
                        if (ready == true)
                        {
                            Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - A - savePath={parms.BasePath} | protocolFile={parms.ProtocolFile} | annotation={parms.Annotation}");
                            // The three step parameters go through QueryAsString, so the values
                            // sent to the device are what that call returns for them, not the raw
                            // parameter text.
                            var theSavePath = Core.Variables.QueryAsString(parms.BasePath);
                            var theProtocolFile = Core.Variables.QueryAsString(parms.ProtocolFile);
                            var theAnnotation = Core.Variables.QueryAsString(parms.Annotation);
                            // Setup save type as UNIQUE or OVERWRITE
                            var saveType = "UNIQUE";
                            if (Options.ContainsKey(SettingSaveType))
                            {
                                saveType = Options[SettingSaveType];
                            }

                            Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - B - protocol={theProtocolFile} | basePath={theSavePath} | annotation={theAnnotation} | saveType={saveType}");
                            _inCell.Run(theProtocolFile, theSavePath, theAnnotation, saveType);


                            // Second deadline, from the run-timeout option in minutes. For
                            // example, a stored "30" lets the scan take up to 30 minutes after Run
                            // returns before a timeout exception.
                            var timeout = 10;
                            if (Options.ContainsKey(SettingRunTimeout))
                            {
                                timeout = int.Parse(Options[SettingRunTimeout]);
                            }
                            timeoutAt = DateTime.Now.AddMinutes(timeout);
                            // Each pass sleeps one second, reads the state, then checks abort and
                            // the deadline. The loop ends once the state number falls below
                            // LoadDelay's value, so it depends on the numeric order of StateValue.
                            do
                            {
                                // Sleeps - basically poll INCell status once per second
                                System.Threading.Thread.Sleep(1000);
                                state = _inCell.GetImagerStateNumber(0);
                                if (Core.RunEngineAborted)
                                {
                                    Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Wait Until Ready - ABORTED");
                                    _inCell.Cancel("Command.Runtime.3");
                                    return;
                                }
                                // Compare returns 1 only when now is strictly later than the
                                // deadline.
                                if (DateTime.Compare(System.DateTime.Now, timeoutAt) == 1)
                                {
                                    Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - Timeout waiting to complete - state={state}");
                                    throw new INCellException($"Timeout waiting for IN Cell to complete. Last status: {state}");
                                }
                            } while (state >= (int)Messages.ImagerState.StateValue.LoadDelay);

                            Core.OverlordTraceSourceWrite("GEINCell.Commamd.Runtime - Complete");
                        }
                        else
                        {
                            // This is "unknown error" unless Scanning was seen.
                            throw new INCellException(messageToOperator);
                        }

                        break;
                }
            }
            catch (Exception eError)
            {
                // Every failure in any action type is logged, then the connection is dropped and
                // the exception rethrown with its original stack, so the host still sees the step
                // fail.
                Core.OverlordTraceSourceWrite($"GEINCell.Commamd.Runtime - error={eError}");
                OnRuntimeShutdown();
                throw;
            }
        }

        /// <summary>
        /// Required - performs validation when the Validate command is initiated from Layout Editor
        /// </summary>
        public override void Validate(Overlord.Model.Action action, ValidationErrorCollection errorList)
        {
            // Each missing key adds its own fatal error, so all missing settings are reported in
            // one validation pass. Only presence is checked; whether a value parses is not.
            if (!Options.ContainsKey(SettingHostname))
            {
                errorList.Add(new ValidationError(this, action, "Please run the Setup and ensure Hostname is entered", ValidationError.ValidationLevels.Fatal));
            }
            if (!Options.ContainsKey(SettingIncellType))
            {
                errorList.Add(new ValidationError(this, action, "Please run the Setup and ensure INCell Type is entered", ValidationError.ValidationLevels.Fatal));
            }
            if (!Options.ContainsKey(SettingSaveType))
            {
                errorList.Add(new ValidationError(this, action, "Please run the Setup and ensure Save Type is selected", ValidationError.ValidationLevels.Fatal));
            }
            if (!Options.ContainsKey(SettingCheckPlate))
            {
                errorList.Add(new ValidationError(this, action, "Please run the Setup to select options", ValidationError.ValidationLevels.Fatal));
            }
            if (!Options.ContainsKey(SettingRunTimeout))
            {
                errorList.Add(new ValidationError(this, action, "Please run the Setup and ensure time for timeout has been entered", ValidationError.ValidationLevels.Fatal));
            }
        }

        /// <summary>
        /// Determines what is shown in the Step List for this command
        /// </summary>
        public override string ToString(Overlord.Model.Action action)
        {
            // Missing settings fall back to an empty host and the 2000 type, so the step list can
            // still be drawn before Setup has run.
            string hostname=string.Empty;
            if (Options.ContainsKey(SettingHostname))
            {
                hostname = Options[SettingHostname];
            }
            eIncellType incellType = eIncellType.e2000;
            if (Options.ContainsKey(SettingIncellType))
            {
                incellType = (eIncellType)Enum.Parse(typeof(eIncellType), Options[SettingIncellType]);
            }

            var parms = new ParameterHelper(action.Parameters);
            StringBuilder sb = new StringBuilder();
            // Replace strips every lowercase "e" from the member name, turning e2000 into "2000"
            // and e6000 into "6000" for the label.
            sb.Append(CommandAlias).Append(" (").Append(incellType.ToString().Replace("e",string.Empty)).Append(")");
            sb.Append(" on ").Append(hostname).Append(":").Append(Port).Append(" - ");

            switch (parms.ActionType)
            {
                case ActionTypeEnum.CheckConnection:
                    sb.Append("Check connection");
                    break;
                // Shows the raw parameter text, not the values that Runtime resolves through
                // QueryAsString.
                case ActionTypeEnum.Run:
                    sb.Append("Run protocol: ").Append(parms.ProtocolFile);
                    sb.Append(" | Run save folder: ").Append(parms.BasePath);
                    sb.Append(" | Run annotation: ").Append(parms.Annotation);
                    sb.Append(" | SaveType: ").Append(Options[SettingSaveType]);
                    sb.Append(" | Run Timeout: ").Append(Options[SettingRunTimeout]);
                    break;
                case ActionTypeEnum.Select:
                    sb.Append("Select protocol: ").Append(parms.ProtocolVariable);
                    sb.Append(" | Select path: ").Append(parms.FolderVariable);
                    sb.Append(" | Select annotation: ").Append(parms.AnnoVariable);
                    sb.Append(" | Return cancel state to ").Append(parms.Cancel);
                    break;
                case ActionTypeEnum.CreateWorklist:
                    sb.Append("Create Worklist - Return plate count to ").Append(parms.PlateCount);
                    sb.Append(" | Return cancel state to ").Append(parms.Cancel);
                    break;
                case ActionTypeEnum.GetWorklistValue:
                    sb.Append("Get Worklist Value for Plate Number ").Append(parms.PlateNumber);
                    sb.Append(" | Return Protocol to ").Append(parms.ProtocolFile);
                    sb.Append(" | Return Base Path to ").Append(parms.BasePath);
                    sb.Append(" | Return Annotation to").Append(parms.Annotation);
                    break;
                default:
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// When the Dock Help button is selected - build a list of available help topics
        /// </summary>
        public override HelpCategory DynamicHelpCategory()
        {
            // The help file sits beside the command assembly with the same base name. For example,
            // an assembly named Cmd.dll gives Cmd.chm.
            string helpFileName = Path.GetFileNameWithoutExtension(m_assemblyName) + ".chm";
            // Create a settings parent category with same name as the command
            HelpCategory category = new HelpCategory(CommandName, helpFileName);

            // Create children categories and add to parent category
            List<HelpTopic> children = new List<HelpTopic> {
                new HelpTopic("Introduction", helpFileName, "Introduction.htm"),
                new HelpTopic("Setup", helpFileName, "Setup.htm"),
                new HelpTopic("Actions", helpFileName, "Actions.htm"),
                new HelpTopic("Troubleshooting", helpFileName, "Troubleshooting.htm")
            };
            // The four topics map to pages inside that one compiled help file.
            category.AddRange(children);

            return category;
        }
        #endregion Public Overrides

        #region Public Methods

        /// <summary>
        /// Returns the step's parameter string with some fields cleared for each action type. For
        /// Run, the protocol file is replaced by the value QueryAsString returns for it, while the
        /// base path and annotation are blanked.
        /// </summary>
        public string GetActionTimeParameters(Overlord.Model.Action action)
        {
            
            // The parameters are read into a fresh helper and only that helper's copy is changed,
            // and then it is serialized with ToString.
            var parms = new ParameterHelper(action.Parameters);
            switch (parms.ActionType)
            {
                case ActionTypeEnum.Run:
                    parms.ProtocolFile = Core.Variables.QueryAsString(parms.ProtocolFile);
                    parms.BasePath = string.Empty;
                    parms.Annotation = string.Empty;
                    break;
                case ActionTypeEnum.Select:
                    parms.ProtocolVariable = string.Empty;
                    parms.FolderVariable = string.Empty;
                    parms.AnnoVariable = string.Empty;
                    break;
                case ActionTypeEnum.CreateWorklist:
                    parms.PlateCount = string.Empty;
                    break;
                case ActionTypeEnum.GetWorklistValue:
                    parms.PlateNumber = string.Empty;
                    parms.ProtocolFile = string.Empty;
                    parms.BasePath = string.Empty;
                    break;
                // Check-connection steps and unknown types are returned with all parameters as
                // stored.
                case ActionTypeEnum.CheckConnection:
                default:
                    // nothing to trim
                    break;
            }
            return parms.ToString();
        }
        #endregion


        #region Internal Static Methods
        /// <summary>
        /// Any value outside the three listed members falls back to the 2000 icon.
        /// </summary>
        internal static Image GetImage(eIncellType incellType)
        {
            switch (incellType)
            {
                case eIncellType.e2000:
                    return Properties.Resources.OV_Incell_2000_32;
                case eIncellType.e6000:
                    return Properties.Resources.OV_Incell_6000_32;
                case eIncellType.e2200:
                    return Properties.Resources.OV_Incell_2200_32;
                default:
                    return Properties.Resources.OV_Incell_2000_32;
            }
        }

        /// <summary>
        /// Gives the folder where protocol files start being browsed for the chosen type; an
        /// unlisted type gets an empty string.
        /// </summary>
        internal static string ProtocolInitialDirectory(eIncellType incellType)
        {
            // Windows 7 or later uses the ProgramData-based folder; older versions use the Common
            // Files folder under Program Files.
            if (Overlord.Utilities.OperatingSystem.Version >= Overlord.Utilities.OperatingSystem.eVersion.Windows7)
            {
                switch (incellType)
                {
                    case eIncellType.e2000:
                        return @"C:\ProgramData\GE Healthcare\IN Cell Analyzer 2000\AQP";
                    case eIncellType.e6000:
                        return @"C:\ProgramData\GE Healthcare\IN Cell Analyzer 6000\AQP";
                    case eIncellType.e2200:
                        return @"C:\ProgramData\GE Healthcare\IN Cell Analyzer 2200\AQP";
                    default:
                        return string.Empty;
                }
            }
            else
            {
                switch (incellType)
                {
                    case eIncellType.e2000:
                        return @"C:\Program Files\Common Files\GE Healthcare\IN Cell Analyzer 2000\AQP";
                    case eIncellType.e6000:
                        return @"C:\Program Files\Common Files\GE Healthcare\IN Cell Analyzer 6000\AQP";
                    case eIncellType.e2200:
                        return @"C:\Program Files\Common Files\GE Healthcare\IN Cell Analyzer 2200\AQP";
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion Internal Static Methods
    }
}
