// Stand-in for outside code (the explorer bar's groups, items, settings and events), written from this project's callers.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public class Margins
	{
		public int Left, Top, Right, Bottom;

		internal Rectangle Inside(Rectangle r)
		{
			return new Rectangle(r.X + this.Left, r.Y + this.Top, Math.Max(0, r.Width - this.Left - this.Right), Math.Max(0, r.Height - this.Top - this.Bottom));
		}
	}

	public class UltraExplorerBarGroupSettings
	{
		public DefaultableBoolean HeaderVisible;
		public GroupStyle Style;
		public readonly Margins ItemAreaInnerMargins = new Margins();
		public readonly Margins ItemAreaOuterMargins = new Margins();
	}

	/// <summary>An item's appearance and its appearance while the mouse is over it.</summary>
	public class ItemAppearances
	{
		public AppearanceBase Appearance, HotTrackAppearance;
	}

	/// <summary>Settings of the bar (defaults for every item) or of one item; -1 and Default inherit.</summary>
	public class UltraExplorerBarItemSettings
	{
		public readonly ItemAppearances AppearancesSmall = new ItemAppearances();
		public int Indent = -1;
		public ItemStyle Style;
		public ItemHotTrackStyle HotTrackStyle;
		public DefaultableBoolean UseDefaultImage;
	}

	public class ItemEventArgs : EventArgs
	{
		private readonly UltraExplorerBarItem item;

		public ItemEventArgs(UltraExplorerBarItem item) { this.item = item; }

		public UltraExplorerBarItem Item { get { return this.item; } }
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

	public class UltraExplorerBarGroupsCollection : Collection<UltraExplorerBarGroup>
	{
		private readonly UltraExplorerBar explorerBar;

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar explorerBar) { this.explorerBar = explorerBar; }

		public void AddRange(UltraExplorerBarGroup[] groups)
		{
			foreach (UltraExplorerBarGroup g in groups) this.Add(g);
		}

		protected override void InsertItem(int index, UltraExplorerBarGroup group)
		{
			base.InsertItem(index, group);
			group.SetExplorerBar(this.explorerBar, this);
			this.explorerBar.DirtyAll();
		}

		/// <summary>The group leaves while its index is still valid, so its container keeps it.</summary>
		protected override void RemoveItem(int index)
		{
			this[index].SetExplorerBar(null, null);
			base.RemoveItem(index);
			this.explorerBar.DirtyAll();
		}
	}

	public class UltraExplorerBarItemsCollection : Collection<UltraExplorerBarItem>
	{
		private readonly UltraExplorerBarGroup group;

		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { this.group = group; }

		public void AddRange(UltraExplorerBarItem[] items)
		{
			foreach (UltraExplorerBarItem i in items) this.Add(i);
		}

		protected override void InsertItem(int index, UltraExplorerBarItem item)
		{
			base.InsertItem(index, item);
			item.Group = this.group;
			if (this.group.ExplorerBar != null) this.group.ExplorerBar.DirtyAll();
		}

		protected override void RemoveItem(int index)
		{
			this[index].Group = null;
			base.RemoveItem(index);
			if (this.group.ExplorerBar != null) this.group.ExplorerBar.DirtyAll();
		}
	}

	public class UltraExplorerBarGroup
	{
		private UltraExplorerBar explorerBar;
		private UltraExplorerBarGroupsCollection parentCollection;
		private UltraExplorerBarContainerControl container;
		private readonly UltraExplorerBarItemsCollection items;
		public string Key = string.Empty;
		public string Text = string.Empty;

		public UltraExplorerBarGroup() { this.items = new UltraExplorerBarItemsCollection(this); }

		public UltraExplorerBarItemsCollection Items { get { return this.items; } }

		public UltraExplorerBar ExplorerBar { get { return this.explorerBar; } }

		internal UltraExplorerBarGroupsCollection ParentCollection { get { return this.parentCollection; } }

		public int Index { get { return this.parentCollection == null ? -1 : this.parentCollection.IndexOf(this); } }

		/// <summary>
		/// Only the bar's Enabled is checked in this stub; the real group also has an Enabled
		/// setting of its own, which can disable one group while the bar stays enabled.
		/// </summary>
		internal bool EnabledResolved { get { return this.explorerBar == null || this.explorerBar.Enabled; } }

		/// <summary>The control shown in the group's item area instead of items; the bar places it.</summary>
		public UltraExplorerBarContainerControl Container
		{
			get { return this.container; }
			set
			{
				if (this.container == value) return;
				if (this.container != null && this.explorerBar != null) this.explorerBar.DetachContainer(this.container);
				this.container = value;
				if (value != null && this.explorerBar != null) this.explorerBar.AttachContainer(value, this);
			}
		}

		internal void SetExplorerBar(UltraExplorerBar explorerBar, UltraExplorerBarGroupsCollection parentCollection)
		{
			if (this.container != null && this.explorerBar != null) this.explorerBar.DetachContainer(this.container);
			this.explorerBar = explorerBar;
			this.parentCollection = parentCollection;
			if (this.container != null && explorerBar != null) explorerBar.AttachContainer(this.container, this);
		}

		/// <summary>The group's element in the bar's element tree; null until the bar is laid out.</summary>
		public UIElement UIElement
		{
			get { return this.explorerBar == null ? null : this.explorerBar.UIElement.GetDescendant(typeof(GroupUIElement), this); }
		}

		/// <summary>
		/// Header visibility, group style and both item-area margins are read only from the bar's
		/// GroupSettings here, whereas in the real control each group also has its own Settings
		/// whose values take precedence over the bar's.
		/// </summary>
		internal bool HeaderVisibleResolved
		{
			get { return this.explorerBar.GroupSettings.HeaderVisible != DefaultableBoolean.False; }
		}

		/// <summary>Header, margins and the item area (the container's height, or the items').</summary>
		internal int Height
		{
			get
			{
				UltraExplorerBarGroupSettings s = this.explorerBar.GroupSettings;
				int h = s.ItemAreaOuterMargins.Top + s.ItemAreaOuterMargins.Bottom + s.ItemAreaInnerMargins.Top + s.ItemAreaInnerMargins.Bottom;
				if (this.HeaderVisibleResolved) h += this.explorerBar.HeaderHeight;
				if (this.container != null) return h + this.container.Height;
				foreach (UltraExplorerBarItem item in this.items) h += item.Height;
				return h;
			}
		}

		/// <summary>The item area around the container: the bar's appearance on a window-coloured ground.</summary>
		internal void ResolveOuterItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.explorerBar.Appearance != null) this.explorerBar.Appearance.MergeData(ref appearance, ref requestedProps, null);
			if ((requestedProps & AppearancePropFlags.BackColor) != 0) appearance.BackColor = SystemColors.Window;
		}

		/// <summary>Inside the margins: transparent unless a colour is set, so the outer area shows through.</summary>
		internal void ResolveInnerItemAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.explorerBar.Appearance != null) this.explorerBar.Appearance.MergeData(ref appearance, ref requestedProps, null);
			if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0 && (requestedProps & AppearancePropFlags.BackColor) != 0)
				appearance.BackColorAlpha = Alpha.Transparent;
		}

		// Items scroll inside a group only in the list-bar style, which the stand-in does not draw.
		internal bool IsLastItemFullyVisible { get { return true; } }

		internal int ItemScrollPosition { get { return 0; } }

		internal void DoVerticalScroll_Listbar(ScrollEventType type) { }
	}

	public class UltraExplorerBarItem
	{
		public string Key = string.Empty;
		public string Text = string.Empty;
		public readonly UltraExplorerBarItemSettings Settings = new UltraExplorerBarItemSettings();

		public UltraExplorerBarGroup Group { get; internal set; }

		private UltraExplorerBar Bar { get { return this.Group == null ? null : this.Group.ExplorerBar; } }

		public ItemStyle StyleResolved
		{
			get { return this.Settings.Style != ItemStyle.Default || this.Bar == null ? this.Settings.Style : this.Bar.ItemSettings.Style; }
		}

		internal bool IsSeparator { get { return this.StyleResolved == ItemStyle.Separator; } }

		internal int IndentResolved
		{
			get { return this.Settings.Indent >= 0 ? this.Settings.Indent : Math.Max(0, this.Bar.ItemSettings.Indent); }
		}

		internal int Height { get { return this.IsSeparator ? 9 : this.Bar.ItemHeight; } }

		/// <summary>Hot-track appearances first (when hot), then the item's, the bar's item settings', the bar's.</summary>
		internal void ResolveAppearance(ref AppearanceData data, ref AppearancePropFlags flags, bool hot)
		{
			UltraExplorerBar bar = this.Bar;
			UltraExplorerBarItemSettings all = bar.ItemSettings;
			if (hot && all.HotTrackStyle != ItemHotTrackStyle.None)
			{
				Merge(this.Settings.AppearancesSmall.HotTrackAppearance, ref data, ref flags, bar.ImageListSmall);
				Merge(all.AppearancesSmall.HotTrackAppearance, ref data, ref flags, bar.ImageListSmall);
			}
			Merge(this.Settings.AppearancesSmall.Appearance, ref data, ref flags, bar.ImageListSmall);
			Merge(all.AppearancesSmall.Appearance, ref data, ref flags, bar.ImageListSmall);
			Merge(bar.Appearance, ref data, ref flags, bar.ImageListSmall);
		}

		private static void Merge(AppearanceBase appearance, ref AppearanceData data, ref AppearancePropFlags flags, ImageList images)
		{
			if (appearance != null) appearance.MergeData(ref data, ref flags, images);
		}
	}
}
