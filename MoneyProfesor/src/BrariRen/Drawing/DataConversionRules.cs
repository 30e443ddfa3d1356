namespace BrariRen.Drawing
{
    #region Using directives
    using System;
    using System.Collections;
    #endregion

    /* This class defines how a data point is plotted to a graph.
        * A point is only kept when it differs enough on the y axis from the
        * last kept point and lies further along the x axis.
        */
    /// <summary>
    ///     Class that defines the rules for converting data to points fit for a graph
    /// </summary>
    /// 
    /// <remarks>
    ///     Conversion rules can be applied by defining this class. This class keeps a point only when
    ///     its y distance from the last kept point is at least the step size.
    /// </remarks>
    public class DataConversionRules
    {
        #region Member Variables

        private double m_yStepSize = 0.5;

        #endregion //Member Variables
        
        #region Constructors
        /// <summary>
        ///     Default constructor
        /// </summary>
        public DataConversionRules() {}
        #endregion //Constructors

        #region Properties

        /// <summary>
        ///     Gets or sets the size of the step to be used when drawing the graph.
        /// </summary>
        /// <value>
        ///     Property to fetch or maintain the the size of the step used when drawing the graph.
        /// </value>
        public double yStepSize
        {
            get { return this.m_yStepSize; }
            set{ this.m_yStepSize = value; }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        ///     Method called by the graph for each data point when it is being converted.
        /// </summary>
        /// <param name="pt">
        ///     A graph point that needs to be added to the result.
        /// </param>
        /// <param name="dc">
        ///     Refers to the dataconveter class that deals with conversion and stores run time options such as stepping
        /// </param>
        /// <param name="resultArray">
        ///     ArrayList referring to the results that is iteratively built after each call to this method.
        /// </param>
        /// <seealso cref="BrariRen.Drawing.GraphRelativePoint">GraphRelativePoint</seealso>
        /// <seealso cref="BrariRen.Drawing.DataConverter">DataConverter</seealso>
        public virtual void ProcessSourcePoint(GraphRelativePoint pt, DataConverter dc, ArrayList resultArray)
        {
            // The first point is always kept; later points need both a y step and a larger x.
            bool result = false;
            if(resultArray.Count != 0)
            {
                GraphRelativePoint lastPoint = (GraphRelativePoint)resultArray[resultArray.Count-1];
                // The graph distance is turned into a data distance by converting it and removing
                // the axis minimum; with data 0..1000 on graph 0..100, a 5 unit gap is 50 in data.
                // This cast needs a double y axis.
                double distance = (double)dc.yAxis.ConvertGraphToData(Math.Abs(lastPoint.yVal-pt.yVal)) - (double)dc.yAxis.AxisMinData;
                // Comparison is to the last kept point, not the previous input, so a slow drift is
                // kept once it adds up to a full step.
                if(distance >= yStepSize  && pt.xVal > lastPoint.xVal)
                    result = true;

            }else{
                result = true;
            }

            if(result) {resultArray.Add(pt);}
        }
        #endregion //Methods
    }
}
