/*
 * Runtime dialog in which the operator picks a protocol file, a base folder and an annotation,
 * then stores them in the host variables the step names. The constructor parses the action's
 * parameter text once into a ParameterHelper, and Load shows the model's picture. The browse
 * buttons only fill the text boxes. OK refuses an empty protocol; otherwise it stores all three
 * values and closes with OK. Cancel closes through the button's own DialogResult, leaving the
 * variables untouched.
 */
using System;
using System.Windows.Forms;

using Overlord.Utilities;
using Action = Overlord.Model.Action;

namespace Overlord.Commands.GEIncell2000
{
    /// <summary>
    /// Runtime dialog of a Select step: the operator chooses the protocol, the base folder and the
    /// annotation, which OK puts into the variables the step names.
    /// </summary>
    internal class SelectForm : Form
    {
        /// <summary>
        /// Holds the variable names parsed from the step's parameter text; they are read only when
        /// OK is pressed.
        /// </summary>
        private readonly ParameterHelper _paramHelper;
        private readonly Command.eIncellType _incellType;

        #region Class Constructor, Destructor
        internal SelectForm(Action action, Command.eIncellType incellType)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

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
        private void SelectForm_Load(object sender, EventArgs e)
        {
            // The picture depends only on the model passed in at construction, not on anything
            // typed in the form.
            picIncell.Image = Command.GetImage(_incellType);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the protocol is required; a blank path or annotation is stored as blank text in
            // its variable.
            if (txtProtocol.Text == string.Empty)
            {
                MessageBox.Show("Please select a protocol to run", "GE IN Cell Select", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Keeps the dialog open, as EditForm does.
                return;
            }

            // All three writes happen before DialogResult is set, so the variables hold the new
            // values by the time ShowDialog returns OK.
            SetVariable(_paramHelper.ProtocolVariable, txtProtocol.Text);
            SetVariable(_paramHelper.FolderVariable, txtPath.Text);
            SetVariable(_paramHelper.AnnoVariable, txtAnno.Text);
            // Set here, not on the button: Mono closes a modal form as soon as its DialogResult
            // is set, which would close it before the check above.
            DialogResult = DialogResult.OK;
        }

        private void btnOpenProtocol_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Acquisition Protocols (*.xaqp)|*.xaqp";
                // The starting folder depends on the model, so each model opens in its own
                // protocol folder.
                dlg.InitialDirectory = Command.ProtocolInitialDirectory(_incellType);
                dlg.Title = "Select Protocol";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtProtocol.Text = dlg.FileName;
                }
            }
        }

        private void btnOpenBasePath_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // Starts from whatever path is typed, so a second browse opens where the first one
                // ended.
                dlg.SelectedPath = txtPath.Text;
                dlg.Description = "Select Base Path";
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtPath.Text = dlg.SelectedPath;
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Edit lets the folder and annotation variables be left empty, so a name that is no
        /// variable is passed over.
        /// </summary>
        private static void SetVariable(string name, string value)
        {
            // Core.Variables is the host's shared variable table; a name that is not in it is
            // skipped without any message.
            if (Core.Variables.ContainsKey(name))
            {
                Core.Variables[name].Value = value;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lblProtocol = new System.Windows.Forms.Label();
            this.txtProtocol = new System.Windows.Forms.TextBox();
            this.btnOpenProtocol = new System.Windows.Forms.Button();
            this.lblBasePath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnOpenBasePath = new System.Windows.Forms.Button();
            this.lblAnnotation = new System.Windows.Forms.Label();
            this.txtAnno = new System.Windows.Forms.TextBox();
            this.picIncell = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIncell)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Location = new System.Drawing.Point(12, 20);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Size = new System.Drawing.Size(50, 13);
            this.lblProtocol.TabIndex = 50;
            this.lblProtocol.Text = "Protocol:";
            // 
            // txtProtocol
            // 
            this.txtProtocol.Location = new System.Drawing.Point(90, 17);
            this.txtProtocol.Name = "txtProtocol";
            this.txtProtocol.Size = new System.Drawing.Size(240, 21);
            this.txtProtocol.TabIndex = 0;
            // 
            // btnOpenProtocol
            // 
            this.btnOpenProtocol.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenProtocol.Location = new System.Drawing.Point(336, 16);
            this.btnOpenProtocol.Name = "btnOpenProtocol";
            this.btnOpenProtocol.Size = new System.Drawing.Size(23, 23);
            this.btnOpenProtocol.TabIndex = 1;
            this.btnOpenProtocol.Text = "...";
            this.btnOpenProtocol.UseVisualStyleBackColor = true;
            this.btnOpenProtocol.Click += new System.EventHandler(this.btnOpenProtocol_Click);
            // 
            // lblBasePath
            // 
            this.lblBasePath.AutoSize = true;
            this.lblBasePath.Location = new System.Drawing.Point(12, 50);
            this.lblBasePath.Name = "lblBasePath";
            this.lblBasePath.Size = new System.Drawing.Size(59, 13);
            this.lblBasePath.TabIndex = 50;
            this.lblBasePath.Text = "Base Path:";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(90, 47);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(240, 21);
            this.txtPath.TabIndex = 2;
            // 
            // btnOpenBasePath
            // 
            this.btnOpenBasePath.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenBasePath.Location = new System.Drawing.Point(336, 46);
            this.btnOpenBasePath.Name = "btnOpenBasePath";
            this.btnOpenBasePath.Size = new System.Drawing.Size(23, 23);
            this.btnOpenBasePath.TabIndex = 3;
            this.btnOpenBasePath.Text = "...";
            this.btnOpenBasePath.UseVisualStyleBackColor = true;
            this.btnOpenBasePath.Click += new System.EventHandler(this.btnOpenBasePath_Click);
            // 
            // lblAnnotation
            // 
            this.lblAnnotation.AutoSize = true;
            this.lblAnnotation.Location = new System.Drawing.Point(12, 80);
            this.lblAnnotation.Name = "lblAnnotation";
            this.lblAnnotation.Size = new System.Drawing.Size(64, 13);
            this.lblAnnotation.TabIndex = 50;
            this.lblAnnotation.Text = "Annotation:";
            // 
            // txtAnno
            // 
            this.txtAnno.Location = new System.Drawing.Point(90, 77);
            this.txtAnno.Name = "txtAnno";
            this.txtAnno.Size = new System.Drawing.Size(240, 21);
            this.txtAnno.TabIndex = 4;
            // 
            // picIncell
            // 
            this.picIncell.Location = new System.Drawing.Point(373, 12);
            this.picIncell.Name = "picIncell";
            this.picIncell.Size = new System.Drawing.Size(35, 35);
            this.picIncell.TabIndex = 27;
            this.picIncell.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(268, 117);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(341, 117);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 152);
            this.Controls.Add(this.lblProtocol);
            this.Controls.Add(this.txtProtocol);
            this.Controls.Add(this.btnOpenProtocol);
            this.Controls.Add(this.lblBasePath);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnOpenBasePath);
            this.Controls.Add(this.lblAnnotation);
            this.Controls.Add(this.txtAnno);
            this.Controls.Add(this.picIncell);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GE IN Cell Select";
            this.Load += new System.EventHandler(this.SelectForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picIncell)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.TextBox txtProtocol;
        private System.Windows.Forms.Button btnOpenProtocol;
        private System.Windows.Forms.Label lblBasePath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnOpenBasePath;
        private System.Windows.Forms.Label lblAnnotation;
        private System.Windows.Forms.TextBox txtAnno;
        private System.Windows.Forms.PictureBox picIncell;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion
    }
}
