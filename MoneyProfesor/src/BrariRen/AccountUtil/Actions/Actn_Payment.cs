/*
 * Action for a repeated transaction of GrossAmount. It adds one Evt_Payment on each date its
 * Frequency yields inside a statement's range, and the sign of the amount decides whether the
 * balance rises or falls.
 */
using System;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Frequencies;

namespace BrariRen.AccountUtil.Actions
{
	/// <summary>
	/// Summary description for Actn_Payment.
	/// </summary>
	public class Actn_Payment : AccountCore.Action
	{
		public Actn_Payment()
		{
            Init();
		}

		public Actn_Payment(Account ac, Frequency freq, double amount)
		{
            Init();
            Account = ac;
			Frequency = freq;
			GrossAmount = amount;
		}

        protected void Init()
        {
            Name = "Transaction";
            Description = "Transaction";
        }


        public override bool AddEvents(Statement stat)
        {
            // Same date walk as the rate-change action: seeded with the day before StartDate and
            // ended at the first missing date or the first date past EndDate.
            DateTime dtLast = stat.StartDate.AddDays(-1);
            DateTime dtCurrent = dtLast;
            while ((Frequency.NextDateAfter(dtLast, ref dtCurrent))
                && (dtCurrent.Date <= stat.EndDate.Date))
            {
                Evt_Payment evt = new Evt_Payment();
                evt.CreatingAction = this;
                evt.Date = dtCurrent;
                stat.Events.Add(evt);

                dtLast = dtCurrent;
            }
            return true;
        }
    }
}
