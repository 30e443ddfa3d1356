/*
 * Paints the contents area of one explorer bar group, drawing its own background from the group's
 * inner and outer item-area appearances. It converts the bar's coordinates into its own so
 * gradients and images line up with the area the bar paints around it. Initialize attaches the bar
 * and group, and when the group is cleared it keeps the old group's key and index so LastGroupKey
 * and LastGroupIndex still answer. Painting needs a bar, a group and the group's UI element;
 * without them the base panel paints instead.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarContainerControl Class

	/// <summary>
	/// Used as a container control for an UltraExplorerBarGroup
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(UltraExplorerBarContainerControlDesigner))]
	[DesignerSerializer(typeof(UltraCodeDomSerializer), typeof(CodeDomSerializer))]
	public class UltraExplorerBarContainerControl : IGPanel,
		ICodeDomSerializableEX, ICodeDomSerializable, IDockableControl
	{
		/// <summary>
		/// DisplayRectangle seen at the previous paint, tracked only when CanSubclass is false; it
		/// is Empty until the first such paint, so no invalidation happens then.
		/// </summary>
		Rectangle lastDisplayRectPainted;
		
		#region Private members

		UltraExplorerBar explorerBar = null;
		UltraExplorerBarGroup group = null;
		/// <summary>
		/// Fallback key and index, written by Initialize only when a group is detached; they stay
		/// empty and -1 until then and are not reset when a new group arrives, because the getters
		/// prefer the live group.
		/// </summary>
		string lastGroupKey = string.Empty;
		int lastGroupIndex = -1;

		#endregion //Private members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraExplorerBarContainerControl() : base()
		{
			// With the empty OnPaintBackground, these styles make OnPaint the only place the
			// background is drawn, with no separate erase step first.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		#endregion // Constructor

		#region Methods

		#region DrawBackColorHelper
		
		/// <summary>
		/// Draws a back color whose rect is in the bar's coordinates onto this control's Graphics.
		/// The transform shifts by the negative offset so the bar's point (Left, Top) lands on
		/// local (0,0), and the rendering origin moves with it so brushes start where the bar's
		/// would. The clip moves into bar coordinates: Left=10, Top=40 turns clip (0,0,100,20) into
		/// (10,40,100,20).
		/// </summary>
		private void DrawBackColorHelper(Graphics g, ref AppearanceData appdata, Control control, Rectangle rect,
			Rectangle clip, int leftOffset, int topOffset)
		{
			Point oldRenderingOrigin = g.RenderingOrigin;

			if (leftOffset != 0 || topOffset != 0)
			{
				g.TranslateTransform(-leftOffset, -topOffset);
				g.RenderingOrigin = new Point(-leftOffset, -topOffset);
				clip.Offset(leftOffset, topOffset);
			}

			// Reads group.EnabledResolved, so this is only reached after OnPaint has checked that
			// a group is attached.
			DrawUtility.DrawBackColor(control, g, ref appdata, rect, clip, 
				this.group.EnabledResolved, ExplorerBar.AlphaBlendMode);

			g.RenderingOrigin = oldRenderingOrigin;
			g.TranslateTransform(leftOffset, topOffset);
		}

		#endregion // DrawBackColorHelper
		
		#region DrawImageBackgroundHelper
		
		/// <summary>
		/// Same coordinate shift as DrawBackColorHelper, for the image background; with no image it
		/// returns before touching the Graphics state.
		/// </summary>
		private void DrawImageBackgroundHelper(Graphics g, ref AppearanceData appdata, Control control, Rectangle rect,
			Rectangle clip, int leftOffset, int topOffset)
		{
			if (appdata.ImageBackground == null )
				return;

			Point oldRenderingOrigin = g.RenderingOrigin;

			if (leftOffset != 0 || topOffset != 0)
			{
				g.TranslateTransform(-leftOffset, -topOffset);
				g.RenderingOrigin = new Point(-leftOffset, -topOffset);
				clip.Offset(leftOffset, topOffset);
			}

			DrawUtility.DrawImageBackground(g, ref appdata, ExplorerBar.AlphaBlendMode, clip, control, rect, null);

			g.RenderingOrigin = oldRenderingOrigin;
			g.TranslateTransform(leftOffset, topOffset);
		}

		#endregion // DrawImageBackgroundHelper

		#region Initialize
		
		/// <summary>
		/// Passing a null group records the current group's Key and Index before the reference is
		/// dropped; replacing one group with another records nothing.
		/// </summary>
		internal void Initialize(UltraExplorerBar explorerBar, UltraExplorerBarGroup group)
		{
			if ( group == null && this.group != null )
			{
				this.lastGroupKey   = this.group.Key;
				this.lastGroupIndex = this.group.Index;
			}

			this.explorerBar = explorerBar;
			this.group = group;
		}

		#endregion // Initialize

		#endregion //Methods

		#region Properties

		#region ExplorerBar

		internal UltraExplorerBar ExplorerBar
		{
			get { return explorerBar; }
		}

		#endregion //ExplorerBar

		#region Group

		internal UltraExplorerBarGroup Group
		{
			get { return group; }
		}

		#endregion //Group

		#region LastGroupIndex

		/// <summary>
		/// Index of the attached group, or after detaching the index saved by Initialize; -1 if no
		/// group was ever detached.
		/// </summary>
		internal int LastGroupIndex
		{
			get
			{
				if (this.group != null)
					return this.group.Index;

				return this.lastGroupIndex;
			}
		}

		#endregion // LastGroupIndex

		#region LastGroupKey

		internal string LastGroupKey
		{
			get
			{
				if (this.group != null)
					return this.group.Key;

				return this.lastGroupKey;
			}
		}

		#endregion // LastGroupKey

		#endregion // Properties
		
		#region Overrides

		#region OnPaint

		/// <summary>
		/// Paints the container control.
		/// </summary>
		/// <param name="e">Paint event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (ExplorerBar == null || group == null)
			{
				base.OnPaint(e);
				return;
			}

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			if (this.group == null || this.group.ParentCollection == null)
				return;

			// When DisplayRectangle has changed since the last paint and differs from
			// ClientRectangle, the whole control is invalidated (children excluded), since a
			// clipped repaint would leave background drawn at the old origin.
			if ( !this.CanSubclass )
			{
				if ( !this.lastDisplayRectPainted.IsEmpty &&
					this.lastDisplayRectPainted != this.DisplayRectangle &&
					this.ClientRectangle != this.DisplayRectangle )
				{
					this.Invalidate(false);
				}

				this.lastDisplayRectPainted = this.DisplayRectangle;
			}

			// flags travels by ref, so it is reset to AllRender before the outer resolve in case
			// this first call changed it.
			this.group.ResolveInnerItemAreaAppearance(ref appData, ref flags);

			AppearanceData outerItemAreaAppData = new AppearanceData();

			flags = AppearancePropFlags.AllRender;
			group.ResolveOuterItemAreaAppearance(ref outerItemAreaAppData, ref flags);

			// Make sure group element and its child elements are created and positioned.
			//
			if (this.group.UIElement == null && this.ExplorerBar != null &&
				this.ExplorerBar.UIElement != null)
			{
				((UIElement)this.ExplorerBar.UIElement).DirtyChildElements(false);
				((UIElement)this.ExplorerBar.UIElement).VerifyChildElements(true);
				((Control)this.ExplorerBar).Update();
			}

			if (this.group.UIElement == null)
			{
				base.OnPaint(e);
				return;
			}

			// This element's Rect is in the bar's coordinates, which is why the helpers get this
			// control's Left and Top when drawing against it.
			UIElement outerUIElement = this.group.UIElement.GetDescendant(typeof(ItemAreaOuterUIElement));

			Rectangle clipRect = e.ClipRectangle;
			// The control's own area at the origin: Bounds (10,40,200,100) becomes (0,0,200,100).
			Rectangle myRect = this.Bounds;
			myRect.Offset(-this.Left, -this.Top);

			// paint the background of the control with the outer appearance
			//
			if (appData.BackColorAlpha != Alpha.Opaque)
			{
				// Forced opaque because nothing is painted beneath it, so a translucent inner
				// color blends over the bar's outer look.
				outerItemAreaAppData.BackColorAlpha = Alpha.Opaque;

				DrawBackColorHelper(
					e.Graphics,
					ref outerItemAreaAppData,
					this.explorerBar,
					outerUIElement.Rect,
					clipRect,
					this.Left,
					this.Top);

				DrawImageBackgroundHelper(
					e.Graphics,
					ref outerItemAreaAppData,
					this.explorerBar,
					outerUIElement.Rect,
					clipRect,
					this.Left,
					this.Top);
			}

			// True only when the inner back has a real element-aligned gradient matching the outer
			// one in alignment, style and both colors; the gradient is then drawn across the outer
			// rect so it continues from the bar's area instead of restarting at myRect. A
			// differing BackColor2 gives false.
			bool visuallyEquivalent = false;

			// then draw the inner appearance
			//
			if (appData.BackColorAlpha != Alpha.Transparent)
			{
				if (appData.BackGradientStyle        != GradientStyle.None &&
					appData.BackGradientStyle        != GradientStyle.Default && 
					!appData.BackColor2.IsEmpty     &&
					(appData.BackGradientAlignment   == GradientAlignment.Element ||
					appData.BackGradientAlignment   == GradientAlignment.Default))
				{
					if (appData.BackGradientAlignment == outerItemAreaAppData.BackGradientAlignment &&
						appData.BackGradientStyle     == outerItemAreaAppData.BackGradientStyle     &&
						appData.BackColor             == outerItemAreaAppData.BackColor             &&
						appData.BackColor2            == outerItemAreaAppData.BackColor2)
					{
						visuallyEquivalent = true;
					}
				}

				if (visuallyEquivalent)
				{
					this.DrawBackColorHelper(
						e.Graphics,
						ref appData,
						this.explorerBar,
						outerUIElement.Rect,
						clipRect,
						this.Left,
						this.Top);
				}
				else
				{
					this.DrawBackColorHelper(
						e.Graphics,
						ref appData,
						this,
						myRect,
						clipRect,
						0,
						0);
				}
			}
			
			// An image equal to the outer one in image, origin and style, with Default origin, is
			// laid out against the outer rect so tiling lines up with the surrounding area.
			if (appData.ImageBackground != null && appData.ImageBackgroundAlpha != Alpha.Transparent)
			{
				if (appData.ImageBackgroundOrigin == ImageBackgroundOrigin.Default &&
					appData.ImageBackground == outerItemAreaAppData.ImageBackground	&&
					appData.ImageBackgroundOrigin == outerItemAreaAppData.ImageBackgroundOrigin &&
					appData.ImageBackgroundStyle == outerItemAreaAppData.ImageBackgroundStyle)
				{
					this.DrawImageBackgroundHelper(
						e.Graphics,
						ref appData,
						this.explorerBar,
						outerUIElement.Rect,
						clipRect,
						this.Left,
						this.Top);
				}
				else
				{
					// paint the inner image background
					//
					this.DrawImageBackgroundHelper(
						e.Graphics,
						ref appData,
						this,
						myRect,
						clipRect,
						0,
						0);
				}
			}
		}

		#endregion // OnPaint

		#region OnPaintBackground

		/// <summary>
		/// Overridden. Prevent paint event on base class
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		#endregion //OnPaintBackground	

		#region ICodeDomSerializable Members

		void ICodeDomSerializable.AfterDeserialize(IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializable.BeforeSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		void ICodeDomSerializable.AfterSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		#endregion
	
		#region ICodeDomSerializableEX Members

		void ICodeDomSerializableEX.AfterDeserializationCompleted(IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializableEX.AfterSerializationCompleted(IDesignerSerializationManager manager)
		{
		}

		#endregion

		#endregion // Overrides

		#region IDockableControl Members

		bool IDockableControl.AllowDocking
		{
			get { return false; }
		}

		#endregion
	}

	#endregion // UltraExplorerBarContainerControl
}
