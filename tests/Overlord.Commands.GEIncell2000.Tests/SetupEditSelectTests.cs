/*
 * Opens the Setup, Edit and Select dialogs through Command and drives them with Operator. Drive
 * runs a call that shows a dialog and applies each queued action in turn to whichever form is open
 * at that moment. driver.Messages records the text of every message shown. Tests check two things:
 * what a dialog displays on opening, and what OK or Cancel then writes to the command's options,
 * the step's parameters or the host variables. Validation tests queue a rejected OK followed by a
 * correction and expect the dialog to stay open until the input is complete.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Overlord.Utilities;
using Xunit;
using static Overlord.Commands.GEIncell2000.Tests.Operator;
using Action = Overlord.Model.Action;

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// The Setup, Edit and Select dialogs, opened through Command as the host opens them and driven
    /// as an operator drives them.
    /// </summary>
    public class SetupEditSelectTests : Host, IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, and Dispose removes it recursively.
        /// </summary>
        private readonly string _folder = NewFolder();
        private readonly string _protocolFile;

        public SetupEditSelectTests()
        {
            _protocolFile = WriteProtocol(_folder, "Assay.xaqp");
            // Every variable the steps name is created as an empty string, so lookups by those
            // names succeed and the tests can tell whether a dialog overwrote the value.
            foreach (var name in new[] { "protocolVar", "folderVar", "annoVar", "cancelVar", "countVar", "plateVar" })
            {
                SetVariable(name, string.Empty);
            }
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void Setup_opens_with_defaults_and_ok_stores_and_persists_the_options()
        {
            // NewCommand gives a command with no stored options, unlike Configured, so Setup opens
            // on its defaults.
            var command = NewCommand();
            string shown = null;
            // Trace: the defaults are captured first. OK with an empty host is refused with a
            // message. OK with "imager.local" is also refused; only the message count is checked
            // for it. The third OK, after the host, model, save type and read timeout are changed,
            // closes the dialog.
            var driver = Drive(command.Setup,
                form => shown = string.Join("|", Find<Control>(form, "txtHost").Text, Find<Control>(form, "cboIncellType").Text,
                    Find<CheckBox>(form, "chkPlateDetect").Checked, Find<NumericUpDown>(form, "numReadTimeout").Value, Find<Control>(form, "cboSaveType").Text),
                form => Type(form, "txtHost", string.Empty),
                form => Click(form, "btnOK"),
                form => Type(form, "txtHost", "imager.local"),
                form => Click(form, "btnOK"),
                form => Type(form, "txtHost", "127.0.0.2"),
                form => Type(form, "cboIncellType", "6000"),
                form => Type(form, "cboSaveType", "DATETIME"),
                form => Find<NumericUpDown>(form, "numReadTimeout").Value = 30,
                form => Click(form, "btnOK"));

            Assert.Equal("Please enter the host address for the INCell Robot", driver.Messages[0]);
            Assert.Equal(2, driver.Messages.Count);

            Assert.Equal("127.0.0.1|2000|False|10|UNIQUE", shown);
            // The model typed as "6000" is stored as "e6000", and the read timeout is stored under
            // runTimeout; the keys must appear in this order.
            var expected = new[] { "hostName=127.0.0.2", "incellType=e6000", "checkPlate=False", "runTimeout=30", "savetype=DATETIME" };
            Assert.Equal(expected, command.Options.Select(o => o.Key + "=" + o.Value));
            // OK also writes the same pairs to PersistedOptions under this command.
            Assert.Equal(expected, Core.Commands.PersistedOptions[command].Select(o => o.Key + "=" + o.Value));
        }

        [Fact]
        public void Setup_shows_the_stored_options_and_cancel_changes_nothing()
        {
            // The stored model "e2200" is shown in the dialog as "2200", the reverse of the
            // mapping Setup applies on OK.
            var command = Configured(checkPlate: "True", model: "e2200");
            command.Options["savetype"] = "DATETIME";
            string shown = null;
            Drive(command.Setup,
                form => shown = string.Join("|", Find<Control>(form, "txtHost").Text, Find<Control>(form, "cboIncellType").Text,
                    Find<CheckBox>(form, "chkPlateDetect").Checked, Find<Control>(form, "cboSaveType").Text),
                form => Type(form, "txtHost", "127.0.0.3"),
                form => Click(form, "btnCancel"));

            Assert.Equal("127.0.0.1|2200|True|DATETIME", shown);
            Assert.Equal("127.0.0.1", command.Options["hostName"]);
            // Cancel discards the typed host and persists nothing for the command.
            Assert.False(Core.Commands.PersistedOptions.ContainsKey(command));
        }

        [Fact]
        public void Edit_before_setup_has_chosen_a_model_throws()
        {
            // The check on the model happens before any dialog opens, so no Drive is needed.
            Assert.Throws<INCellException>(() => NewCommand().Edit(null));
        }

        [Fact]
        public void Edit_opens_showing_the_saved_step_of_each_action_type()
        {
            // Each tuple holds a saved step, the radio button expected to be checked, and the
            // field=text pairs expected in the dialog.
            var steps = new[]
            {
                Tuple.Create(Step(Command.ActionTypeEnum.CheckConnection), "optCheckConnection", new string[0]),
                Tuple.Create(Step(Command.ActionTypeEnum.Run, p => { p.ProtocolFile = "protocolVar"; p.BasePath = "/data"; p.Annotation = "note"; }),
                    "optRun", new[] { "cboProtocol=protocolVar", "cboPath=/data", "cboAnno=note" }),
                Tuple.Create(Step(Command.ActionTypeEnum.Select, p => { p.ProtocolVariable = "protocolVar"; p.FolderVariable = "folderVar"; p.AnnoVariable = "annoVar"; p.Cancel = "cancelVar"; }),
                    "optSelectProtocol", new[] { "cboProtocolVariable=protocolVar", "cboFolderVariable=folderVar", "cboAnnoVariable=annoVar", "cboCancel=cancelVar" }),
                Tuple.Create(Step(Command.ActionTypeEnum.CreateWorklist, p => { p.PlateCount = "countVar"; p.Cancel = "cancelVar"; }),
                    "optCreateWorklist", new[] { "cboWorklistCount=countVar", "cboWorklistCancel=cancelVar" }),
                Tuple.Create(Step(Command.ActionTypeEnum.GetWorklistValue, p => { p.PlateNumber = "plateVar"; p.ProtocolFile = "protocolVar"; p.BasePath = "folderVar"; p.Annotation = "annoVar"; }),
                    "optGetWorklist", new[] { "cboWorklistPlate=plateVar", "cboWorklistProtocol=protocolVar", "cboWorklistBasePath=folderVar", "cboWorklistAnnotation=annoVar" }),
            };
            var command = Configured();
            foreach (var step in steps)
            {
                bool chosen = false;
                string[] shown = null;
                Action edited = step.Item1;
                // edited starts as the step itself, so the Assert.Null below proves that Cancel
                // returned null rather than leaving the value untouched.
                Drive(() => edited = command.Edit(step.Item1),
                    form =>
                    {
                        chosen = Find<RadioButton>(form, step.Item2).Checked;
                        // The expected pairs are split back into control names, and each name is
                        // paired with that control's text, so both arrays compare in the same
                        // form.
                        shown = step.Item3.Select(field => field.Split('=')[0]).Select(name => name + "=" + Find<Control>(form, name).Text).ToArray();
                    },
                    form => Click(form, "btnCancel"));
                Assert.Null(edited);
                Assert.True(chosen, step.Item2);
                Assert.Equal(step.Item3, shown);
            }
        }

        [Fact]
        public void Edit_ok_writes_the_parameters_of_the_chosen_action_type()
        {
            var command = Configured();
            // Each call opens Edit on a CheckConnection step, applies the given choices, presses
            // OK and wraps the returned parameters for reading.
            Func<System.Action<Form>, ParameterHelper> edit = choose =>
            {
                Action edited = null;
                Drive(() => edited = command.Edit(Step(Command.ActionTypeEnum.CheckConnection)), choose, form => Click(form, "btnOK"));
                return new ParameterHelper(edited.Parameters);
            };

            // With no choice made, the step stays CheckConnection.
            Assert.Equal(Command.ActionTypeEnum.CheckConnection, edit(form => { }).ActionType);

            var run = edit(form =>
            {
                Find<RadioButton>(form, "optRun").Checked = true;
                Type(form, "cboProtocol", "protocolVar");
                Type(form, "cboPath", "folderVar");
                Type(form, "cboAnno", "plate one");
            });
            Assert.Equal(new[] { "Run", "protocolVar", "folderVar", "plate one" }, new[] { run.ActionType.ToString(), run.ProtocolFile, run.BasePath, run.Annotation });

            var select = edit(form =>
            {
                Find<RadioButton>(form, "optSelectProtocol").Checked = true;
                Type(form, "cboProtocolVariable", "protocolVar");
                Type(form, "cboCancel", "cancelVar");
            });
            // A folder variable left unselected is written as an empty string.
            Assert.Equal(new[] { "Select", "protocolVar", string.Empty, "cancelVar" }, new[] { select.ActionType.ToString(), select.ProtocolVariable, select.FolderVariable, select.Cancel });

            var create = edit(form =>
            {
                Find<RadioButton>(form, "optCreateWorklist").Checked = true;
                Type(form, "cboWorklistCount", "countVar");
                Type(form, "cboWorklistCancel", "cancelVar");
            });
            Assert.Equal(new[] { "CreateWorklist", "countVar", "cancelVar" }, new[] { create.ActionType.ToString(), create.PlateCount, create.Cancel });

            var get = edit(form =>
            {
                Find<RadioButton>(form, "optGetWorklist").Checked = true;
                Type(form, "cboWorklistPlate", "plateVar");
                Type(form, "cboWorklistProtocol", "protocolVar");
                Type(form, "cboWorklistBasePath", "folderVar");
                Type(form, "cboWorklistAnnotation", "annoVar");
            });
            Assert.Equal(new[] { "GetWorklistValue", "plateVar", "protocolVar", "folderVar", "annoVar" },
                new[] { get.ActionType.ToString(), get.PlateNumber, get.ProtocolFile, get.BasePath, get.Annotation });
        }

        [Fact]
        public void Edit_checks_keep_the_dialog_open_until_the_step_is_complete()
        {
            var command = Configured();
            var action = Step(Command.ActionTypeEnum.CheckConnection);
            Action edited = null;
            // Trace: OK on Run with no protocol is refused; then with no base path; then "a/b"
            // breaks the character rule; then 31 characters breaks the length rule. Select
            // Protocol with no variable is refused next. Switching back to Run keeps the fields
            // already typed, so 30 characters is accepted.
            var driver = Drive(() => edited = command.Edit(action),
                form => Find<RadioButton>(form, "optRun").Checked = true,
                form => Click(form, "btnOK"),
                form => Type(form, "cboProtocol", "protocolVar"),
                form => Click(form, "btnOK"),
                form => Type(form, "cboPath", "folderVar"),
                form => Type(form, "cboAnno", "a/b"),
                form => Click(form, "btnOK"),
                form => Type(form, "cboAnno", new string('x', 31)),
                form => Click(form, "btnOK"),
                form => Find<RadioButton>(form, "optSelectProtocol").Checked = true,
                form => Click(form, "btnOK"),
                form => Find<RadioButton>(form, "optRun").Checked = true,
                form => Type(form, "cboAnno", new string('x', 30)),
                form => Click(form, "btnOK"));

            // Edit writes into the Action it was given and returns that same instance.
            Assert.Same(action, edited);
            Assert.Equal(new[]
            {
                "Please select a protocol to run",
                "Please select a base path to save to ",
                "Annotation cannot contain the following characters: &, \", \\, /, :, *, ?, <, >, |",
                "Annotation cannot longer than 30 characters",
                "Please select a string variable for the protocol to be associated to"
            }, driver.Messages);
            // Exactly 30 characters is the longest annotation accepted.
            Assert.Equal(new string('x', 30), new ParameterHelper(action.Parameters).Annotation);
        }

        [Fact]
        public void Edit_browse_buttons_fill_the_protocol_and_base_path()
        {
            var command = Configured();
            Action action = null;
            // The browse buttons open the file and folder dialogs, which ChooseFile and
            // ChooseFolder answer with the per-test protocol file and folder.
            Drive(() => action = command.Edit(Step(Command.ActionTypeEnum.CheckConnection)),
                form => Find<RadioButton>(form, "optRun").Checked = true,
                form => Click(form, "btnOpenProtocol"),
                form => ChooseFile(form, _protocolFile),
                form => Click(form, "btnOpenBasePath"),
                form => ChooseFolder(form, _folder),
                form => Click(form, "btnOK"));
            var parms = new ParameterHelper(action.Parameters);
            Assert.Equal(_protocolFile, parms.ProtocolFile);
            Assert.Equal(_folder, parms.BasePath);
        }

        [Fact]
        public void Select_ok_puts_the_choices_into_the_step_variables()
        {
            // cancelVar starts true so the final check shows that OK resets it to false.
            SetVariable("cancelVar", true);
            var action = Step(Command.ActionTypeEnum.Select, p => { p.ProtocolVariable = "protocolVar"; p.FolderVariable = "folderVar"; p.AnnoVariable = "annoVar"; p.Cancel = "cancelVar"; });
            // Select shows its dialog at Runtime. The first OK, with nothing chosen, is refused,
            // and the later actions fill every field before the second OK.
            var driver = Drive(() => Configured().Runtime(action),
                form => Click(form, "btnOK"),
                form => Click(form, "btnOpenProtocol"),
                form => ChooseFile(form, _protocolFile),
                form => Click(form, "btnOpenBasePath"),
                form => ChooseFolder(form, _folder),
                form => Type(form, "txtAnno", "plate one"),
                form => Click(form, "btnOK"));

            Assert.Equal(new[] { "Please select a protocol to run" }, driver.Messages);

            // The chosen file path, folder, annotation text and a false cancel flag land in the
            // four named variables.
            Assert.Equal(new object[] { _protocolFile, _folder, "plate one", false },
                new[] { "protocolVar", "folderVar", "annoVar", "cancelVar" }.Select(name => Core.Variables[name].Value));
        }

        [Fact]
        public void Select_cancel_sets_the_cancel_variable()
        {
            SetVariable("cancelVar", false);
            var action = Step(Command.ActionTypeEnum.Select, p => { p.ProtocolVariable = "protocolVar"; p.Cancel = "cancelVar"; });
            // Typing a protocol and then cancelling writes nothing to protocolVar and only sets
            // the cancel variable to true.
            Drive(() => Configured().Runtime(action), form => Type(form, "txtProtocol", _protocolFile), form => Click(form, "btnCancel"));
            Assert.Equal(true, Core.Variables["cancelVar"].Value);
            Assert.Equal(string.Empty, Core.Variables["protocolVar"].Value);
        }
    }
}
