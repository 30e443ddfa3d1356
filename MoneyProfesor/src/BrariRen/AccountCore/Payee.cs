namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Payee.
	/// </summary>
	public class Payee
	{
		/// <summary>
		/// Empty type with no members yet.
		/// </summary>
		public Payee()
		{
		}
	}
}
