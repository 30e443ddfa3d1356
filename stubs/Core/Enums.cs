// Stand-in for outside code (the control suite's shared enums), written from this project's callers.
using System;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum HAlign { Default, Left, Center, Right }

	public enum VAlign { Default, Top, Middle, Bottom }

	public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }

	public enum AlphaBlendMode { Default, Disabled, Optimized, Standard }

	public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised, InsetSoft, RaisedSoft, Etched, Rounded1, Rounded4 }

	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal }

	public enum GradientAlignment { Default, Element, Client, Container, Form }

	public enum ImageBackgroundOrigin { Default, Client, Container, Form }

	public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

	[Flags]
	public enum AppearancePropFlags
	{
		None = 0,
		BackColor = 1, BackColor2 = 2, BackColorAlpha = 4, BackGradientStyle = 8, BackGradientAlignment = 16,
		ForeColor = 32, BorderColor = 64, BorderAlpha = 128, Image = 256, ImageBackground = 512,
		ImageBackgroundAlpha = 1024, ImageBackgroundOrigin = 2048, ImageBackgroundStyle = 4096,
		TextHAlign = 8192, TextVAlign = 16384, ImageHAlign = 32768, FontData = 65536, Cursor = 131072,
		AllRender = 0x3FFFF
	}

	/// <summary>Phases of drawing an element; a draw filter asks for the ones it handles.</summary>
	[Flags]
	public enum DrawPhase
	{
		None = 0,
		BeforeDrawElement = 1,
		BeforeDrawBackColor = 2,
		AfterDrawBackColor = 4,
		BeforeDrawBorders = 8,
		AfterDrawBorders = 16,
		BeforeDrawForeground = 32,
		AfterDrawForeground = 64,
		BeforeDrawChildElements = 128,
		AfterDrawElement = 256
	}
}
