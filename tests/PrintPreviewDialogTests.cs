/*
 * Drives the preview dialog with a three-page document and checks its status bar, its Back and
 * Forward toolbar items, the three-page layout and the zoom box. The document's handlers count
 * pages. The test pumps messages until the first page is reported, then clicks items found by
 * their text. It reads two private fields of the dialog through reflection.
 */
using System.Drawing.Printing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class PrintPreviewDialogTests
	{
		/// <summary>
		/// Depth-first search of the control tree for a tool strip item with the given text. Items
		/// are checked one dropdown level deep, and the first match wins; returns null when nothing
		/// matches.
		/// </summary>
		static ToolStripItem Find(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				ToolStrip strip = c as ToolStrip;
				if (strip != null)
					foreach (ToolStripItem item in strip.Items)
					{
						if (item.Text == text) return item;
						ToolStripDropDownItem dd = item as ToolStripDropDownItem;
						if (dd != null)
							foreach (ToolStripItem sub in dd.DropDownItems)
								if (sub.Text == text) return sub;
					}
				ToolStripItem found = Find(c, text);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void PreviewsThreePagesAndPagesThroughThemWithTheToolbar()
		{
			int page = 0;
			PrintDocument doc = new PrintDocument();
			// Resetting on BeginPrint lets every rendering of the document start again from page
			// one.
			doc.BeginPrint += delegate { page = 0; };
			// Page 1 gives 1 < 3, so more pages follow, and page 2 likewise; page 3 gives 3 < 3,
			// so there are exactly three pages.
			doc.PrintPage += delegate(object s, PrintPageEventArgs e) { e.HasMorePages = ++page < 3; };
			using (BrariRen.Windows.Forms.PrintPreviewDialog dlg = new BrariRen.Windows.Forms.PrintPreviewDialog())
			{
				dlg.Document = doc;
				dlg.Show();
				UltraStatusBar status = null;
				foreach (Control c in dlg.Controls)
					if (c is UltraStatusBar) status = (UltraStatusBar)c;
				// Allows up to 100 passes of 20 ms, about two seconds, for the dialog to render
				// and report the first page; the assertions below fail if it never does.
				for (int i = 0; i < 100 && status.Text != "Page 1 of 3"; i++)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
				ToolStripItem back = Find(dlg, "Back"), forward = Find(dlg, "Forward");
				Assert.Equal("Page 1 of 3", status.Text);
				Assert.False(back.Enabled);
				Assert.True(forward.Enabled);

				forward.PerformClick();
				Assert.Equal("Page 2 of 3", status.Text);
				Assert.True(back.Enabled);
				back.PerformClick();
				Assert.Equal("Page 1 of 3", status.Text);

				// Three pages side by side: all of them show, so there is nothing to go forward to.
				Find(dlg, "Three Pages").PerformClick();
				Assert.False(forward.Enabled);

				// a zoom box with no item chosen keeps the zoom
				BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
				// The fields are read by name, so renaming them in the dialog makes GetField
				// return null and the test throw.
				PrintPreviewControl preview = (PrintPreviewControl)dlg.GetType().GetField("printPreviewControl1", bf).GetValue(dlg);
				double zoom = preview.Zoom;
				UltraToolbarsManager toolbars = (UltraToolbarsManager)dlg.GetType().GetField("toolbarsManager1", bf).GetValue(dlg);
				((ComboBoxTool)toolbars.Tools["Zoom"]).SelectedIndex = -1;
				Assert.Equal(zoom, preview.Zoom);
				dlg.Close();
			}
		}
	}
}
