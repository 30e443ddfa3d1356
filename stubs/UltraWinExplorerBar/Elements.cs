// Stand-in for outside code (the explorer bar's elements below the root element), written from this project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>Stacks the groups from the top, moved up by the bar's scroll position.</summary>
	public class GroupAreaUIElement : UIElement
	{
		public GroupAreaUIElement(UIElement parent) : base(parent) { }

		protected override void PositionChildElements()
		{
			UltraExplorerBar bar = (UltraExplorerBar)this.Control;
			this.ChildElements.Clear();
			Rectangle area = bar.Margins.Inside(this.Rect);
			int y = area.Y - bar.ScrollPosition;
			foreach (UltraExplorerBarGroup group in bar.Groups)
			{
				GroupUIElement e = new GroupUIElement(this, group);
				int h = group.Height;
				e.Rect = new Rectangle(area.X, y, area.Width, h);
				this.ChildElements.Add(e);
				y += h;
			}
		}
	}

	/// <summary>A group: its header (when shown) over the outer item area.</summary>
	public class GroupUIElement : UIElement
	{
		private readonly UltraExplorerBarGroup group;

		public GroupUIElement(UIElement parent, UltraExplorerBarGroup group) : base(parent) { this.group = group; }

		public override object PrimaryContext { get { return this.group; } }

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			Rectangle r = this.Rect;
			if (this.group.HeaderVisibleResolved)
			{
				int h = this.group.ExplorerBar.HeaderHeight;
				GroupHeaderUIElement header = new GroupHeaderUIElement(this);
				header.Rect = new Rectangle(r.X, r.Y, r.Width, h);
				this.ChildElements.Add(header);
				r.Y += h;
				r.Height -= h;
			}
			ItemAreaOuterUIElement outer = new ItemAreaOuterUIElement(this, this.group);
			outer.Rect = this.group.ExplorerBar.GroupSettings.ItemAreaOuterMargins.Inside(r);
			this.ChildElements.Add(outer);
		}
	}

	public class GroupHeaderUIElement : UIElement
	{
		public GroupHeaderUIElement(UIElement parent) : base(parent) { }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			appearance.BackColor = SystemColors.ActiveCaption;
			appearance.ForeColor = SystemColors.ActiveCaptionText;
			appearance.Font = new Font(appearance.Font, FontStyle.Bold);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UltraExplorerBarGroup group = (UltraExplorerBarGroup)this.GetContext(typeof(UltraExplorerBarGroup));
			Rectangle r = Rectangle.Inflate(this.Rect, -4, 0);
			TextRenderer.DrawText(drawParams.Graphics, group.Text, drawParams.AppearanceData.Font, r, drawParams.AppearanceData.ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
		}
	}

	public class ItemAreaOuterUIElement : UIElement
	{
		private readonly UltraExplorerBarGroup group;

		public ItemAreaOuterUIElement(UIElement parent, UltraExplorerBarGroup group) : base(parent) { this.group = group; }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.group.ResolveOuterItemAreaAppearance(ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			ItemAreaInnerUIElement inner = new ItemAreaInnerUIElement(this, this.group);
			inner.Rect = this.group.ExplorerBar.GroupSettings.ItemAreaInnerMargins.Inside(this.Rect);
			this.ChildElements.Add(inner);
		}
	}

	/// <summary>Holds the group's items, one under another, or places its container control over itself.</summary>
	public class ItemAreaInnerUIElement : UIElement
	{
		private readonly UltraExplorerBarGroup group;

		public ItemAreaInnerUIElement(UIElement parent, UltraExplorerBarGroup group) : base(parent) { this.group = group; }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.group.ResolveInnerItemAreaAppearance(ref appearance, ref requestedProps);
		}

		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();
			Rectangle r = this.Rect;
			if (this.group.Container != null)
			{
				if (this.group.Container.Bounds != r) this.group.Container.Bounds = r;
				this.group.Container.Visible = true;
				return;
			}
			int y = r.Y;
			foreach (UltraExplorerBarItem item in this.group.Items)
			{
				ItemUIElement e = new ItemUIElement(this, item);
				e.Rect = new Rectangle(r.X, y, r.Width, item.Height);
				this.ChildElements.Add(e);
				y += item.Height;
			}
		}
	}

	/// <summary>An item: image and text, or a line for a separator, which takes no clicks.</summary>
	public class ItemUIElement : UIElement
	{
		private readonly UltraExplorerBarItem item;

		public ItemUIElement(UIElement parent, UltraExplorerBarItem item) : base(parent) { this.item = item; }

		public override object PrimaryContext { get { return this.item; } }

		private UltraExplorerBar Bar { get { return (UltraExplorerBar)this.Control; } }

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.item.ResolveAppearance(ref appearance, ref requestedProps, this.Bar.HotItem == this.item);
		}

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			AppearanceData d = drawParams.AppearanceData;
			Graphics g = drawParams.Graphics;
			Rectangle r = this.Rect;
			r.X += this.item.IndentResolved;
			r.Width -= this.item.IndentResolved;
			if (this.item.IsSeparator)
			{
				using (Pen pen = new Pen(d.ForeColor))
					g.DrawLine(pen, r.Left + 2, r.Top + r.Height / 2, r.Right - 3, r.Top + r.Height / 2);
				return;
			}
			if (d.Image != null)
			{
				Size s = this.Bar.ImageListSmall != null ? this.Bar.ImageListSmall.ImageSize : d.Image.Size;
				g.DrawImage(d.Image, r.X + 2, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
				r.X += s.Width + 4;
				r.Width -= s.Width + 4;
			}
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
			TextRenderer.DrawText(g, this.item.Text, d.Font, r, d.ForeColor, flags);
			// The Underline hot-track style underlines the hot item's text (drawn here, as Mono leaves font underlines out).
			if (this.Bar.HotItem == this.item && this.Bar.ItemSettings.HotTrackStyle == ItemHotTrackStyle.Underline)
				using (Pen pen = new Pen(d.ForeColor))
				{
					Size t = TextRenderer.MeasureText(g, this.item.Text, d.Font, r.Size, flags);
					int y = r.Y + (r.Height + d.Font.Height) / 2 - 1;
					g.DrawLine(pen, r.X + 3, y, r.X + Math.Min(t.Width, r.Width) - 7, y);
				}
			if (this.Bar.ActiveItem == this.item && this.Bar.Focused)
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(this.Rect, -1, -1));
		}

		public override bool OnMouseDown(MouseEventArgs e)
		{
			if (this.item.IsSeparator)
				return true;
			this.Bar.ActiveItem = this.item;
			return true;
		}

		public override bool OnClick(MouseEventArgs e)
		{
			if (!this.item.IsSeparator && e.Button == MouseButtons.Left)
				this.Bar.OnItemClick(this.item);
			return true;
		}
	}
}
