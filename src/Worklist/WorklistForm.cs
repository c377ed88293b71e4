/*
 * Runs a modal dialog where the user builds a worklist of one row per plate, each with a protocol
 * file and an annotation, plus a base folder. The plate-count spinner adds or removes rows, and
 * the list can be saved to or loaded from a file through WorklistCollection. OK and Save both go
 * through SaveWorkList, which rebuilds the collection from the rows and returns its text. A row
 * without a protocol blocks both. Only OK stores that text in the Worklist property for the
 * caller, while a confirmed Cancel sets a shared Core variable to true.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Overlord.Utilities;
using Overlord.Commands.GEIncell2000.Exceptions;

namespace Overlord.Commands.GEIncell2000.Worklist
{
    internal partial class WorklistForm : Form
    {
        /// <summary>
        /// Used only to pick the starting folder of the protocol file dialog.
        /// </summary>
        private readonly Command.eIncellType _incellType;

        /// <summary>
        /// Replaced by a load and refilled from the rows by SaveWorkList, so the list view, not
        /// this collection, holds the edits in between.
        /// </summary>
        private WorklistCollection _worklist;
        /// <summary>
        /// While true, nudPlates_ValueChanged adds no rows, so setting the count from a loaded file
        /// does not create blank rows alongside the loaded ones.
        /// </summary>
        private bool _loadingWorklist;
        /// <summary>
        /// Empty until OK succeeds; a Save to file does not change it.
        /// </summary>
        private string _worklistSettings = string.Empty;
        /// <summary>
        /// Key into Core.Variables of the flag that a confirmed cancel sets.
        /// </summary>
        private readonly string _cancelVariable = string.Empty;

        internal WorklistForm(Command.eIncellType incellType, string cancelVariable)
        {
            this.InitializeComponent();
            // OK and Cancel set the dialog's result in their handlers once their checks pass:
            // Mono closes a modal form as soon as its DialogResult is set. Being the CancelButton
            // gave btnCancel a result of its own.
            this.btnCancel.DialogResult = DialogResult.None;

            _incellType = incellType;
            _worklist = new WorklistCollection();
            _cancelVariable = cancelVariable;
        }

        private void WorklistForm_Load(object sender, EventArgs e)
        {
            // No row is selected yet; lsvWorklist_SelectedIndexChanged enables these buttons once
            // one is.
            this.btnSetProtocol.Enabled = false;
            this.btnSetAnnotation.Enabled = false;

            // Only warns: the dialog still opens with an unknown key, and cancelling then sets
            // no flag.
            if (!Core.Variables.ContainsKey(_cancelVariable))
            {
                MessageBox.Show("Invalid cancel variable selected - cannot find variable " + _cancelVariable, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to cancel the Worklist", "GE IN Cell Worklist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                // The dialog closes only when Cancel is set at the end of this method, so it
                // stays open when the user answers No.
                this.DialogResult = DialogResult.None;
                return;
            }
            // Set only after the user confirms, so the flag is raised on a confirmed cancel and
            // never on OK; an unknown key, already warned of on load, raises none.
            if (Core.Variables.ContainsKey(_cancelVariable))
            {
                Core.Variables[_cancelVariable].Value = true;
            }
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Copied into the collection before SaveWorkList builds the text, since the text
                // box is the only place the chosen folder is kept.
                _worklist.BasePath = this.txtBasePath.Text;
                _worklistSettings = this.SaveWorkList();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // On failure, such as a row with no protocol, the dialog stays open and
                // _worklistSettings keeps its earlier value.
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnSetProtocol_Click(object sender, EventArgs e)
        {
            try
            {
                // The button is normally disabled with no selection; the check also covers a click
                // that arrives after the selection is gone.
                if (lsvWorklist.SelectedItems.Count > 0)
                {
                    using (OpenFileDialog d = new OpenFileDialog())
                    {
                        d.Filter = "Acquisition Protocols (*.xaqp)|*.xaqp";
                        d.InitialDirectory = Command.ProtocolInitialDirectory(_incellType);
                        d.Title = "Select Protocol";

                        if (d.ShowDialog() == DialogResult.OK)
                        {
                            foreach (ListViewItem item in lsvWorklist.SelectedItems)
                            {
                                // Every selected row gets the same protocol file; sub-item 1 is
                                // the protocol column.
                                item.SubItems[1].Text = d.FileName;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnLoadWorklist_Click(object sender, EventArgs e)
        {
            try
            {
                // Raised before the confirmation so that the finally block lowers it on every
                // exit, including both early returns.
                _loadingWorklist = true;

                // An empty list is replaced without asking.
                if (lsvWorklist.Items.Count > 0)
                {
                    if (MessageBox.Show("Loading an existing worklist will clear the current worklist, do you wish to continue", "GE IN Cell Worklist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                string filename = string.Empty;

                using (OpenFileDialog d = new OpenFileDialog())
                {
                    d.Filter = "Worklist files (*.xml)|*.xml";
                    d.Title = "Select Worklist";
                    string initialDirectory = Path.Combine(Core.InstallDirectory.FullName, "Worklists");
                    if (Directory.Exists(initialDirectory))
                    {
                        d.InitialDirectory = initialDirectory;
                    }

                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        filename = d.FileName;
                    }
                }

                if (!string.IsNullOrEmpty(filename))
                {
                    // The rows are cleared only once a file is chosen, so picking no file keeps
                    // the list and the plate count as they were.
                    lsvWorklist.Items.Clear();
                    _worklist = new WorklistCollection(filename);
                    // When the file yields no entries, the list stays cleared while the plate
                    // count and base path keep their previous values.
                    if (_worklist.Count == 0)
                    {
                        MessageBox.Show("Invalid worklist file - cannot load settings", "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // This raises nudPlates_ValueChanged, which the flag turns into a no-op, so
                    // the rows below are the only ones added.
                    nudPlates.Value = _worklist.Count;
                    this.txtBasePath.Text = _worklist.BasePath;
                    foreach (Worklist worklist in _worklist.Values)
                    {
                        // Rows take the plate numbers stored in the file rather than numbering
                        // them from 1.
                        lsvWorklist.Items.Add(new WorklistListViewItem(worklist.PlateNumber, worklist.ProtocolName, worklist.Annotation));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                _loadingWorklist = false;
            }
        }

        private void btnSaveWorklist_Click(object sender, EventArgs e)
        {
            try
            {
                _worklist.BasePath = this.txtBasePath.Text;
                // Built before the file prompt, so a row with no protocol is reported and no
                // dialog opens.
                string content = this.SaveWorkList();

                string filename = string.Empty;

                using (SaveFileDialog d = new SaveFileDialog())
                {
                    d.Filter = "Worklist files (*.xml)|*.xml";
                    d.Title = "Save Worklist";
                    string initialDirectory = Path.Combine(Core.InstallDirectory.FullName, "Worklists");
                    if (Directory.Exists(initialDirectory))
                    {
                        d.InitialDirectory = initialDirectory;
                    }

                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        filename = d.FileName;
                    }
                }

                if (!string.IsNullOrEmpty(filename))
                {
                    // Cancelling the dialog leaves filename empty and nothing is written; an
                    // existing file is replaced.
                    File.WriteAllText(filename, content);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot save worklist - " + ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnOpenBasePath_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog d = new FolderBrowserDialog())
                {
                    // With no path yet, browsing starts at the computer root; otherwise it opens
                    // at the current folder. The text box is read-only, so this dialog and a load
                    // are the only ways to set it.
                    if (string.IsNullOrEmpty(this.txtBasePath.Text))
                    {
                        d.RootFolder = Environment.SpecialFolder.MyComputer;
                    }
                    else
                    {
                        d.SelectedPath = this.txtBasePath.Text;
                    }

                    d.ShowNewFolderButton = true;
                    d.Description = "Select IN Cell Base Path";

                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        this.txtBasePath.Text = d.SelectedPath;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void lsvWorklist_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnSetProtocol.Enabled = (lsvWorklist.SelectedItems.Count > 0);
            this.btnSetAnnotation.Enabled = (lsvWorklist.SelectedItems.Count > 0);
        }

        private void nudPlates_ValueChanged(object sender, EventArgs e)
        {
            // Example: with 3 rows, setting 1 removes rows 3 and 2; setting 5 adds rows numbered 4
            // and 5 with an empty protocol and annotation.
            if (!_loadingWorklist)
            {
                if (lsvWorklist.Items.Count > nudPlates.Value)
                {
                    while (lsvWorklist.Items.Count > nudPlates.Value)
                    {
                        lsvWorklist.Items.RemoveAt(lsvWorklist.Items.Count - 1);
                    }
                    return;
                }

                // New plate numbers continue from the current row count, so rows grown from an
                // empty list are numbered 1 to N.
                for (int i = lsvWorklist.Items.Count + 1; i <= nudPlates.Value; i++)
                {
                    lsvWorklist.Items.Add(new WorklistListViewItem(i, string.Empty, string.Empty));
                }
            }
        }

        private void btnSetAnnotation_Click(object sender, EventArgs e)
        {
            try
            {
                if (lsvWorklist.SelectedItems.Count > 0)
                {
                    // The dialog opens with the first selected row's annotation, and its result is
                    // then written to every selected row.
                    using (SetAnnotationForm f = new SetAnnotationForm(lsvWorklist.SelectedItems[0].SubItems[2].Text))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            foreach (ListViewItem item in lsvWorklist.SelectedItems)
                            {
                                item.SubItems[2].Text = f.Annotation;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "GE IN Cell Worklist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Rebuilds the collection from the list rows in display order and returns its text. Throws
        /// INCellException for the first row with no protocol; callers show the message.
        /// </summary>
        private string SaveWorkList()
        {
            if (_worklist == null)
            {
                _worklist = new WorklistCollection(string.Empty);
            }
            else
            {
                _worklist.Clear();
            }

            foreach (ListViewItem item in lsvWorklist.Items)
            {
                if (string.IsNullOrEmpty(item.SubItems[1].Text))
                {
                    throw new INCellException("A protocol has not been selected for Plate " + item.Text);
                }
                // The plate number is parsed back from the row text and used both as the
                // collection key and in the entry.
                _worklist.Add(int.Parse(item.Text), new Worklist(int.Parse(item.Text), item.SubItems[1].Text, item.SubItems[2].Text));
            }

            return _worklist.ToString();
        }

        /// <summary>
        /// Text of the worklist accepted with OK, or an empty string if OK never succeeded.
        /// </summary>
        internal string Worklist
        {
            get { return _worklistSettings; }
        }
    }
}
