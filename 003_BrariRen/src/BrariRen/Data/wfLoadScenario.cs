namespace BrariRen.Data
{
	/// <summary>
	/// Signature for handlers notified when a mapped object changes.
	/// </summary>
	public delegate void MappedObjectChangedEventHandler(object sender, MappedObjectChangeEventArgs e);
}
