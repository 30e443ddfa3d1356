/*
 * Opens the scenario window on a small in-memory study and checks what its month grid, total label
 * and interest label show. It also checks how menu commands, property dialogs, the date editor,
 * the rate graph and the item visibility list change both the window and the study's rows. The
 * constructor builds lookups, mappings and rows, shows the form and forces one rebuild. Each test
 * then acts, calls Idle to rebuild again, and reads the result through private fields. Modal
 * dialogs are answered by a timer set up before the click that opens them, because that click does
 * not return until the dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Events;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace MoneyProfesor.Tests
{
	/// <summary>Runs alone: its modal dialogs and the window's idle handler must not meet other UI tests.</summary>
	[CollectionDefinition("Scenario window", DisableParallelization = true)]
	public class ScenarioWindowCollection { }

	/// <summary>
	/// The scenario window as frmMain.DisplayScenario opens it behind the licence check: the
	/// calculation tests' scenario (1 Jan to 31 Mar 2023, 3000 on 1 Jan, 5.25% from 1 Jan,
	/// interest calculated daily and applied monthly) in a study mapped as frmMain maps it.
	/// </summary>
	[Collection("Scenario window")]
	public class ScenarioWindowTests : IDisposable
	{
		readonly StudyV1_0 study = new StudyV1_0();
		readonly Lookups lookups = new Lookups();
		readonly MappingManagerStudy mapper = new MappingManagerStudy();
		readonly StudyV1_0.ScenarioRow scenarioRow;
		readonly frmScenario form;
		static readonly DateTime Jan1 = new DateTime(2023, 1, 1);

		/// <summary>
		/// Runs before every test, so each test gets its own study and window. The interval numbers
		/// match the Unit values the frequency rows use: 1 daily, 3 monthly, 4 annually.
		/// </summary>
		public ScenarioWindowTests()
		{
			// frmMain.SetupLookups and SetupDataMappings
			lookups.Intervals.AddIntervalsRow("Daily", "Day", 1);
			lookups.Intervals.AddIntervalsRow("Weekly", "Week", 2);
			lookups.Intervals.AddIntervalsRow("Monthly", "Month", 3);
			lookups.Intervals.AddIntervalsRow("Annually", "Year", 4);
			lookups.FrequencyTypes.AddFrequencyTypesRow("Freq_EveryInterval", "Every interval");
			lookups.FrequencyTypes.AddFrequencyTypesRow("Freq_SingleDate", "On this date only");
			// Every table is tied to its classes, and each relation to the properties that hold
			// it, before Initialise reads the scenario through the mapper.
			mapper.AddTableTypeMapping(study.Scenario, typeof(Scenario));
			mapper.AddReferenceProperties(study.Relations["ScenarioAction"], typeof(Scenario).GetProperty("Actions"), typeof(Actn_Payment).GetProperty("Account"));
			mapper.AddReferenceProperties(study.Relations["Intcalc_PeriodicScenario"], null, typeof(Scenario).GetProperty("InterestCalc"));
			foreach (Type t in new Type[] { typeof(BrariRen.AccountCore.Action), typeof(Actn_InterestRateChange), typeof(Actn_InterestCalc), typeof(Actn_Payment) })
				mapper.AddTableTypeMapping(study.Action, t);
			foreach (Type t in new Type[] { typeof(Frequency), typeof(Freq_EveryInterval), typeof(Freq_SingleDate), typeof(Freq_WorkingDays) })
				mapper.AddTableTypeMapping(study.Frequency, t);
			mapper.AddReferenceProperties(study.Relations["FrequencyAction"], null, typeof(BrariRen.AccountCore.Action).GetProperty("Frequency"));
			mapper.AddTableTypeMapping(study.Intcalc_Periodic, typeof(Intcalc_Periodic));
			mapper.AddReferenceProperties(study.Relations["FrequencyIntcalc_PeriodicApply"], null, typeof(Intcalc_Periodic).GetProperty("FrequencyApply"));
			mapper.AddReferenceProperties(study.Relations["FrequencyIntcalc_PeriodicCalc"], null, typeof(Intcalc_Periodic).GetProperty("FrequencyCalc"));

			// The rows the New Scenario wizard builds
			StudyV1_0.Intcalc_PeriodicRow calc = study.Intcalc_Periodic.AddIntcalc_PeriodicRow(Freq("Freq_EveryInterval", 3), Freq("Freq_EveryInterval", 1));
			scenarioRow = study.Scenario.AddScenarioRow("Scenario 1", Jan1, new DateTime(2023, 3, 31), calc);
			study.Action.AddActionRow("Actn_Payment", "Inital Balance", null, 3000, 0, scenarioRow, Freq("Freq_SingleDate", 3));
			study.Action.AddActionRow("Actn_InterestRateChange", "Starting Interest Rate", null, 0, 5.25, scenarioRow, Freq("Freq_SingleDate", 3));

			// Idle after Show runs the first rebuild, so the grid holds the schedule before any
			// test reads it.
			form = new frmScenario(study, lookups);
			form.Initialise(scenarioRow, mapper);
			form.Show();
			Idle();
		}

		public void Dispose()
		{
			// Each test's window is disposed so it is not left open for the next test.
			form.Dispose();
		}

		/// <summary>
		/// Adds a frequency row starting on 1 Jan with count 1 and alignment 0 and returns it. Unit
		/// is set even for single-date rows, and each call appends, so a row's index is its call
		/// order.
		/// </summary>
		StudyV1_0.FrequencyRow Freq(string type, int unit)
		{
			StudyV1_0.FrequencyRow r = study.Frequency.NewFrequencyRow();
			r.FrequencyType = type;
			r.StartDate = Jan1;
			r.Count = 1;
			r.Alignment = 0;
			r.Unit = unit;
			study.Frequency.AddFrequencyRow(r);
			return r;
		}

		/// <summary>
		/// Reads a private instance field declared on frmScenario itself; an unknown name makes
		/// GetField return null and the cast or call fail.
		/// </summary>
		T Field<T>(string name)
		{
			return (T)typeof(frmScenario).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Looks the field up on the object's runtime type, so it finds private fields declared by
		/// that exact class, such as those of a property dialog.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>The rebuild the window makes on the next idle pass.</summary>
		void Idle()
		{
			// Pending messages are handled first so edits reach the form; calling
			// OnApplicationIdle directly then rebuilds at once instead of waiting for an idle
			// event.
			Application.DoEvents();
			form.OnApplicationIdle(null, EventArgs.Empty);
		}

		static string Money(double d)
		{
			// Uses the current culture's currency format, so the expected strings follow whatever
			// culture the tests run under; with two decimals 3000.420591 shows as 3000.42.
			return string.Format("{0:C}", d);
		}

		/// <summary>Each month row shown, as "Month: event=balance, event, ...".</summary>
		string[] Schedule()
		{
			// Month rows come from the DataTable behind the grid, and each month's events come
			// from its child rows through the MonthViewSummaryItem relation; the grid's second
			// cell gives the month's label.
			UltraGrid grid = Field<UltraGrid>("ultraGrid1");
			DataTable months = (DataTable)grid.DataSource;
			// One grid row per month row, so index i in the grid and in the table describe the
			// same month.
			Assert.Equal(months.Rows.Count, grid.Rows.Count);
			string[] lines = new string[months.Rows.Count];
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = grid.Rows[i].Cells[1].Value + ":";
				// A balance that prints as empty, as DBNull does, adds only the event name;
				// otherwise the event is written as name=balance.
				foreach (DataRow item in months.Rows[i].GetChildRows("MonthViewSummaryItem"))
					lines[i] += " " + item["Event"] + (item["Balance"].ToString() == "" ? "" : "=" + item["Balance"]);
			}
			return lines;
		}

		/// <summary>Clicks the grid cell of the first event row whose text is eventText.</summary>
		void ClickEvent(string eventText)
		{
			UltraGrid grid = Field<UltraGrid>("ultraGrid1");
			// Hit-tests points a third of the way across the grid, every 3 pixels from the top, so
			// only rows currently drawn inside the grid can be found, and the topmost match is
			// clicked.
			for (int y = 0; y < grid.Height; y += 3)
			{
				Point p = new Point(grid.Width / 3, y);
				UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(p);
				UltraGridCell cell = element == null ? null : (UltraGridCell)element.GetContext(typeof(UltraGridCell));
				// Only rows of band 1, the event rows under each month, count; their EventRef cell
				// holds the event whose text is compared.
				Event evt = cell == null || cell.Row.Band != grid.DisplayLayout.Bands[1] ? null : cell.Row.Cells[cell.Row.Cells.IndexOf("EventRef")].Value as Event;
				if (evt != null && evt.ToString() == eventText)
				{
					// OnMouseDown is protected on Control, so reflection raises the press the grid
					// would get from a real left button at that point.
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
					return;
				}
			}
			// Reaching the bottom without a match fails the test, naming the missing event.
			throw new ArgumentException("no row for " + eventText);
		}

		/// <summary>Acts on the first open form that matches, once, from a timer in its modal loop.</summary>
		static void WhenShown(Func<Form, bool> match, Action<Form> act)
		{
			// A Windows Forms timer ticks on the UI thread, also inside a modal dialog's message
			// loop, so this must be called before the click that opens the dialog. Stopping before
			// act makes act run once; with no matching form the timer keeps ticking.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Visible && match(f))
					{
						timer.Stop();
						act(f);
						return;
					}
			};
			timer.Start();
		}

		static Button ButtonOf(Form f, string text)
		{
			// Only direct child buttons are searched, and mnemonic ampersands are removed, so
			// "&Yes" matches Yes.
			foreach (Control c in f.Controls)
				if (c is Button && c.Text.Replace("&", "") == text)
					return (Button)c;
			return null;
		}

		[Fact]
		public void GridShowsEachMonthsEventsWithTheDaysBalance()
		{
			// January lists its three events with a balance only on the last one, and the total
			// label must equal March's balance.
			Assert.Equal(new string[] {
				"January 2023: Inital Balance Interest Rate Change Interest Applied=" + Money(3000.420591),
				"February 2023: Interest Applied=" + Money(3013.460732),
				"March 2023: Interest Applied=" + Money(3025.290113) }, Schedule());
			Assert.Equal("Scenario 1, final balance: " + Money(3025.290113), Field<Label>("labTotal").Text);
			Assert.Equal("Interest: calculated daily, applied monthly", Field<Infragistics.Win.Misc.UltraLabel>("ultraLabel1").Text);
		}

		[Fact]
		public void ChangingTheEndDateRecomputesAndReachesTheStudy()
		{
			// Moving the end to 15 Feb drops March, leaves February's balance as the final one and
			// writes the new date into the scenario row.
			Field<Infragistics.Win.UltraWinEditors.UltraDateTimeEditor>("dtEnd").DateTime = new DateTime(2023, 2, 15);
			Idle();
			Assert.Equal(2, Schedule().Length);
			Assert.Equal("Scenario 1, final balance: " + Money(3013.460732), Field<Label>("labTotal").Text);
			Assert.Equal(new DateTime(2023, 2, 15), scenarioRow.EndDate);
		}

		[Fact]
		public void NewSingleTransactionAddsARowOnTheStartDate()
		{
			Field<MenuItem>("menuItemNewTransaction").PerformClick();
			Idle();
			Assert.Contains(" New Transaction1 ", Schedule()[0]);
			// The new action is found in the study by its generated name; its frequency must start
			// on the scenario's first day, which places it in January's line.
			DataRow row = study.Action.Select("Name = 'New Transaction1'")[0];
			Assert.Equal("Actn_Payment", row["ActionType"]);
			Assert.Equal(Jan1, ((StudyV1_0.ActionRow)row).FrequencyRow.StartDate);
		}

		[Fact]
		public void DeleteRefusesInterestRowsAndRemovesAPaymentOnYes()
		{
			bool refused = false;
			// Interest Applied can't be deleted: the dialog that appears has OK and no Yes, and
			// both action rows stay.
			ClickEvent("Interest Applied");
			WhenShown(f => ButtonOf(f, "OK") != null, f => { refused = ButtonOf(f, "Yes") == null; ButtonOf(f, "OK").PerformClick(); });
			Field<MenuItem>("menuItemDelete").PerformClick();
			Assert.True(refused);
			Assert.Equal(2, study.Action.Rows.Count);

			// The rate change is deleted after Yes; with no rate left the final balance stays at
			// the 3000 opening payment.
			ClickEvent("Interest Rate Change");
			WhenShown(f => ButtonOf(f, "Yes") != null, f => ButtonOf(f, "Yes").PerformClick());
			Field<MenuItem>("menuItemDelete").PerformClick();
			Idle();
			Assert.Equal(1, study.Action.Rows.Count);
			Assert.Equal("Scenario 1, final balance: " + Money(3000), Field<Label>("labTotal").Text);
		}

		[Fact]
		public void PaymentDialogTurnsAPaymentIntoAMonthlyOne()
		{
			ClickEvent("Inital Balance");
			// The handler turns the payment into a monthly 100 and presses OK; ValidateChildren
			// first commits the edited controls.
			WhenShown(f => f is frmPropertiesActn_Payment, f =>
			{
				Field<ComboBox>(f, "cmbFrequencyType").SelectedValue = "Freq_EveryInterval";
				Field<ComboBox>(f, "cmbUnit").SelectedValue = 3;
				Field<TextBox>(f, "txtAmount").Text = "100";
				f.ValidateChildren();
				Field<Button>(f, "cmdOK").PerformClick();
			});
			Field<MenuItem>("menuItemProperties").PerformClick();
			Idle();
			string[] schedule = Schedule();
			// The payment now recurs in February and March; Frequency[2] is its row from the
			// constructor, now of the every-interval type.
			Assert.StartsWith("February 2023: Inital Balance ", schedule[1]);
			Assert.StartsWith("March 2023: Inital Balance ", schedule[2]);
			Assert.Equal("Freq_EveryInterval", study.Frequency[2].FrequencyType);
		}

		[Fact]
		public void InterestDialogRefusesApplyingMoreOftenThanCalculating()
		{
			bool keptOpen = false;
			object shownCalc = null, shownApply = null;
			ClickEvent("Interest Applied");
			WhenShown(f => f is frmPropertiesInterestCalc, f =>
			{
				shownCalc = Field<ComboBox>(f, "cmbCalc").SelectedValue;
				shownApply = Field<ComboBox>(f, "cmbApply").SelectedValue;
				// Annual calculation with monthly application is refused, so the dialog must stay
				// visible; making application annual too lets OK close it.
				Field<ComboBox>(f, "cmbCalc").SelectedValue = 4;
				f.ValidateChildren();
				Field<Button>(f, "cmdOK").PerformClick();
				keptOpen = f.Visible;
				Field<ComboBox>(f, "cmbApply").SelectedValue = 4;
				f.ValidateChildren();
				Field<Button>(f, "cmdOK").PerformClick();
			});
			Field<MenuItem>("menuItemProperties").PerformClick();
			Idle();
			// each group shows its own frequency row: calculated daily, applied monthly
			Assert.Equal(new object[] { 1, 3 }, new[] { shownCalc, shownApply });
			Assert.True(keptOpen);
			Assert.Equal("Interest: calculated annually, applied annually", Field<Infragistics.Win.Misc.UltraLabel>("ultraLabel1").Text);
			// Frequency[0] is the calculator's apply row, so its Unit becomes 4.
			Assert.Equal(4, study.Frequency[0].Unit);
		}

		[Fact]
		public void DrawnRatesBecomeRateChangesInTheStatement()
		{
			// a second scenario whose starting rate is set again every month
			StudyV1_0.ScenarioRow monthlyRow = study.Scenario.AddScenarioRow("Scenario 2", Jan1, new DateTime(2023, 3, 31), scenarioRow.Intcalc_PeriodicRow);
			study.Action.AddActionRow("Actn_InterestRateChange", "Monthly Rate", null, 0, 5.25, monthlyRow, Freq("Freq_EveryInterval", 3));
			using (frmScenario monthly = new frmScenario(study, lookups))
			{
				monthly.Initialise(monthlyRow, mapper);
				monthly.Show();
				// Both windows get the same stroke; the second window runs its own rebuild before
				// it is disposed, and Idle then rebuilds the first.
				Draw(form.graphEdit);
				Draw(monthly.graphEdit);
				monthly.OnApplicationIdle(null, EventArgs.Empty);
			}
			Idle();

			foreach (StudyV1_0.ScenarioRow row in new[] { scenarioRow, monthlyRow })
			{
				string rates = "";
				foreach (BrariRen.AccountCore.Action a in mapper.PullDataForScenarioRow(row).Actions)
					if (a is Actn_InterestRateChange)
						rates += " " + Math.Round(((Actn_InterestRateChange)a).InterestRate);
				Assert.Equal(" 8 2", rates);
			}
			Assert.Contains("Interest Rate Change", string.Join("", Schedule()));
		}

		/// <summary>A stroke at 8% over the first half of the graph, then at 2%.</summary>
		static void Draw(BrariRen.Drawing.GraphEdit graph)
		{
			Type control = typeof(Control);
			BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
			// Control's protected mouse handlers are invoked through reflection; the stroke starts
			// just inside the left margin and moves in 4-pixel steps to the right margin.
			control.GetMethod("OnMouseDown", bf).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 1, graph.MarginWidth + 1, 10, 0) });
			for (int x = graph.MarginWidth + 1; x < graph.ClientSize.Width - graph.MarginWidth; x += 4)
			{
				// The drawable height lies between the margins: a rate of 0 maps to the bottom
				// margin edge and yAxisMaxData to the top one, and points left of the middle take
				// 8, the rest 2.
				int y = (int)Math.Round((graph.ClientSize.Height - 2 * graph.MarginHeight) * (1 - (x < graph.ClientSize.Width / 2 ? 8 : 2) / graph.yAxisMaxData)) + graph.MarginHeight;
				control.GetMethod("OnMouseMove", bf).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 0, x, y, 0) });
			}
			control.GetMethod("OnMouseUp", bf).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 1, graph.Width - graph.MarginWidth, 10, 0) });
		}

		[Fact]
		public void UntickingAKindInItemsVisibleHidesIt()
		{
			Infragistics.Win.Misc.UltraDropDownButton itemsVisible = Field<Infragistics.Win.Misc.UltraDropDownButton>("ultraDropDownButton1");
			// Opens the dropdown, hides the Evt_InterestApply entry found by its type's hash code,
			// and closes the dropdown before the next rebuild.
			itemsVisible.PerformClick();
			Field<UserSettings>("m_xUserSettings").ActionVisibility.FindByTypeHashCode(typeof(Evt_InterestApply).GetHashCode()).VisibleOnScreen = false;
			itemsVisible.CloseUp();
			Idle();
			// With Interest Applied hidden, the rate change carries January's balance and months
			// with no visible event drop out.
			Assert.Equal(new string[] { "January 2023: Inital Balance Interest Rate Change=" + Money(3000.420591) }, Schedule());
		}
	}
}
