// Stand-in for outside code (the control suite's element tree), written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public class UIElementsCollection : List<UIElement> { }

	/// <summary>What a draw filter is given: the element, the graphics and the phase being drawn.</summary>
	public struct UIElementDrawParams
	{
		public UIElement Element;
		public Graphics Graphics;
		public DrawPhase DrawPhase;
		public AppearanceData AppearanceData;
	}

	/// <summary>Lets an owner take over phases of drawing elements.</summary>
	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	/// <summary>
	/// A rectangle of a control's surface with child elements. Children are made by
	/// PositionChildElements when the element is dirty, and drawn after their parent.
	/// </summary>
	public abstract class UIElement
	{
		protected UIElementsCollection childElementsCollection;
		private UIElement parent;
		private Rectangle rect;
		private bool childElementsDirty = true;

		protected UIElement(UIElement parent)
		{
			this.parent = parent;
		}

		public UIElement Parent
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		public virtual Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (this.rect == value) return;
				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		public virtual UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

		public virtual Border3DSide BorderSides { get { return Border3DSide.All; } }

		/// <summary>Rect less one pixel on each bordered side (two for 3-D styles).</summary>
		public Rectangle RectInsideBorders
		{
			get
			{
				Rectangle r = this.Rect;
				UIElementBorderStyle style = this.BorderStyle;
				if (style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default)
					return r;
				int w = (style == UIElementBorderStyle.Inset || style == UIElementBorderStyle.Raised) ? 2 : 1;
				Border3DSide sides = this.BorderSides;
				if ((sides & Border3DSide.Left) != 0) { r.X += w; r.Width -= w; }
				if ((sides & Border3DSide.Top) != 0) { r.Y += w; r.Height -= w; }
				if ((sides & Border3DSide.Right) != 0) r.Width -= w;
				if ((sides & Border3DSide.Bottom) != 0) r.Height -= w;
				if (r.Width < 0) r.Width = 0;
				if (r.Height < 0) r.Height = 0;
				return r;
			}
		}

		public UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection();
				return this.childElementsCollection;
			}
		}

		/// <summary>The control this element draws on.</summary>
		public virtual Control Control
		{
			get { return this.parent == null ? null : this.parent.Control; }
		}

		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement e = this;
				while (e.parent != null) e = e.parent;
				return e as ControlUIElementBase;
			}
		}

		/// <summary>The object this element shows (a cell, a group, an item); null when none.</summary>
		public virtual object PrimaryContext { get { return null; } }

		public UIElement GetAncestor(Type type)
		{
			for (UIElement e = this.parent; e != null; e = e.parent)
				if (type.IsInstanceOfType(e))
					return e;
			return null;
		}

		public UIElement GetDescendant(Type type)
		{
			return this.GetDescendant(type, null);
		}

		/// <summary>First element below this one of the type, showing context when one is given.</summary>
		public UIElement GetDescendant(Type type, object context)
		{
			foreach (UIElement child in this.ChildElements)
			{
				if (type.IsInstanceOfType(child) && (context == null || child.GetContext(context.GetType()) == context))
					return child;
				UIElement found = child.GetDescendant(type, context);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The nearest context (this element's or an ancestor's) of the type asked.</summary>
		public object GetContext(Type type)
		{
			for (UIElement e = this; e != null; e = e.parent)
			{
				object context = e.PrimaryContext;
				if (context != null && (type == null || type.IsInstanceOfType(context)))
					return context;
			}
			return null;
		}

		/// <summary>The deepest element whose Rect holds the point; null when outside this one.</summary>
		public UIElement ElementFromPoint(Point point)
		{
			if (!this.Rect.Contains(point))
				return null;
			this.VerifyChildElements(false);
			for (int i = this.ChildElements.Count - 1; i >= 0; i--)
			{
				UIElement found = this.ChildElements[i].ElementFromPoint(point);
				if (found != null)
					return found;
			}
			return this;
		}

		/// <summary>Marks the children for repositioning; with invalidate, repaints the area too.</summary>
		public void DirtyChildElements(bool invalidate)
		{
			this.childElementsDirty = true;
			if (invalidate)
				this.Invalidate();
		}

		public void DirtyChildElements()
		{
			this.DirtyChildElements(true);
		}

		/// <summary>Positions the children when dirty; recursive goes down the whole tree.</summary>
		public void VerifyChildElements(bool recursive)
		{
			if (this.childElementsDirty)
			{
				this.childElementsDirty = false;
				this.PositionChildElements();
				foreach (UIElement child in this.ChildElements)
					child.parent = this;
			}
			if (recursive)
				foreach (UIElement child in this.ChildElements.ToArray())
					child.VerifyChildElements(true);
		}

		public void VerifyChildElements()
		{
			this.VerifyChildElements(true);
		}

		/// <summary>Makes and places the child elements inside Rect.</summary>
		protected virtual void PositionChildElements()
		{
		}

		/// <summary>Takes the first element of the type out of a list of old children, for reuse.</summary>
		public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, bool remove)
		{
			if (elements == null)
				return null;
			for (int i = 0; i < elements.Count; i++)
			{
				if (elements[i] != null && elements[i].GetType() == type)
				{
					UIElement e = elements[i];
					if (remove)
						elements.RemoveAt(i);
					return e;
				}
			}
			return null;
		}

		public void Invalidate()
		{
			Control control = this.Control;
			if (control != null)
				control.Invalidate(this.Rect);
		}

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		/// <summary>Draws this element and its children, letting the control's draw filter take phases.</summary>
		public void Draw(Graphics g)
		{
			UIElementDrawParams p = new UIElementDrawParams();
			p.Element = this;
			p.Graphics = g;
			AppearanceData data = new AppearanceData();
			Control control = this.Control;
			if (control != null)
			{
				data.ForeColor = control.ForeColor;
				data.Font = control.Font;
			}
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance(ref data, ref flags);
			p.AppearanceData = data;

			ControlUIElementBase root = this.ControlElement;
			IUIElementDrawFilter filter = root == null ? null : root.DrawFilter;
			DrawPhase phases = filter == null ? DrawPhase.None : filter.GetPhasesToFilter(ref p);

			if (this.Filter(filter, phases, DrawPhase.BeforeDrawElement, ref p))
				return;
			if (!this.Filter(filter, phases, DrawPhase.BeforeDrawBackColor, ref p))
				this.DrawBackColor(ref p);
			this.Filter(filter, phases, DrawPhase.AfterDrawBackColor, ref p);
			if (!this.Filter(filter, phases, DrawPhase.BeforeDrawBorders, ref p))
				this.DrawBorders(ref p);
			this.Filter(filter, phases, DrawPhase.AfterDrawBorders, ref p);
			if (!this.Filter(filter, phases, DrawPhase.BeforeDrawForeground, ref p))
				this.DrawForeground(ref p);
			this.Filter(filter, phases, DrawPhase.AfterDrawForeground, ref p);
			if (!this.Filter(filter, phases, DrawPhase.BeforeDrawChildElements, ref p))
			{
				this.VerifyChildElements(false);
				foreach (UIElement child in this.ChildElements.ToArray())
					if (child.Rect.IntersectsWith(Rectangle.Ceiling(g.ClipBounds)))
						child.Draw(g);
			}
			this.Filter(filter, phases, DrawPhase.AfterDrawElement, ref p);
		}

		private bool Filter(IUIElementDrawFilter filter, DrawPhase phases, DrawPhase phase, ref UIElementDrawParams p)
		{
			if (filter == null || (phases & phase) == 0)
				return false;
			p.DrawPhase = phase;
			return filter.DrawElement(phase, ref p);
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			AppearanceData d = drawParams.AppearanceData;
			if (d.BackColor.IsEmpty || d.BackColorAlpha == Alpha.Transparent)
				return;
			DrawUtility.DrawBackColor(this.Control, drawParams.Graphics, ref d, this.Rect, this.Rect, true, AlphaBlendMode.Default);
		}

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			UIElementBorderStyle style = this.BorderStyle;
			if (style == UIElementBorderStyle.None || style == UIElementBorderStyle.Default || this.Rect.Width <= 0 || this.Rect.Height <= 0)
				return;
			if (style == UIElementBorderStyle.Inset || style == UIElementBorderStyle.Raised || style == UIElementBorderStyle.Etched)
			{
				Border3DStyle border3DStyle = style == UIElementBorderStyle.Inset ? Border3DStyle.Sunken : style == UIElementBorderStyle.Raised ? Border3DStyle.Raised : Border3DStyle.Etched;
				ControlPaint.DrawBorder3D(drawParams.Graphics, this.Rect, border3DStyle, this.BorderSides);
				return;
			}
			Color color = drawParams.AppearanceData.BorderColor.IsEmpty ? SystemColors.ControlDark : drawParams.AppearanceData.BorderColor;
			if (drawParams.AppearanceData.BorderAlpha == Alpha.Transparent)
				return;
			using (Pen pen = new Pen(color))
			{
				Rectangle r = this.Rect;
				Border3DSide sides = this.BorderSides;
				if ((sides & Border3DSide.Left) != 0) drawParams.Graphics.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom - 1);
				if ((sides & Border3DSide.Top) != 0) drawParams.Graphics.DrawLine(pen, r.Left, r.Top, r.Right - 1, r.Top);
				if ((sides & Border3DSide.Right) != 0) drawParams.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
				if ((sides & Border3DSide.Bottom) != 0) drawParams.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
		}

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>Called for a mouse press on this element (the deepest one under the mouse); true when handled.</summary>
		public virtual bool OnMouseDown(MouseEventArgs e)
		{
			return false;
		}

		/// <summary>Called for a click on this element; true when handled.</summary>
		public virtual bool OnClick(MouseEventArgs e)
		{
			return false;
		}
	}

	/// <summary>Mouse data given to an element before it handles a press.</summary>
	public struct MouseMessageInfo
	{
		public MouseButtons Button;
		public int X, Y, Clicks;
		public Point Point { get { return new Point(this.X, this.Y); } }
	}

	/// <summary>Maps keys to a control's action codes.</summary>
	public class KeyActionMappingsBase
	{
		private readonly List<KeyValuePair<Keys, Enum>> mappings = new List<KeyValuePair<Keys, Enum>>();

		/// <summary>keyData is a key with any of Shift, Control and Alt.</summary>
		public void Add(Keys keyData, Enum actionCode)
		{
			this.mappings.Add(new KeyValuePair<Keys, Enum>(keyData, actionCode));
		}

		public int Count { get { return this.mappings.Count; } }

		/// <summary>The action of the first mapping for exactly these keys; null when none.</summary>
		public Enum GetActionCode(Keys keyData)
		{
			foreach (KeyValuePair<Keys, Enum> m in this.mappings)
				if (m.Key == keyData)
					return m.Value;
			return null;
		}
	}

	/// <summary>
	/// The root element of a control. The control forwards its paint, mouse and key messages
	/// here (ProcessPaint, ProcessMouseDown, ProcessMouseUp, ProcessKeyDown, ProcessMouseWheel).
	/// </summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private readonly Control control;
		private readonly object owner;
		private UIElement pressed;

		protected ControlUIElementBase(Control control, object owner) : base(null)
		{
			this.control = control;
			this.owner = owner;
		}

		public override Control Control { get { return this.control; } }

		/// <summary>Always the control's client area; a resize marks the children for repositioning.</summary>
		public override Rectangle Rect
		{
			get
			{
				if (this.control != null && base.Rect != this.control.ClientRectangle)
					base.Rect = this.control.ClientRectangle;
				return base.Rect;
			}
			set { base.Rect = value; }
		}

		public object Owner { get { return this.owner; } }

		/// <summary>Takes phases of drawing any element of this control.</summary>
		public IUIElementDrawFilter DrawFilter;

		protected virtual long CurrentState { get { return 0; } }

		protected virtual KeyActionMappingsBase KeyActionMappings { get { return null; } }

		protected virtual bool SupportsVerticalMousePanning { get { return false; } }

		protected virtual bool SupportsHorizontalMousePanning { get { return false; } }

		protected virtual void OnMousePanVertical(int delta) { }

		/// <summary>Called before a press goes to the element under the mouse; true stops it.</summary>
		protected virtual bool OnPreMouseDown(ref MouseMessageInfo msgInfo) { return false; }

		protected virtual bool PerformKeyAction(Enum actionCode, bool shift, bool control) { return false; }

		/// <summary>Positions and draws the tree.</summary>
		public void ProcessPaint(PaintEventArgs e)
		{
			this.VerifyChildElements(true);
			this.Draw(e.Graphics);
		}

		public void ProcessMouseDown(MouseEventArgs e)
		{
			MouseMessageInfo info = new MouseMessageInfo();
			info.Button = e.Button;
			info.X = e.X;
			info.Y = e.Y;
			info.Clicks = e.Clicks;
			this.pressed = null;
			if (this.OnPreMouseDown(ref info))
				return;
			UIElement element = this.ElementFromPoint(e.Location);
			this.pressed = element;
			for (; element != null; element = element.Parent)
				if (element.OnMouseDown(e))
					return;
		}

		/// <summary>A release over the element that took the press is a click on it (or its ancestors).</summary>
		public void ProcessMouseUp(MouseEventArgs e)
		{
			UIElement target = this.ElementFromPoint(e.Location);
			UIElement pressedOne = this.pressed;
			this.pressed = null;
			if (target == null || target != pressedOne)
				return;
			for (; target != null; target = target.Parent)
				if (target.OnClick(e))
					return;
		}

		/// <summary>A mapped key performs its action; returns true when it was handled.</summary>
		public bool ProcessKeyDown(KeyEventArgs e)
		{
			KeyActionMappingsBase mappings = this.KeyActionMappings;
			Enum action = mappings == null ? null : mappings.GetActionCode(e.KeyData);
			if (action == null)
				return false;
			e.Handled = this.PerformKeyAction(action, e.Shift, e.Control);
			return e.Handled;
		}

		/// <summary>The wheel pans vertically where the element supports it.</summary>
		public void ProcessMouseWheel(MouseEventArgs e)
		{
			if (e.Delta != 0 && this.SupportsVerticalMousePanning)
				this.OnMousePanVertical(e.Delta < 0 ? 1 : -1);
		}
	}
}
