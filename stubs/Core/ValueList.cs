// Stand-in for outside code (the control suite's value lists), written from this project's callers.
using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>A value shown under a display text in a list.</summary>
	public class ValueListItem
	{
		public object DataValue;
		public string DisplayText;

		public ValueListItem() { }
		public ValueListItem(object dataValue, string displayText) { this.DataValue = dataValue; this.DisplayText = displayText; }

		public override string ToString() { return this.DisplayText ?? (this.DataValue == null ? "" : this.DataValue.ToString()); }
	}

	public class ValueListItemsCollection : List<ValueListItem>
	{
		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.Add(item);
			return item;
		}
	}

	public class ValueList
	{
		public ValueList() { }
		public ValueList(int key) { }

		public int MaxDropDownItems = 8;
		public int SelectedIndex = -1;
		public readonly ValueListItemsCollection ValueListItems = new ValueListItemsCollection();
	}
}
