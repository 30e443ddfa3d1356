/*
 * A print preview window built on a PrintPreviewControl, with Print, Zoom, Pages, Back, Forward
 * and Close tools on one toolbar and a "Page X of Y" status bar. Setting Document hooks its
 * BeginPrint, PrintPage and EndPrint events, so every print run, whether for the preview or the
 * printer, recounts pageCount. EndPrint then refreshes the footer and the Back/Forward buttons.
 * One ToolClick handler switches on the tool key: Pages menu items pass their int Tag into
 * curControlColumns, which SetControlColumns turns into a grid of rows and columns. The Zoom
 * combo's selected index picks an entry from the static zoom table, and Print raises the
 * cancellable Printing event before printing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace BrariRen.Windows.Forms {
	public class PrintPreviewDialog : Form
	{
		/// <summary>
		/// Default minimum size, applied again in the constructor after InitializeComponent and
		/// compared in ShouldSerializeMinimumSize.
		/// </summary>
		static Size min = new Size(375,250);
		/// <summary>
		/// Entries line up with the Zoom combo items by index; 0.0 at index 0 stands for the "Auto"
		/// item and turns on automatic zoom.
		/// </summary>
		static double[] zoom = new double[] { 0.0, 5.0, 2.0, 1.5, 1.0, 0.75, 0.5, 0.25, 0.1 };
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager1;
		private System.Windows.Forms.Panel formPrintPreviewDialog_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmPrintPreviewDialog_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmPrintPreviewDialog_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmPrintPreviewDialog_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom;
		private ImageList imageList16;
		private ImageList imageList24;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
		private PrintPreviewControl printPreviewControl1;
		private System.ComponentModel.IContainer components;
		[Category("Behavior"), DefaultValue(null), Description("PrintDocument to be previewed.")]
		public System.Drawing.Printing.PrintDocument Document
		{
			get
			{
				return printPreviewControl1.Document;
			}
			set
			{
				if (printPreviewControl1.Document!=value)
				{
					// Unhook the old document first so its later print runs no longer update this
					// dialog's page count.
					if (printPreviewControl1.Document!=null && !this.DesignMode)
					{
						printPreviewControl1.Document.BeginPrint-=new PrintEventHandler(printDocument_BeginPrint);
						printPreviewControl1.Document.PrintPage-=new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
						printPreviewControl1.Document.EndPrint-=new PrintEventHandler(printDocument_EndPrint);
					}
					printPreviewControl1.Document=value;
					if (printPreviewControl1.Document!=null && !this.DesignMode)
					{
						printPreviewControl1.Document.BeginPrint+=new PrintEventHandler(printDocument_BeginPrint);
						printPreviewControl1.Document.PrintPage+=new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
						printPreviewControl1.Document.EndPrint+=new PrintEventHandler(printDocument_EndPrint);
					}
					this.OnDocumentChanged(EventArgs.Empty);
				}
			}
		}
		int pageCount=0;
		/// <summary>
		/// Tag of the chosen Pages item, 1 to 4. SetControlColumns maps it to a grid, and
		/// UpdateFooter uses it as the number of pages shown at once.
		/// </summary>
		int curControlColumns=1;
		bool internalInitiatedStateChange=false;
		EventHandler documentChangedHandler;
		[Category("Property Changed"), Description("Event fired when the Document property value changes.")] public event EventHandler DocumentChanged
		{
			// Synchronized add and remove lock on this instance, so subscribers added or removed
			// at the same time from two threads don't overwrite each other's changes to the
			// delegate field.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { documentChangedHandler+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { documentChangedHandler-=value;}
		}

		private CancelEventHandler printingHandler;
		[Category("Behavior"), Description("Event fired when a print request is made.")] public event CancelEventHandler Printing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { printingHandler+=value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { printingHandler-=value;}
		}
		public PrintPreviewDialog()
		{
			AutoScaleBaseSize = new Size(5, 13);
			this.InitializeComponent();
			// Applied after InitializeComponent so min wins over the designer-written size.
			this.MinimumSize=min;
			this.Text="Print preview";
			// Index 0 is the "Auto" entry.
			if (!this.DesignMode)
			{
				((ComboBoxTool)this.toolbarsManager1.Tools["Zoom"]).SelectedIndex=0;
			}
		}

		protected override void CreateHandle()
		{
			// Invalid printer settings fail before the window exists rather than during preview
			// rendering.
			if (Document != null && !Document.PrinterSettings.IsValid)
			{
				throw new InvalidPrinterException(Document.PrinterSettings);
			}
			base.CreateHandle();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// unhooks the document, which a caller may keep and print after this dialog is gone
				this.Document=null;
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Discards the rendered pages so the next showing renders the document again.
			printPreviewControl1.InvalidatePreview();
		}

        /// <summary>
        /// Each tool exists twice: an instance placed on the toolbar or in the Pages menu, and a
        /// manager-level tool with the same key that carries the caption, image index, category,
        /// shortcut and Tag. The nine Zoom list items must stay in the same order as the zoom
        /// array, because the handler looks up zoom by SelectedIndex.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Print Preview");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Zoom");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Pages");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Forward");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Zoom");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Forward");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Pages");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("One Page", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Two Pages", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Three Pages", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Four Pages", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("One Page", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Two Pages", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Three Pages", "");
			Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Four Pages", "");
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintPreviewDialog));
			this.toolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.imageList24 = new System.Windows.Forms.ImageList(this.components);
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.formPrintPreviewDialog_Fill_Panel = new System.Windows.Forms.Panel();
			this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager1)).BeginInit();
			this.formPrintPreviewDialog_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolbarsManager1
			// 
			this.toolbarsManager1.DockWithinContainer = this;
			this.toolbarsManager1.ImageListLarge = this.imageList24;
			this.toolbarsManager1.ImageListSmall = this.imageList16;
			this.toolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolbarsManager1.ShowFullMenusDelay = 500;
			this.toolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "Print Preview";
			comboBoxTool1.InstanceProps.IsFirstInGroup = true;
			popupMenuTool1.InstanceProps.IsFirstInGroup = true;
			buttonTool2.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																buttonTool1,
																comboBoxTool1,
																popupMenuTool1,
																buttonTool2,
																buttonTool3,
																buttonTool4});
			this.toolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																		   ultraToolbar1});
			appearance1.Image = 0;
			buttonTool5.SharedProps.AppearancesLarge.Appearance = appearance1;
			appearance2.Image = 0;
			buttonTool5.SharedProps.AppearancesSmall.Appearance = appearance2;
			buttonTool5.SharedProps.Caption = "Print";
			buttonTool5.SharedProps.Category = "Print";
			buttonTool5.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			buttonTool5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			comboBoxTool2.SharedProps.Caption = "Zoom";
			comboBoxTool2.SharedProps.Category = "Print";
			valueList1.MaxDropDownItems = 9;
			valueListItem1.DataValue = "ValueListItem8";
			valueListItem1.DisplayText = "Auto";
			valueListItem2.DataValue = "ValueListItem0";
			valueListItem2.DisplayText = "500%";
			valueListItem3.DataValue = "ValueListItem1";
			valueListItem3.DisplayText = "200%";
			valueListItem4.DataValue = "ValueListItem2";
			valueListItem4.DisplayText = "150%";
			valueListItem5.DataValue = "ValueListItem3";
			valueListItem5.DisplayText = "100%";
			valueListItem6.DataValue = "ValueListItem4";
			valueListItem6.DisplayText = "75%";
			valueListItem7.DataValue = "ValueListItem5";
			valueListItem7.DisplayText = "50%";
			valueListItem8.DataValue = "ValueListItem6";
			valueListItem8.DisplayText = "25%";
			valueListItem9.DataValue = "ValueListItem7";
			valueListItem9.DisplayText = "10%";
			valueList1.ValueListItems.Add(valueListItem1);
			valueList1.ValueListItems.Add(valueListItem2);
			valueList1.ValueListItems.Add(valueListItem3);
			valueList1.ValueListItems.Add(valueListItem4);
			valueList1.ValueListItems.Add(valueListItem5);
			valueList1.ValueListItems.Add(valueListItem6);
			valueList1.ValueListItems.Add(valueListItem7);
			valueList1.ValueListItems.Add(valueListItem8);
			valueList1.ValueListItems.Add(valueListItem9);
			comboBoxTool2.ValueList = valueList1;
			comboBoxTool2.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.Label;
			appearance3.Image = 1;
			buttonTool8.SharedProps.AppearancesLarge.Appearance = appearance3;
			appearance4.Image = 1;
			buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance4;
			buttonTool8.SharedProps.Caption = "Back";
			buttonTool8.SharedProps.Category = "Print";
			buttonTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			appearance5.Image = 2;
			buttonTool9.SharedProps.AppearancesLarge.Appearance = appearance5;
			appearance6.Image = 2;
			buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance6;
			buttonTool9.SharedProps.Caption = "Forward";
			buttonTool9.SharedProps.Category = "Print";
			buttonTool10.SharedProps.Caption = "Close";
			buttonTool10.SharedProps.Category = "Print";
			buttonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			popupMenuTool2.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
			appearance7.Image = 3;
			popupMenuTool2.SharedProps.AppearancesLarge.Appearance = appearance7;
			appearance8.Image = 3;
			popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance8;
			popupMenuTool2.SharedProps.Caption = "Pages";
			popupMenuTool2.SharedProps.Category = "Print";
			popupMenuTool2.SharedProps.Tag = 1;
			stateButtonTool1.Checked = true;
			stateButtonTool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
											   stateButtonTool1,
											   stateButtonTool2,
											   stateButtonTool3,
											   stateButtonTool4});
			stateButtonTool5.Checked = true;
			stateButtonTool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool5.SharedProps.Caption = "One Page";
			stateButtonTool5.SharedProps.Category = "Print";
			stateButtonTool5.SharedProps.ShowInCustomizer = false;
			stateButtonTool5.SharedProps.Tag = 1;
			stateButtonTool6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool6.SharedProps.Caption = "Two Pages";
			stateButtonTool6.SharedProps.Category = "Print";
			stateButtonTool6.SharedProps.ShowInCustomizer = false;
			stateButtonTool6.SharedProps.Tag = 2;
			stateButtonTool7.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool7.SharedProps.Caption = "Three Pages";
			stateButtonTool7.SharedProps.Category = "Print";
			stateButtonTool7.SharedProps.ShowInCustomizer = false;
			stateButtonTool7.SharedProps.Tag = 3;
			stateButtonTool8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
			stateButtonTool8.SharedProps.Caption = "Four Pages";
			stateButtonTool8.SharedProps.Category = "Print";
			stateButtonTool8.SharedProps.ShowInCustomizer = false;
			stateButtonTool8.SharedProps.Tag = 4;
			this.toolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
										  buttonTool5,
										  comboBoxTool2,
										  buttonTool8,
										  buttonTool9,
										  buttonTool10,
										  popupMenuTool2,
										  stateButtonTool5,
										  stateButtonTool6,
										  stateButtonTool7,
										  stateButtonTool8});
			this.toolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManager1_ToolClick);
			this.toolbarsManager1.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.toolbarsManager1_ToolValueChanged);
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
			// formPrintPreviewDialog_Fill_Panel
			// 
			this.formPrintPreviewDialog_Fill_Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																			this.printPreviewControl1});
			this.formPrintPreviewDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.formPrintPreviewDialog_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.formPrintPreviewDialog_Fill_Panel.Location = new System.Drawing.Point(0, 27);
			this.formPrintPreviewDialog_Fill_Panel.Name = "formPrintPreviewDialog_Fill_Panel";
			this.formPrintPreviewDialog_Fill_Panel.Size = new System.Drawing.Size(440, 252);
			this.formPrintPreviewDialog_Fill_Panel.TabIndex = 0;
			// 
			// printPreviewControl1
			// 
			this.printPreviewControl1.AutoZoom = false;
			this.printPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.printPreviewControl1.Name = "printPreviewControl1";
			this.printPreviewControl1.Size = new System.Drawing.Size(440, 252);
			this.printPreviewControl1.TabIndex = 0;
			this.printPreviewControl1.Zoom = 0.3F;
			this.printPreviewControl1.StartPageChanged += new System.EventHandler(this.printPreviewControl1_StartPageChanged);
			// 
			// _frmPrintPreviewDialog_Toolbars_Dock_Area_Left
			// 
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.Name = "_frmPrintPreviewDialog_Toolbars_Dock_Area_Left";
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 252);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager1;
			// 
			// _frmPrintPreviewDialog_Toolbars_Dock_Area_Right
			// 
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(440, 27);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.Name = "_frmPrintPreviewDialog_Toolbars_Dock_Area_Right";
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 252);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager1;
			// 
			// _frmPrintPreviewDialog_Toolbars_Dock_Area_Top
			// 
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.Name = "_frmPrintPreviewDialog_Toolbars_Dock_Area_Top";
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(440, 27);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager1;
			// 
			// _frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom
			// 
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 279);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.Name = "_frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom";
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(440, 0);
			this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager1;
			// 
			// ultraStatusBar1
			// 
			this.ultraStatusBar1.Location = new System.Drawing.Point(0, 279);
			this.ultraStatusBar1.Name = "ultraStatusBar1";
			this.ultraStatusBar1.Size = new System.Drawing.Size(440, 23);
			this.ultraStatusBar1.TabIndex = 5;
			// 
			// PrintPreviewDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 302);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
															   this.formPrintPreviewDialog_Fill_Panel,
															   this._frmPrintPreviewDialog_Toolbars_Dock_Area_Left,
															   this._frmPrintPreviewDialog_Toolbars_Dock_Area_Right,
															   this._frmPrintPreviewDialog_Toolbars_Dock_Area_Top,
															   this._frmPrintPreviewDialog_Toolbars_Dock_Area_Bottom,
															   this.ultraStatusBar1});
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(375, 250);
			this.Name = "PrintPreviewDialog";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager1)).EndInit();
			this.formPrintPreviewDialog_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only Print and Close act directly; Back and Forward move StartPage, and the control's
		/// StartPageChanged event then refreshes the footer.
		/// </summary>
		private void toolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Print":
					if (printPreviewControl1.Document!=null)
					{
						CancelEventArgs cea=new CancelEventArgs();
						this.OnPrinting(cea);
						// Any Printing subscriber can veto the print by setting Cancel.
						if (!cea.Cancel)
						{
							// Mono's preview control leaves its own preview controller on the document.
							printPreviewControl1.Document.PrintController = new System.Drawing.Printing.StandardPrintController();
							printPreviewControl1.Document.Print();
						}
					}
					break;
				case "Back":
					printPreviewControl1.StartPage--;
					break;
				case "Forward":
					printPreviewControl1.StartPage++;
					break;
				case "Close":
					this.Close();
					break;
				default:
					// The flag keeps this handler from acting on clicks raised while it is already
					// updating the page buttons.
					if (!this.internalInitiatedStateChange && e.Tool.SharedProps.Tag!=null)
					{
						// Only tools with an int Tag choose a page layout. The Pages tool itself
						// carries Tag 1, so clicking it selects one page.
						if (e.Tool.SharedProps.Tag.GetType().Equals(typeof(int)))
						{
							internalInitiatedStateChange=true;
							this.curControlColumns=(int)e.Tool.SharedProps.Tag;
							// The menu checkmarks are updated before the layout changes;
							// SetControlColumns then recomputes the Forward button for the new
							// page count per screen.
							UpdateMenuState(e.Tool);
							SetControlColumns();
							this.internalInitiatedStateChange=false;
						}
					}
					break;
			}
		}

		/// <summary>
		/// e.Tool is only cast to ComboBoxTool for the Zoom key. Example: selecting "100%" gives
		/// index 4, zoom[4] = 1.0, and AutoZoom is turned off; selecting "Auto" gives index 0,
		/// zoom[0] = 0.0, and AutoZoom is turned on.
		/// </summary>
		private void toolbarsManager1_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
		{
			ComboBoxTool tool=e.Tool as ComboBoxTool;
			switch (e.Tool.Key)
			{
				case "Zoom":
					// no item chosen (e.g. text typed into the box) keeps the zoom as it is
					if (tool.SelectedIndex<0)
					{
						break;
					}
					double z=zoom[tool.SelectedIndex];
					if (z!=0.0)
					{
						printPreviewControl1.Zoom=z;
						printPreviewControl1.AutoZoom=false;
					}
					else
					{
						printPreviewControl1.AutoZoom=true;
					}
					break;
			}
		}

		/// <summary>
		/// Keeps the footer and Back/Forward buttons in step whenever the first visible page moves,
		/// from the toolbar or from the control itself.
		/// </summary>
		private void printPreviewControl1_StartPageChanged(object sender, System.EventArgs e)
		{
			UpdateFooter();
		}

		private void printDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// pageCount is recounted on every print run, whether for the preview or the printer, so
			// it ends equal to the number of pages printed.
			pageCount=0;
		}

		private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			pageCount++;
		}

		private void printDocument_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			// The page count is only final after the run, so the footer is refreshed here.
			UpdateFooter();
		}

		/// <summary>
		/// Handlers run synchronously on the caller's thread after the new document is hooked, so
		/// they already see the new Document.
		/// </summary>
		protected virtual void OnDocumentChanged(EventArgs e) 
		{
			if (documentChangedHandler!=null)
			{
				documentChangedHandler(this,e);
			}
		}

		/// <summary>
		/// All subscribers share one CancelEventArgs and run in order, so a later subscriber sees,
		/// and can reset, a Cancel set by an earlier one.
		/// </summary>
		protected virtual void OnPrinting(CancelEventArgs e)
		{
			if (this.printingHandler!=null)
			{
				printingHandler(this,e);
			}
		}


		/// <summary>
		/// Returning false keeps the designer from writing AutoScaleBaseSize; the constructor sets
		/// it instead.
		/// </summary>
		protected bool ShouldSerializeAutoScaleBaseSize()
		{
			return false;
		}

		/// <summary>
		/// Only stored by the designer when it differs from the default set in the constructor.
		/// </summary>
		protected bool ShouldSerializeMinimumSize()
		{
			return !min.Equals(this.MinimumSize);
		}

		/// <summary>
		/// Expects every item in the Pages menu to be a StateButtonTool with an int Tag; any other
		/// item would fail the cast. Example: clicking "Three Pages" (Tag 3) checks it and unchecks
		/// the items tagged 1, 2 and 4.
		/// </summary>
		private void UpdateMenuState(ToolBase tool)
		{
			PopupMenuTool mTool=(PopupMenuTool)this.toolbarsManager1.Tools["Pages"];
			foreach (StateButtonTool t in mTool.Tools)
			{
				// Checks only the button whose Tag equals the chosen one, so exactly one layout
				// shows as checked.
				t.Checked=((int)t.SharedProps.Tag==(int)tool.SharedProps.Tag);
			}
		}

		/// <summary>
		/// Example: Tag 2 gives 2 columns in 1 row; Tag 4 gives a 2 by 2 grid, so four pages are
		/// visible in both layouts that show four.
		/// </summary>
		private void SetControlColumns()
		{
			if (this.curControlColumns<4)
			{
				printPreviewControl1.Columns=this.curControlColumns;
				printPreviewControl1.Rows=1;
			}
			else
			{
				printPreviewControl1.Columns=2;
				printPreviewControl1.Rows=2;
			}
			this.UpdateFooter();
		}

		/// <summary>
		/// Called on start page changes, at the end of each print run and after a layout change.
		/// </summary>
		private void UpdateFooter()
		{
			// With no document, both navigation buttons are disabled and the footer is blank,
			// whatever pageCount still holds.
			if (printPreviewControl1.Document==null)
			{
				this.toolbarsManager1.Tools["Back"].SharedProps.Enabled=false;
				this.toolbarsManager1.Tools["Forward"].SharedProps.Enabled=false;
				this.ultraStatusBar1.Text=string.Empty;
				return;
			}
			// Back is enabled only while an earlier page exists, that is while StartPage is above
			// zero.
			this.toolbarsManager1.Tools["Back"].SharedProps.Enabled=(printPreviewControl1.StartPage>0);
			// pageCount holds the page count of the last render. Example: 10 pages, 2 columns,
			// StartPage 7 gives 9 < 10, so Forward is enabled; at StartPage 8, 10 < 10 disables
			// it.
			this.toolbarsManager1.Tools["Forward"].SharedProps.Enabled=(printPreviewControl1.StartPage+this.curControlColumns<pageCount);
			// StartPage is zero-based, so it is shown plus one.
			this.ultraStatusBar1.Text=String.Format("Page {0} of {1}",printPreviewControl1.StartPage+1,pageCount);
		}
	}

}
