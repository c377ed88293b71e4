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
    internal sealed class Operator : IDisposable
    {
        private readonly Queue<Action<Form>> _steps;
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly DateTime _deadline = DateTime.Now.AddSeconds(30);
        private bool _timedOut;

        internal Operator(params Action<Form>[] steps)
        {
            _steps = new Queue<Action<Form>>(steps);
            _timer.Tick += Tick;
            _timer.Start();
        }

        /// <summary>
        /// The texts of the message boxes answered, in order.
        /// </summary>
        internal List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// The answers to give the message boxes, in order; OK once they run out.
        /// </summary>
        internal Queue<DialogResult> Answers { get; } = new Queue<DialogResult>();

        internal static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        internal static void Type(Form form, string name, string text)
        {
            Find<Control>(form, name).Text = text;
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Fails the test when a dialog had to be closed or a step was left undone.
        /// </summary>
        public void Dispose()
        {
            _timer.Dispose();
            Assert.False(_timedOut, "A dialog was still open when the time was up");
            Assert.Empty(_steps);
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
