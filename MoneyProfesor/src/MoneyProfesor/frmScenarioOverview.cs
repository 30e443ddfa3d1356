/*
 * Displays the scenario's name, start date and end date in read-only text boxes bound to the
 * Scenario table of _Study, so the user cannot edit them. The Close button, which Esc also
 * triggers, closes the form with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MoneyProfesor
{
	/// <summary>
	/// Shows the scenario's fields. The controls are bound to a study of the form's own, which the
	/// caller replaces with its study through BindingHelper.PerformDataBindings.
	/// </summary>
	public class frmScenarioOverview : System.Windows.Forms.Form
	{
		private StudyV1_0 _Study;
		private System.Windows.Forms.Label labName;
		private System.Windows.Forms.Label labStart;
		private System.Windows.Forms.Label labEnd;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtStart;
		private System.Windows.Forms.TextBox txtEnd;
		private System.Windows.Forms.Button cmdClose;

		public frmScenarioOverview()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._Study = new MoneyProfesor.StudyV1_0();
			this.labName = new System.Windows.Forms.Label();
			this.labStart = new System.Windows.Forms.Label();
			this.labEnd = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtStart = new System.Windows.Forms.TextBox();
			this.txtEnd = new System.Windows.Forms.TextBox();
			this.cmdClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._Study)).BeginInit();
			this.SuspendLayout();
			// 
			// _Study
			// 
			this._Study.DataSetName = "StudyV1_0";
			this._Study.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// labName
			// 
			this.labName.Location = new System.Drawing.Point(8, 16);
			this.labName.Name = "labName";
			this.labName.Size = new System.Drawing.Size(80, 16);
			this.labName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Scenario.Name"));
			this.txtName.Location = new System.Drawing.Point(96, 12);
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			this.txtName.Size = new System.Drawing.Size(184, 20);
			this.txtName.TabIndex = 0;
			// 
			// labStart
			// 
			this.labStart.Location = new System.Drawing.Point(8, 44);
			this.labStart.Name = "labStart";
			this.labStart.Size = new System.Drawing.Size(80, 16);
			this.labStart.Text = "Start Date";
			// 
			// txtStart
			// 
			this.txtStart.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Scenario.StartDate"));
			this.txtStart.Location = new System.Drawing.Point(96, 40);
			this.txtStart.Name = "txtStart";
			this.txtStart.ReadOnly = true;
			this.txtStart.Size = new System.Drawing.Size(184, 20);
			this.txtStart.TabIndex = 1;
			// 
			// labEnd
			// 
			this.labEnd.Location = new System.Drawing.Point(8, 72);
			this.labEnd.Name = "labEnd";
			this.labEnd.Size = new System.Drawing.Size(80, 16);
			this.labEnd.Text = "End Date";
			// 
			// txtEnd
			// 
			this.txtEnd.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Scenario.EndDate"));
			this.txtEnd.Location = new System.Drawing.Point(96, 68);
			this.txtEnd.Name = "txtEnd";
			this.txtEnd.ReadOnly = true;
			this.txtEnd.Size = new System.Drawing.Size(184, 20);
			this.txtEnd.TabIndex = 2;
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(205, 104);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(75, 23);
			this.cmdClose.TabIndex = 3;
			this.cmdClose.Text = "Close";
			// 
			// frmScenarioOverview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(292, 136);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labName,
																		  this.txtName,
																		  this.labStart,
																		  this.txtStart,
																		  this.labEnd,
																		  this.txtEnd,
																		  this.cmdClose});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmScenarioOverview";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scenario Overview";
			((System.ComponentModel.ISupportInitialize)(this._Study)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
