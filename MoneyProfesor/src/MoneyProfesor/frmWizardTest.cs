/*
 * A three-page wizard form built on frmWizardBase. Its designer code puts a date picker bound to
 * the study data's Scenario.StartDate on the first page, a date picker bound to Scenario.EndDate
 * on the second, and only a label on the third. It also makes that study data the form's
 * BindingSource. Each time a main page is shown, the base class handles it first, and then the
 * heading and subheading are set from the new page's index.
 */
using Infragistics.Win.UltraWinTabControl;


namespace MoneyProfesor
{
	/// <summary>
	/// Summary description for TestWizard.
	/// </summary>
	public class frmWizardTest : frmWizardBase
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.Label label2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		/// <summary>
		/// Data source for both date pickers' bindings and for the form's BindingSource.
		/// </summary>
		private MoneyProfesor.StudyV1_0 studyData;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmWizardTest()
		{
			InitializeComponent();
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
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.studyData = new StudyV1_0();
			this.label1 = new System.Windows.Forms.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.studyData)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			this.ultraTabPageControl3.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabControl1
			// 
			this.cmdHelp.Visible = true;
			this.cmdCancel.Visible = true;
			this.cmdNext.Visible = true;
			this.cmdBack.Visible = true;
			this.cmdFinish.Visible = true;
			this.ultraTabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ultraTabPageControl1,
																						   this.ultraTabPageControl2,
																						   this.ultraTabPageControl3});
			this.ultraTabControl1.Size = new System.Drawing.Size(499, 255);
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "tab1";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "tab2";
			ultraTab3.TabPage = this.ultraTabPageControl3;
			ultraTab3.Text = "tab3";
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
																							   this.dateTimePicker1,
																							   this.label1});
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 255);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.studyData, "Scenario.StartDate"));
			this.dateTimePicker1.Location = new System.Drawing.Point(160, 136);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.TabIndex = 1;
			// 
			// studyData
			// 
			this.studyData.DataSetName = "StudyV1_0";
			this.studyData.Locale = new System.Globalization.CultureInfo("en-US");
			this.studyData.Namespace = "http://www.study-data.example/StudyV1_0.xsd";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(272, 104);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.dateTimePicker2,
																							   this.label2});
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(499, 255);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.studyData, "Scenario.EndDate"));
			this.dateTimePicker2.Location = new System.Drawing.Point(160, 136);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(272, 104);
			this.label2.Name = "label2";
			this.label2.TabIndex = 0;
			this.label2.Text = "label2";
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.label3});
			this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(499, 255);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(272, 104);
			this.label3.Name = "label3";
			this.label3.TabIndex = 0;
			this.label3.Text = "label3";
			// 
			// frmWizardTest
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BindingSource = this.studyData;
			this.ClientSize = new System.Drawing.Size(499, 362);
			this.FinishHeading = "Finished the Test Wizard!";
			this.Name = "frmWizardTest";
			this.StartHeading = "Welcome to the Test Wizard!";
			this.StartSubHeading = "This wizard will do nothing at all!";
			this.Text = "Test Wizard";
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.studyData)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnShowingMainPage(NavigatingEventArgs e)
		{
			base.OnShowingMainPage (e);
		}

		protected override void OnShowMainPage(NavigateEventArgs e)
		{
			base.OnShowMainPage(e);

			// Any index other than 0, 1 or 2 leaves the heading and subheading as they were.
			switch(e.NewIndex)
			{
				case 0:
					Heading = "This is the first heading";
					SubHeading = "This is the first subheading";
					break;
				case 1:
					Heading = "This is the second heading";
					SubHeading = "This is the second subheading";
					break;
				case 2:
					Heading = "This is the third heading";
					SubHeading = "This is the third subheading";
					break;
			}
		}

	}
}
