/*
 * Default interest calculator with a stored AER. It adds no action and no events and gives a zero
 * period rate; subclasses override these three methods to produce interest.
 */
using System;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Base class for calculating the interest of an account.
	/// </summary>
	public class InterestCalculator
	{
		public double CurrentAER
		{
			get {return m_dblAER;}
			set {m_dblAER = value;}
		}
        private double m_dblAER = 0;

        public InterestCalculator()
		{
        }
        public virtual double CalcPeriodInterestRate(SummaryItem thisDay)
        {
            return 0;
        }

        public virtual bool AddEvents(Action actionProxy, Statement theStatement)
        {
            return false;
        }


        public virtual void AddInterestCalcAction(Account theAccount)
        {

        }


	}
}
