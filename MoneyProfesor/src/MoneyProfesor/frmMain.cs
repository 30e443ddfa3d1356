/*
 * Runs the application's main MDI window. On load it waits for the splash, checks the licence key
 * and restores toolbar, docking and option settings through a persistence manager. It keeps one
 * study dataset open at a time: new, open and close all pass through CloseStudy, which prompts
 * about unsaved changes, closes every child window and disposes the dataset before another
 * replaces it. Opening a study reads its XML and opens one scenario window per Scenario row. The
 * New Scenario wizard builds linked Frequency, Intcalc_Periodic, Scenario and Action rows as
 * pending edits, then commits or cancels them together. Toolbar and explorer-bar clicks are
 * dispatched by tool or item key, so the keys set in the designer code must match the switch
 * labels.
 */
namespace MoneyProfesor {
	using System;
	using System.Data;
	using System.Reflection;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;

	using BrariRen.Licensing;
	using BrariRen.Windows.Forms;
	using Infragistics.Win.UltraWinDock;
	using Infragistics.Win.UltraWinTabbedMdi;
	using Infragistics.Win.UltraWinExplorerBar;
	using Infragistics.Win.UltraWinToolbars;
	using Infragistics.Win.UltraWinStatusBar;
	using BrariRen.Resources;
	using BrariRen.AccountCore;
	using BrariRen.AccountUtil;
	using BrariRen.AccountUtil.Actions;
	using BrariRen.AccountUtil.Frequencies;
	using BrariRen.AccountUtil.InterestCalculators;

	/// <summary>
	/// The main form of the application. This is the starting point for most things.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form {
		/// <summary>
		/// The study that is open. CloseStudy sets it to null and NewStudy replaces it, so child
		/// windows, the mapping manager and the wizard all reach it through this field.
		/// </summary>
		private StudyV1_0 dataset1;

		// Current Study
		private FileInfo currentFile = null;

		// Controls
		private UltraDockManager ultraDockManager1;
		/// <summary>
		/// Hosted in the dock pane keyed "Task List". Its item keys are dispatched in
		/// ultraExplorerBar1_ItemClick.
		/// </summary>
		private UltraExplorerBar ultraExplorerBar1;
		private UnpinnedTabArea _frmMainUnpinnedTabAreaLeft;
		private UnpinnedTabArea _frmMainUnpinnedTabAreaRight;
		private UnpinnedTabArea _frmMainUnpinnedTabAreaTop;
		private UnpinnedTabArea _frmMainUnpinnedTabAreaBottom;
		private AutoHideControl _frmMainAutoHideControl;
		private UltraStatusBar ultraStatusBar1;
		private UltraTabbedMdiManager ultraTabbedMdiManager1;
		/// <summary>
		/// Tools are looked up by key string elsewhere, for example "Close", "MRU List" and "Recent
		/// Studies". Renaming a tool key in the designer code breaks those lookups.
		/// </summary>
		internal UltraToolbarsManager ultraToolbarsManager1;
		private UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _frmMain_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// The Appearance.Image numbers in the designer code are positions in this list and in
		/// imageList24.
		/// </summary>
		internal ImageList imageList16;
		internal ImageList imageList24;
		private PageSetupDialog pageSetupDialog1;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
		/// <summary>
		/// Both file dialogs filter to *.mps, the file type that OpenStudy and SaveStudy read and
		/// write as dataset XML.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Started on the first activation. Its Tick handler stops it and may show the welcome
		/// wizard.
		/// </summary>
		private System.Windows.Forms.Timer welcomeTimer;

		/// <summary>
		/// Filled by SetupLookups and passed to every scenario window.
		/// </summary>
		private Lookups lookups;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Rebuilt for each new dataset in SetupDataMappings, and passed to scenario windows opened
		/// through DisplayScenario.
		/// </summary>
		private MappingManagerStudy mapman = null;

		// Options
		private RoamingOptions appOptions;

		// Session Manager
		private BrariRen.Windows.Forms.PersistanceManager pm;
		/// <summary>
		/// Passed to the splash and checked with IsKeyValid in OnLoad.
		/// </summary>
		private ApplicationLicensing applicationLicensing;

		/// <summary>
		/// Set true only at the end of the constructor, outside design mode.
		/// </summary>
		private bool firstTimeShow = false;
		/// <summary>
		/// Created only outside design mode. OnLoad closes the form when it is null.
		/// </summary>
		private frmSplash Splash;

		/// <summary>
		/// The splash is shown before InitializeComponent so it stays visible while the controls,
		/// settings hooks, lookups and first empty study are built.
		/// </summary>
		public frmMain(ApplicationLicensing applicationLicensing) {
			DialogResult dlgResult = System.Windows.Forms.DialogResult.None;

			if (!this.DesignMode) {
				this.applicationLicensing = applicationLicensing;

				if (dlgResult != DialogResult.Cancel) {
					Splash = new frmSplash(this.applicationLicensing);
					Splash.Show();
					// DoEvents lets the splash paint before the form's setup work blocks the UI
					// thread.
					Application.DoEvents();
				}
			}

			if (dlgResult != DialogResult.Cancel) {
				// The setup calls depend on this order. InitializeComponent creates components,
				// which the persistence manager is built with. The persistence handlers must be
				// attached before OnLoad calls Deserialize. NewStudy needs the dataset in place
				// before SetupDataMappings reads its tables.
				InitializeComponent();
				if (!this.DesignMode) {
					SetupPersistanceManager();
					SetupLookups();
					// dataset1 is still null here, so NewStudy's CloseStudy returns true without a
					// prompt.
					NewStudy();
					firstTimeShow = true;
				}
			}
		}

		#region Clean Up Any Resources Being Used
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The container holds the objects created with this.components: the image lists, the
			// dock and toolbar managers, and the timer.
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("1b5c75ed-e3db-4075-a8fc-555d265e2457"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("5cf360fb-e62c-4a51-932a-4a3819b8461f"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("1b5c75ed-e3db-4075-a8fc-555d265e2457"), -1);
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar mainMenuToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MenuBar");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _fileMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _viewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _toolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _helpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.UltraToolbar standardToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Scenario");
			Infragistics.Win.UltraWinToolbars.ButtonTool openToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open...");
			Infragistics.Win.UltraWinToolbars.ButtonTool saveToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool _printToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool _printPreviewToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraToolbarsPopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraToolbarsPopupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool _openMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open...");
			Infragistics.Win.UltraWinToolbars.ButtonTool _closeMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool _saveMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save As...");
			Infragistics.Win.UltraWinToolbars.ButtonTool _pageSetupMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Page Setup");
			Infragistics.Win.UltraWinToolbars.ButtonTool _printPreviewMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool _printMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraToolbarsPopupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent Studies");
			Infragistics.Win.UltraWinToolbars.ButtonTool _exitMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool _exitButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
			Infragistics.Win.UltraWinToolbars.ButtonTool _newScenarioToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Scenario");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool openButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open...");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Page Setup");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print Preview");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _viewMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
			Infragistics.Win.UltraWinToolbars.ButtonTool _taskListMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Task List");
			Infragistics.Win.UltraWinToolbars.ButtonTool taskListToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Task List");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _newMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("New");
			Infragistics.Win.UltraWinToolbars.ButtonTool newStudyMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Study");
			Infragistics.Win.UltraWinToolbars.ButtonTool newScenarioMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Scenario");
			Infragistics.Win.UltraWinToolbars.ButtonTool newStudyToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Study");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbarsButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save As...");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _helpMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpContentsMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoneyProfesor Help");
			Infragistics.Win.UltraWinToolbars.ButtonTool welcomeWizardMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Welcome Wizard");
			Infragistics.Win.UltraWinToolbars.ButtonTool helpButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoneyProfesor Help");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ListTool mruList = new Infragistics.Win.UltraWinToolbars.ListTool("MRU List");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool recentStudiesMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent Studies");
			Infragistics.Win.UltraWinToolbars.ListTool recentStudiesToolbarList = new Infragistics.Win.UltraWinToolbars.ListTool("MRU List");
			Infragistics.Win.UltraWinToolbars.ButtonTool customizeButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize...");
			Infragistics.Win.UltraWinToolbars.ButtonTool optionsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options...");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool ultraToolbarsPopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
			Infragistics.Win.UltraWinToolbars.ButtonTool customizeMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize...");
			Infragistics.Win.UltraWinToolbars.ButtonTool optionsMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options...");
			Infragistics.Win.UltraWinToolbars.ButtonTool welcomeWizardToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Welcome Wizard");
			this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.imageList24 = new System.Windows.Forms.ImageList(this.components);
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
			this._frmMainUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._frmMainAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.ultraTabbedMdiManager1 = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._frmMain_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmMain_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.lookups = new Lookups();
			this.welcomeTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
			this.dockableWindow1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.windowDockingArea1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lookups)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraExplorerBar1
			// 
			appearance5.FontData.Name = "Tahoma";
			this.ultraExplorerBar1.Appearance = appearance5;
			appearance6.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
			appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
			appearance6.ImageHAlign = Infragistics.Win.HAlign.Left;
			ultraExplorerBarItem5.Settings.AppearancesSmall.Appearance = appearance6;
			ultraExplorerBarItem5.Settings.Indent = 0;
			ultraExplorerBarItem5.Settings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.ButtonEdge;
			ultraExplorerBarItem5.Text = "Getting Started";
			appearance7.ForeColor = System.Drawing.SystemColors.ControlDark;
			ultraExplorerBarItem6.Settings.AppearancesSmall.Appearance = appearance7;
			ultraExplorerBarItem6.Settings.Indent = 0;
			ultraExplorerBarItem6.Settings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.Separator;
			ultraExplorerBarItem7.Key = "New Scenario";
			appearance8.Image = 1;
			ultraExplorerBarItem7.Settings.AppearancesSmall.Appearance = appearance8;
			ultraExplorerBarItem7.Text = "Create a new scenario";
			ultraExplorerBarItem8.Key = "Show the Welcome Wizard";
			appearance9.Image = 0;
			ultraExplorerBarItem8.Settings.AppearancesSmall.Appearance = appearance9;
			ultraExplorerBarItem8.Text = "Show the Welcome Wizard";
			ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
																													  ultraExplorerBarItem5,
																													  ultraExplorerBarItem6,
																													  ultraExplorerBarItem7,
																													  ultraExplorerBarItem8});
			this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
																														ultraExplorerBarGroup1});
			this.ultraExplorerBar1.GroupSettings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
			this.ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Bottom = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Left = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Right = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Top = 5;
			this.ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Bottom = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Left = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Right = 0;
			this.ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Top = 0;
			this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.Office2003;
			this.ultraExplorerBar1.ImageListLarge = this.imageList24;
			this.ultraExplorerBar1.ImageListSmall = this.imageList16;
			this.ultraExplorerBar1.ImageSizeLarge = new System.Drawing.Size(24, 24);
			this.ultraExplorerBar1.ImageTransparentColor = System.Drawing.Color.Magenta;
			appearance10.ForeColor = System.Drawing.SystemColors.Highlight;
			this.ultraExplorerBar1.ItemSettings.AppearancesSmall.Appearance = appearance10;
			appearance11.Cursor = System.Windows.Forms.Cursors.Hand;
			appearance11.FontData.Underline = Infragistics.Win.DefaultableBoolean.True;
			appearance11.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.ultraExplorerBar1.ItemSettings.AppearancesSmall.HotTrackAppearance = appearance11;
			this.ultraExplorerBar1.ItemSettings.HotTrackStyle = Infragistics.Win.UltraWinExplorerBar.ItemHotTrackStyle.Underline;
			this.ultraExplorerBar1.ItemSettings.Indent = 12;
			this.ultraExplorerBar1.ItemSettings.UseDefaultImage = Infragistics.Win.DefaultableBoolean.False;
			this.ultraExplorerBar1.Location = new System.Drawing.Point(0, 19);
			this.ultraExplorerBar1.Margins.Bottom = 0;
			this.ultraExplorerBar1.Margins.Left = 0;
			this.ultraExplorerBar1.Margins.Right = 0;
			this.ultraExplorerBar1.Margins.Top = 0;
			this.ultraExplorerBar1.Name = "ultraExplorerBar1";
			this.ultraExplorerBar1.Size = new System.Drawing.Size(229, 352);
			this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.StandardProfessional;
			this.ultraExplorerBar1.TabIndex = 11;
			this.ultraExplorerBar1.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ultraExplorerBar1_ItemClick);
			// 
			// imageList24
			// 
			this.imageList24.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList24.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList24.ImageStream")));
			this.imageList24.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// imageList16
			// 
			this.imageList16.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList16.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// ultraDockManager1
			// 
			appearance12.FontData.Name = "Tahoma";
			this.ultraDockManager1.DefaultPaneSettings.Appearance = appearance12;
			dockableControlPane1.Control = this.ultraExplorerBar1;
			dockableControlPane1.FlyoutSize = new System.Drawing.Size(204, -1);
			dockableControlPane1.Key = "Task List";
			dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(248, 224, 175, 230);
			appearance13.Image = 6;
			dockableControlPane1.Settings.TabAppearance = appearance13;
			dockableControlPane1.Size = new System.Drawing.Size(100, 100);
			dockableControlPane1.Text = "Task List";
			dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
																								   dockableControlPane1});
			dockAreaPane1.Size = new System.Drawing.Size(229, 371);
			this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
																											dockAreaPane1});
			this.ultraDockManager1.HostControl = this;
			this.ultraDockManager1.ImageList = this.imageList16;
			this.ultraDockManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._frmMainUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._frmMainUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._frmMainUnpinnedTabAreaLeft.Name = "_frmMainUnpinnedTabAreaLeft";
			this._frmMainUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
			this._frmMainUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 446);
			this._frmMainUnpinnedTabAreaLeft.TabIndex = 1;
			// 
			// _frmMainUnpinnedTabAreaRight
			// 
			this._frmMainUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._frmMainUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._frmMainUnpinnedTabAreaRight.Location = new System.Drawing.Point(632, 0);
			this._frmMainUnpinnedTabAreaRight.Name = "_frmMainUnpinnedTabAreaRight";
			this._frmMainUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
			this._frmMainUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 446);
			this._frmMainUnpinnedTabAreaRight.TabIndex = 2;
			// 
			// _frmMainUnpinnedTabAreaTop
			// 
			this._frmMainUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._frmMainUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._frmMainUnpinnedTabAreaTop.Name = "_frmMainUnpinnedTabAreaTop";
			this._frmMainUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
			this._frmMainUnpinnedTabAreaTop.Size = new System.Drawing.Size(632, 0);
			this._frmMainUnpinnedTabAreaTop.TabIndex = 3;
			// 
			// _frmMainUnpinnedTabAreaBottom
			// 
			this._frmMainUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._frmMainUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._frmMainUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 446);
			this._frmMainUnpinnedTabAreaBottom.Name = "_frmMainUnpinnedTabAreaBottom";
			this._frmMainUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
			this._frmMainUnpinnedTabAreaBottom.Size = new System.Drawing.Size(632, 0);
			this._frmMainUnpinnedTabAreaBottom.TabIndex = 4;
			// 
			// _frmMainAutoHideControl
			// 
			this._frmMainAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._frmMainAutoHideControl.Location = new System.Drawing.Point(21, 52);
			this._frmMainAutoHideControl.Name = "_frmMainAutoHideControl";
			this._frmMainAutoHideControl.Owner = this.ultraDockManager1;
			this._frmMainAutoHideControl.Size = new System.Drawing.Size(19, 289);
			this._frmMainAutoHideControl.TabIndex = 5;
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.ultraExplorerBar1});
			this.dockableWindow1.Name = "dockableWindow1";
			this.dockableWindow1.Owner = this.ultraDockManager1;
			this.dockableWindow1.Size = new System.Drawing.Size(229, 371);
			this.dockableWindow1.TabIndex = 0;
			// 
			// ultraStatusBar1
			// 
			this.ultraStatusBar1.Location = new System.Drawing.Point(0, 423);
			this.ultraStatusBar1.Name = "ultraStatusBar1";
			this.ultraStatusBar1.Size = new System.Drawing.Size(632, 23);
			this.ultraStatusBar1.TabIndex = 6;
			// 
			// ultraTabbedMdiManager1
			// 
			this.ultraTabbedMdiManager1.MdiParent = this;
			this.ultraTabbedMdiManager1.TabSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.ImageListLarge = this.imageList24;
			this.ultraToolbarsManager1.ImageListSmall = this.imageList16;
			this.ultraToolbarsManager1.ImageSizeLarge = new System.Drawing.Size(24, 24);
			this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
			mainMenuToolbar.DockedColumn = 0;
			mainMenuToolbar.DockedRow = 0;
			mainMenuToolbar.IsMainMenuBar = true;
			mainMenuToolbar.Text = "Menu Bar";
			mainMenuToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								_fileMenuTool,
																								_viewMenu,
																								_toolsMenu,
																								_helpMenu});
			standardToolbar.DockedColumn = 0;
			standardToolbar.DockedRow = 1;
			standardToolbar.Text = "Standard";
			_printToolbarButton.InstanceProps.IsFirstInGroup = true;
			standardToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								ultraToolbarsButtonTool10,
																								openToolbarButton,
																								saveToolbarButton,
																								_printToolbarButton,
																								_printPreviewToolbarButton});
			this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																												   mainMenuToolbar,
																												   standardToolbar});
			ultraToolbarsPopupMenuTool2.SharedProps.Caption = "&File";
			ultraToolbarsPopupMenuTool2.SharedProps.Category = "File";
			_saveMenuItem.InstanceProps.IsFirstInGroup = true;
			_pageSetupMenuItem.InstanceProps.IsFirstInGroup = true;
			ultraToolbarsPopupMenuTool8.InstanceProps.IsFirstInGroup = true;
			_exitMenuItem.InstanceProps.IsFirstInGroup = true;
			ultraToolbarsPopupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																											ultraToolbarsPopupMenuTool3,
																											_openMenuItem,
																											_closeMenuItem,
																											_saveMenuItem,
																											ultraToolbarsButtonTool4,
																											_pageSetupMenuItem,
																											_printPreviewMenuItem,
																											_printMenuItem,
																											ultraToolbarsPopupMenuTool8,
																											_exitMenuItem});
			_exitButton.SharedProps.Caption = "E&xit";
			_exitButton.SharedProps.Category = "File";
			appearance14.Image = 0;
			_newScenarioToolbarButton.SharedProps.AppearancesLarge.Appearance = appearance14;
			appearance15.Image = 0;
			_newScenarioToolbarButton.SharedProps.AppearancesSmall.Appearance = appearance15;
			_newScenarioToolbarButton.SharedProps.Caption = "Scenario";
			_newScenarioToolbarButton.SharedProps.Category = "File";
			_newScenarioToolbarButton.SharedProps.ToolTipText = "New Scenario";
			appearance16.Image = 1;
			openButton.SharedProps.AppearancesLarge.Appearance = appearance16;
			appearance17.Image = 1;
			openButton.SharedProps.AppearancesSmall.Appearance = appearance17;
			openButton.SharedProps.Caption = "&Open...";
			openButton.SharedProps.Category = "File";
			openButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			openButton.SharedProps.ToolTipText = "Open";
			ultraToolbarsButtonTool3.SharedProps.Caption = "&Close";
			ultraToolbarsButtonTool3.SharedProps.Category = "File";
			ultraToolbarsButtonTool3.SharedProps.Enabled = false;
			appearance18.Image = 2;
			ultraToolbarsButtonTool5.SharedProps.AppearancesLarge.Appearance = appearance18;
			appearance19.Image = 2;
			ultraToolbarsButtonTool5.SharedProps.AppearancesSmall.Appearance = appearance19;
			ultraToolbarsButtonTool5.SharedProps.Caption = "&Save";
			ultraToolbarsButtonTool5.SharedProps.Category = "File";
			ultraToolbarsButtonTool5.SharedProps.Enabled = false;
			ultraToolbarsButtonTool5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			ultraToolbarsButtonTool6.SharedProps.Caption = "Page Set&up...";
			ultraToolbarsButtonTool6.SharedProps.Category = "File";
			ultraToolbarsButtonTool6.SharedProps.Enabled = false;
			appearance20.Image = 4;
			ultraToolbarsButtonTool7.SharedProps.AppearancesLarge.Appearance = appearance20;
			appearance21.Image = 4;
			ultraToolbarsButtonTool7.SharedProps.AppearancesSmall.Appearance = appearance21;
			ultraToolbarsButtonTool7.SharedProps.Caption = "Print Pre&view";
			ultraToolbarsButtonTool7.SharedProps.Category = "File";
			ultraToolbarsButtonTool7.SharedProps.Enabled = false;
			appearance22.Image = 5;
			ultraToolbarsButtonTool9.SharedProps.AppearancesLarge.Appearance = appearance22;
			appearance23.Image = 5;
			ultraToolbarsButtonTool9.SharedProps.AppearancesSmall.Appearance = appearance23;
			ultraToolbarsButtonTool9.SharedProps.Caption = "&Print";
			ultraToolbarsButtonTool9.SharedProps.Category = "File";
			ultraToolbarsButtonTool9.SharedProps.Enabled = false;
			ultraToolbarsButtonTool9.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			_viewMenuTool.SharedProps.Caption = "&View";
			_viewMenuTool.SharedProps.Category = "View";
			_viewMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  _taskListMenuItem});
			appearance24.Image = 6;
			taskListToolbarButton.SharedProps.AppearancesLarge.Appearance = appearance24;
			appearance25.Image = 6;
			taskListToolbarButton.SharedProps.AppearancesSmall.Appearance = appearance25;
			taskListToolbarButton.SharedProps.Caption = "Tas&k List";
			taskListToolbarButton.SharedProps.Category = "View";
			taskListToolbarButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF1;
			_newMenuTool.SharedProps.Caption = "&New";
			_newMenuTool.SharedProps.Category = "File";
			_newMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							 newStudyMenuItem,
																							 newScenarioMenuItem});
			newStudyToolbarButton.SharedProps.Caption = "Study";
			newStudyToolbarButton.SharedProps.Category = "File";
			newStudyToolbarButton.SharedProps.ToolTipText = "New Study";
			ultraToolbarsButtonTool2.SharedProps.Caption = "Save &As...";
			ultraToolbarsButtonTool2.SharedProps.Category = "File";
			ultraToolbarsButtonTool2.SharedProps.Enabled = false;
			_helpMenuTool.SharedProps.Caption = "&Help";
			_helpMenuTool.SharedProps.Category = "Help";
			_helpMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							  helpContentsMenuItem,
																							  welcomeWizardMenuItem});
			appearance26.Image = 7;
			helpButton.SharedProps.AppearancesSmall.Appearance = appearance26;
			helpButton.SharedProps.Caption = "MoneyProfesor Help";
			helpButton.SharedProps.Category = "Help";
			helpButton.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
			mruList.DisplayCheckmark = false;
			mruList.MaxItemsToDisplay = 4;
			mruList.SharedProps.Caption = "MRU List";
			mruList.SharedProps.Category = "File";
			mruList.SharedProps.ShowInCustomizer = false;
			recentStudiesMenuTool.SharedProps.Caption = "Recent Studies";
			recentStudiesMenuTool.SharedProps.Category = "File";
			recentStudiesMenuTool.SharedProps.Visible = false;
			recentStudiesMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																									  recentStudiesToolbarList});
			customizeButton.SharedProps.Caption = "&Customize...";
			customizeButton.SharedProps.Category = "Tools";
			optionsButton.SharedProps.Caption = "&Options...";
			optionsButton.SharedProps.Category = "Tools";
			ultraToolbarsPopupMenuTool1.SharedProps.Caption = "&Tools";
			ultraToolbarsPopupMenuTool1.SharedProps.Category = "Tools";
			ultraToolbarsPopupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																											customizeMenuItem,
																											optionsMenuItem});
			welcomeWizardToolbarButton.SharedProps.Caption = "Show Welcome Wizard";
			welcomeWizardToolbarButton.SharedProps.Category = "Help";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   ultraToolbarsPopupMenuTool2,
																										   _exitButton,
																										   _newScenarioToolbarButton,
																										   openButton,
																										   ultraToolbarsButtonTool3,
																										   ultraToolbarsButtonTool5,
																										   ultraToolbarsButtonTool6,
																										   ultraToolbarsButtonTool7,
																										   ultraToolbarsButtonTool9,
																										   _viewMenuTool,
																										   taskListToolbarButton,
																										   _newMenuTool,
																										   newStudyToolbarButton,
																										   ultraToolbarsButtonTool2,
																										   _helpMenuTool,
																										   helpButton,
																										   mruList,
																										   recentStudiesMenuTool,
																										   customizeButton,
																										   optionsButton,
																										   ultraToolbarsPopupMenuTool1,
																										   welcomeWizardToolbarButton});
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _frmMain_Toolbars_Dock_Area_Left
			// 
			this._frmMain_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(215)), ((System.Byte)(229)));
			this._frmMain_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmMain_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 52);
			this._frmMain_Toolbars_Dock_Area_Left.Name = "_frmMain_Toolbars_Dock_Area_Left";
			this._frmMain_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 371);
			this._frmMain_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _frmMain_Toolbars_Dock_Area_Right
			// 
			this._frmMain_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(215)), ((System.Byte)(229)));
			this._frmMain_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmMain_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(632, 52);
			this._frmMain_Toolbars_Dock_Area_Right.Name = "_frmMain_Toolbars_Dock_Area_Right";
			this._frmMain_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 371);
			this._frmMain_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _frmMain_Toolbars_Dock_Area_Top
			// 
			this._frmMain_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(215)), ((System.Byte)(229)));
			this._frmMain_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmMain_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Top.Name = "_frmMain_Toolbars_Dock_Area_Top";
			this._frmMain_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(632, 52);
			this._frmMain_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _frmMain_Toolbars_Dock_Area_Bottom
			// 
			this._frmMain_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(215)), ((System.Byte)(229)));
			this._frmMain_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmMain_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmMain_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 423);
			this._frmMain_Toolbars_Dock_Area_Bottom.Name = "_frmMain_Toolbars_Dock_Area_Bottom";
			this._frmMain_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(632, 0);
			this._frmMain_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// windowDockingArea1
			// 
			this.windowDockingArea1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.dockableWindow1});
			this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
			this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.windowDockingArea1.Location = new System.Drawing.Point(0, 52);
			this.windowDockingArea1.Name = "windowDockingArea1";
			this.windowDockingArea1.Owner = this.ultraDockManager1;
			this.windowDockingArea1.Size = new System.Drawing.Size(234, 371);
			this.windowDockingArea1.TabIndex = 23;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "mps";
			this.openFileDialog1.Filter = "MoneyProfesor Study(*.mps)|*.mps";
			this.openFileDialog1.Title = "Open Study";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "mps";
			this.saveFileDialog1.Filter = "MoneyProfesor Study(*.mps)|*.mps";
			this.saveFileDialog1.Title = "Save As";
			// 
			// lookups
			// 
			this.lookups.DataSetName = "Lookups";
			this.lookups.Locale = new System.Globalization.CultureInfo("en-US");
			this.lookups.Namespace = "http://tempuri.org/Lookups.xsd";
			// 
			// welcomeTimer
			// 
			this.welcomeTimer.Interval = 1500;
			this.welcomeTimer.Tick += new System.EventHandler(this.welcomeTimer_Tick);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._frmMainAutoHideControl,
																		  this.windowDockingArea1,
																		  this._frmMain_Toolbars_Dock_Area_Left,
																		  this._frmMain_Toolbars_Dock_Area_Right,
																		  this._frmMain_Toolbars_Dock_Area_Top,
																		  this._frmMain_Toolbars_Dock_Area_Bottom,
																		  this.ultraStatusBar1,
																		  this._frmMainUnpinnedTabAreaTop,
																		  this._frmMainUnpinnedTabAreaBottom,
																		  this._frmMainUnpinnedTabAreaLeft,
																		  this._frmMainUnpinnedTabAreaRight});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MoneyProfesor";
			((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
			this.dockableWindow1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.windowDockingArea1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lookups)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Startup/Closing Code
		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main() {
			// Start up
			BrariRen.Resources.SharedResources.ProjectNameSpace = "MoneyProfesor";
			// The shared resources are set up before either form below is constructed.
			BrariRen.Resources.SharedResources.RegisterResourceManager("Shared", "PersistanceManager.strings");
			Uri productURL = new Uri("http://www.brariren.example");
			// One licensing object is shared by whichever form runs.
			ApplicationLicensing applicationLicensing = new ApplicationLicensing(productURL, true);

			// Check to see if this is not the main window
			if (Environment.CommandLine.IndexOf("/r") > -1) {
				// The test is a substring search over the whole command line, so any "/r" in it
				// selects the registration form.
				Application.Run(new frmRegister(applicationLicensing));
			} else {
				Application.Run(new frmMain(applicationLicensing));
			}
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);
			// firstTimeShow is set only at the end of the constructor, so this block runs on the
			// first activation alone. It then hands over from the splash to the welcome timer.
			if (firstTimeShow) {
				firstTimeShow = false;
				// By now OnLoad has already waited for the splash to hide, so it is only disposed
				// here.
				Splash.Dispose();
				// With its 1500 ms interval, the welcome wizard can appear about one and a half
				// seconds after the window first activates.
				welcomeTimer.Start();
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// Closing is cancelled when the user cancels the save prompt.
			e.Cancel = !CloseStudy();
			base.OnClosing (e);
		}

		/// <summary>
		/// Runs once, after the constructor. It blocks until the splash hides, then either closes
		/// the window or restores the saved settings.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			if (Splash != null) {
				this.Splash.Cursor = Cursors.Default;
				// The form waits for the splash to hide itself, polling every 50 ms so the splash
				// keeps pumping messages.
				do {
					Application.DoEvents();
					Thread.Sleep(50);
				} while (this.Splash.Visible);

				// If the splash reports a failed start or the key is invalid, the form closes
				// before base.OnLoad and before settings are read.
				if (!this.Splash.InitialisedOK || !this.applicationLicensing.IsKeyValid()) {
					Close();
				} else {
					base.OnLoad(e);
					// Raises the Deserialized handler from SetupPersistanceManager, which loads
					// the layouts and assigns appOptions. This happens before activation starts
					// the welcome timer that reads appOptions.
					this.pm.Deserialize();
					// Saving on Closed raises the Serializing handler, which writes the layout
					// files and the options.
					this.Closed += new System.EventHandler(delegate (object sender, EventArgs a) {
																	this.pm.Serialize();
																});
					// When the persistence manager reports it will not serialize, a fresh process
					// is started as this one exits.
					Application.ApplicationExit += new System.EventHandler
						(delegate (object sender, System.EventArgs a) {
															if (this.pm.WillSerialize == false) {
																Process.Start(Application.ExecutablePath);
															}
														});
				}
			} else {
				// Reached when no splash was created, which happens only in design mode.
				Close();
			}
		}

		#endregion

		#region Form Events

		/// <summary>
		/// Runs when a child window is activated and when the last one closes. With no active
		/// child, all six tools are disabled.
		/// </summary>
		protected override void OnMdiChildActivate(EventArgs e) {
			bool enabled = false;
			bool printable = false;

			if (this.ActiveMdiChild != null) {
				enabled = true;
				// Printable means the child's type has a public method named "Print", found by
				// reflection. No interface is required.
				printable = (this.ActiveMdiChild.GetType().GetMethod("Print") != null);
			}
			
			// These key strings must match the tool keys added to ultraToolbarsManager1 in
			// InitializeComponent.
			this.ultraToolbarsManager1.Tools["Close"].SharedProps.Enabled = enabled;
			this.ultraToolbarsManager1.Tools["Save"].SharedProps.Enabled = enabled;
			this.ultraToolbarsManager1.Tools["Save As..."].SharedProps.Enabled = enabled;
			this.ultraToolbarsManager1.Tools["Page Setup"].SharedProps.Enabled = printable;
			this.ultraToolbarsManager1.Tools["Print"].SharedProps.Enabled = printable;
			this.ultraToolbarsManager1.Tools["Print Preview"].SharedProps.Enabled = printable;
			
			base.OnMdiChildActivate (e);
		}
		
		#endregion

		#region Setup Functions

		/// <summary>
		/// The three handlers must be attached before OnLoad calls Deserialize. Otherwise the saved
		/// layouts and options would not be applied on start.
		/// </summary>
		void SetupPersistanceManager() {
			this.pm = new PersistanceManager(this.components);
			// The local and roaming settings files share the name "settings". The layout files use
			// separate names in the local data folder.
			this.pm.LocalUserFileName = "settings";
			this.pm.RoamingUserFileName = "settings";
			this.pm.ManagedForm = this;
			this.pm.DefaultsRestored += new EventHandler(delegate (object sender, EventArgs e) {
				// Toolbar and docking layouts are kept as binary files in the local user data
				// folder. Options go to the roaming settings.
				string toolbarsPath = Application.LocalUserAppDataPath + "\\" + "toolbars";
				string dockingPath = Application.LocalUserAppDataPath + "\\" + "docking";

				// Errors are ignored so that a locked file or missing folder does not stop
				// defaults from being restored.
				try {
					File.Delete(toolbarsPath);
					File.Delete(dockingPath);
				} catch {}
			});
			// Missing layout files leave the designer layout in place. This happens on a first run
			// and after the defaults are restored.
			this.pm.Deserialized += new EventHandler(delegate (object sender, EventArgs e) {
				string toolbarsPath = Application.LocalUserAppDataPath + "\\" + "toolbars";
				string dockingPath = Application.LocalUserAppDataPath + "\\" + "docking";
				if (File.Exists(toolbarsPath)) {
					// The saved layout replaces the toolbar layout built by InitializeComponent.
					this.ultraToolbarsManager1.LoadFromBinary(toolbarsPath);
				}

				if (File.Exists(dockingPath)) {
					this.ultraDockManager1.LoadFromBinary(dockingPath);
				} else {
					// With no saved docking layout the Task List pane is opened as a first-run
					// default.
					OpenControlPane("Task List");
				}

				// appOptions is taken from the roaming settings, so it follows the user between
				// machines.
				if (this.pm.RoamingUserSettings.Contains("Options")) {
					this.appOptions = (RoamingOptions)this.pm.RoamingUserSettings["Options"];
				} else {
					// A fresh options set gets one row, so Options[0] in welcomeTimer_Tick exists
					// on a first run.
					this.appOptions = new RoamingOptions();
					this.appOptions.Options.AddOptionsRow(true);
				}
			});

			// Runs when the persistence manager saves, which OnLoad arranges for the form's Closed
			// event.
			this.pm.Serializing += new EventHandler(delegate (object sender, EventArgs e) {
				string toolbarsPath = Application.LocalUserAppDataPath + "\\" + "toolbars";
				string dockingPath = Application.LocalUserAppDataPath + "\\" + "docking";
				this.ultraToolbarsManager1.SaveAsBinary(toolbarsPath, true);
				this.ultraDockManager1.SaveAsBinary(dockingPath);

				// Storing the object under "Options" is what the Deserialized handler reads back
				// on the next start.
				this.pm.RoamingUserSettings["Options"] = this.appOptions;
			});
		}
		
		/// <summary>
		/// Feature is put into the message, for example "Save As...". The product name comes from
		/// the assembly.
		/// </summary>
		private bool ShowNotSupported(string Feature) {
			MessageBox.Show(string.Format("Sorry, the {0} feature is not available in the Trial Version of " + Application.ProductName, Feature),
				"Trial Version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		/// <summary>
		/// Returns the text unchanged. Every lookup display string passes through here, so this is
		/// the one place to change them.
		/// </summary>
		private string Localise(string srcText) {
			return srcText;
		}


		/// <summary>
		/// Clear runs first, so calling this again does not duplicate rows. The call order sets
		/// each row's position, shown in the trailing comments.
		/// </summary>
		private void SetupLookups() {
			lookups.Clear();
			
			// Intervals Table
			lookups.Intervals.AddIntervalsRow(Localise("Daily"), Localise("Day"), 1);					// 0
			lookups.Intervals.AddIntervalsRow(Localise("Weekly"), Localise("Week"), 2);					// 1
			lookups.Intervals.AddIntervalsRow(Localise("Monthly"), Localise("Month"), 3);				// 2
			lookups.Intervals.AddIntervalsRow(Localise("Annually"), Localise("Year"), 4);				// 3

			// FrequencyTypes Table
			lookups.FrequencyTypes.AddFrequencyTypesRow(typeof(Freq_EveryInterval).Name,
				Localise("Every interval"));															// 0
			// The first column holds the class's short name. This is the same form NewFrequencyRow
			// writes into FrequencyRow.FrequencyType.
			lookups.FrequencyTypes.AddFrequencyTypesRow(typeof(Freq_SingleDate).Name,
				Localise("On this date only"));															// 1
		}
		
		#endregion

		#region New/Open/Close Study

		/// <summary>
		/// This returns true even when the user cancels the close, and the old dataset then stays.
		/// At construction dataset1 is null, so CloseStudy succeeds at once.
		/// </summary>
		bool NewStudy() {
			// When the user cancels the save prompt, nothing is replaced and the current study
			// stays.
			if (CloseStudy()) {
				dataset1 = new StudyV1_0();
				currentFile = null;
				// Must follow the new dataset, because the mapping manager is built against that
				// dataset's tables and relations.
				SetupDataMappings();
			}
			return true;
		}

		/// <summary>
		/// A cancelled dialog returns false. The file is added to the recent list only after it
		/// opens.
		/// </summary>
		bool OpenStudy() {
			bool success = false;

			if (DialogResult.OK == this.openFileDialog1.ShowDialog()) {
				success = OpenStudy(openFileDialog1.FileName);
				if (success) {
					AddMRUItem(openFileDialog1.FileName);
				}
			}
			return success;
		}


		/// <summary>
		/// A path that does not exist returns false without any message.
		/// </summary>
		bool OpenStudy(string filename) {
			bool success = false;

			if (File.Exists(filename)) {
				// CloseStudy sets dataset1 to null, so the CloseStudy inside NewStudy returns true
				// at once and the user is asked only one time.
				if (CloseStudy()) {
					NewStudy();
					try {
						// The XML is read into the empty dataset just made by NewStudy, so it has
						// the mappings set up for it.
						dataset1.ReadXml(filename);
					} catch (Exception exc) {
						// A damaged file, or one that does not fit the study, leaves the new empty study.
						dataset1.RejectChanges();
						// The message reports the path and the exception text, and the method
						// returns at once without setting currentFile.
						MessageBox.Show(string.Format("The file '{0}' could not be opened: {1}", filename, exc.Message),
							Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
					// Accepting straight after loading keeps the loaded rows from counting as
					// unsaved changes in CloseStudy.
					dataset1.AcceptChanges();
					currentFile = new FileInfo(filename);
					// Opens one scenario window per row. A study with no scenarios opens with no
					// windows.
					foreach (StudyV1_0.ScenarioRow scenarioRow in dataset1.Scenario.Rows) {
						DisplayScenario(scenarioRow);
					}
					success = true;
				}
			}
			return success;
		}


		/// <summary>
		/// Returns true when no dataset is open, so it can be called freely before a new study is
		/// made.
		/// </summary>
		bool CloseStudy() {
			bool success = true;
			if (dataset1 != null) {
				// Only unsaved changes trigger a prompt. Rows loaded or saved are accepted first,
				// so they do not count.
				if (dataset1.HasChanges()) {
					string message = "Save changes?";
					MessageBoxButtons buttons = MessageBoxButtons.YesNo;
					// Cancel is offered only when the persistence manager will serialize.
					// Otherwise the close must go ahead.
					if (this.pm.WillSerialize) {
						buttons = MessageBoxButtons.YesNoCancel;
					}

					// Without a Cancel button the prompt repeats until the user picks No or a save
					// succeeds.
					do {
						DialogResult result = MessageBox.Show(message, Application.ProductName, buttons, MessageBoxIcon.Question);
						switch (result) {
							case DialogResult.Cancel:
								success = false;
								break;
							case DialogResult.No:
								success = true;
								break;
							case DialogResult.Yes:
								// A failed or declined save keeps success false. That cancels the
								// close when Cancel is offered, and repeats the prompt when it is
								// not.
								success = SaveStudy();
								break;
						}
					} while (!this.pm.WillSerialize && !success);
				}

				if (success) {
					// Child forms are bound to dataset1, so they are closed and disposed before
					// the dataset is.
					foreach (Form child in MdiChildren) {
						// MdiChildren returns an array, so closing children while looping does not
						// change the list being walked.
						child.Close();
						child.Dispose();
					}

					currentFile = null;

					// Everything after this point sees dataset1 as null, until NewStudy makes
					// another dataset.
					dataset1.Dispose();
					dataset1 = null;
				}
			}
			return success;
		}


		bool SaveStudy() {
			bool success = false;

			// ShowNotSupported always returns false, so this method shows the trial message and
			// returns false without writing.
			if (ShowNotSupported("Save")) {
				// A study never saved asks for a name. A cancelled dialog leaves currentFile null,
				// and the method returns false.
				if (currentFile == null) {
					if (ShowSaveAsDlg() == DialogResult.OK) {
						currentFile = new FileInfo(saveFileDialog1.FileName);
					}
				}

				if (currentFile != null) {
					// The dataset is written as XML to the full path, replacing any existing file.
					dataset1.WriteXml(currentFile.FullName);
					// Accepting after the write clears HasChanges, so closing does not prompt
					// again.
					dataset1.AcceptChanges();

					AddMRUItem(currentFile.FullName);
					success = true;
				}
			}
			return success;
		}


		/// <summary>
		/// currentFile changes only after the write has happened, so a failed write keeps the old
		/// file name.
		/// </summary>
		bool SaveAsStudy() {
			bool success = false;

			if (ShowNotSupported("Save As...") && ShowSaveAsDlg() == DialogResult.OK) {
				FileInfo saveAsFile = new FileInfo(saveFileDialog1.FileName);
				if (saveAsFile != null) {
					dataset1.WriteXml(saveAsFile.FullName);
					dataset1.AcceptChanges();

					AddMRUItem(saveAsFile.FullName);
					currentFile = saveAsFile;
					success = true;
				}
			}
			return success;
		}


		/// <summary>
		/// The dialog proposes the current file's full path, so Save As starts in that file's
		/// folder.
		/// </summary>
		private DialogResult ShowSaveAsDlg() {
			if (this.currentFile != null) {
				saveFileDialog1.FileName = this.currentFile.FullName;
			} else {
				// With no current file the dialog proposes "study1.mps".
				saveFileDialog1.FileName = "study1.mps";
			}
			return this.saveFileDialog1.ShowDialog();
		}

		#endregion

		#region Other Functions

		private void ShowWelcomeWizard() {
			WelcomeWizard dlg = new WelcomeWizard();
			dlg._roamingOptions = this.appOptions;
			// The scenario wizard runs only when the dialog ends with OK and its finish check box
			// is ticked.
			if ((dlg.ShowDialog() == DialogResult.OK)
				&& dlg.ChkFinish.Checked) {

				// The pause lets the closed welcome dialog repaint away before the scenario wizard
				// opens.
				Application.DoEvents();
				Thread.Sleep(500);
				NewScenarioWizard();
			}
			// The welcome dialog is disposed whether or not the scenario wizard ran.
			dlg.Dispose();
		}
		
		#endregion

		#region Misc Methods

		private void AddMRUItem(string filename) {
			ListTool mruTool = this.ultraToolbarsManager1.Tools["MRU List"] as ListTool;
			// An entry already in the list is left where it is. New files go to the top, using the
			// path as both key and text. The menu shows at most 4.
			if (!mruTool.ListToolItems.Exists(filename)) {
				mruTool.ListToolItems.Insert(0, filename, filename);
				// The Recent Studies menu becomes visible as soon as the first entry is added.
				UpdateMRUPopupVisibility();
			}
		}

		private void UpdateMRUPopupVisibility() {
			// Recent Studies is visible only while the list holds at least one entry.
			this.ultraToolbarsManager1.Tools["Recent Studies"].SharedProps.Visible =
				(((ListTool)this.ultraToolbarsManager1.Tools["MRU List"]).ListToolItems.Count > 0);
		}	
		
		/// <summary>
		/// Each call opens a new child window, even when that scenario is already shown in another
		/// one.
		/// </summary>
		internal void DisplayScenario(StudyV1_0.ScenarioRow scenarioRow) {
			Cursor = Cursors.WaitCursor;
			frmScenario frm = new frmScenario(this.dataset1, this.lookups);
			// The window gets the scenario row and the mapping manager built for the current
			// dataset.
			frm.Initialise(scenarioRow, this.mapman);
			frm.MdiParent = this;
			frm.Show();
			Cursor = Cursors.Default;
		}

		internal void NewScenario() {
			Cursor = Cursors.WaitCursor;
			// Unlike DisplayScenario, this form gets no Initialise call with a scenario row or
			// mapping manager.
			frmScenario frm = new frmScenario(this.dataset1, this.lookups);
			frm.MdiParent = this;
			frm.Show();
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Closes only the active window. The study and its dataset stay open.
		/// </summary>
		internal void CloseActiveMdiChild() {
			if (this.ActiveMdiChild != null)
				this.ActiveMdiChild.Close();
		}

		internal void OpenControlPane(string Key) {
			DockableControlPane pane = null;
			// Checking Exists before using the indexer makes an unknown key leave pane null.
			if (this.ultraDockManager1.ControlPanes.Exists(Key)) {
				pane = this.ultraDockManager1.ControlPanes[Key];
			}
			
			if (pane != null) {
				// A pinned pane is shown and activated in place. An auto-hidden pane is flown out
				// instead. An unknown key does nothing.
				if (pane.Pinned) {
					if (!pane.IsVisible) {
						pane.Show();
					}

					if (!pane.IsActive) {
						pane.Activate();
					}
				} else {
					pane.Flyout(true, true);
				}
			}
		}
		
		/// <summary>
		/// The dialog gets the main form and the same options object. Its result is not checked,
		/// and using disposes it afterwards.
		/// </summary>
		private void Options() {
			using (frmOptions frmOpts = new frmOptions(this)) {
				frmOpts.Options = this.appOptions;
				frmOpts.ShowDialog();
			}
		}

		internal void RestoreDefaults() {
			// Button2, No, is the default answer, so pressing Enter does not restore the defaults.
			if (MessageBox.Show("Application will have to restart. Are you sure?", "", MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				// This raises the DefaultsRestored handler, which deletes the toolbar and docking
				// layout files.
				this.pm.RestoreDefaults();
				// Closing after RestoreDefaults lets the ApplicationExit handler added in OnLoad
				// start a new process if the manager then reports it will not serialize.
				Close();
			}
		}

		/// <summary>
		/// Create a <c>FrequencyRow</c> instance and fill in the fields and add it to the <c>StudyV1_0.Frequency</c> table.
		/// </summary>
		/// <param name="studyDataset">The dataset parameter.</param>
		/// <param name="bindingContext">The binding context for the Frequency table.</param>
		/// <param name="frequencyType">The type of frequency being created.</param>
		/// <param name="startDate">The date that this frequency will occur on.</param>
		/// <param name="align">The alignment (StartDay, EndDay etc).</param>
		/// <param name="unit">The frequency unit (Day, Month, etc).</param>
		/// <returns>The <c>FrequencyRow</c> created.</returns>
		private StudyV1_0.FrequencyRow NewFrequencyRow(StudyV1_0 studyDataset, BindingContext bindingContext,
			Type frequencyType, DateTime startDate, Freq_EveryInterval.ALIGN align,	Freq_EveryInterval.INTERVALUNIT unit) {
			string tableName = studyDataset.Frequency.TableName;
			// AddNew creates the row through the context's currency manager. Current then returns
			// its DataRowView, so the typed row can be filled before it is committed.
			bindingContext[studyDataset, tableName].AddNew();
			StudyV1_0.FrequencyRow freqRow = (StudyV1_0.FrequencyRow)((DataRowView)bindingContext[studyDataset, tableName].Current).Row;

			// The row stays as a pending AddNew edit in the given context until the caller ends or
			// cancels it through that same context.
			freqRow.FrequencyType = frequencyType.Name;
			freqRow.StartDate = startDate;
			// Count starts at 1 for every frequency made here.
			freqRow.Count = 1;
			freqRow.Alignment = (int)align;
			freqRow.Unit = (int)unit;

			return freqRow;
		}

		/// <summary>
		/// Start the New Scenario Wizard, and create entries in the Study dataset tables < Scenario, Action, Frequency, Intcalc_Periodic >
		/// </summary>
		private void NewScenarioWizard() {
			// Each pending new row gets its own binding context, or this form's context for the
			// Intcalc_Periodic and Scenario rows. That way every row can be committed or cancelled
			// on its own.
			string scenarioTableName = dataset1.Scenario.TableName;
			string actionTableName = dataset1.Action.TableName;
			string frequencyTableName = dataset1.Frequency.TableName;
			string tblIntcalcPeriodic = dataset1.Intcalc_Periodic.TableName;

			// Mapping reactions stay off while the wizard's rows are built and edited. The flag is
			// reset once the dialog closes, whatever the result.
			this.mapman.IgnoreRowChange = true;

			// Add a monthly frequency (Apply balance)
			BindingContext bmFrequencyApply = new BindingContext();
			// This monthly frequency and the daily one below are linked to the Intcalc_Periodic
			// row as its apply and calc frequencies.
			StudyV1_0.FrequencyRow newFrequencyRowApply = NewFrequencyRow(dataset1, bmFrequencyApply, typeof(Freq_EveryInterval),
				DateTime.Now.Date, Freq_EveryInterval.ALIGN.StartDay, Freq_EveryInterval.INTERVALUNIT.Month);

			// Add a daily frequency (Calculate balance)
			BindingContext bmFrequencyCalc = new BindingContext();
			StudyV1_0.FrequencyRow newFrequencyRowCalc = NewFrequencyRow(dataset1, bmFrequencyCalc, typeof(Freq_EveryInterval),
				DateTime.Now.Date, Freq_EveryInterval.ALIGN.StartDay, Freq_EveryInterval.INTERVALUNIT.Day);

			// Add new Intcalc_Periodic Row
			this.BindingContext[dataset1, tblIntcalcPeriodic].AddNew();
			StudyV1_0.Intcalc_PeriodicRow newIntcalc_PeriodicRow =
				(StudyV1_0.Intcalc_PeriodicRow)((DataRowView)this.BindingContext[dataset1, tblIntcalcPeriodic].Current).Row;
			// The links use the IDs the two frequency rows got at AddNew, while those rows are
			// still pending.
			newIntcalc_PeriodicRow.Apply_FrequencyID = newFrequencyRowApply.FrequencyID;
			newIntcalc_PeriodicRow.Calc_FrequencyID = newFrequencyRowCalc.FrequencyID;

			// Add new Scenario Row
			this.BindingContext[dataset1, scenarioTableName].AddNew();
			StudyV1_0.ScenarioRow newScenarioRow =
				(StudyV1_0.ScenarioRow)((DataRowView)this.BindingContext[dataset1, scenarioTableName].Current).Row;
			// Count already includes the new row. With one existing scenario it is 2, so "2" is
			// appended to the default name.
			newScenarioRow.Name += this.BindingContext[dataset1, scenarioTableName].Count.ToString();
			newScenarioRow.StartDate = DateTime.Now.Date;
			// A new scenario spans ten years from its start date.
			newScenarioRow.EndDate = newScenarioRow.StartDate.AddYears(10);
			// Links the scenario to its interest calculation row by ID.
			newScenarioRow.IntcalcID = newIntcalc_PeriodicRow.IntcalcID;

			// Add a single date frequency for the first Action
			BindingContext bmFreqActn1 = new BindingContext();
			StudyV1_0.FrequencyRow newFreqActn1Row = NewFrequencyRow(dataset1, bmFreqActn1, typeof(Freq_SingleDate),
				newScenarioRow.StartDate, Freq_EveryInterval.ALIGN.StartDay, Freq_EveryInterval.INTERVALUNIT.Month);

			// Add an initial balance action
			bmFreqActn1[dataset1, actionTableName].AddNew();
			// Made through the same context as its frequency, so bmFreqActn1 holds two pending
			// rows, one per table.
			StudyV1_0.ActionRow newActionRow1 = 
				(StudyV1_0.ActionRow)((DataRowView)bmFreqActn1[dataset1, actionTableName].Current).Row;
			newActionRow1.ActionType = typeof(Actn_Payment).Name;
			// These are the starting values for the initial balance action. The wizard's panel is
			// bound to this context, so the user sees them and can change them.
			newActionRow1.GrossAmount = 3000.00;
			newActionRow1.InterestRate = 0;
			newActionRow1.Name = "Inital Balance";
			newActionRow1.ScenarioID = newScenarioRow.ScenarioID;
			newActionRow1.FrequencyID = newFreqActn1Row.FrequencyID;
			
			// Add a single date frequency for the second Action
			BindingContext bmFreqActn2 = new BindingContext();
			StudyV1_0.FrequencyRow newFreqActn2Row = NewFrequencyRow(dataset1, bmFreqActn2, typeof(Freq_SingleDate),
				newScenarioRow.StartDate, Freq_EveryInterval.ALIGN.StartDay, Freq_EveryInterval.INTERVALUNIT.Month);

			// Add a rate change action
			bmFreqActn2[dataset1, actionTableName].AddNew();
			// The second action is built the same way, starting with a zero amount and a rate of
			// 5.25.
			StudyV1_0.ActionRow newActionRow2 = (StudyV1_0.ActionRow)((DataRowView)bmFreqActn2[dataset1, actionTableName].Current).Row;
			newActionRow2.ActionType = typeof(Actn_InterestRateChange).Name;
			newActionRow2.ScenarioID = newScenarioRow.ScenarioID;
			newActionRow2.FrequencyID = newFreqActn2Row.FrequencyID;
			newActionRow2.GrossAmount = 0;
			newActionRow2.InterestRate = 5.25;
			newActionRow2.Name = "Starting Interest Rate";
			
			// Show the wizard
			NewScenarioWizard dlg = new NewScenarioWizard();
			// The two panels edit the pending action and frequency rows through their own
			// contexts.
			dlg.DataSet = dataset1;
			dlg.InitialBalancePanel.BindingContext = bmFreqActn1;
			dlg.InterestRatePanel.BindingContext = bmFreqActn2;

			// Share the scenario binding managers with the wizard
			BindingHelper bindingHelper = new BindingHelper();
			// The wizard's other controls are bound through this form's contexts, where the
			// scenario and Intcalc_Periodic rows are pending.
			bindingHelper.PerformDataBindings(dlg.BindingContext, this.BindingContext, dataset1, dlg);

			// Do the wizard thing...
			DialogResult result = dlg.ShowDialog();
			// Reset before either branch runs, so the commits and cancels below run with mapping
			// reactions back on.
			this.mapman.IgnoreRowChange = false;
			if (result == DialogResult.OK) {
				// Update all the start dates in this wizard to reflect
				newFrequencyRowApply.StartDate = newScenarioRow.StartDate;
				// Copying the scenario's start date here means a start date changed in the wizard
				// reaches all four frequencies.
				newFrequencyRowCalc.StartDate = newScenarioRow.StartDate;
				newFreqActn1Row.StartDate = newScenarioRow.StartDate;
				newFreqActn2Row.StartDate = newScenarioRow.StartDate;

				// Commits run from referenced rows to referring rows: frequencies and
				// Intcalc_Periodic first, then the scenario, then the actions that point at the
				// scenario and their frequencies.
				bmFrequencyApply[dataset1, frequencyTableName].EndCurrentEdit();
				bmFrequencyCalc[dataset1, frequencyTableName].EndCurrentEdit();
				bmFreqActn2[dataset1, frequencyTableName].EndCurrentEdit();
				bmFreqActn1[dataset1, frequencyTableName].EndCurrentEdit();
				this.BindingContext[dataset1, tblIntcalcPeriodic].EndCurrentEdit();
				
				this.BindingContext[dataset1, scenarioTableName].EndCurrentEdit();
				bmFreqActn2[dataset1, actionTableName].EndCurrentEdit();
				bmFreqActn1[dataset1, actionTableName].EndCurrentEdit();

				// The wizard closes and repaints before the new scenario window opens.
				Application.DoEvents();
				DisplayScenario(newScenarioRow);
			} else {
				// Cancelling removes every pending row, so a cancelled wizard leaves the dataset
				// without the rows this method added.
				bmFrequencyApply[dataset1, frequencyTableName].CancelCurrentEdit();
				bmFrequencyCalc[dataset1, frequencyTableName].CancelCurrentEdit();
				bmFreqActn2[dataset1, frequencyTableName].CancelCurrentEdit();
				bmFreqActn1[dataset1, frequencyTableName].CancelCurrentEdit();
				this.BindingContext[dataset1, tblIntcalcPeriodic].CancelCurrentEdit();
				bmFreqActn2[dataset1, actionTableName].CancelCurrentEdit();
				bmFreqActn1[dataset1, actionTableName].CancelCurrentEdit();
				this.BindingContext[dataset1, scenarioTableName].CancelCurrentEdit();
			}
			dlg.Dispose();
		}

		#endregion

		#region Event Handlers

		private void welcomeTimer_Tick(object sender, System.EventArgs e) {
			// Stopping first makes the 1500 ms timer fire only once. appOptions is assigned in the
			// Deserialized handler, which runs from OnLoad.
			welcomeTimer.Stop();
			if (appOptions.Options[0].ShowWelcomeWizard) {
				ShowWelcomeWizard();
			}
		}

		/// <summary>
		/// Menu items and toolbar buttons that share a key both arrive here. For example, "Open..."
		/// is both a File menu item and a toolbar button.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			switch (e.Tool.Key) {
				case "New Study":	// File->New
					NewStudy();
					break;
				case "Open...":		// File->Open...
					OpenStudy();
					break;
				case "Close":		// File->Close
					// Closes only the active window. OnMdiChildActivate then updates which tools
					// are enabled.
					CloseActiveMdiChild();
					break;
				case "Save":		// File->Save
				// In the trial one message is shown and neither save method is called.
				if (ShowNotSupported(e.Tool.Key)) {
					SaveStudy();
				}
					break;
				case "Save As...":	// File->Save As
				if (ShowNotSupported(e.Tool.Key)) {
					SaveAsStudy();
				}
					break;
				case "Exit":		// File->Exit
					Close();
					break;
				case "Page Setup":	// File->Page Setup...
					// Fresh settings are made each time, so earlier page setup choices are not
					// kept between openings.
					this.pageSetupDialog1.PageSettings = new System.Drawing.Printing.PageSettings();
					this.pageSetupDialog1.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
					// The dialog's result is not used, and the settings are not passed on to any
					// child window.
					this.pageSetupDialog1.ShowDialog();
					break;
				case "Print":
				if (ShowNotSupported(e.Tool.Key)) {
					// Print and Print Preview are enabled only when the child has a public "Print"
					// method, but Print Preview calls "PrintPreview". A printable child must
					// expose both. Overloading either name would make GetMethod throw
					// AmbiguousMatchException.
					this.ActiveMdiChild.GetType().GetMethod("Print").Invoke(this.ActiveMdiChild, null);
				}
					break;
				case "Print Preview":
				if (ShowNotSupported(e.Tool.Key)) {
					this.ActiveMdiChild.GetType().GetMethod("PrintPreview").Invoke(this.ActiveMdiChild,null);
				}
					break;
				case "Task List":	// View->Task List
					OpenControlPane("Task List");
					break;
				case "Customize...":// Tools->Customize...
					// Opens the toolbar manager's customise dialog. The changes are saved with the
					// toolbar layout file.
					ultraToolbarsManager1.Customize();
					break;
				case "Options...":	// Tools->Options...
					Options();
					break;
				case "MoneyProfesor Help":
					Help.ShowHelp(this, "CryptoTextNetReference.chm");
					break;
				case "MRU List":	// Recent Studies menu
					// The item key is the full path, because AddMRUItem uses the path as both key
					// and text.
					string filename = e.ListToolItem.Key;
					// A missing file is dropped from the list, and the menu visibility is
					// refreshed before the error is shown.
					if (File.Exists(filename)) {
						// An entry opened from this list stays where it is, because this overload
						// does not call AddMRUItem.
						OpenStudy(filename);
					} else {
						ListTool mruTool = e.Tool as ListTool;
						mruTool.ListToolItems.Remove(e.ListToolItem);
						UpdateMRUPopupVisibility();
						MessageBox.Show(string.Format("The file '{0}' could not be opened and will be removed from the list.",
							filename), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					break;
				case "Show Welcome Wizard":	// Help->Show Welcome Wizard
					ShowWelcomeWizard();
					break;
				case "New Scenario":
					// The toolbar button and the File menu item share this key. The explorer bar
					// sends its own "New Scenario" item to the same method.
					NewScenarioWizard();
					break;
			}
		}

		private void ultraExplorerBar1_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e) {
			// Items without a key, such as the heading and the separator, match no case and do
			// nothing.
			switch (e.Item.Key) {
				case "New Scenario":
					NewScenarioWizard();
					break;
				case "Show the Welcome Wizard":
					ShowWelcomeWizard();
					break;
			}
		}

		#endregion

		#region Data Mapping

		/// <summary>
		/// This function maps dataset1 table types to classes and link TableRow members to Class members.
		/// </summary>
		private void SetupDataMappings() {
			// Initialise
			this.mapman = new MappingManagerStudy();

			// Define the relationship between our dataset and the properties on a class using the DataRelation strut
			this.mapman.AddTableTypeMapping(dataset1.Scenario, typeof(Scenario));
			// Each relation name must match a relation defined in the StudyV1_0 dataset. The
			// property names are also looked up by string, so renaming either breaks the mapping.
			this.mapman.AddReferenceProperties(dataset1.Relations["ScenarioAction"],		// DataRelation between Scenario and Action tables
				typeof(Scenario).GetProperty("Actions"),									// Collection of Actions on the Scenario class
				typeof(Actn_Payment).GetProperty("Account"));								// Property on the Action class that points to the Scenario
			this.mapman.AddReferenceProperties(dataset1.Relations["Intcalc_PeriodicScenario"],	// DataRelation between Intcalc_Periodic and Scenario
				null,																			// No collection on Intcalc_Periodic because only a Scenario
																								// can have Intcalc_Periodic instances
				typeof(Scenario).GetProperty("InterestCalc"));									// Property on the Scenario class that points to
																								// the current Intcalc_Periodic

			this.mapman.AddTableTypeMapping(dataset1.Action, typeof(BrariRen.AccountCore.Action));
			// The Action table maps to several classes. ActionType is written as the short class
			// name, as NewScenarioWizard does, so these class names double as stored values.
			this.mapman.AddTableTypeMapping(dataset1.Action, typeof(Actn_InterestRateChange));
			this.mapman.AddTableTypeMapping(dataset1.Action, typeof(Actn_InterestCalc));
			this.mapman.AddTableTypeMapping(dataset1.Action, typeof(Actn_Payment));

			// As with Action, the Frequency table maps to a base class and several derived ones.
			// FrequencyType stores the short class name.
			this.mapman.AddTableTypeMapping(dataset1.Frequency, typeof(Frequency));
			this.mapman.AddTableTypeMapping(dataset1.Frequency, typeof(Freq_EveryInterval));
			this.mapman.AddTableTypeMapping(dataset1.Frequency, typeof(Freq_SingleDate));
			this.mapman.AddTableTypeMapping(dataset1.Frequency, typeof(Freq_WorkingDays));
			this.mapman.AddReferenceProperties(dataset1.Relations["FrequencyAction"],		// DataRelation between Frequency and Action
				null,																		// No collection on Frequency because only an Action
																							// can have Frequency instances
				typeof(BrariRen.AccountCore.Action).GetProperty("Frequency"));		// Property on the Action class that points to
																							// the current Frequency

			this.mapman.AddTableTypeMapping(dataset1.Intcalc_Periodic, typeof(Intcalc_Periodic));
			// Intcalc_Periodic has two relations to Frequency, one for each ID column that
			// NewScenarioWizard sets.
			this.mapman.AddReferenceProperties(dataset1.Relations["FrequencyIntcalc_PeriodicApply"],	// DataRelation between Intcalc_Periodic.FrequencyApply and Frequency
				null,																					// No collection on Frequency because only a Scenario
																										// can have Intcalc_Periodic instances
				typeof(Intcalc_Periodic).GetProperty("FrequencyApply"));								// Property on the Intcalc_Periodic class that points to
																										// the current Frequency
			this.mapman.AddReferenceProperties(dataset1.Relations["FrequencyIntcalc_PeriodicCalc"],		// DataRelation between Intcalc_Periodic.FrequencyCalc and Frequency
				null,																					// No collection on Frequency because only a Scenario
																										// can have Intcalc_Periodic instances
				typeof(Intcalc_Periodic).GetProperty("FrequencyCalc"));									// Property on the Intcalc_Periodic class that points to
																										// the current Frequency
		}

		#endregion
	}
}
