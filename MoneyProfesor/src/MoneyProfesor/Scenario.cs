#region Namespace Inclusions
using System;
using System.Collections;

using BrariRen.AccountCore;

using BrariRen.Drawing;

using BrariRen.AccountUtil;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;

#endregion

namespace MoneyProfesor
{
	// A scenario is an account with a specific start and end date,
	// and extra meta-data like a user-specified name.
	public class Scenario : Account
	{
		#region Member Variables
		private String m_strName;

		// Is this scenario initialised, or is it waiting to be set up?
		private bool m_bInitialised;

		// Statement that will contain the results of our calculations
		private Statement m_Statement;
		
		// Start and end date of the actual scenario
		private DateTime m_dateStart;
		private DateTime m_dateEnd;
		#endregion

		#region Public Properties
		public String Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public bool Initialised
		{
			get { return m_bInitialised; }
			set { m_bInitialised = value; }
		}

		public Statement Statement
		{
			get
			{
				// The statement is built lazily on first read, using whatever start and end dates
				// are set at that time.
				if (m_Statement == null)
					BuildNewStatement();
			    return m_Statement;
			}
			// No set property, because this is instantiated/initialised based on
			// other characteristics and isn't externally set.
		}

		public DateTime StartDate
		{
			get { return m_dateStart; }
			set { m_dateStart = value; }
		}

		public DateTime EndDate
		{
			get { return m_dateEnd; }
			set { m_dateEnd = value; }
		}
		#endregion

		#region Public Methods
		
		// Initialise the scenario for first use. Doesn't need to be called until the scenario is actually
		// needed for viewing - leave those start-ups to happen fast!
		public void Initialise(DateTime dtStart, DateTime dtEnd, InterestCalculator ic, 
			ArrayList dataPointsInterest)
		{
			// Only initialise if it hasn't been done already.
			if (!m_bInitialised)
			{
				// Setup initial range
				StartDate = dtStart.Date;
				// Only the date part is kept, so time of day has no effect on the range. The
				// refresh by dates further down does not strip the time.
				EndDate = dtEnd.Date;

				// Work out default interest calculator:
				// Interest is applied to the account monthly, and calculated daily.
				// If we've been given an interest calculator to use, there's no need
				// to make up the default one...
				if (ic == null)
				{
					// Intcalc_Periodic(monthly, daily)
					Intcalc_Periodic intcalc = new Intcalc_Periodic();
					// The default calculator works out interest every day and applies it every
					// month. Both schedules start from the current time, not from the scenario
					// start date.
					intcalc.FrequencyApply = new Freq_EveryInterval(
						Freq_EveryInterval.INTERVALUNIT.Month, 1);
					intcalc.FrequencyApply.StartDate = DateTime.Now;
					intcalc.FrequencyCalc = new Freq_EveryInterval(
						Freq_EveryInterval.INTERVALUNIT.Day, 1);
					intcalc.FrequencyCalc.StartDate = DateTime.Now;
					ic = intcalc;
				}
				   
				// Assign interest calculator
				this.InterestCalc = ic;

				// Initialise with default start-up actions (e.g. monthly statements)
				InitSystemActions();

				// OK! We're now initialised! Marked before the refresh, which does nothing until then.
				m_bInitialised = true;

				// Do initial building of account.
				// This can be refreshed later with variable ending date...
				if (dataPointsInterest != null)
				{
					RefreshStatement( dataPointsInterest );
				}
			}
		}

		// Build up the Statement.
		public void BuildNewStatement()
		{
			m_Statement = new Statement();

			// Populate statement with account details
			m_Statement.Account = this;

			// Start and end date?
			m_Statement.StartDate = m_dateStart;
			m_Statement.EndDate = m_dateEnd;
            m_Statement.PopulateFromAccount();
		}

		// Refresh the statement with new start and end dates. Because
		// the Statement is internal to our scenario, we don't pass
		// it as an argument.
		public void RefreshStatement(DateTime dtStart, DateTime dtEnd)
		{
			// Every refresh does nothing until Initialise has run, so calling one earlier does not
			// build a statement.
			if (m_bInitialised)
			{
				// Setup new start and end dates
				m_dateStart = dtStart;
                m_dateEnd = dtEnd;

                // Refresh / recalculate.
                Statement.StartDate = m_dateStart;
                Statement.EndDate = m_dateEnd;
                Statement.PopulateFromAccount();
			}
		}

		// Refresh the statement with new interest change dates.
		public void RefreshStatement(ArrayList dataPointsInterest)
		{
			if (m_bInitialised)
			{
				// Reading the property builds the statement if none exists yet, so there is always
				// one to repopulate after the actions change.
				Statement statement = Statement;
				// Old rate changes are removed first so that each refresh replaces the set instead
				// of adding to it. Each data point becomes a one-off rate change on its X date,
				// with its Y value as the rate.
				RemoveActionsOfType(typeof(Actn_InterestRateChange));
				Actn_InterestRateChange rateChange;
				foreach (DataPoint dataPoint in dataPointsInterest)
				{
					rateChange = new Actn_InterestRateChange();
					rateChange.Account = this;
					rateChange.InterestRate = dataPoint.dblYval;
					rateChange.Frequency = new Freq_SingleDate(dataPoint.dateXval);
					Actions.Add( rateChange );
				}
                statement.PopulateFromAccount();
			}
		}

		// Refresh the statement with a new interest calculator.
		public void RefreshStatement(DateTime dtStart, DateTime dtEnd, InterestCalculator ic)
		{
			if (m_bInitialised)
			{
			}
		}

		// Refresh the statement with new interest change dates and new interest calculator.
		public void RefreshStatement(DateTime dtStart, DateTime dtEnd, InterestCalculator ic, 
			ArrayList dataPointsInterest)
		{
			if (m_bInitialised)
			{
			}
		}

		// Refresh the statement - without having to specify dates, interest calc, etc.
		// Use when interest changes have been made, but pretty much nothing else.
		public void RefreshStatement()
		{
			if (m_bInitialised)
			{
                Statement statement = this.Statement;
				
				// This reapplies events to the existing summary items without repopulating from
				// the account, so changed dates or actions are not picked up here.
				statement.ApplyEventsToSummaryItems();
			}
		}

		// Calc the duration in years and months
		public String GetYearMonthTimeSpanDescription(DateTime dtStart, DateTime dtEnd)
		{
			// Time of day is dropped so that only whole days are counted.
			TimeSpan ts = dtEnd.Date - dtStart.Date;
			return GetYearMonthTimeSpanDescription(ts);
		}

		// Calc the duration in years and months, from timespan
		public String GetYearMonthTimeSpanDescription(TimeSpan timeSpan)
		{
			// Both counts include the end day: timeSpan.Days + 1. 365.25 averages leap years, e.g.
			// 400 days gives 401 / 365.25 = 1 year.
			int iDuraYears = (int) ((timeSpan.Days + 1) / 365.25f);
			// Months come from the days left after whole years, at 365.25 / 12 = 30.4375 per
			// month. For 400 days that is (401 - 365) / 30.4375 = 1 month, giving "1 years 1
			// month".
			int iDuraMonths = (int)((timeSpan.Days + 1 - (int)(iDuraYears * 365.25f)) / 30.4375f);
			String strSingular = "month";
			String strPlural   = "months";
			String strFormat   = "{0} years {1} {2}";
			String strDesc = String.Format( strFormat, 
				iDuraYears.ToString(), iDuraMonths.ToString(), 
				(iDuraMonths == 1 ? strSingular : strPlural) );
			return strDesc;
		}
		#endregion
	}
}
