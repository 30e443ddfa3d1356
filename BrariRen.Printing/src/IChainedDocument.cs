using System.Drawing;
using System.Drawing.Printing;

namespace BrariRen.Printing
{
	/// <summary>
	/// The interface defines method required so that the PrintChainManager
	/// class knows how to print and query the user class that implemenets
	/// it.
	/// </summary>
	public interface IChainedDocument
	{
		/// <summary>
		/// Called at the beginning of print for this client to be queued up for
		/// printing.
		/// </summary>
		/// <param name="printChainManager"> The PrintChainManager object that manages
		/// the print sequence.</param>
        /// <param name="e">PrintEventArgs associated with the chained manager.</param>
		void ChainBeginPrint( PrintChainManager printChainManager, 
            PrintEventArgs e );

		/// <summary>
		/// Called to print an indicated section into a rectangle containing the recommended page bounds.
		/// </summary>
		/// <param name="e">PrintPage event args containing printing coordinates and parameters.</param>
		/// <param name="r">Printing area bounds.</param>
		/// <returns>Area used for printing.</returns>
		Rectangle ChainPrintPage( PrintPageEventArgs e, Rectangle r );

		/// <summary>
		/// Called at end of printing so that the client can clean up and do any
		/// additional printing that is desired.
		/// </summary>
		/// <param name="e">PrintEventArgs associated with the chained manager.</param>
		void ChainEndPrint ( PrintEventArgs e );

		/// <summary>
		/// Called to determine settings for this page through the PrintChainManager.
		/// </summary>
		/// <param name="e">Page settings event args for this page.</param>
		void ChainQueryPageSettings( QueryPageSettingsEventArgs e );
	}
}
