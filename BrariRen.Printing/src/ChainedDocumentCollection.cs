using System;

namespace BrariRen.Printing
{
	/// <summary>
	/// A collection of IChainedDocument.
	/// </summary>
	public class ChainedDocumentCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ChainedDocumentCollection()
		{
		}

		/// <summary>
		/// Gets or sets the IChainedDocument at the given index in this collection.
		/// </summary>
		public IChainedDocument this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the underlying list holds an object that
				// does not implement IChainedDocument.
				return ((IChainedDocument)(base.List[index]) );
			}
			set
			{
				base.List[index] = value;
			}
		}

		/// <summary>
		/// Adds an IChainedDocument to the end of this collection.
		/// </summary>
		public int Add(IChainedDocument chainedDocument)
		{
			// Use the internal IList to add the object:
			return base.List.Add(chainedDocument);
		}

		/// <summary>
		/// Gets the index in this collection of the specified IChainedDocument, if it exists in the collection.
		/// </summary>
		public int IndexOf(IChainedDocument chainedDocument)
		{
			// Returns -1 when the document is not in the collection; comparison uses the
			// underlying list's equality, so a duplicate entry reports its first index.
			return base.List.IndexOf(chainedDocument);
		}
		
		/// <summary>
		/// Removes IChainedDocument from this collection
		/// </summary>
		public void Remove(IChainedDocument chainedDocument)
		{
			// Use the internal IList to remove the object:
			base.List.Remove(chainedDocument);
		}
	}
}
