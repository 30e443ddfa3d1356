/*
 * Checks Event's currency helpers through a bare subclass. Formatting and rounding use a dollar
 * format built from the invariant culture with a chosen number of decimals. The culture-free
 * overloads depend on the smallest currency unit stored when the event is created.
 */
using System.Globalization;
using BrariRen.AccountCore;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class EventTests
	{
		class PlainEvent : Event { }

		static NumberFormatInfo Dollars(int digits)
		{
			// The invariant format is cloned because the shared instance is read-only and cannot
			// be altered.
			NumberFormatInfo info = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
			info.CurrencySymbol = "$";
			info.CurrencyDecimalDigits = digits;
			// Pattern 0 gives "$n" and negative pattern 1 gives "-$n", matching the expected
			// strings.
			info.CurrencyPositivePattern = 0;
			info.CurrencyNegativePattern = 1;
			return info;
		}

		[Theory]
		[InlineData(2, 0.0, "$0.00")]
		[InlineData(2, 0.01, "$0.01")]
		[InlineData(2, 0.003, "< $0.01")]
		[InlineData(2, -0.003, "< -$0.01")]
		[InlineData(0, 0.4, "< $1")]
		public void FormatCurrencyShowsAmountsUnderOneUnitAsLessThanIt(int digits, double value, string text)
		{
			Assert.Equal(text, new PlainEvent().FormatCurrency(Dollars(digits), value));
		}

		[Theory]
		[InlineData(0.0049, 0.0)]
		[InlineData(0.005, 0.01)]
		[InlineData(-0.007, -0.01)]
		[InlineData(1.2349, 1.23)]
		public void RoundToCurrencyDropsUnderHalfAUnitAndRaisesUpToOne(double value, double rounded)
		{
			// With two decimals the unit is 0.01: 0.005 rises to a full unit, while 0.0049 drops
			// to zero.
			Assert.Equal(rounded, new PlainEvent().RoundToCurrency(Dollars(2), value));
		}

		[Fact]
		public void CurrentCultureUsesTheUnitCachedAtConstruction()
		{
			PlainEvent e = new PlainEvent();
			double unit = e.MinimumCurrencyValue;
			Assert.Equal(e.MinCurrencyFromFormatInfo(NumberFormatInfo.CurrentInfo), unit);
			Assert.Equal("< " + unit.ToString("c"), e.FormatCurrency(unit / 3));
			// 0.6 of a unit is at least half, so it rounds up to one full unit.
			Assert.Equal(unit, e.RoundToCurrency(unit * 0.6));
		}
	}
}
