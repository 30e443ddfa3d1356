// Stand-in for outside code (the control suite's date editor), written from this project's callers.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>A date picker; Value is bindable and DateTime reads or sets the same date.</summary>
	public class UltraDateTimeEditor : DateTimePicker, System.ComponentModel.ISupportInitialize
	{
		private AppearanceBase appearance;

		public UltraDateTimeEditor()
		{
			this.Format = DateTimePickerFormat.Short;
		}

		void System.ComponentModel.ISupportInitialize.BeginInit() { }
		void System.ComponentModel.ISupportInitialize.EndInit() { }

		public DateTime DateTime
		{
			get { return this.Value; }
			set { this.Value = value; }
		}

		public AppearanceBase Appearance
		{
			get { return this.appearance; }
			set { this.appearance = value; if (value != null) value.ApplyTo(this); }
		}
	}
}
