/*
 * Shows the product name and registration state, then, when a one-shot two-second timer fires,
 * sets InitialisedOK and hides itself. The registration label is decided once, in the constructor,
 * from IsKeyValid.
 */
namespace MoneyProfesor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using BrariRen.Licensing;

	/// <summary>
	/// Shown while the main window starts: the product and whether it is registered. Once it has
	/// initialised it sets InitialisedOK and hides itself; frmMain.OnLoad waits until then.
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form {
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.Label labelRegistered;
		private System.Windows.Forms.Timer timerHide;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// False until the first timer tick. Only timerHide_Tick sets it, and nothing resets it.
		/// </summary>
		private bool initialisedOK = false;

		public frmSplash(ApplicationLicensing applicationLicensing) {
			InitializeComponent();
			labelProduct.Text = Application.ProductName;
			if (applicationLicensing.IsKeyValid()) {
				labelRegistered.Text = "Registered";
			} else {
				labelRegistered.Text = "Unregistered";
			}
		}

		public bool InitialisedOK {
			get { return initialisedOK; }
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
			this.components = new System.ComponentModel.Container();
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelRegistered = new System.Windows.Forms.Label();
			this.timerHide = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// labelProduct
			// 
			this.labelProduct.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelProduct.Location = new System.Drawing.Point(16, 40);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(368, 40);
			this.labelProduct.TabIndex = 0;
			this.labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelRegistered
			// 
			this.labelRegistered.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelRegistered.Location = new System.Drawing.Point(16, 96);
			this.labelRegistered.Name = "labelRegistered";
			this.labelRegistered.Size = new System.Drawing.Size(368, 24);
			this.labelRegistered.TabIndex = 1;
			this.labelRegistered.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerHide
			// 
			this.timerHide.Enabled = true;
			this.timerHide.Interval = 2000;
			this.timerHide.Tick += new System.EventHandler(this.timerHide_Tick);
			// 
			// frmSplash
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(400, 160);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelRegistered,
																		  this.labelProduct});
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void timerHide_Tick(object sender, System.EventArgs e) {
			// The timer is stopped first so the tick runs only once. The flag is set before Hide,
			// so anything reacting to the hide already sees it as true.
			timerHide.Stop();
			initialisedOK = true;
			Hide();
		}
	}
}
