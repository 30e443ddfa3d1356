// Stand-in for outside code (the control suite's tab control), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Style only decides whether a tab row is shown here (none for Wizard and VisioBenefitsPage);
	/// every other value draws the same plain tabs, unlike the suite, where each style has its own
	/// look.
	/// </summary>
	public enum UltraTabControlStyle { Default, Flat, PropertyPage, Wizard, VisioBenefitsPage }

	/// <summary>The page of one tab.</summary>
	public class UltraTabPageControl : Panel { }

	/// <summary>Controls shown on every tab's page.</summary>
	public class UltraTabSharedControlsPage : Panel { }

	public class UltraTab
	{
		internal UltraTabControl owner;
		private UltraTabPageControl tabPage;

		public string Key, Text, ToolTipText;
		public object Tag;

		public UltraTabPageControl TabPage
		{
			get { return this.tabPage; }
			set { this.tabPage = value; }
		}

		public int Index { get { return this.owner == null ? -1 : this.owner.Tabs.IndexOf(this); } }

		public bool Selected
		{
			get { return this.owner != null && this.owner.SelectedTab == this; }
			set { if (value && this.owner != null) this.owner.SelectedTab = this; }
		}
	}

	public class UltraTabsCollection : IEnumerable
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl owner;

		internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

		public int Count { get { return this.tabs.Count; } }
		public UltraTab this[int index] { get { return this.tabs[index]; } }
		public UltraTab this[string key] { get { return this.tabs.Find(t => t.Key == key); } }
		public int IndexOf(UltraTab tab) { return this.tabs.IndexOf(tab); }

		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab();
			tab.Key = key;
			tab.Text = text;
			tab.TabPage = new UltraTabPageControl();
			this.owner.Controls.Add(tab.TabPage);
			this.Add(tab);
			return tab;
		}

		public void Add(UltraTab tab)
		{
			this.tabs.Add(tab);
			tab.owner = this.owner;
			this.owner.TabsChanged();
		}

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab t in tabs)
				this.Add(t);
		}

		public IEnumerator GetEnumerator() { return this.tabs.GetEnumerator(); }
	}

	/// <summary>
	/// Tabs along the top; the selected tab's page fills the rest, with the shared controls page
	/// behind it. The page styles used by wizards (Wizard, VisioBenefitsPage) show no tab row:
	/// their pages are chosen by the form's own buttons.
	/// </summary>
	public class UltraTabControl : Control, ISupportInitialize
	{
		private UltraTab selectedTab;
		private UltraTabSharedControlsPage sharedControlsPage;
		private UltraTabControlStyle style;
		private readonly ToolTip toolTip = new ToolTip();
		private UltraTab toolTipTab;

		public UltraTabControl()
		{
			this.Tabs = new UltraTabsCollection(this);
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public readonly UltraTabsCollection Tabs;

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { this.TabsChanged(); }

		public UltraTabControlStyle Style
		{
			get { return this.style; }
			set { this.style = value; this.LayoutPages(); }
		}

		public UltraTabSharedControlsPage SharedControlsPage
		{
			get { return this.sharedControlsPage; }
			set { this.sharedControlsPage = value; this.LayoutPages(); }
		}

		public UltraTab SelectedTab
		{
			get { return this.selectedTab; }
			set
			{
				if (this.selectedTab == value)
					return;
				this.selectedTab = value;
				this.LayoutPages();
				this.Invalidate();
			}
		}

		private int HeaderHeight { get { return this.style == UltraTabControlStyle.Wizard || this.style == UltraTabControlStyle.VisioBenefitsPage ? 0 : this.Font.Height + 8; } }

		internal void TabsChanged()
		{
			if (this.selectedTab == null && this.Tabs.Count > 0)
				this.selectedTab = this.Tabs[0];
			this.LayoutPages();
			this.Invalidate();
		}

		private void LayoutPages()
		{
			Rectangle area = new Rectangle(1, this.HeaderHeight + 1, Math.Max(0, this.Width - 2), Math.Max(0, this.Height - this.HeaderHeight - 2));
			foreach (UltraTab tab in this.Tabs)
			{
				if (tab.TabPage == null)
					continue;
				tab.TabPage.Bounds = area;
				tab.TabPage.Visible = tab == this.selectedTab;
				if (tab == this.selectedTab)
					tab.TabPage.BringToFront();
			}
			if (this.sharedControlsPage != null)
			{
				this.sharedControlsPage.Bounds = area;
				this.sharedControlsPage.SendToBack();
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			this.LayoutPages();
			base.OnLayout(levent);
		}

		private Rectangle TabRect(int index, Graphics g)
		{
			int x = 2;
			for (int i = 0; i <= index; i++)
			{
				int w = TextRenderer.MeasureText(g, this.Tabs[i].Text ?? "", this.Font).Width + 16;
				if (i == index)
					return new Rectangle(x, 2, w, this.HeaderHeight - 2);
				x += w;
			}
			return Rectangle.Empty;
		}

		private UltraTab TabAt(Point p)
		{
			if (this.HeaderHeight == 0)
				return null;
			using (Graphics g = this.CreateGraphics())
				for (int i = 0; i < this.Tabs.Count; i++)
					if (this.TabRect(i, g).Contains(p))
						return this.Tabs[i];
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			UltraTab tab = this.TabAt(e.Location);
			if (tab != null)
				this.SelectedTab = tab;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			UltraTab tab = this.TabAt(e.Location);
			if (tab != this.toolTipTab)
			{
				this.toolTipTab = tab;
				this.toolTip.SetToolTip(this, tab == null ? null : tab.ToolTipText);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			int h = this.HeaderHeight;
			ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, h, this.Width, this.Height - h), SystemColors.ControlDark, ButtonBorderStyle.Solid);
			for (int i = 0; i < this.Tabs.Count && h > 0; i++)
			{
				Rectangle r = this.TabRect(i, e.Graphics);
				bool selected = this.Tabs[i] == this.selectedTab;
				if (selected)
					e.Graphics.FillRectangle(SystemBrushes.Window, r.X, r.Y, r.Width, r.Height + 1);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width, selected ? r.Height + 1 : r.Height);
				TextRenderer.DrawText(e.Graphics, this.Tabs[i].Text ?? "", this.Font, r, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
