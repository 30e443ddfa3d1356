/*
 * Action that records a new interest rate and adds a START_OF_DAY rate-change event on each date
 * its Frequency yields within a statement's range. The events carry only a link back here;
 * Evt_InterestRateChange reads the rate from this action when applied.
 */
using System;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Events;

namespace BrariRen.AccountUtil.Actions
{
	/// <summary>
	/// Summary description for Actn_InterestRateChange.
	/// </summary>
	public class Actn_InterestRateChange : AccountCore.Action
    {
        private double m_dblInterestRate = 0;
        public double InterestRate
        {
            get { return m_dblInterestRate; }
            set { m_dblInterestRate = value; }
        }


        public Actn_InterestRateChange()
        {
            InitCommon();
        }


        private void InitCommon()
        {
            Name = "Interest Rate Change";
            Description = "Interest Rate Change";
        }
                
        
        public Actn_InterestRateChange(Account ac, double AER, Frequency freq)
        {
            InitCommon();
			Account = ac;
            InterestRate = AER;
			Frequency = freq;
		}

        public override bool AddEvents(Statement stat)
        {
            // Seeding with the day before StartDate lets the statement's first day be produced
            // when NextDateAfter returns dates after its argument. The loop stops when no next
            // date exists or when a date passes EndDate by calendar day.
            DateTime dtLast = stat.StartDate.AddDays(-1);
            DateTime dtCurrent = dtLast;
            while ((Frequency.NextDateAfter(dtLast, ref dtCurrent))
                && (dtCurrent.Date <= stat.EndDate.Date))
            {
                Evt_InterestRateChange evt = new Evt_InterestRateChange();
                evt.CreatingAction = this;
                evt.Date = dtCurrent;
                stat.Events.Add(evt);

                dtLast = dtCurrent;
            }
            return true;
        }
    }
}
