/*
 * One day of a statement: its date, its balances and the events applied that day, with a link back
 * to the statement. Events add to EndingBalance while the statement walks its days.
 */
using System;
using System.Collections;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for SummaryItem.
	/// </summary>
	public class SummaryItem
	{
		public ArrayList DaysEvents
		{
			get {return m_DaysEvents;}
            set { m_DaysEvents = value; }
		}

		public DateTime Date
		{
			get{return m_dtDate;}
			set{m_dtDate = value;}
		}
		public double StartingBalance
		{
			get{return m_dblStartingBalance;}
			// Also resets EndingBalance, so the day starts with no change until its events apply.
			set{m_dblStartingBalance = m_dblEndingBalance = value;}
		}
		public double EndingBalance
		{
			get{return m_dblEndingBalance;}
			set{m_dblEndingBalance = value;}
		}
		public Statement ContainingStatement
		{
			get{return m_ContainingStatement;}
			set{m_ContainingStatement = value;}
		}

        public override string ToString()
        {
            // E.g. "Monday " plus the short date plus " ending bal: 100.5".
            return this.Date.DayOfWeek.ToString()
                + " " + this.Date.ToShortDateString()
                + " ending bal: " + this.EndingBalance;
        }

		private DateTime m_dtDate;
		private Statement m_ContainingStatement;
		private double m_dblStartingBalance = 0;
		private double m_dblEndingBalance = 0;
		private ArrayList m_DaysEvents = new ArrayList();
	}
}
