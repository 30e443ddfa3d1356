using System;
using System.Globalization;
using BrariRen.AccountCore;

namespace BrariRen.AccountUtil.Frequencies
{
	/// <summary>
	/// Occurs every Count units (days, weeks, months or years) from its start date, up to its end
	/// date when one is set. Each occurrence is counted from the start date, so a start on the 31st
	/// gives the 28th of February and then the 31st of March again.
	/// </summary>
	public class Freq_EveryInterval : Frequency
	{
		/// <summary>
		/// Stored as ints in the Frequency table's Unit column and in the Intervals lookup.
		/// </summary>
		public enum INTERVALUNIT
		{
			Day = 1,
			Week = 2,
			Month = 3,
			Year = 4
		}

		/// <summary>
		/// Where an occurrence falls in its period: StartDay keeps the start date's day, FirstDay and
		/// EndDay move it to the first or last day of the week, month or year it falls in.
		/// </summary>
		public enum ALIGN
		{
			StartDay = 0,
			FirstDay = 1,
			EndDay = 2
		}

		public Freq_EveryInterval()
		{
		}

		public Freq_EveryInterval(INTERVALUNIT unit, int count)
		{
			Unit = unit;
			Count = count;
		}

		// Named as the Frequency table's columns: the mapping manager fills them by name.
		public int Count
		{
			get {return m_Count;}
			set {m_Count = value;}
		}
		public INTERVALUNIT Unit
		{
			get {return m_Unit;}
			set {m_Unit = value;}
		}
		public ALIGN Alignment
		{
			get {return m_Alignment;}
			set {m_Alignment = value;}
		}

		public override bool NextDateAfter(DateTime thisDate, ref DateTime nextDate)
		{
			// Starts a little below the estimated occurrence and walks forward to the first one
			// after thisDate that is not before the start date.
			int k = Math.Max(IndexNear(thisDate) - 2, 0);
			DateTime dt = Occurrence(k);
			while (dt <= thisDate.Date || dt < StartDate.Date)
				dt = Occurrence(++k);

			if (DateInRange(dt))
			{
				nextDate = dt;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The last occurrence before thisDate and not after the end date. The series runs on back
		/// past the start date in steps of the same interval, so a start moved back to the date
		/// returned keeps its phase. False only when no such date exists in the calendar.
		/// </summary>
		public bool LastDateBefore(DateTime thisDate, ref DateTime lastDate)
		{
			DateTime dtLimit = thisDate.Date;
			if (m_EndDateSet && EndDate.Date < dtLimit)
				dtLimit = EndDate.Date.AddDays(1);

			try
			{
				int k = IndexNear(dtLimit) + 2;
				DateTime dt = Occurrence(k);
				while (dt >= dtLimit)
					dt = Occurrence(--k);
				lastDate = dt;
				return true;
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
		}

		public override string ToString()
		{
			if (Count == 1)
			{
				switch (Unit)
				{
					case INTERVALUNIT.Day: return "daily";
					case INTERVALUNIT.Week: return "weekly";
					case INTERVALUNIT.Month: return "monthly";
					case INTERVALUNIT.Year: return "annually";
				}
			}
			return string.Format("every {0} {1}s", Count, Unit.ToString().ToLower());
		}

		// Roughly how many intervals lie between the start date and dt.
		private int IndexNear(DateTime dt)
		{
			DateTime dtStart = StartDate.Date;
			int units;
			switch (Unit)
			{
				case INTERVALUNIT.Day:
					units = (dt.Date - dtStart).Days;
					break;
				case INTERVALUNIT.Week:
					units = (dt.Date - dtStart).Days / 7;
					break;
				case INTERVALUNIT.Month:
					units = (dt.Year - dtStart.Year) * 12 + dt.Month - dtStart.Month;
					break;
				default:
					units = dt.Year - dtStart.Year;
					break;
			}
			return units / Count;
		}

		// The k-th occurrence counted from the start date (k may be negative), aligned in its period.
		private DateTime Occurrence(int k)
		{
			int n = k * Count;
			DateTime dt, dtFirst, dtNext;
			switch (Unit)
			{
				case INTERVALUNIT.Day:
					dt = dtFirst = StartDate.Date.AddDays(n);
					dtNext = dt.AddDays(1);
					break;
				case INTERVALUNIT.Week:
					dt = StartDate.Date.AddDays(7 * n);
					dtFirst = dt.AddDays(-(((int)dt.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
					dtNext = dtFirst.AddDays(7);
					break;
				case INTERVALUNIT.Month:
					dt = StartDate.Date.AddMonths(n);
					dtFirst = new DateTime(dt.Year, dt.Month, 1);
					dtNext = dtFirst.AddMonths(1);
					break;
				default:
					dt = StartDate.Date.AddYears(n);
					dtFirst = new DateTime(dt.Year, 1, 1);
					dtNext = dtFirst.AddYears(1);
					break;
			}
			if (Alignment == ALIGN.FirstDay)
				return dtFirst;
			if (Alignment == ALIGN.EndDay)
				return dtNext.AddDays(-1);
			return dt;
		}

		private int m_Count = 1;
		private INTERVALUNIT m_Unit = INTERVALUNIT.Month;
		private ALIGN m_Alignment = ALIGN.StartDay;
	}
}
