/*
 * Builds accounts and scenarios from payment and interest-rate-change actions, prepares statements
 * over 2023 dates and checks the resulting events and daily closing balances. Small helpers build
 * monthly or daily frequencies, read one day's ending balance and list event dates. The tests
 * cover daily versus monthly interest calculation, repeat rules for payments, and LastDateBefore.
 * They also cover replacing rate changes with graph points and the wording of year/month spans.
 */
using System;
using System.Collections;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;
using BrariRen.Drawing;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class CalculationTests
	{
		static readonly DateTime Jan1 = new DateTime(2023, 1, 1);

		/// <summary>
		/// Start dates are set after construction, so every built frequency counts its occurrences
		/// from the given day.
		/// </summary>
		static Freq_EveryInterval Every(Freq_EveryInterval.INTERVALUNIT unit, int count, DateTime start)
		{
			Freq_EveryInterval f = new Freq_EveryInterval(unit, count);
			f.StartDate = start;
			return f;
		}

		static Intcalc_Periodic Calculator(Freq_EveryInterval.INTERVALUNIT calcUnit)
		{
			Intcalc_Periodic ic = new Intcalc_Periodic();
			// Interest is always applied monthly from 1 January; only the calculation period
			// varies.
			ic.FrequencyApply = Every(Freq_EveryInterval.INTERVALUNIT.Month, 1, Jan1);
			ic.FrequencyCalc = Every(calcUnit, 1, Jan1);
			return ic;
		}

		static Scenario NewScenario(double rate)
		{
			Scenario s = new Scenario();
			s.Actions.Add(new Actn_Payment(s, new Freq_SingleDate(Jan1), 3000));
			s.Actions.Add(new Actn_InterestRateChange(s, rate, new Freq_SingleDate(Jan1)));
			return s;
		}

		/// <summary>
		/// Throws rather than returning a default so that a day outside the statement fails the
		/// assertion loudly.
		/// </summary>
		static double EndOf(Statement st, int month, int day)
		{
			foreach (SummaryItem si in st.DailySummaries)
				if (si.Date == new DateTime(2023, month, day))
					return si.EndingBalance;
			throw new ArgumentException("no such day");
		}

		/// <summary>
		/// Matches the exact event type with GetType(), not subclasses; a null action accepts
		/// events from any creator; dates are joined as "MM-dd" separated by spaces.
		/// </summary>
		static string Dates(Statement st, Type eventType, BrariRen.AccountCore.Action by)
		{
			string s = "";
			foreach (Event e in st.Events)
				if (e.GetType() == eventType && (by == null || e.CreatingAction == by))
					s += e.Date.ToString("MM-dd ");
			return s.Trim();
		}

		[Fact]
		public void ScenarioCalculatesDailyAndAppliesInterestMonthly()
		{
			// Daily rate q = 1.0525^(1/365) - 1 = 0.000140196913; interest on a day is balance * q,
			// collected until the monthly application date (the 1st).
			Scenario s = NewScenario(5.25);
			// The last argument is the list of graph points; null keeps the scenario's own rate
			// change of 5.25.
			s.Initialise(Jan1, new DateTime(2023, 3, 31), Calculator(Freq_EveryInterval.INTERVALUNIT.Day), null);
			Statement st = s.Statement;

			Assert.Equal("01-01 02-01 03-01", Dates(st, typeof(Evt_InterestApply), null));
			Assert.Equal(3000.420591, EndOf(st, 1, 1), 6);   // 3000 + 3000q
			Assert.Equal(3000.420591, EndOf(st, 1, 31), 6);  // nothing applied during January
			Assert.Equal(3013.460732, EndOf(st, 2, 1), 6);   // + 31 days (2 Jan to 1 Feb) * 3000.420591 * q
			Assert.Equal(3025.290113, EndOf(st, 3, 1), 6);   // + 28 days * 3013.460732 * q
			Assert.Equal(3025.290113, EndOf(st, 3, 31), 6);  // March's interest is applied on 1 April
			Assert.Equal("calculated daily, applied monthly", s.InterestCalc.ToString());
		}

		[Fact]
		public void InitialiseWithoutCalculatorUsesDailyCalculationMonthlyApplicationFromToday()
		{
			Scenario s = NewScenario(5.25);
			// With a null calculator the default applies interest on the start date and on each
			// monthly anniversary, so three application dates fall in two months.
			s.Initialise(DateTime.Today, DateTime.Today.AddMonths(2), null, null);
			Assert.Equal("calculated daily, applied monthly", s.InterestCalc.ToString());
			Assert.Equal(DateTime.Today.ToString("MM-dd ") + DateTime.Today.AddMonths(1).ToString("MM-dd ") + DateTime.Today.AddMonths(2).ToString("MM-dd"),
				Dates(s.Statement, typeof(Evt_InterestApply), null));
		}

		[Fact]
		public void PeriodInterestUsesAverageBalanceAndTheRateAtThePeriodsEnd()
		{
			// Calculated and applied monthly. 1 Jan's period began before the statement: no interest.
			// 1 Feb's period is 2 Jan to 1 Feb: 15 days at 1000, 16 days at 2000, average 47000/31 =
			// 1516.129032, at the 6% set on 20 Jan: 1.06^(31/365) - 1 = 0.004961132, giving 7.521716.
			Account ac = new Account();
			ac.Actions.Add(new Actn_Payment(ac, new Freq_SingleDate(Jan1), 1000));
			ac.Actions.Add(new Actn_Payment(ac, new Freq_SingleDate(new DateTime(2023, 1, 17)), 1000));
			ac.Actions.Add(new Actn_InterestRateChange(ac, 4, new Freq_SingleDate(Jan1)));
			ac.Actions.Add(new Actn_InterestRateChange(ac, 6, new Freq_SingleDate(new DateTime(2023, 1, 20))));
			// Month calculation means one interest amount per period based on the average balance,
			// instead of one per day.
			Intcalc_Periodic ic = Calculator(Freq_EveryInterval.INTERVALUNIT.Month);
			ac.InterestCalc = ic;
			ac.InitSystemActions();

			// The statement is prepared directly by a Clerk, passing the same calculator that the
			// account holds.
			Statement st = new Clerk().PrepareStatement(ac, ic, Jan1, new DateTime(2023, 2, 28));
			Assert.Equal(1000, EndOf(st, 1, 1), 6);
			// The second payment of 1000 on 17 January brings the balance to 2000.
			Assert.Equal(2000, EndOf(st, 1, 31), 6);
			Assert.Equal(2007.521716, EndOf(st, 2, 1), 6);
			// The next application falls on 1 March, after the statement ends, so February closes
			// unchanged.
			Assert.Equal(2007.521716, EndOf(st, 2, 28), 6);
		}

		[Fact]
		public void PaymentsRepeatAsTheirFrequencySays()
		{
			Account ac = new Account();
			// From 31 January the dates run 31 Jan, 28 Feb, 31 Mar and 30 Apr. Each short month
			// clamps to its last day, and March returns to the 31st instead of drifting to the
			// 28th.
			Actn_Payment monthly = new Actn_Payment(ac, Every(Freq_EveryInterval.INTERVALUNIT.Month, 1, new DateTime(2023, 1, 31)), 10);
			Freq_EveryInterval fortnight = Every(Freq_EveryInterval.INTERVALUNIT.Week, 2, new DateTime(2023, 1, 2));
			// The end date cuts the series after 30 January; 13 February is never reached.
			fortnight.EndDate = new DateTime(2023, 1, 31);
			Actn_Payment fortnightly = new Actn_Payment(ac, fortnight, 10);
			Freq_WorkingDays weekdays = new Freq_WorkingDays();
			// Saturday 7 and Sunday 8 January are skipped, leaving 6, 9 and 10 January.
			weekdays.StartDate = new DateTime(2023, 1, 6);   // a Friday
			weekdays.EndDate = new DateTime(2023, 1, 10);
			Actn_Payment working = new Actn_Payment(ac, weekdays, 10);
			Actn_Payment once = new Actn_Payment(ac, new Freq_SingleDate(new DateTime(2023, 3, 15)), 10);
			Freq_EveryInterval lastDay = Every(Freq_EveryInterval.INTERVALUNIT.Month, 1, new DateTime(2023, 1, 10));
			lastDay.Alignment = Freq_EveryInterval.ALIGN.EndDay;
			Actn_Payment endOfMonth = new Actn_Payment(ac, lastDay, 10);
			// FirstDay alignment moves occurrences to the 1st; 1 January precedes the 10 January
			// start, so the first payment is 1 February.
			Freq_EveryInterval firstDay = Every(Freq_EveryInterval.INTERVALUNIT.Month, 1, new DateTime(2023, 1, 10));
			firstDay.Alignment = Freq_EveryInterval.ALIGN.FirstDay;
			Actn_Payment startOfMonth = new Actn_Payment(ac, firstDay, 10);
			ac.Actions.AddRange(new object[] { monthly, fortnightly, working, once, endOfMonth, startOfMonth });

			// A null calculator gives no interest, so balances are sums of payments only.
			Statement st = new Clerk().PrepareStatement(ac, null, Jan1, new DateTime(2023, 4, 30));
			Assert.Equal("01-31 02-28 03-31 04-30", Dates(st, typeof(Evt_Payment), monthly));
			Assert.Equal("01-02 01-16 01-30", Dates(st, typeof(Evt_Payment), fortnightly));
			Assert.Equal("01-06 01-09 01-10", Dates(st, typeof(Evt_Payment), working));
			Assert.Equal("03-15", Dates(st, typeof(Evt_Payment), once));
			Assert.Equal("01-31 02-28 03-31 04-30", Dates(st, typeof(Evt_Payment), endOfMonth));
			Assert.Equal("02-01 03-01 04-01", Dates(st, typeof(Evt_Payment), startOfMonth));
			// 4 + 3 + 3 + 1 + 4 + 3 = 18 payments of 10 give 180.
			Assert.Equal(180, EndOf(st, 4, 30), 6);
		}

		[Fact]
		public void LastDateBeforeGivesThePreviousOccurrenceEvenBeforeTheStart()
		{
			Freq_EveryInterval f = Every(Freq_EveryInterval.INTERVALUNIT.Month, 1, new DateTime(2023, 1, 31));
			DateTime d = DateTime.MinValue;
			// The date passed in is excluded, so 31 March itself yields the previous occurrence,
			// 28 February.
			Assert.True(f.LastDateBefore(new DateTime(2023, 3, 31), ref d));   // at an occurrence
			Assert.Equal(new DateTime(2023, 2, 28), d);
			Assert.True(f.LastDateBefore(new DateTime(2023, 3, 15), ref d));   // between two
			Assert.Equal(new DateTime(2023, 2, 28), d);
			Assert.True(f.LastDateBefore(new DateTime(2023, 1, 15), ref d));   // before the start: same phase
			Assert.Equal(new DateTime(2022, 12, 31), d);
			// With an end date of 28 February, any later query returns that last permitted
			// occurrence.
			f.EndDate = new DateTime(2023, 2, 28);
			Assert.True(f.LastDateBefore(new DateTime(2023, 6, 1), ref d));    // past the end date
			Assert.Equal(new DateTime(2023, 2, 28), d);
		}

		[Fact]
		public void RefreshStatementWithGraphPointsReplacesTheRateChanges()
		{
			Scenario s = NewScenario(5.25);
			s.Initialise(Jan1, new DateTime(2023, 3, 31), Calculator(Freq_EveryInterval.INTERVALUNIT.Day), null);
			// The 2% point on 1 January and the 4% point on 1 February become the only rate
			// changes; the 5.25 change is removed.
			s.RefreshStatement(new ArrayList { new DataPoint(Jan1, 2), new DataPoint(new DateTime(2023, 2, 1), 4) });

			ArrayList rates = new ArrayList();
			foreach (object a in s.Actions)
				if (a is Actn_InterestRateChange)
					rates.Add(((Actn_InterestRateChange)a).InterestRate);
			Assert.Equal(new ArrayList { 2.0, 4.0 }, rates);
			Assert.Equal("01-01 02-01", Dates(s.Statement, typeof(Evt_InterestRateChange), null));
			// 3000 * (1.02^(1/365) - 1) = 0.162766 on the first day
			Assert.Equal(3000.162766, EndOf(s.Statement, 1, 1), 6);
		}

		[Fact]
		public void InitialiseWithGraphPointsMakesThemTheRateChanges()
		{
			Scenario s = NewScenario(5.25);
			// Passing the points to Initialise has the same effect as refreshing afterwards: the
			// single 2% point replaces 5.25.
			s.Initialise(Jan1, new DateTime(2023, 3, 31), Calculator(Freq_EveryInterval.INTERVALUNIT.Day), new ArrayList { new DataPoint(Jan1, 2) });
			Assert.Equal("01-01", Dates(s.Statement, typeof(Evt_InterestRateChange), null));
			Assert.Equal(3000.162766, EndOf(s.Statement, 1, 1), 6);
		}

		[Fact]
		public void YearMonthTimeSpanDescriptionCountsTheEndDay()
		{
			Scenario s = new Scenario();
			// Adding 400 days to 1 January 2023 reaches 5 February 2024, described as one year and
			// one month.
			Assert.Equal("1 years 1 month", s.GetYearMonthTimeSpanDescription(Jan1, Jan1.AddDays(400)));
			Assert.Equal("10 years 0 months", s.GetYearMonthTimeSpanDescription(Jan1, Jan1.AddYears(10)));
		}
	}
}
