using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;

namespace BrariRen.Printing
{
	/// <summary>
	/// The PrintChainManager class is used for coordinating printing from multiple IChainedDocument
    /// class objects. New objects can be added to the collection at runtime.
	/// </summary>
	[
	ToolboxItemFilter("System.Windows.Forms")
	]
	[ToolboxBitmap(typeof(PrintChainManager))]	
	public class PrintChainManager : System.Drawing.Printing.PrintDocument
	{
		/// <summary>
		/// Gets or sets whether the client objects are printed one immediately after the other (if the are able), or if each client
        /// object starts printing on a new page.
		/// </summary>
		[DefaultValue(true)]
		public bool FlowDocuments
		{
			get
			{
				return ( m_flowDocuments );
			}
			set
			{
				m_flowDocuments = value;
			}
		}

		/// <summary>
		/// Gets the current active document that is being printed.
		/// </summary>
		[Browsable(false)]
		public IChainedDocument ActiveDocument
		{
			get
			{
				return ( m_activeDocument );
			}
		}

		/// <summary>
		/// Gets the page number being printed.
		/// </summary>
		/// <remarks>
        /// The page number returned by this property pertains to the number of pages that have been printed whith this class instance
        /// as the printing container.
		/// </remarks>
		[Browsable(false)]
		public int PageNumber
		{
			get
			{
				return( m_pageCount );
			}
		}

		/// <summary>
		/// Gets a collection of objects that implement the IChainedDocument interface.
		/// </summary>
		[Browsable(false)]
		public ChainedDocumentCollection Documents
		{
			get
			{
				return( m_chainedDocuments );
			}
		}

		#region Private Fields
		private IChainedDocument m_activeDocument = null;
		private int m_activeDocumentIndex = 0;
		private int m_pageCount = 0;
		private System.ComponentModel.Container components = null;
		ChainedDocumentCollection m_chainedDocuments = new ChainedDocumentCollection();
		private bool m_flowDocuments = true;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor to be used the Container is know.
		/// </summary>
		/// <param name="container">Container in which new instance of the PrintChainedManager will be placed.</param>
		public PrintChainManager(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitMemberVariables();
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PrintChainManager()
		{
			InitMemberVariables();
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		private void InitMemberVariables()
		{
			m_activeDocument = null;
			// Starts at -1 so the first InitAnotherChainedDocument call increments it to 0 and
			// selects the first document.
			m_activeDocumentIndex = -1;
			m_pageCount = 0;
		}

		#region Private Members
		private void InitAnotherChainedDocument(ref bool flowNextDocument, ref bool anotherDocument, 
            ref bool cancel)
		{

			// Ends the current document before advancing, so each document always receives
			// ChainEndPrint before the next one receives ChainBeginPrint.
			PrintEventArgs printArgs;

			if( m_activeDocument != null )
			{
				printArgs = new PrintEventArgs();
				m_activeDocument.ChainEndPrint( printArgs );
				// Cancel flags are OR-ed, so a cancel requested by either the ending or the
				// starting document is never lost.
				cancel |= printArgs.Cancel;
			}

			// Start to gather the next document to print:

			bool haveMore = false;

			// After the last document the index moves past the end and the previous document stays
			// as ActiveDocument, although it has already ended.
			m_activeDocumentIndex++;

			// Check to see if there are anymore documents to print:
			if( m_activeDocumentIndex < m_chainedDocuments.Count )
			{
				// Set the cuttent document and raise the ChainBeginPrint event:
				m_activeDocument = m_chainedDocuments[m_activeDocumentIndex];
				haveMore = true;
				printArgs = new PrintEventArgs();
				m_activeDocument.ChainBeginPrint( this, printArgs );
				cancel |= printArgs.Cancel;
			}

			// Rasie our own change event:

			EventArgs e = new EventArgs();

			if( DocumentChanged != null )
			{
				// Raised on every advance, including the final one where no further document
				// exists.
				DocumentChanged( this, e );
			}
			
			// Flowing into the current page is only requested when another document exists and
			// flowing is enabled.
			flowNextDocument = haveMore && m_flowDocuments;
			anotherDocument = haveMore;
			
		}
		#endregion

		#region Subclassing Members
		/// <summary>
		/// Occurs when the next document in this collection is started being printed.
		/// </summary>
		public event EventHandler DocumentChanged;

		/// <summary>
		/// Raises the BeginPrint event.
		/// </summary>
		/// <remarks>
		/// The OnBeginPrint method also allows derived classes to handle the event without
		/// attaching a delegate. This is the preferred technique for handling the event
		/// in a derived class.  OnBeginPrint in the parent class must be called so that any delegates on this
		/// event are called.
		/// </remarks>
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			// Resets the index and page count so that printing the same instance again starts from
			// the first document and page 1.
			InitMemberVariables();
				
			base.OnBeginPrint(e);

			bool flowNextDocument = false;
			bool anotherDocument = false;
			bool cancel = false;

			// Activates the first document before any page is printed; with an empty collection
			// the active document stays null and pages print nothing from the chain.
			InitAnotherChainedDocument( ref flowNextDocument, ref anotherDocument, ref cancel );
			e.Cancel |= cancel;
		}

		/// <summary>
		/// Raises the EndPrint event.
		/// </summary>
		/// <remarks>
		/// The OnEndPrint method also allows derived classes to handle the event without
		/// attaching a delegate. This is the preferred technique for handling the event
		/// in a derived class.  OnEndPrint in the parent class must be called so that any delegates on this
		/// event are called.
		/// </remarks>
		protected override void OnEndPrint(PrintEventArgs e)
		{
			// A print stopped early (cancelled) still ends the document it was on; one that ran to
			// the end has already ended its last document.
			if( m_activeDocument != null && m_activeDocumentIndex < m_chainedDocuments.Count )
			{
				m_activeDocument.ChainEndPrint( new PrintEventArgs() );
			}
			base.OnEndPrint(e);
		}

		/// <summary>
		/// Raises the PrintPage event.
		/// </summary>
		/// <remarks>
		/// The OnPrintPage method also allows derived classes to handle the event without
		/// attaching a delegate. This is the preferred technique for handling the event
        /// in a derived class.  OnPrintPage in the parent class must be called so that any delegates on this
		/// event are called.
		/// </remarks>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			/// The OnPrintePage raise by this class when overridden calls the ChainPrintPage
			/// routines of the registered clients.  The printing logic is as follows:
			/// 1.   Get the MarginBounds from the PrintPageEventArgs.  These value are used for the
			///      initial printing area.
			/// 2.   The active document prints into the MarginBounds through the
			///      ChainPrintPage method, which returns the area it used and sets
			///      HasMorePages of the PrintPageEventArgs if it has more to print.
			/// 3.   If the returned area is not empty, it becomes the used area of the page.
			/// 4.   If the active document HasMorePages property is false:
			///		 a.   Move on to the next document to print (if one is available).
			///       b.   If the m_flowDocuments class member is true and there is
			///            vertical space left on the page, the next document prints
			///            into the remaining area of the page within this same event.
			///       c.   If the m_flowDocoments member if false, or if no space is left
			///            on the page, then set the HasMorePages property to true so
			///            that the next document starts on a new page.
			/// 5.   If a flowed document indicates that it HasMorePages, stop flowing
			///      and leave the HasMorePages member true.

			Rectangle r = e.MarginBounds; //Start with the margin bounds.
			Rectangle usedArea = Rectangle.Empty; 
			bool flowNextDocument = false;
			bool haveMore = e.HasMorePages;
			bool cancel = false;

			// raise the page count:
			m_pageCount++;

			// Call the client OnPrintPage method:
			if( m_activeDocument != null )
			{
				// The first document on a page always gets the full margin bounds.
				usedArea = m_activeDocument.ChainPrintPage( e, e.MarginBounds );
			}

			// If the document indicated a change, use the new boundries:
			if( usedArea != Rectangle.Empty )
			{
				// An empty return keeps the full margin bounds, so usedHeight then equals the
				// whole margin height and nothing can flow onto this page.
				r = usedArea;
			}

			// Put the rest of the active boundry printing area in our boundry area:

			int usedHeight = r.Height;

			// Call the base OnPrintPage method:
			base.OnPrintPage(e);

			// If the print chained client doesn not have any more to print,
			// move on to another document.
			if( !e.HasMorePages )
			{

				//
				// Place the remainder of the page in the test area for checking if
				// another document in the chain will fit.
				// 

				InitAnotherChainedDocument( ref flowNextDocument, ref haveMore, ref cancel );

				// Only sets HasMorePages to true here; the flow loop below may reset it to false
				// to print the next document on this page.
				if( haveMore )
				{
					e.HasMorePages = haveMore;
				}

				e.Cancel |= cancel;

				// Do an OnPrintPage Loop if the new active documents will fit on this
				// page and it was specified to flow the documents together:
				while( flowNextDocument && !e.Cancel )
				{
					Rectangle flowBounds;

					if( m_flowDocuments )
					{
						// With 1000 units of margin height and 600 used, the next document
						// receives a 400 unit high band starting below the previous area.
						if( usedHeight < e.MarginBounds.Height )
						{
							flowBounds = new Rectangle( e.MarginBounds.Left,
								r.Bottom + 1, 
								e.MarginBounds.Width, 
								e.MarginBounds.Height - usedHeight);

							// Cleared so the flowed document's own HasMorePages result is not
							// mistaken for the previous document's.
							e.HasMorePages = false;

							r = m_activeDocument.ChainPrintPage( e, flowBounds );
							// As for the first document, an empty return means the whole band was used.
							if( r == Rectangle.Empty )
							{
								r = flowBounds;
							}

							// The returned height accumulates regardless of where the returned
							// rectangle lies, so a document must return only the area it actually
							// used.
							usedHeight += r.Height;

							if( e.HasMorePages )
							{
								// The flowed document continues on the next page, so HasMorePages
								// stays true and the loop ends.
								flowNextDocument = false;
								continue;
							}

							InitAnotherChainedDocument( ref flowNextDocument, ref haveMore, ref cancel );

							e.HasMorePages = haveMore;
							e.Cancel |= cancel;
							continue;
						}
					}

					// Reached when flowing is disabled or the page is full: the next document
					// starts on a new page.
					e.HasMorePages = true;
					flowNextDocument = false;
				}
			}
		}

		/// <summary>
		/// Raises the QueryPageSettings event.
		/// </summary>
		/// <remarks>
		/// The OnQueryPageSettings method also allows derived classes to handle the event without
		/// attaching a delegate.  This is the preferred test technique for handling the event
		/// in a derived class.  OnQueryPageSettings in the parent class must be called so that any delegates on this
		/// event are called.
		/// </remarks>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			//
			// Let the active document adjust the page settings, then call the base method.
			// 

			if( m_activeDocument != null )
			{
				// The active document adjusts settings first, so handlers of QueryPageSettings see
				// its changes.
				m_activeDocument.ChainQueryPageSettings(e);
			}

			base.OnQueryPageSettings (e);
		}
		#endregion

	}
}
