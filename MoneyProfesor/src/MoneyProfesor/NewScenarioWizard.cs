/*
 * Three tab pages inside the base wizard's tab control hold the scenario's name and dates, its
 * opening balance and its interest rate, each box bound through a table.column path into
 * studyData. InitializeComponent makes studyData the form's BindingSource; DataSet reads and swaps
 * that source, and OnShowMainPage sets the headings as each page is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MoneyProfesor
{
	/// <summary>
	/// Wizard that collects a new scenario's name and dates, its opening balance and its
	/// starting interest rate. The controls are bound to a StudyV1_0 of its own, which the
	/// caller replaces with the study through DataSet.
	/// </summary>
	public class NewScenarioWizard : frmWizardBase
	{
		/// <summary>
		/// Tab pages for the Scenario, Balance and Interest steps, in that order.
		/// </summary>
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.DateTimePicker dtpStartDate;
		private System.Windows.Forms.Label lblEndDate;
		private System.Windows.Forms.DateTimePicker dtpEndDate;
		private System.Windows.Forms.Panel pnlInitialBalance;
		private System.Windows.Forms.Label lblInitialBalance;
		private System.Windows.Forms.TextBox txtInitialBalance;
		private System.Windows.Forms.Panel pnlInterestRate;
		private System.Windows.Forms.Label lblInterestRate;
		private System.Windows.Forms.TextBox txtInterestRate;
		/// <summary>
		/// The binding paths, such as Scenario.Name and Action.GrossAmount, name tables and columns
		/// of this data set, so a DataSet assigned later needs the same tables and columns.
		/// </summary>
		private MoneyProfesor.StudyV1_0 studyData;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public NewScenarioWizard()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The study the wizard edits; it replaces the designer's own data set.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				// Passes straight through to the base form's BindingSource property.
				return this.BindingSource;
			}
			set
			{
				this.BindingSource = value;
			}
		}

		/// <summary>
		/// Holds the opening balance; its binding context picks the opening payment's row.
		/// </summary>
		public Panel InitialBalancePanel
		{
			get
			{
				// Both boxes bind to Action columns; in one shared binding context they would
				// share one position and show the same row.
				return this.pnlInitialBalance;
			}
		}

		/// <summary>
		/// Holds the starting interest rate; its binding context picks the rate change's row.
		/// </summary>
		public Panel InterestRatePanel
		{
			get
			{
				return this.pnlInterestRate;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this.lblEndDate = new System.Windows.Forms.Label();
			this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
			this.studyData = new MoneyProfesor.StudyV1_0();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pnlInitialBalance = new System.Windows.Forms.Panel();
			this.lblInitialBalance = new System.Windows.Forms.Label();
			this.txtInitialBalance = new System.Windows.Forms.TextBox();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.pnlInterestRate = new System.Windows.Forms.Panel();
			this.lblInterestRate = new System.Windows.Forms.Label();
			this.txtInterestRate = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.studyData)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			this.pnlInitialBalance.SuspendLayout();
			this.ultraTabPageControl3.SuspendLayout();
			this.pnlInterestRate.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdHelp
			// 
			this.cmdHelp.Visible = true;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Visible = true;
			// 
			// cmdNext
			// 
			this.cmdNext.Visible = true;
			// 
			// cmdBack
			// 
			this.cmdBack.Visible = true;
			// 
			// cmdFinish
			// 
			this.cmdFinish.Visible = true;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ultraTabPageControl1,
																						   this.ultraTabPageControl2,
																						   this.ultraTabPageControl3});
			this.ultraTabControl1.Size = new System.Drawing.Size(499, 255);
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Scenario";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Balance";
			ultraTab3.TabPage = this.ultraTabPageControl3;
			ultraTab3.Text = "Interest";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1,
																									   ultraTab2,
																									   ultraTab3});
			this.ultraTabControl1.Visible = true;
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(499, 255);
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.lblName,
																							   this.txtName,
																							   this.lblStartDate,
																							   this.dtpStartDate,
																							   this.lblEndDate,
																							   this.dtpEndDate});
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 255);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(48, 56);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(112, 20);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Scenario name:";
			// 
			// txtName
			// 
			this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.studyData, "Scenario.Name"));
			this.txtName.Location = new System.Drawing.Point(168, 56);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(240, 20);
			this.txtName.TabIndex = 1;
			// 
			// lblStartDate
			// 
			this.lblStartDate.Location = new System.Drawing.Point(48, 96);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Size = new System.Drawing.Size(112, 20);
			this.lblStartDate.TabIndex = 2;
			this.lblStartDate.Text = "Start date:";
			// 
			// dtpStartDate
			// 
			this.dtpStartDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.studyData, "Scenario.StartDate"));
			this.dtpStartDate.Location = new System.Drawing.Point(168, 96);
			this.dtpStartDate.Name = "dtpStartDate";
			this.dtpStartDate.TabIndex = 3;
			// 
			// lblEndDate
			// 
			this.lblEndDate.Location = new System.Drawing.Point(48, 136);
			this.lblEndDate.Name = "lblEndDate";
			this.lblEndDate.Size = new System.Drawing.Size(112, 20);
			this.lblEndDate.TabIndex = 4;
			this.lblEndDate.Text = "End date:";
			// 
			// dtpEndDate
			// 
			this.dtpEndDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.studyData, "Scenario.EndDate"));
			this.dtpEndDate.Location = new System.Drawing.Point(168, 136);
			this.dtpEndDate.Name = "dtpEndDate";
			this.dtpEndDate.TabIndex = 5;
			// 
			// studyData
			// 
			this.studyData.DataSetName = "StudyV1_0";
			this.studyData.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.pnlInitialBalance});
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(499, 255);
			// 
			// pnlInitialBalance
			// 
			this.pnlInitialBalance.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.lblInitialBalance,
																							this.txtInitialBalance});
			this.pnlInitialBalance.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlInitialBalance.Name = "pnlInitialBalance";
			this.pnlInitialBalance.TabIndex = 0;
			// 
			// lblInitialBalance
			// 
			this.lblInitialBalance.Location = new System.Drawing.Point(48, 96);
			this.lblInitialBalance.Name = "lblInitialBalance";
			this.lblInitialBalance.Size = new System.Drawing.Size(112, 20);
			this.lblInitialBalance.TabIndex = 0;
			this.lblInitialBalance.Text = "Opening balance:";
			// 
			// txtInitialBalance
			// 
			this.txtInitialBalance.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.studyData, "Action.GrossAmount"));
			this.txtInitialBalance.Location = new System.Drawing.Point(168, 96);
			this.txtInitialBalance.Name = "txtInitialBalance";
			this.txtInitialBalance.Size = new System.Drawing.Size(120, 20);
			this.txtInitialBalance.TabIndex = 1;
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.pnlInterestRate});
			this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(499, 255);
			// 
			// pnlInterestRate
			// 
			this.pnlInterestRate.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.lblInterestRate,
																						  this.txtInterestRate});
			this.pnlInterestRate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlInterestRate.Name = "pnlInterestRate";
			this.pnlInterestRate.TabIndex = 0;
			// 
			// lblInterestRate
			// 
			this.lblInterestRate.Location = new System.Drawing.Point(48, 96);
			this.lblInterestRate.Name = "lblInterestRate";
			this.lblInterestRate.Size = new System.Drawing.Size(112, 20);
			this.lblInterestRate.TabIndex = 0;
			this.lblInterestRate.Text = "Interest rate (%):";
			// 
			// txtInterestRate
			// 
			this.txtInterestRate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.studyData, "Action.InterestRate"));
			this.txtInterestRate.Location = new System.Drawing.Point(168, 96);
			this.txtInterestRate.Name = "txtInterestRate";
			this.txtInterestRate.Size = new System.Drawing.Size(120, 20);
			this.txtInterestRate.TabIndex = 1;
			// 
			// NewScenarioWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BindingSource = this.studyData;
			this.ClientSize = new System.Drawing.Size(499, 362);
			this.FinishHeading = "Your new scenario is ready";
			this.FinishSubHeading = "Click Finish to open it.";
			this.Name = "NewScenarioWizard";
			this.StartHeading = "Welcome to the New Scenario Wizard";
			this.StartSubHeading = "This wizard helps you set up a new scenario: its dates, opening balance and interest rate.";
			this.Text = "New Scenario";
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.studyData)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.pnlInitialBalance.ResumeLayout(false);
			this.ultraTabPageControl3.ResumeLayout(false);
			this.pnlInterestRate.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets the heading for the page being shown, in the order of the three tab pages.
		/// </summary>
		protected override void OnShowMainPage(NavigateEventArgs e)
		{
			base.OnShowMainPage(e);

			switch(e.NewIndex)
			{
				// Cases follow the tab order set in InitializeComponent, so reordering the tabs
				// means moving these cases too. Any other index leaves the headings unchanged.
				case 0:
					Heading = "Name your scenario";
					SubHeading = "Choose when the scenario starts and ends.";
					break;
				case 1:
					Heading = "Opening balance";
					SubHeading = "The amount in the account on the start date.";
					break;
				case 2:
					Heading = "Starting interest rate";
					SubHeading = "The annual rate in force on the start date.";
					break;
			}
		}
	}
}
