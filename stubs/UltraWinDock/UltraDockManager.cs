// Stand-in for outside code (the control suite's docking manager), written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }

	public class PaneSettings
	{
		public AppearanceBase Appearance, TabAppearance;
	}

	public abstract class DockablePaneBase
	{
		internal UltraDockManager manager;

		public string Key, Text;
		public Size Size;
		public readonly PaneSettings Settings = new PaneSettings();
	}

	public class DockablePanesCollection : IEnumerable
	{
		private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();
		internal readonly DockAreaPane owner;

		internal DockablePanesCollection(DockAreaPane owner) { this.owner = owner; }

		public int Count { get { return this.panes.Count; } }
		public DockablePaneBase this[int index] { get { return this.panes[index]; } }

		public void Add(DockablePaneBase pane)
		{
			this.panes.Add(pane);
			if (pane is DockableControlPane)
				((DockableControlPane)pane).area = this.owner;
		}

		public void AddRange(DockablePaneBase[] panes)
		{
			foreach (DockablePaneBase p in panes)
				this.Add(p);
		}

		public IEnumerator GetEnumerator() { return this.panes.GetEnumerator(); }
	}

	/// <summary>A group of panes docked at one edge of the host, shown in a WindowDockingArea.</summary>
	public class DockAreaPane : DockablePaneBase
	{
		internal WindowDockingArea areaControl;

		/// <summary>
		/// The id is ignored in this stub; in the suite it identifies the area pane, so that panes
		/// can name it as their parent.
		/// </summary>
		public DockAreaPane(DockedLocation dockedLocation, Guid id)
		{
			this.DockedLocation = dockedLocation;
			this.Panes = new DockablePanesCollection(this);
		}

		public DockAreaPane(DockedLocation dockedLocation) : this(dockedLocation, Guid.NewGuid()) { }

		public readonly DockedLocation DockedLocation;
		public readonly DockablePanesCollection Panes;
	}

	/// <summary>A pane showing one control, with a caption and a close button.</summary>
	public class DockableControlPane : DockablePaneBase
	{
		internal DockAreaPane area;
		internal DockableWindow window;
		private bool pinned = true;

		/// <summary>
		/// This constructor ignores all of its arguments here, so a pane built with it has no key,
		/// text or control; in the suite it records the pane's id and its floating and docked
		/// parents and positions.
		/// </summary>
		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { }

		public DockableControlPane(string key, string text, Control control)
		{
			this.Key = key;
			this.Text = text;
			this.Control = control;
		}

		public Control Control;
		public Size FlyoutSize;
		public Rectangle OriginalControlBounds;

		/// <summary>
		/// This stub only stores the flag, and the pane stays docked either way; in the suite,
		/// setting Pinned to false unpins the pane into an auto-hide tab.
		/// </summary>
		public bool Pinned
		{
			get { return this.pinned; }
			set { this.pinned = value; }
		}

		public bool IsVisible
		{
			get { return this.window != null && this.window.Visible && this.area.areaControl.Visible; }
		}

		public bool IsActive
		{
			get { return this.Control != null && this.Control.ContainsFocus; }
		}

		public void Show()
		{
			if (this.window == null)
				return;
			this.window.Visible = true;
			this.area.areaControl.Visible = true;
		}

		/// <summary>Hides the pane; its area goes when no pane in it is left showing.</summary>
		public void Close()
		{
			if (this.window == null)
				return;
			this.window.Visible = false;
			bool any = false;
			foreach (DockablePaneBase p in this.area.Panes)
				if (p is DockableControlPane && ((DockableControlPane)p).window != null && ((DockableControlPane)p).window.Visible)
					any = true;
			this.area.areaControl.Visible = any;
		}

		public void Activate()
		{
			this.Show();
			if (this.Control != null)
			{
				if (!this.Control.Focus())
					this.Control.Select();
			}
		}

		/// <summary>Brings an auto-hidden pane out; here panes stay docked, so it is shown and activated.</summary>
		public void Flyout(bool animate, bool activate)
		{
			this.Show();
			if (activate)
				this.Activate();
		}
	}

	public class DockAreasCollection : IEnumerable
	{
		private readonly List<DockAreaPane> areas = new List<DockAreaPane>();

		public int Count { get { return this.areas.Count; } }
		public DockAreaPane this[int index] { get { return this.areas[index]; } }
		public void Add(DockAreaPane area) { this.areas.Add(area); }
		public void AddRange(DockAreaPane[] areas) { this.areas.AddRange(areas); }
		public IEnumerator GetEnumerator() { return this.areas.GetEnumerator(); }
	}

	public class ControlPanesCollection : IEnumerable
	{
		private readonly UltraDockManager manager;

		internal ControlPanesCollection(UltraDockManager manager) { this.manager = manager; }

		private IEnumerable<DockableControlPane> All()
		{
			foreach (DockAreaPane area in this.manager.DockAreas)
				foreach (DockablePaneBase p in area.Panes)
					if (p is DockableControlPane)
						yield return (DockableControlPane)p;
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public DockableControlPane this[string key]
		{
			get
			{
				foreach (DockableControlPane p in this.All())
					if (p.Key == key)
						return p;
				return null;
			}
		}

		public IEnumerator GetEnumerator() { return this.All().GetEnumerator(); }
	}

	/// <summary>
	/// Docks each DockAreaPane's control panes along an edge of HostControl, each in a window
	/// with a caption and close button (at EndInit); saves and restores pane visibility and size.
	/// </summary>
	public class UltraDockManager : Component, ISupportInitialize
	{
		public UltraDockManager()
		{
			this.ControlPanes = new ControlPanesCollection(this);
		}

		public UltraDockManager(IContainer container) : this()
		{
			if (container != null)
				container.Add(this);
		}

		public readonly DockAreasCollection DockAreas = new DockAreasCollection();
		public readonly ControlPanesCollection ControlPanes;
		public readonly PaneSettings DefaultPaneSettings = new PaneSettings();
		public Control HostControl;
		public ImageList ImageList;
		public Color ImageTransparentColor;

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit()
		{
			if (this.HostControl == null)
				return;
			foreach (DockAreaPane area in this.DockAreas)
			{
				area.manager = this;
				foreach (DockablePaneBase p in area.Panes)
				{
					p.manager = this;
					DockableControlPane pane = p as DockableControlPane;
					if (pane == null || pane.Control == null)
						continue;
					DockableWindow window = pane.Control.Parent as DockableWindow;
					if (window == null)
					{
						window = new DockableWindow();
						window.Owner = this;
						window.Controls.Add(pane.Control);
					}
					WindowDockingArea areaControl = window.Parent as WindowDockingArea;
					if (areaControl == null)
					{
						areaControl = area.areaControl ?? new WindowDockingArea();
						areaControl.Owner = this;
						// A Floating area is docked at the left edge here, because this stub has
						// no floating windows; the suite shows such an area in its own floating
						// window.
						areaControl.Dock = area.DockedLocation == DockedLocation.DockedRight ? DockStyle.Right
							: area.DockedLocation == DockedLocation.DockedTop ? DockStyle.Top
							: area.DockedLocation == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Left;
						if (!area.Size.IsEmpty)
							areaControl.Size = area.Size;
						areaControl.Controls.Add(window);
						if (areaControl.Parent == null)
						{
							this.HostControl.Controls.Add(areaControl);
							this.HostControl.Controls.SetChildIndex(areaControl, 1);
						}
					}
					area.areaControl = areaControl;
					window.Attach(pane);
				}
			}
		}

		/// <summary>
		/// This stub writes a format of its own: a count, then each control pane's key, whether it
		/// is visible, and its area's width and height. The suite instead saves the whole docking
		/// layout, so the two kinds of file differ.
		/// </summary>
		public void SaveAsBinary(string fileName)
		{
			List<DockableControlPane> panes = new List<DockableControlPane>();
			foreach (DockableControlPane p in this.ControlPanes)
				panes.Add(p);
			using (BinaryWriter w = new BinaryWriter(File.Create(fileName)))
			{
				w.Write(panes.Count);
				foreach (DockableControlPane p in panes)
				{
					WindowDockingArea a = p.area == null ? null : p.area.areaControl;
					w.Write(p.Key ?? "");
					w.Write(p.IsVisible);
					w.Write(a == null ? 0 : a.Width);
					w.Write(a == null ? 0 : a.Height);
				}
			}
		}

		/// <summary>
		/// This stub restores only the area size and the visibility of panes whose keys already
		/// exist, and skips any other key. The suite's LoadFromBinary rebuilds the full saved
		/// layout, including where each pane is docked.
		/// </summary>
		public void LoadFromBinary(string fileName)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(fileName)))
			{
				int n = r.ReadInt32();
				for (int i = 0; i < n; i++)
				{
					string key = r.ReadString();
					bool visible = r.ReadBoolean();
					int width = r.ReadInt32(), height = r.ReadInt32();
					DockableControlPane p = this.ControlPanes[key];
					if (p == null || p.window == null)
						continue;
					WindowDockingArea a = p.area.areaControl;
					if (a.Dock == DockStyle.Left || a.Dock == DockStyle.Right) { if (width > 0) a.Width = width; }
					else if (height > 0) a.Height = height;
					if (visible) p.Show(); else p.Close();
				}
			}
		}
	}

	/// <summary>The strip along an edge of the host holding docked windows; drag its inner edge to resize it.</summary>
	public class WindowDockingArea : Panel
	{
		private const int Grip = 5;
		private int dragFrom = -1, sizeFrom;

		public UltraDockManager Owner;

		private bool Horizontal { get { return this.Dock == DockStyle.Left || this.Dock == DockStyle.Right; } }

		private bool OnGrip(Point p)
		{
			switch (this.Dock)
			{
				case DockStyle.Left: return p.X >= this.Width - Grip;
				case DockStyle.Right: return p.X < Grip;
				case DockStyle.Top: return p.Y >= this.Height - Grip;
				case DockStyle.Bottom: return p.Y < Grip;
			}
			return false;
		}

		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			this.Padding = new Padding(this.Dock == DockStyle.Right ? Grip : 0, this.Dock == DockStyle.Bottom ? Grip : 0,
				this.Dock == DockStyle.Left ? Grip : 0, this.Dock == DockStyle.Top ? Grip : 0);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && this.OnGrip(e.Location))
			{
				Point screen = this.PointToScreen(e.Location);
				this.dragFrom = this.Horizontal ? screen.X : screen.Y;
				this.sizeFrom = this.Horizontal ? this.Width : this.Height;
				this.Capture = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.dragFrom >= 0)
			{
				Point screen = this.PointToScreen(e.Location);
				int delta = (this.Horizontal ? screen.X : screen.Y) - this.dragFrom;
				if (this.Dock == DockStyle.Right || this.Dock == DockStyle.Bottom) delta = -delta;
				int size = Math.Max(Grip + 20, this.sizeFrom + delta);
				if (this.Horizontal) this.Width = size; else this.Height = size;
			}
			else
				this.Cursor = this.OnGrip(e.Location) ? (this.Horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.dragFrom = -1;
			this.Capture = false;
		}
	}

	/// <summary>A docked pane's window: a caption with the pane's text and a close button over the pane's control.</summary>
	public class DockableWindow : Panel
	{
		private DockableControlPane pane;

		public UltraDockManager Owner;

		internal void Attach(DockableControlPane pane)
		{
			this.pane = pane;
			pane.window = this;
			this.Dock = DockStyle.Fill;
			pane.Control.Dock = DockStyle.Fill;

			Panel caption = new Panel();
			caption.Dock = DockStyle.Top;
			caption.Height = 18;
			caption.BackColor = SystemColors.InactiveCaption;
			Label text = new Label();
			text.Text = pane.Text;
			text.Dock = DockStyle.Fill;
			text.TextAlign = ContentAlignment.MiddleLeft;
			text.ForeColor = SystemColors.InactiveCaptionText;
			Label close = new Label();
			close.Text = "x";
			close.TextAlign = ContentAlignment.MiddleCenter;
			close.ForeColor = SystemColors.InactiveCaptionText;
			close.Dock = DockStyle.Right;
			close.Width = 18;
			close.Cursor = Cursors.Hand;
			close.Click += delegate { pane.Close(); };
			caption.Controls.Add(text);
			caption.Controls.Add(close);
			this.Controls.Add(caption);
			// The caption is docked before the control fills the rest.
			this.Controls.SetChildIndex(pane.Control, 0);
		}
	}

	/// <summary>Where tabs of auto-hidden panes would sit along an edge; panes here stay docked, so it stays empty.</summary>
	public class UnpinnedTabArea : Control
	{
		public UltraDockManager Owner;
	}

	/// <summary>Where an auto-hidden pane would fly out; panes here stay docked, so it stays hidden.</summary>
	public class AutoHideControl : Control
	{
		public AutoHideControl() { this.Visible = false; }
		public UltraDockManager Owner;
	}
}
