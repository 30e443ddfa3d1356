/*
 * Works out one day's interest as the average ending balance over the current calculation period
 * times the calculator's period rate, then adds it into its parent Evt_InterestApply. Its
 * END_OF_DAY order runs it after that day's payments and rate changes and before the LAST_IN_DAY
 * apply event. Averaging needs an Intcalc_Periodic calculator; with any other calculator the
 * average, and so the interest, is 0.
 */
using System;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;

namespace BrariRen.AccountUtil.Events
{
    /// <summary>
    /// Summary description for Evt_InterestCalc.
    /// </summary>
    public class Evt_InterestCalc : AccountCore.Event
    {
        private double m_dblInterest = 0;
        public Evt_InterestCalc()
        {
            OrderInDay = EVT_ORDER.END_OF_DAY;
        }

        public double Interest
        {
            get { return m_dblInterest; }
            set { m_dblInterest = value; }
        }


        public override void Apply(SummaryItem todaysSummary)
        {
            double dblAverageBalance = CalculateAverageBalance(todaysSummary);
            double dblInterestRate = CreatingAction.Account.InterestCalc.CalcPeriodInterestRate(todaysSummary);

            // ParentEvent must be an Evt_InterestApply, since the cast that follows throws
            // otherwise.
            this.Interest = dblAverageBalance * dblInterestRate;

            // add our interest to the day's interest total
            ((Evt_InterestApply)ParentEvent).Interest += this.Interest;

        }

        protected double CalculateAverageBalance(SummaryItem todaysSummary)
        {
            double dblBalanceSum = 0;
            double dblAverage = 0;

            Intcalc_Periodic interestCalc = CreatingAction.Account.InterestCalc as Intcalc_Periodic;

            if (interestCalc != null)
            {
                DateTime dtPeriodStart = DateTime.MinValue;
                if (GetPeriodStart(todaysSummary, ref dtPeriodStart))
                {
                    // E.g. for a period starting on day 8 with today as day 10: the span is 2
                    // days, three days are counted from two items before today's, and the ending
                    // balances of days 8 to 10 are summed and divided by 3.
                    TimeSpan tsPeriod = todaysSummary.Date - dtPeriodStart;
                    int intNumOfDays = tsPeriod.Days + 1;
                    int dayStart = Math.Max(todaysSummary.ContainingStatement.DailySummaries.IndexOf(todaysSummary) - tsPeriod.Days, 0);

                    for (int i = 0; i < intNumOfDays; i++)
                    {
                        SummaryItem daySummary = todaysSummary.ContainingStatement.DailySummaries[dayStart + i] as SummaryItem;
                        // Today's ending balance already includes its START_OF_DAY events but not
                        // the interest applied later that day.
                        dblBalanceSum += daySummary.EndingBalance;
                    }

                    dblAverage = dblBalanceSum / intNumOfDays;
                }
            }
            return dblAverage;
        }

        protected bool GetPeriodStart(SummaryItem todaysSummary, ref DateTime datePeriodStart)
        {
            bool bSuccess = false;
            Intcalc_Periodic interestCalc = CreatingAction.Account.InterestCalc as Intcalc_Periodic;

            if (interestCalc != null)
            {
                Freq_EveryInterval calcFreq = interestCalc.FrequencyCalc as Freq_EveryInterval;
                // FrequencyCalc must be a Freq_EveryInterval; with anything else the as-cast gives
                // null and this call throws.
                bSuccess = calcFreq.LastDateBefore(todaysSummary.Date, ref datePeriodStart);

                if (bSuccess)
                    datePeriodStart = datePeriodStart.AddDays(1); //force the firstday behavior

                // A period reaching before the statement's first day fails, so early days average
                // to 0 rather than indexing days outside the list.
                if (datePeriodStart < todaysSummary.ContainingStatement.StartDate)
                    bSuccess = false;
            }
            return bSuccess;
        }

        public override string ToString()
        {
            string strtxt = ("Interest Calculated");
            return strtxt;
        }

        public override double Value() { return Interest; }
    }
}
