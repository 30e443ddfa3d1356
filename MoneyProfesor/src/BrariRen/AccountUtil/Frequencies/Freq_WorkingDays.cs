using System;
using BrariRen.AccountCore;

namespace BrariRen.AccountUtil.Frequencies
{
	/// <summary>
	/// Occurs on every weekday (Monday to Friday) between its start and end dates.
	/// </summary>
	public class Freq_WorkingDays : Frequency
	{
		public Freq_WorkingDays()
		{
		}

		public override bool NextDateAfter(DateTime thisDate, ref DateTime nextDate)
		{
			DateTime dt = thisDate.Date.AddDays(1);
			if (dt < StartDate.Date)
				dt = StartDate.Date;
			while (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
				dt = dt.AddDays(1);

			if (DateInRange(dt))
			{
				nextDate = dt;
				return true;
			}
			return false;
		}
	}
}
