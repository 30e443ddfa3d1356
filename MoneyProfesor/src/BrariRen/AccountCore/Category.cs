namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Category.
	/// </summary>
	public class Category
	{
		/// <summary>
		/// Empty type with no members yet.
		/// </summary>
		public Category()
		{
		}
	}
}
