using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using BrariRen.Printing;
using Xunit;

namespace MoneyProfesor.Tests
{
	// Mono throws InvalidPrinterException from Print() when no printer is installed, whatever the
	// PrintController, so the chain is driven through its protected overrides as Print() would.
	public class PrintChainManagerTests
	{
		class Chain : PrintChainManager
		{
			public int Run()
			{
				PrintEventArgs begin = new PrintEventArgs();
				OnBeginPrint(begin);
				if (begin.Cancel)
					return 0;
				PrintPageEventArgs e;
				do
				{
					e = new PrintPageEventArgs(null, new Rectangle(100, 100, 600, 1000), new Rectangle(0, 0, 800, 1200), null);
					OnPrintPage(e);
				} while (e.HasMorePages && !e.Cancel);
				OnEndPrint(new PrintEventArgs());
				return PageNumber;
			}
		}

		class Doc : IChainedDocument
		{
			public string Name; public int Height; public bool CancelAtBegin;
			public List<string> Log;
			public Rectangle Area;
			PrintChainManager manager;
			public void ChainBeginPrint(PrintChainManager m, PrintEventArgs e) { manager = m; Log.Add(Name + ".begin"); e.Cancel = CancelAtBegin; }
			public Rectangle ChainPrintPage(PrintPageEventArgs e, Rectangle r)
			{
				Area = r;
				Log.Add(Name + ".page" + manager.PageNumber);
				return Height == 0 ? Rectangle.Empty : new Rectangle(r.X, r.Y, r.Width, Height);
			}
			public void ChainEndPrint(PrintEventArgs e) { Log.Add(Name + ".end"); }
			public void ChainQueryPageSettings(QueryPageSettingsEventArgs e) { }
		}

		static Chain Make(List<string> log, Doc a, Doc b)
		{
			a.Name = "A"; b.Name = "B"; a.Log = b.Log = log;
			Chain chain = new Chain();
			chain.Documents.Add(a);
			chain.Documents.Add(b);
			chain.DocumentChanged += delegate { log.Add("changed:" + (chain.ActiveDocument as Doc).Name); };
			return chain;
		}

		[Theory]
		[InlineData(true, 300, 1, 401, 700)]	// flows below A, into the rest of the page
		[InlineData(false, 300, 2, 100, 1000)]	// FlowDocuments false: B starts a new page
		[InlineData(true, 0, 2, 100, 1000)]		// A used the whole page: B starts a new page
		public void ChainsTwoDocuments(bool flow, int heightA, int pages, int topB, int heightB)
		{
			List<string> log = new List<string>();
			Doc b = new Doc { Height = 200 };
			Chain chain = Make(log, new Doc { Height = heightA }, b);
			chain.FlowDocuments = flow;

			Assert.Equal(pages, chain.Run());
			Assert.Equal(new Rectangle(100, topB, 600, heightB), b.Area);
			Assert.Equal(new[] { "A.begin", "changed:A", "A.page1", "A.end", "B.begin", "changed:B",
				"B.page" + pages, "B.end", "changed:B" }, log);
		}

		[Fact]
		public void CancelFromADocumentStopsThePrint()
		{
			List<string> log = new List<string>();
			Chain chain = Make(log, new Doc { Height = 300 }, new Doc { Height = 200, CancelAtBegin = true });

			Assert.Equal(1, chain.Run());
			Assert.DoesNotContain("B.page1", log);
			Assert.Contains("A.end", log);

			// the first document cancels as printing begins: no page is printed
			log.Clear();
			chain = Make(log, new Doc { Height = 300, CancelAtBegin = true }, new Doc { Height = 200 });
			Assert.Equal(0, chain.Run());
			Assert.DoesNotContain("A.page1", log);
		}
	}
}
