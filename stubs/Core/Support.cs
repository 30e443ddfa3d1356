// Stand-in for outside code (the control suite's drawing helpers, panel, designer and binder base), written from this project's callers.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static class DrawUtility
	{
		/// <summary>Fills rect (within clip) with the back colour, or the gradient to BackColor2.</summary>
		public static void DrawBackColor(Control control, Graphics g, ref AppearanceData appData, Rectangle rect, Rectangle clip, bool enabled, AlphaBlendMode alphaBlendMode)
		{
			if (appData.BackColorAlpha == Alpha.Transparent || rect.Width <= 0 || rect.Height <= 0)
				return;
			Color back = appData.BackColor.IsEmpty ? (control != null ? control.BackColor : SystemColors.Control) : appData.BackColor;
			Region old = g.Clip;
			g.SetClip(clip, CombineMode.Intersect);
			bool gradient = appData.BackGradientStyle != GradientStyle.None && appData.BackGradientStyle != GradientStyle.Default && !appData.BackColor2.IsEmpty;
			if (gradient)
			{
				LinearGradientMode mode = appData.BackGradientStyle == GradientStyle.Horizontal ? LinearGradientMode.Horizontal
					: appData.BackGradientStyle == GradientStyle.BackwardDiagonal ? LinearGradientMode.BackwardDiagonal
					: appData.BackGradientStyle == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal
					: LinearGradientMode.Vertical;
				using (Brush b = new LinearGradientBrush(rect, back, appData.BackColor2, mode))
					g.FillRectangle(b, rect);
			}
			else
			{
				using (Brush b = new SolidBrush(back))
					g.FillRectangle(b, rect);
			}
			g.Clip = old;
		}

		/// <summary>Draws the background image over rect (within clip): stretched, tiled or centred.</summary>
		public static void DrawImageBackground(Graphics g, ref AppearanceData appData, AlphaBlendMode alphaBlendMode, Rectangle clip, Control control, Rectangle rect, ImageAttributes imageAttributes)
		{
			Image image = appData.ImageBackground;
			if (image == null || appData.ImageBackgroundAlpha == Alpha.Transparent)
				return;
			Region old = g.Clip;
			g.SetClip(clip, CombineMode.Intersect);
			if (appData.ImageBackgroundStyle == ImageBackgroundStyle.Stretched)
				g.DrawImage(image, rect);
			else if (appData.ImageBackgroundStyle == ImageBackgroundStyle.Tiled)
			{
				using (TextureBrush b = new TextureBrush(image))
				{
					b.TranslateTransform(rect.X, rect.Y);
					g.FillRectangle(b, rect);
				}
			}
			else
				g.DrawImage(image, rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
			g.Clip = old;
		}
	}

	/// <summary>A panel the suite's containers build on.</summary>
	public class IGPanel : Panel
	{
		/// <summary>
		/// True when the panel hooks its window's scroll messages to repaint; the stand-in does not,
		/// so derived panels repaint themselves after a scroll.
		/// </summary>
		protected virtual bool CanSubclass { get { return false; } }
	}

	/// <summary>Designer base for the suite's scrollable controls.</summary>
	public class UltraScrollableControlDesigner : System.Windows.Forms.Design.ScrollableControlDesigner
	{
		/// <summary>The control the designer acts on; the designed control itself unless overridden.</summary>
		public virtual Control TargetControl
		{
			get { return this.Control; }
		}
	}
}

namespace Infragistics.Win.Serialization
{
	/// <summary>Resolves a stored type by its name in the named assembly.</summary>
	public class Binder : System.Runtime.Serialization.SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
		}
	}
}
