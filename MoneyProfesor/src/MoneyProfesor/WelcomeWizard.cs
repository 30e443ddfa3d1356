/*
 * Shows a three-page introduction wizard built on frmWizardBase, with a start page and a finish
 * page that share one panel. OnShowMainPage sets the heading and subheading text from the index of
 * the page about to appear. OnLoad creates two check boxes at the same spot on that panel. The
 * start and finish handlers raise the matching box, so they rely on OnLoad having created both
 * boxes. One box is bound to the options data set, and OnClosed commits that binding only when the
 * wizard ends with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


#pragma warning disable 108
namespace MoneyProfesor
{
	public class WelcomeWizard : frmWizardBase
	{
		private System.Windows.Forms.CheckBox checkBox1;
		internal System.Windows.Forms.CheckBox ChkFinish;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		/// <summary>
		/// OnLoad binds to whatever this field holds at load time, so any other options instance
		/// has to be assigned here before the form loads.
		/// </summary>
		internal RoamingOptions _roamingOptions;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox textBoxPage1;
		private System.Windows.Forms.TextBox textBoxPage2;
		private System.Windows.Forms.PictureBox pictureBox2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private System.Windows.Forms.TextBox textBoxPage3;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label labelTitlePage2;
		private System.Windows.Forms.Label labelTitlePage3;
		private System.Windows.Forms.Label labelTitlePage1;

		public WelcomeWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Disposal

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here; every other step is left to the base
			// form.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Implementation Of Wizard

		protected override void OnShowingFinishPage (EventArgs e)
		{
			
			// Raises the finish check box above the start one sharing its spot.
			ChkFinish.BringToFront ();
			base.OnShowingFinishPage (e);
		}

		protected override void OnShowingStartPage (EventArgs e)
		{
			// Without this call, ChkFinish could stay on top when the user returns to the start
			// page, because both boxes share the same bounds.
			checkBox1.BringToFront ();
			base.OnShowingStartPage (e);
		}

		/// <summary>
		/// Invoked when a main page is about to be displayed by the wizard; sets the heading
		/// and subheading based on the index of the page being shown.
		/// </summary>
		/// <param name="e">An instance of NavigateEventArgs.</param>
		protected override void OnShowMainPage (NavigateEventArgs e)
		{
		
			// Indexes follow the order of the tabs added in InitializeComponent; any other index
			// leaves the previous heading in place.
			switch (e.NewIndex)
			{
				// Index 0 is the Overview tab, index 1 the payments tab and index 2 the
				// interest-rate tab. This follows the order of Tabs.AddRange, so reordering the
				// tabs there also changes which heading each page gets.
				case 0:
					Heading = "Explore the Future of your Investments and Loans";
					SubHeading = "Create Multiple 'What-If' Scenarios.";
					break;

                case 1:
					Heading = "Add Multiple Repeating Payments and Withdrawals";
					SubHeading = "Accurately Represent the Typical State of Your Account.";
					break;
				case 2:
					Heading = "Track Interest Rate Changes in Your Scenario";
					SubHeading = "Explore the Effect of Future Rate Changes.";
					break;
			}
			// The heading is set before the base call, so the new text is already there when the
			// base class shows the page.
			base.OnShowMainPage (e);
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{		
			// Both check boxes are built here rather than in InitializeComponent, so they exist
			// only after the form loads.
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox1.SetBounds(168,272,312,24);
			// Binds the box to the shared options row, so ticking or clearing it changes whether
			// the wizard opens at every start.
			this.checkBox1.DataBindings.Add("Checked",this._roamingOptions,"Options.ShowWelcomeWizard");
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			// If ProductName were X, the box would read "Always show this when X starts".
			this.checkBox1.Text = string.Format("Always show this when {0} starts",Application.ProductName);
			this.pnlStartFinish.Controls.Add(this.checkBox1);
			this.ChkFinish = new System.Windows.Forms.CheckBox();
			// Uses the same bounds as checkBox1; the two overlap, and each start or finish page
			// brings its own box to the front.
			this.ChkFinish.SetBounds(168,272,312,24);
			// Defaults to on, so the user is guided into a first scenario unless they clear it.
			this.ChkFinish.Checked = true;
			this.ChkFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ChkFinish.Text = "Help me create a new scenario when this wizard finishes";
			this.pnlStartFinish.Controls.Add(this.ChkFinish);
			// Runs after the check boxes are added, so they are on the panel before the base load
			// logic.
			base.OnLoad (e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// The "Always show this" box edits the shared options row; a finished wizard's choice
			// stands, so a later Options Cancel undoes only its own changes.
			if(this.DialogResult == DialogResult.OK)
				this.BindingContext[this._roamingOptions, "Options"].EndCurrentEdit();
			base.OnClosed(e);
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomeWizard));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.labelTitlePage1 = new System.Windows.Forms.Label();
            this.textBoxPage1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.labelTitlePage2 = new System.Windows.Forms.Label();
            this.textBoxPage2 = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.labelTitlePage3 = new System.Windows.Forms.Label();
            this.textBoxPage3 = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this._roamingOptions = new MoneyProfesor.RoamingOptions();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._roamingOptions)).BeginInit();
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
            this.labelTitlePage1,
            this.textBoxPage1,
            this.pictureBox1});
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 255);
            // 
            // labelTitlePage1
            // 
            this.labelTitlePage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitlePage1.Location = new System.Drawing.Point(248, 8);
            this.labelTitlePage1.Name = "labelTitlePage1";
            this.labelTitlePage1.Size = new System.Drawing.Size(176, 16);
            this.labelTitlePage1.TabIndex = 5;
            this.labelTitlePage1.Text = "Overview";
            // 
            // textBoxPage1
            // 
            this.textBoxPage1.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPage1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxPage1.Location = new System.Drawing.Point(248, 32);
            this.textBoxPage1.Multiline = true;
            this.textBoxPage1.Name = "textBoxPage1";
            this.textBoxPage1.ReadOnly = true;
            this.textBoxPage1.Size = new System.Drawing.Size(248, 216);
            this.textBoxPage1.TabIndex = 1;
            this.textBoxPage1.Text = "With MoneyProfesor you can explore the future\r\nbalance of an account by setting up payments and \r\nwithdrawals and allowing MoneyProfesor to \r\ncalculate the balance at any time in the future.\r\n\r\n* Payments can be set to occur once or on a regular \r\n   schedule (daily, weekly, monthly etc)\r\n\r\n* Varying Interest Rates can be represented\r\n\r\n* Interest can be calculated using a variety of \r\n   common schemes (e.g. calculated daily , applied \r\n   monthly etc)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(216, 240);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.labelTitlePage2,
            this.textBoxPage2,
            this.pictureBox2});
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(499, 255);
            // 
            // labelTitlePage2
            // 
            this.labelTitlePage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitlePage2.Location = new System.Drawing.Point(248, 8);
            this.labelTitlePage2.Name = "labelTitlePage2";
            this.labelTitlePage2.Size = new System.Drawing.Size(176, 16);
            this.labelTitlePage2.TabIndex = 4;
            this.labelTitlePage2.Text = "Payments and Withdrawals";
            // 
            // textBoxPage2
            // 
            this.textBoxPage2.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPage2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxPage2.Location = new System.Drawing.Point(248, 31);
            this.textBoxPage2.Multiline = true;
            this.textBoxPage2.Name = "textBoxPage2";
            this.textBoxPage2.ReadOnly = true;
            this.textBoxPage2.Size = new System.Drawing.Size(247, 216);
            this.textBoxPage2.TabIndex = 3;
            this.textBoxPage2.Text = "Any of the events that happen in a scenario\r\ncan be set to occur once on a specific date, or\r\non a recurring schedule that is completely \r\nconfigurable. \r\n\r\nPayments can be set to occur daily, weekly, \r\nmonthly or annually, or any number of multiples\r\nof one of these periods.\r\n\r\nPayments can also be set to occur on weekdays \r\nonly, or on the first, or last day of the timeperiod\r\nthey occur in (e.g. first/last day of month)";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(24, 7);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(216, 240);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.labelTitlePage3,
            this.textBoxPage3,
            this.pictureBox3});
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(499, 255);
            // 
            // labelTitlePage3
            // 
            this.labelTitlePage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitlePage3.Location = new System.Drawing.Point(248, 8);
            this.labelTitlePage3.Name = "labelTitlePage3";
            this.labelTitlePage3.Size = new System.Drawing.Size(248, 16);
            this.labelTitlePage3.TabIndex = 4;
            this.labelTitlePage3.Text = "Variable Interest Rates";
            // 
            // textBoxPage3
            // 
            this.textBoxPage3.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPage3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxPage3.Location = new System.Drawing.Point(248, 31);
            this.textBoxPage3.Multiline = true;
            this.textBoxPage3.Name = "textBoxPage3";
            this.textBoxPage3.ReadOnly = true;
            this.textBoxPage3.Size = new System.Drawing.Size(248, 216);
            this.textBoxPage3.TabIndex = 3;
            this.textBoxPage3.Text = "With MoneyProfesor you can explore the effect\r\nof future changes in interest rates by simply \r\ndrawing how you think future rates might change\r\non a graph.\r\n\r\nThis makes it very eay to compare 'what if' scenarios\r\nthat would be very difficult to calculate otherwise.\r\n\r\nOnce you have added all the interest rate changes\r\ninto MoneyProfesor you can simply double click on \r\none in the schedule list to edit its value.";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(24, 7);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(216, 240);
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // _roamingOptions
            // 
            this._roamingOptions.DataSetName = "RoamingOptions";
            this._roamingOptions.Locale = new System.Globalization.CultureInfo("en-US");
            this._roamingOptions.Namespace = "http://tempuri.org/RoamingOptions.xsd";
            // 
            // WelcomeWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(499, 362);
            this.FinishSubHeading = "Click Finish to start using MoneyProfesor";
            this.Name = "WelcomeWizard";
            this.StartHeading = "Welcome to MoneyProfesor";
            this.Text = "Welcome to MoneyProfesor";
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._roamingOptions)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


	}
}
#pragma warning restore 108
