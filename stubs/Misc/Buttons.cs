// Stand-in for outside code (the control suite's buttons, label and popup container), written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public enum SplitButtonDisplayStyle { Default, DropDownButtonOnly, Split }

	/// <summary>A button showing its Appearance (colours, font, and an image from ImageList or itself).</summary>
	public class UltraButton : Button
	{
		private AppearanceBase appearance;
		private ImageList imageList;

		public Size ImageSize;
		public Color ImageTransparentColor;
		public bool HotTracking;

		public AppearanceBase Appearance
		{
			get { return this.appearance; }
			set { this.appearance = value; this.ApplyAppearance(); }
		}

		public ImageList ImageList
		{
			get { return this.imageList; }
			set { this.imageList = value; this.ApplyAppearance(); }
		}

		private void ApplyAppearance()
		{
			if (this.appearance == null)
				return;
			this.appearance.ApplyTo(this);
			this.Image = this.appearance.GetImage(this.imageList);
			if (this.Image != null)
			{
				this.ImageAlign = this.appearance.ImageHAlign == HAlign.Right ? ContentAlignment.MiddleRight
					: this.appearance.ImageHAlign == HAlign.Left || this.Text.Length > 0 ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
				this.TextImageRelation = TextImageRelation.ImageBeforeText;
			}
			this.TextAlign = this.appearance.TextHAlign == HAlign.Default ? ContentAlignment.MiddleCenter : this.appearance.TextAlignment;
		}
	}

	/// <summary>A label whose Padding is given as a size (horizontal, vertical).</summary>
	public class UltraLabel : Label
	{
		public AppearanceBase Appearance;

		public new Size Padding
		{
			get { return new Size(base.Padding.Left, base.Padding.Top); }
			set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
		}
	}

	/// <summary>Shows something under a drop-down button and says when it has closed.</summary>
	public interface IPopupItemProvider
	{
		void ShowPopup(Control owner, string key, EventHandler closed);
		void ClosePopup();
	}

	/// <summary>
	/// A button with a drop-down arrow. DropDown() raises DroppingDown (which may cancel) and
	/// shows the PopupItemProvider's popup below the button; ClosedUp follows its closing.
	/// With DropDownButtonOnly a click drops down; otherwise it is an ordinary Click.
	/// </summary>
	public class UltraDropDownButton : UltraButton
	{
		private bool droppedDown;

		public IPopupItemProvider PopupItemProvider;
		public string PopupItemKey;
		public SplitButtonDisplayStyle Style;

		public event CancelEventHandler DroppingDown;
		public event EventHandler ClosedUp;

		public void DropDown()
		{
			if (this.droppedDown)
				return;
			CancelEventArgs e = new CancelEventArgs();
			if (this.DroppingDown != null)
				this.DroppingDown(this, e);
			if (e.Cancel || this.PopupItemProvider == null)
				return;
			this.droppedDown = true;
			this.PopupItemProvider.ShowPopup(this, this.PopupItemKey, delegate
			{
				this.droppedDown = false;
				if (this.ClosedUp != null)
					this.ClosedUp(this, EventArgs.Empty);
			});
		}

		public void CloseUp()
		{
			if (this.droppedDown && this.PopupItemProvider != null)
				this.PopupItemProvider.ClosePopup();
		}

		protected override void OnClick(EventArgs e)
		{
			if (this.Style == SplitButtonDisplayStyle.DropDownButtonOnly)
				this.DropDown();
			else
				base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			int x = this.Width - 10, y = this.Height / 2 - 1;
			pevent.Graphics.FillPolygon(this.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
				new Point[] { new Point(x - 3, y), new Point(x + 4, y), new Point(x, y + 4) });
		}
	}

	/// <summary>Shows PopupControl below the owner until a click outside it or ClosePopup.</summary>
	public class UltraPopupControlContainer : Component, IPopupItemProvider
	{
		private ToolStripDropDown dropDown;
		private Control popupControl;

		public UltraPopupControlContainer() { }
		public UltraPopupControlContainer(IContainer container) { if (container != null) container.Add(this); }

		public Control PopupControl
		{
			get { return this.popupControl; }
			set { this.popupControl = value; }
		}

		public void ShowPopup(Control owner, string key, EventHandler closed)
		{
			if (this.popupControl == null)
				return;
			this.dropDown = new ToolStripDropDown();
			this.dropDown.Padding = System.Windows.Forms.Padding.Empty;
			this.popupControl.Visible = true;
			this.popupControl.Location = Point.Empty;
			ToolStripControlHost host = new ToolStripControlHost(this.popupControl);
			host.Margin = System.Windows.Forms.Padding.Empty;
			host.Padding = System.Windows.Forms.Padding.Empty;
			host.AutoSize = false;
			host.Size = this.popupControl.Size;
			this.dropDown.Items.Add(host);
			ToolStripDropDown shown = this.dropDown;
			shown.Closed += delegate
			{
				if (this.dropDown == shown)
					this.dropDown = null;
				if (closed != null)
					closed(this, EventArgs.Empty);
			};
			shown.Show(owner, new Point(0, owner.Height));
		}

		public void ClosePopup()
		{
			if (this.dropDown != null)
				this.dropDown.Close();
		}
	}
}
