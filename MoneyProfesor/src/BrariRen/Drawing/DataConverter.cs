namespace BrariRen.Drawing
{
    #region Using directives
    using System;
    using System.Collections;
    #endregion

    /// <summary>
    ///     Class representing an object that converts data to graph points.
    /// </summary>
    public class DataConverter
    {
        private AxisView m_xAxis;
        private AxisView m_yAxis;
        private DataConversionRules m_rules;

        /// <summary>
        ///     Constructor initializing the references to the X and Y axis and corresponding conversion rules.
        /// </summary>
        /// <param name="xAxis">
        ///     AxisView object that represents the X axis
        /// </param>
        /// <param name="yAxis">
        ///     AxisView object that represents the Y axis
        /// </param>
        /// <param name="rules">
        ///     Rules that decide which points are kept
        /// </param>
        public DataConverter(AxisView xAxis, AxisView yAxis, DataConversionRules rules)
        {
            m_xAxis = xAxis;
            m_yAxis = yAxis;
            m_rules = rules;
        }

        #region Properties

        /// <summary>
        ///     xAxis property
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the x axis
        /// </value>
        public AxisView xAxis
        {
            get{	return m_xAxis;	}
            // The converter keeps the axis objects themselves, so later changes to them affect
            // every conversion.
            set{	m_xAxis = value;}
        }

        /// <summary>
        ///     yAxis property
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the y axis
        /// </value>
        public AxisView yAxis
        {
            get{ return m_yAxis; }
            set{ m_yAxis = value; }
        }

        /// <summary>
        ///     Gets or sets the rules that define the data conversion.
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the rules that decide data conversion policy.
        /// </value>
        public DataConversionRules Rules
        {
            get {return m_rules;}
            set { m_rules = value;}
        }

        #endregion

        #region ConvertMethods
        /// <summary>
        ///     Converts a series of data points to graph points based on the supplied axis and conversion rules.
        /// </summary>
        /// <param name="graphPointArray">
        ///     The points to convert.
        /// </param>
        /// <returns>
        ///     Returns an ArrayList of converted graph points.
        /// </returns>
        public virtual ArrayList Convert(ArrayList graphPointArray)
        {
            ArrayList result = new ArrayList();
            // Each element must be a GraphRelativePoint or the cast in the loop throws; input
            // order matters because rules compare against the last kept point.
            foreach(GraphRelativePoint pt in graphPointArray)
            {
                // Rules must be set, or this throws on the first point; an empty input returns an
                // empty list.
                Rules.ProcessSourcePoint(pt,this,result);
            }
            return result;
        }

        #endregion
    }
}
