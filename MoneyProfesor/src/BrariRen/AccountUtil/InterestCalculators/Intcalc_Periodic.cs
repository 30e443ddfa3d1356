using System;
using System.Collections;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Frequencies;

namespace BrariRen.AccountUtil.InterestCalculators
{
	/// <summary>
	/// Calculates interest on the dates of FrequencyCalc and applies what has been collected on the
	/// dates of FrequencyApply (by default calculated daily, applied monthly).
	/// </summary>
	public class Intcalc_Periodic : InterestCalculator
	{
		public Intcalc_Periodic()
		{
		}

		// Named as the StudyV1_0 relations map them.
		public Frequency FrequencyApply
		{
			get {return m_FrequencyApply;}
			set {m_FrequencyApply = value;}
		}
		public Frequency FrequencyCalc
		{
			get {return m_FrequencyCalc;}
			set {m_FrequencyCalc = value;}
		}

		/// <summary>
		/// The rate for the calculation period that ends on thisDay, from the current AER (percent a
		/// year): a period of d days earns (1 + AER/100)^(d/365) - 1.
		/// </summary>
		public override double CalcPeriodInterestRate(SummaryItem thisDay)
		{
			Freq_EveryInterval calcFreq = FrequencyCalc as Freq_EveryInterval;
			DateTime dtLast = DateTime.MinValue;
			if (calcFreq == null || !calcFreq.LastDateBefore(thisDay.Date, ref dtLast))
				return 0;

			int intDays = (thisDay.Date - dtLast.Date).Days;
			return Math.Pow(1 + CurrentAER / 100, intDays / 365.0) - 1;
		}

		/// <summary>
		/// Adds an Evt_InterestApply on each application date in the statement's range and an
		/// Evt_InterestCalc on each calculation date, whose ParentEvent is the first application on or
		/// after it. Interest calculated after the last application in range goes to an application
		/// event left out of the statement: it would be applied after the statement ends.
		/// </summary>
		public override bool AddEvents(AccountCore.Action actionProxy, Statement theStatement)
		{
			ArrayList applyEvents = new ArrayList();
			DateTime dtLast = theStatement.StartDate.AddDays(-1);
			DateTime dtCurrent = dtLast;
			Evt_InterestApply evtApply;
			while ((FrequencyApply.NextDateAfter(dtLast, ref dtCurrent))
				&& (dtCurrent.Date <= theStatement.EndDate.Date))
			{
				evtApply = new Evt_InterestApply();
				evtApply.CreatingAction = actionProxy;
				evtApply.Date = dtCurrent;
				theStatement.Events.Add(evtApply);
				applyEvents.Add(evtApply);

				dtLast = dtCurrent;
			}
			evtApply = new Evt_InterestApply();
			evtApply.CreatingAction = actionProxy;
			evtApply.Date = DateTime.MaxValue;
			applyEvents.Add(evtApply);

			int intApply = 0;
			dtLast = theStatement.StartDate.AddDays(-1);
			dtCurrent = dtLast;
			while ((FrequencyCalc.NextDateAfter(dtLast, ref dtCurrent))
				&& (dtCurrent.Date <= theStatement.EndDate.Date))
			{
				while (((Event)applyEvents[intApply]).Date.Date < dtCurrent.Date)
					intApply++;

				Evt_InterestCalc evtCalc = new Evt_InterestCalc();
				evtCalc.CreatingAction = actionProxy;
				evtCalc.Date = dtCurrent;
				evtCalc.ParentEvent = (Event)applyEvents[intApply];
				theStatement.Events.Add(evtCalc);

				dtLast = dtCurrent;
			}
			return true;
		}

		public override void AddInterestCalcAction(Account theAccount)
		{
			Actn_InterestCalc action = new Actn_InterestCalc();
			action.Account = theAccount;
			theAccount.Actions.Add(action);
		}

		public override string ToString()
		{
			return string.Format("calculated {0}, applied {1}", FrequencyCalc, FrequencyApply);
		}

		private Frequency m_FrequencyApply;
		private Frequency m_FrequencyCalc;
	}
}
