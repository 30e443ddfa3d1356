using System;

namespace BrariRen.Drawing
{
	/// <summary>
	/// Object which represents a single x,y(date,value) point on the graph.
	/// </summary>
	public class DataPoint : IComparable
	{
		public DateTime	 dateXval;
		public double	 dblYval;

		public DataPoint()
		{}

		public DataPoint(DateTime x,double y)
		{
			dateXval = x;
			dblYval = y;
		}

		public override String ToString()
		{
			return String.Format("({0},{1})", dateXval, dblYval);
		}

		// IComparable
		public int CompareTo(object obj)
		{
			// Check type
			if (obj is DataPoint)
			{
				// Ordering is by date only. Two points on the same date compare equal, so
				// ArrayList.Sort may leave them in either order. Null or any other type throws.
				DataPoint comp = (DataPoint)obj;

				// Just compare dates
				return this.dateXval.CompareTo(comp.dateXval);
			}
			else
				throw new ArgumentException("object is not a DataPoint");

		}
	}
}
