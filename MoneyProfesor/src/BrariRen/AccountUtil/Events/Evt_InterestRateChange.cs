/*
 * Applies a rate change at the start of its day by setting the calculator's CurrentAER to the
 * creating action's InterestRate, ahead of that day's interest calculation. CreatingAction must be
 * an Actn_InterestRateChange, since the rate is read through a cast.
 */
using System.Globalization;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;

namespace BrariRen.AccountUtil.Events
{
	/// <summary>
	/// Summary description for Evt_InterestRateChange.
	/// </summary>
	public class Evt_InterestRateChange : AccountCore.Event
	{
		public Evt_InterestRateChange()
		{
			OrderInDay = EVT_ORDER.START_OF_DAY;
		}

        public override void Apply(SummaryItem todaysSummary)
        {
            CreatingAction.Account.InterestCalc.CurrentAER = this.Value();
        }

        #region Event Overriden Functionality

        private double IRate()
        {
            Actn_InterestRateChange act = (Actn_InterestRateChange)this.CreatingAction;
            return act.InterestRate;
        }

        private double IRate100()
        {
            Actn_InterestRateChange act = (Actn_InterestRateChange)this.CreatingAction;
            return act.InterestRate / 100;
        }
        public override string ToString()
        {
            string strtxt = ("Interest Rate Change");
            return strtxt;
        }

        public override string ValueAsFormattedString()
        {
            // The P format multiplies by 100, so the rate is divided by 100 first: a rate of 5
            // becomes 0.05 and shows as five percent in the culture's percent format.
            string strtxt = ("({0:P})");
            string strRet = string.Format(NumberFormatInfo.CurrentInfo, strtxt, IRate100());
            return strRet;
        }
        public override double Value() { return IRate(); }
        #endregion
    }
}
