/*
 * Lets the user edit the parameter string of one Action as a GE IN Cell command, choosing one of
 * five action types and the values that go with it. The constructor parses action.Parameters into
 * a ParameterHelper. The Load handler fills the combo boxes with variables and restores the
 * controls from that helper. The radio buttons enable only the matching group box. OK clears every
 * helper field, copies in just the fields of the checked action, validates them, and writes the
 * helper's ToString result back to the Action. Cancel closes the form without writing anything.
 * The two browse buttons fill the protocol file and base path boxes.
 */
using System;
using System.Windows.Forms;

using Overlord.Model;

using Overlord.Utilities.DataHandling;
using Overlord.Utilities.Commands;
using Action = Overlord.Model.Action;

namespace Overlord.Commands.GEIncell2000
{
  /// <summary>
  /// Shown as a modal dialog. Its only output is the new _action.Parameters string, written in
  /// btnOK_Click once every check passes.
  /// </summary>
  internal class EditForm : Form
    {
        /// <summary>
        /// The action being edited. Its Parameters string is read once in the constructor and
        /// overwritten only on a valid OK.
        /// </summary>
        private readonly Action _action;
        /// <summary>
        /// Parsed view of the parameters. Load reads its fields into the controls, and btnOK_Click
        /// resets and refills them before serializing.
        /// </summary>
        private readonly ParameterHelper _paramHelper;
        /// <summary>
        /// Chooses the picture shown on load and the starting folder offered by the protocol
        /// browser.
        /// </summary>
        private readonly Command.eIncellType _incellType;

        #region Class Constructor, Destructor
        /// <summary>
        /// The parameters are parsed here, before Load runs, so later changes to action.Parameters
        /// made elsewhere while the form is open are not seen.
        /// </summary>
        internal EditForm(Action action, Command.eIncellType incellType)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            _action = action;
            _paramHelper = new ParameterHelper(action.Parameters);
            _incellType = incellType;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Form Methods
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Every field is blanked first so values kept for one action type do not leak into
            // another. For example, switching a saved Run action to Check Connection stores only
            // ActionType, with protocol, path and annotation empty.
            _paramHelper.Annotation = string.Empty;
            _paramHelper.AnnoVariable = string.Empty;
            _paramHelper.BasePath = string.Empty;
            _paramHelper.Cancel = string.Empty;
            _paramHelper.FolderVariable = string.Empty;
            _paramHelper.PlateCount = string.Empty;
            _paramHelper.PlateNumber = string.Empty;
            _paramHelper.ProtocolFile = string.Empty;
            _paramHelper.ProtocolVariable = string.Empty;
            
            // At most one radio button is checked. If none is, ActionType keeps its loaded value
            // and every other field stays empty.
            if (optCheckConnection.Checked)
            {                
                _paramHelper.ActionType = Command.ActionTypeEnum.CheckConnection;                
            }
            else if (optRun.Checked)
            {
                if (cboProtocol.Text == string.Empty)
                {
                    MessageBox.Show("Please select a protocol to run", "GE IN Cell Edit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The dialog closes only when OK is set at the end of this method, so
                    // returning keeps the form open so the user can correct the input. The early return
                    // leaves _action.Parameters as it was.
                    DialogResult = DialogResult.None;
                    return;
                }

                _paramHelper.ActionType = Command.ActionTypeEnum.Run;
                if (cboPath.Text == string.Empty)
                {
                    MessageBox.Show("Please select a base path to save to ", "GE IN Cell Edit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }

                // Rejects the nine characters that Windows does not allow in file names, plus the
                // ampersand. For example, "plate:1" fails here and the form stays open.
                bool badInput = cboAnno.Text.Contains("&") || cboAnno.Text.Contains("\"") || cboAnno.Text.Contains("\\") || cboAnno.Text.Contains("/") || cboAnno.Text.Contains(":") || cboAnno.Text.Contains("*") || cboAnno.Text.Contains("?") || cboAnno.Text.Contains("<") || cboAnno.Text.Contains(">") || cboAnno.Text.Contains("|");

                if (badInput)
                {
                    MessageBox.Show("Annotation cannot contain the following characters: &, \", \\, /, :, *, ?, <, >, |");
                    DialogResult = DialogResult.None;
                    return;
                }
                // Checked after the character test. A 30-character annotation passes, a
                // 31-character one is rejected, and an empty annotation is accepted.
                if (cboAnno.Text.Length > 30)
                {
                    MessageBox.Show("Annotation cannot longer than 30 characters");
                    DialogResult = DialogResult.None;
                    return;
                }

                // Reached only after the protocol, path and annotation checks have all passed, so
                // the helper gets a consistent set of Run values.
                _paramHelper.ActionType = Command.ActionTypeEnum.Run;
                _paramHelper.ProtocolFile = cboProtocol.Text;
                _paramHelper.BasePath = cboPath.Text;
                _paramHelper.Annotation = cboAnno.Text;
            }
            else if (optSelectProtocol.Checked)
            {
                // Only the protocol variable is required. The folder, annotation and cancel
                // variables may be stored empty.
                if (cboProtocolVariable.Text == string.Empty)
                {
                    MessageBox.Show("Please select a string variable for the protocol to be associated to", "GE IN Cell Edit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DialogResult = DialogResult.None;
                    return;
                }

                _paramHelper.ActionType = Command.ActionTypeEnum.Select;
                _paramHelper.ProtocolVariable = cboProtocolVariable.Text;
                _paramHelper.FolderVariable = cboFolderVariable.Text;
                _paramHelper.AnnoVariable = cboAnnoVariable.Text;
                _paramHelper.Cancel = cboCancel.Text;
            }
            else if (optCreateWorklist.Checked)
            {
                // No checks here, so empty selections are saved as empty strings.
                _paramHelper.ActionType = Command.ActionTypeEnum.CreateWorklist;
                _paramHelper.Cancel = cboWorklistCancel.Text;
                _paramHelper.PlateCount = cboWorklistCount.Text;
            }
            else if (optGetWorklist.Checked)
            {
                // As with Create Worklist, nothing is validated, and all four values are copied as
                // they stand.
                _paramHelper.ActionType = Command.ActionTypeEnum.GetWorklistValue;
                _paramHelper.PlateNumber = cboWorklistPlate.Text;
                _paramHelper.ProtocolFile = cboWorklistProtocol.Text;
                _paramHelper.BasePath = cboWorklistBasePath.Text;
                _paramHelper.Annotation = cboWorklistAnnotation.Text;
            }

            // This is the only place the form writes to the Action, and it is reached only when no
            // earlier branch returned.
            _action.Parameters = _paramHelper.ToString();
            // Set here, not on the button: Mono closes a modal form as soon as its DialogResult
            // is set, which would close it before the checks above.
            DialogResult = DialogResult.OK;
        }

        private void EditForm_Load(object sender, EventArgs e)
        {
            picIncell.Image = Command.GetImage(_incellType);

            // Must come before the switch. Most restored boxes are DropDownList, and assigning
            // Text to such a box selects only a matching item that is already in its list.
            PopulateComboBoxes();

            // A value that matches no case leaves every radio button unchecked and every box
            // empty.
            switch (_paramHelper.ActionType)
            {
                case Command.ActionTypeEnum.CheckConnection:
                    optCheckConnection.Checked = true;
                    break;
                case Command.ActionTypeEnum.Run:
                    optRun.Checked = true;
                    cboProtocol.Text = _paramHelper.ProtocolFile;
                    cboPath.Text = _paramHelper.BasePath;
                    cboAnno.Text = _paramHelper.Annotation;
                    break;
                case Command.ActionTypeEnum.Select:
                    optSelectProtocol.Checked = true;
                    cboProtocolVariable.Text = _paramHelper.ProtocolVariable;
                    cboFolderVariable.Text = _paramHelper.FolderVariable;
                    cboAnnoVariable.Text = _paramHelper.AnnoVariable;
                    cboCancel.Text = _paramHelper.Cancel;
                    break;
                case Command.ActionTypeEnum.CreateWorklist:
                    optCreateWorklist.Checked = true;
                    cboWorklistCount.Text = _paramHelper.PlateCount;
                    cboWorklistCancel.Text = _paramHelper.Cancel;
                    break;
                case Command.ActionTypeEnum.GetWorklistValue:
                    optGetWorklist.Checked = true;
                    cboWorklistProtocol.Text = _paramHelper.ProtocolFile;
                    cboWorklistPlate.Text = _paramHelper.PlateNumber;
                    cboWorklistBasePath.Text = _paramHelper.BasePath;
                    cboWorklistAnnotation.Text = _paramHelper.Annotation;
                    break;
            }

            // The group boxes start enabled from the designer. These lines disable all but the
            // restored action's group, including when Check Connection or no radio button was set
            // and no CheckedChanged handler ran.
            grpRunOptions.Enabled = optRun.Checked;
            grpSelectOptions.Enabled = optSelectProtocol.Checked;
            grpWorklistCreate.Enabled = optCreateWorklist.Checked;
            grpWorklistGet.Enabled = optGetWorklist.Checked;
        }

        /// <summary>
        /// Shared by four radio buttons. It recomputes all four groups from the current Checked
        /// states, so the order of the uncheck and check events does not matter.
        /// </summary>
        private void optAction_CheckedChanged(object sender, EventArgs e)
        {
            grpRunOptions.Enabled = optRun.Checked;
            grpSelectOptions.Enabled = optSelectProtocol.Checked;
            grpWorklistCreate.Enabled = optCreateWorklist.Checked;
            grpWorklistGet.Enabled = optGetWorklist.Checked;
        }

        /// <summary>
        /// Any exception from the dialog is caught and shown as a message. The box changes only
        /// when the user confirms a non-empty file name.
        /// </summary>
        private void btnOpenProtocol_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Acquisition Protocols (*.xaqp)|*.xaqp";

                    string directory;
                    try
                    {
                        // The lookup may throw, and the result may not exist. Both cases fall back
                        // to the C drive root, so the dialog always gets a usable starting folder.
                        directory = Command.ProtocolInitialDirectory(_incellType);
                    }
                    catch (Exception)
                    {
                        directory = "C:\\";
                    }

                    dlg.InitialDirectory = System.IO.Directory.Exists(directory) ? directory : "C:\\";
                    dlg.Title = "Select Protocol";
                    if ((dlg.ShowDialog() == DialogResult.OK) && (dlg.FileName.Length > 0))
                    {
                        cboProtocol.Text = dlg.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Protocol Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// An empty box starts the browser at the computer root, and otherwise at the current path.
        /// The dialog's result is not checked: on cancel, SelectedPath still holds the preset path,
        /// so the box keeps its value. If the box was empty, the path stays empty and nothing is
        /// assigned.
        /// </summary>
        private void btnOpenBasePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (string.IsNullOrEmpty(cboPath.Text))
                {
                    dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                }
                else
                {
                    dlg.SelectedPath = cboPath.Text;
                }

                dlg.Description = "Select Base Path";
                dlg.ShowNewFolderButton = true;
                dlg.ShowDialog();

                if (dlg.SelectedPath.Length > 0)
                    cboPath.Text = dlg.SelectedPath;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Each box is passed by ref to be filled with variables. The Run and Select boxes pass
        /// whitespace:false, the two cancel boxes pass shouldFilterType:false, and the remaining
        /// worklist boxes use Helper's defaults.
        /// </summary>
        private void PopulateComboBoxes()
        {
            Helper.ComboAddVariables(ref cboProtocol, whitespace:false);
            Helper.ComboAddVariables(ref cboProtocolVariable, whitespace:false);
            Helper.ComboAddVariables(ref cboPath,whitespace:false);
            Helper.ComboAddVariables(ref cboFolderVariable, whitespace:false);
            Helper.ComboAddVariables(ref cboCancel,shouldFilterType:false);
            Helper.ComboAddVariables(ref cboAnno, whitespace:false);
            Helper.ComboAddVariables(ref cboAnnoVariable, whitespace:false);
            Helper.ComboAddVariables(ref cboWorklistCancel,shouldFilterType:false);
            Helper.ComboAddVariables(ref cboWorklistCount);
            Helper.ComboAddVariables(ref cboWorklistBasePath);
            Helper.ComboAddVariables(ref cboWorklistPlate);
            Helper.ComboAddVariables(ref cboWorklistProtocol);
            Helper.ComboAddVariables(ref cboWorklistAnnotation);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// btnCancel carries DialogResult.Cancel and closes the form with no handler. btnOK has no
        /// DialogResult, so btnOK_Click decides whether the form closes. AcceptButton and
        /// CancelButton map Enter and Escape to these two buttons, so Enter runs the same
        /// validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.optRun = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpRunOptions = new System.Windows.Forms.GroupBox();
            this.cboAnno = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOpenProtocol = new System.Windows.Forms.Button();
            this.cboPath = new System.Windows.Forms.ComboBox();
            this.btnOpenBasePath = new System.Windows.Forms.Button();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.lblBasePath = new System.Windows.Forms.Label();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.optSelectProtocol = new System.Windows.Forms.RadioButton();
            this.grpSelectOptions = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboAnnoVariable = new System.Windows.Forms.ComboBox();
            this.cboCancel = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboFolderVariable = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboProtocolVariable = new System.Windows.Forms.ComboBox();
            this.optCreateWorklist = new System.Windows.Forms.RadioButton();
            this.optGetWorklist = new System.Windows.Forms.RadioButton();
            this.grpWorklistGet = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cboWorklistAnnotation = new System.Windows.Forms.ComboBox();
            this.cboWorklistBasePath = new System.Windows.Forms.ComboBox();
            this.lblWorklistBasePath = new System.Windows.Forms.Label();
            this.cboWorklistProtocol = new System.Windows.Forms.ComboBox();
            this.lblWorklistProtocol = new System.Windows.Forms.Label();
            this.lblWorklistNumber = new System.Windows.Forms.Label();
            this.cboWorklistPlate = new System.Windows.Forms.ComboBox();
            this.grpWorklistCreate = new System.Windows.Forms.GroupBox();
            this.cboWorklistCancel = new System.Windows.Forms.ComboBox();
            this.lblWorklistCancel = new System.Windows.Forms.Label();
            this.cboWorklistCount = new System.Windows.Forms.ComboBox();
            this.lblWorklistCount = new System.Windows.Forms.Label();
            this.picIncell = new System.Windows.Forms.PictureBox();
            this.optCheckConnection = new System.Windows.Forms.RadioButton();
            this.grpRunOptions.SuspendLayout();
            this.grpSelectOptions.SuspendLayout();
            this.grpWorklistGet.SuspendLayout();
            this.grpWorklistCreate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIncell)).BeginInit();
            this.SuspendLayout();
            // 
            // optRun
            // 
            this.optRun.AutoSize = true;
            this.optRun.Location = new System.Drawing.Point(356, 232);
            this.optRun.Margin = new System.Windows.Forms.Padding(27, 3, 3, 3);
            this.optRun.Name = "optRun";
            this.optRun.Size = new System.Drawing.Size(86, 17);
            this.optRun.TabIndex = 4;
            this.optRun.Text = "Run Protocol";
            this.optRun.UseVisualStyleBackColor = true;
            this.optRun.CheckedChanged += new System.EventHandler(this.optAction_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(603, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(530, 379);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grpRunOptions
            // 
            this.grpRunOptions.Controls.Add(this.cboAnno);
            this.grpRunOptions.Controls.Add(this.label4);
            this.grpRunOptions.Controls.Add(this.btnOpenProtocol);
            this.grpRunOptions.Controls.Add(this.cboPath);
            this.grpRunOptions.Controls.Add(this.btnOpenBasePath);
            this.grpRunOptions.Controls.Add(this.cboProtocol);
            this.grpRunOptions.Controls.Add(this.lblBasePath);
            this.grpRunOptions.Controls.Add(this.lblProtocol);
            this.grpRunOptions.Location = new System.Drawing.Point(374, 255);
            this.grpRunOptions.Name = "grpRunOptions";
            this.grpRunOptions.Size = new System.Drawing.Size(296, 113);
            this.grpRunOptions.TabIndex = 8;
            this.grpRunOptions.TabStop = false;
            this.grpRunOptions.Text = "Run Options";
            // 
            // cboAnno
            // 
            this.cboAnno.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAnno.FormattingEnabled = true;
            this.cboAnno.Location = new System.Drawing.Point(90, 77);
            this.cboAnno.Name = "cboAnno";
            this.cboAnno.Size = new System.Drawing.Size(165, 21);
            this.cboAnno.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 80);
            this.label4.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 50;
            this.label4.Text = "Annotation:";
            // 
            // btnOpenProtocol
            // 
            this.btnOpenProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenProtocol.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenProtocol.Location = new System.Drawing.Point(261, 22);
            this.btnOpenProtocol.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.btnOpenProtocol.Name = "btnOpenProtocol";
            this.btnOpenProtocol.Size = new System.Drawing.Size(23, 23);
            this.btnOpenProtocol.TabIndex = 1;
            this.btnOpenProtocol.Text = "...";
            this.btnOpenProtocol.UseVisualStyleBackColor = true;
            this.btnOpenProtocol.Click += new System.EventHandler(this.btnOpenProtocol_Click);
            // 
            // cboPath
            // 
            this.cboPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboPath.FormattingEnabled = true;
            this.cboPath.Location = new System.Drawing.Point(90, 50);
            this.cboPath.Name = "cboPath";
            this.cboPath.Size = new System.Drawing.Size(165, 21);
            this.cboPath.TabIndex = 2;
            // 
            // btnOpenBasePath
            // 
            this.btnOpenBasePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenBasePath.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenBasePath.Location = new System.Drawing.Point(261, 49);
            this.btnOpenBasePath.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.btnOpenBasePath.Name = "btnOpenBasePath";
            this.btnOpenBasePath.Size = new System.Drawing.Size(23, 23);
            this.btnOpenBasePath.TabIndex = 2;
            this.btnOpenBasePath.Text = "...";
            this.btnOpenBasePath.UseVisualStyleBackColor = true;
            this.btnOpenBasePath.Click += new System.EventHandler(this.btnOpenBasePath_Click);
            // 
            // cboProtocol
            // 
            this.cboProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboProtocol.FormattingEnabled = true;
            this.cboProtocol.Location = new System.Drawing.Point(90, 23);
            this.cboProtocol.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(165, 21);
            this.cboProtocol.TabIndex = 0;
            // 
            // lblBasePath
            // 
            this.lblBasePath.AutoSize = true;
            this.lblBasePath.Location = new System.Drawing.Point(12, 53);
            this.lblBasePath.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblBasePath.Name = "lblBasePath";
            this.lblBasePath.Size = new System.Drawing.Size(59, 13);
            this.lblBasePath.TabIndex = 50;
            this.lblBasePath.Text = "Base Path:";
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Location = new System.Drawing.Point(12, 26);
            this.lblProtocol.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(50, 13);
            this.lblProtocol.TabIndex = 50;
            this.lblProtocol.Text = "Protocol:";
            // 
            // optSelectProtocol
            // 
            this.optSelectProtocol.AutoSize = true;
            this.optSelectProtocol.Location = new System.Drawing.Point(356, 53);
            this.optSelectProtocol.Margin = new System.Windows.Forms.Padding(27, 3, 3, 3);
            this.optSelectProtocol.Name = "optSelectProtocol";
            this.optSelectProtocol.Size = new System.Drawing.Size(191, 17);
            this.optSelectProtocol.TabIndex = 3;
            this.optSelectProtocol.Text = "Select Protocol Options at Runtime";
            this.optSelectProtocol.UseVisualStyleBackColor = true;
            this.optSelectProtocol.CheckedChanged += new System.EventHandler(this.optAction_CheckedChanged);
            // 
            // grpSelectOptions
            // 
            this.grpSelectOptions.Controls.Add(this.label5);
            this.grpSelectOptions.Controls.Add(this.cboAnnoVariable);
            this.grpSelectOptions.Controls.Add(this.cboCancel);
            this.grpSelectOptions.Controls.Add(this.label3);
            this.grpSelectOptions.Controls.Add(this.cboFolderVariable);
            this.grpSelectOptions.Controls.Add(this.label2);
            this.grpSelectOptions.Controls.Add(this.label1);
            this.grpSelectOptions.Controls.Add(this.cboProtocolVariable);
            this.grpSelectOptions.Location = new System.Drawing.Point(374, 76);
            this.grpSelectOptions.Name = "grpSelectOptions";
            this.grpSelectOptions.Size = new System.Drawing.Size(296, 140);
            this.grpSelectOptions.TabIndex = 7;
            this.grpSelectOptions.TabStop = false;
            this.grpSelectOptions.Text = "Select Options";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 80);
            this.label5.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 50;
            this.label5.Text = "Annotation:";
            // 
            // cboAnnoVariable
            // 
            this.cboAnnoVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboAnnoVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAnnoVariable.FormattingEnabled = true;
            this.cboAnnoVariable.Location = new System.Drawing.Point(93, 77);
            this.cboAnnoVariable.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboAnnoVariable.Name = "cboAnnoVariable";
            this.cboAnnoVariable.Size = new System.Drawing.Size(191, 21);
            this.cboAnnoVariable.TabIndex = 2;
            // 
            // cboCancel
            // 
            this.cboCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCancel.FormattingEnabled = true;
            this.cboCancel.Location = new System.Drawing.Point(93, 104);
            this.cboCancel.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboCancel.Name = "cboCancel";
            this.cboCancel.Size = new System.Drawing.Size(191, 21);
            this.cboCancel.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 107);
            this.label3.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 50;
            this.label3.Text = "Cancel:";
            // 
            // cboFolderVariable
            // 
            this.cboFolderVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFolderVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFolderVariable.FormattingEnabled = true;
            this.cboFolderVariable.Location = new System.Drawing.Point(93, 50);
            this.cboFolderVariable.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboFolderVariable.Name = "cboFolderVariable";
            this.cboFolderVariable.Size = new System.Drawing.Size(191, 21);
            this.cboFolderVariable.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 26);
            this.label2.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "Protocol:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 53);
            this.label1.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 50;
            this.label1.Text = "Base Path:";
            // 
            // cboProtocolVariable
            // 
            this.cboProtocolVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboProtocolVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProtocolVariable.FormattingEnabled = true;
            this.cboProtocolVariable.Location = new System.Drawing.Point(93, 23);
            this.cboProtocolVariable.Margin = new System.Windows.Forms.Padding(3, 6, 9, 3);
            this.cboProtocolVariable.Name = "cboProtocolVariable";
            this.cboProtocolVariable.Size = new System.Drawing.Size(191, 21);
            this.cboProtocolVariable.TabIndex = 0;
            // 
            // optCreateWorklist
            // 
            this.optCreateWorklist.AutoSize = true;
            this.optCreateWorklist.Location = new System.Drawing.Point(12, 76);
            this.optCreateWorklist.Name = "optCreateWorklist";
            this.optCreateWorklist.Size = new System.Drawing.Size(99, 17);
            this.optCreateWorklist.TabIndex = 1;
            this.optCreateWorklist.Text = "Create Worklist";
            this.optCreateWorklist.UseVisualStyleBackColor = true;
            this.optCreateWorklist.CheckedChanged += new System.EventHandler(this.optAction_CheckedChanged);
            // 
            // optGetWorklist
            // 
            this.optGetWorklist.AutoSize = true;
            this.optGetWorklist.Location = new System.Drawing.Point(12, 205);
            this.optGetWorklist.Name = "optGetWorklist";
            this.optGetWorklist.Size = new System.Drawing.Size(172, 17);
            this.optGetWorklist.TabIndex = 2;
            this.optGetWorklist.Text = "Get Worklist Values at Runtime";
            this.optGetWorklist.UseVisualStyleBackColor = true;
            this.optGetWorklist.CheckedChanged += new System.EventHandler(this.optAction_CheckedChanged);
            // 
            // grpWorklistGet
            // 
            this.grpWorklistGet.Controls.Add(this.label6);
            this.grpWorklistGet.Controls.Add(this.cboWorklistAnnotation);
            this.grpWorklistGet.Controls.Add(this.cboWorklistBasePath);
            this.grpWorklistGet.Controls.Add(this.lblWorklistBasePath);
            this.grpWorklistGet.Controls.Add(this.cboWorklistProtocol);
            this.grpWorklistGet.Controls.Add(this.lblWorklistProtocol);
            this.grpWorklistGet.Controls.Add(this.lblWorklistNumber);
            this.grpWorklistGet.Controls.Add(this.cboWorklistPlate);
            this.grpWorklistGet.Location = new System.Drawing.Point(30, 228);
            this.grpWorklistGet.Name = "grpWorklistGet";
            this.grpWorklistGet.Size = new System.Drawing.Size(296, 140);
            this.grpWorklistGet.TabIndex = 6;
            this.grpWorklistGet.TabStop = false;
            this.grpWorklistGet.Text = "Worklist Options";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 107);
            this.label6.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 50;
            this.label6.Text = "Annotation:";
            // 
            // cboWorklistAnnotation
            // 
            this.cboWorklistAnnotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistAnnotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklistAnnotation.FormattingEnabled = true;
            this.cboWorklistAnnotation.Location = new System.Drawing.Point(93, 104);
            this.cboWorklistAnnotation.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboWorklistAnnotation.Name = "cboWorklistAnnotation";
            this.cboWorklistAnnotation.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistAnnotation.TabIndex = 3;
            // 
            // cboWorklistBasePath
            // 
            this.cboWorklistBasePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistBasePath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklistBasePath.FormattingEnabled = true;
            this.cboWorklistBasePath.Location = new System.Drawing.Point(93, 77);
            this.cboWorklistBasePath.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboWorklistBasePath.Name = "cboWorklistBasePath";
            this.cboWorklistBasePath.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistBasePath.TabIndex = 2;
            // 
            // lblWorklistBasePath
            // 
            this.lblWorklistBasePath.AutoSize = true;
            this.lblWorklistBasePath.Location = new System.Drawing.Point(12, 80);
            this.lblWorklistBasePath.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblWorklistBasePath.Name = "lblWorklistBasePath";
            this.lblWorklistBasePath.Size = new System.Drawing.Size(59, 13);
            this.lblWorklistBasePath.TabIndex = 50;
            this.lblWorklistBasePath.Text = "Base Path:";
            // 
            // cboWorklistProtocol
            // 
            this.cboWorklistProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklistProtocol.FormattingEnabled = true;
            this.cboWorklistProtocol.Location = new System.Drawing.Point(93, 50);
            this.cboWorklistProtocol.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboWorklistProtocol.Name = "cboWorklistProtocol";
            this.cboWorklistProtocol.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistProtocol.TabIndex = 1;
            // 
            // lblWorklistProtocol
            // 
            this.lblWorklistProtocol.AutoSize = true;
            this.lblWorklistProtocol.Location = new System.Drawing.Point(12, 53);
            this.lblWorklistProtocol.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblWorklistProtocol.Name = "lblWorklistProtocol";
            this.lblWorklistProtocol.Size = new System.Drawing.Size(50, 13);
            this.lblWorklistProtocol.TabIndex = 50;
            this.lblWorklistProtocol.Text = "Protocol:";
            // 
            // lblWorklistNumber
            // 
            this.lblWorklistNumber.AutoSize = true;
            this.lblWorklistNumber.Location = new System.Drawing.Point(12, 26);
            this.lblWorklistNumber.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblWorklistNumber.Name = "lblWorklistNumber";
            this.lblWorklistNumber.Size = new System.Drawing.Size(75, 13);
            this.lblWorklistNumber.TabIndex = 50;
            this.lblWorklistNumber.Text = "Plate Number:";
            // 
            // cboWorklistPlate
            // 
            this.cboWorklistPlate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistPlate.FormattingEnabled = true;
            this.cboWorklistPlate.Location = new System.Drawing.Point(93, 23);
            this.cboWorklistPlate.Margin = new System.Windows.Forms.Padding(3, 6, 9, 3);
            this.cboWorklistPlate.Name = "cboWorklistPlate";
            this.cboWorklistPlate.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistPlate.TabIndex = 0;
            // 
            // grpWorklistCreate
            // 
            this.grpWorklistCreate.Controls.Add(this.cboWorklistCancel);
            this.grpWorklistCreate.Controls.Add(this.lblWorklistCancel);
            this.grpWorklistCreate.Controls.Add(this.cboWorklistCount);
            this.grpWorklistCreate.Controls.Add(this.lblWorklistCount);
            this.grpWorklistCreate.Location = new System.Drawing.Point(30, 99);
            this.grpWorklistCreate.Name = "grpWorklistCreate";
            this.grpWorklistCreate.Size = new System.Drawing.Size(296, 86);
            this.grpWorklistCreate.TabIndex = 5;
            this.grpWorklistCreate.TabStop = false;
            this.grpWorklistCreate.Text = "Select Options";
            // 
            // cboWorklistCancel
            // 
            this.cboWorklistCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklistCancel.FormattingEnabled = true;
            this.cboWorklistCancel.Location = new System.Drawing.Point(93, 50);
            this.cboWorklistCancel.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.cboWorklistCancel.Name = "cboWorklistCancel";
            this.cboWorklistCancel.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistCancel.TabIndex = 1;
            // 
            // lblWorklistCancel
            // 
            this.lblWorklistCancel.AutoSize = true;
            this.lblWorklistCancel.Location = new System.Drawing.Point(12, 53);
            this.lblWorklistCancel.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblWorklistCancel.Name = "lblWorklistCancel";
            this.lblWorklistCancel.Size = new System.Drawing.Size(43, 13);
            this.lblWorklistCancel.TabIndex = 50;
            this.lblWorklistCancel.Text = "Cancel:";
            // 
            // cboWorklistCount
            // 
            this.cboWorklistCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWorklistCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorklistCount.FormattingEnabled = true;
            this.cboWorklistCount.Location = new System.Drawing.Point(93, 23);
            this.cboWorklistCount.Margin = new System.Windows.Forms.Padding(3, 6, 9, 3);
            this.cboWorklistCount.Name = "cboWorklistCount";
            this.cboWorklistCount.Size = new System.Drawing.Size(191, 21);
            this.cboWorklistCount.TabIndex = 0;
            // 
            // lblWorklistCount
            // 
            this.lblWorklistCount.AutoSize = true;
            this.lblWorklistCount.Location = new System.Drawing.Point(12, 26);
            this.lblWorklistCount.Margin = new System.Windows.Forms.Padding(9, 0, 3, 0);
            this.lblWorklistCount.Name = "lblWorklistCount";
            this.lblWorklistCount.Size = new System.Drawing.Size(67, 13);
            this.lblWorklistCount.TabIndex = 50;
            this.lblWorklistCount.Text = "Plate Count:";
            // 
            // picIncell
            // 
            this.picIncell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picIncell.Image = global::Overlord.Commands.GEIncell2000.Properties.Resources.OV_Incell_2000_32;
            this.picIncell.Location = new System.Drawing.Point(635, 12);
            this.picIncell.Name = "picIncell";
            this.picIncell.Size = new System.Drawing.Size(35, 35);
            this.picIncell.TabIndex = 27;
            this.picIncell.TabStop = false;
            // 
            // optCheckConnection
            // 
            this.optCheckConnection.AutoSize = true;
            this.optCheckConnection.Location = new System.Drawing.Point(12, 53);
            this.optCheckConnection.Name = "optCheckConnection";
            this.optCheckConnection.Size = new System.Drawing.Size(111, 17);
            this.optCheckConnection.TabIndex = 0;
            this.optCheckConnection.Text = "Check Connection";
            this.optCheckConnection.UseVisualStyleBackColor = true;
            // 
            // EditForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(682, 414);
            this.Controls.Add(this.picIncell);
            this.Controls.Add(this.grpWorklistGet);
            this.Controls.Add(this.grpWorklistCreate);
            this.Controls.Add(this.grpSelectOptions);
            this.Controls.Add(this.optCreateWorklist);
            this.Controls.Add(this.optSelectProtocol);
            this.Controls.Add(this.optGetWorklist);
            this.Controls.Add(this.grpRunOptions);
            this.Controls.Add(this.optRun);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.optCheckConnection);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GE IN Cell Edit";
            this.Load += new System.EventHandler(this.EditForm_Load);
            this.grpRunOptions.ResumeLayout(false);
            this.grpRunOptions.PerformLayout();
            this.grpSelectOptions.ResumeLayout(false);
            this.grpSelectOptions.PerformLayout();
            this.grpWorklistGet.ResumeLayout(false);
            this.grpWorklistGet.PerformLayout();
            this.grpWorklistCreate.ResumeLayout(false);
            this.grpWorklistCreate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIncell)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton optRun;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox grpRunOptions;
        private System.Windows.Forms.Button btnOpenBasePath;
        /// <summary>
        /// Editable, so it accepts either a typed entry or a file chosen with the browse button.
        /// </summary>
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.Label lblBasePath;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.RadioButton optSelectProtocol;
        private System.Windows.Forms.GroupBox grpSelectOptions;
        /// <summary>
        /// A DropDownList, like the other Select and Create Worklist boxes, so its value can only
        /// be one of the items added by PopulateComboBoxes.
        /// </summary>
        private System.Windows.Forms.ComboBox cboProtocolVariable;
        private System.Windows.Forms.ComboBox cboPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboFolderVariable;
        private System.Windows.Forms.Button btnOpenProtocol;
        private System.Windows.Forms.ComboBox cboCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picIncell;
        private System.Windows.Forms.ComboBox cboAnno;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboAnnoVariable;
        private System.Windows.Forms.RadioButton optCreateWorklist;
        private System.Windows.Forms.RadioButton optGetWorklist;
        private System.Windows.Forms.GroupBox grpWorklistGet;
        private System.Windows.Forms.ComboBox cboWorklistProtocol;
        private System.Windows.Forms.Label lblWorklistProtocol;
        private System.Windows.Forms.Label lblWorklistNumber;
        /// <summary>
        /// Unlike the other Get Worklist boxes, this one is editable, so a typed plate number is
        /// saved as entered.
        /// </summary>
        private System.Windows.Forms.ComboBox cboWorklistPlate;
        private System.Windows.Forms.ComboBox cboWorklistBasePath;
        private System.Windows.Forms.Label lblWorklistBasePath;
        private System.Windows.Forms.GroupBox grpWorklistCreate;
        private System.Windows.Forms.ComboBox cboWorklistCount;
        private System.Windows.Forms.Label lblWorklistCount;
        private System.Windows.Forms.ComboBox cboWorklistCancel;
        private System.Windows.Forms.Label lblWorklistCancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboWorklistAnnotation;
        /// <summary>
        /// Has no CheckedChanged handler of its own. When it becomes checked, the previously
        /// checked radio button's handler still recomputes the group boxes.
        /// </summary>
        private System.Windows.Forms.RadioButton optCheckConnection;
        #endregion
    }
}
