/*
 * Modal dialog that edits the connection and run settings and hands them back through its
 * properties. The constructor fills the controls from the caller's values. The Load handler then
 * fills both drop-down lists and selects the model and save type kept from the constructor. The OK
 * handler checks the host, copies the controls into the properties and closes with OK. Test
 * Connection pings the host and connects on the shown port without changing any setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Overlord.Commands.GEIncell2000
{
   internal class SetupForm : Form
   {
      #region Private attributes

      private IContainer components;

      #endregion

      #region Public Components

      internal Button btnOK;
      internal GroupBox grpConnection;
      internal Button btnTestConnection;
      internal Label lblPortValue;
      internal TextBox txtHost;
      internal Label lblHost;
      internal Label lblPort;
      internal Button btnCancel;
      private GroupBox grpRun;
      private CheckBox chkPlateDetect;
      internal NumericUpDown numReadTimeout;
      internal Label lblReadTimeout;
      private Label label1;
      private ComboBox cboSaveType;
      private ComboBox cboIncellType;
      internal Label lblIncellType;

      #endregion

      #region Public Constructors

      /// <summary>
      /// Runs before Load, which reads the IncellType and SaveType set here to choose the list
      /// selections.
      /// </summary>
      internal SetupForm( string port, string host, Command.eIncellType incellType, bool checkPlate, int timeout, string saveType )
      {
         this.InitializeComponent();

         // initialize controls
         this.lblPortValue.Text = port;
         this.txtHost.Text = string.IsNullOrEmpty( host ) ? "127.0.0.1" : host;
         this.IncellType = incellType;
         this.chkPlateDetect.Checked = checkPlate;
         // timeout must lie within the control's range of 5 to 1000, or NumericUpDown throws when
         // Value is set.
         this.numReadTimeout.Value = timeout;

         // older worklists did not have the save type, so textbox would not populate
         // default to unique
         if( string.IsNullOrEmpty( saveType ) )
         {
            saveType = "UNIQUE";
         }

         this.SaveType = saveType;   
      }

      #endregion

      #region Events

      /// <summary>
      /// The lists are filled at load time so the items exist before the selections are set. The
      /// model text drops the enum's first character, e.g. e2200 gives "2200", and btnOK_Click adds
      /// it back.
      /// </summary>
      private void SetupForm_Load( object sender, EventArgs e )
      {
         //initialize controls

         //add enumeration for incell model
         cboIncellType.Items.Add( "2000" );
         cboIncellType.Items.Add( "2200" );
         cboIncellType.Items.Add( "6000" );
         //remove the e
         cboIncellType.Text = this.IncellType.ToString().Remove( 0, 1 );

         //database options
         cboSaveType.Items.Add( "DATETIME" );
         cboSaveType.Items.Add( "UNIQUE" );
         cboSaveType.Text = SaveType;
      }

      private void btnOK_Click( object sender, EventArgs e )
      {
         try
         {
            if( string.IsNullOrEmpty( this.txtHost.Text ) )
            {
               throw new Exceptions.INCellException("Please enter the host address for the INCell Robot");
            }

            // validate IP address format
            IPAddress.Parse( this.txtHost.Text );
            
            // set return variables
            this.HostName = this.txtHost.Text;
         }
         catch( Exception ex )
         {
            MessageBox.Show(ex.Message, "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // The dialog closes only when btnOK_Click sets OK at its end, so returning here
            // keeps it open so the user can correct the host.
            this.DialogResult = DialogResult.None;
            return;
         }

         // Rebuilds the enum name by prefixing "e", e.g. "6000" becomes e6000, so each list item
         // must match a member after the prefix.
         this.IncellType = (Command.eIncellType)Enum.Parse( typeof( Command.eIncellType ), "e" + this.cboIncellType.Text );
         this.CheckPlate = chkPlateDetect.Checked;
         // The control holds whole minutes from 5 to 1000, so e.g. 20 formats as "20" and parses
         // back to 20.
         this.RunTimeout = int.Parse( this.numReadTimeout.Value.ToString() );
         this.SaveType = cboSaveType.Text;
         // Set here, not on the button: Mono closes a modal form as soon as its DialogResult is
         // set, which would close it before the host is checked.
         this.DialogResult = DialogResult.OK;
      }

      private void btnTestConnection_Click( object sender, EventArgs e )
      {
         // Disables the whole form during the test; the finally block re-enables it, including
         // after the early return for an unavailable network.
         Enabled = false;
         try
         {
            // With an empty host the test does nothing.
            if( !string.IsNullOrEmpty( txtHost.Text ) )
            {
               if( !NetworkInterface.GetIsNetworkAvailable() )
               {
                  MessageBox.Show( "Test ping failed: Network unavailable", "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                  return;
               }

               if( PingHost( txtHost.Text ) )
               {
                  using( var incell = new INCell() )
                  {
                     // The port is the label text set by the constructor, so a non-numeric value
                     // makes int.Parse throw into the catch below.
                     incell.Connect( txtHost.Text, int.Parse( lblPortValue.Text ) );
                     if( incell.CheckConnection( false ) )
                     {
                        MessageBox.Show( "Test connection successful", "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Information );
                     }
                     else
                     {
                        MessageBox.Show( "Test connection failed. Check IN Cell software has robotics mode enabled.", "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                     }
                  }
               }
               else
               {
                  MessageBox.Show( "Test ping failed", "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
               }
            }
         }
         catch( Exception ex )
         {
            MessageBox.Show( ex.InnerException != null ? "Test connection failed: " + ex.InnerException.Message : "Test connection failed: " + ex.Message, "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
         }
         finally
         {
            Enabled = true;
         }
      }

      /// <summary>
      /// Returns true only for a reply with status Success. A PingException is shown here and
      /// yields false, while other exceptions reach the caller's catch.
      /// </summary>
      private static bool PingHost( string host )
      {
         bool pingResult;

         try
         {
            using( Ping ping = new Ping() )
            {
               PingReply reply = ping.Send( host );
               pingResult = ( reply != null && reply.Status == IPStatus.Success );
            }
         }
         catch( PingException ex )
         {
            MessageBox.Show( ex.Message, "GE IN Cell", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
            pingResult = false;
         }

         return pingResult;
      }

      #endregion

      #region Public Properties

      internal string HostName { get; private set; }
      internal Command.eIncellType IncellType { get; private set; }
      internal bool CheckPlate { get; private set; }
      internal int RunTimeout { get; private set; }
      internal string SaveType { get; private set; }

      #endregion

      #region Protected Methods

      protected override void Dispose( bool disposing )
      {
         if( disposing && ( components != null ) )
         {
            components.Dispose();
         }

         base.Dispose( disposing );
      }

      /// <summary>
      /// OK has no DialogResult of its own, so only btnOK_Click closes with OK; Enter reaches it
      /// through AcceptButton. Cancel carries DialogResult.Cancel and is the CancelButton, so
      /// Escape also cancels. The plate-detect box is disabled, and the read-only timeout changes
      /// only through its arrows.
      /// </summary>
      private void InitializeComponent()
      {
         this.btnOK = new System.Windows.Forms.Button();
         this.grpConnection = new System.Windows.Forms.GroupBox();
         this.cboIncellType = new System.Windows.Forms.ComboBox();
         this.lblIncellType = new System.Windows.Forms.Label();
         this.btnTestConnection = new System.Windows.Forms.Button();
         this.lblPortValue = new System.Windows.Forms.Label();
         this.txtHost = new System.Windows.Forms.TextBox();
         this.lblHost = new System.Windows.Forms.Label();
         this.lblPort = new System.Windows.Forms.Label();
         this.btnCancel = new System.Windows.Forms.Button();
         this.grpRun = new System.Windows.Forms.GroupBox();
         this.label1 = new System.Windows.Forms.Label();
         this.cboSaveType = new System.Windows.Forms.ComboBox();
         this.chkPlateDetect = new System.Windows.Forms.CheckBox();
         this.numReadTimeout = new System.Windows.Forms.NumericUpDown();
         this.lblReadTimeout = new System.Windows.Forms.Label();
         this.grpConnection.SuspendLayout();
         this.grpRun.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.numReadTimeout ) ).BeginInit();
         this.SuspendLayout();
         // 
         // btnOK
         // 
         this.btnOK.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
         this.btnOK.Location = new System.Drawing.Point( 178, 234 );
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new System.Drawing.Size( 67, 23 );
         this.btnOK.TabIndex = 9;
         this.btnOK.Text = "OK";
         this.btnOK.UseVisualStyleBackColor = true;
         this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
         // 
         // grpConnection
         // 
         this.grpConnection.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
             | AnchorStyles.Right ) ) );
         this.grpConnection.Controls.Add( this.cboIncellType );
         this.grpConnection.Controls.Add( this.lblIncellType );
         this.grpConnection.Controls.Add( this.btnTestConnection );
         this.grpConnection.Controls.Add( this.lblPortValue );
         this.grpConnection.Controls.Add( this.txtHost );
         this.grpConnection.Controls.Add( this.lblHost );
         this.grpConnection.Controls.Add( this.lblPort );
         this.grpConnection.Location = new System.Drawing.Point( 12, 12 );
         this.grpConnection.Name = "grpConnection";
         this.grpConnection.Size = new System.Drawing.Size( 306, 81 );
         this.grpConnection.TabIndex = 0;
         this.grpConnection.TabStop = false;
         this.grpConnection.Text = "Connection Settings";
         // 
         // cboIncellType
         // 
         this.cboIncellType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboIncellType.FormattingEnabled = true;
         this.cboIncellType.Location = new System.Drawing.Point( 56, 47 );
         this.cboIncellType.Name = "cboIncellType";
         this.cboIncellType.Size = new System.Drawing.Size( 59, 21 );
         this.cboIncellType.TabIndex = 1;
         // 
         // lblIncellType
         // 
         this.lblIncellType.AutoSize = true;
         this.lblIncellType.Location = new System.Drawing.Point( 15, 51 );
         this.lblIncellType.Margin = new System.Windows.Forms.Padding( 12, 0, 3, 0 );
         this.lblIncellType.Name = "lblIncellType";
         this.lblIncellType.Size = new System.Drawing.Size( 35, 13 );
         this.lblIncellType.TabIndex = 50;
         this.lblIncellType.Text = "Type:";
         // 
         // btnTestConnection
         // 
         this.btnTestConnection.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
         this.btnTestConnection.Location = new System.Drawing.Point( 141, 46 );
         this.btnTestConnection.Margin = new System.Windows.Forms.Padding( 3, 3, 12, 9 );
         this.btnTestConnection.Name = "btnTestConnection";
         this.btnTestConnection.Size = new System.Drawing.Size( 150, 23 );
         this.btnTestConnection.TabIndex = 2;
         this.btnTestConnection.Text = "Test Connection";
         this.btnTestConnection.UseVisualStyleBackColor = true;
         this.btnTestConnection.Click += new System.EventHandler( this.btnTestConnection_Click );
         // 
         // lblPortValue
         // 
         this.lblPortValue.Location = new System.Drawing.Point( 49, 23 );
         this.lblPortValue.Margin = new System.Windows.Forms.Padding( 0, 0, 3, 0 );
         this.lblPortValue.Name = "lblPortValue";
         this.lblPortValue.Size = new System.Drawing.Size( 47, 13 );
         this.lblPortValue.TabIndex = 50;
         this.lblPortValue.Text = "<port>";
         // 
         // txtHost
         // 
         this.txtHost.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
             | AnchorStyles.Right ) ) );
         this.txtHost.Location = new System.Drawing.Point( 141, 20 );
         this.txtHost.Margin = new System.Windows.Forms.Padding( 3, 3, 12, 3 );
         this.txtHost.Name = "txtHost";
         this.txtHost.Size = new System.Drawing.Size( 150, 21 );
         this.txtHost.TabIndex = 0;
         // 
         // lblHost
         // 
         this.lblHost.AutoSize = true;
         this.lblHost.Location = new System.Drawing.Point( 102, 23 );
         this.lblHost.Name = "lblHost";
         this.lblHost.Size = new System.Drawing.Size( 33, 13 );
         this.lblHost.TabIndex = 50;
         this.lblHost.Text = "Host:";
         // 
         // lblPort
         // 
         this.lblPort.AutoSize = true;
         this.lblPort.Location = new System.Drawing.Point( 15, 23 );
         this.lblPort.Margin = new System.Windows.Forms.Padding( 12, 0, 3, 0 );
         this.lblPort.Name = "lblPort";
         this.lblPort.Size = new System.Drawing.Size( 31, 13 );
         this.lblPort.TabIndex = 50;
         this.lblPort.Text = "Port:";
         // 
         // btnCancel
         // 
         this.btnCancel.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
         this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnCancel.Location = new System.Drawing.Point( 251, 234 );
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new System.Drawing.Size( 67, 23 );
         this.btnCancel.TabIndex = 10;
         this.btnCancel.Text = "Cancel";
         this.btnCancel.UseVisualStyleBackColor = true;
         // 
         // grpRun
         // 
         this.grpRun.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
             | AnchorStyles.Left )
             | AnchorStyles.Right ) ) );
         this.grpRun.Controls.Add( this.label1 );
         this.grpRun.Controls.Add( this.cboSaveType );
         this.grpRun.Controls.Add( this.chkPlateDetect );
         this.grpRun.Controls.Add( this.numReadTimeout );
         this.grpRun.Controls.Add( this.lblReadTimeout );
         this.grpRun.Location = new System.Drawing.Point( 12, 105 );
         this.grpRun.Margin = new System.Windows.Forms.Padding( 3, 9, 3, 3 );
         this.grpRun.Name = "grpRun";
         this.grpRun.Size = new System.Drawing.Size( 306, 123 );
         this.grpRun.TabIndex = 1;
         this.grpRun.TabStop = false;
         this.grpRun.Text = "Run Settings";
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point( 15, 91 );
         this.label1.Margin = new System.Windows.Forms.Padding( 12, 0, 3, 0 );
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size( 100, 13 );
         this.label1.TabIndex = 50;
         this.label1.Text = "Save Naming Type:";
         // 
         // cboSaveType
         // 
         this.cboSaveType.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Left )
             | AnchorStyles.Right ) ) );
         this.cboSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboSaveType.FormattingEnabled = true;
         this.cboSaveType.Location = new System.Drawing.Point( 142, 88 );
         this.cboSaveType.Margin = new System.Windows.Forms.Padding( 3, 3, 12, 3 );
         this.cboSaveType.Name = "cboSaveType";
         this.cboSaveType.Size = new System.Drawing.Size( 149, 21 );
         this.cboSaveType.TabIndex = 2;
         // 
         // chkPlateDetect
         // 
         this.chkPlateDetect.AutoSize = true;
         this.chkPlateDetect.Enabled = false;
         this.chkPlateDetect.Location = new System.Drawing.Point( 17, 29 );
         this.chkPlateDetect.Margin = new System.Windows.Forms.Padding( 12, 12, 12, 3 );
         this.chkPlateDetect.Name = "chkPlateDetect";
         this.chkPlateDetect.Size = new System.Drawing.Size( 124, 17 );
         this.chkPlateDetect.TabIndex = 0;
         this.chkPlateDetect.Text = "Detect Plate in IN Cell";
         this.chkPlateDetect.UseVisualStyleBackColor = true;
         // 
         // numReadTimeout
         // 
         this.numReadTimeout.Location = new System.Drawing.Point( 142, 61 );
         this.numReadTimeout.Maximum = new decimal( new int[] {
             1000,
             0,
             0,
             0} );
         this.numReadTimeout.Minimum = new decimal( new int[] {
             5,
             0,
             0,
             0} );
         this.numReadTimeout.Name = "numReadTimeout";
         this.numReadTimeout.ReadOnly = true;
         this.numReadTimeout.Size = new System.Drawing.Size( 60, 21 );
         this.numReadTimeout.TabIndex = 1;
         this.numReadTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.numReadTimeout.Value = new decimal( new int[] {
             20,
             0,
             0,
             0} );
         // 
         // lblReadTimeout
         // 
         this.lblReadTimeout.AutoSize = true;
         this.lblReadTimeout.Location = new System.Drawing.Point( 15, 63 );
         this.lblReadTimeout.Margin = new System.Windows.Forms.Padding( 12, 0, 3, 0 );
         this.lblReadTimeout.Name = "lblReadTimeout";
         this.lblReadTimeout.Size = new System.Drawing.Size( 121, 13 );
         this.lblReadTimeout.TabIndex = 50;
         this.lblReadTimeout.Text = "Read Timeout (minutes)";
         // 
         // SetupForm
         // 
         this.AcceptButton = this.btnOK;
         this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.btnCancel;
         this.ClientSize = new System.Drawing.Size( 330, 269 );
         this.Controls.Add( this.grpRun );
         this.Controls.Add( this.btnCancel );
         this.Controls.Add( this.btnOK );
         this.Controls.Add( this.grpConnection );
         this.Font = new System.Drawing.Font( "Tahoma", 8.25F );
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "SetupForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "GE IN Cell Setup";
         this.Load += new System.EventHandler( this.SetupForm_Load );
         this.grpConnection.ResumeLayout( false );
         this.grpConnection.PerformLayout();
         this.grpRun.ResumeLayout( false );
         this.grpRun.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.numReadTimeout ) ).EndInit();
         this.ResumeLayout( false );

      }

      #endregion
   }
}
