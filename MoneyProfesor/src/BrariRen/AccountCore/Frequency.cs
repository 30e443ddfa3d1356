/*
 * Base for recurrence rules: subclasses override NextDateAfter to produce dates and can react to
 * date changes through the two Changed hooks. The setters record whether each bound was ever set,
 * and DateInRange uses this to treat an unset end as open.
 */
using System;

namespace BrariRen.AccountCore
{
	/// <summary>
	/// Represents a recurring frequency of something.
	/// </summary>
	public abstract class Frequency
	{
		public Frequency()
		{
        }

		protected bool						m_StartDateSet = false;
		protected bool						m_EndDateSet = false;

		public virtual bool NextDateAfter(DateTime thisDate, ref DateTime nextDate)
		{
			return false;
		}

		public DateTime StartDate
		{
			get {return m_StartDate;}
			set 
			{
				DateTime dtOld = m_StartDate;
				m_StartDate = value;
				m_StartDateSet = true;
				OnStartDateChanged(dtOld, value);
			}
		}
		public DateTime EndDate
		{
			get {return m_EndDate;}
			set 
			{
				DateTime dtOld = m_EndDate;
				m_EndDate = value;
				m_EndDateSet = true;
				OnEndDateChanged(dtOld, value);
			}
		}

		public bool StartDateSet
		{
			get { return m_StartDateSet; }
		}
		public bool EndDateSet
		{
			get { return m_EndDateSet; }
		}

		public virtual void OnStartDateChanged(DateTime dtOld, DateTime dtNew)
		{
		}
		public virtual void OnEndDateChanged(DateTime dtOld, DateTime dtNew)
		{
		}

		public bool DateInRange(DateTime dt)
		{
            // Compares whole days, inclusive at both ends. An unset start is DateTime.MinValue and
            // passes any date, and an unset end lets every later date through.
            bool bRet = dt.Date >= StartDate.Date &&
                        (dt.Date <= EndDate.Date || !m_EndDateSet);
			return bRet;
		}

		protected DateTime			m_StartDate;
		protected DateTime			m_EndDate;
	}
}
