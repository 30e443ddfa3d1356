// Stand-in for outside code (the explorer bar control), written from this project's callers.
// Its root element is the explorer bar source's UltraExplorerBarUIElement; paint, mouse and keys go through it.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	[UltraLicense("UltraExplorerBar")]
	public class UltraExplorerBar : Control, ISupportInitialize
	{
		private readonly UltraExplorerBarUIElement element;
		private readonly UltraExplorerBarGroupsCollection groups;
		private readonly VScrollBar scrollBar = new VScrollBar();
		private readonly ExplorerBarContextMenuManager contextMenuManager = new ExplorerBarContextMenuManager();
		private readonly KeyActionMappingsBase keyActionMappings = new KeyActionMappingsBase();
		private int scrollPosition;
		private UltraExplorerBarItem activeItem, hotItem;

		public AppearanceBase Appearance;
		public readonly UltraExplorerBarGroupSettings GroupSettings = new UltraExplorerBarGroupSettings();
		public readonly UltraExplorerBarItemSettings ItemSettings = new UltraExplorerBarItemSettings();
		public readonly Margins Margins = new Margins();
		public ImageList ImageListLarge, ImageListSmall;
		public Size ImageSizeLarge = new Size(32, 32);
		public Color ImageTransparentColor = Color.Empty;
		public UltraExplorerBarStyle Style;

		public event ItemClickEventHandler ItemClick;

		public UltraExplorerBar()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.element = new UltraExplorerBarUIElement(this);
			this.groups = new UltraExplorerBarGroupsCollection(this);
			this.scrollBar.Visible = false;
			this.scrollBar.Scroll += delegate { this.ScrollPosition = this.scrollBar.Value; };
			this.keyActionMappings.Add(Keys.Down, UltraExplorerBarAction.NextItem);
			this.keyActionMappings.Add(Keys.Up, UltraExplorerBarAction.PreviousItem);
			this.keyActionMappings.Add(Keys.Enter, UltraExplorerBarAction.ClickActiveItem);
			this.keyActionMappings.Add(Keys.Space, UltraExplorerBarAction.ClickActiveItem);
		}

		public UltraExplorerBarGroupsCollection Groups { get { return this.groups; } }

		public UltraExplorerBarUIElement UIElement { get { return this.element; } }

		internal ScrollBar ScrollBar { get { return this.scrollBar; } }

		internal KeyActionMappingsBase KeyActionMappings { get { return this.keyActionMappings; } }

		internal ExplorerBarContextMenuManager ContextMenuManager { get { return this.contextMenuManager; } }

		internal UltraExplorerBarState CurrentState
		{
			get { return this.activeItem != null ? UltraExplorerBarState.ItemActive : UltraExplorerBarState.None; }
		}

		internal UIElementBorderStyle BorderStyleResolved { get { return UIElementBorderStyle.Solid; } }

		internal AlphaBlendMode AlphaBlendMode { get { return AlphaBlendMode.Default; } }

		internal bool IsDesignMode { get { return this.DesignMode; } }

		internal bool AcceptsFocusResolved { get { return true; } }

		/// <summary>
		/// True whatever Style holds in this stub, so every caller takes the explorer-bar path; the
		/// real control derives this from its Style.
		/// </summary>
		internal bool IsExplorerBarStyle { get { return true; } }

		/// <summary>Only the list-bar style selects a group; the stand-in draws the explorer-bar style.</summary>
		internal UltraExplorerBarGroup SelectedGroup { get { return null; } }

		internal int HeaderHeight { get { return this.Font.Height + 8; } }

		internal int ItemHeight
		{
			get { return Math.Max(this.Font.Height, this.ImageListSmall != null ? this.ImageListSmall.ImageSize.Height : 16) + 6; }
		}

		private int ContentHeight
		{
			get
			{
				int h = this.Margins.Top + this.Margins.Bottom;
				foreach (UltraExplorerBarGroup g in this.groups) h += g.Height;
				return h;
			}
		}

		private int ViewHeight { get { return Math.Max(0, this.ClientSize.Height - 2); } }

		internal bool IsGroupScrollingRequired { get { return this.ContentHeight > this.ViewHeight; } }

		internal int ScrollBarWidth { get { return this.IsGroupScrollingRequired ? SystemInformation.VerticalScrollBarWidth : 0; } }

		internal int ScrollPosition
		{
			get { return this.scrollPosition; }
			set
			{
				int old = this.scrollPosition;
				this.scrollPosition = value;
				this.VerifyScrollPosition();
				if (old != this.scrollPosition) this.DirtyAll();
			}
		}

		/// <summary>Keeps the scroll position between the top and the last screenful of groups.</summary>
		internal void VerifyScrollPosition()
		{
			this.scrollPosition = Math.Max(0, Math.Min(this.scrollPosition, this.ContentHeight - this.ViewHeight));
			if (this.ScrollBarWidth == 0)
			{
				this.scrollBar.Visible = false;
				return;
			}
			this.scrollBar.Maximum = this.ContentHeight - 1;
			this.scrollBar.LargeChange = Math.Max(1, this.ViewHeight);
			this.scrollBar.SmallChange = this.ItemHeight;
			this.scrollBar.Value = this.scrollPosition;
		}

		internal UltraExplorerBarItem HotItem { get { return this.hotItem; } }

		public UltraExplorerBarItem ActiveItem
		{
			get { return this.activeItem; }
			set
			{
				if (this.activeItem == value) return;
				this.activeItem = value;
				this.Invalidate();
			}
		}

		/// <summary>Repositions every element (after a change of groups, items or scroll position) and repaints.</summary>
		internal void DirtyAll()
		{
			Dirty(this.element);
			this.Invalidate();
		}

		private static void Dirty(Infragistics.Win.UIElement e)
		{
			e.DirtyChildElements(false);
			foreach (Infragistics.Win.UIElement child in e.ChildElements) Dirty(child);
		}

		private void VerifyElements()
		{
			this.element.Rect = this.ClientRectangle;
			this.element.VerifyChildElements(true);
		}

		internal void AttachContainer(UltraExplorerBarContainerControl container, UltraExplorerBarGroup group)
		{
			this.Controls.Add(container);
			container.Initialize(this, group);
			this.DirtyAll();
		}

		/// <summary>Detaching keeps the container's last group key and index (Initialize saves them).</summary>
		internal void DetachContainer(UltraExplorerBarContainerControl container)
		{
			container.Initialize(null, null);
			this.Controls.Remove(container);
			this.DirtyAll();
		}

		/// <summary>The bar's appearance over its back colour.</summary>
		internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.Appearance != null) this.Appearance.MergeData(ref appearance, ref requestedProps, null);
			if ((requestedProps & AppearancePropFlags.BackColor) != 0) appearance.BackColor = this.BackColor;
		}

		internal void OnItemClick(UltraExplorerBarItem item)
		{
			if (this.ItemClick != null) this.ItemClick(this, new ItemEventArgs(item));
		}

		internal bool PerformKeyAction(UltraExplorerBarAction action, bool shift, bool control)
		{
			if (action == UltraExplorerBarAction.ClickActiveItem)
			{
				if (this.activeItem == null) return false;
				this.OnItemClick(this.activeItem);
				return true;
			}
			System.Collections.Generic.List<UltraExplorerBarItem> items = new System.Collections.Generic.List<UltraExplorerBarItem>();
			foreach (UltraExplorerBarGroup g in this.groups)
				foreach (UltraExplorerBarItem i in g.Items)
					if (!i.IsSeparator) items.Add(i);
			if (items.Count == 0) return false;
			int index = items.IndexOf(this.activeItem) + (action == UltraExplorerBarAction.NextItem ? 1 : -1);
			this.ActiveItem = items[Math.Max(0, Math.Min(items.Count - 1, index))];
			return true;
		}

		internal void SerializationHelper(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Style", this.Style);
			info.AddValue("ImageSizeLarge", this.ImageSizeLarge);
			info.AddValue("ImageTransparentColor", this.ImageTransparentColor);
		}

		public void BeginInit() { }

		public void EndInit() { this.DirtyAll(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			this.element.ProcessPaint(e);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			this.VerifyScrollPosition();
			this.DirtyAll();
			this.VerifyElements();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.VerifyElements();
			this.element.ProcessMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.element.ProcessMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.element.ProcessMouseWheel(e);
		}

		/// <summary>Tracks the item under the mouse, shown in its hot-track appearance and cursor.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.VerifyElements();
			Infragistics.Win.UIElement over = this.element.ElementFromPoint(e.Location);
			UltraExplorerBarItem item = over == null ? null : over.GetContext(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
			this.SetHotItem(item != null && !item.IsSeparator ? item : null);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.SetHotItem(null);
		}

		private void SetHotItem(UltraExplorerBarItem item)
		{
			if (this.hotItem == item) return;
			this.hotItem = item;
			Cursor cursor = null;
			if (item != null && this.ItemSettings.HotTrackStyle != ItemHotTrackStyle.None)
			{
				AppearanceData d = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.Cursor;
				item.ResolveAppearance(ref d, ref flags, true);
				cursor = d.Cursor;
			}
			this.Cursor = cursor ?? Cursors.Default;
			this.Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return this.keyActionMappings.GetActionCode(keyData) != null || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled) this.element.ProcessKeyDown(e);
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); this.Invalidate(); }

		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); this.Invalidate(); }
	}

	/// <summary>The designer's context-menu verbs; the stand-in has none to add.</summary>
	internal class ExplorerBarContextMenuManager
	{
		internal void AddVerbsToVerbsCollection(DesignerVerbCollection verbs) { }

		internal void SetVerbsEnabledStatus() { }
	}
}
