/*
 * Checks how BindingHelper looks up a DataTable row through a manager from a fresh BindingContext.
 * A found row gives its index in the manager's list, and positioning moves the manager's Position
 * to that row. An absent row, an empty list or a non-list manager raises ApplicationException.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class BindingHelperTests
	{
		/// <summary>
		/// Gives one string column and rows "row0" up to "row(rows-1)", so Table(0) is an empty
		/// list.
		/// </summary>
		static DataTable Table(int rows)
		{
			DataTable table = new DataTable("T");
			table.Columns.Add("Name", typeof(string));
			for (int i = 0; i < rows; i++)
				table.Rows.Add("row" + i);
			return table;
		}

		[Fact]
		public void FindsTheRowAndMovesThePositionToIt()
		{
			DataTable table = Table(3);
			CurrencyManager manager = (CurrencyManager)new BindingContext()[table];
			BindingHelper helper = new BindingHelper();

			Assert.Equal(2, helper.GetRowPositionInBindingManager(manager, table.Rows[2]));
			helper.AutosetPositionInManager(manager, table.Rows[1]);
			Assert.Equal(1, manager.Position);
		}

		[Fact]
		public void ThrowsForARowNotThereAnEmptyListOrAPropertyManager()
		{
			DataTable table = Table(2);
			BindingContext context = new BindingContext();
			BindingHelper helper = new BindingHelper();

			// The second Table(2) holds an equal "row0" value but is a different DataRow, so the
			// lookup must fail.
			Exception e = Assert.Throws<ApplicationException>(() => helper.GetRowPositionInBindingManager(context[table], Table(2).Rows[0]));
			Assert.Contains("item not found", e.Message);
			Assert.Throws<ApplicationException>(() => helper.GetRowPositionInBindingManager(context[Table(0)], table.Rows[0]));
			// Binding a plain object yields a PropertyManager rather than a CurrencyManager.
			Assert.Throws<ApplicationException>(() => helper.GetRowPositionInBindingManager(context[new object()], table.Rows[0]));
		}
	}
}
