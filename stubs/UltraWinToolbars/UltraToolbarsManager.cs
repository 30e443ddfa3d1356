// Stand-in for outside code (the control suite's toolbars manager), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbar
	{
		private bool visible = true;
		internal UltraToolbarsManager manager;
		internal ToolStrip strip;

		public UltraToolbar(string key)
		{
			this.Key = key;
			this.Tools = new ToolsCollection(this);
		}

		public readonly string Key;
		public readonly ToolsCollection Tools;
		public string Text;
		public int DockedColumn, DockedRow;
		/// <summary>Shown as the form's menu bar rather than a tool strip.</summary>
		public bool IsMainMenuBar;

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;
				if (this.strip != null)
				{
					this.strip.Visible = value;
					this.manager.UpdateDockAreas();
				}
			}
		}
	}

	public class UltraToolbarsCollection : IEnumerable
	{
		private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
		private readonly UltraToolbarsManager manager;

		internal UltraToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		public int Count { get { return this.toolbars.Count; } }
		public UltraToolbar this[int index] { get { return this.toolbars[index]; } }
		public UltraToolbar this[string key] { get { return this.toolbars.Find(t => t.Key == key); } }

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar t in toolbars)
			{
				this.toolbars.Add(t);
				t.manager = this.manager;
				foreach (ToolBase tool in t.Tools)
					tool.Attach(this.manager);
			}
		}

		public IEnumerator GetEnumerator() { return this.toolbars.GetEnumerator(); }
	}

	/// <summary>The area of the form edge where toolbars dock; the top one holds the menu bar and tool strips.</summary>
	public class UltraToolbarsDockArea : Panel
	{
		private DockedPosition dockedPosition;
		private UltraToolbarsManager manager;

		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				this.dockedPosition = value;
				this.Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
			set
			{
				this.manager = value;
				if (value != null)
					value.AddDockArea(this);
			}
		}

		/// <summary>Fits the area to the strips it shows.</summary>
		internal void FitToStrips()
		{
			int size = 0;
			foreach (Control c in this.Controls)
				if (c.Visible || !this.IsHandleCreated)
					size += this.dockedPosition == DockedPosition.Top || this.dockedPosition == DockedPosition.Bottom ? c.PreferredSize.Height : c.PreferredSize.Width;
			if (this.dockedPosition == DockedPosition.Top || this.dockedPosition == DockedPosition.Bottom)
				this.Height = size;
			else
				this.Width = size;
		}
	}

	/// <summary>
	/// Makes the form's menu bar and tool strips from its toolbars and tools (at EndInit), keeps
	/// their items in step with each key's SharedProps and raises ToolClick for them.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
		private readonly Dictionary<ToolStripItem, ToolBase> items = new Dictionary<ToolStripItem, ToolBase>();
		private bool built;

		public UltraToolbarsManager()
		{
			this.Tools = new ToolsCollection(this);
			this.Toolbars = new UltraToolbarsCollection(this);
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		public readonly ToolsCollection Tools;
		public readonly UltraToolbarsCollection Toolbars;
		public Control DockWithinContainer;
		public ImageList ImageListLarge, ImageListSmall;
		public Size ImageSizeLarge;
		public Color ImageTransparentColor;
		/// <summary>
		/// ImageSizeLarge, ImageTransparentColor, ShowFullMenusDelay and Style are stored but never
		/// read in this stub, which draws plain strips whatever the Style, unlike the suite, where
		/// Style sets the toolbars' look.
		/// </summary>
		public int ShowFullMenusDelay;
		public ToolbarStyle Style;

		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit()
		{
			this.Build();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			if (!this.dockAreas.Contains(area))
				this.dockAreas.Add(area);
		}

		protected internal virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (this.ToolClick != null)
				this.ToolClick(this, e);
		}

		protected internal virtual void OnToolValueChanged(ToolEventArgs e)
		{
			if (this.ToolValueChanged != null)
				this.ToolValueChanged(this, e);
		}

		#region Building the strips

		/// <summary>
		/// This stub puts every toolbar in the top dock area, whatever dock areas the form has,
		/// unlike the suite, which docks each toolbar at its own position.
		/// </summary>
		private void Build()
		{
			if (this.DockWithinContainer == null)
				return;
			UltraToolbarsDockArea top = this.dockAreas.Find(a => a.DockedPosition == DockedPosition.Top);
			if (top == null)
			{
				top = new UltraToolbarsDockArea();
				top.DockedPosition = DockedPosition.Top;
				top.ToolbarsManager = this;
				this.DockWithinContainer.Controls.Add(top);
			}
			top.Controls.Clear();
			this.items.Clear();

			List<UltraToolbar> ordered = new List<UltraToolbar>();
			foreach (UltraToolbar t in this.Toolbars) ordered.Add(t);
			ordered.Sort((a, b) => a.DockedRow != b.DockedRow ? b.DockedRow.CompareTo(a.DockedRow) : b.DockedColumn.CompareTo(a.DockedColumn));
			// Docked controls added last sit outermost, so the first row is added last.
			foreach (UltraToolbar toolbar in ordered)
			{
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Dock = DockStyle.Top;
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.ImageList = null;
				strip.Text = toolbar.Text;
				foreach (ToolBase tool in toolbar.Tools)
					this.AddItem(strip.Items, tool, toolbar.IsMainMenuBar);
				toolbar.strip = strip;
				strip.Visible = toolbar.Visible;
				top.Controls.Add(strip);
				if (toolbar.IsMainMenuBar && this.DockWithinContainer is Form)
					((Form)this.DockWithinContainer).MainMenuStrip = (MenuStrip)strip;
			}
			this.built = true;
			this.UpdateDockAreas();
		}

		internal void UpdateDockAreas()
		{
			foreach (UltraToolbarsDockArea area in this.dockAreas)
				area.FitToStrips();
		}

		/// <summary>Adds the items for one tool instance; inMenu when the items go in a menu or the menu bar.</summary>
		private void AddItem(ToolStripItemCollection target, ToolBase instance, bool inMenu)
		{
			ToolBase root = instance.Root;
			if (instance.InstanceProps.IsFirstInGroup && target.Count > 0)
				target.Add(new ToolStripSeparator());

			if (root is ListTool)
			{
				ListTool list = (ListTool)root;
				int shown = 0;
				foreach (ListToolItem li in list.ListToolItems)
				{
					if (list.MaxItemsToDisplay > 0 && shown++ >= list.MaxItemsToDisplay)
						break;
					ToolStripMenuItem mi = new ToolStripMenuItem(li.Text);
					mi.Click += delegate { this.OnToolClick(new ToolClickEventArgs(list, li)); };
					target.Add(mi);
				}
				return;
			}

			ToolStripItem item;
			if (root is PopupMenuTool)
			{
				PopupMenuTool popup = (PopupMenuTool)root;
				ToolStripDropDownItem dd;
				if (inMenu)
					dd = new ToolStripMenuItem();
				else if (((PopupMenuTool)instance).DropDownArrowStyle == DropDownArrowStyle.Segmented)
				{
					ToolStripSplitButton split = new ToolStripSplitButton();
					split.ButtonClick += delegate { this.OnToolClick(new ToolClickEventArgs(popup, null)); };
					dd = split;
				}
				else
					dd = new ToolStripDropDownButton();
				this.FillMenu(dd, popup);
				dd.DropDownOpening += delegate { this.FillMenu(dd, popup); };
				item = dd;
			}
			else if (root is ComboBoxTool)
			{
				ComboBoxTool combo = (ComboBoxTool)root;
				ToolStripComboBox cb = new ToolStripComboBox();
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				if (combo.ValueList != null)
					foreach (ValueListItem vi in combo.ValueList.ValueListItems)
						cb.Items.Add(vi);
				cb.SelectedIndexChanged += delegate { if (cb.SelectedIndex >= 0) combo.SelectedIndex = cb.SelectedIndex; };
				if (!string.IsNullOrEmpty(root.SharedProps.Caption) && !inMenu)
					target.Add(new ToolStripLabel(root.SharedProps.Caption));
				item = cb;
			}
			else
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate
				{
					if (root is StateButtonTool)
						((StateButtonTool)root).Checked = !((StateButtonTool)root).Checked;
					this.OnToolClick(new ToolClickEventArgs(root, null));
				};
			}
			this.items[item] = root;
			// Shown before it is added: Mono registers a menu item's shortcut only as it is added.
			this.Show(item, root, inMenu);
			target.Add(item);
		}

		/// <summary>(Re)makes a menu's entries, so list tools and visibility are current when it opens.</summary>
		private void FillMenu(ToolStripDropDownItem dd, PopupMenuTool popup)
		{
			foreach (ToolStripItem old in dd.DropDownItems)
				this.Forget(old);
			dd.DropDownItems.Clear();
			foreach (ToolBase child in popup.Tools)
				this.AddItem(dd.DropDownItems, child, true);
			// A separator before hidden entries only, or at the end, is left out.
			ToolStripItem last = null;
			foreach (ToolStripItem i in dd.DropDownItems)
			{
				if (i is ToolStripSeparator)
					i.Available = last != null && !(last is ToolStripSeparator);
				if (i.Available) last = i;
			}
			if (last is ToolStripSeparator) last.Available = false;
		}

		private void Forget(ToolStripItem item)
		{
			this.items.Remove(item);
			if (item is ToolStripDropDownItem)
				foreach (ToolStripItem child in ((ToolStripDropDownItem)item).DropDownItems)
					this.Forget(child);
		}

		internal void RefreshItems(ToolBase root)
		{
			if (!this.built)
				return;
			foreach (KeyValuePair<ToolStripItem, ToolBase> pair in new List<KeyValuePair<ToolStripItem, ToolBase>>(this.items))
				if (pair.Value == root)
					this.Show(pair.Key, root, pair.Key.IsOnDropDown || pair.Key.Owner is MenuStrip);
		}

		/// <summary>Shows the key's caption, state, image and shortcut on an item.</summary>
		private void Show(ToolStripItem item, ToolBase root, bool inMenu)
		{
			SharedProps p = root.SharedProps;
			item.Text = p.Caption ?? root.Key;
			item.Enabled = p.Enabled;
			item.Available = p.Visible;
			item.ToolTipText = inMenu ? p.ToolTipText : p.ToolTipText ?? (p.Caption ?? root.Key).Replace("&", "");
			AppearanceBase app = p.AppearancesSmall.Appearance ?? p.AppearancesLarge.Appearance;
			Image image = app == null ? null : app.GetImage(this.ImageListSmall);
			item.Image = image;
			if (!inMenu)
				item.DisplayStyle = image == null || p.DisplayStyle == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text
					: p.DisplayStyle == ToolDisplayStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			ToolStripMenuItem mi = item as ToolStripMenuItem;
			if (mi != null && p.Shortcut != Shortcut.None && !(root is PopupMenuTool))
				mi.ShortcutKeys = (Keys)p.Shortcut;
			if (root is StateButtonTool)
			{
				if (mi != null) mi.Checked = ((StateButtonTool)root).Checked;
				if (item is ToolStripButton) ((ToolStripButton)item).Checked = ((StateButtonTool)root).Checked;
			}
			ToolStripComboBox cb = item as ToolStripComboBox;
			if (cb != null && cb.SelectedIndex != ((ComboBoxTool)root).SelectedIndex)
				cb.SelectedIndex = ((ComboBoxTool)root).SelectedIndex;
		}

		#endregion

		#region Layout files and customizing

		/// <summary>Saves toolbar visibility, each key's visibility and the list tools' items.</summary>
		public void SaveAsBinary(string fileName, bool saveUserCustomizations)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
			{
				w.Write(this.Toolbars.Count);
				foreach (UltraToolbar t in this.Toolbars)
				{
					w.Write(t.Key);
					w.Write(t.Visible);
				}
				w.Write(this.Tools.Count);
				foreach (ToolBase tool in this.Tools)
				{
					w.Write(tool.Key);
					w.Write(tool.SharedProps.Visible);
					ListTool list = tool as ListTool;
					w.Write(list == null ? -1 : list.ListToolItems.Count);
					if (list != null)
						foreach (ListToolItem li in list.ListToolItems)
						{
							w.Write(li.Key);
							w.Write(li.Text ?? "");
						}
				}
			}
		}

		/// <summary>Restores what SaveAsBinary saved, for the toolbars and keys that still exist.</summary>
		public void LoadFromBinary(string fileName)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
			{
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					string key = r.ReadString();
					bool visible = r.ReadBoolean();
					UltraToolbar t = this.Toolbars[key];
					if (t != null) t.Visible = visible;
				}
				n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					string key = r.ReadString();
					bool visible = r.ReadBoolean();
					int count = r.ReadInt32();
					ToolBase tool = this.Tools.Exists(key) ? this.Tools[key] : null;
					if (tool != null) tool.SharedProps.Visible = visible;
					ListTool list = tool as ListTool;
					if (list != null && count >= 0) list.ListToolItems.Clear();
					for (int j = 0; j < count; j++)
					{
						string itemKey = r.ReadString();
						string text = r.ReadString();
						if (list != null) list.ListToolItems.Add(itemKey, text);
					}
				}
			}
		}

		/// <summary>A dialog to show or hide the toolbars.</summary>
		public void Customize()
		{
			using (Form dlg = new Form())
			{
				dlg.Text = "Customize";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.MinimizeBox = dlg.MaximizeBox = dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(260, 200);
				Label label = new Label();
				label.Text = "Toolbars:";
				label.SetBounds(8, 8, 240, 16);
				CheckedListBox list = new CheckedListBox();
				list.CheckOnClick = true;
				list.SetBounds(8, 26, 244, 130);
				foreach (UltraToolbar t in this.Toolbars)
					list.Items.Add(t.Text ?? t.Key, t.Visible);
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(96, 166, 75, 24);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(177, 166, 75, 24);
				dlg.Controls.AddRange(new Control[] { label, list, ok, cancel });
				dlg.AcceptButton = ok;
				dlg.CancelButton = cancel;
				if (dlg.ShowDialog(this.DockWithinContainer as Form) != DialogResult.OK)
					return;
				for (int i = 0; i < this.Toolbars.Count; i++)
					this.Toolbars[i].Visible = list.GetItemChecked(i);
			}
		}

		#endregion
	}
}
