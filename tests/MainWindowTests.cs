/*
 * Drives the main window through its private fields and methods by reflection: windows are built
 * but not shown, OnLoad's post-check work is called directly, and tool clicks are raised on the
 * toolbars manager itself. Each test points the XDG data and config folders at its own temporary
 * folder and writes a study file there; Dispose restores the variables and deletes the folder.
 * Modal answers blocking windows from a timer on the message loop, running one step per new modal
 * form and collecting message box texts. The tests cover a refused key, opening and recent
 * studies, trial-limited saving and printing, settings kept between starts, and the new scenario
 * wizard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BrariRen.Licensing;
using BrariRen.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace MoneyProfesor.Tests
{
	// Every test starts behind the licence check: the main window is constructed as Main does,
	// never shown past OnLoad, and the code that runs after the check is called as OnLoad would.
	// They run alone, with the scenario window tests: they set the user data folders and answer
	// modal windows.
	[Collection("Scenario window")]
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// A new Guid per test instance, so no test reads another's settings or study.
		/// </summary>
		readonly string temp = Path.Combine(Path.GetTempPath(), "mp-main-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initializers run before the constructor body, so these hold the values from before
		/// this test changed them; Dispose puts them back, and a null removes the variable again.
		/// </summary>
		readonly string oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
		readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly ApplicationLicensing licence = new ApplicationLicensing(new Uri("http://www.brariren.example"), true);
		readonly string study;

		public MainWindowTests()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(temp, "data"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(temp, "config"));
			// Only set when null, so a value already set by another test is kept.
			if (BrariRen.Resources.SharedResources.ProjectNameSpace == null)
				BrariRen.Resources.SharedResources.ProjectNameSpace = "MoneyProfesor";
			// the one-scenario study of StudyMappingTests, with a second scenario on its calculator
			string xml = (string)typeof(StudyMappingTests).GetField("Study", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Directory.CreateDirectory(temp);
			study = Path.Combine(temp, "study.mps");
			// Inserts after each closing Scenario tag; the one-scenario study has one, so the file
			// gets exactly one extra scenario with ScenarioID 1, named Second, using IntcalcID 0.
			File.WriteAllText(study, xml.Replace("</Scenario>", "</Scenario><Scenario><ScenarioID>1</ScenarioID><Name>Second</Name><StartDate>2026-01-01T00:00:00</StartDate>"
				+ "<EndDate>2030-01-01T00:00:00</EndDate><IntcalcID>0</IntcalcID></Scenario>"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldData);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
			// Recursive, so the study and any settings written under data and config go with it.
			Directory.Delete(temp, true);
		}

		/// <summary>
		/// Walks up the base types because a private field is only found on the type that declares
		/// it; e.g. ShownMain's "pm" is declared on frmMain. Returns null both when no type
		/// declares the name and when the field holds null.
		/// </summary>
		static object Field(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (f != null)
					return f.GetValue(o);
			}
			return null;
		}

		// The main window as Main makes it; its splash is closed as OnActivated would.
		frmMain Main()
		{
			frmMain main = new frmMain(licence);
			((Form)Field(main, "Splash")).Dispose();
			// Mono's file dialog opens in the last folder it used, an earlier test's deleted one,
			// and then hangs on Open
			((OpenFileDialog)Field(main, "openFileDialog1")).InitialDirectory = temp;
			return main;
		}

		// The main window shown, its OnLoad doing what it does once the check has passed.
		class ShownMain : frmMain
		{
			public ShownMain(ApplicationLicensing licence) : base(licence) { }

			/// <summary>
			/// Replaces all of OnLoad, so neither the licence check nor base.OnLoad runs; Start
			/// invokes the Load handler itself.
			/// </summary>
			protected override void OnLoad(EventArgs e) { Start(this); }
		}

		// What OnLoad does once the check has passed: the Load event, then the settings.
		static PersistanceManager Start(frmMain main)
		{
			PersistanceManager pm = (PersistanceManager)Field(main, "pm");
			// Form_Load is non-public; it is invoked with the window as sender, before Deserialize
			// reads the saved settings.
			typeof(PersistanceManager).GetMethod("Form_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pm, new object[] { main, EventArgs.Empty });
			pm.Deserialize();
			return pm;
		}

		// A click on a tool, as the toolbars raise it.
		static void Click(frmMain main, string key, ListToolItem item = null)
		{
			// OnToolClick is protected; invoking it raises ToolClick as a real click would. item
			// is the chosen entry for a list tool such as MRU List, and null otherwise.
			typeof(UltraToolbarsManager).GetMethod("OnToolClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(main.ultraToolbarsManager1, new object[] { new ToolClickEventArgs(main.ultraToolbarsManager1.Tools[key], item) });
		}

		// Runs start, answering each modal window it opens, in turn, with the next step; returns
		// the message box texts seen.
		static List<string> Modal(Action start, params Action<Form>[] steps)
		{
			List<string> seen = new List<string>();
			int next = 0;
			Form last = null;
			// A Windows Forms timer ticks on the message loop, and a modal window runs its own
			// loop, so ticks still arrive while start() is blocked in one.
			using (Timer timer = new Timer()) {
				timer.Interval = 100;
				timer.Tick += delegate {
					foreach (Form f in Application.OpenForms)
						if (f.Modal && f.Visible && f != last && !f.InvokeRequired && next < steps.Length) {
							last = f;
							// The text is read before the step runs, since the step may close the
							// box.
							if (Field(f, "msgbox_text") != null)
								seen.Add((string)Field(f, "msgbox_text"));
							steps[next++](f);
							return;
						}
				};
				timer.Start();
				start();
			}
			// Fails when fewer modal windows appeared than there were steps.
			Assert.Equal(steps.Length, next);
			return seen;
		}

		// Clicked from the message loop, so a window the click opens is answered in turn.
		static Action<Form> Press(string text)
		{
			// Compares with '&' removed, so "&OK" matches "OK"; every button with that text is
			// clicked.
			return delegate (Form f) {
				foreach (Control c in f.Controls)
					if (c is Button && c.Text.Replace("&", "") == text)
						f.BeginInvoke((MethodInvoker)((Button)c).PerformClick);
			};
		}

		static Action<Form> Choose(string path)
		{
			return delegate (Form f) {
				// The modal form's private owner field holds the file dialog; its file name box is
				// filled and its open button pressed directly.
				object dialog = Field(f, "owner");
				((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
				((Button)Field(dialog, "openSaveButton")).PerformClick();
			};
		}

		[Fact]
		public void WithoutAValidKeyTheMainWindowClosesAfterTheSplashAndRegisteringRefusesTheKey()
		{
			// Show runs the real OnLoad and its check; the window ends disposed before appOptions
			// is ever set.
			frmMain main = new frmMain(licence);
			main.Show();
			Assert.True(main.IsDisposed);
			Assert.Null(Field(main, "appOptions"));

			using (frmRegister register = new frmRegister(licence)) {
				register.Show();
				register.Controls["textBoxKey"].Text = "ABCD-1234";
				// The OK step answers the message box reporting the refusal; the typed key is
				// still stored on the licence.
				List<string> seen = Modal(delegate { ((Button)register.Controls["buttonRegister"]).PerformClick(); }, Press("OK"));
				Assert.Equal("The key was refused by the licence server.", seen[0]);
				Assert.Equal("ABCD-1234", licence.Key);
				Assert.False(licence.IsKeyValid());
			}
		}

		[Fact]
		public void OpenShowsAWindowPerScenarioAndAMissingRecentStudyIsRemovedWithItsMessage()
		{
			using (frmMain main = Main()) {
				Modal(delegate { Click(main, "Open..."); }, Choose(study));
				Assert.Equal(new[] { "Scenario 1", "Second" }, Array.ConvertAll(main.MdiChildren, f => f.Text));
				ListTool recent = (ListTool)main.ultraToolbarsManager1.Tools["MRU List"];
				Assert.Equal(study, recent.ListToolItems[0].Key);
				Assert.True(main.ultraToolbarsManager1.Tools["Recent Studies"].SharedProps.Visible);

				File.Delete(study);
				// With the file deleted, choosing the recent entry shows a message naming the
				// path, removes the entry and hides the Recent Studies menu once the list is
				// empty.
				List<string> seen = Modal(delegate { Click(main, "MRU List", recent.ListToolItems[0]); }, Press("OK"));
				Assert.Contains(study, seen[0]);
				Assert.Equal(0, recent.ListToolItems.Count);
				Assert.False(main.ultraToolbarsManager1.Tools["Recent Studies"].SharedProps.Visible);
			}
		}

		[Fact]
		public void SaveAndPrintShowTheTrialMessageAndAChangedStudyAsksToSaveOnClose()
		{
			// Not in a using block: the final Exit disposes the window, which the last assertion
			// checks.
			frmMain main = Main();
			Modal(delegate { Click(main, "Open..."); }, Choose(study));
			string before = File.ReadAllText(study);
			StudyV1_0 data = (StudyV1_0)Field(main, "dataset1");
			data.Scenario[0].Name = "Changed";

			// Each of the four tools opens one message box, answered in turn; the study on disk
			// stays as it was.
			List<string> seen = Modal(delegate { foreach (string key in new[] { "Save", "Save As...", "Print", "Print Preview" }) Click(main, key); },
				Press("OK"), Press("OK"), Press("OK"), Press("OK"));
			Assert.All(seen, text => Assert.StartsWith("Sorry, the ", text));
			Assert.Equal(before, File.ReadAllText(study));

			// Reading Handle creates the window's handle if it has none yet.
			IntPtr handle = main.Handle;
			seen = Modal(delegate { Click(main, "Exit"); }, Press("Cancel"));
			Assert.Equal(new[] { "Save changes?" }, seen);
			Assert.False(main.IsDisposed);
			Modal(delegate { Click(main, "Exit"); }, Press("No"));
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void SettingsWrittenOnCloseAreReadOnTheNextStartUntilDefaultsAreRestored()
		{
			using (frmMain main = Main()) {
				PersistanceManager pm = Start(main);
				main.Size = new System.Drawing.Size(700, 500);
				main.Location = new System.Drawing.Point(50, 40);
				main.ultraToolbarsManager1.Toolbars["Standard"].Visible = false;
				Modal(delegate { Click(main, "Options..."); }, delegate (Form options) {
					((CheckBox)options.Controls["checkBoxWelcome"]).Checked = false;
					// Raises validation on the dialog's controls before OK is pressed.
					options.ValidateChildren();
					Press("OK")(options);
				});
				// Writes the settings now, as closing would; the next window reads them back
				// through ShownMain's OnLoad.
				pm.Serialize();
			}
			using (frmMain main = new ShownMain(licence)) {
				((Form)Field(main, "Splash")).Dispose();
				main.Show();
				Assert.Equal(new System.Drawing.Size(700, 500), main.Size);
				Assert.Equal(new System.Drawing.Point(50, 40), main.Location);
				Assert.False(main.ultraToolbarsManager1.Toolbars["Standard"].Visible);
				Assert.False(((RoamingOptions)Field(main, "appOptions")).Options[0].ShowWelcomeWizard);

				// Restore Defaults asks once the dialog has closed, then abandons the settings and
				// closes the window.
				IntPtr handle = main.Handle;
				// DoEvents runs pending messages while Modal's timer still exists, so the question
				// shown after the Options dialog closes is answered too.
				Modal(delegate { Click(main, "Options..."); Application.DoEvents(); }, Press("Restore Defaults"), Press("Yes"));
				Assert.True(main.IsDisposed);
			}
			using (frmMain main = Main()) {
				// Start reads settings again; after Restore Defaults the toolbar and welcome
				// option are back to their defaults.
				Start(main);
				Assert.True(main.ultraToolbarsManager1.Toolbars["Standard"].Visible);
				Assert.True(((RoamingOptions)Field(main, "appOptions")).Options[0].ShowWelcomeWizard);
			}
		}

		[Fact]
		public void NewScenarioWizardCommitsItsRowsOnFinishAndLeavesTheStudyUnchangedOnCancel()
		{
			using (frmMain main = Main()) {
				StudyV1_0 data = (StudyV1_0)Field(main, "dataset1");
				Modal(delegate { Click(main, "New Scenario"); }, delegate (Form wizard) {
					wizard.BeginInvoke((MethodInvoker)((Button)wizard.Controls.Find("cmdCancel", true)[0]).PerformClick);
				});
				// A zero sum means each of the four tables is still empty after Cancel.
				Assert.Equal(0, data.Scenario.Count + data.Action.Count + data.Frequency.Count + data.Intcalc_Periodic.Count);

				// each page is typed into while it shows, then Next moves on
				Action<string, string, string> finish = (name, balance, rate) => Modal(delegate { Click(main, "New Scenario"); }, delegate (Form wizard) {
					wizard.BeginInvoke((MethodInvoker)delegate {
						// Each pass clicks Next and then fills the field on the page it reaches:
						// name, then balance, then rate, then a fourth Next before Finish.
						foreach (string[] typed in new[] { new[] { "txtName", name }, new[] { "txtInitialBalance", balance }, new[] { "txtInterestRate", rate } }) {
							((Button)wizard.Controls.Find("cmdNext", true)[0]).PerformClick();
							wizard.Controls.Find(typed[0], true)[0].Text = typed[1];
							wizard.ValidateChildren();
						}
						((Button)wizard.Controls.Find("cmdNext", true)[0]).PerformClick();
						((Button)wizard.Controls.Find("cmdFinish", true)[0]).PerformClick();
					});
				});
				finish("Savings", "2500", "4.5");
				// a second run edits only its own new rows
				finish("Loan", "8250.5", "6.5");
				Assert.Equal("Savings", data.Scenario[0].Name);
				Assert.Equal(data.Scenario[0].StartDate.AddYears(10), data.Scenario[0].EndDate);
				StudyV1_0.ActionRow[] actions = data.Scenario[0].GetActionRows();
				// Ordinal order puts "Actn_InterestRateChange" before "Actn_Payment" ('I' before
				// 'P'), so the expected arrays below follow that order.
				Array.Sort(actions, (a, b) => string.CompareOrdinal(a.ActionType, b.ActionType));
				Assert.Equal(new[] { "Actn_InterestRateChange", "Actn_Payment" }, Array.ConvertAll(actions, a => a.ActionType));
				Assert.Equal(new[] { 4.5, 0 }, Array.ConvertAll(actions, a => a.InterestRate));
				Assert.Equal(new[] { 0, 2500.0 }, Array.ConvertAll(actions, a => a.GrossAmount));
				Assert.Equal(8, data.Frequency.Count);
				Assert.Equal(data.Intcalc_Periodic[0].IntcalcID, data.Scenario[0].IntcalcID);
				Assert.Equal("Loan", data.Scenario[1].Name);
				// Each row has one of the two values nonzero, so the sums give 6.5 + 0 and 0 +
				// 8250.5.
				Assert.Equal(new[] { 6.5, 8250.5 }, Array.ConvertAll(data.Scenario[1].GetActionRows(), a => a.InterestRate + a.GrossAmount));
				// Each finished run opens a window titled with its scenario's name.
				Assert.Equal(new[] { "Savings", "Loan" }, Array.ConvertAll(main.MdiChildren, f => f.Text));
			}
		}
	}
}
