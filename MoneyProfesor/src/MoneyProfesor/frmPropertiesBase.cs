/*
 * Gives the property dialogs their frame: derived forms add pages to the protected tab control.
 * Because both buttons carry a DialogResult, a click, Enter or Esc closes a modal dialog with OK
 * or Cancel without any handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MoneyProfesor
{
	/// <summary>
	/// Base of the property dialogs: a tab control for the pages the derived dialog adds, and OK
	/// and Cancel buttons that close the dialog with those results.
	/// </summary>
	public class frmPropertiesBase : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Button cmdOK;
		protected System.Windows.Forms.Button cmdCancel;
		protected Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;

		public frmPropertiesBase()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(196, 231);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "OK";
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(277, 231);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Cancel";
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ultraTabControl1.Location = new System.Drawing.Point(8, 8);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.Size = new System.Drawing.Size(344, 215);
			this.ultraTabControl1.TabIndex = 0;
			// 
			// frmPropertiesBase
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(360, 262);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ultraTabControl1,
																		  this.cmdCancel,
																		  this.cmdOK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPropertiesBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
