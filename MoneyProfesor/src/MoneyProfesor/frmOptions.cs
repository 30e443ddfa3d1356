/*
 * An options dialog that edits one setting of a RoamingOptions data set through data binding and
 * offers a reset. The Options property has to be set before the form loads, because OnLoad binds
 * the check box to it; closing then commits or discards the bound edit according to DialogResult.
 */
namespace MoneyProfesor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	/// <summary>
	/// Tools > Options: whether the welcome wizard shows at start, and restoring the default
	/// settings (which restarts the program).
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form {
		private System.Windows.Forms.CheckBox checkBoxWelcome;
		private System.Windows.Forms.Button buttonRestoreDefaults;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kept only to hand the reset to the main window.
		/// </summary>
		private frmMain mainForm;
		private RoamingOptions options;

		public frmOptions(frmMain mainForm) {
			InitializeComponent();
			this.mainForm = mainForm;
		}

		public RoamingOptions Options {
			get { return options; }
			set { options = value; }
		}

		#region Clean Up Any Resources Being Used
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.checkBoxWelcome = new System.Windows.Forms.CheckBox();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxWelcome
			// 
			this.checkBoxWelcome.Location = new System.Drawing.Point(16, 16);
			this.checkBoxWelcome.Name = "checkBoxWelcome";
			this.checkBoxWelcome.Size = new System.Drawing.Size(304, 24);
			this.checkBoxWelcome.TabIndex = 0;
			this.checkBoxWelcome.Text = "Show the Welcome Wizard when MoneyProfesor starts";
			// 
			// buttonRestoreDefaults
			// 
			this.buttonRestoreDefaults.Location = new System.Drawing.Point(16, 56);
			this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
			this.buttonRestoreDefaults.Size = new System.Drawing.Size(112, 23);
			this.buttonRestoreDefaults.TabIndex = 1;
			this.buttonRestoreDefaults.Text = "&Restore Defaults";
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(160, 104);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(245, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// frmOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 142);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.buttonRestoreDefaults,
																		  this.checkBoxWelcome});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e) {
			// Bound as WelcomeWizard binds its own "Always show this" box.
			this.checkBoxWelcome.DataBindings.Add("Checked", this.options, "Options.ShowWelcomeWizard");
			base.OnLoad(e);
		}

		protected override void OnClosing(CancelEventArgs e) {
			// The base call runs first so a handler that cancels closing leaves the edit pending.
			base.OnClosing(e);
			if (!e.Cancel) {
				if (this.DialogResult == DialogResult.OK) {
					// OK writes the box's state into the current Options row; any other result,
					// including the close box, puts the row back as it was.
					this.BindingContext[this.options, "Options"].EndCurrentEdit();
				} else {
					this.BindingContext[this.options, "Options"].CancelCurrentEdit();
				}
			}
		}

		private void buttonRestoreDefaults_Click(object sender, System.EventArgs e) {
			// frmMain asks first, then abandons the settings and closes, which restarts the program.
			// It runs once this dialog has closed: under Mono, closing the main window from inside
			// the dialog's loop leaves Application.Run waiting.
			Close();
			mainForm.BeginInvoke(new MethodInvoker(mainForm.RestoreDefaults));
		}
	}
}
