/*
 * Loads a study from XML into the typed dataset, maps its tables and relations to the account
 * classes, and checks the mapper in both directions. The tests pull a scenario into objects, push
 * a new payment back into rows, follow row edits, delete, and let the graph adapter turn drawn
 * points into rate-change rows. The constructor loads the rows and accepts their changes. Map
 * builds the same mappings for the shared manager and for a second, fresh one.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using BrariRen.AccountCore;
using BrariRen.AccountUtil.Actions;
using BrariRen.AccountUtil.Frequencies;
using BrariRen.AccountUtil.InterestCalculators;
using BrariRen.Drawing;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class StudyMappingTests
	{
		// A study as StudyV1_0.WriteXml writes it: one scenario, its calculator (applied monthly,
		// calculated daily), an opening payment and a starting rate, each on a single date.
		const string Study = @"<?xml version=""1.0"" standalone=""yes""?>
<StudyV1_0 xmlns=""http://www.finance-study.example/StudyV1_0.xsd"">
  <Scenario><ScenarioID>0</ScenarioID><Name>Scenario 1</Name><StartDate>2026-01-01T00:00:00</StartDate><EndDate>2036-01-01T00:00:00</EndDate><IntcalcID>0</IntcalcID></Scenario>
  <Action><ActionID>0</ActionID><ActionType>Actn_Payment</ActionType><Name>Inital Balance</Name><GrossAmount>3000</GrossAmount><InterestRate>0</InterestRate><ScenarioID>0</ScenarioID><FrequencyID>2</FrequencyID></Action>
  <Action><ActionID>1</ActionID><ActionType>Actn_InterestRateChange</ActionType><Name>Starting Interest Rate</Name><GrossAmount>0</GrossAmount><InterestRate>5.25</InterestRate><ScenarioID>0</ScenarioID><FrequencyID>3</FrequencyID></Action>
  <Frequency><FrequencyID>0</FrequencyID><FrequencyType>Freq_EveryInterval</FrequencyType><StartDate>2026-01-01T00:00:00</StartDate><Count>1</Count><Alignment>0</Alignment><Unit>3</Unit></Frequency>
  <Frequency><FrequencyID>1</FrequencyID><FrequencyType>Freq_EveryInterval</FrequencyType><StartDate>2026-01-01T00:00:00</StartDate><Count>1</Count><Alignment>0</Alignment><Unit>1</Unit></Frequency>
  <Frequency><FrequencyID>2</FrequencyID><FrequencyType>Freq_SingleDate</FrequencyType><StartDate>2026-01-01T00:00:00</StartDate></Frequency>
  <Frequency><FrequencyID>3</FrequencyID><FrequencyType>Freq_SingleDate</FrequencyType><StartDate>2026-01-01T00:00:00</StartDate></Frequency>
  <Intcalc_Periodic><IntcalcID>0</IntcalcID><Apply_FrequencyID>0</Apply_FrequencyID><Calc_FrequencyID>1</Calc_FrequencyID></Intcalc_Periodic>
</StudyV1_0>";

		readonly StudyV1_0 data = new StudyV1_0();
		readonly MappingManagerStudy manager;

		/// <summary>
		/// ReadXml is given a temporary file that is deleted straight after; AcceptChanges marks
		/// the loaded rows unchanged, so rows a test adds are the only added ones.
		/// </summary>
		public StudyMappingTests()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, Study);
			data.ReadXml(path);
			File.Delete(path);
			data.AcceptChanges();
			manager = Map(data);
		}

		// the mappings frmMain.SetupDataMappings makes
		static MappingManagerStudy Map(StudyV1_0 data)
		{
			// A new manager on each call, so a second one holds none of the objects the first has
			// built and must create them from the rows.
			MappingManagerStudy m = new MappingManagerStudy();
			m.AddTableTypeMapping(data.Scenario, typeof(Scenario));
			m.AddReferenceProperties(data.Relations["ScenarioAction"], typeof(Scenario).GetProperty("Actions"), typeof(Actn_Payment).GetProperty("Account"));
			m.AddReferenceProperties(data.Relations["Intcalc_PeriodicScenario"], null, typeof(Scenario).GetProperty("InterestCalc"));
			foreach (Type t in new[] { typeof(BrariRen.AccountCore.Action), typeof(Actn_InterestRateChange), typeof(Actn_InterestCalc), typeof(Actn_Payment) })
				m.AddTableTypeMapping(data.Action, t);
			foreach (Type t in new[] { typeof(Frequency), typeof(Freq_EveryInterval), typeof(Freq_SingleDate), typeof(Freq_WorkingDays) })
				m.AddTableTypeMapping(data.Frequency, t);
			m.AddReferenceProperties(data.Relations["FrequencyAction"], null, typeof(BrariRen.AccountCore.Action).GetProperty("Frequency"));
			m.AddTableTypeMapping(data.Intcalc_Periodic, typeof(Intcalc_Periodic));
			m.AddReferenceProperties(data.Relations["FrequencyIntcalc_PeriodicApply"], null, typeof(Intcalc_Periodic).GetProperty("FrequencyApply"));
			m.AddReferenceProperties(data.Relations["FrequencyIntcalc_PeriodicCalc"], null, typeof(Intcalc_Periodic).GetProperty("FrequencyCalc"));
			return m;
		}

		[Fact]
		public void PullsAScenarioWithItsActionsFrequenciesAndCalculator()
		{
			// Actions come back in row order, the payment first and then the rate change; Unit 3
			// maps to Month and Unit 1 to Day on the calculator's frequencies.
			Scenario s = manager.PullDataForScenarioRow(data.Scenario[0]);

			Assert.Equal("Scenario 1", s.Name);
			Assert.Equal(new DateTime(2036, 1, 1), s.EndDate);
			Actn_Payment pay = Assert.IsType<Actn_Payment>(s.Actions[0]);
			Assert.Equal(3000.0, pay.GrossAmount);
			// The payment's Account is the same scenario object, set through the child-side
			// property given for the ScenarioAction relation.
			Assert.Same(s, pay.Account);
			Assert.Equal(new DateTime(2026, 1, 1), Assert.IsType<Freq_SingleDate>(pay.Frequency).StartDate);
			Actn_InterestRateChange rate = Assert.IsType<Actn_InterestRateChange>(s.Actions[1]);
			Assert.Equal(5.25, rate.InterestRate);
			Assert.IsType<Freq_SingleDate>(rate.Frequency);
			Intcalc_Periodic calc = Assert.IsType<Intcalc_Periodic>(s.InterestCalc);
			Assert.Equal(Freq_EveryInterval.INTERVALUNIT.Month, Assert.IsType<Freq_EveryInterval>(calc.FrequencyApply).Unit);
			Assert.Equal(Freq_EveryInterval.INTERVALUNIT.Day, Assert.IsType<Freq_EveryInterval>(calc.FrequencyCalc).Unit);
		}

		[Fact]
		public void PushedPaymentIsStoredByClassNameFollowsItsRowAndIsDeleted()
		{
			Scenario s = manager.PullDataForScenarioRow(data.Scenario[0]);
			Actn_Payment pay = new Actn_Payment();
			pay.Account = s;
			pay.GrossAmount = -40;
			pay.Frequency = new Freq_SingleDate(new DateTime(2027, 3, 1));
			s.Actions.Add(pay);
			// The frequency is pushed before the payment that refers to it; the payment's row then
			// stores its class name as ActionType and links to the new frequency row and the
			// scenario row.
			manager.PushData(pay.Frequency, false);
			manager.PushData(pay, false);

			StudyV1_0.ActionRow row = (StudyV1_0.ActionRow)manager.GetRowForObject(pay);
			Assert.Equal("Actn_Payment", row.ActionType);
			Assert.Equal("Freq_SingleDate", row.FrequencyRow.FrequencyType);
			Assert.Same(data.Scenario[0], row.ScenarioRow);

			object changed = null;
			// Editing the row must raise MappedObjectChanged with the payment and write the new
			// amount into the object.
			manager.MappedObjectChanged += (o, e) => changed = e.MappedObject;
			row.GrossAmount = -55;
			Assert.Same(pay, changed);
			Assert.Equal(-55.0, pay.GrossAmount);

			// another manager rebuilds the same classes from the rows
			Actn_Payment copy = Assert.IsType<Actn_Payment>(Map(data).PullDataForScenarioRow(data.Scenario[0]).Actions[2]);
			Assert.Equal(new DateTime(2027, 3, 1), Assert.IsType<Freq_SingleDate>(copy.Frequency).StartDate);

			// Deleting must detach the row and remove the payment from the scenario's action list.
			manager.DeleteData(pay);
			Assert.Equal(DataRowState.Detached, row.RowState);
			Assert.DoesNotContain(pay, s.Actions.Cast<object>());
		}

		[Fact]
		public void RefreshStatementTurnsGraphPointsIntoRateChanges()
		{
			Scenario s = manager.PullDataForScenarioRow(data.Scenario[0]);
			GraphEdit graph = new GraphEdit();
			// The axes span the scenario's ten years, so both points fall inside the graph.
			graph.xAxisMinData = s.StartDate;
			graph.xAxisMaxData = s.EndDate;
			graph.DataPoints = new ArrayList { new DataPoint(new DateTime(2026, 6, 1), 4.5), new DataPoint(new DateTime(2028, 1, 1), 6.0) };
			GraphAdapter adapter = new GraphAdapter(s, manager, graph);

			adapter.RefreshStatement();

			// the starting rate is moved to the first point; the second point gets a new action
			StudyV1_0.ActionRow[] rates = data.Scenario[0].GetActionRows().Where(r => r.ActionType == "Actn_InterestRateChange").ToArray();
			Assert.Equal(new[] { 4.5, 6.0 }, rates.Select(r => r.InterestRate));
			Assert.Equal(new[] { new DateTime(2026, 6, 1), new DateTime(2028, 1, 1) }, rates.Select(r => r.FrequencyRow.StartDate));
			Assert.Equal(3, s.Actions.Count);
			Assert.False(adapter.IsUpdatingStatement);
		}
	}
}
