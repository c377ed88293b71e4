/*
 * Small modal dialog that shows an annotation for editing and hands back the edited text through
 * Annotation. OK and Cancel close the form through their own DialogResult settings, so no check
 * runs on OK. The caller decides from the dialog result whether to use the text.
 */
using System.Windows.Forms;

namespace Overlord.Commands.GEIncell2000.Worklist
{
    /// <summary>
    /// Asks for the annotation that the worklist gives the selected plates.
    /// </summary>
    internal class SetAnnotationForm : Form
    {
        internal SetAnnotationForm(string annotation)
        {
            this.InitializeComponent();

            this.txtAnnotation.Text = annotation;
        }

        /// <summary>
        /// The annotation as the operator left it.
        /// </summary>
        internal string Annotation
        {
            // Reads the text box directly, so it returns the edited text even after Cancel;
            // callers must check the dialog result first.
            get { return this.txtAnnotation.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lblAnnotation = new System.Windows.Forms.Label();
            this.txtAnnotation = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAnnotation
            // 
            this.lblAnnotation.AutoSize = true;
            this.lblAnnotation.Location = new System.Drawing.Point(12, 18);
            this.lblAnnotation.Name = "lblAnnotation";
            this.lblAnnotation.Size = new System.Drawing.Size(64, 13);
            this.lblAnnotation.TabIndex = 50;
            this.lblAnnotation.Text = "Annotation:";
            // 
            // txtAnnotation
            // 
            this.txtAnnotation.Location = new System.Drawing.Point(82, 15);
            this.txtAnnotation.Name = "txtAnnotation";
            this.txtAnnotation.Size = new System.Drawing.Size(200, 21);
            this.txtAnnotation.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(142, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(215, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SetAnnotationForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(294, 85);
            this.Controls.Add(this.lblAnnotation);
            this.Controls.Add(this.txtAnnotation);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetAnnotationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GE IN Cell Annotation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAnnotation;
        private System.Windows.Forms.TextBox txtAnnotation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion
    }
}
