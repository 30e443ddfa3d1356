using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrariRen.Drawing
{
	/// <summary>
	/// Summary description for GraphEdit.
	/// </summary>
	public partial class GraphEdit : System.Windows.Forms.UserControl
	{
		#region Member Variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Event we raise when the data points are changed in any way.
		/// </summary>
		public event System.EventHandler DataPointsChanged;

		/// <summary>
		/// Holds the actual relative graph points.  These are graph relative points
		/// they do not take into account the margins.
		/// </summary>
		private ArrayList _rawGraphPoints = new ArrayList();

		/// <summary>
		/// Holds the client data for the points the user has currently selected
		/// which represent a new data set.
		/// </summary>
		private ArrayList _dataPoints = new ArrayList();
		
		/// <summary>
		/// Horizontal margin from left to right of the graph
		/// </summary>
		private int _marginWidth = 10;
		
		/// <summary>
		/// Vertical margin from the top to the bottom of the
		/// graph
		/// </summary>
		private int _marginHeight = 10;

		private BorderStyle			_borderStyle;

		private System.Windows.Forms.Label labTitle;

		/// <summary>
		/// represents the x axis
		/// </summary>
		private AxisView		_xAxisView = new AxisView(AxisView.AXIS.XAXIS);
		
		/// <summary>
		/// represents the y axis
		/// </summary>
		private AxisView		_yAxisView = new AxisView(AxisView.AXIS.YAXIS);
		
		/// <summary>
		/// This is used to learn about the axes
		/// </summary>
		private DataConversionRules		_dataRules = new DataConversionRules();
		#endregion

		#region Constructors, Destructors, Static Members
		public GraphEdit()
		{
			InitializeComponent();

			// instruct the control to redraw itself whenever it is resized
			this.SetStyle(ControlStyles.ResizeRedraw,true);
			// initialize with reasonable values

			xAxisMinData = System.DateTime.Now.Date;
			// Default x range runs from today to one year ahead, and the y range from 0 to 10.
			xAxisMaxData = System.DateTime.Now.Date.AddYears(1);

			yAxisMinData = 0.0;
			yAxisMaxData = 10.0;

			// Graph-relative coordinates run from 0 to 1 on both axes. The screen conversions
			// below assume this range.
			_xAxisView.AxisMinGraph = 0.0;
			_xAxisView.AxisMaxGraph = 1.0;
			_yAxisView.AxisMinGraph = 0.0;
			_yAxisView.AxisMaxGraph = 1.0;
			
			// These rules are passed to DataConverter when drawn points are turned into data.
			_dataRules.yStepSize = .5;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labTitle
			// 
			this.labTitle.BackColor = System.Drawing.Color.Transparent;
			this.labTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(296, 16);
			this.labTitle.TabIndex = 0;
			this.labTitle.Text = "Title";
			this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// GraphEdit
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labTitle});
			this.Name = "GraphEdit";
			this.Size = new System.Drawing.Size(296, 200);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList DataPoints
		{
			// Returns a new list, so changing it does not change _dataPoints. The loop stops at
			// the first point past the maximum, so it assumes _dataPoints is sorted by date.
			get
			{
				// handle the edge conditions: the data is initialized before the
				// min/max values have been set
				ArrayList resultList = new ArrayList();

				foreach(DataPoint aDataPoint in _dataPoints)
				{
					if(aDataPoint.dateXval >= xAxisMinData)
					{
						if(aDataPoint.dateXval <= xAxisMaxData)
							resultList.Add(aDataPoint);
						else
							break;
					}
				}
				return resultList;
			}
			set
			{
				// Keeps the caller's list itself, not a copy. Later changes by the caller, and
				// Clear(), affect both.
				_dataPoints = value;

				// update the raw screen values
				MapDataPointsToScreenPoints();

				Invalidate();
				
				// throw the event
				OnDataPointsChanged(EventArgs.Empty);
			}
		}

		[Category("Appearance"),Description("The width of the margin to the left and right of the graph."),DefaultValue(10)]
		public int MarginWidth
		{
			get {return _marginWidth;}
			set
			{
				_marginWidth = value;
				Invalidate();
			}
		}
		[Category("Appearance"),Description("The height of the margin above and below the graph."),DefaultValue(10)]
		public int MarginHeight
		{
			get {return _marginHeight;}
			set
			{
				_marginHeight = value;
				Invalidate();
			}
		}
		[Category("Data"),Description("The data represented by the lower end of the x-axis.")]
		public DateTime xAxisMinData
		{
			// The cast throws if the axis does not hold a DateTime.
			get {return (DateTime)_xAxisView.AxisMinData;}
			set
			{
				_xAxisView.AxisMinData = value;
				Invalidate();
			}
		}

		
		[Category("Data"),Description("The data represented by the upper end of the x-axis.")]
		public DateTime xAxisMaxData
		{
			get {return (DateTime)_xAxisView.AxisMaxData;}
			set
			{
				_xAxisView.AxisMaxData = value;
				Invalidate();
			}
		}

		[Category("Data"),Description("The data represented by the lower end of the y-axis."),DefaultValue(0.0)]
		public double yAxisMinData
		{
			get {return (double)_yAxisView.AxisMinData;}
			set
			{
				_yAxisView.AxisMinData = value;
				Invalidate();
			}
		}

		[Category("Data"),Description("The data represented by the upper end of the y-axis."),DefaultValue(10.0)]
		public double yAxisMaxData
		{
			get {return (double)_yAxisView.AxisMaxData;}
			set
			{
				_yAxisView.AxisMaxData = value;
				Invalidate();
			}
		}

		[Category("Appearance"),Description("Indicates whether or not the graph should have a border."),DefaultValue(BorderStyle.None)]
		public BorderStyle BorderStyle
		{
			get {return _borderStyle;}
			set
			{
				_borderStyle = value;
				Invalidate();
			}
		}

		/// <summary>
		/// returns a reference to the dataRules
		/// </summary>
		[Browsable(false)]
		public DataConversionRules DataConversionRules
		{
			get
			{
				return _dataRules;
			}
			set
			{
				_dataRules = value;
			}
		}
		
		/// <summary>
		/// title for the graph
		/// </summary>
		public String Title
		{
			get { return labTitle.Text;}
			set { labTitle.Text = value;}
		}
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		/// <summary>
		/// Throw the DataPointChanged event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDataPointsChanged( EventArgs e )
		{
			if( DataPointsChanged != null )
				DataPointsChanged( this, e );
		}

		/// <summary>
		/// Renders the graph in the control
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle	entireRect;
			Graphics	g = e.Graphics;

			// grab the entire rectangle
			entireRect = this.ClientRectangle;

			switch(_borderStyle)
			{
				// With no border, design mode still shows the control's bounds as a focus
				// rectangle.
				case BorderStyle.None:
					// Optionally display a border.  Only useful in design time.
					if(DesignMode)
						ControlPaint.DrawFocusRectangle(g, entireRect, ForeColor, BackColor);
					break;
				case BorderStyle.FixedSingle:
					ControlPaint.DrawBorder3D(g, entireRect, Border3DStyle.Flat, Border3DSide.All);
					break;
				case BorderStyle.Fixed3D:
					ControlPaint.DrawBorder3D(g, entireRect, Border3DStyle.Sunken, Border3DSide.All);
					break;
			}

			DrawGraph(g,entireRect,true,true,true);

			base.OnPaint(e);
		}
	
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Each press starts a new stroke: the raw points from the previous stroke are
			// discarded.
			if(e.Button == MouseButtons.Left)
				this.Cursor = Cursors.Cross;

			// adding the new points begins again every time the mouse button is pressed
			_rawGraphPoints.Clear();

			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A click without a drag captures no points, so the existing data is kept.
			if(e.Button == MouseButtons.Left)
				this.Cursor = Cursors.Default;

			// ok, update the _dataPoints according to the list.
			// basically, our list is going to be in the same range as our
			// margin.  Convert to axis values.
			if(_rawGraphPoints.Count > 0)
				UpdateData();

			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				Point	p = new Point(e.X,e.Y);

				// only do this if we are over the graph
				if(AreWeOverTheGraph(p))
				{
					// Each point is drawn straight away as a 1-pixel red dot on a temporary
					// Graphics. The full stair steps appear only after the mouse is released and
					// the control repaints.
					this.Cursor = Cursors.Cross;
                    
					System.Drawing.Graphics graph = base.CreateGraphics();

					// Points are stored graph-relative (0 to 1), so they stay valid after a
					// resize.
					_rawGraphPoints.Add(ScreenToGraphCoordinates(p));
					DrawPoint(graph,p,Color.Red);

					graph.Dispose();
				}
			}
			else
			{
				this.Cursor = Cursors.Default;
			}
			base.OnMouseMove (e);
		}
		public override void Refresh()
		{
			// Rebuilds _dataPoints from the raw points before repainting. Data set through
			// DataPoints therefore round-trips through DataConverter here.
			UpdateData();
			base.Refresh ();
		}

		#endregion

		/// <summary>
		/// Draw the control on the specified graphics with the specified
		/// rectangle.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		public void DrawGraph(Graphics g,Rectangle r,bool drawLabels,bool drawAxes,bool drawData)
		{
			// When axes are drawn, this region is replaced by the data rectangle and used as the
			// clip, so the steps stay inside the frame.
			Region clipRegion = new Region(r);

			// if we are drawing the axes, we want to make sure that
			// we don't draw on top of them
			if(drawAxes)
			{
				clipRegion.Dispose();
				clipRegion = DrawAxes(g,Pens.Black, r);
			}
			if(drawLabels)
				DrawLabels(g,r);

			if(drawAxes)
				g.SetClip(clipRegion, CombineMode.Replace);
			// SetClip keeps its own copy of the region
			clipRegion.Dispose();
			if(drawData)
			{
				// Margins are ignored only when neither labels nor axes are drawn; the data then
				// fills all of r.
				DrawData(g,_dataPoints,r,!(drawLabels || drawAxes));
			}
		}
		
		#region Drawing Methods
		/// <summary>
		/// Draw a single point at the specified point
		/// </summary>
		/// <param name="g"></param>
		/// <param name="p"></param>
		/// <param name="c"></param>
		private void DrawPoint(Graphics g,Point p,Color c)
		{
			SolidBrush	sb = new SolidBrush(c);

			g.SmoothingMode = SmoothingMode.None;
			g.FillRectangle(sb,p.X, p.Y, 1, 1);
			sb.Dispose();
		}

		/// <summary>
		/// Draws the data as stair steps.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="a"></param>
		/// <param name="r"></param>
		private void DrawData(Graphics g,ArrayList a,Rectangle r,bool ignoreMargins)
		{
			// is there anything to draw?
			if(a.Count == 0)
				return;

			// For n data points this gives 2n+1 vertices. Even one point yields 3, enough for
			// DrawLines, which needs at least two.
			a = CreateStairSteps(a);

			// loop through the array list, create points,
			// draw the line
			Point[]	points = new Point[a.Count];
			for(int i = 0;i < a.Count;i++)
			{
				points[i] = ConvertCoordinates(r,(GraphRelativePoint)a[i],ignoreMargins);
			}

			g.DrawLines(Pens.Red,points);
		}

		/// <summary>
		/// Draws a Box around the region returned from 
		/// GetCurrentGraphRectangle.  Accepts the graphics
		/// in which to draw and the pen to use.  Returns
		/// the clip region
		/// </summary>
		private Region DrawAxes(Graphics g,Pen p,Rectangle r)
		{
			Point p1 = GetGraphLocation(r,false);
			Size s = GetDrawingSize(r, false);
			Rectangle dataRect = new Rectangle(p1,s);

			g.DrawRectangle(p,dataRect);

			return new Region(dataRect);
		}

		/// <summary>
		/// This method draws the labels (on the axes)
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		private void DrawLabels(Graphics g,Rectangle r)
		{
			// create a new string format
			StringFormat	sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			// get the axis labels
			AxisLabel[]		xLabel = _xAxisView.GetLabels();
			AxisLabel[]		yLabel = _yAxisView.GetLabels();

			// calculate the location of the strings (Width/Height)

			RectangleF[] xRect = DrawLabelsOnAxis(_xAxisView,ref xLabel,g,sf,r);
			RectangleF[] yRect = DrawLabelsOnAxis(_yAxisView,ref yLabel,g,sf,r);

			// Uses Graduations as the count, so each label array must have at least that many
			// entries.
			for(int i = 0;i < _xAxisView.Graduations;i++)
			{
				if(xLabel[i].Visible)
					g.DrawString(xLabel[i].Text,Font,SystemBrushes.WindowText,xRect[i],sf);
			}

			for(int i = 0;i < _yAxisView.Graduations;i++)
			{
				if(yLabel[i].Visible)
					g.DrawString(yLabel[i].Text,Font,SystemBrushes.WindowText,yRect[i],sf);
			}
		}

		/// <summary>
		/// Works out where each label of an axis goes: under the graph for the x axis and
		/// left of it for the y axis. A label that would overlap the one before it is hidden.
		/// </summary>
		private RectangleF[] DrawLabelsOnAxis(AxisView axis,ref AxisLabel[] labels,Graphics g,StringFormat sf,Rectangle r)
		{
			Point		origin = GetGraphLocation(r,false);
			Size		size = GetDrawingSize(r,false);
			RectangleF[]	rects = new RectangleF[labels.Length];
			RectangleF	last = RectangleF.Empty;

			for(int i = 0;i < labels.Length;i++)
			{
				SizeF	textSize = g.MeasureString(labels[i].Text,Font);
				if(axis.AxisType == AxisView.AXIS.XAXIS)
				{
					float x = origin.X + (float)(labels[i].Position * size.Width) - textSize.Width / 2;
					rects[i] = new RectangleF(x,origin.Y + size.Height,textSize.Width,textSize.Height);
				}
				else
				{
					float y = origin.Y + size.Height - (float)(labels[i].Position * size.Height) - textSize.Height / 2;
					rects[i] = new RectangleF(origin.X - textSize.Width,y,textSize.Width,textSize.Height);
				}

				if(labels[i].Visible && i > 0 && !last.IsEmpty && rects[i].IntersectsWith(last))
					labels[i].Visible = false;
				if(labels[i].Visible)
					last = rects[i];
			}
			return rects;
		}
		#endregion

		/// <summary>
		/// tells us whether or not the mouse pointer is actually over the graph
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		private bool AreWeOverTheGraph(Point p)
		{
			// horizontal margin
			Point	origin = new Point(_marginWidth,_marginHeight);
			// With a 296x200 client and margins of 10, the area is the rectangle (10,10,276,180).
			Size	size = GetDrawingSize(this.ClientRectangle,false);

			Rectangle	r = new Rectangle(origin.X,origin.Y,size.Width,size.Height);

			return r.Contains(p);
		}
		/// <summary>
		/// Clears all the data points
		/// </summary>
		public void Clear()
		{
			_rawGraphPoints.Clear();
			_dataPoints.Clear();

			Invalidate();
		}

		/// <summary>
		/// updates the params in _dataPoints
		/// </summary>
		private void UpdateData()
		{
			this.Cursor = Cursors.WaitCursor;

			// updates _dataPoints with the client rectangle values.
			DataConverter		dc = new DataConverter(_xAxisView,_yAxisView,_dataRules);
			// The converted points replace all previous data.
			ConvertGraphToData(dc.Convert(_rawGraphPoints));
			Invalidate();

			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// takes the data points and converts them into
		/// graph relative stair step points
		/// </summary>
		/// <returns></returns>
		private ArrayList CreateStairSteps(ArrayList a)
		{
			ArrayList resultList = new ArrayList();

			if(a.Count == 0)
				return resultList;

			// take relative points and convert them into
			// (client) drawable points.  Need to double each
			// point horizontally to create the stair steps
			for(int i = 0;i < a.Count;i++)
			{
				// A first vertex at the y minimum makes the line rise from the x axis at the first
				// date.
				if(i == 0)
				{
					resultList.Add(
						new GraphRelativePoint(
						_xAxisView.ConvertDataToGraph(((DataPoint)a[0]).dateXval),
						_yAxisView.AxisMinGraph));
				}
				
				resultList.Add(
					new GraphRelativePoint(
						_xAxisView.ConvertDataToGraph(((DataPoint)a[i]).dateXval),
						_yAxisView.ConvertDataToGraph(((DataPoint)a[i]).dblYval)));
				
				// Heres the important part.  The last point, we are going to draw our box
				// back out to the max horizontal size and use the current value
				if(i == a.Count - 1)
				{
					// The last step runs to the right edge of the axis. Points (d1,3),(d2,5) give
					// (d1,0),(d1,3),(d2,3),(d2,5),(max,5).
					resultList.Add(
						new GraphRelativePoint(
						_xAxisView.AxisMaxGraph,
						_yAxisView.ConvertDataToGraph(((DataPoint)a[i]).dblYval)));
				}
				else
					resultList.Add(
						new GraphRelativePoint(
						_xAxisView.ConvertDataToGraph(((DataPoint)a[i+1]).dateXval),
						_yAxisView.ConvertDataToGraph(((DataPoint)a[i]).dblYval)));
			}
			return resultList;
		}

		/// <summary>
		/// takes the points from the graph and coverts them into 
		/// data points
		/// </summary>
		/// <returns></returns>
		private void ConvertGraphToData(ArrayList a)
		{
			// Previous data is discarded; only the converted points remain.
			_dataPoints.Clear();
			foreach(GraphRelativePoint grp  in a)
			{
				_dataPoints.Add(new DataPoint(
					(DateTime)_xAxisView.ConvertGraphToData(grp.xVal),
					(double)_yAxisView.ConvertGraphToData(grp.yVal)));
			}
		}
		
		/// <summary>
		/// takes the data points and converts them into
		/// drawble points in the client area
		/// </summary>
		/// <returns></returns>
		private void MapDataPointsToScreenPoints()
		{
			_rawGraphPoints.Clear();
			foreach(DataPoint dp in _dataPoints)
			{
				_rawGraphPoints.Add(new GraphRelativePoint(
					_xAxisView.ConvertDataToGraph(dp.dateXval),
					_yAxisView.ConvertDataToGraph(dp.dblYval)));
			}
		}

		/// <summary>
		/// Clients who need to translate individual screen coordinates into data
		/// points can use this method to convert a point to an accurate value.
		/// </summary>
		/// <param name="p"></param>
		public DataPoint ScreenToDataPoint(Point p)
		{
			DataPoint	rslt = new DataPoint();

			// Returns null when the point is outside the data area.
			if(AreWeOverTheGraph(p))
			{
				GraphRelativePoint point = ScreenToGraphCoordinates(p);

				rslt.dateXval = (DateTime)_xAxisView.ConvertGraphToData(point.xVal);

				rslt.dblYval = (double)_yAxisView.ConvertGraphToData(point.yVal);

				return rslt;
			}

			return null;
		}

		/// <summary>
		/// Clients who need to translate DateTime values to value/coordinates
		/// can use this method to convert a date to an accurate value
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public DataPoint DateToDataPoint(DateTime dt)
		{
			DataPoint	dp = null;

			for(int i = 0;i < _dataPoints.Count;i++)
			{
				dp = _dataPoints[i] as DataPoint;

				// Matches on calendar date only, ignoring time of day, and returns the first
				// match.
				if(dp != null && dp.dateXval.Date == dt.Date)
					return dp;
			}
			return null;
		}

		/// <summary>
		/// This method takes a point on the screen and returns its
		/// graph relative location.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		private GraphRelativePoint ScreenToGraphCoordinates(Point a)
		{
			// true client coordinates
			Size		totalDrawingSize = GetDrawingSize(this.ClientRectangle,false);

			GraphRelativePoint grp = new GraphRelativePoint();

			// Fraction across the data area. With a margin of 10 and width 276, x=148 gives
			// 138/276 = 0.5.
			grp.xVal = (double)(a.X - _marginWidth)/totalDrawingSize.Width;

			// Inverted because screen y grows downward. With a height of 180 and a margin of 10,
			// y=100 gives (180-90)/180 = 0.5.
			grp.yVal = (double)(totalDrawingSize.Height - (a.Y - _marginHeight))/totalDrawingSize.Height;

			return grp;
		}

		/// <summary>
		/// This method converts the relative graph points to actual points on the
		/// screen.
		/// </summary>
		/// <param name="r"></param>
		/// <param name="grp"></param>
		/// <param name="ignoreMargins"></param>
		/// <returns></returns>
		private Point ConvertCoordinates(Rectangle r,GraphRelativePoint grp,bool ignoreMargins)
		{
			// where is the graph located?
			Point		origin = GetGraphLocation(r,ignoreMargins);

			// what is the actual drawing size that we are using?
			Size		totalDrawingSize = GetDrawingSize(r, ignoreMargins);

			Point rp = new Point();

			rp.X = (int)(grp.xVal*totalDrawingSize.Width) + origin.X;
			// Inverse of ScreenToGraphCoordinates: yVal 1 maps to the top of the area and 0 to the
			// bottom.
			rp.Y = totalDrawingSize.Height - ((int)(grp.yVal*totalDrawingSize.Height)) + origin.Y;

			return rp;
		}

		/// <summary>
		/// This method gives us the client size of the current ClientRectangle
		/// (with the scaling translations for the ClientRectangle.
		/// </summary>
		/// <param name="r"></param>
		/// <param name="ignoreMargins"></param>
		/// <returns></returns>
		private Size GetDrawingSize(Rectangle r,bool ignoreMargins)
		{
			// Margins apply unless ignoreMargins is set, and the result is scaled from the client
			// size to r. With a client width of 296, r width 592 and margins of 10, horizontal is
			// 2 and the width is (296-20)*2 = 552.
			int leftValue = 0;
			int topValue = 0;
			
			// give the user the option to print the entire graph
			// in which case we ingore the margins
			if(!ignoreMargins)
			{
				leftValue = _marginWidth;
				topValue = _marginHeight;
			}

			// what is the actual drawing size that we are using?
			//  first calulcate scaling translations 
			double		horizontal = (double)(r.Width)/base.ClientRectangle.Width;
			double		vertical = (double)(r.Height)/base.ClientRectangle.Height;

			//  Width and height are the whole rectangle - 2 times the margin
			Size totalDrawingSize = new Size(base.ClientRectangle.Width - (2 * leftValue),
								base.ClientRectangle.Height - (2 * topValue));

			// scale to the requested rectangle
			Size scaledDrawingSize = new Size(
								(int)(totalDrawingSize.Width * horizontal),
								(int)(totalDrawingSize.Height * vertical));
			return scaledDrawingSize;
		}

		/// <summary>
		/// This method returns the origin of the graph relative to the
		/// currently scaled ClientRectangle
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		private Point GetGraphLocation(Rectangle r,bool ignoreMargins)
		{		
			// Margins are ignored here, so the graph starts at the corner of r.
			if(ignoreMargins)
			{
				return new Point(0,0);
			}

			// what is the actual drawing size that we are using?
			//  first calulcate scaling translations 
			double		horizontal = (double)(r.Width)/base.ClientRectangle.Width;
			double		vertical = (double)(r.Height)/base.ClientRectangle.Height;

			// where is the graph located?
			return new Point((int)(_marginWidth * horizontal),
									(int)(_marginHeight * vertical));
		}
	}
}
