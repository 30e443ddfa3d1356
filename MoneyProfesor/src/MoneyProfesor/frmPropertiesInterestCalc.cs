/*
 * A properties dialog that edits two rows of a study's Frequency table: one for how often interest
 * is calculated and one for how often it is applied, each with a date editor and an interval
 * combo. SetStudy attaches the caller's lookup and study data sets and binds each group box
 * through its own binding context. SetData then moves each context to the row mapped from the
 * periodic calculator's two frequency objects and opens an edit on each. The combos' Validating
 * handlers, OK and OnClosing all refuse a pair whose apply value is below its calc value; closing
 * commits or cancels both edits together.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.InterestCalculators;

namespace MoneyProfesor
{
	public class frmPropertiesInterestCalc : frmPropertiesBase
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Lookups _Lookups;
		private StudyV1_0 _Study;
		internal System.Windows.Forms.GroupBox BindingGroupCalc;
		internal System.Windows.Forms.GroupBox BindingGroupApply;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor ultraDateTimeEditor1;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor ultraDateTimeEditor2;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.PictureBox pictureBoxError;
		private System.Windows.Forms.Label labError;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbCalc;
		private System.Windows.Forms.ComboBox cmbApply;
		/// <summary>
		/// The getter reads _Study on each call, so after SetStudy it returns the manager for the
		/// caller's data set rather than the one created in InitializeComponent.
		/// </summary>
		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseCalc {
			get {
				// This is the same data source and member as the apply manager, but it comes from
				// the calc group's own context, so it tracks a separate current row.
				return BindingGroupCalc.BindingContext[_Study, _Study.Frequency.TableName];
			}
		}

		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseApply {
			get { return BindingGroupApply.BindingContext[_Study, _Study.Frequency.TableName]; }
		}
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Shared by SetStudy, which binds through it, and SetData, which positions the managers
		/// through it.
		/// </summary>
		private BindingHelper lBinder = null;

		public frmPropertiesInterestCalc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Each group box gets its own BindingContext, so the calc and apply groups can sit on
			// different rows of the same Frequency table. With one shared context, both would show
			// the same row.
			BindingGroupCalc.BindingContext = new System.Windows.Forms.BindingContext();
			BindingGroupApply.BindingContext= new System.Windows.Forms.BindingContext();

			lBinder = new BindingHelper();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			base.OnClosing (e);
			// Mono raises Closing as soon as OK sets DialogResult, before cmdOK_Click can set it
			// back to None, so an invalid pair is refused here as well.
			if (this.DialogResult == DialogResult.OK && ! CalcNotMoreFrequentThanApply()) e.Cancel = true;
			// Edits are only committed or discarded when the close actually goes ahead.
			if (! e.Cancel) {
				// Both managers are ended, or both cancelled, so the calc and apply rows never end
				// up half committed.
				if (this.DialogResult == DialogResult.OK) {
					this.BindingManagerBaseCalc.EndCurrentEdit();
					this.BindingManagerBaseApply.EndCurrentEdit();
				} else {
					this.BindingManagerBaseCalc.CancelCurrentEdit();
					this.BindingManagerBaseApply.CancelCurrentEdit();
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// The error picture reuses the provider's icon, so it matches the icons shown beside
			// the controls.
			pictureBoxError.Image = this.errorProvider1.Icon.ToBitmap();
			base.OnLoad (e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPropertiesInterestCalc));
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance resource1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance resource2 = new Infragistics.Win.Appearance();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labError = new System.Windows.Forms.Label();
			this.pictureBoxError = new System.Windows.Forms.PictureBox();
			this.BindingGroupApply = new System.Windows.Forms.GroupBox();
			this.cmbApply = new System.Windows.Forms.ComboBox();
			this._Study = new MoneyProfesor.StudyV1_0();
			this._Lookups = new MoneyProfesor.Lookups();
			this.ultraDateTimeEditor2 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.BindingGroupCalc = new System.Windows.Forms.GroupBox();
			this.cmbCalc = new System.Windows.Forms.ComboBox();
			this.ultraDateTimeEditor1 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			this.BindingGroupApply.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._Study)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._Lookups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor2)).BeginInit();
			this.BindingGroupCalc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor1)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdCancel
			// 
			this.cmdCancel.Visible = ((bool)(resources.GetObject("cmdCancel.Visible")));
			// 
			// cmdOK
			// 
			this.cmdOK.Visible = ((bool)(resources.GetObject("cmdOK.Visible")));
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.ultraTabPageControl1});
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = resources.GetString("ultraTab1.Text");
			ultraTab1.ToolTipText = resources.GetString("ultraTab1.ToolTipText");
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1});
			this.ultraTabControl1.Visible = ((bool)(resources.GetObject("ultraTabControl1.Visible")));
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.AccessibleDescription = ((string)(resources.GetObject("ultraTabPageControl1.AccessibleDescription")));
			this.ultraTabPageControl1.AccessibleName = ((string)(resources.GetObject("ultraTabPageControl1.AccessibleName")));
			this.ultraTabPageControl1.AutoScroll = ((bool)(resources.GetObject("ultraTabPageControl1.AutoScroll")));
			this.ultraTabPageControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ultraTabPageControl1.AutoScrollMargin")));
			this.ultraTabPageControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ultraTabPageControl1.AutoScrollMinSize")));
			this.ultraTabPageControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.label3,
																							   this.label2,
																							   this.labError,
																							   this.pictureBoxError,
																							   this.BindingGroupApply,
																							   this.BindingGroupCalc});
			this.ultraTabPageControl1.Enabled = ((bool)(resources.GetObject("ultraTabPageControl1.Enabled")));
			this.errorProvider1.SetError(this.ultraTabPageControl1, resources.GetString("ultraTabPageControl1.Error"));
			this.ultraTabPageControl1.Font = ((System.Drawing.Font)(resources.GetObject("ultraTabPageControl1.Font")));
			this.errorProvider1.SetIconAlignment(this.ultraTabPageControl1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ultraTabPageControl1.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.ultraTabPageControl1, ((int)(resources.GetObject("ultraTabPageControl1.IconPadding"))));
			this.ultraTabPageControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraTabPageControl1.ImeMode")));
			this.ultraTabPageControl1.Location = ((System.Drawing.Point)(resources.GetObject("ultraTabPageControl1.Location")));
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraTabPageControl1.RightToLeft")));
			this.ultraTabPageControl1.Size = ((System.Drawing.Size)(resources.GetObject("ultraTabPageControl1.Size")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = ((string)(resources.GetObject("label3.AccessibleDescription")));
			this.label3.AccessibleName = ((string)(resources.GetObject("label3.AccessibleName")));
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.errorProvider1.SetError(this.label3, resources.GetString("label3.Error"));
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.errorProvider1.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = ((string)(resources.GetObject("label2.AccessibleDescription")));
			this.label2.AccessibleName = ((string)(resources.GetObject("label2.AccessibleName")));
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.errorProvider1.SetError(this.label2, resources.GetString("label2.Error"));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// labError
			// 
			this.labError.AccessibleDescription = ((string)(resources.GetObject("labError.AccessibleDescription")));
			this.labError.AccessibleName = ((string)(resources.GetObject("labError.AccessibleName")));
			this.labError.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labError.Anchor")));
			this.labError.AutoSize = ((bool)(resources.GetObject("labError.AutoSize")));
			this.labError.BackColor = System.Drawing.Color.Transparent;
			this.labError.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labError.Dock")));
			this.labError.Enabled = ((bool)(resources.GetObject("labError.Enabled")));
			this.errorProvider1.SetError(this.labError, resources.GetString("labError.Error"));
			this.labError.Font = ((System.Drawing.Font)(resources.GetObject("labError.Font")));
			this.labError.ForeColor = System.Drawing.Color.Red;
			this.errorProvider1.SetIconAlignment(this.labError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labError.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.labError, ((int)(resources.GetObject("labError.IconPadding"))));
			this.labError.Image = ((System.Drawing.Image)(resources.GetObject("labError.Image")));
			this.labError.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labError.ImageAlign")));
			this.labError.ImageIndex = ((int)(resources.GetObject("labError.ImageIndex")));
			this.labError.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labError.ImeMode")));
			this.labError.Location = ((System.Drawing.Point)(resources.GetObject("labError.Location")));
			this.labError.Name = "labError";
			this.labError.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labError.RightToLeft")));
			this.labError.Size = ((System.Drawing.Size)(resources.GetObject("labError.Size")));
			this.labError.TabIndex = ((int)(resources.GetObject("labError.TabIndex")));
			this.labError.Text = resources.GetString("labError.Text");
			this.labError.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labError.TextAlign")));
			this.labError.Visible = ((bool)(resources.GetObject("labError.Visible")));
			// 
			// pictureBoxError
			// 
			this.pictureBoxError.AccessibleDescription = ((string)(resources.GetObject("pictureBoxError.AccessibleDescription")));
			this.pictureBoxError.AccessibleName = ((string)(resources.GetObject("pictureBoxError.AccessibleName")));
			this.pictureBoxError.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBoxError.Anchor")));
			this.pictureBoxError.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxError.BackgroundImage")));
			this.pictureBoxError.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBoxError.Dock")));
			this.pictureBoxError.Enabled = ((bool)(resources.GetObject("pictureBoxError.Enabled")));
			this.errorProvider1.SetError(this.pictureBoxError, resources.GetString("pictureBoxError.Error"));
			this.pictureBoxError.Font = ((System.Drawing.Font)(resources.GetObject("pictureBoxError.Font")));
			this.errorProvider1.SetIconAlignment(this.pictureBoxError, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBoxError.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.pictureBoxError, ((int)(resources.GetObject("pictureBoxError.IconPadding"))));
			this.pictureBoxError.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxError.Image")));
			this.pictureBoxError.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBoxError.ImeMode")));
			this.pictureBoxError.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxError.Location")));
			this.pictureBoxError.Name = "pictureBoxError";
			this.pictureBoxError.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBoxError.RightToLeft")));
			this.pictureBoxError.Size = ((System.Drawing.Size)(resources.GetObject("pictureBoxError.Size")));
			this.pictureBoxError.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBoxError.SizeMode")));
			this.pictureBoxError.TabIndex = ((int)(resources.GetObject("pictureBoxError.TabIndex")));
			this.pictureBoxError.TabStop = false;
			this.pictureBoxError.Text = resources.GetString("pictureBoxError.Text");
			this.pictureBoxError.Visible = ((bool)(resources.GetObject("pictureBoxError.Visible")));
			// 
			// BindingGroupApply
			// 
			this.BindingGroupApply.AccessibleDescription = ((string)(resources.GetObject("BindingGroupApply.AccessibleDescription")));
			this.BindingGroupApply.AccessibleName = ((string)(resources.GetObject("BindingGroupApply.AccessibleName")));
			this.BindingGroupApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindingGroupApply.Anchor")));
			this.BindingGroupApply.BackColor = System.Drawing.Color.Transparent;
			this.BindingGroupApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BindingGroupApply.BackgroundImage")));
			this.BindingGroupApply.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.cmbApply,
																							this.ultraDateTimeEditor2});
			this.BindingGroupApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindingGroupApply.Dock")));
			this.BindingGroupApply.Enabled = ((bool)(resources.GetObject("BindingGroupApply.Enabled")));
			this.errorProvider1.SetError(this.BindingGroupApply, resources.GetString("BindingGroupApply.Error"));
			this.BindingGroupApply.Font = ((System.Drawing.Font)(resources.GetObject("BindingGroupApply.Font")));
			this.errorProvider1.SetIconAlignment(this.BindingGroupApply, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("BindingGroupApply.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.BindingGroupApply, ((int)(resources.GetObject("BindingGroupApply.IconPadding"))));
			this.BindingGroupApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindingGroupApply.ImeMode")));
			this.BindingGroupApply.Location = ((System.Drawing.Point)(resources.GetObject("BindingGroupApply.Location")));
			this.BindingGroupApply.Name = "BindingGroupApply";
			this.BindingGroupApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindingGroupApply.RightToLeft")));
			this.BindingGroupApply.Size = ((System.Drawing.Size)(resources.GetObject("BindingGroupApply.Size")));
			this.BindingGroupApply.TabIndex = ((int)(resources.GetObject("BindingGroupApply.TabIndex")));
			this.BindingGroupApply.TabStop = false;
			this.BindingGroupApply.Text = resources.GetString("BindingGroupApply.Text");
			this.BindingGroupApply.Visible = ((bool)(resources.GetObject("BindingGroupApply.Visible")));
			// 
			// cmbApply
			// 
			this.cmbApply.AccessibleDescription = ((string)(resources.GetObject("cmbApply.AccessibleDescription")));
			this.cmbApply.AccessibleName = ((string)(resources.GetObject("cmbApply.AccessibleName")));
			this.cmbApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbApply.Anchor")));
			this.cmbApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbApply.BackgroundImage")));
			this.cmbApply.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this._Study, "Frequency.Unit"));
			this.cmbApply.DataSource = this._Lookups.Intervals;
			this.cmbApply.DisplayMember = "IntervalAdjective";
			this.cmbApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbApply.Dock")));
			this.cmbApply.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbApply.Enabled = ((bool)(resources.GetObject("cmbApply.Enabled")));
			this.errorProvider1.SetError(this.cmbApply, resources.GetString("cmbApply.Error"));
			this.cmbApply.Font = ((System.Drawing.Font)(resources.GetObject("cmbApply.Font")));
			this.errorProvider1.SetIconAlignment(this.cmbApply, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbApply.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.cmbApply, ((int)(resources.GetObject("cmbApply.IconPadding"))));
			this.cmbApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbApply.ImeMode")));
			this.cmbApply.IntegralHeight = ((bool)(resources.GetObject("cmbApply.IntegralHeight")));
			this.cmbApply.ItemHeight = ((int)(resources.GetObject("cmbApply.ItemHeight")));
			this.cmbApply.Location = ((System.Drawing.Point)(resources.GetObject("cmbApply.Location")));
			this.cmbApply.MaxDropDownItems = ((int)(resources.GetObject("cmbApply.MaxDropDownItems")));
			this.cmbApply.MaxLength = ((int)(resources.GetObject("cmbApply.MaxLength")));
			this.cmbApply.Name = "cmbApply";
			this.cmbApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbApply.RightToLeft")));
			this.cmbApply.Size = ((System.Drawing.Size)(resources.GetObject("cmbApply.Size")));
			this.cmbApply.TabIndex = ((int)(resources.GetObject("cmbApply.TabIndex")));
			this.cmbApply.Text = resources.GetString("cmbApply.Text");
			this.cmbApply.ValueMember = "Value";
			this.cmbApply.Visible = ((bool)(resources.GetObject("cmbApply.Visible")));
			this.cmbApply.Validating += new System.ComponentModel.CancelEventHandler(this.cmbApply_Validating);
			// 
			// _Study
			// 
			this._Study.DataSetName = "StudyV1_0";
			this._Study.Locale = new System.Globalization.CultureInfo("en-US");
			this._Study.Namespace = "http://www.finance-study.example/StudyV1_0.xsd";
			// 
			// _Lookups
			// 
			this._Lookups.DataSetName = "Lookups";
			this._Lookups.Locale = new System.Globalization.CultureInfo("en-US");
			this._Lookups.Namespace = "http://tempuri.org/Lookups.xsd";
			// 
			// ultraDateTimeEditor2
			// 
			this.ultraDateTimeEditor2.AccessibleDescription = ((string)(resources.GetObject("ultraDateTimeEditor2.AccessibleDescription")));
			this.ultraDateTimeEditor2.AccessibleName = ((string)(resources.GetObject("ultraDateTimeEditor2.AccessibleName")));
			this.ultraDateTimeEditor2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ultraDateTimeEditor2.Anchor")));
			resource1.FontData.Bold = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Bold")));
			resource1.FontData.Italic = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Italic")));
			resource1.FontData.Name = resources.GetString("resource.Name");
			resource1.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints")));
			resource1.FontData.Strikeout = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Strikeout")));
			resource1.FontData.Underline = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Underline")));
			this.ultraDateTimeEditor2.Appearance = resource1;
			this.ultraDateTimeEditor2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraDateTimeEditor2.BackgroundImage")));
			this.ultraDateTimeEditor2.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._Study, "Frequency.StartDate"));
			this.ultraDateTimeEditor2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ultraDateTimeEditor2.Dock")));
			this.ultraDateTimeEditor2.Enabled = ((bool)(resources.GetObject("ultraDateTimeEditor2.Enabled")));
			this.errorProvider1.SetError(this.ultraDateTimeEditor2, resources.GetString("ultraDateTimeEditor2.Error"));
			this.ultraDateTimeEditor2.Font = ((System.Drawing.Font)(resources.GetObject("ultraDateTimeEditor2.Font")));
			this.errorProvider1.SetIconAlignment(this.ultraDateTimeEditor2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ultraDateTimeEditor2.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.ultraDateTimeEditor2, ((int)(resources.GetObject("ultraDateTimeEditor2.IconPadding"))));
			this.ultraDateTimeEditor2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraDateTimeEditor2.ImeMode")));
			this.ultraDateTimeEditor2.Location = ((System.Drawing.Point)(resources.GetObject("ultraDateTimeEditor2.Location")));
			this.ultraDateTimeEditor2.Name = "ultraDateTimeEditor2";
			this.ultraDateTimeEditor2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraDateTimeEditor2.RightToLeft")));
			this.ultraDateTimeEditor2.Size = ((System.Drawing.Size)(resources.GetObject("ultraDateTimeEditor2.Size")));
			this.ultraDateTimeEditor2.TabIndex = ((int)(resources.GetObject("ultraDateTimeEditor2.TabIndex")));
			this.ultraDateTimeEditor2.Visible = ((bool)(resources.GetObject("ultraDateTimeEditor2.Visible")));
			// 
			// BindingGroupCalc
			// 
			this.BindingGroupCalc.AccessibleDescription = ((string)(resources.GetObject("BindingGroupCalc.AccessibleDescription")));
			this.BindingGroupCalc.AccessibleName = ((string)(resources.GetObject("BindingGroupCalc.AccessibleName")));
			this.BindingGroupCalc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BindingGroupCalc.Anchor")));
			this.BindingGroupCalc.BackColor = System.Drawing.Color.Transparent;
			this.BindingGroupCalc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BindingGroupCalc.BackgroundImage")));
			this.BindingGroupCalc.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.cmbCalc,
																							this.ultraDateTimeEditor1});
			this.BindingGroupCalc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BindingGroupCalc.Dock")));
			this.BindingGroupCalc.Enabled = ((bool)(resources.GetObject("BindingGroupCalc.Enabled")));
			this.errorProvider1.SetError(this.BindingGroupCalc, resources.GetString("BindingGroupCalc.Error"));
			this.BindingGroupCalc.Font = ((System.Drawing.Font)(resources.GetObject("BindingGroupCalc.Font")));
			this.errorProvider1.SetIconAlignment(this.BindingGroupCalc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("BindingGroupCalc.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.BindingGroupCalc, ((int)(resources.GetObject("BindingGroupCalc.IconPadding"))));
			this.BindingGroupCalc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BindingGroupCalc.ImeMode")));
			this.BindingGroupCalc.Location = ((System.Drawing.Point)(resources.GetObject("BindingGroupCalc.Location")));
			this.BindingGroupCalc.Name = "BindingGroupCalc";
			this.BindingGroupCalc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BindingGroupCalc.RightToLeft")));
			this.BindingGroupCalc.Size = ((System.Drawing.Size)(resources.GetObject("BindingGroupCalc.Size")));
			this.BindingGroupCalc.TabIndex = ((int)(resources.GetObject("BindingGroupCalc.TabIndex")));
			this.BindingGroupCalc.TabStop = false;
			this.BindingGroupCalc.Text = resources.GetString("BindingGroupCalc.Text");
			this.BindingGroupCalc.Visible = ((bool)(resources.GetObject("BindingGroupCalc.Visible")));
			// 
			// cmbCalc
			// 
			this.cmbCalc.AccessibleDescription = ((string)(resources.GetObject("cmbCalc.AccessibleDescription")));
			this.cmbCalc.AccessibleName = ((string)(resources.GetObject("cmbCalc.AccessibleName")));
			this.cmbCalc.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbCalc.Anchor")));
			this.cmbCalc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbCalc.BackgroundImage")));
			this.cmbCalc.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this._Study, "Frequency.Unit"));
			this.cmbCalc.DataSource = this._Lookups.Intervals;
			this.cmbCalc.DisplayMember = "IntervalAdjective";
			this.cmbCalc.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbCalc.Dock")));
			this.cmbCalc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCalc.Enabled = ((bool)(resources.GetObject("cmbCalc.Enabled")));
			this.errorProvider1.SetError(this.cmbCalc, resources.GetString("cmbCalc.Error"));
			this.cmbCalc.Font = ((System.Drawing.Font)(resources.GetObject("cmbCalc.Font")));
			this.errorProvider1.SetIconAlignment(this.cmbCalc, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbCalc.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.cmbCalc, ((int)(resources.GetObject("cmbCalc.IconPadding"))));
			this.cmbCalc.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbCalc.ImeMode")));
			this.cmbCalc.IntegralHeight = ((bool)(resources.GetObject("cmbCalc.IntegralHeight")));
			this.cmbCalc.ItemHeight = ((int)(resources.GetObject("cmbCalc.ItemHeight")));
			this.cmbCalc.Location = ((System.Drawing.Point)(resources.GetObject("cmbCalc.Location")));
			this.cmbCalc.MaxDropDownItems = ((int)(resources.GetObject("cmbCalc.MaxDropDownItems")));
			this.cmbCalc.MaxLength = ((int)(resources.GetObject("cmbCalc.MaxLength")));
			this.cmbCalc.Name = "cmbCalc";
			this.cmbCalc.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbCalc.RightToLeft")));
			this.cmbCalc.Size = ((System.Drawing.Size)(resources.GetObject("cmbCalc.Size")));
			this.cmbCalc.TabIndex = ((int)(resources.GetObject("cmbCalc.TabIndex")));
			this.cmbCalc.Text = resources.GetString("cmbCalc.Text");
			this.cmbCalc.ValueMember = "Value";
			this.cmbCalc.Visible = ((bool)(resources.GetObject("cmbCalc.Visible")));
			this.cmbCalc.Validating += new System.ComponentModel.CancelEventHandler(this.cmbCalc_Validating);
			// 
			// ultraDateTimeEditor1
			// 
			this.ultraDateTimeEditor1.AccessibleDescription = ((string)(resources.GetObject("ultraDateTimeEditor1.AccessibleDescription")));
			this.ultraDateTimeEditor1.AccessibleName = ((string)(resources.GetObject("ultraDateTimeEditor1.AccessibleName")));
			this.ultraDateTimeEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ultraDateTimeEditor1.Anchor")));
			resource2.FontData.Bold = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Bold1")));
			resource2.FontData.Italic = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Italic1")));
			resource2.FontData.Name = resources.GetString("resource.Name1");
			resource2.FontData.SizeInPoints = ((float)(resources.GetObject("resource.SizeInPoints1")));
			resource2.FontData.Strikeout = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Strikeout1")));
			resource2.FontData.Underline = ((Infragistics.Win.DefaultableBoolean)(resources.GetObject("resource.Underline1")));
			this.ultraDateTimeEditor1.Appearance = resource2;
			this.ultraDateTimeEditor1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraDateTimeEditor1.BackgroundImage")));
			this.ultraDateTimeEditor1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._Study, "Frequency.StartDate"));
			this.ultraDateTimeEditor1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ultraDateTimeEditor1.Dock")));
			this.ultraDateTimeEditor1.Enabled = ((bool)(resources.GetObject("ultraDateTimeEditor1.Enabled")));
			this.errorProvider1.SetError(this.ultraDateTimeEditor1, resources.GetString("ultraDateTimeEditor1.Error"));
			this.ultraDateTimeEditor1.Font = ((System.Drawing.Font)(resources.GetObject("ultraDateTimeEditor1.Font")));
			this.errorProvider1.SetIconAlignment(this.ultraDateTimeEditor1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ultraDateTimeEditor1.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.ultraDateTimeEditor1, ((int)(resources.GetObject("ultraDateTimeEditor1.IconPadding"))));
			this.ultraDateTimeEditor1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraDateTimeEditor1.ImeMode")));
			this.ultraDateTimeEditor1.Location = ((System.Drawing.Point)(resources.GetObject("ultraDateTimeEditor1.Location")));
			this.ultraDateTimeEditor1.Name = "ultraDateTimeEditor1";
			this.ultraDateTimeEditor1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraDateTimeEditor1.RightToLeft")));
			this.ultraDateTimeEditor1.Size = ((System.Drawing.Size)(resources.GetObject("ultraDateTimeEditor1.Size")));
			this.ultraDateTimeEditor1.TabIndex = ((int)(resources.GetObject("ultraDateTimeEditor1.TabIndex")));
			this.ultraDateTimeEditor1.Visible = ((bool)(resources.GetObject("ultraDateTimeEditor1.Visible")));
			// 
			// errorProvider1
			// 
			this.errorProvider1.DataMember = null;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// frmPropertiesInterestCalc
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ultraTabControl1,
																		  this.cmdCancel,
																		  this.cmdOK});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmPropertiesInterestCalc";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.BindingGroupApply.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._Study)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._Lookups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor2)).EndInit();
			this.BindingGroupCalc.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraDateTimeEditor1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must run before SetData, because the binding managers SetData uses are looked up on the
		/// _Study assigned here.
		/// </summary>
		internal void SetStudy(Lookups lookups, StudyV1_0 aStudy) {
			_Lookups = lookups;
			_Study = aStudy;
			// The combos list the lookup table itself: Mono's combo box cannot follow a
			// "Table.Column" member into a DataSet.
			this.cmbCalc.DataSource = lookups.Intervals;
			this.cmbApply.DataSource = lookups.Intervals;
			// Four calls cover each group box with each data set. Every call pairs the form's own
			// context with that group's private context.
			lBinder.PerformDataBindings(this.BindingContext, BindingGroupCalc.BindingContext, lookups, BindingGroupCalc);
			lBinder.PerformDataBindings(this.BindingContext, BindingGroupApply.BindingContext, lookups, BindingGroupApply);
			lBinder.PerformDataBindings(this.BindingContext, BindingGroupCalc.BindingContext, aStudy, BindingGroupCalc);
			lBinder.PerformDataBindings(this.BindingContext, BindingGroupApply.BindingContext, aStudy, BindingGroupApply);
		}

		/// <summary>
		/// If the account's calculator is some other type, the as-cast gives null and the overload
		/// below fails when it reads calc.FrequencyCalc.
		/// </summary>
		internal void SetData(Event aEvent, MappingManagerStudy objectRowMapping) {
			// The account's InterestCalc is expected to be an Intcalc_Periodic.
			Intcalc_Periodic lCalc = aEvent.CreatingAction.Account.InterestCalc as Intcalc_Periodic;
			this.SetData(lCalc, objectRowMapping);
		}

		internal void SetData(Intcalc_Periodic calc, MappingManagerStudy objectRowMapping) {
			// The two frequency objects can map to different rows, which is why the groups keep
			// separate contexts and separate current positions.
			System.Data.DataRow lRowCalc = objectRowMapping.GetRowForObject(calc.FrequencyCalc);
			System.Data.DataRow lRowApply = objectRowMapping.GetRowForObject(calc.FrequencyApply);
			// The position has to be set first, because BeginEdit below acts on whatever row view
			// is Current at that moment.
			lBinder.AutosetPositionInManager(this.BindingManagerBaseCalc, lRowCalc);
			lBinder.AutosetPositionInManager(this.BindingManagerBaseApply, lRowApply);
			// Mono's bindings write straight into the row; an open edit keeps the changes proposed
			// until OnClosing ends or cancels it.
			((DataRowView)this.BindingManagerBaseCalc.Current).BeginEdit();
			((DataRowView)this.BindingManagerBaseApply.Current).BeginEdit();
		}


		/// <summary>
		/// For example, apply 3 and calc 1 returns true, while apply 1 and calc 3 returns false.
		/// With no selection, SelectedValue is null and the unboxing cast throws.
		/// </summary>
		private bool CalcNotMoreFrequentThanApply() {
			// The selection is valid when the apply value is at least the calc value, so equal
			// intervals pass. Both SelectedValues must hold boxed ints.
			if ((int)this.cmbApply.SelectedValue >= (int)this.cmbCalc.SelectedValue) {
				return true;
			} else {
				return false;
			}
		}


		/// <summary>
		/// Used by both Validating handlers. The provider icon goes on the given control only,
		/// while labError and pictureBoxError are shared by both combos.
		/// </summary>
		private void SetErrorMessage(System.Windows.Forms.Control ctrl, string pErrorMessage) {
			this.errorProvider1.SetError(ctrl, pErrorMessage);
			this.labError.Text = pErrorMessage;
			// An empty message clears the error and hides both the label and the picture.
			bool lVisible = pErrorMessage != string.Empty;
			this.labError.Visible = lVisible;
			this.pictureBoxError.Visible = lVisible;
		}

		/// <summary>
		/// OnClosing repeats this check, since the OK result may already have started the close.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e) {
			// Setting DialogResult back to None keeps the dialog open, so OnClosing never commits
			// an invalid pair.
			if (CalcNotMoreFrequentThanApply() == false) this.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// A valid pair clears the error icon only on cmbApply. An icon left on cmbCalc stays until
		/// cmbCalc validates again, although the label and picture are hidden at once.
		/// </summary>
		private void cmbApply_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (CalcNotMoreFrequentThanApply()) {
				this.SetErrorMessage(cmbApply, "");
			} else {
				SetErrorMessage(cmbApply, "Interest cannot be applied more frequently than it is calculated.");
				// Cancelling keeps focus in the combo until the pair is valid.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// This mirrors cmbApply_Validating with the message worded from the calc side. It sets or
		/// clears only cmbCalc's own icon.
		/// </summary>
		private void cmbCalc_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (CalcNotMoreFrequentThanApply()) {
				this.SetErrorMessage(cmbCalc, "");
			} else {
				this.SetErrorMessage(cmbCalc, "Interest cannot be calculated less frequently than it is applied.");
				e.Cancel = true;
			}
		}
	}
}
