/*
 * Builds an account's day-by-day statement. PopulateFromAccount makes one SummaryItem per day,
 * collects and sorts the events every action adds, then walks the days, carrying each day's ending
 * balance into the next. GetEventsForDay keeps a cursor over the sorted list between calls, so the
 * walk visits the events once in date order.
 */
using System;
using System.Collections;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Statement.
	/// </summary>
	public class Statement
	{
		public ArrayList					Events
		{
			get{return m_Events;}
		}
		public double						StartingBalance
		{
			get{return m_dblStartingBalance;}
			set{m_dblStartingBalance = value;}
		}

		public Account Account
		{
			get {return m_Account;}
			set {m_Account = value;}
		}
		public ArrayList					DailySummaries
		{
			get {return m_DailySummaries;}
		}
		public DateTime						StartDate
		{
			get{return m_StartDate;}
			set{m_StartDate = value;}
		}
		public DateTime EndDate
		{
			get{return m_EndDate;}
			set{m_EndDate = value;}
		}

		protected void BuildEventsListFromActions()
		{
			Events.Clear();
			foreach(Action act in Account.Actions)
			{
				act.AddEvents(this);
			}
			SortEventsByDate();
		}
		public void PopulateFromAccount()
		{
			// Order matters: the day items must exist and the events must be sorted before they
			// are applied.
			PrepareSummaryItems();
			BuildEventsListFromActions();
			ApplyEventsToSummaryItems();
		}
		public void ApplyEventsToSummaryItems()
		{
			// Clearing per-pass totals and the AER first lets this run again on the same events
			// without carrying over the previous pass.
			ResetCumulativeValues();
			ResetInterestCalculator();
			double dblTmpStartingBal = StartingBalance;

			foreach (SummaryItem si in DailySummaries)
			{
				si.StartingBalance = dblTmpStartingBal;
				si.EndingBalance =  dblTmpStartingBal;
				IEnumerator dayEvents = GetEventsForDay(si.Date);
				while ( dayEvents.MoveNext())
				{
					Event evt = (Event)dayEvents.Current;
					evt.Apply(si);
					if (!si.DaysEvents.Contains(evt)) // we need to add events created as a result of a *parent* event
						si.DaysEvents.Add(evt);
				}
				dblTmpStartingBal = si.EndingBalance;
			}
		}


		public int RemoveEventsOfType(Type typeEvent)
		{
			// Removes from the statement list and from every day's list; the returned count covers
			// the statement list only.
			int ret = Account.RemoveObjectsOfType(m_Events, typeEvent);
            // we don't want yesterday's non-top-level events to still remain; they'll get regenerated and readded.
            // we also need to iterate on the report instead of on the object
            foreach (SummaryItem si in DailySummaries)
			{
				Account.RemoveObjectsOfType(si.DaysEvents, typeEvent);
			}

			return ret;
		}



		protected void SortEventsByDate()
		{
			//sort is a built in function in Arraylists.
			Events.Sort();
			Events.Sort();
		}

		protected void PrepareSummaryItems()
		{
			DailySummaries.Clear();
			DateTime dt = StartDate.Date;
			SummaryItem si;
			// Inclusive by calendar day, times ignored: a start and end two days apart give three
			// items, and an end before the start gives none.
			while (dt <= EndDate.Date)
			{
				si = new SummaryItem();
				si.Date = dt;
				si.ContainingStatement = this;
				DailySummaries.Add(si);
				dt = dt.AddDays(1);
			}
		}


		private DateTime m_dtLastDay;

		private IEnumerator m_EventListEnumerator = null;
		private bool m_EventListValid = false;
		private int m_PositionInEventSearch = 0;
		/// <summary>
		/// Reuses its cursor when days are asked for in increasing order and restarts from the
		/// first event otherwise. It skips events before dt, counts those on dt and returns a range
		/// enumerator over just that day's events. E.g. for events on days 1, 1 and 3: day 1 gives
		/// indexes 0-1, day 2 an empty range at 2, and day 3 index 2.
		/// </summary>
		protected IEnumerator GetEventsForDay(DateTime dt)
		{
			if (m_PositionInEventSearch == 0)
			{
				m_dtLastDay = dt;
			}
			// The first call, or a day not after the last event date seen, rescans from the start.
			if (m_dtLastDay.Date >= dt.Date)
			{
				m_EventListEnumerator = m_Events.GetEnumerator();
				m_EventListValid = m_EventListEnumerator.MoveNext();
				m_PositionInEventSearch = 0;
			}

			int dayEventCount = 0;
			while (m_EventListValid)
			{
				Event thisEvt = (Event)m_EventListEnumerator.Current;
				DateTime evtDate = thisEvt.Date;
				if (evtDate.Date > dt.Date)
				{
					// Breaking leaves the cursor on this later event, so the next day's call
					// examines it again.
					break;
				}
				if (evtDate.Date == dt.Date)
				{
					dayEventCount++;
				}
				else
				{
					m_PositionInEventSearch++;
				}
				m_dtLastDay = thisEvt.Date.Date;

				m_EventListValid = m_EventListEnumerator.MoveNext();
			}
			IEnumerator dayEvents = m_Events.GetEnumerator(m_PositionInEventSearch, dayEventCount);

			m_PositionInEventSearch += dayEventCount;
			return dayEvents;
		}

        private void ResetCumulativeValues()
        {
            Event evtTmp = null;
            for (int x = 0; x < m_Events.Count; x++)
            {
                evtTmp = m_Events[x] as Event;
                if (evtTmp != null)
                {
                    evtTmp.Reset();
                }
            }
        }


        private void ResetInterestCalculator()
		{
			if (this.Account.InterestCalc != null)
				this.Account.InterestCalc.CurrentAER = 0;
		}


		protected Account					m_Account;
		private DateTime					m_StartDate;
		private DateTime					m_EndDate;
		protected ArrayList					m_Events = new ArrayList();
		private ArrayList					m_Actions = new ArrayList();
		private ArrayList					m_DailySummaries = new ArrayList();
		private double						m_dblStartingBalance = 0;

	}
}
