/*
 * Registers the product: the constructor takes the shared licensing object, and the Register
 * button stores the typed key on it and asks it whether the key is valid. Success thanks the user
 * and closes the form. Failure shows an error and keeps the form open for another try.
 */
namespace MoneyProfesor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using BrariRen.Licensing;

	/// <summary>
	/// Takes the product key from the user, keeps it with the user's settings and has it checked
	/// by the licence server. Started by Main when the command line holds /r.
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form {
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.TextBox textBoxKey;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Held from the constructor and not disposed by this form. The key is written to this
		/// object rather than kept in a field here.
		/// </summary>
		private ApplicationLicensing applicationLicensing;

		public frmRegister(ApplicationLicensing applicationLicensing) {
			InitializeComponent();
			this.applicationLicensing = applicationLicensing;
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
			this.labelKey = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelKey
			// 
			this.labelKey.Location = new System.Drawing.Point(16, 16);
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size(328, 16);
			this.labelKey.TabIndex = 0;
			this.labelKey.Text = "Enter your product key:";
			// 
			// textBoxKey
			// 
			this.textBoxKey.Location = new System.Drawing.Point(16, 40);
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size(328, 20);
			this.textBoxKey.TabIndex = 1;
			this.textBoxKey.Text = "";
			// 
			// buttonRegister
			// 
			this.buttonRegister.Location = new System.Drawing.Point(184, 80);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.TabIndex = 2;
			this.buttonRegister.Text = "&Register";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(269, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// frmRegister
			// 
			this.AcceptButton = this.buttonRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(360, 118);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonRegister,
																		  this.textBoxKey,
																		  this.labelKey});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegister";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Register MoneyProfesor";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonRegister_Click(object sender, System.EventArgs e) {
			// The key is kept as entered, then checked with the licence server.
			applicationLicensing.Key = textBoxKey.Text;
			if (applicationLicensing.IsKeyValid()) {
				MessageBox.Show("Thank you for registering " + Application.ProductName + ".", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
			} else {
				MessageBox.Show("The key was refused by the licence server.", Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Esc also lands here, since buttonCancel is the form's CancelButton. The handler closes
		/// the form without touching the licensing object.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e) {
			Close();
		}
	}
}
