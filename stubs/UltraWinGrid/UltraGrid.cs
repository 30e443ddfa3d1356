// Stand-in for outside code (the control suite's grid control), written from this project's callers.
// An owner-drawn control: the bound table's rows (band 0) with their child relation's rows (band 1)
// under each expanded row, drawn through an element tree, edited in a text box, printed page by page.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>One line of the grid: a row, or the column headers of a band (Row null).</summary>
	internal class GridLine
	{
		public UltraGridRow Row;
		public UltraGridBand Band;
		public int Gap;
	}

	public class UltraGrid : Control, ISupportInitialize
	{
		private object dataSource;
		private DataTable table;
		private bool initializing;
		private int updating;
		private readonly List<UltraGridRow> rows = new List<UltraGridRow>();
		internal readonly List<GridLine> Lines = new List<GridLine>();
		internal int FirstLine;
		internal int XOffset;
		private bool paintPending;
		private UltraGridCell activeCell;
		private UltraGridRow activeRow;
		internal UltraGridCell EditCell { get { return this.editCell; } }
		private UltraGridCell editCell;
		private readonly TextBox editBox = new TextBox();
		private readonly VScrollBar vbar = new VScrollBar();
		private readonly HScrollBar hbar = new HScrollBar();
		private readonly UltraGridLayout layout = new UltraGridLayout();
		internal readonly UltraGridUIElement Root;
		private readonly RowScrollRegion rowRegion;
		private readonly ColScrollRegion colRegion;
		private int printLine;
		/// <summary>The font text is drawn with while a page prints.</summary>
		internal Font PrintFont;

		public readonly Selected Selected = new Selected();
		public readonly List<UltraGridLayout> Layouts = new List<UltraGridLayout>();

		/// <summary>
		/// Raised in this stub only when MakeRow builds a row object, and never again when that
		/// row's values change; the library raises it again then, with ReInitialize set.
		/// </summary>
		public event InitializeRowEventHandler InitializeRow;
		public event CancelEventHandler BeforeEnterEditMode;
		public event CellEventHandler AfterCellUpdate;
		public event CancelEventHandler BeforeCellDeactivate;
		public event RowEventHandler BeforeRowActivate;
		public event RowScrollRegionEventHandler AfterRowRegionScroll;
		public event ColScrollRegionEventHandler AfterColRegionScroll;

		public UltraGrid()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.layout.Grid = this;
			this.Root = new UltraGridUIElement(this);
			this.rowRegion = new RowScrollRegion(this);
			this.colRegion = new ColScrollRegion(this);
			this.editBox.Visible = false;
			this.editBox.BorderStyle = BorderStyle.None;
			this.editBox.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter) { this.EndEdit(true); e.Handled = true; }
				else if (e.KeyCode == Keys.Escape) { this.EndEdit(false); e.Handled = true; }
			};
			this.editBox.LostFocus += (s, e) => this.EndEdit(true);
			// A numeric input mask takes digits, a sign and separators only.
			this.editBox.KeyPress += (s, e) =>
			{
				EmbeddableEditorOwnerBase owner = this.editCell == null || this.editCell.Editor == null ? null : this.editCell.Editor.DefaultOwner;
				if (owner != null && !string.IsNullOrEmpty(owner.MaskInput) && owner.DataType != typeof(string) && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "-.,".IndexOf(e.KeyChar) < 0)
					e.Handled = true;
			};
			this.vbar.Visible = false;
			this.vbar.Dock = DockStyle.Right;
			this.vbar.Scroll += (s, e) => this.SetFirstLine(e.NewValue, true);
			this.hbar.Visible = false;
			this.hbar.Dock = DockStyle.Bottom;
			this.hbar.Scroll += (s, e) =>
			{
				this.EndEdit(true);
				this.XOffset = e.NewValue;
				this.Dirty();
				if (this.AfterColRegionScroll != null) this.AfterColRegionScroll(this, new ColScrollRegionEventArgs(this.colRegion));
			};
			this.Controls.Add(this.editBox);
			this.Controls.Add(this.vbar);
			this.Controls.Add(this.hbar);
		}

		public UltraGridLayout DisplayLayout { get { return this.layout; } }

		public RowsCollection Rows { get { return new RowsCollection(this.rows); } }

		/// <summary>
		/// Read-only in this stub, and no public ActiveRow is offered; in the library both can be
		/// set to move the active cell or row.
		/// </summary>
		public UltraGridCell ActiveCell { get { return this.activeCell; } }

		public RowScrollRegion ActiveRowScrollRegion { get { return this.rowRegion; } }

		/// <summary>Takes phases of drawing the grid's elements, such as the cells' borders.</summary>
		public IUIElementDrawFilter DrawFilter
		{
			get { return this.Root.DrawFilter; }
			set { this.Root.DrawFilter = value; this.Dirty(); }
		}

		/// <summary>A DataTable; band 0 shows its rows, band 1 those of its first child relation.</summary>
		public object DataSource
		{
			get { return this.dataSource; }
			// Anything other than a DataTable leaves this stub with no bands and no rows, while
			// the library also binds data sets, data views and lists.
			set
			{
				this.dataSource = value;
				if (!this.initializing)
					this.Bind();
			}
		}

		public void BeginInit() { this.initializing = true; }

		public void EndInit()
		{
			this.initializing = false;
			this.Bind();
		}

		public void BeginUpdate() { this.updating++; }

		public void EndUpdate()
		{
			if (this.updating > 0) this.updating--;
			this.Dirty();
		}

		#region Binding and rows

		private void Bind()
		{
			this.EndEdit(false);
			foreach (UltraGridBand b in this.layout.bands)
			{
				DataTable t = b.Relation == null ? this.table : b.Relation.ChildTable;
				if (t == null) continue;
				t.RowChanged -= this.OnRowChanged;
				t.RowDeleted -= this.OnRowChanged;
				t.TableCleared -= this.OnTableCleared;
			}
			this.layout.bands.Clear();
			this.table = this.dataSource as DataTable;
			if (this.table != null)
			{
				this.AddBand(this.table.TableName, -1, this.table, null);
				// Only the first child relation gets a band here, and the child table's own
				// relations get none; the library adds a band for every child relation at every
				// level.
				if (this.table.ChildRelations.Count > 0)
				{
					DataRelation rel = this.table.ChildRelations[0];
					this.AddBand(rel.RelationName, 0, rel.ChildTable, rel);
				}
			}
			this.activeCell = null;
			this.activeRow = null;
			this.Selected.Cells.Clear();
			this.FirstLine = 0;
			this.XOffset = 0;
			this.LoadRows();
		}

		/// <summary>Takes the designer's band of that key (or a new one) and gives it the table's columns in table order.</summary>
		private void AddBand(string key, int parentIndex, DataTable t, DataRelation rel)
		{
			UltraGridBand band = this.layout.BandsSerializer.Find(b => b.Key == key) ?? new UltraGridBand(key, parentIndex);
			band.Index = this.layout.bands.Count;
			band.Relation = rel;
			List<UltraGridColumn> cols = new List<UltraGridColumn>();
			foreach (DataColumn dc in t.Columns)
			{
				UltraGridColumn c = band.Columns.Find(x => x.Key == dc.ColumnName) ?? new UltraGridColumn(dc.ColumnName);
				c.DataColumn = dc;
				c.Index = cols.Count;
				cols.Add(c);
			}
			band.Columns.Clear();
			band.Columns.AddRange(cols);
			band.Shown = cols.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition < 0 ? 1000 + c.Index : c.Header.VisiblePosition).ToList();
			this.layout.bands.Add(band);
			t.RowChanged += this.OnRowChanged;
			t.RowDeleted += this.OnRowChanged;
			t.TableCleared += this.OnTableCleared;
		}

		private void OnRowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (e.Action == DataRowAction.Change)
				this.Dirty();
			else if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete || e.Action == DataRowAction.Rollback)
				this.LoadRows();
		}

		private void OnTableCleared(object sender, DataTableClearEventArgs e)
		{
			this.LoadRows();
		}

		private void LoadRows()
		{
			this.rows.Clear();
			if (this.table != null)
				foreach (DataRow dr in this.table.Rows)
					if (dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached)
						this.rows.Add(this.MakeRow(this.layout.bands[0], dr, this.rows.Count));
			this.Relayout();
		}

		internal UltraGridRow MakeRow(UltraGridBand band, DataRow dr, int index)
		{
			UltraGridRow row = new UltraGridRow(this, band, dr, index);
			if (this.InitializeRow != null)
				this.InitializeRow(this, new InitializeRowEventArgs(row));
			return row;
		}

		internal UltraGridBand ChildBand(UltraGridBand band)
		{
			return band.Index + 1 < this.layout.bands.Count ? this.layout.bands[band.Index + 1] : null;
		}

		/// <summary>Lists the lines shown (rows, expanded rows' children, headers), keeping the top row.</summary>
		internal void Relayout()
		{
			UltraGridRow top = this.FirstRow;
			this.Lines.Clear();
			if (this.layout.bands.Count > 0 && this.layout.bands[0].ColHeadersVisible)
				this.Lines.Add(new GridLine { Band = this.layout.bands[0] });
			foreach (UltraGridRow r in this.rows)
				this.AddLines(r);
			int i = this.Lines.FindIndex(l => l.Row != null && l.Row == top);
			this.FirstLine = i >= 0 ? i : Math.Max(0, Math.Min(this.FirstLine, this.Lines.Count - 1));
			this.Dirty();
		}

		private void AddLines(UltraGridRow r)
		{
			this.Lines.Add(new GridLine { Row = r, Band = r.Band });
			if (!r.Expanded || r.ChildRows.Count == 0)
				return;
			UltraGridBand child = r.ChildRows[0].Band;
			int first = this.Lines.Count;
			if (child.ColHeadersVisible)
				this.Lines.Add(new GridLine { Band = child });
			foreach (UltraGridRow c in r.ChildRows)
				this.AddLines(c);
			this.Lines[first].Gap = this.layout.InterBandSpacing;
		}

		internal UltraGridRow FirstRow
		{
			get
			{
				for (int i = this.FirstLine; i < this.Lines.Count; i++)
					if (this.Lines[i].Row != null)
						return this.Lines[i].Row;
				return null;
			}
		}

		#endregion

		#region Layout, scrolling and painting

		internal int RowHeight { get { return this.Font.Height + 5; } }

		internal bool HasChildBand(UltraGridBand band) { return this.ChildBand(band) != null; }

		/// <summary>Left of a band's first cell: indented per band, after the expansion indicator.</summary>
		internal int CellsLeft(UltraGridBand band)
		{
			return 16 * band.Index + (this.HasChildBand(band) ? 16 : 0);
		}

		private int ContentWidth()
		{
			int w = 0;
			foreach (UltraGridBand b in this.layout.bands)
				w = Math.Max(w, this.CellsLeft(b) + b.Shown.Sum(c => c.ShownWidth));
			return w;
		}

		/// <summary>The area rows are drawn in: inside the border, left of and above the scroll bars.</summary>
		internal Rectangle RowArea
		{
			get
			{
				Rectangle r = this.Root.RectInsideBorders;
				if (this.vbar.Visible) r.Width -= this.vbar.Width;
				if (this.hbar.Visible) r.Height -= this.hbar.Height;
				return r;
			}
		}

		private void UpdateScrollBars()
		{
			this.Root.Rect = this.ClientRectangle;
			Rectangle r = this.Root.RectInsideBorders;
			int total = this.Lines.Sum(l => l.Gap) + this.Lines.Count * this.RowHeight;
			int width = this.ContentWidth();
			bool needV = total > r.Height;
			bool needH = width > r.Width - (needV ? this.vbar.Width : 0);
			needV = needV || (needH && total > r.Height - this.hbar.Height);
			int page = Math.Max(1, (r.Height - (needH ? this.hbar.Height : 0)) / this.RowHeight);
			this.vbar.Visible = needV;
			if (needV)
			{
				this.vbar.LargeChange = page;
				this.vbar.Maximum = this.Lines.Count - 1 + page - 1;
				this.vbar.Value = this.FirstLine;
			}
			this.hbar.Visible = needH;
			int view = Math.Max(1, r.Width - (needV ? this.vbar.Width : 0));
			this.XOffset = needH ? Math.Min(this.XOffset, width - view) : 0;
			if (needH)
			{
				this.hbar.LargeChange = view;
				this.hbar.Maximum = width - 1;
				this.hbar.Value = this.XOffset;
			}
		}

		/// <summary>Positions the elements again and repaints, unless inside BeginUpdate.</summary>
		internal void Dirty()
		{
			if (this.updating > 0)
				return;
			// The drawn rows go stale first: changing the scroll bars may paint, and must not draw
			// the rows of a table no longer bound.
			this.Root.DirtyChildElements(true);
			this.UpdateScrollBars();
		}

		internal void SetFirstLine(int line, bool byUser)
		{
			// With a scroll bar any line may go to the top; without one every line already shows.
			line = Math.Max(0, Math.Min(line, this.vbar.Visible ? this.Lines.Count - 1 : 0));
			if (line == this.FirstLine)
				return;
			this.EndEdit(true);
			this.FirstLine = line;
			this.paintPending = true;
			this.Dirty();
			if (byUser && this.AfterRowRegionScroll != null)
				this.AfterRowRegionScroll(this, new RowScrollRegionEventArgs(this.rowRegion));
		}

		internal void ScrollToRow(UltraGridRow row)
		{
			int i = this.Lines.FindIndex(l => l.Row == row);
			if (i >= 0)
				this.SetFirstLine(i, false);
		}

		internal VisibleRowsCollection GetVisibleRows()
		{
			List<VisibleRow> list = new List<VisibleRow>();
			foreach (UIElement e in this.Root.ChildElements)
				if (e is RowUIElement)
					list.Add(new VisibleRow(((RowUIElement)e).Row));
			return new VisibleRowsCollection(list, this.paintPending);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			this.Root.ProcessPaint(e);
			this.paintPending = false;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Dirty();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.Dirty();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			this.Root.ProcessMouseWheel(e);
			base.OnMouseWheel(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.EndEdit(true);
			if (e.Button == MouseButtons.Left)
				this.Focus();
			this.Root.Rect = this.ClientRectangle;
			this.Root.ProcessMouseDown(e);
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.Root.ProcessMouseUp(e);
			base.OnMouseUp(e);
		}

		#endregion

		#region Activation and editing

		/// <summary>Makes the cell active; false when BeforeCellDeactivate cancels.</summary>
		private bool Activate(UltraGridCell cell)
		{
			if (cell == this.activeCell)
				return true;
			if (this.activeCell != null && this.BeforeCellDeactivate != null)
			{
				CancelEventArgs ce = new CancelEventArgs();
				this.BeforeCellDeactivate(this, ce);
				if (ce.Cancel) return false;
			}
			if (cell.Row != this.activeRow)
			{
				if (this.BeforeRowActivate != null)
					this.BeforeRowActivate(this, new RowEventArgs(cell.Row));
				this.activeRow = cell.Row;
			}
			this.activeCell = cell;
			this.Dirty();
			return true;
		}

		/// <summary>A left click activates the cell and enters edit mode unless BeforeEnterEditMode cancels; a check box is ticked at once.</summary>
		internal void CellClicked(UltraGridCell cell)
		{
			this.Selected.Cells.Clear();
			if (!this.Activate(cell))
				return;
			CancelEventArgs ce = new CancelEventArgs();
			if (this.BeforeEnterEditMode != null)
				this.BeforeEnterEditMode(this, ce);
			if (ce.Cancel)
				return;
			if (cell.Column.IsBool)
			{
				cell.SetValue(!(cell.Value is bool && (bool)cell.Value));
				if (this.AfterCellUpdate != null) this.AfterCellUpdate(this, new CellEventArgs(cell));
				return;
			}
			this.Root.VerifyChildElements(true);
			UIElement element = this.Root.GetDescendant(typeof(CellUIElement), cell);
			if (element == null)
				return;
			this.editCell = cell;
			this.Dirty();
			this.Root.VerifyChildElements(true);
			this.editBox.Font = this.Font;
			this.editBox.TextAlign = cell.Column.CellAppearance != null && cell.Column.CellAppearance.TextHAlign == HAlign.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
			Rectangle r = element.RectInsideBorders;
			int button = cell.Column.Style == ColumnStyle.EditButton ? 18 : 0;
			this.editBox.SetBounds(r.X + 1, r.Y + (r.Height - this.editBox.PreferredHeight) / 2, r.Width - 2 - button, this.editBox.PreferredHeight);
			this.editBox.Text = this.DisplayText(cell);
			this.editBox.Tag = this.editBox.Text;
			this.editBox.Visible = true;
			this.editBox.Focus();
			this.editBox.SelectAll();
		}

		internal string DisplayText(UltraGridCell cell)
		{
			object v = cell.Value;
			if (cell.Editor != null) return cell.Editor.GetDisplayText(v);
			return v == null || v is DBNull ? string.Empty : v.ToString();
		}

		/// <summary>Leaves edit mode; with commit, a changed text is parsed by the cell's editor, stored and AfterCellUpdate raised.</summary>
		private void EndEdit(bool commit)
		{
			UltraGridCell cell = this.editCell;
			if (cell == null)
				return;
			this.editCell = null;
			this.editBox.Visible = false;
			this.Dirty();
			if (this.ContainsFocus) this.Focus();
			string text = this.editBox.Text;
			if (!commit || text == (string)this.editBox.Tag)
				return;
			object value;
			try
			{
				value = cell.Editor != null ? cell.Editor.ParseText(text)
					: text.Length == 0 ? DBNull.Value : Convert.ChangeType(text, cell.Column.DataColumn.DataType);
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
			{
				return;
			}
			cell.SetValue(value);
			if (this.AfterCellUpdate != null)
				this.AfterCellUpdate(this, new CellEventArgs(cell));
		}

		#endregion

		#region Printing

		/// <summary>The rows as shown, from the first, laid out on pages.</summary>
		private PrintDocument MakeDocument()
		{
			PrintDocument doc = new PrintDocument();
			doc.DocumentName = this.Name;
			doc.BeginPrint += (s, e) => this.printLine = 0;
			doc.PrintPage += (s, e) =>
			{
				// A printer's page is drawn in points scaled back to hundredths of an inch: under Mono
				// text there ignores the page unit, and this places it right everywhere. Mono hands
				// every page the same Graphics, so the last page's scale goes first. A preview's page
				// needs no such care.
				float scale = doc.PrintController.IsPreview ? 1f : 0.72f;
				if (scale != 1f)
				{
					e.Graphics.ResetTransform();
					e.Graphics.PageUnit = GraphicsUnit.Point;
					e.Graphics.ScaleTransform(scale, scale);
				}
				this.PrintFont = this.Font;
				Rectangle m = e.MarginBounds;
				int y = m.Top;
				while (this.printLine < this.Lines.Count)
				{
					GridLine line = this.Lines[this.printLine];
					if (y + line.Gap + this.RowHeight > m.Bottom && y > m.Top)
						break;
					y += line.Gap;
					UIElement element = this.Root.MakeLineElement(line, m.Left, y);
					element.VerifyChildElements(true);
					element.Draw(e.Graphics);
					y += this.RowHeight;
					this.printLine++;
				}
				e.HasMorePages = this.printLine < this.Lines.Count;
				this.PrintFont = null;
			};
			return doc;
		}

		public void PrintPreview()
		{
			using (PrintDocument doc = this.MakeDocument())
			using (PrintPreviewDialog dlg = new PrintPreviewDialog())
			{
				dlg.Document = doc;
				dlg.ShowDialog(this.FindForm());
			}
		}

		public void Print()
		{
			using (PrintDocument doc = this.MakeDocument())
				doc.Print();
		}

		#endregion
	}
}
