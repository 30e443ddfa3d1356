// Stand-in for outside code (the control suite's appearance objects), written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Font settings; each part left Default keeps the font it is applied to.</summary>
	public class FontData
	{
		public DefaultableBoolean Bold, Italic, Strikeout, Underline;
		public string Name;
		public float SizeInPoints;

		/// <summary>Returns baseFont changed by the settings given here.</summary>
		public Font CreateFont(Font baseFont)
		{
			FontStyle style = baseFont.Style;
			style = Apply(style, FontStyle.Bold, this.Bold);
			style = Apply(style, FontStyle.Italic, this.Italic);
			style = Apply(style, FontStyle.Strikeout, this.Strikeout);
			style = Apply(style, FontStyle.Underline, this.Underline);
			string name = string.IsNullOrEmpty(this.Name) ? baseFont.Name : this.Name;
			float size = this.SizeInPoints > 0 ? this.SizeInPoints : baseFont.SizeInPoints;
			if (style == baseFont.Style && name == baseFont.Name && size == baseFont.SizeInPoints)
				return baseFont;
			return new Font(name, size, style, GraphicsUnit.Point);
		}

		private static FontStyle Apply(FontStyle style, FontStyle bit, DefaultableBoolean value)
		{
			if (value == DefaultableBoolean.True) return style | bit;
			if (value == DefaultableBoolean.False) return style & ~bit;
			return style;
		}
	}

	/// <summary>Resolved appearance values, filled by an element before it draws.</summary>
	public struct AppearanceData
	{
		public Color BackColor, BackColor2, ForeColor, BorderColor;
		public Alpha BackColorAlpha, BorderAlpha, ImageBackgroundAlpha;
		public GradientStyle BackGradientStyle;
		public GradientAlignment BackGradientAlignment;
		public Image Image, ImageBackground;
		public ImageBackgroundOrigin ImageBackgroundOrigin;
		public ImageBackgroundStyle ImageBackgroundStyle;
		public HAlign TextHAlign, ImageHAlign;
		public VAlign TextVAlign;
		public Font Font;
		public Cursor Cursor;
	}

	public abstract class AppearanceBase
	{
		public Color BackColor = Color.Empty, BackColor2 = Color.Empty, ForeColor = Color.Empty, BorderColor = Color.Empty;
		public Alpha BackColorAlpha, BorderAlpha, ImageBackgroundAlpha;
		public GradientStyle BackGradientStyle;
		public GradientAlignment BackGradientAlignment;
		/// <summary>An index into the owner's image list, or an Image.</summary>
		public object Image;
		public Image ImageBackground;
		public HAlign TextHAlign, ImageHAlign;
		public VAlign TextVAlign;
		public Cursor Cursor;
		private FontData fontData;

		public FontData FontData
		{
			get { if (this.fontData == null) this.fontData = new FontData(); return this.fontData; }
		}

		/// <summary>The Image itself, or the entry of imageList its index names; null when neither.</summary>
		public Image GetImage(ImageList imageList)
		{
			if (this.Image is Image)
				return (Image)this.Image;
			if (this.Image is int && imageList != null)
			{
				int index = (int)this.Image;
				if (index >= 0 && index < imageList.Images.Count)
					return imageList.Images[index];
			}
			return null;
		}

		/// <summary>Copies the values set here into data where requested and not yet resolved.</summary>
		public void MergeData(ref AppearanceData data, ref AppearancePropFlags requested, ImageList imageList)
		{
			if (Take(ref requested, AppearancePropFlags.BackColor, !this.BackColor.IsEmpty)) data.BackColor = this.BackColor;
			if (Take(ref requested, AppearancePropFlags.BackColor2, !this.BackColor2.IsEmpty)) data.BackColor2 = this.BackColor2;
			if (Take(ref requested, AppearancePropFlags.ForeColor, !this.ForeColor.IsEmpty)) data.ForeColor = this.ForeColor;
			if (Take(ref requested, AppearancePropFlags.BorderColor, !this.BorderColor.IsEmpty)) data.BorderColor = this.BorderColor;
			if (Take(ref requested, AppearancePropFlags.BackColorAlpha, this.BackColorAlpha != Alpha.Default)) data.BackColorAlpha = this.BackColorAlpha;
			if (Take(ref requested, AppearancePropFlags.BorderAlpha, this.BorderAlpha != Alpha.Default)) data.BorderAlpha = this.BorderAlpha;
			if (Take(ref requested, AppearancePropFlags.BackGradientStyle, this.BackGradientStyle != GradientStyle.Default)) data.BackGradientStyle = this.BackGradientStyle;
			if (Take(ref requested, AppearancePropFlags.BackGradientAlignment, this.BackGradientAlignment != GradientAlignment.Default)) data.BackGradientAlignment = this.BackGradientAlignment;
			if (Take(ref requested, AppearancePropFlags.ImageBackground, this.ImageBackground != null)) data.ImageBackground = this.ImageBackground;
			if (Take(ref requested, AppearancePropFlags.ImageBackgroundAlpha, this.ImageBackgroundAlpha != Alpha.Default)) data.ImageBackgroundAlpha = this.ImageBackgroundAlpha;
			if (Take(ref requested, AppearancePropFlags.TextHAlign, this.TextHAlign != HAlign.Default)) data.TextHAlign = this.TextHAlign;
			if (Take(ref requested, AppearancePropFlags.TextVAlign, this.TextVAlign != VAlign.Default)) data.TextVAlign = this.TextVAlign;
			if (Take(ref requested, AppearancePropFlags.ImageHAlign, this.ImageHAlign != HAlign.Default)) data.ImageHAlign = this.ImageHAlign;
			if (Take(ref requested, AppearancePropFlags.Cursor, this.Cursor != null)) data.Cursor = this.Cursor;
			Image image = this.GetImage(imageList);
			if (Take(ref requested, AppearancePropFlags.Image, image != null)) data.Image = image;
			if (this.fontData != null && data.Font != null && (requested & AppearancePropFlags.FontData) != 0)
				data.Font = this.fontData.CreateFont(data.Font);
		}

		private static bool Take(ref AppearancePropFlags requested, AppearancePropFlags flag, bool isSet)
		{
			if (!isSet || (requested & flag) == 0)
				return false;
			requested &= ~flag;
			return true;
		}

		/// <summary>Shows the colours, font and cursor set here on a standard control.</summary>
		public void ApplyTo(Control control)
		{
			if (!this.BackColor.IsEmpty && this.BackColorAlpha != Alpha.Transparent) control.BackColor = this.BackColor;
			if (!this.ForeColor.IsEmpty) control.ForeColor = this.ForeColor;
			if (this.Cursor != null) control.Cursor = this.Cursor;
			if (this.fontData != null) control.Font = this.fontData.CreateFont(control.Font);
		}

		/// <summary>The standard ContentAlignment for TextHAlign (middle row).</summary>
		public ContentAlignment TextAlignment
		{
			get
			{
				if (this.TextHAlign == HAlign.Right) return ContentAlignment.MiddleRight;
				if (this.TextHAlign == HAlign.Center) return ContentAlignment.MiddleCenter;
				return ContentAlignment.MiddleLeft;
			}
		}
	}

	public class Appearance : AppearanceBase
	{
		public Appearance() { }
		public Appearance(string key) { this.Key = key; }
		public string Key;
	}

	public class AppearancesCollection : List<AppearanceBase> { }

	/// <summary>Holds an appearance for an owner (for example a tool's large or small images).</summary>
	public class AppearanceHolder
	{
		public AppearanceBase Appearance;
	}
}
