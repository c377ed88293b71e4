/*
 * Runs the Create Worklist and Get Worklist Value steps through Command and checks the worklist
 * file they share. Create Worklist shows a dialog in which plates get protocols and annotations,
 * one base path covers every plate, and OK writes the result to the default worklist file. Get
 * Worklist Value reads that file and copies one plate's values into variables. The default file
 * lives under Worklists in Core.InstallDirectory unless the WorklistDefaultPath setting names
 * another file, so each test points the install directory at its own folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Overlord.Commands.GEIncell2000.Properties;
using Overlord.Commands.GEIncell2000.Worklist;
using Overlord.Utilities;
using Xunit;
using static Overlord.Commands.GEIncell2000.Tests.Operator;
using Action = Overlord.Model.Action;
using PlateEntry = Overlord.Commands.GEIncell2000.Worklist.Worklist;

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// The Create Worklist and Get Worklist Value steps, run through Command as the host runs them,
    /// and the worklist file they rest on.
    /// </summary>
    public class WorklistTests : Host, IDisposable
    {
        private readonly string _folder = NewFolder();
        private readonly string _protocolA;
        private readonly string _protocolB;
        private readonly string _defaultWorklist;

        public WorklistTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "install"));
            Core.InstallDirectory = new DirectoryInfo(Path.Combine(_folder, "install"));
            // This is where OK writes the worklist when WorklistDefaultPath is not set.
            _defaultWorklist = Path.Combine(_folder, "install", "Worklists", "Worklist.xml");
            _protocolA = WriteProtocol(_folder, "A.xaqp");
            _protocolB = WriteProtocol(_folder, "B.xaqp");
            foreach (var name in new[] { "countVar", "plateVar", "protocolVar", "folderVar", "annoVar" })
            {
                SetVariable(name, string.Empty);
            }
            // cancelVar starts false so the tests can see a confirmed cancel set it to true.
            SetVariable("cancelVar", false);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static Action CreateStep()
        {
            return Step(Command.ActionTypeEnum.CreateWorklist, p => { p.PlateCount = "countVar"; p.Cancel = "cancelVar"; });
        }

        private static Action GetStep()
        {
            return Step(Command.ActionTypeEnum.GetWorklistValue, p => { p.PlateNumber = "plateVar"; p.ProtocolFile = "protocolVar"; p.BasePath = "folderVar"; p.Annotation = "annoVar"; });
        }

        /// <summary>
        /// Selects exactly the given row indexes and clears every other row, so earlier selections
        /// do not carry over.
        /// </summary>
        private static void SelectRows(Form form, params int[] rows)
        {
            foreach (ListViewItem item in Find<ListView>(form, "lsvWorklist").Items)
            {
                item.Selected = rows.Contains(item.Index);
            }
        }

        /// <summary>
        /// Flattens each plate to "number|protocol|annotation" so whole worklists compare as string
        /// arrays.
        /// </summary>
        private static string[] Rows(WorklistCollection worklist)
        {
            return worklist.Values.Select(plate => plate.PlateNumber + "|" + plate.ProtocolName + "|" + plate.Annotation).ToArray();
        }

        /// <summary>
        /// Writes two plates, 1 with protocol A and "x" and 2 with protocol B and "y", under the
        /// per-test base path; the base path must be set, or ToString throws.
        /// </summary>
        private string WriteWorklist(string path)
        {
            var worklist = new WorklistCollection { BasePath = _folder };
            worklist.Add(1, new PlateEntry(1, _protocolA, "x"));
            worklist.Add(2, new PlateEntry(2, _protocolB, "y"));
            File.WriteAllText(path, worklist.ToString());
            return path;
        }

        [Fact]
        public void Create_worklist_fills_the_plates_saves_them_and_ok_writes_the_default_worklist()
        {
            var saved = Path.Combine(_folder, "saved.xml");
            // Trace: three plates; rows 0 and 1 get protocol A and the annotation "first two"
            // through the annotation dialog; row 2 gets protocol B and no annotation; the base
            // path is browsed; the list is saved to saved.xml; OK writes the default file.
            Drive(() => Configured().Runtime(CreateStep()),
                form => Find<NumericUpDown>(form, "nudPlates").Value = 3,
                form => SelectRows(form, 0, 1),
                form => Click(form, "btnSetProtocol"),
                form => ChooseFile(form, _protocolA),
                form => Click(form, "btnSetAnnotation"),
                form => Type(form, "txtAnnotation", "first two"),
                form => Click(form, "btnOK"),
                form => SelectRows(form, 2),
                form => Click(form, "btnSetProtocol"),
                form => ChooseFile(form, _protocolB),
                form => Click(form, "btnOpenBasePath"),
                form => ChooseFolder(form, _folder),
                form => Click(form, "btnSaveWorklist"),
                form => ChooseFile(form, saved),
                form => Click(form, "btnOK"));

            var written = new WorklistCollection(_defaultWorklist);
            Assert.Equal(new[] { "1|" + _protocolA + "|first two", "2|" + _protocolA + "|first two", "3|" + _protocolB + "|" }, Rows(written));
            Assert.Equal(_folder, written.BasePath);
            // The file saved from the dialog matches the default file written by OK byte for byte.
            Assert.Equal(File.ReadAllText(_defaultWorklist), File.ReadAllText(saved));
            // The plate count variable receives the number of plates, stored as an integer.
            Assert.Equal(3, Core.Variables["countVar"].Value);
            Assert.Equal(false, Core.Variables["cancelVar"].Value);
        }

        [Fact]
        public void Create_worklist_loads_a_saved_worklist_and_ok_writes_it_to_the_set_default_path()
        {
            var file = WriteWorklist(Path.Combine(_folder, "saved.xml"));
            Settings.Default["WorklistDefaultPath"] = Path.Combine(_folder, "default.xml");
            string[] shown = null;
            var kept = 0;
            // The queued Yes results answer the two message boxes in order. Closing the first file
            // dialog leaves the three rows in place, and the second load replaces them with the
            // two saved plates.
            Drive(new[] { DialogResult.Yes, DialogResult.Yes }, () => Configured().Runtime(CreateStep()),
                form => Find<NumericUpDown>(form, "nudPlates").Value = 3,
                form => Click(form, "btnLoadWorklist"),
                form => form.Close(),
                form => kept = Find<ListView>(form, "lsvWorklist").Items.Count,
                form => Click(form, "btnLoadWorklist"),
                form => ChooseFile(form, file),
                form => shown = Find<ListView>(form, "lsvWorklist").Items.Cast<ListViewItem>()
                    .Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text))).ToArray(),
                form => Click(form, "btnOK"));

            var expected = new[] { "1|" + _protocolA + "|x", "2|" + _protocolB + "|y" };
            Assert.Equal(3, kept);
            Assert.Equal(expected, shown);
            // Because WorklistDefaultPath is set, OK writes the loaded plates there, and the count
            // variable becomes 2.
            Assert.Equal(expected, Rows(new WorklistCollection(Path.Combine(_folder, "default.xml"))));
            Assert.Equal(2, Core.Variables["countVar"].Value);
        }

        [Fact]
        public void Create_worklist_keeps_a_plate_without_protocol_open_and_cancels_once_confirmed()
        {
            // Trace: OK with plate 1 lacking a protocol is refused, and the warning is answered
            // OK. The first cancel is answered No and keeps the dialog open. The second cancel is
            // answered Yes and closes it, setting cancelVar and writing no worklist.
            var driver = Drive(new[] { DialogResult.OK, DialogResult.No, DialogResult.Yes },
                () => Configured().Runtime(CreateStep()),
                form => Find<NumericUpDown>(form, "nudPlates").Value = 1,
                form => Click(form, "btnOK"),
                form => Click(form, "btnCancel"),
                form => Click(form, "btnCancel"));

            Assert.Equal(new[]
            {
                "A protocol has not been selected for Plate 1",
                "Are you sure you wish to cancel the Worklist",
                "Are you sure you wish to cancel the Worklist"
            }, driver.Messages);
            Assert.Equal(true, Core.Variables["cancelVar"].Value);
            Assert.False(File.Exists(_defaultWorklist));

            // With a cancel variable that does not exist, a confirmed cancel still closes the dialog.
            driver = Drive(new[] { DialogResult.OK, DialogResult.Yes },
                () => Configured().Runtime(Step(Command.ActionTypeEnum.CreateWorklist, p => { p.PlateCount = "countVar"; p.Cancel = "missingVar"; })),
                form => Click(form, "btnCancel"));
            Assert.Equal(new[] { "Invalid cancel variable selected - cannot find variable missingVar", "Are you sure you wish to cancel the Worklist" }, driver.Messages);
        }

        [Fact]
        public void Get_worklist_value_gives_the_plate_values_to_the_variables()
        {
            // The setting points at a two-plate worklist, and plate 2 is requested as an integer.
            Settings.Default["WorklistDefaultPath"] = WriteWorklist(Path.Combine(_folder, "default.xml"));
            SetVariable("plateVar", 2);

            Configured().Runtime(GetStep());

            // The folder comes from the worklist's single base path, not from the plate, so plate
            // 2 gets protocol B, the per-test folder and "y".
            Assert.Equal(new object[] { _protocolB, _folder, "y" }, new[] { "protocolVar", "folderVar", "annoVar" }.Select(name => Core.Variables[name].Value));
        }

        [Fact]
        public void Get_worklist_value_fails_on_a_bad_plate_number_a_missing_variable_or_worklist()
        {
            // One command is reused across three failures, and each failure is set up by changing
            // a single input.
            var command = Configured();
            Settings.Default["WorklistDefaultPath"] = WriteWorklist(Path.Combine(_folder, "default.xml"));

            SetVariable("plateVar", "two");
            // A plate number that does not parse as a number is rejected before the worklist is
            // read.
            Assert.Equal("Invalid plate number - value must be numeric", Assert.Throws<INCellException>(() => command.Runtime(GetStep())).Message);

            SetVariable("plateVar", 1);
            // Removing a target variable makes the step fail with that variable's name.
            Core.Variables.Remove("annoVar");
            Assert.Equal("Variable annoVar does not exist", Assert.Throws<INCellException>(() => command.Runtime(GetStep())).Message);

            File.Delete(Path.Combine(_folder, "default.xml"));
            // With the default file deleted, the step fails instead of returning empty values.
            Assert.Equal("Worklist cannot be loaded. Default worklist file does not exist.", Assert.Throws<INCellException>(() => command.Runtime(GetStep())).Message);
        }

        [Fact]
        public void A_worklist_file_reads_back_as_written_and_is_not_written_without_a_base_path()
        {
            // Reading back a written file restores the base path and both plates in order.
            var read = new WorklistCollection(WriteWorklist(Path.Combine(_folder, "saved.xml")));
            Assert.Equal(_folder, read.BasePath);
            Assert.Equal(new[] { "1|" + _protocolA + "|x", "2|" + _protocolB + "|y" }, Rows(read));

            // With an empty base path the worklist refuses to serialise.
            read.BasePath = string.Empty;
            Assert.Throws<INCellException>(() => read.ToString());
        }
    }
}
