// Stand-in for outside code (the control suite's grid: layout, bands, columns, rows, cells, events), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public enum RowLayoutSizing { Default, None, Horizontal, Vertical, Both }

	public enum LabelPosition { Default, None, Top, Bottom, Left, Right, LabelOnly }

	public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }

	public enum ColumnStyle { Default, Edit, EditButton, CheckBox }

	public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }

	/// <summary>Settings for cells and rows of a band, or of every band (the layout's).</summary>
	public class UltraGridOverride
	{
		public DefaultableBoolean RowSelectors;
		public AppearanceBase CellAppearance;
		public ShowExpansionIndicator ExpansionIndicator;
		public RowLayoutSizing AllowRowLayoutCellSizing, AllowRowLayoutLabelSizing;
	}

	/// <summary>The grid's display settings and its bands (made when the grid is bound).</summary>
	public class UltraGridLayout
	{
		internal UltraGrid Grid;
		internal readonly List<UltraGridBand> bands = new List<UltraGridBand>();

		public AppearanceBase Appearance;
		public UIElementBorderStyle BorderStyle;
		public int InterBandSpacing;
		public RowConnectorStyle RowConnectorStyle;
		public readonly UltraGridOverride Override = new UltraGridOverride();
		/// <summary>The designer's band settings, matched by key to the bound table and relation.</summary>
		public readonly List<UltraGridBand> BandsSerializer = new List<UltraGridBand>();

		public BandsCollection Bands { get { return new BandsCollection(this.bands); } }

		public UltraGridUIElement UIElement
		{
			get
			{
				if (this.Grid == null) return null;
				this.Grid.Root.Rect = this.Grid.ClientRectangle;
				return this.Grid.Root;
			}
		}
	}

	public class BandsCollection
	{
		private readonly List<UltraGridBand> list;
		internal BandsCollection(List<UltraGridBand> list) { this.list = list; }
		public UltraGridBand this[int index] { get { return this.list[index]; } }
		public int Count { get { return this.list.Count; } }
	}

	/// <summary>Band 0 is the bound table; band 1 the table's first child relation.</summary>
	public class UltraGridBand
	{
		private readonly string key;
		internal int Index;
		internal DataRelation Relation;
		internal List<UltraGridColumn> Shown = new List<UltraGridColumn>();

		/// <summary>
		/// parentIndex is ignored in this stub; in the library the argument ties the new band to
		/// its parent band.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			this.key = key;
		}

		public string Key { get { return this.key; } }
		public bool ColHeadersVisible = true;
		public readonly List<UltraGridColumn> Columns = new List<UltraGridColumn>();
		public readonly UltraGridOverride Override = new UltraGridOverride();
		public LabelPosition RowLayoutLabelPosition;
		public bool UseRowLayout;
	}

	public class ColumnHeader
	{
		/// <summary>Order among the shown columns; -1 keeps the data order after those placed.</summary>
		public int VisiblePosition = -1;
	}

	public class RowLayoutColumnInfo
	{
		public RowLayoutSizing AllowCellSizing;
		public LabelPosition LabelPosition;
		public Size PreferredLabelSize, PreferredCellSize;
	}

	public class UltraGridColumn
	{
		private readonly string key;
		internal DataColumn DataColumn;
		internal int Index;

		public UltraGridColumn(string key) { this.key = key; }

		public string Key { get { return this.key; } }
		public bool Hidden;
		public int Width, MinWidth;
		public ColumnStyle Style;
		public AppearanceBase CellAppearance;
		public readonly ColumnHeader Header = new ColumnHeader();
		public readonly RowLayoutColumnInfo RowLayoutColumnInfo = new RowLayoutColumnInfo();

		internal bool IsBool { get { return this.DataColumn != null && this.DataColumn.DataType == typeof(bool); } }

		internal int ShownWidth
		{
			get
			{
				int w = this.Width > 0 ? this.Width : this.RowLayoutColumnInfo.PreferredCellSize.Width > 0 ? this.RowLayoutColumnInfo.PreferredCellSize.Width : this.IsBool ? 20 : 150;
				return Math.Max(w, this.MinWidth);
			}
		}
	}

	public class RowsCollection : IEnumerable
	{
		private readonly List<UltraGridRow> list;
		internal RowsCollection(List<UltraGridRow> list) { this.list = list; }
		public UltraGridRow this[int index] { get { return this.list[index]; } }
		public int Count { get { return this.list.Count; } }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	public class UltraGridRow
	{
		private readonly UltraGrid grid;
		internal readonly DataRow DataRow;
		private readonly UltraGridBand band;
		private readonly int index;
		private CellsCollection cells;
		private List<UltraGridRow> children;
		private bool expanded;

		internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRow dataRow, int index)
		{
			this.grid = grid;
			this.band = band;
			this.DataRow = dataRow;
			this.index = index;
		}

		public UltraGridBand Band { get { return this.band; } }
		public int Index { get { return this.index; } }

		public CellsCollection Cells
		{
			get
			{
				if (this.cells == null)
				{
					List<UltraGridCell> list = new List<UltraGridCell>();
					foreach (UltraGridColumn c in this.band.Columns)
						list.Add(new UltraGridCell(this.grid, this, c));
					this.cells = new CellsCollection(list);
				}
				return this.cells;
			}
		}

		/// <summary>An expanded row shows its child rows under it.</summary>
		public bool Expanded
		{
			get { return this.expanded; }
			// Setting this raises no expand or collapse events in this stub, while the library's
			// grid raises BeforeRowExpanded and AfterRowExpanded, or the collapse pair, around the
			// change.
			set
			{
				if (this.expanded == value) return;
				this.expanded = value;
				this.grid.Relayout();
			}
		}

		public void ExpandAll()
		{
			this.Expanded = true;
			foreach (UltraGridRow child in this.ChildRows)
				child.ExpandAll();
		}

		/// <summary>Made (and initialized) the first time they are needed.</summary>
		internal List<UltraGridRow> ChildRows
		{
			get
			{
				if (this.children == null)
				{
					this.children = new List<UltraGridRow>();
					UltraGridBand childBand = this.grid.ChildBand(this.band);
					if (childBand != null)
						foreach (DataRow dr in this.DataRow.GetChildRows(childBand.Relation))
							if (dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached)
								this.children.Add(this.grid.MakeRow(childBand, dr, this.children.Count));
				}
				return this.children;
			}
		}
	}

	public class CellsCollection
	{
		private readonly List<UltraGridCell> list;
		internal CellsCollection(List<UltraGridCell> list) { this.list = list; }
		public UltraGridCell this[int index] { get { return this.list[index]; } }
		public int Count { get { return this.list.Count; } }

		/// <summary>The index of the cell of the column with that key; -1 when none.</summary>
		public int IndexOf(string key)
		{
			return this.list.FindIndex(c => c.Column.Key == key);
		}
	}

	public class UltraGridCell
	{
		private readonly UltraGrid grid;
		private readonly UltraGridRow row;
		private readonly UltraGridColumn column;

		internal UltraGridCell(UltraGrid grid, UltraGridRow row, UltraGridColumn column)
		{
			this.grid = grid;
			this.row = row;
			this.column = column;
		}

		public UltraGridRow Row { get { return this.row; } }
		public UltraGridColumn Column { get { return this.column; } }

		/// <summary>Formats the shown value and parses an edit; null shows the value as it is.</summary>
		public EmbeddableEditorBase Editor;

		/// <summary>
		/// Read-only in this stub, while the library's cell lets Value be set; here writes go only
		/// through SetValue.
		/// </summary>
		public object Value { get { return this.column.DataColumn == null ? null : this.row.DataRow[this.column.DataColumn]; } }

		internal void SetValue(object value)
		{
			this.row.DataRow[this.column.DataColumn] = value ?? DBNull.Value;
		}

		public bool Selected
		{
			get { return this.grid.Selected.Cells.Contains(this); }
			set
			{
				if (value == this.Selected) return;
				if (value) this.grid.Selected.Cells.Add(this);
				else this.grid.Selected.Cells.Remove(this);
				this.grid.Dirty();
			}
		}
	}

	public class SelectedCellsCollection : List<UltraGridCell> { }

	public class Selected
	{
		public readonly SelectedCellsCollection Cells = new SelectedCellsCollection();
	}

	public class VisibleRow
	{
		private readonly UltraGridRow row;
		internal VisibleRow(UltraGridRow row) { this.row = row; }
		public UltraGridRow Row { get { return this.row; } }
	}

	public class VisibleRowsCollection : IEnumerable
	{
		private readonly List<VisibleRow> list;
		private readonly bool dirty;
		internal VisibleRowsCollection(List<VisibleRow> list, bool dirty) { this.list = list; this.dirty = dirty; }
		/// <summary>True while a scroll has not yet been painted.</summary>
		public bool Dirty { get { return this.dirty; } }
		public int Count { get { return this.list.Count; } }
		public IEnumerator GetEnumerator() { return this.list.GetEnumerator(); }
	}

	public class RowScrollRegion
	{
		private readonly UltraGrid grid;
		internal RowScrollRegion(UltraGrid grid) { this.grid = grid; }

		/// <summary>The row at the top; setting it scrolls that row to the top.</summary>
		public UltraGridRow FirstRow
		{
			get { return this.grid.FirstRow; }
			set { this.grid.ScrollToRow(value); }
		}

		public VisibleRowsCollection VisibleRows { get { return this.grid.GetVisibleRows(); } }
	}

	public class ColScrollRegion
	{
		private readonly UltraGrid grid;
		internal ColScrollRegion(UltraGrid grid) { this.grid = grid; }
		/// <summary>
		/// Only a getter in this stub; the library's column scroll region also lets Position be set
		/// to scroll sideways.
		/// </summary>
		public int Position { get { return this.grid.XOffset; } }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		private readonly UltraGridRow row;
		public InitializeRowEventArgs(UltraGridRow row) { this.row = row; }
		public UltraGridRow Row { get { return this.row; } }
	}

	public class RowEventArgs : EventArgs
	{
		private readonly UltraGridRow row;
		public RowEventArgs(UltraGridRow row) { this.row = row; }
		public UltraGridRow Row { get { return this.row; } }
	}

	public class CellEventArgs : EventArgs
	{
		private readonly UltraGridCell cell;
		public CellEventArgs(UltraGridCell cell) { this.cell = cell; }
		public UltraGridCell Cell { get { return this.cell; } }
	}

	public class RowScrollRegionEventArgs : EventArgs
	{
		private readonly RowScrollRegion region;
		public RowScrollRegionEventArgs(RowScrollRegion region) { this.region = region; }
		public RowScrollRegion RowScrollRegion { get { return this.region; } }
	}

	public class ColScrollRegionEventArgs : EventArgs
	{
		private readonly ColScrollRegion region;
		public ColScrollRegionEventArgs(ColScrollRegion region) { this.region = region; }
		public ColScrollRegion ColScrollRegion { get { return this.region; } }
	}

	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void RowScrollRegionEventHandler(object sender, RowScrollRegionEventArgs e);
	public delegate void ColScrollRegionEventHandler(object sender, ColScrollRegionEventArgs e);
}
