/*
 * Adds a day's accumulated interest to the ending balance. Its LAST_IN_DAY order sorts it after
 * that day's Evt_InterestCalc events, which add their amounts into Interest. Reset zeroes the
 * total between passes so that repeated walks don't stack it.
 */
using System.Globalization;
using BrariRen.AccountCore;

namespace BrariRen.AccountUtil.Events
{
    /// <summary>
    /// Summary description for Evt_InterestApply.
    /// </summary>
    public class Evt_InterestApply : AccountCore.Event
    {
        private double m_dblInterest = 0;
        public Evt_InterestApply()
        {
            OrderInDay = EVT_ORDER.LAST_IN_DAY;
        }

        public double Interest
        {
            get { return m_dblInterest; }
            set { m_dblInterest = value; }
        }


        public override void Apply(SummaryItem todaysSummary)
        {
            todaysSummary.EndingBalance += Interest;
            EffectOnBalance = Interest;
        }

        public override void Reset()
        {
            base.Reset();
            m_dblInterest = 0;
        }

        public override string ToString()
        {
            string strtxt = ("Interest Applied");
            string strRet = string.Format(NumberFormatInfo.CurrentInfo, strtxt, this.Interest);
            return strRet;
        }
        /// <summary>
        /// The shown amount is rounded to the currency unit, so 0.007 shows as 0.01.
        /// </summary>
        public override double Value() { return RoundToCurrency(Interest); }
    }
}
