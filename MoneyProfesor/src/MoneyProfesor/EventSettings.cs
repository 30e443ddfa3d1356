namespace MoneyProfesor
{
	/// <remarks>
	/// Class used for settings associated with a given event.
	/// </remarks>
	public class EventSettings
	{
        #region Member Variables

        /// <summary>
        /// The type of event that is used for these settings
        /// </summary>
        private System.Type m_type = null;
		/// <summary>
		/// Both flags default to false, so a settings object built with the default constructor is
		/// excluded from grids and printing until set.
		/// </summary>
		private bool m_includeInGrid = false;
		private bool m_includeInPrint = false;

		/// <summary>
		/// The event description that is shown in the event table drop down menu
		/// </summary>
		private string m_Description = "";

        #endregion

        #region Constructors

        /// <summary>
		/// Default constructor
		/// </summary>
		public EventSettings()
		{}

		/// <summary>
		/// Constructor method
		/// </summary>
		/// <param name="type">The type of event that is used for these settings</param>
		/// <param name="description">The event description that is shown in the event table drop down menu</param>
		/// <param name="includeInPrint">flag to indicate whether event has at least one summary rule for printing</param>
		/// <param name="includeInGrid">flag to indicate whether event has at least one summary rule for grids</param>
		public EventSettings(System.Type type, string description, bool includeInPrint, bool includeInGrid)
		{
			m_Description = description;
			m_includeInPrint = includeInPrint;
			m_includeInGrid = includeInGrid;
			m_type = type;
		}

        #endregion

        #region Properties

        /// <summary>
		/// get/set the event description
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Gets or sets the event type
		/// </summary>
		public System.Type Type
		{
			get { return this.m_type; }
			set { this.m_type = value; }
		}

		/// <summary>
		/// Gets or sets the value that indicates whether the event has at least one summary rule for printing.
		/// If this value is false, then the event is disabled when printing
		/// </summary>
		public bool IncludeInPrint
		{
			get { return this.m_includeInPrint; }
			set { this.m_includeInPrint = value; }
		}

		/// <summary>
		/// Gets or sets the value that indicates whether the event has at least one summary rule for grids.
		/// If this value is false, then the event is disabled when showing grid data
		/// </summary>
		public bool IncludeInGrid
		{
			get { return this.m_includeInGrid; }
			set { this.m_includeInGrid = value; }
		}

        #endregion

        #region Utility Methods

        /// <summary>
		/// Override of ToString() method so object simply returns its description
		/// </summary>
		/// <returns>The Description of the event settings object</returns>
		public override string ToString()
		{
			// Returns the description as is, so lists display an empty entry when none was set,
			// and null if null was assigned.
			return m_Description;
		}

        #endregion 
	}
}
