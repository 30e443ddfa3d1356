/*
 * Checks AxisView conversion between data values and graph positions for double and DateTime data.
 * Both axis kinds build labels and cache them until the data range changes. DataConverter is
 * checked for thinning relative points by a y step measured in data units.
 */
using System;
using System.Collections;
using System.Linq;
using BrariRen.Drawing;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class DrawingConversionTests
	{
		static AxisView Axis(double minGraph, double maxGraph, object minData, object maxData)
		{
			return new AxisView { AxisMinGraph = minGraph, AxisMaxGraph = maxGraph, AxisMinData = minData, AxisMaxData = maxData };
		}

		[Fact]
		public void ConvertsDoublesAndDatesBothWays()
		{
			// data to graph is offset by the graph minimum, graph to data is not (a distance)
			AxisView values = Axis(10, 110, 0.0, 50.0);
			// 20 is 40% of the data range 0..50; 40% of the graph width 100 is 40, plus the
			// minimum 10 gives 50.
			Assert.Equal(50.0, values.ConvertDataToGraph(20.0), 9);
			// 40 graph units are 40% of the width, so 40% of 50 = 20.
			Assert.Equal(20.0, (double)values.ConvertGraphToData(40), 9);

			DateTime start = new DateTime(2020, 1, 1);
			AxisView dates = Axis(0, 100, start, start.AddDays(10));
			// Two of ten days is 20% of the 0..100 graph width.
			Assert.Equal(20.0, dates.ConvertDataToGraph(start.AddDays(2)), 9);
			Assert.Equal(start.AddDays(5), dates.ConvertGraphToData(50));

			// Int data is neither double nor DateTime: graph to data gives null and data to graph
			// gives 0.
			AxisView other = Axis(0, 100, 0, 10);
			Assert.Null(other.ConvertGraphToData(50));
			Assert.Equal(0.0, other.ConvertDataToGraph(5));
		}

		[Fact]
		public void LabelsEachGraduationAndRebuildsAfterTheDataRangeChanges()
		{
			AxisView axis = Axis(0, 100, 0.0, 50.0);
			axis.Graduations = 3;
			AxisLabel[] labels = axis.GetLabels();
			// Three graduations split 0..100 into two gaps; the data labels run 0, 25, 50 across
			// 0..50.
			Assert.Equal(new[] { 0.0, 50.0, 100.0 }, labels.Select(l => l.Position));
			Assert.Equal(new[] { "0", "25", "50" }, labels.Select(l => l.Text));
			// Unchanged ranges return the cached array instance.
			Assert.Same(labels, axis.GetLabels());

			DateTime start = new DateTime(2020, 1, 1);
			axis.AxisMinData = start;
			axis.AxisMaxData = start.AddDays(10);
			Assert.Equal(start.AddDays(5).ToShortDateString(), axis.GetLabels()[1].Text);
		}

		[Fact]
		public void KeepsPointsOnlyAfterAFullYStepFurtherAlongX()
		{
			AxisView y = Axis(0, 100, 0.0, 1000.0);
			// The y axis maps 1000 data units to 100 graph units, so a step of 50 in data units is
			// 5 graph units.
			DataConverter converter = new DataConverter(new AxisView(), y, new DataConversionRules { yStepSize = 50 });
			ArrayList points = new ArrayList {
				new GraphRelativePoint(0, 0),
				new GraphRelativePoint(1, 4),	// 40 in data: under a step
				new GraphRelativePoint(2, 5),	// 50 from the last kept point
				new GraphRelativePoint(2, 20),	// not further along x
				new GraphRelativePoint(3, 0) };	// a full step down

			ArrayList kept = converter.Convert(points);

			Assert.Equal(new[] { 0.0, 2.0, 3.0 }, kept.Cast<GraphRelativePoint>().Select(p => p.xVal));
		}
	}
}
