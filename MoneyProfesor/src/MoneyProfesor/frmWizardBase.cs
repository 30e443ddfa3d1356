/*
 * Drives a wizard dialog whose start and finish screens share one panel in front of a tab control
 * that holds the steps. Next and Back swap that panel and the tab page by z-order, and a stack of
 * visited indices lets Back retrace the path, with -1 standing for the start page. Derived forms
 * join in through virtual hooks: OnShowingMainPage can cancel or redirect a step before it
 * happens, and OnShowMainPage runs just before a tab is selected. BindingSource can swap one data
 * set for another of the same type and rebind the tab controls to it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using System.Collections.Generic;

namespace MoneyProfesor
{
	public class frmWizardBase : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sentinel with two uses: the index reported while the start or finish panel is shown, and
		/// the value returned when there is no following tab.
		/// </summary>
		private const int EXIT_WIZARD = -1;
		private string startHeading;
		private string startSubHeading;
		private string finishHeading;
		private string finishSubHeading;
		private DataSet bindingSource;
		private BindingHelper bindingHelper;
		/// <summary>
		/// Holds boxed int indices of pages left through Next; Back pops them and casts each back
		/// to int.
		/// </summary>
		private Stack pageHistory;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlBottomWhite;
		private System.Windows.Forms.Panel pnlBottomDark;
		private System.Windows.Forms.Panel pnlMainPage;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlTopLine;
		private System.Windows.Forms.Panel pnlStartFinishPage;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.PictureBox picHeading;
		private System.Windows.Forms.Label lblSubheading;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.Label lblMainHeading;
		private System.Windows.Forms.Label lblMainSubHeading;
		private System.Windows.Forms.Panel pnlTopLine_White;
		protected Infragistics.Win.Misc.UltraButton cmdHelp;
		protected Infragistics.Win.Misc.UltraButton cmdCancel;
		protected Infragistics.Win.Misc.UltraButton cmdNext;
		protected Infragistics.Win.Misc.UltraButton cmdBack;
		protected Infragistics.Win.Misc.UltraButton cmdFinish;
		protected Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		protected Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

		/// <summary>
		/// Assigning the same reference again does nothing; only a different data set goes through
		/// the checks below.
		/// </summary>
		[Category("Data")]
		public DataSet BindingSource
		{
			get
			{
				return this.bindingSource;
			}
			set
			{
				if(value != this.bindingSource)
				{
					// Rebinding happens only when one data set replaces another. The first
					// assignment, or clearing to null, only stores the reference.
					if(!this.DesignMode && this.bindingSource != null && value != null)
					{
						// The replacement must be the same DataSet subclass, because the existing
						// bindings expect its tables and columns.
						if(!this.bindingSource.GetType().Equals(value.GetType()))
							throw new System.NotSupportedException();

						// Rebinds the controls in ultraTabControl1 to the new set through
						// BindingHelper, passing the form's BindingContext as both context
						// arguments.
						this.bindingHelper.PerformDataBindings(
							this.BindingContext,
							this.BindingContext,
							value,
							this.ultraTabControl1);

						((System.Windows.Forms.CurrencyManager)BindingContext[value]).Refresh();
					}

					// Stored only after rebinding succeeds, so a type mismatch throws and keeps
					// the old data set in place.
					this.bindingSource = value;
				}
			}
		}

		/// <summary>
		/// Copied into the start page label only when the start page is shown, so a change made
		/// while it is on screen appears the next time it is shown.
		/// </summary>
		[Category("Start Finish Page")]
		public string StartHeading
		{
			get
			{
				return this.startHeading;
			}
			set
			{
				this.startHeading = value;
			}
		}

		[Category("Start Finish Page")]
		public string StartSubHeading
		{
			get
			{
				return this.startSubHeading;
			}
			set
			{
				this.startSubHeading = value;
			}
		}

		/// <summary>
		/// Read only in OnShowingFinishPage, like the start texts.
		/// </summary>
		[Category("Start Finish Page")]
		public string FinishHeading
		{
			get
			{
				return this.finishHeading;
			}
			set
			{
				this.finishHeading = value;
			}
		}

		[Category("Start Finish Page")]
		public string FinishSubHeading
		{
			get
			{
				return this.finishSubHeading;
			}
			set
			{
				this.finishSubHeading = value;
			}
		}

		/// <summary>
		/// The start and finish pages show the same picture, because both use one PictureBox.
		/// </summary>
		[Category("Start Finish Page")]
		public System.Drawing.Image StartFinishImage
		{
			get
			{
				return this.picMain.Image;
			}
			set
			{
				this.picMain.Image = value;
			}
		}

		/// <summary>
		/// Gives derived forms the shared start/finish panel, for example to place extra controls
		/// on it.
		/// </summary>
		[Category("Start Finish Page")]
		protected System.Windows.Forms.Panel pnlStartFinish
		{
			get
			{
				return this.pnlStartFinishPage;
			}
		}

		[Category("Heading")]
		public System.Drawing.Image HeadingImage
		{
			get
			{
				return this.picHeading.Image;
			}
			set
			{
				this.picHeading.Image = value;
			}
		}

		/// <summary>
		/// Writes straight to the top label and is hidden from the designer, so it is set in code
		/// while a step is shown.
		/// </summary>
		[Browsable(false)]
		public string Heading
		{
			get
			{
				return this.lblHeading.Text;
			}
			set
			{
				this.lblHeading.Text = value;
			}
		}

		[Browsable(false)]
		public string SubHeading
		{
			get
			{
				return this.lblSubheading.Text;
			}
			set
			{
				this.lblSubheading.Text = value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The heading texts start empty, so an unset start or finish page shows blank labels
		/// rather than the designer text.
		/// </summary>
		public frmWizardBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (this.DesignMode == false)
			{
				this.startHeading = string.Empty;
				this.startSubHeading = string.Empty;
				this.finishHeading = string.Empty;
				this.finishSubHeading = string.Empty;
                // Finish and Next share one spot. ShowMainPage and ShowFinishPage bring the active
                // one to the front.
                this.cmdFinish.Location = this.cmdNext.Location;
                // This count is only the starting capacity. The stack grows as pages are pushed.
                this.pageHistory = new Stack(this.ultraTabControl1.Tabs.Count);
                this.bindingSource = null;
                this.bindingHelper = new BindingHelper();
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Clearing the history here means each showing of the form starts a fresh run, even if a
		/// previous run left pages on the stack.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if (this.DesignMode == false)
			{
				this.pageHistory.Clear();
				// This needs at least one tab. Every run starts from tab 0 with an empty history
				// behind the start page.
				this.ultraTabControl1.Tabs[0].Selected = true;
				this.OnShowingStartPage(EventArgs.Empty);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.cmdNext = new Infragistics.Win.Misc.UltraButton();
			this.cmdHelp = new Infragistics.Win.Misc.UltraButton();
			this.pnlBottomWhite = new System.Windows.Forms.Panel();
			this.pnlBottomDark = new System.Windows.Forms.Panel();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.cmdBack = new Infragistics.Win.Misc.UltraButton();
			this.cmdFinish = new Infragistics.Win.Misc.UltraButton();
			this.pnlMainPage = new System.Windows.Forms.Panel();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlTopLine = new System.Windows.Forms.Panel();
			this.picHeading = new System.Windows.Forms.PictureBox();
			this.lblSubheading = new System.Windows.Forms.Label();
			this.lblHeading = new System.Windows.Forms.Label();
			this.pnlTopLine_White = new System.Windows.Forms.Panel();
			this.pnlStartFinishPage = new System.Windows.Forms.Panel();
			this.lblMainSubHeading = new System.Windows.Forms.Label();
			this.lblMainHeading = new System.Windows.Forms.Label();
			this.picMain = new System.Windows.Forms.PictureBox();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlBottom.SuspendLayout();
			this.pnlBottomWhite.SuspendLayout();
			this.pnlMainPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.pnlStartFinishPage.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cmdNext,
																					this.cmdHelp,
																					this.pnlBottomWhite,
																					this.cmdCancel,
																					this.cmdBack,
																					this.cmdFinish});
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 313);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(497, 47);
			this.pnlBottom.TabIndex = 8;
			// 
			// cmdNext
			// 
			this.cmdNext.Location = new System.Drawing.Point(327, 14);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(75, 23);
			this.cmdNext.TabIndex = 1;
			this.cmdNext.Text = "Next >";
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			// 
			// cmdHelp
			// 
			this.cmdHelp.Location = new System.Drawing.Point(8, 14);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(75, 23);
			this.cmdHelp.TabIndex = 4;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
			// 
			// pnlBottomWhite
			// 
			this.pnlBottomWhite.BackColor = System.Drawing.SystemColors.Window;
			this.pnlBottomWhite.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.pnlBottomDark});
			this.pnlBottomWhite.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlBottomWhite.Name = "pnlBottomWhite";
			this.pnlBottomWhite.Size = new System.Drawing.Size(497, 2);
			this.pnlBottomWhite.TabIndex = 3;
			// 
			// pnlBottomDark
			// 
			this.pnlBottomDark.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlBottomDark.Name = "pnlBottomDark";
			this.pnlBottomDark.Size = new System.Drawing.Size(496, 1);
			this.pnlBottomDark.TabIndex = 0;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(412, 14);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Cancel";
			// 
			// cmdBack
			// 
			this.cmdBack.Location = new System.Drawing.Point(252, 14);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(75, 23);
			this.cmdBack.TabIndex = 0;
			this.cmdBack.Text = "< Back";
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// 
			// cmdFinish
			// 
			this.cmdFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdFinish.Location = new System.Drawing.Point(144, 14);
			this.cmdFinish.Name = "cmdFinish";
			this.cmdFinish.Size = new System.Drawing.Size(75, 23);
			this.cmdFinish.TabIndex = 5;
			this.cmdFinish.Text = "Finish";
			// 
			// pnlMainPage
			// 
			this.pnlMainPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.ultraTabControl1,
																					  this.pnlTop});
			this.pnlMainPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMainPage.Name = "pnlMainPage";
			this.pnlMainPage.Size = new System.Drawing.Size(497, 313);
			this.pnlMainPage.TabIndex = 9;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.ultraTabSharedControlsPage1});
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Location = new System.Drawing.Point(0, 60);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(497, 253);
			this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisioBenefitsPage;
			this.ultraTabControl1.TabIndex = 11;
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(497, 253);
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.White;
			this.pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.pnlTopLine,
																				 this.picHeading,
																				 this.lblSubheading,
																				 this.lblHeading,
																				 this.pnlTopLine_White});
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(497, 60);
			this.pnlTop.TabIndex = 10;
			// 
			// pnlTopLine
			// 
			this.pnlTopLine.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlTopLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlTopLine.Location = new System.Drawing.Point(0, 58);
			this.pnlTopLine.Name = "pnlTopLine";
			this.pnlTopLine.Size = new System.Drawing.Size(497, 1);
			this.pnlTopLine.TabIndex = 7;
			// 
			// picHeading
			// 
			this.picHeading.Location = new System.Drawing.Point(439, 1);
			this.picHeading.Name = "picHeading";
			this.picHeading.Size = new System.Drawing.Size(56, 56);
			this.picHeading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picHeading.TabIndex = 2;
			this.picHeading.TabStop = false;
			// 
			// lblSubheading
			// 
			this.lblSubheading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSubheading.Location = new System.Drawing.Point(42, 25);
			this.lblSubheading.Name = "lblSubheading";
			this.lblSubheading.Size = new System.Drawing.Size(390, 31);
			this.lblSubheading.TabIndex = 1;
			this.lblSubheading.Text = "Customize the SubHeading property during OnShowMainPage()";
			// 
			// lblHeading
			// 
			this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeading.Location = new System.Drawing.Point(20, 10);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(412, 16);
			this.lblHeading.TabIndex = 0;
			this.lblHeading.Text = "Customize the Heading property during OnShowMainPage()";
			// 
			// pnlTopLine_White
			// 
			this.pnlTopLine_White.BackColor = System.Drawing.Color.White;
			this.pnlTopLine_White.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlTopLine_White.Location = new System.Drawing.Point(0, 59);
			this.pnlTopLine_White.Name = "pnlTopLine_White";
			this.pnlTopLine_White.Size = new System.Drawing.Size(497, 1);
			this.pnlTopLine_White.TabIndex = 9;
			// 
			// pnlStartFinishPage
			// 
			this.pnlStartFinishPage.BackColor = System.Drawing.SystemColors.Window;
			this.pnlStartFinishPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.lblMainSubHeading,
																							  this.lblMainHeading,
																							  this.picMain});
			this.pnlStartFinishPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlStartFinishPage.Name = "pnlStartFinishPage";
			this.pnlStartFinishPage.Size = new System.Drawing.Size(497, 313);
			this.pnlStartFinishPage.TabIndex = 10;
			// 
			// lblMainSubHeading
			// 
			this.lblMainSubHeading.Location = new System.Drawing.Point(168, 64);
			this.lblMainSubHeading.Name = "lblMainSubHeading";
			this.lblMainSubHeading.Size = new System.Drawing.Size(312, 232);
			this.lblMainSubHeading.TabIndex = 3;
			this.lblMainSubHeading.Text = "lblMainSubHeading";
			// 
			// lblMainHeading
			// 
			this.lblMainHeading.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMainHeading.Location = new System.Drawing.Point(168, 16);
			this.lblMainHeading.Name = "lblMainHeading";
			this.lblMainHeading.Size = new System.Drawing.Size(312, 48);
			this.lblMainHeading.TabIndex = 2;
			this.lblMainHeading.Text = "lblMainHeading";
			// 
			// picMain
			// 
			this.picMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.picMain.Name = "picMain";
			this.picMain.Size = new System.Drawing.Size(164, 313);
			this.picMain.TabIndex = 1;
			this.picMain.TabStop = false;
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.pnlMainPage,
																				  this.pnlStartFinishPage});
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(497, 313);
			this.pnlMain.TabIndex = 11;
			// 
			// frmWizardBase
			// 
			this.AcceptButton = this.cmdFinish;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(497, 360);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlMain,
																		  this.pnlBottom});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmWizardBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Wizard Base Form";
			this.pnlBottom.ResumeLayout(false);
			this.pnlBottomWhite.ResumeLayout(false);
			this.pnlMainPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			this.pnlStartFinishPage.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Traced with three tabs: on the start page the current index is -1, the following index
		/// is 0, -1 is pushed and tab 0 is selected. On tab 2 the following index is -1, so 2 is
		/// pushed and the finish page appears. Next there closes the form with OK.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			int currentIndex = this.GetCurrentTabIndex();
			// -1 with a non-empty history can only be the finish page, so Next acts as Finish and
			// closes with OK. With an empty history it is the start page, and navigation goes on
			// to the first tab.
			if(currentIndex == EXIT_WIZARD && this.pageHistory.Count != 0)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
			}

			int nextIndex = this.GetFollowingTabIndex();
			// Overrides of OnShowingMainPage may set Cancel to stay on the current page, or change
			// NewIndex to jump to another tab.
			NavigatingEventArgs navigatingArgs = new NavigatingEventArgs(currentIndex, nextIndex);
			this.OnShowingMainPage(navigatingArgs);
			if(!navigatingArgs.Cancel)
			{
				// The pushed index may be -1 when leaving the start page. Back then pops -1 and
				// returns to the start page.
				this.pageHistory.Push(currentIndex);
				if(nextIndex == EXIT_WIZARD)
				{
					this.OnShowingFinishPage(EventArgs.Empty);
					return;
				}

				// The target is the index chosen by OnShowingMainPage, which may differ from the
				// computed following tab.
				NavigateEventArgs navigateArgs = new NavigateEventArgs(currentIndex, navigatingArgs.NewIndex);
				this.OnShowMainPage(navigateArgs);
				// NewIndex is read after OnShowMainPage, so an override can still redirect the
				// selection.
				this.ultraTabControl1.Tabs[navigateArgs.NewIndex].Selected = true;
			}
		}

		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Traced from tab 0 with history [-1]: the pop returns -1 and the start page is shown
		/// again. From the finish page with history [-1, 0, 1, 2], Back pops 2 and reselects tab 2.
		/// </summary>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			if(this.pageHistory.Count == 0)
			{
				this.OnShowingStartPage(EventArgs.Empty);
				return;
			}

			// From the finish page this pops the last tab's index, so Back reopens the final step.
			int previousIndex = (int)this.pageHistory.Pop();
			if(previousIndex == EXIT_WIZARD)
			{
				this.OnShowingStartPage(EventArgs.Empty);
				return;
			}

			int currentIndex = this.GetCurrentTabIndex();
			// The index returned to is not pushed again, so each Back step shortens the history by
			// one.
			NavigateEventArgs navigateArgs = new NavigateEventArgs(currentIndex, previousIndex);
			this.OnShowMainPage(navigateArgs);
			this.ultraTabControl1.Tabs[navigateArgs.NewIndex].Selected = true;
		}

		/// <summary>
		/// ShowMainPage sets Next as the accept button, because the start page moves forward with
		/// Next and not Finish.
		/// </summary>
		protected virtual void OnShowingStartPage(EventArgs e)
		{
			this.lblMainHeading.Text = this.startHeading;
			this.lblMainSubHeading.Text = this.startSubHeading;
			this.ShowMainPage();
			// Back is disabled on the start page, but a click with an empty history would just
			// show the start page again.
			this.cmdBack.Enabled = false;
			// Bringing the panel to the front is what makes IsStartFinishPageShown true, which
			// GetCurrentTabIndex and GetFollowingTabIndex rely on.
			this.pnlStartFinishPage.BringToFront();
		}

		/// <summary>
		/// Empty by default, so without an override every Next click moves to the computed
		/// following tab.
		/// </summary>
		protected virtual void OnShowingMainPage(NavigatingEventArgs e){}

		/// <summary>
		/// An override that skips base leaves Back disabled and the start/finish panel in front,
		/// even though the tab is then selected.
		/// </summary>
		protected virtual void OnShowMainPage(NavigateEventArgs e)
		{
			this.cmdBack.Enabled = true;
			this.ShowMainPage();
			this.pnlMainPage.BringToFront();
		}

		/// <summary>
		/// Back stays enabled here, so the user can return from the finish page to the last step.
		/// </summary>
		protected virtual void OnShowingFinishPage(EventArgs e)
		{
			this.lblMainHeading.Text = this.finishHeading;
			this.lblMainSubHeading.Text = this.finishSubHeading;
			this.ShowFinishPage();
			this.pnlStartFinishPage.BringToFront();
		}

		private int GetCurrentTabIndex()
		{
			// The start and finish pages share one panel, so both report EXIT_WIZARD (-1) here.
			if(this.IsStartFinishPageShown)
				return EXIT_WIZARD;
      
			// Valid only while the tabbed page is in front; it assumes a tab is selected.
			return this.ultraTabControl1.SelectedTab.Index;
		}

		private int GetNextTabIndex(bool forward)
		{
			// true gives the following tab and false the top of the history, or EXIT_WIZARD when
			// the history is empty.
			return forward ? this.GetFollowingTabIndex() : this.GetHistoricalTabIndex();
		}

		/// <summary>
		/// Peek leaves the stack unchanged; only cmdBack_Click removes entries.
		/// </summary>
		private int GetHistoricalTabIndex()
		{
			if(this.pageHistory.Count == 0)
				return EXIT_WIZARD;

			return (int)this.pageHistory.Peek();
		}

		/// <summary>
		/// Example with three tabs: tab 1 gives 2, and tab 2 gives -1.
		/// </summary>
		private int GetFollowingTabIndex()
		{
			// On the start page tab 0 is already selected, so the first step is tab 0 itself, not
			// tab 1, even when it is the only tab.
			if(this.ultraTabControl1.SelectedTab.Index == 0 && this.IsStartFinishPageShown)
				return 0;

			// On the last tab this returns EXIT_WIZARD, which leads to the finish page.
			if(this.ultraTabControl1.SelectedTab.Index == this.ultraTabControl1.Tabs.Count - 1)
				return EXIT_WIZARD;

			return this.ultraTabControl1.SelectedTab.Index + 1;
		}

		/// <summary>
		/// Depends on the z-order set by BringToFront in the show methods, not on a separate flag.
		/// </summary>
		private bool IsStartFinishPageShown
		{
			get
			{
				// Controls[0] is the front-most child of pnlMain, so this is true while the start
				// or finish panel has been brought in front of the tabbed page.
				return this.pnlMain.Controls[0].Equals(this.pnlStartFinishPage);
			}
		}

		private void ShowMainPage()
		{
			// The guard toggles the buttons only when switching modes, so repeated calls leave
			// them alone.
			if(this.AcceptButton != this.cmdNext)
			{
				this.AcceptButton = this.cmdNext;
				this.cmdNext.Enabled = true;
				this.cmdFinish.Enabled = false;
				this.cmdNext.BringToFront();
			}
		}

		/// <summary>
		/// Mirrors ShowMainPage. Because Finish sits at Next's location, bringing it to the front
		/// hides Next, and Finish's OK DialogResult closes the form.
		/// </summary>
		private void ShowFinishPage()
		{
			if(this.AcceptButton != this.cmdFinish)
			{
				this.AcceptButton = this.cmdFinish;
				this.cmdFinish.Enabled = true;
				this.cmdNext.Enabled = false;
				this.cmdFinish.BringToFront();
			}
		}
	}
}
