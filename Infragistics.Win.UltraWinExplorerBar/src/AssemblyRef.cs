/// <summary>
/// Holds one compile-time constant giving the base name for the assembly's string resources.
/// </summary>
internal class AssemblyRef
{
    public const string BaseResourceName = "Infragistics.Win.UltraWinExplorerBar.strings";
}
