using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// Drives the dialogs a test opens as an operator would. Its timer, started before the dialog
    /// opens, does one step a tick on the form in front once that form takes input, answers each
    /// message box (keeping its text) and, once the time is up, closes what is still open so that
    /// a test fails, not hangs.
    /// </summary>
    internal sealed class Operator
    {
        private readonly Queue<Action<Form>> _steps;
        private readonly DateTime _deadline = DateTime.Now.AddSeconds(30);
        private bool _timedOut;

        private Operator(Action<Form>[] steps)
        {
            _steps = new Queue<Action<Form>>(steps);
        }

        /// <summary>
        /// The texts of the message boxes answered, in order.
        /// </summary>
        internal List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// The answers to give the message boxes, in order; OK once they run out.
        /// </summary>
        internal Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();

        /// <summary>
        /// Opens the dialogs with open and takes the steps in them; fails when a dialog had to be
        /// closed or a step was left undone.
        /// </summary>
        internal static Operator Drive(System.Action open, params Action<Form>[] steps)
        {
            return Drive(new DialogResult[0], open, steps);
        }

        internal static Operator Drive(DialogResult[] answers, System.Action open, params Action<Form>[] steps)
        {
            var driver = new Operator(steps);
            Array.ForEach(answers, driver.Answers.Enqueue);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += driver.Tick;
                timer.Start();
                open();
            }
            Assert.False(driver._timedOut, "A dialog was still open when the time was up");
            Assert.Empty(driver._steps);
            return driver;
        }

        internal static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        internal static void Type(Form form, string name, string text)
        {
            Find<Control>(form, name).Text = text;
        }

        /// <summary>
        /// In a file dialog: types the path as the file name and opens (or saves) it.
        /// </summary>
        internal static void ChooseFile(Form form, string path)
        {
            form.Controls.OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            form.Controls.OfType<Button>().Single(button => button.Text == "Open" || button.Text == "Save").PerformClick();
        }

        /// <summary>
        /// In a folder dialog: opens the tree down to the folder, selects it and clicks OK.
        /// </summary>
        internal static void ChooseFolder(Form form, string path)
        {
            var tree = form.Controls.OfType<TreeView>().Single();
            tree.SelectedNode = FindFolder(tree.Nodes, path);
            form.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Each folder node is tagged with its path; the desktop and computer nodes lead to the drives.
        /// </summary>
        private static TreeNode FindFolder(TreeNodeCollection nodes, string path)
        {
            foreach (TreeNode node in nodes)
            {
                var tag = Convert.ToString(node.Tag);
                if (tag == path) return node;
                if (tag == "Desktop://" || tag == "MyComputer://" || (tag.Length > 0 && path.StartsWith(tag.TrimEnd('/') + "/")))
                {
                    node.Expand();
                    var found = FindFolder(node.Nodes, path);
                    if (found != null) return found;
                }
            }
            return null;
        }

        private void Tick(object sender, EventArgs e)
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (form == null) return;

            if (form.GetType().Name == "MessageBoxForm")
            {
                if (form.DialogResult != DialogResult.None) return;
                Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
            }
            else if (DateTime.Now > _deadline)
            {
                _timedOut = true;
                form.Close();
            }
            else if (_steps.Count > 0 && form.Enabled)
            {
                // Posted, so that the tick ends first: a timer does not tick again while its own
                // tick runs, and a step may open a modal dialog.
                var step = _steps.Dequeue();
                form.BeginInvoke((MethodInvoker)(() => step(form)));
            }
        }
    }
}
