using System;
using System.Collections;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Prepares statements for accounts.
	/// </summary>
	public class Clerk
	{
		/// <summary>
		/// Currently ignores all its arguments and returns an empty statement.
		/// </summary>
		public Statement PrepareStatement(Account forAccount, InterestCalculator useInterest, DateTime fromDate, DateTime toDate)
		{
			return new Statement();
		}

		protected ArrayList	m_User;
		
	}
}
