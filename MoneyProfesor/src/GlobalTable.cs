/*
 * Exposes one shared Hashtable to the whole assembly through a static field.
 */
using System.Collections;

internal class GlobalTable
{
	/// <summary>
	/// Null until some code assigns it, since nothing here initializes it.
	/// </summary>
	internal static Hashtable Items;
}
