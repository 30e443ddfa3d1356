/*
 * Holds one axis label: its text, its position as a fraction of the graph's width or height, and
 * whether it is drawn.
 */
using System;

namespace BrariRen.Drawing
{
	/// <summary>
	/// Summary description for AxisLabel.
	/// </summary>
	public class AxisLabel
	{
		public String	Text;
		public double	Position;
		public bool		Visible = true;

		public AxisLabel()
		{
		}
		
		public AxisLabel(String text,double position)
		{
			Text = text;
			Position = position;
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
