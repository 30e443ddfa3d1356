// Stand-in for outside code (the control suite's status bar), written from this project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>A bar along the bottom of the form showing its Text.</summary>
	public class UltraStatusBar : Control
	{
		public UltraStatusBar()
		{
			this.Dock = DockStyle.Bottom;
			this.Height = 23;
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(SystemColors.Control);
			Rectangle r = new Rectangle(2, 3, this.Width - 4, this.Height - 5);
			ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.SunkenOuter);
			r.Inflate(-3, 0);
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, r, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}
	}
}
