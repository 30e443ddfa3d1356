// Stand-in for outside code (the control suite's tabbed MDI manager), written from this project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public class TabSettings
	{
		public DefaultableBoolean AllowClose;
	}

	/// <summary>
	/// Shows a tab for each MDI child of MdiParent above the MDI area; a click on a tab activates
	/// its child. Children are shown maximized, one at a time.
	/// </summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		private Form mdiParent;
		private ToolStrip strip;
		private readonly Dictionary<Form, ToolStripButton> tabs = new Dictionary<Form, ToolStripButton>();

		public UltraTabbedMdiManager() { }
		public UltraTabbedMdiManager(IContainer container) { if (container != null) container.Add(this); }

		public readonly TabSettings TabSettings = new TabSettings();

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		public Form MdiParent
		{
			get { return this.mdiParent; }
			set
			{
				if (this.mdiParent != null)
				{
					this.mdiParent.MdiChildActivate -= this.OnMdiChildActivate;
					this.mdiParent.Controls.Remove(this.strip);
				}
				this.mdiParent = value;
				if (value == null)
					return;
				this.strip = new ToolStrip();
				this.strip.Dock = DockStyle.Top;
				this.strip.GripStyle = ToolStripGripStyle.Hidden;
				this.strip.Visible = false;
				value.Controls.Add(this.strip);
				value.MdiChildActivate += this.OnMdiChildActivate;
			}
		}

		/// <summary>Keeps the tab strip just outside the MDI area, which fills what is left.</summary>
		private void PlaceStrip()
		{
			foreach (Control c in this.mdiParent.Controls)
				if (c is MdiClient)
				{
					this.mdiParent.Controls.SetChildIndex(c, 0);
					this.mdiParent.Controls.SetChildIndex(this.strip, 1);
				}
		}

		private void OnMdiChildActivate(object sender, EventArgs e)
		{
			Form active = this.mdiParent.ActiveMdiChild;
			if (active != null && !this.tabs.ContainsKey(active))
			{
				ToolStripButton tab = new ToolStripButton(active.Text);
				tab.Click += delegate { active.Activate(); };
				active.TextChanged += delegate { tab.Text = active.Text; };
				active.FormClosed += delegate
				{
					this.tabs.Remove(active);
					this.strip.Items.Remove(tab);
					this.strip.Visible = this.tabs.Count > 0;
				};
				this.tabs[active] = tab;
				this.strip.Items.Add(tab);
				this.PlaceStrip();
				active.WindowState = FormWindowState.Maximized;
			}
			foreach (KeyValuePair<Form, ToolStripButton> pair in this.tabs)
				pair.Value.Checked = pair.Key == active;
			this.strip.Visible = this.tabs.Count > 0;
		}
	}
}
