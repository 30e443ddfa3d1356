// Stand-in for outside code (the control suite's scroll bar element), written from this project's callers.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>Places a standard scroll bar, hosted on the element's control, over the element's Rect.</summary>
	public class ScrollBarUIElement : UIElement
	{
		private readonly ScrollBar scrollBar;

		public ScrollBarUIElement(UIElement parent, ScrollBar scrollBar) : base(parent)
		{
			this.scrollBar = scrollBar;
		}

		public ScrollBar ScrollBar { get { return this.scrollBar; } }

		protected override void PositionChildElements()
		{
			Control control = this.Control;
			if (this.scrollBar == null || control == null)
				return;
			if (this.scrollBar.Parent != control)
				control.Controls.Add(this.scrollBar);
			this.scrollBar.Bounds = this.Rect;
			this.scrollBar.Visible = true;
		}
	}
}
