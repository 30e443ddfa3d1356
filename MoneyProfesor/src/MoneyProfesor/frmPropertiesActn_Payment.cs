/*
 * Edits a payment through data binding. SetStudy attaches the form to the lookups and the study,
 * and SetData positions the action and frequency managers on the event's rows and opens an edit on
 * each. OnClosing ends both edits on OK and cancels them otherwise. Name and amount go to the
 * action row, while occurrence type, date, count and unit go to the frequency row. Changing the
 * occurrence type enables or disables the interval controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Frequencies;

namespace MoneyProfesor
{
	/// <summary>
	/// Properties of a payment: its name and amount, and its frequency, either a single date or
	/// every N intervals from a start date. The controls are bound to the action's and the
	/// frequency's rows; edits are committed only when the dialog closes with OK.
	/// </summary>
	public class frmPropertiesActn_Payment : frmPropertiesBase
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Lookups _Lookups;
		private StudyV1_0 _Study;
		private System.Windows.Forms.Label labName;
		private System.Windows.Forms.Label labAmount;
		private System.Windows.Forms.Label labOccurs;
		private System.Windows.Forms.Label labStart;
		private System.Windows.Forms.Label labEvery;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtAmount;
		private System.Windows.Forms.ComboBox cmbFrequencyType;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtStart;
		private System.Windows.Forms.TextBox txtCount;
		private System.Windows.Forms.ComboBox cmbUnit;
		private BindingHelper lBinder = new BindingHelper();

		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseAction {
			get { return this.BindingContext[_Study, _Study.Action.TableName]; }
		}

		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseFrequency {
			get { return this.BindingContext[_Study, _Study.Frequency.TableName]; }
		}

		public frmPropertiesActn_Payment()
		{
			InitializeComponent();
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			base.OnClosing (e);
			if (! e.Cancel) {
				if (this.DialogResult == DialogResult.OK) {
					this.BindingManagerBaseAction.EndCurrentEdit();
					this.BindingManagerBaseFrequency.EndCurrentEdit();
				} else {
					this.BindingManagerBaseAction.CancelCurrentEdit();
					this.BindingManagerBaseFrequency.CancelCurrentEdit();
				}
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this._Study = new MoneyProfesor.StudyV1_0();
			this._Lookups = new MoneyProfesor.Lookups();
			this.labName = new System.Windows.Forms.Label();
			this.labAmount = new System.Windows.Forms.Label();
			this.labOccurs = new System.Windows.Forms.Label();
			this.labStart = new System.Windows.Forms.Label();
			this.labEvery = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtAmount = new System.Windows.Forms.TextBox();
			this.cmbFrequencyType = new System.Windows.Forms.ComboBox();
			this.dtStart = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtCount = new System.Windows.Forms.TextBox();
			this.cmbUnit = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._Study)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._Lookups)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Payment";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1});
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.labName,
																							   this.txtName,
																							   this.labAmount,
																							   this.txtAmount,
																							   this.labOccurs,
																							   this.cmbFrequencyType,
																							   this.labStart,
																							   this.dtStart,
																							   this.labEvery,
																							   this.txtCount,
																							   this.cmbUnit});
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(340, 190);
			// 
			// _Study
			// 
			this._Study.DataSetName = "StudyV1_0";
			this._Study.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// _Lookups
			// 
			this._Lookups.DataSetName = "Lookups";
			this._Lookups.Locale = new System.Globalization.CultureInfo("en-US");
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
			this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Action.Name"));
			this.txtName.Location = new System.Drawing.Point(96, 12);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(224, 20);
			this.txtName.TabIndex = 0;
			// 
			// labAmount
			// 
			this.labAmount.Location = new System.Drawing.Point(8, 44);
			this.labAmount.Name = "labAmount";
			this.labAmount.Size = new System.Drawing.Size(80, 16);
			this.labAmount.Text = "Amount";
			// 
			// txtAmount
			// 
			this.txtAmount.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Action.GrossAmount"));
			this.txtAmount.Location = new System.Drawing.Point(96, 40);
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.Size = new System.Drawing.Size(120, 20);
			this.txtAmount.TabIndex = 1;
			// 
			// labOccurs
			// 
			this.labOccurs.Location = new System.Drawing.Point(8, 76);
			this.labOccurs.Name = "labOccurs";
			this.labOccurs.Size = new System.Drawing.Size(80, 16);
			this.labOccurs.Text = "Occurs";
			// 
			// cmbFrequencyType
			// 
			this.cmbFrequencyType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this._Study, "Frequency.FrequencyType"));
			this.cmbFrequencyType.DataSource = this._Lookups.FrequencyTypes;
			this.cmbFrequencyType.DisplayMember = "Description";
			this.cmbFrequencyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFrequencyType.Location = new System.Drawing.Point(96, 72);
			this.cmbFrequencyType.Name = "cmbFrequencyType";
			this.cmbFrequencyType.Size = new System.Drawing.Size(160, 21);
			this.cmbFrequencyType.TabIndex = 2;
			this.cmbFrequencyType.ValueMember = "FrequencyType";
			this.cmbFrequencyType.SelectedValueChanged += new System.EventHandler(this.cmbFrequencyType_SelectedValueChanged);
			// 
			// labStart
			// 
			this.labStart.Location = new System.Drawing.Point(8, 104);
			this.labStart.Name = "labStart";
			this.labStart.Size = new System.Drawing.Size(80, 16);
			this.labStart.Text = "Date";
			// 
			// dtStart
			// 
			this.dtStart.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._Study, "Frequency.StartDate"));
			this.dtStart.Location = new System.Drawing.Point(96, 100);
			this.dtStart.Name = "dtStart";
			this.dtStart.Size = new System.Drawing.Size(120, 21);
			this.dtStart.TabIndex = 3;
			// 
			// labEvery
			// 
			this.labEvery.Location = new System.Drawing.Point(8, 132);
			this.labEvery.Name = "labEvery";
			this.labEvery.Size = new System.Drawing.Size(80, 16);
			this.labEvery.Text = "Every";
			// 
			// txtCount
			// 
			this.txtCount.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Frequency.Count"));
			this.txtCount.Location = new System.Drawing.Point(96, 128);
			this.txtCount.Name = "txtCount";
			this.txtCount.Size = new System.Drawing.Size(40, 20);
			this.txtCount.TabIndex = 4;
			// 
			// cmbUnit
			// 
			this.cmbUnit.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this._Study, "Frequency.Unit"));
			this.cmbUnit.DataSource = this._Lookups.Intervals;
			this.cmbUnit.DisplayMember = "IntervalNoun";
			this.cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUnit.Location = new System.Drawing.Point(144, 128);
			this.cmbUnit.Name = "cmbUnit";
			this.cmbUnit.Size = new System.Drawing.Size(112, 21);
			this.cmbUnit.TabIndex = 5;
			this.cmbUnit.ValueMember = "Value";
			// 
			// frmPropertiesActn_Payment
			// 
			this.Name = "frmPropertiesActn_Payment";
			this.Text = "Payment Properties";
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._Study)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._Lookups)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		internal void SetStudy(Lookups lookups, StudyV1_0 aStudy) {
			_Lookups = lookups;
			_Study = aStudy;
			// Points both combo boxes at the caller's lookup tables, replacing the designer's own
			// Lookups instance.
			this.cmbFrequencyType.DataSource = lookups.FrequencyTypes;
			this.cmbUnit.DataSource = lookups.Intervals;
			lBinder.PerformDataBindings(this.BindingContext, this.BindingContext, aStudy, this);
		}

		internal void SetData(Evt_Payment aEvent, MappingManagerStudy objectRowMapping) {
			BrariRen.AccountCore.Action lAction = aEvent.CreatingAction;
			// Both positions are set before BeginEdit, so each edit opens on the event's row
			// rather than on whatever row the manager held before.
			lBinder.AutosetPositionInManager(this.BindingManagerBaseAction, objectRowMapping.GetRowForObject(lAction));
			lBinder.AutosetPositionInManager(this.BindingManagerBaseFrequency, objectRowMapping.GetRowForObject(lAction.Frequency));
			// Mono's bindings write straight into the rows; an open edit keeps the changes proposed
			// until OnClosing ends or cancels it.
			((DataRowView)this.BindingManagerBaseAction.Current).BeginEdit();
			((DataRowView)this.BindingManagerBaseFrequency.Current).BeginEdit();
		}

		private void cmbFrequencyType_SelectedValueChanged(object sender, System.EventArgs e) {
			// The interval is only used by a repeating frequency.
			bool lRepeating = typeof(Freq_EveryInterval).Name.Equals(this.cmbFrequencyType.SelectedValue);
			this.txtCount.Enabled = lRepeating;
			this.cmbUnit.Enabled = lRepeating;
		}
	}
}
