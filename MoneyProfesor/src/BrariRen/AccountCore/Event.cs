/*
 * Base for dated statement entries. Each event is created by an action and sorted with the others
 * by date and then OrderInDay; Apply changes the day's SummaryItem when the statement walks its
 * days. Reset clears per-pass values before each walk. The currency helpers round and format
 * amounts against a smallest unit cached from the culture that is current when the first event is
 * built.
 */
using System;
using System.Collections;
using System.Globalization;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Summary description for Event.
	/// </summary>
    public abstract class Event : IComparable
    {
		public Event()
		{
            // The smallest currency unit is static and computed once, from the culture current
            // when the first event is built; later culture changes don't update it.
            if (m_dblMinimumCurrencyValue == 0)
            {
                m_dblMinimumCurrencyValue = MinCurrencyFromFormatInfo(NumberFormatInfo.CurrentInfo);
            }
		}

        public virtual void Apply(SummaryItem todaysSummary)
        {
        }

        public Event                        ParentEvent
        {
            get { return m_ParentEvent; }
            set { m_ParentEvent = value; }
        }

		public ArrayList					ConsequentialEvents
		{
			get {return m_ConsequentialEvents;}
		}

		public virtual void AddConsequentialEventsToStatement(Statement theStatement)
		{

		}

		public Action						CreatingAction
		{
			get {return m_CreatingAction;}
			set {m_CreatingAction = value;}
		}

		/// <summary>
		/// Orders events within one calendar day: START_OF_DAY (-1) before UNSPECIFIED (0),
		/// END_OF_DAY (1) and LAST_IN_DAY (2).
		/// </summary>
		public EVT_ORDER					OrderInDay
		{
			get {return m_OrderInDay;}
			set {m_OrderInDay = value;}
		}

        public Statement                    Statement
        {
            get { return m_Statement; }
            set { m_Statement = value; }
        }

        public DateTime					Date
        {
            get {return m_DateTime;}
            set {m_DateTime = value;}
        }
		public double					EffectOnBalance
		{
			get {return m_EffectOnBalance;}
			set {m_EffectOnBalance = value;}
		}

		private ArrayList m_ConsequentialEvents = new ArrayList();
		private Action		m_CreatingAction;
        private EVT_ORDER m_OrderInDay = EVT_ORDER.UNSPECIFIED;
        private Event m_ParentEvent;

        protected Statement				m_Statement;

        private DateTime m_DateTime;
        private double m_EffectOnBalance = 0;

		public enum EVT_ORDER
		{
			START_OF_DAY = -1,
			UNSPECIFIED = 0,
			END_OF_DAY = 1,
			LAST_IN_DAY = 2
		}

		// called after the event has worked its way thru all the
		// different ways it can be applied to a statement (event summaries, etc)
		public virtual void Reset()
		{
            // Only EffectOnBalance is cleared here; subclasses clear their own totals as well.
            EffectOnBalance = 0;
		}

        public override string ToString()
        {
            // Reads the creating action's Description, so CreatingAction must be set.
            return CreatingAction.Description;
        }

		// This is used in the ToString() above and by the 
		// statement's method to text.
		public virtual string ValueAsFormattedString() 
		{
            return FormatCurrency(Value()); 
		}
		/// <summary>
		/// The base value is 0; subclasses return the amount that ValueAsFormattedString shows.
		/// </summary>
		public virtual double Value() {return 0;}

        #region Currency Rounding and Formatting

        static double m_dblMinimumCurrencyValue = 0;
        
        public double MinimumCurrencyValue
        {
            get { return m_dblMinimumCurrencyValue; }
        }




        public double MinCurrencyFromFormatInfo(NumberFormatInfo numberFormatInfo)
        {
            // Smallest unit as ten to the minus the currency's decimal digits: 2 digits give 0.01,
            // 0 digits give 1.
            double dblReturn = Math.Pow(10, -numberFormatInfo.CurrencyDecimalDigits);
            return dblReturn;
        }

        public string FormatCurrency(double val)
        {
            return FormatCurrency(NumberFormatInfo.CurrentInfo, val);
        }

        public string FormatCurrency(NumberFormatInfo numberFormatInfo, double val)
        {
            string strReturn;
            strReturn = "";
            double dblMinCurrency = MinimumCurrencyValue;
            // Format infos are compared by reference, so any instance other than the current one,
            // even with equal settings, gets its unit computed afresh.
            if (numberFormatInfo != NumberFormatInfo.CurrentInfo)
            {
                dblMinCurrency = MinCurrencyFromFormatInfo(numberFormatInfo);
            }
            // Nonzero amounts below one unit show as "< " plus the unit with the amount's sign,
            // e.g. 0.003 shows as "< 0.01" and -0.003 as "< -0.01" in a two digit currency.
            if (Math.Abs(val) < dblMinCurrency && val != 0)
            {
                val = Math.Sign(val) * dblMinCurrency;
                strReturn = "< ";
            }
            // The c specifier adds the culture's symbol and rounds to its digits, so 1234.5 shows
            // as $1,234.50 under en-US.
            strReturn = string.Format(numberFormatInfo,"{0}{1:c}",strReturn,val);
            return strReturn;
        }

        
        public double RoundToCurrency(double val)
        {
            return RoundToCurrency(NumberFormatInfo.CurrentInfo, val);
        }

        public double RoundToCurrency(NumberFormatInfo numberFormatInfo, double val)
        {
            // With 0.01 as the unit: 0.004 becomes 0, 0.007 becomes 0.01 and -0.007 becomes -0.01.
            double dblMinCurrency = MinimumCurrencyValue;
            if (numberFormatInfo != NumberFormatInfo.CurrentInfo)
            {
                dblMinCurrency = MinCurrencyFromFormatInfo(numberFormatInfo);
            }

            // if less than half of 1 cent, then its just zero
            if (Math.Abs(val) < dblMinCurrency / 2)
            {
                val = 0;
            }
                // if less than even 1 cent, its 1 cent.
                // we loose a bit of precision to make sure the UI shows
                // that something has happened
            else if (Math.Abs(val) < dblMinCurrency)
            {
                val = Math.Sign(val) * dblMinCurrency;
            }
            else
            {
                // Math.Round uses its default round-to-even rule at midpoints here, so 1.234
                // becomes 1.23 with two digits.
                val = Math.Round(val, numberFormatInfo.CurrencyDecimalDigits);
            }
            return val;
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares calendar dates only, ignoring time of day, then OrderInDay. Equal keys return
        /// 0, and ArrayList.Sort is not stable, so such ties may end in any order.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            // Throws if obj is not an Event.
            Event evtCompareTo = (Event)obj;
            if (evtCompareTo.Date.Date > Date.Date)
                return -1;
            if (evtCompareTo.Date.Date < Date.Date)
                return 1;
            if (evtCompareTo.Date.Date == Date.Date)
            {
                if (evtCompareTo.OrderInDay > OrderInDay)
                    return -1;

                if (evtCompareTo.OrderInDay < OrderInDay)
                    return 1;

                return 0;
            }
            return 0;
        }

        #endregion


    }
}
