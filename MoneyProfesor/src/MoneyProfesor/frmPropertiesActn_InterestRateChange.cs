/*
 * Edits an interest rate change through data binding: SetStudy attaches the form to a study,
 * SetData moves the action and frequency managers to the event's rows and opens an edit on each,
 * and OnClosing ends or cancels both edits together. The date control is bound to the frequency's
 * start date and the rate box to the action's rate, so one dialog edits two rows. Call SetStudy
 * before SetData, since both managers are looked up from _Study.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using BrariRen.AccountUtil.Events;

namespace MoneyProfesor
{
	/// <summary>
	/// Properties of an interest rate change: the date it takes effect and the new rate. The
	/// controls are bound to the action's and the frequency's rows; edits are committed only when
	/// the dialog closes with OK.
	/// </summary>
	public class frmPropertiesActn_InterestRateChange : frmPropertiesBase
	{
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private StudyV1_0 _Study;
		private System.Windows.Forms.Label labDate;
		private System.Windows.Forms.Label labRate;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtDate;
		private System.Windows.Forms.TextBox txtRate;
		private BindingHelper lBinder = new BindingHelper();

		/// <summary>
		/// The manager is looked up from the current _Study on every access, so it follows the
		/// study given to SetStudy. BindingContext hands back the same manager for the same source
		/// and member.
		/// </summary>
		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseAction {
			get { return this.BindingContext[_Study, _Study.Action.TableName]; }
		}

		internal System.Windows.Forms.BindingManagerBase BindingManagerBaseFrequency {
			get { return this.BindingContext[_Study, _Study.Frequency.TableName]; }
		}

		public frmPropertiesActn_InterestRateChange()
		{
			InitializeComponent();
		}

		protected override void OnClosing( CancelEventArgs e )
		{
			base.OnClosing (e);
			// base.OnClosing runs first, so a handler that cancels the close leaves both edits
			// open and the dialog still showing.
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
			this.labDate = new System.Windows.Forms.Label();
			this.labRate = new System.Windows.Forms.Label();
			this.dtDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtRate = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._Study)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Interest Rate Change";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1});
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.labDate,
																							   this.dtDate,
																							   this.labRate,
																							   this.txtRate});
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(340, 190);
			// 
			// _Study
			// 
			this._Study.DataSetName = "StudyV1_0";
			this._Study.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// labDate
			// 
			this.labDate.Location = new System.Drawing.Point(8, 16);
			this.labDate.Name = "labDate";
			this.labDate.Size = new System.Drawing.Size(96, 16);
			this.labDate.Text = "Date";
			// 
			// dtDate
			// 
			this.dtDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._Study, "Frequency.StartDate"));
			this.dtDate.Location = new System.Drawing.Point(112, 12);
			this.dtDate.Name = "dtDate";
			this.dtDate.Size = new System.Drawing.Size(120, 21);
			this.dtDate.TabIndex = 0;
			// 
			// labRate
			// 
			this.labRate.Location = new System.Drawing.Point(8, 44);
			this.labRate.Name = "labRate";
			this.labRate.Size = new System.Drawing.Size(96, 16);
			this.labRate.Text = "Interest rate (%)";
			// 
			// txtRate
			// 
			this.txtRate.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._Study, "Action.InterestRate"));
			this.txtRate.Location = new System.Drawing.Point(112, 40);
			this.txtRate.Name = "txtRate";
			this.txtRate.Size = new System.Drawing.Size(80, 20);
			this.txtRate.TabIndex = 1;
			// 
			// frmPropertiesActn_InterestRateChange
			// 
			this.Name = "frmPropertiesActn_InterestRateChange";
			this.Text = "Interest Rate Change Properties";
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._Study)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		internal void SetStudy(StudyV1_0 aStudy) {
			_Study = aStudy;
			lBinder.PerformDataBindings(this.BindingContext, this.BindingContext, aStudy, this);
		}

		internal void SetData(Evt_InterestRateChange aEvent, MappingManagerStudy objectRowMapping) {
			BrariRen.AccountCore.Action lAction = aEvent.CreatingAction;
			lBinder.AutosetPositionInManager(this.BindingManagerBaseAction, objectRowMapping.GetRowForObject(lAction));
			lBinder.AutosetPositionInManager(this.BindingManagerBaseFrequency, objectRowMapping.GetRowForObject(lAction.Frequency));
			// Mono's bindings write straight into the rows; an open edit keeps the changes proposed
			// until OnClosing ends or cancels it.
			((DataRowView)this.BindingManagerBaseAction.Current).BeginEdit();
			((DataRowView)this.BindingManagerBaseFrequency.Current).BeginEdit();
		}
	}
}
