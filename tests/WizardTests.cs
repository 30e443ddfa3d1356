/*
 * Drives wizard forms by clicking their protected buttons through small subclasses, and checks the
 * selected tab, the heading, the Finish button and the dialog result. The welcome test also finds
 * a checkbox by walking all controls. It then checks that the checkbox's value reaches the roaming
 * options and survives a cancelled options window.
 */
using System.Windows.Forms;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class WizardTests
	{
		// Reaches the base's protected buttons the way a user clicks them.
		private class TestWizard : frmWizardTest
		{
			/// <summary>
			/// Each member clicks or reads a protected control of the base, so the test goes
			/// through the same handlers a user's click would.
			/// </summary>
			public void Next() { cmdNext.PerformClick(); }
			public void Back() { cmdBack.PerformClick(); }
			public void Finish() { cmdFinish.PerformClick(); }
			public int SelectedIndex { get { return ultraTabControl1.SelectedTab.Index; } }
			public bool FinishEnabled { get { return cmdFinish.Enabled; } }
		}

		private class OneStepWizard : frmWizardBase
		{
			/// <summary>
			/// One tab added at construction gives a wizard whose start page, single step and
			/// finish page can be walked.
			/// </summary>
			public OneStepWizard() { ultraTabControl1.Tabs.Add("Only", "Only step"); }
			public void Next() { cmdNext.PerformClick(); }
			public bool FinishEnabled { get { return cmdFinish.Enabled; } }
		}

		[Fact]
		public void NextAndBackWalkTheTabsThroughStartAndFinishPages()
		{
			using (TestWizard wizard = new TestWizard())
			{
				wizard.Show();
				Assert.False(wizard.FinishEnabled);

				// From the start page, Next shows tab 0; Back from tab 1 returns to it with its
				// heading restored.
				wizard.Next();
				Assert.Equal(0, wizard.SelectedIndex);
				Assert.Equal("This is the first heading", wizard.Heading);
				wizard.Next();
				Assert.Equal(1, wizard.SelectedIndex);
				wizard.Back();
				Assert.Equal(0, wizard.SelectedIndex);
				Assert.Equal("This is the first heading", wizard.Heading);
				wizard.Next();
				wizard.Next();
				Assert.Equal(2, wizard.SelectedIndex);

				// Next on the last tab shows the finish page; Back returns to the last tab.
				wizard.Next();
				// Finish is enabled on the finish page; Back from there shows the third tab again
				// with no dialog result yet.
				Assert.True(wizard.FinishEnabled);
				wizard.Back();
				Assert.Equal(2, wizard.SelectedIndex);
				Assert.Equal("This is the third heading", wizard.Heading);
				Assert.Equal(DialogResult.None, wizard.DialogResult);

				// Finish, in Next's place on the finish page, closes the wizard with OK.
				wizard.Next();
				// Next has first returned to the finish page, where Finish is enabled.
				wizard.Finish();
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
		}

		[Fact]
		public void NextOnTheStartPageOfAOneStepWizardShowsThatStepBeforeTheFinishPage()
		{
			using (OneStepWizard wizard = new OneStepWizard())
			{
				wizard.Show();
				// The first Next leaves the start page for the only step, not the finish page; the
				// second Next reaches finish.
				wizard.Next();
				Assert.False(wizard.FinishEnabled);
				wizard.Next();
				Assert.True(wizard.FinishEnabled);
			}
		}

		[Fact]
		public void WelcomeCheckBoxWritesTheShowWelcomeWizardOptionAndOptionsCancelKeepsIt()
		{
			using (WelcomeWizard wizard = new WelcomeWizard())
			{
				// Adds the options row the checkbox's value is written to and read back from.
				wizard._roamingOptions.Options.AddOptionsRow(true);
				wizard.Show();
				CheckBox always = null;
				foreach (Control c in AllControls(wizard))
					if (c is CheckBox && c.Text.StartsWith("Always show this"))
						always = (CheckBox)c;

				always.Checked = false;
				// After ValidateChildren the option row must read false and ChkFinish must be
				// checked.
				wizard.ValidateChildren();
				Assert.False(wizard._roamingOptions.Options[0].ShowWelcomeWizard);
				Assert.True(wizard.ChkFinish.Checked);

				// a finished wizard's choice stands when Options is cancelled untouched
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				// The options window gets null and the wizard's options; cancelling it without
				// edits must leave the option false.
				using (frmOptions options = new frmOptions(null))
				{
					options.Options = wizard._roamingOptions;
					options.Show();
					options.DialogResult = DialogResult.Cancel;
					options.Close();
				}
				Assert.False(wizard._roamingOptions.Options[0].ShowWelcomeWizard);
			}
		}

		/// <summary>
		/// Yields every descendant depth-first, each parent before its children, so nested
		/// checkboxes are reached.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control child in AllControls(c))
					yield return child;
			}
		}
	}
}
