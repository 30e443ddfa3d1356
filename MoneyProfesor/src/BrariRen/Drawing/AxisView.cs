namespace BrariRen.Drawing
{
	#region Using directives

	using System;

	#endregion

    /// <summary>
    /// Class that encompasses all the properties and methods required to represent an axis, i.e. x or y.
    /// </summary>
    public class AxisView
    {
        #region AXIS

        /// <summary>
        ///     Represents two types of axis on a graph, either the x axis or the y axis.
        /// </summary>
        public enum AXIS { XAXIS = 1, YAXIS };

        #endregion //AXIS

        #region Member Variables

        /// <summary>
        /// Defaults to the X axis and five graduations until a caller sets otherwise.
        /// </summary>
        private AXIS m_axisType = AXIS.XAXIS;
        private double m_axisMinGraph;
        private object m_axisMinData;
        private double m_axisMaxGraph;
        private object m_axisMaxData;
        private int m_graduations = 5;
        private AxisLabel[] m_labels;

        #endregion //Member Variables

        #region Constructors

        // Default Constructor
        public AxisView() {}

        /// <summary>
        ///     Constructor for AxisView
        /// </summary>
        /// <param name="axistype">
        ///     Parameter to specify whether the axis is to be the X or Y axis.
        /// </param>
        public AxisView(AXIS axistype)
        {
            m_axisType = axistype;
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        ///     Gets/Sets whether the axis is the X or Y Axis
        /// </summary>
        /// <value>
        ///     Gets or sets which axis is to be defined
        /// </value>
        public AXIS AxisType
        {
            get { return this.m_axisType; }
            set{ this.m_axisType = value; }
        }

        /// <summary>
        ///     Gets or sets the location of where the start of graph, in graph units, of the axis.
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the minimum value on the axis in graph units
        /// </value>
        public double AxisMinGraph
        {
            // Changing the graph range does not clear cached labels, unlike the data range
            // setters; call Invalidate after changing it.
            get { return this.m_axisMinGraph; }
            set{ this.m_axisMinGraph = value; }
        }
        
        /// <summary>
        ///     Gets or sets the minimum value on the axis in data units
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the minimum value on the axis in data units
        /// </value>
        public object AxisMinData
        {
            get { return this.m_axisMinData; }
            set
            {
                this.m_axisMinData = value;
                this.Invalidate();
            }
        }

        /// <summary>
        ///     Gets or sets the location of where the end of graph, in graph units, of the axis.
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the maximum value on the axis in graph units
        /// </value>
        public double AxisMaxGraph
        {
            get { return this.m_axisMaxGraph; }
            set { this.m_axisMaxGraph = value; }
        }

        /// <summary>
        ///     Gets or sets the maximum value on the axis in data units
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the maximum value on the axis in data units
        /// </value>
        public object AxisMaxData
        {
            get { return this.m_axisMaxData; }
            set
            {
                this.m_axisMaxData = value;
                this.Invalidate();
            }
        }


        /// <summary>
        ///     Gets or sets the no of graduations on the axis
        /// </summary>
        /// <value>
        ///     Used by clients to fetch or maintain the no of graduations on the axis
        /// </value>
        public int Graduations
        {
            // The label array is sized from this count, so it is dropped here to be rebuilt at the
            // new size.
            get { return m_graduations; }
            set
            {
                m_graduations = value;
                m_labels = null;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        ///     Method that converts graph units to data values by linear interpolation.
        /// </summary>
        /// <param name="dblGraph">
        ///     A double precision float value in graph units.
        /// </param>
        /// <returns>
        ///     An object, either a DateTime or a double value, whichever type the data represents.
        /// </returns>
        /// <seealso cref="BrariRen.Drawing.AxisView.ConvertDataToGraph"/>
        public object ConvertGraphToData(double dblGraph)
        {
            // Only DateTime and double data ranges are handled; any other type returns null, and a
            // null maximum throws here.
            if (m_axisMaxData.GetType() == typeof(DateTime))
            {
                TimeSpan totalDateRange = (DateTime)m_axisMaxData - (DateTime)m_axisMinData;
                // The ratio divides by the graph width but is not offset by the graph minimum, so
                // input is a distance from the axis start; with graph 0..100 and data 0..50, an
                // input of 40 gives 20.
                double dblRatio = dblGraph/(m_axisMaxGraph - m_axisMinGraph);
                DateTime dtData = ((DateTime) m_axisMinData).AddDays(totalDateRange.TotalDays * dblRatio);
                return dtData;
            }
            else if (m_axisMaxData.GetType() == typeof(double))
            { 
                double dblDataRange = (double)m_axisMaxData - (double)m_axisMinData;
                double dblRatio = dblGraph/(this.m_axisMaxGraph - this.m_axisMinGraph);
                double dblDataValue = (double)m_axisMinData + (dblDataRange * dblRatio);
                
                return dblDataValue;                
            }

            return null;
        }

        /// <summary>
        ///     Method that converts data values to graph units by linear interpolation.
        /// </summary>
        /// <param name="data">
        ///     An object that defines a value of the same type that is being measured.
        /// </param>
        /// <returns>
        ///     A double precision float value in graph units.
        /// </returns>
        /// <seealso cref="ConvertGraphToData">ConvertGraphToData</seealso>
        public double ConvertDataToGraph(object data)
        {
            double range = m_axisMaxGraph - m_axisMinGraph;
            // Unlike the reverse conversion, the result is offset by the graph minimum. Equal
            // minimum and maximum data give a zero range, and the ratio becomes infinity or NaN
            // rather than an exception.
            if(m_axisMaxData.GetType() == typeof(DateTime)){
                TimeSpan totalDateRange = (DateTime)m_axisMaxData - (DateTime)m_axisMinData;
                TimeSpan dateFromData = (DateTime)data - (DateTime)m_axisMinData;
                double dataRatio = dateFromData.TotalDays/totalDateRange.TotalDays;
                double graphValue = m_axisMinGraph + (range*dataRatio);
                return graphValue;        
            }else if (m_axisMaxData.GetType() == typeof(double)){
                double dataRange = (double)m_axisMaxData - (double)m_axisMinData;
                double dValueFromData = (double)data - (double)m_axisMinData;
                double dataRatio = dValueFromData/dataRange;
                double graphValue = m_axisMinGraph + range*dataRatio;
                return graphValue;                
            }
            // Any data type other than DateTime or double maps to zero graph units.
            return 0;
        }


        /// <summary>
        ///     Method that gets the graduation values on the axis
        /// </summary>
        /// <returns>
        ///     An array of AxisLabel that defines the labels to be placed on the axis
        /// </returns>
        /// <seealso cref="BrariRen.Drawing.AxisLabel">AxisLabel</seealso>
        public AxisLabel[] GetLabels()
        {
            // Labels are built once and cached until Invalidate or a change in graduations clears
            // them; callers share the returned array.
            if (m_labels == null)
            {
                // if the labels have not been previously created, create them now
                double[] graduations = this.GraduationPositions();
                this.m_labels = new AxisLabel[m_graduations];
                for (int i = 0; i < m_graduations; i++)
                {
                    object val = this.ConvertGraphToData(graduations[i]);
                    // A null conversion result throws here, so the data range must be DateTime or
                    // double before labels are requested.
                    if (val.GetType() == typeof (DateTime))
                    {
                        this.m_labels[i] = new AxisLabel(((DateTime)val).ToShortDateString(), graduations[i]);
                    }
                    else if (val.GetType() == typeof (double))
                    {
                        this.m_labels[i] = new AxisLabel(((double) val).ToString(), graduations[i]);
                    }
                }
            }

            return this.m_labels;
        }

        /// <summary>
        ///     Method that should be called when data on this axis is changed by client.
        /// </summary>
        public void Invalidate()
        {
            m_labels = null;
        }

        /// <summary>
        ///     Function to get the graduation positions on the axis
        /// </summary>
        /// <returns>
        ///     An array of type double that represents the positions of the graduations on the axis
        /// </returns>
        public double[] GraduationPositions()
        {
            // basically divides up the amount on the axis that it measures according to no of graduations evenly
            double steps = (m_axisMaxGraph - m_axisMinGraph) / (m_graduations - 1);
            double[] positions = new double[m_graduations];
            for (int i = 0; i < m_graduations; i++)
            {
                // Positions start at zero, not at the graph minimum, matching the offset-free
                // input of ConvertGraphToData.
                positions[i] = steps * i;
            }
            return positions;
        }
        #endregion //Methods
    }
}
