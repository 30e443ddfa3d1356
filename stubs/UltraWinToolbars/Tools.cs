// Stand-in for outside code (the control suite's toolbar tools), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003 }
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }
	public enum ToolDisplayStyle { Default, DefaultForToolType, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText }
	public enum VerticalDisplayStyle { Default, Label, Hide }
	public enum DropDownArrowStyle { Default, None, Standard, Segmented }
	public enum StateButtonMenuDisplayStyle { Default, DisplayToolImage, DisplayCheckmark }

	/// <summary>Settings of a key, shared by every place a tool with that key appears.</summary>
	public class SharedProps
	{
		private readonly ToolBase owner;
		private string caption;
		private bool enabled = true, visible = true;
		private Shortcut shortcut = Shortcut.None;
		private string toolTipText;
		private ToolDisplayStyle displayStyle;

		internal SharedProps(ToolBase owner) { this.owner = owner; }

		public string Category;
		public object Tag;
		public bool ShowInCustomizer = true;
		public readonly AppearanceHolder AppearancesLarge = new AppearanceHolder();
		public readonly AppearanceHolder AppearancesSmall = new AppearanceHolder();

		public string Caption { get { return this.caption; } set { this.caption = value; this.owner.Refresh(); } }
		public bool Enabled { get { return this.enabled; } set { this.enabled = value; this.owner.Refresh(); } }
		public bool Visible { get { return this.visible; } set { this.visible = value; this.owner.Refresh(); } }
		public Shortcut Shortcut { get { return this.shortcut; } set { this.shortcut = value; this.owner.Refresh(); } }
		public string ToolTipText { get { return this.toolTipText; } set { this.toolTipText = value; this.owner.Refresh(); } }
		public ToolDisplayStyle DisplayStyle { get { return this.displayStyle; } set { this.displayStyle = value; this.owner.Refresh(); } }
	}

	/// <summary>Settings of one place a tool appears.</summary>
	public class InstanceProps
	{
		/// <summary>A separator is shown before the tool.</summary>
		public bool IsFirstInGroup;
	}

	/// <summary>
	/// A tool. The manager's Tools hold one root tool per key; toolbars and menus hold instances
	/// with the same key, which share the root's SharedProps and state.
	/// </summary>
	public abstract class ToolBase
	{
		private readonly string key;
		private readonly SharedProps sharedProps;
		internal UltraToolbarsManager manager;

		protected ToolBase(string key)
		{
			this.key = key;
			this.sharedProps = new SharedProps(this);
		}

		public string Key { get { return this.key; } }

		public readonly InstanceProps InstanceProps = new InstanceProps();

		public SharedProps SharedProps { get { return this.Root.sharedProps; } }

		/// <summary>The manager's tool for this key (this tool when it is the root or unattached).</summary>
		internal ToolBase Root
		{
			get
			{
				if (this.manager != null && this.manager.Tools.Exists(this.key))
					return this.manager.Tools[this.key];
				return this;
			}
		}

		/// <summary>Shows changed settings in every item made for this key.</summary>
		internal void Refresh()
		{
			if (this.manager != null)
				this.manager.RefreshItems(this.Root);
		}

		internal virtual void Attach(UltraToolbarsManager manager)
		{
			this.manager = manager;
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	/// <summary>A button that stays pressed (a check mark in menus); a click toggles it.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool isChecked;

		/// <summary>
		/// The option set key is ignored in this stub, so state buttons that share one are not made
		/// exclusive, unlike the suite, where checking one button in an option set clears the
		/// others.
		/// </summary>
		public StateButtonTool(string key, string optionSetKey) : base(key) { }
		public StateButtonTool(string key) : base(key) { }

		public StateButtonMenuDisplayStyle MenuDisplayStyle;

		public bool Checked
		{
			get { return ((StateButtonTool)this.Root).isChecked; }
			set { ((StateButtonTool)this.Root).isChecked = value; this.Refresh(); }
		}
	}

	/// <summary>A menu (on a toolbar, a drop-down button) listing its Tools.</summary>
	public class PopupMenuTool : ToolBase
	{
		private readonly ToolsCollection tools;

		public PopupMenuTool(string key) : base(key) { this.tools = new ToolsCollection(this); }

		public DropDownArrowStyle DropDownArrowStyle;

		/// <summary>The menu's tools (the root's, for an instance).</summary>
		public ToolsCollection Tools { get { return ((PopupMenuTool)this.Root).tools; } }

		internal override void Attach(UltraToolbarsManager manager)
		{
			base.Attach(manager);
			foreach (ToolBase t in this.tools)
				t.Attach(manager);
		}
	}

	/// <summary>A drop-down list of ValueList items; choosing one raises ToolValueChanged.</summary>
	public class ComboBoxTool : ToolBase
	{
		private ValueList valueList;
		private int selectedIndex = -1;

		public ComboBoxTool(string key) : base(key) { }

		public VerticalDisplayStyle VerticalDisplayStyle;

		public ValueList ValueList
		{
			get { return ((ComboBoxTool)this.Root).valueList; }
			set { ((ComboBoxTool)this.Root).valueList = value; this.Refresh(); }
		}

		public int SelectedIndex
		{
			get { return ((ComboBoxTool)this.Root).selectedIndex; }
			set
			{
				ComboBoxTool root = (ComboBoxTool)this.Root;
				if (root.selectedIndex == value)
					return;
				root.selectedIndex = value;
				root.Refresh();
				if (root.manager != null)
					root.manager.OnToolValueChanged(new ToolEventArgs(root));
			}
		}

		public object Value
		{
			get
			{
				ComboBoxTool root = (ComboBoxTool)this.Root;
				if (root.valueList == null || root.selectedIndex < 0 || root.selectedIndex >= root.valueList.ValueListItems.Count)
					return null;
				return root.valueList.ValueListItems[root.selectedIndex].DataValue;
			}
		}
	}

	public class ListToolItem
	{
		public ListToolItem(string key, string text) { this.Key = key; this.Text = text; }
		public readonly string Key;
		public string Text;
	}

	public class ListToolItemsCollection : IEnumerable
	{
		private readonly List<ListToolItem> items = new List<ListToolItem>();
		private readonly ListTool owner;

		internal ListToolItemsCollection(ListTool owner) { this.owner = owner; }

		public int Count { get { return this.items.Count; } }
		public ListToolItem this[int index] { get { return this.items[index]; } }

		public bool Exists(string key)
		{
			return this.items.Exists(i => i.Key == key);
		}

		public ListToolItem Add(string key, string text)
		{
			return this.Insert(this.items.Count, key, text);
		}

		public ListToolItem Insert(int index, string key, string text)
		{
			ListToolItem item = new ListToolItem(key, text);
			this.items.Insert(index, item);
			this.owner.Refresh();
			return item;
		}

		public void Remove(ListToolItem item)
		{
			this.items.Remove(item);
			this.owner.Refresh();
		}

		public void Clear()
		{
			this.items.Clear();
			this.owner.Refresh();
		}

		public IEnumerator GetEnumerator() { return this.items.GetEnumerator(); }
	}

	/// <summary>In a menu, one entry per list item (the first MaxItemsToDisplay).</summary>
	public class ListTool : ToolBase
	{
		private readonly ListToolItemsCollection items;

		public ListTool(string key) : base(key) { this.items = new ListToolItemsCollection(this); }

		/// <summary>
		/// DisplayCheckmark is never read in this stub, so list entries are shown without a check
		/// mark, unlike the suite, which can mark the list's selected item.
		/// </summary>
		public bool DisplayCheckmark = true;
		public int MaxItemsToDisplay = 0;

		public ListToolItemsCollection ListToolItems { get { return ((ListTool)this.Root).items; } }
	}

	public class ToolsCollection : IEnumerable
	{
		private readonly List<ToolBase> tools = new List<ToolBase>();
		private readonly object owner;

		internal ToolsCollection(object owner) { this.owner = owner; }

		public int Count { get { return this.tools.Count; } }
		public ToolBase this[int index] { get { return this.tools[index]; } }

		public ToolBase this[string key]
		{
			get
			{
				ToolBase t = this.tools.Find(x => x.Key == key);
				if (t == null)
					throw new ArgumentException("No tool with the key '" + key + "'.");
				return t;
			}
		}

		public bool Exists(string key)
		{
			return this.tools.Exists(x => x.Key == key);
		}

		public void Add(ToolBase tool)
		{
			this.tools.Add(tool);
			UltraToolbarsManager manager = this.owner as UltraToolbarsManager;
			if (manager == null && this.owner is ToolBase) manager = ((ToolBase)this.owner).manager;
			if (manager == null && this.owner is UltraToolbar) manager = ((UltraToolbar)this.owner).manager;
			if (manager != null)
				tool.Attach(manager);
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase t in tools)
				this.Add(t);
		}

		public IEnumerator GetEnumerator() { return this.tools.GetEnumerator(); }
	}

	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool) { this.Tool = tool; }
		/// <summary>The manager's tool for the key.</summary>
		public readonly ToolBase Tool;
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool) { this.ListToolItem = listToolItem; }
		/// <summary>The list item clicked, for a ListTool.</summary>
		public readonly ListToolItem ListToolItem;
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
