namespace Overlord.Commands.GEIncell2000.Worklist
{
    partial class WorklistForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.btnOpenBasePath = new System.Windows.Forms.Button();
            this.txtBasePath = new System.Windows.Forms.TextBox();
            this.lblBasePath = new System.Windows.Forms.Label();
            this.nudPlates = new System.Windows.Forms.NumericUpDown();
            this.lblPlates = new System.Windows.Forms.Label();
            this.btnLoadWorklist = new System.Windows.Forms.Button();
            this.btnCreateWorklist = new System.Windows.Forms.Button();
            this.btnClearWorklist = new System.Windows.Forms.Button();
            this.grpWorklist = new System.Windows.Forms.GroupBox();
            this.btnSetProtocol = new System.Windows.Forms.Button();
            this.lsvWorklist = new System.Windows.Forms.ListView();
            this.colPlateNumber = new System.Windows.Forms.ColumnHeader();
            this.colProtocol = new System.Windows.Forms.ColumnHeader();
            this.btnSaveWorklist = new System.Windows.Forms.Button();
            this.colAnnotation = new System.Windows.Forms.ColumnHeader();
            this.btnSetAnnotation = new System.Windows.Forms.Button();
            this.grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlates)).BeginInit();
            this.grpWorklist.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(605, 392);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(678, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpSettings
            // 
            this.grpSettings.Controls.Add(this.btnOpenBasePath);
            this.grpSettings.Controls.Add(this.txtBasePath);
            this.grpSettings.Controls.Add(this.lblBasePath);
            this.grpSettings.Controls.Add(this.nudPlates);
            this.grpSettings.Controls.Add(this.lblPlates);
            this.grpSettings.Location = new System.Drawing.Point(12, 12);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(727, 96);
            this.grpSettings.TabIndex = 1;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Worklist Settings";
            // 
            // btnOpenBasePath
            // 
            this.btnOpenBasePath.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenBasePath.Location = new System.Drawing.Point(554, 64);
            this.btnOpenBasePath.Name = "btnOpenBasePath";
            this.btnOpenBasePath.Size = new System.Drawing.Size(23, 23);
            this.btnOpenBasePath.TabIndex = 4;
            this.btnOpenBasePath.Text = "...";
            this.btnOpenBasePath.UseVisualStyleBackColor = true;
            this.btnOpenBasePath.Click += new System.EventHandler(this.btnOpenBasePath_Click);
            // 
            // txtBasePath
            // 
            this.txtBasePath.Location = new System.Drawing.Point(101, 66);
            this.txtBasePath.Name = "txtBasePath";
            this.txtBasePath.ReadOnly = true;
            this.txtBasePath.Size = new System.Drawing.Size(447, 21);
            this.txtBasePath.TabIndex = 3;
            // 
            // lblBasePath
            // 
            this.lblBasePath.AutoSize = true;
            this.lblBasePath.Location = new System.Drawing.Point(6, 69);
            this.lblBasePath.Name = "lblBasePath";
            this.lblBasePath.Size = new System.Drawing.Size(55, 13);
            this.lblBasePath.TabIndex = 2;
            this.lblBasePath.Text = "Base Path";
            // 
            // nudPlates
            // 
            this.nudPlates.Location = new System.Drawing.Point(101, 29);
            this.nudPlates.Name = "nudPlates";
            this.nudPlates.Size = new System.Drawing.Size(59, 21);
            this.nudPlates.TabIndex = 1;
            this.nudPlates.ValueChanged += new System.EventHandler(this.nudPlates_ValueChanged);
            // 
            // lblPlates
            // 
            this.lblPlates.AutoSize = true;
            this.lblPlates.Location = new System.Drawing.Point(6, 31);
            this.lblPlates.Name = "lblPlates";
            this.lblPlates.Size = new System.Drawing.Size(89, 13);
            this.lblPlates.TabIndex = 0;
            this.lblPlates.Text = "Number of Plates";
            // 
            // btnLoadWorklist
            // 
            this.btnLoadWorklist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadWorklist.Location = new System.Drawing.Point(122, 392);
            this.btnLoadWorklist.Name = "btnLoadWorklist";
            this.btnLoadWorklist.Size = new System.Drawing.Size(104, 23);
            this.btnLoadWorklist.TabIndex = 2;
            this.btnLoadWorklist.Text = "Load Worklist";
            this.btnLoadWorklist.UseVisualStyleBackColor = true;
            this.btnLoadWorklist.Click += new System.EventHandler(this.btnLoadWorklist_Click);
            // 
            // btnCreateWorklist
            // 
            this.btnCreateWorklist.Location = new System.Drawing.Point(274, 489);
            this.btnCreateWorklist.Name = "btnCreateWorklist";
            this.btnCreateWorklist.Size = new System.Drawing.Size(104, 23);
            this.btnCreateWorklist.TabIndex = 2;
            this.btnCreateWorklist.Text = "Create Worklist";
            this.btnCreateWorklist.UseVisualStyleBackColor = true;
            // 
            // btnClearWorklist
            // 
            this.btnClearWorklist.Location = new System.Drawing.Point(134, 489);
            this.btnClearWorklist.Name = "btnClearWorklist";
            this.btnClearWorklist.Size = new System.Drawing.Size(104, 23);
            this.btnClearWorklist.TabIndex = 5;
            this.btnClearWorklist.Text = "Clear Worklist";
            this.btnClearWorklist.UseVisualStyleBackColor = true;
            // 
            // grpWorklist
            // 
            this.grpWorklist.Controls.Add(this.btnSetAnnotation);
            this.grpWorklist.Controls.Add(this.btnSetProtocol);
            this.grpWorklist.Controls.Add(this.lsvWorklist);
            this.grpWorklist.Location = new System.Drawing.Point(12, 114);
            this.grpWorklist.Name = "grpWorklist";
            this.grpWorklist.Size = new System.Drawing.Size(733, 270);
            this.grpWorklist.TabIndex = 2;
            this.grpWorklist.TabStop = false;
            this.grpWorklist.Text = "Worklist";
            // 
            // btnSetProtocol
            // 
            this.btnSetProtocol.Location = new System.Drawing.Point(15, 241);
            this.btnSetProtocol.Name = "btnSetProtocol";
            this.btnSetProtocol.Size = new System.Drawing.Size(114, 23);
            this.btnSetProtocol.TabIndex = 1;
            this.btnSetProtocol.Text = "Select Protocol";
            this.btnSetProtocol.UseVisualStyleBackColor = true;
            this.btnSetProtocol.Click += new System.EventHandler(this.btnSetProtocol_Click);
            // 
            // lsvWorklist
            // 
            this.lsvWorklist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPlateNumber,
            this.colProtocol,
            this.colAnnotation});
            this.lsvWorklist.FullRowSelect = true;
            this.lsvWorklist.GridLines = true;
            this.lsvWorklist.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvWorklist.Location = new System.Drawing.Point(15, 20);
            this.lsvWorklist.Name = "lsvWorklist";
            this.lsvWorklist.Size = new System.Drawing.Size(712, 215);
            this.lsvWorklist.TabIndex = 0;
            this.lsvWorklist.UseCompatibleStateImageBehavior = false;
            this.lsvWorklist.View = System.Windows.Forms.View.Details;
            this.lsvWorklist.SelectedIndexChanged += new System.EventHandler(this.lsvWorklist_SelectedIndexChanged);
            // 
            // colPlateNumber
            // 
            this.colPlateNumber.Text = "Plate Number";
            this.colPlateNumber.Width = 94;
            // 
            // colProtocol
            // 
            this.colProtocol.Text = "IN Cell Protocol";
            this.colProtocol.Width = 513;
            // 
            // btnSaveWorklist
            // 
            this.btnSaveWorklist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveWorklist.Location = new System.Drawing.Point(12, 392);
            this.btnSaveWorklist.Name = "btnSaveWorklist";
            this.btnSaveWorklist.Size = new System.Drawing.Size(104, 23);
            this.btnSaveWorklist.TabIndex = 3;
            this.btnSaveWorklist.Text = "Save Worklist";
            this.btnSaveWorklist.UseVisualStyleBackColor = true;
            this.btnSaveWorklist.Click += new System.EventHandler(this.btnSaveWorklist_Click);
            // 
            // colAnnotation
            // 
            this.colAnnotation.Text = "Annotation";
            this.colAnnotation.Width = 96;
            // 
            // btnSetAnnotation
            // 
            this.btnSetAnnotation.Location = new System.Drawing.Point(135, 241);
            this.btnSetAnnotation.Name = "btnSetAnnotation";
            this.btnSetAnnotation.Size = new System.Drawing.Size(114, 23);
            this.btnSetAnnotation.TabIndex = 2;
            this.btnSetAnnotation.Text = "Set Annotation";
            this.btnSetAnnotation.UseVisualStyleBackColor = true;
            this.btnSetAnnotation.Click += new System.EventHandler(this.btnSetAnnotation_Click);
            // 
            // WorklistForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(757, 427);
            this.Controls.Add(this.btnSaveWorklist);
            this.Controls.Add(this.btnLoadWorklist);
            this.Controls.Add(this.grpWorklist);
            this.Controls.Add(this.btnClearWorklist);
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.btnCreateWorklist);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorklistForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GE IN Cell Worklist";
            this.Load += new System.EventHandler(this.WorklistForm_Load);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPlates)).EndInit();
            this.grpWorklist.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Button btnCreateWorklist;
        private System.Windows.Forms.NumericUpDown nudPlates;
        private System.Windows.Forms.Label lblPlates;
        private System.Windows.Forms.GroupBox grpWorklist;
        private System.Windows.Forms.ListView lsvWorklist;
        private System.Windows.Forms.ColumnHeader colPlateNumber;
        private System.Windows.Forms.ColumnHeader colProtocol;
        private System.Windows.Forms.Button btnSetProtocol;
        private System.Windows.Forms.Button btnLoadWorklist;
        private System.Windows.Forms.Button btnSaveWorklist;
        private System.Windows.Forms.TextBox txtBasePath;
        private System.Windows.Forms.Label lblBasePath;
        private System.Windows.Forms.Button btnOpenBasePath;
        private System.Windows.Forms.Button btnClearWorklist;
        private System.Windows.Forms.Button btnSetAnnotation;
        private System.Windows.Forms.ColumnHeader colAnnotation;
    }
}
