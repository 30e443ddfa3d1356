// Stand-in for outside code (the control suite's docking interface), written from this project's callers.
namespace Infragistics.Win.UltraWinDock
{
	/// <summary>A control that says whether a dock manager may dock it.</summary>
	public interface IDockableControl
	{
		bool AllowDocking { get; }
	}
}
