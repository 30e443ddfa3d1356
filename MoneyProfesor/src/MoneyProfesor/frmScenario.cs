/*
 * Shows one scenario's account statement as a grid grouped by month, together with an
 * interest-rate graph that the user can draw on and a thumbnail of that graph. Initialise pulls
 * the scenario from the study's mapping manager, listens to its change notifications and builds a
 * GraphAdapter over graphEdit. Grid edits, context-menu commands, property dialogs, the date
 * editors and the graph all write changes back through the mapper. None of them rebuild the view
 * directly; they set a flag, and the Application.Idle handler later recalculates the statement,
 * rebuilds the MonthViewSummary rows bound to the grid, and redraws the graph and thumbnail. A
 * pending scroll-to-month request is handled on an idle pass when no rebuild is waiting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data; 
 
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;

using BrariRen.AccountCore;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;
using BrariRen.Data;
using BrariRen.Drawing;
using Infragistics.Win.Misc;

namespace MoneyProfesor
{
	/// <summary>
	/// Also acts as the grid's draw filter, so it can draw its own bottom line under month cells.
	/// </summary>
	public class frmScenario : System.Windows.Forms.Form, IUIElementDrawFilter
	{
		// Scenario
		private Scenario m_xScenario = new Scenario();
		private BrariRen.AccountCore.InterestCalculator m_xInterest = null;
		/// <summary>
		/// Passed to the property dialogs and the overview dialog.
		/// </summary>
		private StudyV1_0 m_xStudy;
		private Lookups m_xLookups;
		
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label labGridHeading;
		private System.Windows.Forms.Label labTotal;
		private GroupContainer groupContainerInterestGraphBorder;
		internal BrariRen.Drawing.GraphEdit graphEdit;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
		/// <summary>
		/// Designer-created data set; its table schema supplies the column names used for index
		/// lookups, even after RefreshGrid rebinds the grid to a fresh MonthViewSummary.
		/// </summary>
		private MonthViewSummary m_xData;
		/// <summary>
		/// Per-event-type print settings read by IsIncludedInPrint; it stays empty unless
		/// InitialiseEventSettings runs.
		/// </summary>
		private ArrayList m_xActionVisibility = new ArrayList();
		private Infragistics.Win.Misc.UltraButton btnRaiseUpper;
		private Infragistics.Win.Misc.UltraButton btnLowerUpper;
		/// <summary>
		/// Set in OnLoad. The date editors' change handlers act only after that, so dates set in
		/// code before the form loads are not pushed to the mapper.
		/// </summary>
		private bool m_bLoaded = false;

		private System.Windows.Forms.ContextMenu contextMenuGrid;
		private System.Windows.Forms.MenuItem menuItemNewTransaction;
		private System.Windows.Forms.MenuItem menuItemNewRepeatingTransaction;
		private System.Windows.Forms.MenuItem menuItemNewInterest;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemProperties;
		
		/// <summary>
		/// Its ActionVisibility table decides which event types get grid rows. It is bound to
		/// ultraGrid2 in the "Items Visible" popup, so user toggles land here.
		/// </summary>
		private UserSettings m_xUserSettings;

		private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid2;
		private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer2;
		private BindingHelper m_xUserDataBinder;
		private ucEventEditorBase m_ucInlineEditor = new ucEventEditorBase();
		/// <summary>
		/// Cached index of the Total column within a child-band row; -1 until the first lookup.
		/// </summary>
		private int m_iCombinedColumnIndex = -1;
		/// <summary>
		/// Cached index of the hidden EventRef column, which holds the Event object for the row; -1
		/// until the first lookup.
		/// </summary>
		private int m_iTransactionColumnIndex = -1;
		/// <summary>
		/// Cell under the most recent mouse-down in the grid, for any button. The menu commands and
		/// ActivateUpdateEvent act on it.
		/// </summary>
		private UltraGridCell m_xCellRightClicked = null;
		private MappingManagerStudy m_xMapper;
		/// <summary>
		/// Kept as a field so Dispose can remove exactly this delegate from the mapper.
		/// </summary>
		private MappedObjectChangedEventHandler m_xMappedObjectChanged;
		private System.Windows.Forms.Panel pnlHeading;
		private System.Windows.Forms.Panel panel1up;
		private System.Windows.Forms.PictureBox pictureBoxThumbnail;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtStart;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtEnd;
		private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButtonShowGraphEdit;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4lr;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Set by RequestTransactionRegeneration, cleared by UpdateTransactionsAndTotals; several
		/// requests before the next idle pass cause one rebuild.
		/// </summary>
		private bool m_bStatementRegenRequired =  false;
		private System.Windows.Forms.Label label1;
		private GraphAdapter m_xGraphAdapter;
		private System.Windows.Forms.Panel panel3;
		private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownChangeInterestSettings;
		private System.Windows.Forms.Label label4;
		private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButton1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		/// <summary>
		/// Month text in Month() format; empty means no scroll is pending.
		/// </summary>
		private string _sScrollToMonthRequired = string.Empty;
		/// <summary>
		/// Cell editor for amount rows; created in InitialiseEditors and assigned per row in
		/// InitializeRow.
		/// </summary>
		private Infragistics.Win.EmbeddableEditorBase ultraCurrencyEditor = null;
		private Infragistics.Win.EmbeddableEditorBase ultraPercentageEditor = null;

		public frmScenario(StudyV1_0 study, Lookups lookups)
		{
			m_xStudy = study;
			m_xLookups = lookups;
			// The editors must exist before rows are initialised, because the InitializeRow
			// handler assigns them to cells.
			InitialiseEditors();
			m_xUserDataBinder = new BindingHelper();
			InitializeComponent();
			// Must follow InitializeComponent, which creates m_xUserSettings.
			InitialiseUserSettings();
			InitialiseDrawFilter();
			this.Controls.Add(m_ucInlineEditor);
			m_ucInlineEditor.Visible = false;
			// Each label's designer text is a format template. It is moved into Tag and the label
			// is blanked until RefreshGrid fills the template with real values.
			this.labGridHeading.Tag = this.labGridHeading.Text;
			this.labGridHeading.Text = "";
			this.ultraLabel1.Tag = this.ultraLabel1.Text;
			this.ultraLabel1.Text = "";
			this.labTotal.Tag = this.labTotal.Text;
			this.labTotal.Text = "";
			InitialiseGraphEvents();
		}

		/// <summary>
		/// Builds the control tree and the grid layout: a MonthView parent band whose child band,
		/// MonthViewSummaryItem, holds Total, Date, Event and Balance. It wires every handler as a
		/// lambda. InitializeRow gives rate-change rows the percent editor and other rows the
		/// currency editor. AfterCellUpdate writes an edited amount or rate back to the creating
		/// action. BeforeEnterEditMode allows editing only in the Total column. MouseDown records
		/// the cell and shows the context menu on a right click. The date editors push the new
		/// dates. Graph MouseUp commits the drawn rates. Load subscribes OnApplicationIdle to
		/// Application.Idle.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmScenario));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ActionVisibility", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TypeHashCode");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VisibleOnPrint");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VisibleOnScreen");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand17 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MonthView", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MonthID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Month");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MonthViewSummaryItem");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand24 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MonthViewSummaryItem", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Total");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Event");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SummaryItemID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventRef");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MonthID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Balance");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout1 = new Infragistics.Win.UltraWinGrid.UltraGridLayout();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.ultraDropDownButton1 = new Infragistics.Win.Misc.UltraDropDownButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer();
			this.ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.m_xUserSettings = new UserSettings();
			this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.m_xData = new MonthViewSummary();
			this.labGridHeading = new System.Windows.Forms.Label();
			this.groupContainerInterestGraphBorder = new GroupContainer();
			this.btnLowerUpper = new Infragistics.Win.Misc.UltraButton();
			this.btnRaiseUpper = new Infragistics.Win.Misc.UltraButton();
			this.graphEdit = new BrariRen.Drawing.GraphEdit();
			this.labTotal = new System.Windows.Forms.Label();
			this.ultraPopupControlContainer2 = new Infragistics.Win.Misc.UltraPopupControlContainer();
			this.contextMenuGrid = new System.Windows.Forms.ContextMenu();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemNewTransaction = new System.Windows.Forms.MenuItem();
			this.menuItemNewRepeatingTransaction = new System.Windows.Forms.MenuItem();
			this.menuItemNewInterest = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemProperties = new System.Windows.Forms.MenuItem();
			this.pnlHeading = new System.Windows.Forms.Panel();
			this.panel1up = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.ultraDropDownChangeInterestSettings = new Infragistics.Win.Misc.UltraDropDownButton();
			this.label4 = new System.Windows.Forms.Label();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.ultraDropDownButtonShowGraphEdit = new Infragistics.Win.Misc.UltraDropDownButton();
			this.dtStart = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dtEnd = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
			this.panel4lr = new System.Windows.Forms.Panel();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_xUserSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_xData)).BeginInit();
			this.groupContainerInterestGraphBorder.SuspendLayout();
			this.pnlHeading.SuspendLayout();
			this.panel1up.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEnd)).BeginInit();
			this.panel4lr.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMain.Controls.Add(this.ultraDropDownButton1);
			this.pnlMain.Controls.Add(this.ultraGrid1);
			this.pnlMain.Controls.Add(this.labGridHeading);
			this.pnlMain.Controls.Add(this.ultraGrid2);
			this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlMain.Location = new System.Drawing.Point(8, 4);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(470, 172);
			this.pnlMain.TabIndex = 4;
			// 
			// ultraDropDownButton1
			// 
			appearance1.Image = 0;
			this.ultraDropDownButton1.Appearance = appearance1;
			this.ultraDropDownButton1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.ultraDropDownButton1.ImageList = this.imageList1;
			this.ultraDropDownButton1.Location = new System.Drawing.Point(350, 0);
			this.ultraDropDownButton1.Name = "ultraDropDownButton1";
			this.ultraDropDownButton1.PopupItemKey = "ultraGrid2";
			this.ultraDropDownButton1.PopupItemProvider = this.ultraPopupControlContainer1;
			this.ultraDropDownButton1.Size = new System.Drawing.Size(109, 23);
			this.ultraDropDownButton1.TabIndex = 4;
			this.ultraDropDownButton1.Text = "Items Visible";
			this.ultraDropDownButton1.Click += new System.EventHandler((object sender, System.EventArgs e) => {
				ultraDropDownButton1.DropDown();
			});
			this.ultraDropDownButton1.ClosedUp += new System.EventHandler((object sender, System.EventArgs e) => {
				RequestTransactionRegeneration();
			});
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream"));
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// ultraPopupControlContainer1
			// 
			this.ultraPopupControlContainer1.PopupControl = this.ultraGrid2;
			// 
			// ultraGrid2
			// 
			this.ultraGrid2.DataSource = this.m_xUserSettings.ActionVisibility;
			appearance2.BorderColor = System.Drawing.Color.White;
			this.ultraGrid2.DisplayLayout.Appearance = appearance2;
			ultraGridBand3.ColHeadersVisible = false;
			ultraGridColumn11.Hidden = true;
			ultraGridColumn12.RowLayoutColumnInfo.AllowCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridColumn12.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn12.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(150, 0);
			ultraGridColumn13.Hidden = true;
			ultraGridColumn14.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(20, 0);
			ultraGridBand3.Columns.Add(ultraGridColumn11);
			ultraGridBand3.Columns.Add(ultraGridColumn12);
			ultraGridBand3.Columns.Add(ultraGridColumn13);
			ultraGridBand3.Columns.Add(ultraGridColumn14);
			ultraGridBand3.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridBand3.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			ultraGridBand3.RowLayoutLabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridBand3.UseRowLayout = true;
			this.ultraGrid2.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.ultraGrid2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ultraGrid2.Location = new System.Drawing.Point(504, 160);
			this.ultraGrid2.Name = "ultraGrid2";
			this.ultraGrid2.Size = new System.Drawing.Size(192, 88);
			this.ultraGrid2.TabIndex = 4;
			this.ultraGrid2.Visible = false;
			// 
			// m_xUserSettings
			// 
			this.m_xUserSettings.DataSetName = "UserSettings";
			this.m_xUserSettings.Locale = new System.Globalization.CultureInfo("en-US");
			this.m_xUserSettings.Namespace = "http://tempuri.org/UserSettings.xsd";
			// 
			// ultraGrid1
			// 
			this.ultraGrid1.DataSource = this.m_xData.MonthView;
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.BorderAlpha = Infragistics.Win.Alpha.Transparent;
			this.ultraGrid1.DisplayLayout.Appearance = appearance3;
			ultraGridBand17.ColHeadersVisible = false;
			ultraGridColumn15.Hidden = true;
			ultraGridColumn29.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn29.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(400, 0);
			ultraGridBand17.Columns.Add(ultraGridColumn15);
			ultraGridBand17.Columns.Add(ultraGridColumn29);
			ultraGridBand17.Columns.Add(ultraGridColumn30);
			appearance4.BackColor = System.Drawing.Color.White;
			appearance4.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			appearance4.BorderColor = System.Drawing.Color.White;
			ultraGridBand17.Override.CellAppearance = appearance4;
			ultraGridBand17.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridBand17.UseRowLayout = true;
			ultraGridBand24.ColHeadersVisible = false;
			appearance5.TextHAlign = Infragistics.Win.HAlign.Right;
			ultraGridColumn31.CellAppearance = appearance5;
			ultraGridColumn31.Header.VisiblePosition = 2;
			ultraGridColumn31.MinWidth = 90;
			ultraGridColumn31.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn31.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.EditButton;
			ultraGridColumn31.Width = 90;
			ultraGridColumn32.Header.VisiblePosition = 0;
			ultraGridColumn32.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn32.Width = 80;
			ultraGridColumn33.Header.VisiblePosition = 1;
			ultraGridColumn33.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn33.Width = 120;
			ultraGridColumn34.Hidden = true;
			ultraGridColumn35.Hidden = true;
			ultraGridColumn36.Hidden = true;
			appearance6.TextHAlign = Infragistics.Win.HAlign.Right;
			ultraGridColumn37.CellAppearance = appearance6;
			ultraGridColumn37.RowLayoutColumnInfo.LabelPosition = Infragistics.Win.UltraWinGrid.LabelPosition.None;
			ultraGridColumn37.Width = 90;
			ultraGridBand24.Columns.Add(ultraGridColumn31);
			ultraGridBand24.Columns.Add(ultraGridColumn32);
			ultraGridBand24.Columns.Add(ultraGridColumn33);
			ultraGridBand24.Columns.Add(ultraGridColumn34);
			ultraGridBand24.Columns.Add(ultraGridColumn35);
			ultraGridBand24.Columns.Add(ultraGridColumn36);
			ultraGridBand24.Columns.Add(ultraGridColumn37);
			ultraGridBand24.UseRowLayout = true;
			this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand17);
			this.ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand24);
			this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ultraGrid1.DisplayLayout.InterBandSpacing = 4;
			this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.ultraGrid1.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraGridLayout1.InterBandSpacing = 1;
			this.ultraGrid1.Layouts.Add(ultraGridLayout1);
			this.ultraGrid1.Location = new System.Drawing.Point(0, 24);
			this.ultraGrid1.Name = "ultraGrid1";
			this.ultraGrid1.Size = new System.Drawing.Size(468, 146);
			this.ultraGrid1.TabIndex = 3;
			this.ultraGrid1.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler((object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e) => {
				if(e.Row.Band == this.ultraGrid1.DisplayLayout.Bands[1])
				{
					int indexOfEvt = GetTransactionColumnIndexInBand(e.Row.Cells);
					object cellVal = e.Row.Cells[indexOfEvt].Value;
					UltraGridCell cell = e.Row.Cells[GetCombinedColumnIndexInBand(e.Row.Cells)];
					if(cellVal is Evt_InterestRateChange) 
					{
						cell.Editor = this.ultraPercentageEditor;
					}
					else
					{
						cell.Editor = this.ultraCurrencyEditor;
					}
				}
			});
			this.ultraGrid1.DoubleClick += new System.EventHandler((object sender, System.EventArgs e) => {
					ActivateUpdateEvent();
			});
			this.ultraGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler((object sender, System.Windows.Forms.MouseEventArgs e) => {

					Point p = new Point(e.X, e.Y);

					Event xEvent = null;
					UIElement element = this.ultraGrid1.DisplayLayout.UIElement.ElementFromPoint(p);
					if (element == null)
					{
						return;
					}

					ClearCellRightClicked();

					UltraGridCell xCell = (UltraGridCell)element.GetContext(typeof(UltraGridCell));

					if (null != xCell)
					{
						m_xCellRightClicked = xCell;
					}

					if (e.Button != System.Windows.Forms.MouseButtons.Right)
					{
						return;
					}

					SetContextMenuOptions();

					if (xCell != null) 
					{
						this.ultraGrid1.Selected.Cells.Clear();
						xCell.Selected = true;

						xEvent = GetEventFromCell(xCell);

						menuItemDelete.Enabled = xEvent != null;
						menuItemProperties.Enabled = xEvent != null;
					}

					this.contextMenuGrid.Show(this.ultraGrid1, p);
				});
			this.ultraGrid1.AfterColRegionScroll += new Infragistics.Win.UltraWinGrid.ColScrollRegionEventHandler((object sender, Infragistics.Win.UltraWinGrid.ColScrollRegionEventArgs e) => {
				HideInlineEditor();
			});
			this.ultraGrid1.BeforeRowActivate += new Infragistics.Win.UltraWinGrid.RowEventHandler((object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e) => {
				e.Row.ExpandAll();
			});
			this.ultraGrid1.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler((object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e) => {
					object xObj = e.Cell.Row.Cells[GetTransactionColumnIndexInBand(e.Cell.Row.Cells)].Value;
					Evt_Payment xPaymentEvent = xObj as Evt_Payment;
					Evt_InterestRateChange xIRC = xObj as Evt_InterestRateChange;
					if (null != xPaymentEvent)
					{
						xPaymentEvent.CreatingAction.GrossAmount = Convert.ToDouble(e.Cell.Value);
						m_xMapper.PushData(xPaymentEvent.CreatingAction, true);
					}
					else if (null != xIRC)
					{
						Actn_InterestRateChange xIRChange = xIRC.CreatingAction as Actn_InterestRateChange;
						if (null != xIRChange)
						{
							xIRChange.InterestRate = Convert.ToDouble(e.Cell.Value);
							m_xMapper.PushData(xIRChange, true);
						}
					}
				});
			this.ultraGrid1.AfterRowRegionScroll += new Infragistics.Win.UltraWinGrid.RowScrollRegionEventHandler((object sender, Infragistics.Win.UltraWinGrid.RowScrollRegionEventArgs e) => {
				HideInlineEditor();
				if(e.RowScrollRegion.VisibleRows.Dirty)
				{
					Application.DoEvents();
				}
				
				foreach(VisibleRow row in e.RowScrollRegion.VisibleRows)
				{
					row.Row.ExpandAll();
				}
			});
			this.ultraGrid1.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler((object sender, System.ComponentModel.CancelEventArgs e) => {
				HideInlineEditor();
			});
			this.ultraGrid1.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler((object sender, System.ComponentModel.CancelEventArgs e) => {
					
					
					string columnTransactions = this.m_xData.SummaryItem.TotalColumn.ColumnName;

					if(this.ultraGrid1.ActiveCell.Column.Key == columnTransactions)
					{

						// Only want to be able to edit Transactions that will not also Apply Interest. 
						object xObj = this.ultraGrid1.ActiveCell.Row.Cells[GetTransactionColumnIndexInBand(this.ultraGrid1.ActiveCell.Row.Cells)].Value;
						Evt_InterestApply xIA = xObj as Evt_InterestApply;
						if (null != xIA)
						{
							e.Cancel = true;
						}
						else if (xObj is Evt_InterestCalc)
						{
							e.Cancel = true;
						}
					}
					else 
					{
						e.Cancel = true;
					}
				});
			// 
			// m_xData
			// 
			this.m_xData.DataSetName = "MonthViewSummary";
			this.m_xData.Locale = new System.Globalization.CultureInfo("en-US");
			this.m_xData.Namespace = "http://tempuri.org/MonthViewSummary.xsd";
			// 
			// labGridHeading
			// 
			this.labGridHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.labGridHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labGridHeading.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.labGridHeading.Name = "labGridHeading";
			this.labGridHeading.Size = new System.Drawing.Size(468, 24);
			this.labGridHeading.TabIndex = 5;
			this.labGridHeading.Text = "Schedule from {0} to {1} - {2}";
			this.labGridHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupContainerInterestGraphBorder
			// 
			this.groupContainerInterestGraphBorder.BackColor = System.Drawing.Color.White;
			this.groupContainerInterestGraphBorder.BorderColor = System.Drawing.Color.Gainsboro;
			this.groupContainerInterestGraphBorder.BorderCornerRadii = new System.Drawing.Size(0, 0);
			this.groupContainerInterestGraphBorder.BorderThickness = 1F;
			this.groupContainerInterestGraphBorder.Controls.Add(this.btnLowerUpper);
			this.groupContainerInterestGraphBorder.Controls.Add(this.btnRaiseUpper);
			this.groupContainerInterestGraphBorder.Controls.Add(this.graphEdit);
			this.groupContainerInterestGraphBorder.HeadingAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.groupContainerInterestGraphBorder.HeadingFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupContainerInterestGraphBorder.HeadingHeight = 24;
			this.groupContainerInterestGraphBorder.HeadingText = "Panel";
			this.groupContainerInterestGraphBorder.HeadingVisible = false;
			this.groupContainerInterestGraphBorder.Location = new System.Drawing.Point(88, 48);
			this.groupContainerInterestGraphBorder.Name = "groupContainerInterestGraphBorder";
			this.groupContainerInterestGraphBorder.Size = new System.Drawing.Size(448, 124);
			this.groupContainerInterestGraphBorder.TabIndex = 2;
			this.groupContainerInterestGraphBorder.Text = "groupContainer1";
			this.groupContainerInterestGraphBorder.Visible = false;
			appearance7.Image = resources.GetObject("appearance7.Image");
			this.btnLowerUpper.Appearance = appearance7;
			this.btnLowerUpper.ImageSize = new System.Drawing.Size(9, 6);
			this.btnLowerUpper.Location = new System.Drawing.Point(8, 96);
			this.btnLowerUpper.Name = "btnLowerUpper";
			this.btnLowerUpper.Size = new System.Drawing.Size(19, 19);
			this.btnLowerUpper.TabIndex = 8;
			this.btnLowerUpper.Click += new System.EventHandler((object sender, System.EventArgs e) => {
				double loweredMax = graphEdit.yAxisMaxData - 2.5;
				if(loweredMax > 0)
				{
					graphEdit.yAxisMaxData = loweredMax;
				}
			});
			appearance19.Image = resources.GetObject("appearance8.Image");
			this.btnRaiseUpper.Appearance = appearance19;
			this.btnRaiseUpper.ImageSize = new System.Drawing.Size(9, 6);
			this.btnRaiseUpper.ImageTransparentColor = System.Drawing.Color.White;
			this.btnRaiseUpper.Location = new System.Drawing.Point(8, 8);
			this.btnRaiseUpper.Name = "btnRaiseUpper";
			this.btnRaiseUpper.Size = new System.Drawing.Size(19, 19);
			this.btnRaiseUpper.TabIndex = 7;
			this.btnRaiseUpper.Click += new System.EventHandler((object sender, System.EventArgs e) => {
				graphEdit.yAxisMaxData = graphEdit.yAxisMaxData+2.5;
			});
			this.graphEdit.BackColor = System.Drawing.Color.White;
			this.graphEdit.Location = new System.Drawing.Point(26, 5);
			this.graphEdit.MarginHeight = 20;
			this.graphEdit.MarginWidth = 30;
			this.graphEdit.Name = "graphEdit";
			this.graphEdit.Size = new System.Drawing.Size(420, 118);
			this.graphEdit.TabIndex = 3;
			this.graphEdit.Title = "Click and draw with mouse to set rates...";
			this.graphEdit.xAxisMaxData = new System.DateTime(2004, 1, 24, 0, 0, 0, 0);
			this.graphEdit.xAxisMinData = new System.DateTime(2003, 1, 24, 0, 0, 0, 0);
			this.graphEdit.MouseUp += new System.Windows.Forms.MouseEventHandler((object sender, System.Windows.Forms.MouseEventArgs e) => {
				this.pictureBoxThumbnail.Invalidate();
				m_xGraphAdapter.RefreshStatement();
				RequestTransactionRegeneration();
				ultraDropDownButtonShowGraphEdit.CloseUp();
			});
			this.graphEdit.MouseDown += new System.Windows.Forms.MouseEventHandler((object sender, System.Windows.Forms.MouseEventArgs e) => {
			});
			// 
			// labTotal
			// 
			this.labTotal.BackColor = System.Drawing.SystemColors.Info;
			this.labTotal.Dock = System.Windows.Forms.DockStyle.Top;
			this.labTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTotal.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.labTotal.Name = "labTotal";
			this.labTotal.Size = new System.Drawing.Size(468, 24);
			this.labTotal.TabIndex = 1;
			this.labTotal.Text = "{0}, final balance: {1}";
			this.labTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ultraPopupControlContainer2.PopupControl = this.groupContainerInterestGraphBorder;
			// 
			// contextMenuGrid
			// 
			this.contextMenuGrid.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItemNew,
																							this.menuItemDelete,
																							this.menuItem1,
																							this.menuItemProperties});
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemNewTransaction,
																						this.menuItemNewRepeatingTransaction,
																						this.menuItemNewInterest});
			this.menuItemNew.Text = "New";
			// 
			// menuItemNewTransaction
			// 
			this.menuItemNewTransaction.Index = 0;
			this.menuItemNewTransaction.Text = "Single Transaction";
			this.menuItemNewTransaction.Click += new System.EventHandler((object sender, System.EventArgs e) => {
					AddTransaction("New Transaction");
				});
			// 
			// menuItemNewRepeatingTransaction
			// 
			this.menuItemNewRepeatingTransaction.Index = 1;
			this.menuItemNewRepeatingTransaction.Text = "Repeating Transaction";
			this.menuItemNewRepeatingTransaction.Click += new System.EventHandler((object sender, System.EventArgs e) => {
					AddTransaction("New Repeating Transaction");
				});
			// 
			// menuItemNewInterest
			// 
			this.menuItemNewInterest.Index = 2;
			this.menuItemNewInterest.Text = "Interest Rate Change";
			this.menuItemNewInterest.Click += new System.EventHandler((object sender, System.EventArgs e) => {
					AddRateChange();
				});
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 1;
			this.menuItemDelete.Text = "Delete";
			this.menuItemDelete.Click += new System.EventHandler((object sender, System.EventArgs e) => {
					if(m_xCellRightClicked != null) 
					{
						Event xEvent = GetEventFromCell(m_xCellRightClicked);
						if(xEvent != null) 
						{
							if(xEvent.GetType() == typeof(Evt_InterestCalc) || xEvent.GetType() == typeof(Evt_InterestApply)) 
							{
								string sWarning = "You cannot delete calculated interest values. Alter the interest calculation settings to change how interest is calculated.";
								System.Windows.Forms.MessageBox.Show(sWarning,"Delete",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
								return;
							}
							string sUserMesg = "Delete " + xEvent.CreatingAction.Description;
							if(System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(sUserMesg,"Delete",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)) 
							{
								DeleteEvent(xEvent);
							}
						}
					}
				});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItemProperties
			// 
			this.menuItemProperties.Index = 3;
			this.menuItemProperties.Text = "Properties";
			this.menuItemProperties.Click += new System.EventHandler((object sender, System.EventArgs e) => {
					ActivateUpdateEvent();
				});
			// 
			// pnlHeading
			// 
			this.pnlHeading.BackColor = System.Drawing.SystemColors.Control;
			this.pnlHeading.Controls.Add(this.panel1up);
			this.pnlHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeading.DockPadding.Bottom = 4;
			this.pnlHeading.DockPadding.Left = 8;
			this.pnlHeading.DockPadding.Right = 8;
			this.pnlHeading.DockPadding.Top = 8;
			this.pnlHeading.Name = "pnlHeading";
			this.pnlHeading.Size = new System.Drawing.Size(560, 128);
			this.pnlHeading.TabIndex = 6;
			// 
			// panel1up
			// 
			this.panel1up.BackColor = System.Drawing.SystemColors.Control;
			this.panel1up.Controls.Add(this.panel2);
			this.panel1up.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1up.Location = new System.Drawing.Point(8, 8);
			this.panel1up.Name = "panel1";
			this.panel1up.Size = new System.Drawing.Size(544, 116);
			this.panel1up.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.ultraDropDownButtonShowGraphEdit);
			this.panel2.Controls.Add(this.dtStart);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.dtEnd);
			this.panel2.Controls.Add(this.labTotal);
			this.panel2.Controls.Add(this.pictureBoxThumbnail);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(470, 116);
			this.panel2.TabIndex = 15;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.ultraDropDownChangeInterestSettings);
			this.panel3.Controls.Add(this.label4);
			this.panel3.Controls.Add(this.ultraLabel1);
			this.panel3.Location = new System.Drawing.Point(8, 79);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(273, 22);
			this.panel3.TabIndex = 17;
			// 
			// ultraDropDownChangeInterestSettings
			// 
			appearance9.Image = 0;
			this.ultraDropDownChangeInterestSettings.Appearance = appearance9;
			this.ultraDropDownChangeInterestSettings.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraDropDownChangeInterestSettings.ImageList = this.imageList1;
			this.ultraDropDownChangeInterestSettings.Location = new System.Drawing.Point(62, 0);
			this.ultraDropDownChangeInterestSettings.Name = "ultraDropDownChangeInterestSettings";
			this.ultraDropDownChangeInterestSettings.PopupItemKey = null;
			this.ultraDropDownChangeInterestSettings.PopupItemProvider = null;
			this.ultraDropDownChangeInterestSettings.Size = new System.Drawing.Size(38, 22);
			this.ultraDropDownChangeInterestSettings.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this.ultraDropDownChangeInterestSettings.TabIndex = 16;
			this.ultraDropDownChangeInterestSettings.DroppingDown += new System.ComponentModel.CancelEventHandler((object sender, System.ComponentModel.CancelEventArgs e) => {
				if (DialogResult.OK == EditInterestCalculation())
				{
					RequestTransactionRegeneration();
				}
			});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.SystemColors.ControlLight;
			this.label4.Dock = System.Windows.Forms.DockStyle.Left;
			this.label4.Location = new System.Drawing.Point(62, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(0, 13);
			this.label4.TabIndex = 15;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraLabel1.Name = "labInterestSettings";
			this.ultraLabel1.Padding = new System.Drawing.Size(0, 5);
			this.ultraLabel1.Size = new System.Drawing.Size(62, 24);
			this.ultraLabel1.TabIndex = 18;
			this.ultraLabel1.Text = "Interest: {0}";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(288, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 15);
			this.label1.TabIndex = 16;
			this.label1.Text = "Interest Rates";
			// 
			// ultraDropDownButtonShowGraphEdit
			// 
			appearance13.Image = 1;
			this.ultraDropDownButtonShowGraphEdit.Appearance = appearance13;
			this.ultraDropDownButtonShowGraphEdit.HotTracking = true;
			this.ultraDropDownButtonShowGraphEdit.ImageList = this.imageList1;
			this.ultraDropDownButtonShowGraphEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ultraDropDownButtonShowGraphEdit.Location = new System.Drawing.Point(395, 31);
			this.ultraDropDownButtonShowGraphEdit.Name = "ultraDropDownButton2";
			this.ultraDropDownButtonShowGraphEdit.PopupItemKey = "graphEdit";
			this.ultraDropDownButtonShowGraphEdit.PopupItemProvider = this.ultraPopupControlContainer2;
			this.ultraDropDownButtonShowGraphEdit.Size = new System.Drawing.Size(64, 23);
			this.ultraDropDownButtonShowGraphEdit.TabIndex = 6;
			this.ultraDropDownButtonShowGraphEdit.Text = "Edit";
			this.ultraDropDownButtonShowGraphEdit.Click += new System.EventHandler((object sender, System.EventArgs e) => {
				ultraDropDownButtonShowGraphEdit.DropDown();
			});
			// 
			// dtStart
			// 
			appearance10.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dtStart.Appearance = appearance10;
			this.dtStart.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dtStart.Location = new System.Drawing.Point(98, 32);
			this.dtStart.Name = "dtStart";
			this.dtStart.Size = new System.Drawing.Size(115, 21);
			this.dtStart.TabIndex = 6;
			this.dtStart.ValueChanged += new System.EventHandler((object sender, System.EventArgs e) => {
				if(m_bLoaded)
				{
					RefreshDates();
					RequestTransactionRegeneration();
					m_xScenario.StartDate = this.dtStart.DateTime.Date;
					this.m_xMapper.PushData(m_xScenario,false);
					RefreshFreqSettings();
					BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic calc = this.m_xScenario.InterestCalc as BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic;
					this.m_xMapper.PushData(calc.FrequencyApply,true);
					this.m_xMapper.PushData(calc.FrequencyCalc,true);
				}

			});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 15);
			this.label2.TabIndex = 12;
			this.label2.Text = "Start Date";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 15);
			this.label3.TabIndex = 13;
			this.label3.Text = "End Date";
			// 
			// dtEnd
			// 
			this.dtEnd.Location = new System.Drawing.Point(98, 56);
			this.dtEnd.Name = "dtEnd";
			this.dtEnd.Size = new System.Drawing.Size(115, 21);
			this.dtEnd.TabIndex = 7;
			this.dtEnd.ValueChanged += new System.EventHandler((object sender, System.EventArgs e) => {
				if(m_bLoaded) 
				{
					RefreshDates();
					RequestTransactionRegeneration();
					m_xScenario.EndDate = this.dtEnd.DateTime.Date;
					this.m_xMapper.PushData(m_xScenario,false);
				}
				
			});
			// 
			// pictureBoxThumbnail
			// 
			this.pictureBoxThumbnail.Location = new System.Drawing.Point(288, 58);
			this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
			this.pictureBoxThumbnail.Size = new System.Drawing.Size(170, 46);
			this.pictureBoxThumbnail.TabIndex = 8;
			this.pictureBoxThumbnail.TabStop = false;
			this.pictureBoxThumbnail.SizeChanged += new System.EventHandler((object sender, System.EventArgs e) => {
				this.pictureBoxThumbnail.Invalidate();
			});
			this.pictureBoxThumbnail.Paint += new System.Windows.Forms.PaintEventHandler((object sender, System.Windows.Forms.PaintEventArgs e) => {
				e.Graphics.Clear(Color.LightGray);
				System.Drawing.Rectangle r = new Rectangle(this.pictureBoxThumbnail.ClientRectangle.Location, new Size(this.pictureBoxThumbnail.ClientRectangle.Width - 2, this.pictureBoxThumbnail.ClientRectangle.Height - 2));
				System.Drawing.Drawing2D.InterpolationMode mode = e.Graphics.InterpolationMode;
				this.graphEdit.DrawGraph(e.Graphics, r, false, false, true);
				e.Graphics.InterpolationMode = mode;
				e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, r);
			});
			// 
			// panel4lr
			// 
			this.panel4lr.Controls.Add(this.groupContainerInterestGraphBorder);
			this.panel4lr.Controls.Add(this.pnlMain);
			this.panel4lr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4lr.DockPadding.Bottom = 8;
			this.panel4lr.DockPadding.Left = 8;
			this.panel4lr.DockPadding.Right = 8;
			this.panel4lr.DockPadding.Top = 4;
			this.panel4lr.Location = new System.Drawing.Point(0, 128);
			this.panel4lr.Name = "panel4";
			this.panel4lr.Size = new System.Drawing.Size(560, 184);
			this.panel4lr.TabIndex = 7;
			// 
			// frmScenario
			// 
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(560, 250);
			this.ClientSize = new System.Drawing.Size(552, 312);
			this.Controls.Add(this.panel4lr);
			this.Controls.Add(this.pnlHeading);
			this.Name = "frmScenario";
			this.Text = "Scenario";
			this.Load += new System.EventHandler((object sender, System.EventArgs e) => {
				System.Windows.Forms.Application.Idle += new System.EventHandler(this.OnApplicationIdle);
				
			});
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_xUserSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_xData)).EndInit();
			this.groupContainerInterestGraphBorder.ResumeLayout(false);
			this.pnlHeading.ResumeLayout(false);
			this.panel1up.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dtStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEnd)).EndInit();
			this.panel4lr.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		
    
		protected override void Dispose( bool disposing )
		{
			// Application.Idle is static and would otherwise keep this form reachable. Removing a
			// new delegate works because delegates compare equal by target and method.
			System.Windows.Forms.Application.Idle -= new EventHandler(this.OnApplicationIdle);
			// The study's mapper outlives this window.
			if(this.m_xMapper != null)
			{
				this.m_xMapper.MappedObjectChanged -= this.m_xMappedObjectChanged;
			}
			// The Idle and mapper unsubscriptions above run whether or not disposing is true; only
			// the component disposal depends on it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}
		
		protected override void OnLoad(EventArgs e)
		{
			// The base call raises Load, which subscribes the idle handler, before the date
			// handlers are enabled.
			base.OnLoad(e);
			m_bLoaded = true;
		}

		/// <summary>
		/// One counter is shared by all base names and only ever grows. For example, asking for
		/// "New Transaction" and then "New Repeating Transaction" yields "New Transaction1" and
		/// "New Repeating Transaction2", if those names are free.
		/// </summary>
		private int m_iUntitledCt = 1;
		/// <summary>
		/// Keeps appending the next counter value until the name matches no action in the scenario;
		/// each rejected number is used up.
		/// </summary>
		private string ConstructUntitled(string sBaseName)
		{
			string sNameToTry;
			bool bSameFound;
			do 
			{
				sNameToTry = sBaseName+m_iUntitledCt.ToString();
				m_iUntitledCt++;
				bSameFound = AccountContainsNamedAction(sNameToTry);

			}while(bSameFound);

			return sNameToTry;
		}

		/// <summary>
		/// Linear scan comparing Name exactly, including case; every element of Actions is cast to
		/// Action.
		/// </summary>
		private bool AccountContainsNamedAction(string sName)
		{
			System.Collections.ArrayList xAccountActions = m_xScenario.Actions;
			for(int i=0; i < xAccountActions.Count; i++)
			{
				BrariRen.AccountCore.Action xAction = xAccountActions[i] as BrariRen.AccountCore.Action;
				if(xAction.Name == sName)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the graph's x-axis range equal to the date editors' date parts.
		/// </summary>
		private void RefreshDates() 
		{
			this.graphEdit.xAxisMinData = this.dtStart.DateTime.Date;
			this.graphEdit.xAxisMaxData = this.dtEnd.DateTime.Date;
		}

		private void InitialiseEventSettings() 
		{
			// IsIncludedInPrint returns the first entry whose Type matches, so each type appears
			// once here.
			m_xActionVisibility.Add(new EventSettings(typeof(Evt_InterestApply),"Interest Applied",true, true));
			m_xActionVisibility.Add(new EventSettings(typeof(Evt_InterestCalc),"Interest Calculated",false, false));
			m_xActionVisibility.Add(new EventSettings(typeof(Evt_InterestRateChange),"Interest Rate Change", true, true));
			m_xActionVisibility.Add(new EventSettings(typeof(Evt_Payment),"Transactions", true, true));
		}

		/// <summary>
		/// Must be called before the form is used. It sets the mapper and graph adapter that the
		/// idle rebuild and most handlers dereference.
		/// </summary>
		public void Initialise(StudyV1_0.ScenarioRow scenarioRow, MappingManagerStudy mapper) 
		{
			this.m_xMapper = mapper;
			this.m_xMappedObjectChanged = new MappedObjectChangedEventHandler((object sender, MappedObjectChangeEventArgs e) => {
				// Changes raised while the graph adapter is updating the statement are ignored
				// here; graphEdit's MouseUp requests the rebuild itself.
				if(!m_xGraphAdapter.IsUpdatingStatement)
				{
					if(IsDataChangeInteresting(e))
					{
						RequestTransactionRegeneration();
					}
				}
			});
			this.m_xMapper.MappedObjectChanged += this.m_xMappedObjectChanged;
			// From here on m_xScenario is the mapper's object, so edits to it are edits to the
			// study's data.
			this.m_xScenario = this.m_xMapper.PullDataForScenarioRow(scenarioRow);
			this.Text = this.m_xScenario.Name;
			if(this.m_xScenario.StartDate.Date >= DateTime.MinValue) 
			{
				if(this.m_xScenario.StartDate.Date <= DateTime.MaxValue) 
				{
					this.dtStart.DateTime = this.m_xScenario.StartDate.Date;
				}
			}	
			if(this.m_xScenario.EndDate.Date >=DateTime.MinValue) 
			{
				if(this.m_xScenario.EndDate.Date <= DateTime.MaxValue)
				{
					this.dtEnd.DateTime = this.m_xScenario.EndDate.Date;
				}
			}

			this.Refresh(); // force the UI to update so that width settings are set on controls

			// Initialised with the editors' values, which Initialise has just copied from the
			// scenario.
			this.m_xScenario.Initialise(dtStart.DateTime, dtEnd.DateTime, this.m_xScenario.InterestCalc, null);

			RefreshDates();

			// Created after RefreshDates so the graph already has the scenario's date range when
			// RefreshGraph runs.
			this.m_xGraphAdapter = new GraphAdapter(this.m_xScenario, this.m_xMapper, this.graphEdit);
			this.m_xGraphAdapter.RefreshGraph();
			// The first grid fill happens on the next idle pass, not here.
			RequestTransactionRegeneration();
		}

		/// <summary>
		/// Creates the cell editors used for amounts and for interest rates.
		/// </summary>
		private void InitialiseEditors()
		{
			Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings currencySettings = new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings();
			currencySettings.DataType = typeof(decimal);
			// Format and mask are prefixed with the current culture's currency symbol. The mask's
			// leading '-' lets a negative amount be typed.
			currencySettings.Format = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol + "###,###,###,###,##0.00";
			currencySettings.MaskInput = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol + " -nn,nnn,nnn.nn";
			this.ultraCurrencyEditor = new Infragistics.Win.EditorWithMask(new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(currencySettings));

			Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings percentSettings = new Infragistics.Win.UltraWinEditors.DefaultEditorOwnerSettings();
			percentSettings.DataType = typeof(decimal);
			percentSettings.Format = "[##0.00]";
			// Allows up to three integer digits and two decimals, so the largest rate that can be
			// entered is 999.99.
			percentSettings.MaskInput = "nnn.nn";
			this.ultraPercentageEditor = new Infragistics.Win.EditorWithMask(new Infragistics.Win.UltraWinEditors.DefaultEditorOwner(percentSettings));

			m_ucInlineEditor.EditClicked += new System.EventHandler((object sender, System.EventArgs e) => {
				// Opens the properties dialog only when the inline editor flagged a property
				// request; the flag is reset first so one request is consumed once.
				if(m_ucInlineEditor.PropertyEditRequested)
				{
					m_ucInlineEditor.PropertyEditRequested = false;
					ActivateUpdateEvent();
				}
			});
		}

		private void InitialiseDrawFilter()
		{
			// From now on the grid asks GetPhasesToFilter and DrawElement about each element it
			// draws.
			this.ultraGrid1.DrawFilter = this;
		}

		private void InitialiseGraphEvents()
		{
			this.graphEdit.DataPointsChanged += new System.EventHandler((object sender, System.EventArgs e) => {
				this.pictureBoxThumbnail.Invalidate();
			});
		}

		private int GetCombinedColumnIndexInBand(CellsCollection cells)
		{
			if(m_iCombinedColumnIndex == -1)
			{
				string totalColumnName = m_xData.SummaryItem.TotalColumn.ColumnName;
				// The index is taken from whichever row asks first and reused for all rows, which
				// relies on every child-band row having the same columns. If the name is not
				// found, the cache stays -1 and the lookup is repeated on the next call.
				m_iCombinedColumnIndex = cells.IndexOf(totalColumnName);
			}
			return m_iCombinedColumnIndex;
		}
		private int GetTransactionColumnIndexInBand(CellsCollection cells)
		{
			if(m_iTransactionColumnIndex == -1)
			{
				String eventRefColumnName = m_xData.SummaryItem.EventRefColumn.ColumnName;
				m_iTransactionColumnIndex = cells.IndexOf(eventRefColumnName);
			}
			return m_iTransactionColumnIndex;
		}

		private void HideInlineEditor() 
		{
			m_ucInlineEditor.Hide();
		}

		public Infragistics.Win.DrawPhase GetPhasesToFilter (ref Infragistics.Win.UIElementDrawParams drawParams)
		{
			// Only embeddable editor elements (cell contents) are filtered, and only in the phase
			// before borders are drawn.
			if (drawParams.Element is EmbeddableUIElementBase)
			{
				return DrawPhase.BeforeDrawBorders;
			}

			return DrawPhase.None;
		}

		/// <summary>
		/// For a Month cell with a value, draws a bisque line along the bottom inside the cell
		/// border and returns true, which replaces the default border drawing. Every other element
		/// returns false and is drawn normally.
		/// </summary>
		public bool DrawElement (DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{

				
			if(drawParams.Element is EmbeddableUIElementBase)
			{


				CellUIElement cellElement = (CellUIElement)drawParams.Element.GetAncestor(typeof(CellUIElement));
				UltraGridCell cell = cellElement.Cell;
				if(cell == null || cell.Column.Key != "Month")
				{
					return false;
				}

				if(cell.Value == null)
				{
					return false;
				}

					if(drawParams.DrawPhase == Infragistics.Win.DrawPhase.BeforeDrawBorders)
					{
                        drawParams.Graphics.DrawLine(System.Drawing.Pens.Bisque, cellElement.RectInsideBorders.Left, cellElement.RectInsideBorders.Bottom, cellElement.RectInsideBorders.Right, cellElement.RectInsideBorders.Bottom);
                        return true;
					}
			}

			return false; // allow the ui element to be re-draw normally
		}


		/// <summary>
		/// Whenever we update data, this method is called all scenarios are told about the event,
		/// and they determine which actions apply, and should cause a refresh of the user interface.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		private bool IsDataChangeInteresting(MappedObjectChangeEventArgs e) 
		{
			// Only a Scenario, or an Action whose Account is a Scenario, is resolved. Any other
			// mapped object, such as a Frequency, leaves xScenario null and so counts as
			// uninteresting while a scenario is loaded.
			Scenario xScenario = null;
			if(e.MappedObject is Scenario) 
			{
				xScenario = e.MappedObject as Scenario;
			}
			else if(e.MappedObject is BrariRen.AccountCore.Action)
			{
				BrariRen.AccountCore.Action xAction = e.MappedObject as BrariRen.AccountCore.Action;
				xScenario = xAction.Account as Scenario;
			}
			return xScenario == m_xScenario;
		}

		private void ultraGrid1_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Bands[1] is the child band of event rows; month rows in Bands[0] are left alone.
			if(e.Row.Band == this.ultraGrid1.DisplayLayout.Bands[1])
			{
				int indexOfEvt = GetTransactionColumnIndexInBand(e.Row.Cells);
				Object cellVal = e.Row.Cells[indexOfEvt].Value;
				UltraGridCell cell = e.Row.Cells[GetCombinedColumnIndexInBand(e.Row.Cells)];
				if(cellVal is Evt_InterestRateChange) 
				{
					cell.Editor = this.ultraPercentageEditor;
				}
				else
				{
					cell.Editor = this.ultraCurrencyEditor;
				}
			}
		}
		
		private void ultraGrid1_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
		{
			HideInlineEditor();
		}

		private void ultraGrid1_AfterColRegionScroll(object sender, Infragistics.Win.UltraWinGrid.ColScrollRegionEventArgs e)
		{
			HideInlineEditor();
		}

		private void ultraGrid1_AfterRowRegionScroll(object sender, Infragistics.Win.UltraWinGrid.RowScrollRegionEventArgs e)
		{
			HideInlineEditor();

			// Need to check if the UI was keeping up with scrolls or not, and pause briefly to allow the scrolling to show
			if(e.RowScrollRegion.VisibleRows.Dirty)
			{
				Application.DoEvents();
			}
			
			// Expanding each visible month row means its event rows show as soon as the user
			// scrolls to it.
			foreach(VisibleRow row in e.RowScrollRegion.VisibleRows)
			{
				row.Row.ExpandAll();
			}
		}

		private void ultraGrid1_AfterCellUpdate(object sender, CellEventArgs e)
		{
			// The event comes from the hidden EventRef column of the edited row, not from the
			// edited cell.
			object xObj = e.Cell.Row.Cells[GetTransactionColumnIndexInBand(e.Cell.Row.Cells)].Value;
			Evt_Payment xPaymentEvt = xObj as Evt_Payment;
			Evt_InterestRateChange xIRC = xObj as Evt_InterestRateChange;
			if (null != xPaymentEvt)
			{
				// The cell value is converted to double and stored as the action's gross amount.
				// Pushing the action raises the mapper's change event, which requests a rebuild if
				// the action belongs to this scenario.
				xPaymentEvt.CreatingAction.GrossAmount = Convert.ToDouble(e.Cell.Value);
				this.m_xMapper.PushData(xPaymentEvt.CreatingAction,true);
			}
			else if (null != xIRC)
			{
				Actn_InterestRateChange xIRChange = xIRC.CreatingAction as Actn_InterestRateChange;
				// A rate-change event whose creating action is not an Actn_InterestRateChange is
				// left unchanged.
				if (null != xIRChange)
				{
					xIRChange.InterestRate = Convert.ToDouble(e.Cell.Value);
					this.m_xMapper.PushData(xIRChange,true);
				}
			}
		}

		private void ultraGrid1_BeforeRowActivate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
			e.Row.ExpandAll();
		}

		private void ultraGrid1_BeforeEnterEditMode(object sender, CancelEventArgs e)
		{			
			// Any cell outside the Total column, including every month-band cell, is refused. In
			// the Total column, interest-applied and interest-calculated rows are refused, so only
			// payments and rate changes can be edited inline.
			string columnTransactions = m_xData.SummaryItem.TotalColumn.ColumnName;

			if(this.ultraGrid1.ActiveCell.Column.Key == columnTransactions)
			{

				// Only want to be able to edit Transactions that will not also Apply Interest. 
				object xObj = this.ultraGrid1.ActiveCell.Row.Cells[GetTransactionColumnIndexInBand(this.ultraGrid1.ActiveCell.Row.Cells)].Value;
				Evt_InterestApply xIA = xObj as Evt_InterestApply;
				if (xIA != null)
				{
					e.Cancel = true;
				}
				else if (xObj is Evt_InterestCalc)
				{
					e.Cancel = true;
				}
			}
			else 
			{
				e.Cancel = true;
			}
		}

		private void dtStart_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_bLoaded)
			{
				// The axis is updated and a rebuild flagged first; the actual rebuild waits for
				// idle, after the scenario and frequencies below have been updated.
				RefreshDates();
				RequestTransactionRegeneration();
				m_xScenario.StartDate = this.dtStart.DateTime.Date;
				this.m_xMapper.PushData(m_xScenario,false);
				// Moving the start earlier may leave the interest frequencies starting after it.
				// RefreshFreqSettings moves them back, and both frequencies are then pushed so the
				// mapper holds the new starts.
				RefreshFreqSettings();
				// The interest calculator is treated as periodic; its apply and calc frequencies
				// are always pushed, whether or not they moved.
				BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic calc = this.m_xScenario.InterestCalc as BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic;
				this.m_xMapper.PushData(calc.FrequencyApply,true);
				this.m_xMapper.PushData(calc.FrequencyCalc,true);
			}
		}

		private void dtEnd_ValueChanged(object sender, System.EventArgs e)
		{
			if(m_bLoaded) 
			{
				RefreshDates();
				RequestTransactionRegeneration();
				m_xScenario.EndDate = this.dtEnd.DateTime.Date;
				this.m_xMapper.PushData(m_xScenario,false);
			}
		}

		private void graphEdit_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.pictureBoxThumbnail.Invalidate();
			// The adapter turns the drawn points into rate changes in the statement before the
			// rebuild is requested; the popup then closes.
			this.m_xGraphAdapter.RefreshStatement();
			RequestTransactionRegeneration();
			ultraDropDownButtonShowGraphEdit.CloseUp();
		}

		private void btnRaiseUpper_Click(object sender, System.EventArgs e)
		{
			// Each click raises the graph's y-axis maximum by a fixed 2.5.
			this.graphEdit.yAxisMaxData = this.graphEdit.yAxisMaxData+2.5;
		}

		private void btnLowerUpper_Click(object sender, System.EventArgs e)
		{
			double loweredMax = this.graphEdit.yAxisMaxData - 2.5;
			// Lowering stops at a positive maximum. From 5 a click gives 2.5; from 2.5 the result
			// 0 is rejected and the maximum stays 2.5.
			if(loweredMax > 0)
			{
				this.graphEdit.yAxisMaxData = loweredMax;
			}
		}

		private void pictureBoxThumbnail_MouseUp(object sender, MouseEventArgs e)
		{

		}

		private void pictureBoxThumbnail_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.Clear(Color.LightGray);
			// The rectangle is 2 px smaller than the client area so the gray frame drawn around it
			// stays inside the picture box.
			System.Drawing.Rectangle r = new Rectangle(this.pictureBoxThumbnail.ClientRectangle.Location, new Size(this.pictureBoxThumbnail.ClientRectangle.Width - 2, this.pictureBoxThumbnail.ClientRectangle.Height - 2));
			// The interpolation mode is saved and restored around DrawGraph, so later drawing on
			// this Graphics uses the original mode.
			System.Drawing.Drawing2D.InterpolationMode mode = e.Graphics.InterpolationMode;
			this.graphEdit.DrawGraph(e.Graphics, r, false, false, true);
			e.Graphics.InterpolationMode = mode;
			e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, r);
		}
		public void Print()
		{
			// Prints the grid as currently shown, so collapsed months and hidden event types stay
			// out of the printout.
			this.ultraGrid1.Print();
		}

		public void PrintPreview()
		{
			this.ultraGrid1.PrintPreview();
		}

		/// <summary>
		/// Right click event handler to display a context menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ultraGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			Point p = new Point(e.X, e.Y);

			Event xEvent = null;
			UIElement element = this.ultraGrid1.DisplayLayout.UIElement.ElementFromPoint(p);
			if (element == null)
			{
				return;
			}

			// Cleared on every mouse-down, so a click on empty grid space leaves no stale cell for
			// the menu commands.
			ClearCellRightClicked();

			// Null when the point is not over a cell, for example over a header or empty space.
			UltraGridCell xCell = (UltraGridCell)element.GetContext(typeof(UltraGridCell));

			if (null != xCell)
			{
				m_xCellRightClicked = xCell;
			}

			// Other buttons only record the cell; a later double-click opens properties for it.
			if (e.Button != System.Windows.Forms.MouseButtons.Right)
			{
				return;
			}

			SetContextMenuOptions();

			if (xCell != null) 
			{
				this.ultraGrid1.Selected.Cells.Clear();
				xCell.Selected = true;

				xEvent = GetEventFromCell(xCell);

				// Delete and Properties are enabled only for child-band rows that carry an event;
				// month rows give null.
				menuItemDelete.Enabled = xEvent != null;
				menuItemProperties.Enabled = xEvent != null;
			}

			this.contextMenuGrid.Show(ultraGrid1, p);
		}
		/// <summary>
		/// UserSettings are available via property dialog, but there should be some sensible defaults that I am hard coding here. 
		/// </summary>
		private void InitialiseUserSettings() 
		{
			// Rows are keyed by Type.GetHashCode(), the same key IncludeEvtInGrid looks up.
			// Interest calculation steps start hidden; the other types start visible.
			m_xUserSettings.ActionVisibility.AddActionVisibilityRow(typeof(Evt_Payment).GetHashCode(), "Transactions",true, true); 
			m_xUserSettings.ActionVisibility.AddActionVisibilityRow(typeof(Evt_InterestRateChange).GetHashCode(),"Interest Rate Changes",true, true); 
			m_xUserSettings.ActionVisibility.AddActionVisibilityRow(typeof(Evt_InterestCalc).GetHashCode(),"Interest Calculation Steps",false,false); 
			m_xUserSettings.ActionVisibility.AddActionVisibilityRow(typeof(Evt_InterestApply).GetHashCode(),"Interest Payments",true,true);
							
		}
		/// <summary>
		/// Called to set the properties of the right click context menu prior to display. 
		/// </summary>
		private void SetContextMenuOptions() 
		{
			// Resets the menu before each display; MouseDown then enables Delete and Properties
			// when the clicked row has an event.
			menuItemDelete.Enabled = false;
			menuItemNewInterest.Enabled = true;
			menuItemNewRepeatingTransaction.Enabled = true;
			menuItemNewTransaction.Enabled = true;
			menuItemProperties.Enabled = false;
		}
		/// <summary>
		/// Clear the context to avoid side effects.
		/// </summary>
		private void ClearCellRightClicked() 
		{
			m_xCellRightClicked = null; // ensure that it get's properly cleared every time.
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			if(m_xCellRightClicked != null) 
			{
				Event xEvent = GetEventFromCell(m_xCellRightClicked);
				if(xEvent != null) 
				{
					// An exact type comparison, so only these two concrete types are blocked; the
					// warning replaces the confirmation prompt.
					if(xEvent.GetType() == typeof(Evt_InterestCalc) || xEvent.GetType() == typeof(Evt_InterestApply)) 
					{
						string sWarning = "You cannot delete calculated interest values. Alter the interest calculation settings to change how interest is calculated.";
						System.Windows.Forms.MessageBox.Show(sWarning,"Delete",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
						return;
					}
					string sUserMesg = "Delete " + xEvent.CreatingAction.Description;
					if(System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(sUserMesg,"Delete",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)) 
					{
						DeleteEvent(xEvent);
					}
				}
			}
		}

		private void DeleteEvent(Event xEvent)
		{
			// The date is read before the action is deleted, so the grid can be scrolled back to
			// that month afterwards.
			DateTime day = xEvent.Date;
			m_xMapper.DeleteData(xEvent.CreatingAction);
			RequestTransactionScrollTo(day);
		}

		private void RefreshFreqSettings()
		{
			// Does nothing unless the calculator is periodic. Each frequency whose start lies
			// after the new scenario start is moved to the date LastDateBefore reports for that
			// start; if LastDateBefore returns false, the start is left as it was.
			BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic calc = this.m_xScenario.InterestCalc as BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic;
			if (null != calc)
			{
				if (this.m_xScenario.StartDate < calc.FrequencyApply.StartDate)
				{
					BrariRen.AccountUtil.Frequencies.Freq_EveryInterval freq = calc.FrequencyApply as BrariRen.AccountUtil.Frequencies.Freq_EveryInterval;
					DateTime dateBackup = calc.FrequencyApply.StartDate;
					if (freq.LastDateBefore(this.m_xScenario.StartDate, ref dateBackup))
					{
						calc.FrequencyApply.StartDate = dateBackup;
					}
				}

				if (this.m_xScenario.StartDate < calc.FrequencyCalc.StartDate)
				{
					BrariRen.AccountUtil.Frequencies.Freq_EveryInterval freq = calc.FrequencyCalc as BrariRen.AccountUtil.Frequencies.Freq_EveryInterval;
					DateTime dateBackup = calc.FrequencyCalc.StartDate;
					if (freq.LastDateBefore(this.m_xScenario.StartDate, ref dateBackup))
					{
						calc.FrequencyCalc.StartDate = dateBackup;
					}
				}
			}	
		}

		/// <summary>
		/// Called whenever there is data update that should be refreshed after some number of idle operations.  Use this
		/// switch to decrease repeated refreshes.
		/// </summary>
		private void RequestTransactionRegeneration()
		{
			// should occur in OnApplicationIdle
			m_bStatementRegenRequired =  true;
		}

		/// <summary>
		/// A rebuild takes priority. When both a rebuild and a scroll are pending, the scroll runs
		/// on a later idle pass, after the grid has its new rows.
		/// </summary>
		internal void OnApplicationIdle(object sender, EventArgs e)
		{
			if(m_bStatementRegenRequired)
			{
				UpdateTransactionsAndTotals();
			}
			else if(_sScrollToMonthRequired != string.Empty)
			{
				DisplayGridLine();
			}
		}

		private void UpdateTransactionsAndTotals()
		{
			// Recalculates the statement over the editors' date range, then rebuilds the grid and
			// graph from it.
			this.m_xScenario.RefreshStatement(dtStart.DateTime.Date, dtEnd.DateTime.Date);
			RefreshGrid();
			this.m_xGraphAdapter.RefreshGraph();
			this.pictureBoxThumbnail.Invalidate();
			// Cleared last, so if any step throws, the flag stays set and the next idle pass tries
			// again.
			this.m_bStatementRegenRequired = false;
		}
		private string Month(DateTime dt) 
		{
			// Full month name and four-digit year in the current culture. The Month column holds
			// this text, and DisplayGridLine matches against it.
			return dt.ToString("MMMM yyyy");
		}
		/// <summary>
		/// Called whenever there is a request to find a specific record or to refresh. 
		/// </summary>
		/// <param name="xDate"></param>
		private void RequestTransactionScrollTo(DateTime xDate)
		{
			// Only records the request; OnApplicationIdle carries it out.
			_sScrollToMonthRequired = this.Month(xDate);
		}

		/// <summary>
		/// This method looks through all the rows releasted to a Month, and checks if it's the Month that 
		/// has been requested.  It will then activate that Month/row and remember a Reference to
		/// the first day of the Month.
		/// </summary>
		private void DisplayGridLine()
		{
			// Cells[1] is the Month column (MonthID is column 0). The matching row is scrolled to
			// the top, and at most 30 rows from it are expanded, stopping at the last row. The
			// request is cleared whether or not a month matched.
			if(_sScrollToMonthRequired != string.Empty)
			{
				string mmyyyy = _sScrollToMonthRequired;

				foreach(UltraGridRow row in ultraGrid1.Rows)
				{
					if (row.Cells[1].Value.ToString() == mmyyyy) 
					{
						this.ultraGrid1.ActiveRowScrollRegion.FirstRow = row;
						ultraGrid1.BeginUpdate();
						int expandRowNumbers = 30;
						for (int i=this.ultraGrid1.ActiveRowScrollRegion.FirstRow.Index ; i < row.Index + expandRowNumbers && i < this.ultraGrid1.Rows.Count ; i++)
						{
							UltraGridRow r =this.ultraGrid1. Rows[i];
							r.Expanded = true;
						}
						this.ultraGrid1.EndUpdate();
						
						break;
					}
				}
				
				this._sScrollToMonthRequired = string.Empty;
			}
		}

		private void AddEvent(UltraGridCell cell)
		{
			// Only schedules a scroll: to the clicked event's month, or to the current month when
			// there is no event.
			DateTime eventDay = DateTime.Now;
			if(cell != null)
			{
				Event xEvent = GetEventFromCell(cell);
				if(null != xEvent)
				{
					eventDay = xEvent.Date;
				}
			}
			RequestTransactionScrollTo(eventDay);
		}

		/// <summary>
		/// Repopulate the Grid from the Summary and Event Data.
		/// </summary>
		private void RefreshGrid() 
		{
			// Builds a new data set rather than editing the bound one. There is one month row per
			// calendar month of the daily summaries, and a month with no visible events is
			// deleted. Each visible event gets a child row, the date is shown only on a day's
			// first row, and the day's ending balance goes only on its last row. For example, a
			// day with a payment and an applied interest gives two rows: the first has the date,
			// the second has a blank date and the balance.
			if(this.m_xScenario.Initialised)
			{
				// The label shows the ending balance of the last daily summary, whether or not
				// that day has visible events.
				double finalBalance = ((SummaryItem)this.m_xScenario.Statement.DailySummaries[this.m_xScenario.Statement.DailySummaries.Count - 1]).EndingBalance;

				// prepare a record grid layout

				MonthViewSummary monthViewData = new MonthViewSummary();
				bool atLeastOneRowAdded = false;
				bool atLeastOneSummaryItemRowAdded = false;
				DateTime monthInProgress = ((SummaryItem)this.m_xScenario.Statement.DailySummaries[0]).Date;
				MonthViewSummary.MonthViewRow mr = monthViewData.MonthView.AddMonthViewRow(Month(monthInProgress));
				MonthViewSummary.SummaryItemRow sir = null;
				string balanceText;
				foreach(SummaryItem xDaySummary in this.m_xScenario.Statement.DailySummaries) 
				{
					if(!SameMonth(xDaySummary.Date, monthInProgress))
					{
						if (!atLeastOneRowAdded) 
						{
							mr.Delete(); // we dont need to bother creating tons of empty columns
						}
						monthInProgress = xDaySummary.Date;
						mr = monthViewData.MonthView.AddMonthViewRow(Month(monthInProgress));
						atLeastOneRowAdded = false;
					}
					// sir is reset per day, so the balance below is written only to a row added
					// for that day.
					atLeastOneSummaryItemRowAdded = false;
					sir = null;
					for(int i=0;i<xDaySummary.DaysEvents.Count;i++) 
					{
						Event xEvent = xDaySummary.DaysEvents[i] as Event;
						if(IncludeEvtInGrid(xEvent.GetType()))
						{
							string actionTotal = xEvent.ValueAsFormattedString();
							sir = monthViewData.SummaryItem.AddSummaryItemRow(actionTotal, atLeastOneSummaryItemRowAdded ? "":xEvent.Date.ToShortDateString(),xEvent.ToString(),xEvent,mr, "");
							atLeastOneSummaryItemRowAdded = true;
							atLeastOneRowAdded = true;
							
						}
					}
					if(atLeastOneSummaryItemRowAdded)
					{
						balanceText = string.Format("{0:C}",xDaySummary.EndingBalance);
						sir.Balance = balanceText;
					}
				}
				// remove blank fieldmap row's
				if (!atLeastOneRowAdded) 
				{
					mr.Delete(); // we dont need to bother creating tons of empty columns
				} 

				// The cached column indices stay valid because the new data set has the same
				// schema as m_xData.
				ultraGrid1.DataSource = monthViewData.MonthView;

				this.ultraGrid1.BeginUpdate();

				// Expand the first 20 rows.
				//
				int defaultRowsExpanded = Math.Min(20, this.ultraGrid1.Rows.Count);
				for (int i=0 ; i < defaultRowsExpanded ; i++)
				{
					UltraGridRow r = ultraGrid1.Rows[i];
					r.Expanded = true;
				}

				this.ultraGrid1.EndUpdate();

				// Fills the templates that the constructor moved into Tag.
				this.labGridHeading.Text = string.Format((string)this.labGridHeading.Tag, Month(m_xScenario.StartDate), Month(m_xScenario.EndDate),m_xScenario.GetYearMonthTimeSpanDescription(this.dtStart.DateTime, this.dtEnd.DateTime));
				this.ultraLabel1.Text = string.Format((string)this.ultraLabel1.Tag, this.m_xScenario.InterestCalc.ToString());
				this.labTotal.Text = string.Format((string)this.labTotal.Tag, m_xScenario.Name, finalBalance.ToString("C"));
			}
		}

		private bool SameMonth(DateTime day1, DateTime day2) 
		{
			// Year and month must both match, so the same month of different years counts as
			// different.
			return day1.Year == day2.Year && day1.Month == day2.Month;
		}

		/// <summary>
		/// Types with no settings entry return false.
		/// </summary>
		private bool IsIncludedInPrint(System.Type t) 
		{
			for (int i=0; i < m_xActionVisibility.Count; i++) 
			{
				EventSettings xEventSettings = m_xActionVisibility[i] as EventSettings;
				if (null != xEventSettings) 
				{
					if (xEventSettings.Type == t) 
					{
						return xEventSettings.IncludeInPrint;
					}
				}
			}
			// If several entries match, the first one wins.
			return false;
		}
		private bool IncludeEvtInGrid(System.Type t) 
		{
			// Unknown event types are hidden. VisibleOnScreen is what the user toggles in the
			// popup grid, and closing that popup requests a rebuild.
			UserSettings.ActionVisibilityRow xRow = m_xUserSettings.ActionVisibility.FindByTypeHashCode(t.GetHashCode()) ;
			if (null == xRow) 
			{
				return false;
			}
			return xRow.VisibleOnScreen;
		}

		private Event GetEventFromCell(UltraGridCell xCell) 
		{

			return GetEventFromRow(xCell.Row);
		}
		private Event GetEventFromRow(UltraGridRow row) 
		{
			Event xEvent = null;
			if(null != row)					
			{
				// Only child-band rows carry events; a month row or a null row gives null.
				if(row.Band == this.ultraGrid1.DisplayLayout.Bands[1]) 
				{
					int indexOfEvt = GetTransactionColumnIndexInBand(row.Cells);
					xEvent = row.Cells[indexOfEvt].Value as Event;
				}
			}
			return xEvent;
		}

		private void menuItemNewTransaction_Click(object sender, System.EventArgs e)
		{
			AddTransaction("New Transaction");
		}
		private void menuItemNewRepeatingTransaction_Click(object sender, System.EventArgs e)
		{
			AddTransaction("New Repeating Transaction");
		}
		private void AddTransaction(string requestedName)
		{
			// The new transaction falls on the right-clicked event's date, or on the start date
			// otherwise. Its amount is 0 and it gets a unique untitled name.
			DateTime initialDay = this.dtStart.DateTime.Date;
			if(null != m_xCellRightClicked) 
			{
				Event xEvent = GetEventFromCell(m_xCellRightClicked);
				if(xEvent != null) 
				{
					initialDay = xEvent.Date;
					AddEvent(m_xCellRightClicked);
				}
			}
			Freq_SingleDate freq = new Freq_SingleDate(initialDay);
			freq.StartDate = initialDay;
			Actn_Payment actPay = new Actn_Payment(m_xScenario, freq, 0);
			actPay.Name = ConstructUntitled(requestedName);
			m_xScenario.Actions.Add(actPay);
			// The action is pushed after its frequency. IsDataChangeInteresting counts only
			// Scenario and Action changes, so the action push is the one that can trigger a
			// rebuild.
			this.m_xMapper.PushData(actPay.Frequency,true);
			this.m_xMapper.PushData(actPay,true);
		}

		private void menuItemNewInterest_Click(object sender, System.EventArgs e)
		{
			AddRateChange();
		}

		private void AddRateChange()
		{
			DateTime initialDay = this.dtStart.DateTime.Date;
			if(null != m_xCellRightClicked) 
			{
				Event xEvent = GetEventFromCell(m_xCellRightClicked);
				if(null != xEvent) 
				{
					initialDay = xEvent.Date;
					AddEvent(m_xCellRightClicked);
				}
			}
			Freq_SingleDate freq = new Freq_SingleDate(initialDay);
			freq.StartDate = initialDay;
			// Adds a rate change of 0 on the chosen day. Unlike transactions, it gets no generated
			// name.
			Actn_InterestRateChange actn = new Actn_InterestRateChange(m_xScenario, 0, freq);
			m_xScenario.Actions.Add(actn);
			this.m_xMapper.PushData(actn.Frequency,true);
			this.m_xMapper.PushData(actn,true);
		}

		private void ultraDropDownButton1_ClosedUp(object sender, EventArgs e)
		{
			RequestTransactionRegeneration();
		}

		private void menuItemProperties_Click(object sender, System.EventArgs e)
		{
			ActivateUpdateEvent();
		}

		private void ActivateUpdateEvent()
		{
			if(null != m_xCellRightClicked) 
			{
				// Chooses the dialog by event type. Both interest event types open the
				// interest-calculation settings, since they have no action of their own to edit.
				Event xEvent = GetEventFromCell(m_xCellRightClicked);
				Evt_InterestCalc xICalc = xEvent as Evt_InterestCalc;
				Evt_InterestApply xIApply = xEvent as Evt_InterestApply;
				Evt_Payment xPayEvent = xEvent as Evt_Payment;
				Evt_InterestRateChange xIRateChange = xEvent as Evt_InterestRateChange;
				DialogResult res = DialogResult.Cancel;
				if(null != xIApply || null != xICalc)
				{
					res = EditInterestCalculation();
				}
				else if(null != xPayEvent)
				{
					frmPropertiesActn_Payment dlg = new frmPropertiesActn_Payment();
					dlg.SetStudy(this.m_xLookups, this.m_xStudy);
					dlg.SetData(xPayEvent, this.m_xMapper);
					res = dlg.ShowDialog();
					if(res == DialogResult.OK)
					{
						// After OK, the frequency object is rebuilt from its mapped row. The old
						// row is kept, its object mapping dropped, and a new Frequency pulled from
						// the same row, then given to the action. An every-interval frequency is
						// aligned to its start day.
						DataRow oldFrequencyRow = this.m_xMapper.GetRowForObject(xPayEvent.CreatingAction.Frequency);				
						this.m_xMapper.DeleteObjectForRow(xPayEvent.CreatingAction.Frequency);
						Frequency newFreq = this.m_xMapper.PullData(oldFrequencyRow, null) as Frequency;
						Freq_EveryInterval everyIntFreq = newFreq as Freq_EveryInterval;
						if(null != everyIntFreq)
						{
							everyIntFreq.Alignment = Freq_EveryInterval.ALIGN.StartDay;
						}
						xPayEvent.CreatingAction.Frequency = newFreq;
					}
				}
				else if(null != xIRateChange) 
				{
					frmPropertiesActn_InterestRateChange dlg = new frmPropertiesActn_InterestRateChange();
					dlg.SetStudy(this.m_xStudy);
					dlg.SetData(xIRateChange, this.m_xMapper);
					res = dlg.ShowDialog();
				}
				// Every branch that returns OK requests a rebuild; Cancel leaves the view
				// unchanged.
				if (res == DialogResult.OK)
				{
					this.RequestTransactionRegeneration();
				}
			}	
		}

		private void menuItemProperties_Click_1(object sender, System.EventArgs e)
		{
			ActivateUpdateEvent();
		}

		private void menuItemView_Click(object sender, System.EventArgs e)
		{
			frmScenarioOverview dlg = new frmScenarioOverview();
			// Binds the study to the overview dialog before showing it modally; the dialog is
			// disposed when it closes.
			m_xUserDataBinder.PerformDataBindings(this.BindingContext, this.BindingContext, this.m_xStudy, dlg);

			dlg.ShowDialog();
			dlg.Dispose();
		}

		private void pictureBoxThumbnail_SizeChanged(object sender, System.EventArgs e)
		{
			this.pictureBoxThumbnail.Invalidate();
		}

		private void editFrequency_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.DialogResult.OK == EditInterestCalculation())
			{
				RequestTransactionRegeneration();
			}
		}
		private DialogResult EditInterestCalculation()
		{
			// The calculator is passed as periodic (null if it is not), and the dialog edits it
			// through the mapper. The dialog's result tells callers whether to request a rebuild.
			BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic calc = this.m_xScenario.InterestCalc as BrariRen.AccountUtil.InterestCalculators.Intcalc_Periodic;
			frmPropertiesInterestCalc dlg = new frmPropertiesInterestCalc();
			dlg.SetStudy(this.m_xLookups, this.m_xStudy);
			dlg.SetData(calc, this.m_xMapper);
			DialogResult returnCode = dlg.ShowDialog();
			dlg.Dispose();
			return returnCode;
		}

		private void ultraDropDownButton2_Click(object sender, System.EventArgs e)
		{
			ultraDropDownButtonShowGraphEdit.DropDown();
		}

		private void ultraDropDownButton1_Click_1(object sender, System.EventArgs e)
		{
			ultraDropDownButton1.DropDown();
		}

		private void frmScenario_Load(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.Idle += new System.EventHandler(this.OnApplicationIdle);
		}

		private void ultraDropDownChangeInterestSettings_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Dropping down opens the settings dialog instead of a popup (this button has no popup
			// provider), and a rebuild is requested only when the dialog returns OK.
			if(System.Windows.Forms.DialogResult.OK == EditInterestCalculation())
			{
				RequestTransactionRegeneration();
			}
		}
	}
}
