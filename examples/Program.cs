/*
 * Command-line sample that runs one of three library demos, chosen by its single argument:
 * printing a chain of two text blocks, showing such a chain in a print preview dialog, or showing
 * an explorer bar on a form. TextBlock is the chained document. ChainBeginPrint resets its part
 * counter, and each ChainPrintPage call draws one framed part inside the rectangle it is handed,
 * then says through HasMorePages whether parts remain. Main returns 0 after a demo, and returns 1
 * after printing usage for any other input.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using BrariRen.Printing;
using Infragistics.Win.UltraWinExplorerBar;

namespace LibraryExamples
{
	/// <summary>
	/// A block of text printed over one or more pages, each page's part in a frame.
	/// </summary>
	class TextBlock : IChainedDocument
	{
		string name;
		/// <summary>
		/// pages is the number of parts to print, and page counts the parts drawn so far in the
		/// current print run.
		/// </summary>
		int pages, page;
		Font font = new Font("Arial", 14);

		public TextBlock(string name, int pages)
		{
			this.name = name;
			this.pages = pages;
		}

		public void ChainBeginPrint(PrintChainManager printChainManager, PrintEventArgs e)
		{
			// Resetting here lets a second print run of the same object start again at part 1.
			page = 0;
		}

		public Rectangle ChainPrintPage(PrintPageEventArgs e, Rectangle r)
		{
			page++;
			// Takes the full width but at most 150 units of height: a rectangle 600 high gives
			// 150, and one 100 high gives all 100.
			Rectangle used = new Rectangle(r.X, r.Y, r.Width, Math.Min(r.Height, 150));
			e.Graphics.DrawRectangle(Pens.Black, used);
			e.Graphics.DrawString(name + ", part " + page + " of " + pages, font, Brushes.Black, used.X + 10, used.Y + 10);
			// With pages = 2, the first call sets page 1 with HasMorePages true, and the second
			// sets page 2 with false. A pages value of 0 still draws one part, labelled "part 1 of
			// 0".
			e.HasMorePages = page < pages;
			return used;
		}

		public void ChainEndPrint(PrintEventArgs e) { }

		public void ChainQueryPageSettings(QueryPageSettingsEventArgs e) { }
	}

	class Program
	{
		/// <summary>Two blocks as one document; the second flows onto the page the first left.</summary>
		static PrintChainManager MakeChain(int pages)
		{
			PrintChainManager chain = new PrintChainManager();
			chain.DocumentName = "LibraryExamples";
			chain.Documents.Add(new TextBlock("First document", pages));
			chain.Documents.Add(new TextBlock("Second document", pages));
			return chain;
		}

		static void ShowExplorerBar()
		{
			UltraExplorerBar bar = new UltraExplorerBar();
			bar.Dock = DockStyle.Fill;
			UltraExplorerBarGroup tasks = new UltraExplorerBarGroup();
			tasks.Text = "Tasks";
			string[] keys = { "New", "-", "Open", "Save" };
			foreach (string key in keys)
			{
				UltraExplorerBarItem item = new UltraExplorerBarItem();
				item.Key = key;
				item.Text = key + " study";
				// The "-" entry still gets its Key and the text "- study".
				if (key == "-")
					item.Settings.Style = ItemStyle.Separator;
				tasks.Items.Add(item);
			}
			UltraExplorerBarGroup notes = new UltraExplorerBarGroup();
			notes.Text = "Notes";
			UltraExplorerBarContainerControl container = new UltraExplorerBarContainerControl();
			container.Height = 60;
			TextBox text = new TextBox();
			text.Multiline = true;
			text.Dock = DockStyle.Fill;
			text.Text = "A text box in the group's container.";
			container.Controls.Add(text);
			notes.Container = container;
			bar.Groups.AddRange(new UltraExplorerBarGroup[] { tasks, notes });
			// Clicks are only logged, by the item's Key.
			bar.ItemClick += delegate(object sender, ItemEventArgs e) { Console.WriteLine("ItemClick: " + e.Item.Key); };

			Form form = new Form();
			form.Text = "Explorer bar example";
			form.ClientSize = new Size(220, 300);
			form.Controls.Add(bar);
			Application.Run(form);
		}

		[STAThread]
		static int Main(string[] args)
		{
			// Any argument count other than one gives the empty string, which matches no case and
			// falls through to the usage message.
			string example = args.Length == 1 ? args[0] : "";
			switch (example)
			{
				case "chain":
					PrintChainManager chain = MakeChain(1);
					chain.Print();
					Console.WriteLine("Printed " + chain.PageNumber + " page(s) to " + chain.PrinterSettings.PrinterName);
					return 0;
				case "preview":
					BrariRen.Windows.Forms.PrintPreviewDialog dlg = new BrariRen.Windows.Forms.PrintPreviewDialog();
					dlg.Document = MakeChain(2);
					Application.Run(dlg);
					return 0;
				case "explorerbar":
					ShowExplorerBar();
					return 0;
			}
			Console.WriteLine("usage: LibraryExamples chain|preview|explorerbar");
			return 1;
		}
	}
}
