using System;

namespace BrariRen.Drawing
{
	/// <summary>
	/// Summary description for GraphRelativePoint.
	/// </summary>
	public class GraphRelativePoint
	{
		/// <summary>
		/// x value in graph relative terms
		/// </summary>
		public double xVal;

		/// <summary>
		/// y value in graph relative terms
		/// </summary>
		public double yVal;
		public GraphRelativePoint()
		{
		}

		/// <summary>
		/// Both values are fractions of the data area, 0 at the left or bottom and 1 at the right
		/// or top.
		/// </summary>
		public GraphRelativePoint(double x,double y)
		{
			xVal = x;
			yVal = y;
		}
		public override String ToString()
		{
			return String.Format("({0},{1})", xVal, yVal);
		}

	}
}
