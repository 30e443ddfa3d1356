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
		/// Gives the account the calculator and builds its statement from fromDate to toDate. The
		/// account's actions must already hold its interest action (Account.InitSystemActions).
		/// </summary>
		public Statement PrepareStatement(Account forAccount, InterestCalculator useInterest, DateTime fromDate, DateTime toDate)
		{
			forAccount.InterestCalc = useInterest;
			Statement theStatement = new Statement();
			theStatement.Account = forAccount;
			theStatement.StartDate = fromDate;
			theStatement.EndDate = toDate;
			theStatement.PopulateFromAccount();
			return theStatement;
		}

		protected ArrayList	m_User;
		
	}
}
