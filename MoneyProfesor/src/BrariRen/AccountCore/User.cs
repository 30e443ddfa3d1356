/*
 * Holds a user's list of accounts, which can be replaced as a whole; LoadAccounts has an empty
 * body.
 */
using System.Collections;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for User.
	/// </summary>
	public class User
	{
		public ArrayList Accounts
		{
			get {return m_Accounts;}
			set {m_Accounts = value;}
		}

		public void LoadAccounts()
		{
		}

		protected Clerk						m_Clerk;
		protected ArrayList					m_Accounts;
	}
}
