/*
 * Action that hands event creation to the account's interest calculator, so Account and its
 * InterestCalc must both be set before statements are built.
 */
namespace BrariRen.AccountUtil.Actions
{
	/// <summary>
	/// Summary description for Actn_InterestCalc.
	/// </summary>
	public class Actn_InterestCalc : AccountCore.Action
	{
		public Actn_InterestCalc()
		{
			Name = "Interest Calculation";
			Description = "Interest Calculation";
		}


		public override bool AddEvents(AccountCore.Statement theStatement)
		{
			return Account.InterestCalc.AddEvents(this, theStatement);
		}




	}
}
