// Stand-in for outside code (the control suite's grid elements), written from this project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>The grid's root element: one child element per line shown, from the first scrolled-to line.</summary>
	public class UltraGridUIElement : ControlUIElementBase
	{
		private readonly UltraGrid grid;

		internal UltraGridUIElement(UltraGrid grid) : base(grid, grid)
		{
			this.grid = grid;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return this.grid.DisplayLayout.BorderStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.Solid : this.grid.DisplayLayout.BorderStyle; }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.grid.DisplayLayout.Appearance != null)
				this.grid.DisplayLayout.Appearance.MergeData(ref appearance, ref requestedProps, null);
			if (appearance.BackColor.IsEmpty)
				appearance.BackColor = SystemColors.Window;
		}

		/// <summary>
		/// Row and header-line elements are direct children of the root element in this stub,
		/// whereas the real grid places them under a data-area element and its scroll-region
		/// elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			Rectangle area = this.grid.RowArea;
			int y = area.Top;
			for (int i = this.grid.FirstLine; i < this.grid.Lines.Count && y < area.Bottom; i++)
			{
				GridLine line = this.grid.Lines[i];
				y += line.Gap;
				this.ChildElements.Add(this.MakeLineElement(line, area.Left - this.grid.XOffset, y));
				y += this.grid.RowHeight;
			}
		}

		/// <summary>The element of a row or header line whose band's left edge is at x.</summary>
		internal UIElement MakeLineElement(GridLine line, int x, int y)
		{
			int indent = 16 * line.Band.Index;
			int width = this.grid.CellsLeft(line.Band) - indent;
			foreach (UltraGridColumn c in line.Band.Shown)
				width += c.ShownWidth;
			UIElement e = line.Row != null ? (UIElement)new RowUIElement(this, line.Row) : new HeaderRowUIElement(this, line.Band);
			e.Rect = new Rectangle(x + indent, y, width, this.grid.RowHeight);
			return e;
		}

		protected override bool SupportsVerticalMousePanning { get { return true; } }

		protected override void OnMousePanVertical(int delta)
		{
			this.grid.SetFirstLine(this.grid.FirstLine + 3 * delta, true);
		}
	}

	public class RowUIElement : UIElement
	{
		private readonly UltraGridRow row;

		internal RowUIElement(UIElement parent, UltraGridRow row) : base(parent)
		{
			this.row = row;
		}

		public UltraGridRow Row { get { return this.row; } }

		public override object PrimaryContext { get { return this.row; } }

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			UltraGrid grid = (UltraGrid)this.Control;
			Rectangle r = this.Rect;
			int x = r.X;
			if (grid.HasChildBand(this.row.Band))
			{
				// Shown until an expanded row turns out to have no children.
				if (!this.row.Expanded || this.row.ChildRows.Count > 0)
					this.ChildElements.Add(new ExpansionIndicatorUIElement(this) { Rect = new Rectangle(x, r.Y, 16, r.Height) });
				x += 16;
			}
			foreach (UltraGridColumn c in this.row.Band.Shown)
			{
				UltraGridCell cell = this.row.Cells[c.Index];
				this.ChildElements.Add(new CellUIElement(this, cell) { Rect = new Rectangle(x, r.Y, c.ShownWidth, r.Height) });
				x += c.ShownWidth;
			}
		}
	}

	/// <summary>The +/- box left of a row with a child band; a click expands or collapses the row.</summary>
	public class ExpansionIndicatorUIElement : UIElement
	{
		internal ExpansionIndicatorUIElement(UIElement parent) : base(parent) { }

		private UltraGridRow Row { get { return ((RowUIElement)this.Parent).Row; } }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle r = new Rectangle(this.Rect.X + (this.Rect.Width - 9) / 2, this.Rect.Y + (this.Rect.Height - 9) / 2, 8, 8);
			Graphics g = drawParams.Graphics;
			g.DrawRectangle(SystemPens.ControlDark, r);
			g.DrawLine(SystemPens.WindowText, r.X + 2, r.Y + 4, r.Right - 2, r.Y + 4);
			if (!this.Row.Expanded)
				g.DrawLine(SystemPens.WindowText, r.X + 4, r.Y + 2, r.X + 4, r.Bottom - 2);
		}

		public override bool OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return false;
			this.Row.Expanded = !this.Row.Expanded;
			return true;
		}
	}

	/// <summary>A cell: draws its back colour; its text element draws the border and the value.</summary>
	public class CellUIElement : UIElement
	{
		private readonly UltraGridCell cell;

		internal CellUIElement(UIElement parent, UltraGridCell cell) : base(parent)
		{
			this.cell = cell;
		}

		public UltraGridCell Cell { get { return this.cell; } }

		public override object PrimaryContext { get { return this.cell; } }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		/// <summary>
		/// Only the column's and then the band override's CellAppearance are merged in this stub,
		/// the column's taking precedence; the real grid also resolves the row's and the layout
		/// override's cell appearances.
		/// </summary>
		internal static void MergeCellAppearance(UltraGridCell cell, ref AppearanceData appearance, ref AppearancePropFlags requested)
		{
			AppearanceBase[] list = { cell.Column.CellAppearance, cell.Row.Band.Override.CellAppearance };
			foreach (AppearanceBase a in list)
				if (a != null)
					a.MergeData(ref appearance, ref requested, null);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.cell.Selected)
				appearance.BackColor = SystemColors.Highlight;
			else
			{
				MergeCellAppearance(this.cell, ref appearance, ref requestedProps);
				if (appearance.BackColor.IsEmpty)
					appearance.BackColor = SystemColors.Window;
			}
		}

		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			this.ChildElements.Add(new CellTextUIElement(this, this.cell) { Rect = this.Rect });
			UltraGrid grid = (UltraGrid)this.Control;
			if (this.cell.Column.Style == ColumnStyle.EditButton && grid.EditCell == this.cell)
				this.ChildElements.Add(new EditButtonUIElement(this) { Rect = new Rectangle(this.Rect.Right - 18, this.Rect.Y + 1, 17, this.Rect.Height - 2) });
		}

		public override bool OnMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return false;
			((UltraGrid)this.Control).CellClicked(this.cell);
			return true;
		}
	}

	/// <summary>A cell's value through its editor (a check box for a bool), with the cell's border.</summary>
	public class CellTextUIElement : EmbeddableUIElementBase
	{
		private readonly UltraGridCell cell;

		internal CellTextUIElement(UIElement parent, UltraGridCell cell) : base(parent, cell.Editor, cell.Value)
		{
			this.cell = cell;
		}

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Solid; } }

		/// <summary>Neighbouring cells share a line: each draws its right and bottom edges, the first also its left.</summary>
		public override Border3DSide BorderSides
		{
			get { return Border3DSide.Right | Border3DSide.Bottom | (this.cell.Row.Band.Shown[0] == this.cell.Column ? Border3DSide.Left : 0); }
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			requestedProps &= ~AppearancePropFlags.BackColor;
			CellUIElement.MergeCellAppearance(this.cell, ref appearance, ref requestedProps);
			if (appearance.BorderColor.IsEmpty)
				appearance.BorderColor = Color.Silver;
			if (this.cell.Selected)
				appearance.ForeColor = SystemColors.HighlightText;
			appearance.Font = ((UltraGrid)this.Control).PrintFont ?? appearance.Font;
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle r = this.RectInsideBorders;
			AppearanceData d = drawParams.AppearanceData;
			if (!(this.Value is bool))
			{
				DrawText(drawParams.Graphics, this.Text, d.Font, r, d.ForeColor.IsEmpty ? SystemColors.WindowText : d.ForeColor, d.TextHAlign);
				return;
			}
			ControlPaint.DrawCheckBox(drawParams.Graphics, r.X + (r.Width - 13) / 2, r.Y + (r.Height - 13) / 2, 13, 13, (bool)this.Value ? ButtonState.Checked : ButtonState.Normal);
		}

		/// <summary>
		/// Text through DrawString without clipping (trimmed to the width instead): under Mono neither
		/// TextRenderer nor clipped DrawString reaches a printer's page.
		/// </summary>
		internal static void DrawText(Graphics g, string text, Font font, Rectangle r, Color color, HAlign align)
		{
			using (StringFormat f = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			using (Brush b = new SolidBrush(color))
			{
				f.Alignment = align == HAlign.Right ? StringAlignment.Far : align == HAlign.Center ? StringAlignment.Center : StringAlignment.Near;
				g.DrawString(text, font ?? Control.DefaultFont, b, r, f);
			}
		}
	}

	/// <summary>The button an EditButton-style column shows beside the cell's edit box.</summary>
	public class EditButtonUIElement : UIElement
	{
		internal EditButtonUIElement(UIElement parent) : base(parent) { }

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			ControlPaint.DrawButton(drawParams.Graphics, this.Rect, ButtonState.Normal);
			TextRenderer.DrawText(drawParams.Graphics, "...", drawParams.AppearanceData.Font ?? Control.DefaultFont, this.Rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}

	/// <summary>The column headers of a band, shown when the band's ColHeadersVisible is true.</summary>
	public class HeaderRowUIElement : UIElement
	{
		private readonly UltraGridBand band;

		internal HeaderRowUIElement(UIElement parent, UltraGridBand band) : base(parent)
		{
			this.band = band;
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			int x = this.Rect.X + (((UltraGrid)this.Control).HasChildBand(this.band) ? 16 : 0);
			foreach (UltraGridColumn c in this.band.Shown)
			{
				this.ChildElements.Add(new HeaderUIElement(this, c) { Rect = new Rectangle(x, this.Rect.Y, c.ShownWidth, this.Rect.Height) });
				x += c.ShownWidth;
			}
		}
	}

	public class HeaderUIElement : UIElement
	{
		private readonly UltraGridColumn column;

		internal HeaderUIElement(UIElement parent, UltraGridColumn column) : base(parent)
		{
			this.column = column;
		}

		public override object PrimaryContext { get { return this.column; } }

		public override UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.Raised; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = SystemColors.Control;
			appearance.Font = ((UltraGrid)this.Control).PrintFont ?? appearance.Font;
		}

		/// <summary>
		/// The header shows the column's Key in this stub, whereas the real grid draws the header's
		/// Caption, which only falls back to the Key when no caption is set.
		/// </summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			CellTextUIElement.DrawText(drawParams.Graphics, this.column.Key, drawParams.AppearanceData.Font, this.RectInsideBorders, SystemColors.ControlText, HAlign.Left);
		}
	}
}
