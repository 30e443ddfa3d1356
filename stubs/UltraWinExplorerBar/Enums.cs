// Stand-in for outside code (the explorer bar's enums), written from this project's callers.
using System;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum ItemStyle { Default, ButtonEdge, Separator }

	public enum GroupStyle { Default, Office2003 }

	public enum ItemHotTrackStyle { Default, None, Underline }

	/// <summary>The stand-in draws every style as the explorer bar (groups stacked, one scroll bar).</summary>
	public enum UltraExplorerBarStyle { Default, StandardProfessional }

	public enum UltraExplorerBarViewStyle { Default }

	public enum AnimationSpeed { Default }

	public enum ScrollbarStyle { Default }

	public enum StateButtonCheckStyle { Default }

	/// <summary>Actions the keys perform through the root element's PerformKeyAction.</summary>
	public enum UltraExplorerBarAction { NextItem, PreviousItem, ClickActiveItem }

	[Flags]
	public enum UltraExplorerBarState : long { None = 0, ItemActive = 1 }
}
