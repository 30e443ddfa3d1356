/*
 * Paints a panel's outline and an optional heading band on top of the normal Panel painting. Each
 * property setter stores its value and calls Invalidate, so a change shows at the next paint.
 * OnPaint insets the client area by half the pen width, fills and labels the heading strip, then
 * strokes the outline that BorderPath builds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoneyProfesor
{
	/// <summary>
	/// A panel that draws its border, with rounded corners when BorderCornerRadii is set, and,
	/// when HeadingVisible, a heading band of HeadingHeight across its top.
	/// </summary>
	public class GroupContainer : System.Windows.Forms.Panel
	{
		private Color m_xBorderColor = SystemColors.ControlDark;
		/// <summary>
		/// Empty means square corners: BorderPath draws a plain rectangle when either radius is
		/// zero.
		/// </summary>
		private Size m_xBorderCornerRadii = Size.Empty;
		private float m_fBorderThickness = 1F;
		private ContentAlignment m_xHeadingAlignment = ContentAlignment.MiddleLeft;
		private Font m_xHeadingFont = Control.DefaultFont;
		private int m_iHeadingHeight = 24;
		private string m_sHeadingText = string.Empty;
		private bool m_bHeadingVisible = true;

		public GroupContainer()
		{
			// ResizeRedraw repaints everything on a resize so the outline follows the new size;
			// the other two flags paint off-screen to avoid flicker.
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		public Color BorderColor
		{
			get { return m_xBorderColor; }
			set { m_xBorderColor = value; Invalidate(); }
		}

		public Size BorderCornerRadii
		{
			get { return m_xBorderCornerRadii; }
			set { m_xBorderCornerRadii = value; Invalidate(); }
		}

		public float BorderThickness
		{
			get { return m_fBorderThickness; }
			set { m_fBorderThickness = value; Invalidate(); }
		}

		public ContentAlignment HeadingAlignment
		{
			get { return m_xHeadingAlignment; }
			set { m_xHeadingAlignment = value; Invalidate(); }
		}

		public Font HeadingFont
		{
			get { return m_xHeadingFont; }
			set { m_xHeadingFont = value; Invalidate(); }
		}

		public int HeadingHeight
		{
			get { return m_iHeadingHeight; }
			set { m_iHeadingHeight = value; Invalidate(); }
		}

		public string HeadingText
		{
			get { return m_sHeadingText; }
			set { m_sHeadingText = value; Invalidate(); }
		}

		public bool HeadingVisible
		{
			get { return m_bHeadingVisible; }
			set { m_bHeadingVisible = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The pen straddles the path, so half its width is kept inside: a thickness of 3 gives
			// an inset of 2, and the extra -1 keeps the right and bottom lines within the client
			// area.
			int inset = (int)Math.Ceiling(m_fBorderThickness / 2);
			Rectangle r = new Rectangle(inset, inset, this.ClientSize.Width - 2 * inset - 1, this.ClientSize.Height - 2 * inset - 1);
			if (r.Width <= 0 || r.Height <= 0)
			{
				return;
			}
			using (GraphicsPath path = BorderPath(r))
			{
				if (m_bHeadingVisible)
				{
					Rectangle heading = new Rectangle(r.X, r.Y, r.Width, Math.Min(m_iHeadingHeight, r.Height));
					using (Brush b = new SolidBrush(SystemColors.Control))
					{
						e.Graphics.FillRectangle(b, heading);
					}
					using (StringFormat sf = Format(m_xHeadingAlignment))
					using (Brush tb = new SolidBrush(this.ForeColor))
					{
						heading.Inflate(-4, 0);
						e.Graphics.DrawString(m_sHeadingText, m_xHeadingFont, tb, heading, sf);
					}
				}
				// The outline is drawn last so it lies over the heading fill.
				using (Pen pen = new Pen(m_xBorderColor, m_fBorderThickness))
				{
					e.Graphics.DrawPath(pen, path);
				}
			}
		}

		private GraphicsPath BorderPath(Rectangle r)
		{
			GraphicsPath path = new GraphicsPath();
			// Each arc's box is twice the radius, capped at the rectangle: radii of 10 on a
			// 15-pixel-wide rectangle give w = 15.
			int w = Math.Min(m_xBorderCornerRadii.Width * 2, r.Width);
			int h = Math.Min(m_xBorderCornerRadii.Height * 2, r.Height);
			if (w <= 0 || h <= 0)
			{
				path.AddRectangle(r);
				return path;
			}
			// Corners go clockwise from top-left; the path joins consecutive arcs with straight
			// lines and CloseFigure adds the left edge.
			path.AddArc(r.Left, r.Top, w, h, 180, 90);
			path.AddArc(r.Right - w, r.Top, w, h, 270, 90);
			path.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
			path.AddArc(r.Left, r.Bottom - h, w, h, 90, 90);
			path.CloseFigure();
			return path;
		}

		private static StringFormat Format(ContentAlignment align)
		{
			StringFormat sf = new StringFormat();
			// For example MiddleRight, 0x40, is in neither the left nor the centre column, so Far,
			// and lies between 0x10 and 0x100, so Center.
			int a = (int)align;
			// ContentAlignment has one bit per cell: columns 0x111 left, 0x222 centre, 0x444 right;
			// rows below 0x10 top, below 0x100 middle, the rest bottom.
			sf.Alignment = (a & 0x111) != 0 ? StringAlignment.Near : (a & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
			sf.LineAlignment = a < 0x10 ? StringAlignment.Near : a < 0x100 ? StringAlignment.Center : StringAlignment.Far;
			return sf;
		}
	}
}
