/*
 * A schedule with one occurrence, its start date.
 */
using System;
using BrariRen.AccountCore;

namespace BrariRen.AccountUtil.Frequencies
{
	/// <summary>
	/// Occurs once, on its start date.
	/// </summary>
	public class Freq_SingleDate : Frequency
	{
		public Freq_SingleDate()
		{
		}

		public Freq_SingleDate(DateTime dt)
		{
			StartDate = dt;
		}

		public override bool NextDateAfter(DateTime thisDate, ref DateTime nextDate)
		{
			// Compares whole days, so a start on thisDate's own day, whatever its time, counts as
			// already past.
			if (StartDate.Date > thisDate.Date && DateInRange(StartDate))
			{
				nextDate = StartDate;
				return true;
			}
			return false;
		}
	}
}
