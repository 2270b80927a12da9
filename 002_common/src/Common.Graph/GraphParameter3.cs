/*
 * Holds the same title, font, pen and Y scale settings as GraphParameter, but as a separate class
 * rather than a subclass, and without the X range, X multiplier and X number format. Each value is
 * a virtual property over a private field initialised from static defaults, and setters store
 * values unchecked.
 */
#define DEBUG

using System.Drawing;

namespace Common.Graph
{
	public class GraphParameter3
	{
		#region static

		private const bool DEBUG_MODE = true;

		/// <summary>
		/// As in GraphParameter these fonts are static, so instances keeping the default share one
		/// Font, though these are distinct objects from GraphParameter's defaults.
		/// </summary>
		private static Font TITLE_DEFAULT_FONT = new Font("Arial", 8);
		private static Font SCALE_DEFAULT_FONT = new Font("Arial", 7);
		/// <summary>
		/// Pens.Black and Pens.Gray are system pens that reject changes, so give a property its own
		/// Pen to alter colour or width.
		/// </summary>
		private static Pen DEFAULT_PEN = Pens.Black;
		private static Pen SCALE_LINE_DEFAULT_PEN = Pens.Gray;
		/// <summary>
		/// Three-decimal format, so 0.5 on the Y scale reads 0.500.
		/// </summary>
		private static string DEFAULT_FORMAT = "0.000";

		/// <summary>
		/// Default tick mark length, copied into each instance's axisScaleLength when it is
		/// created.
		/// </summary>
		private static float AXIS_SCALE_LENGTH = 5f;


		#endregion

		#region Graph Title

		private string graphTitle = string.Empty;
		public virtual string GraphTitle
		{
			set { graphTitle = value; }
			get { return graphTitle; }
		}

		private Font graphTitleFont = TITLE_DEFAULT_FONT;
		public virtual Font GraphTitleFont
		{
			set { graphTitleFont = value; }
			get { return graphTitleFont; }
		}

		private Pen graphTitlePen = DEFAULT_PEN;
		public virtual Pen GraphTitlePen
		{
			set { graphTitlePen = value; }
			get { return graphTitlePen; }
		}

		#endregion

		#region X Axis

		#region Title

		private string xAxisTitle = string.Empty;
		public virtual string XAxisTitle
		{
			set { xAxisTitle = value; }
			get { return xAxisTitle; }
		}

		private Font xAxisTitleFont = TITLE_DEFAULT_FONT;
		public virtual Font XAxisTitleFont
		{
			set { xAxisTitleFont = value; }
			get { return xAxisTitleFont; }
		}
		private Pen xAxisTitlePen = DEFAULT_PEN;
		public virtual Pen XAxisTitlePen
		{
			set { xAxisTitlePen = value; }
			get { return xAxisTitlePen; }
		}

		#endregion


		#region Scale

		private Font xAxisScaleFont = SCALE_DEFAULT_FONT;
		public virtual Font XAxisScaleFont
		{
			set { xAxisScaleFont = value; }
			get { return xAxisScaleFont; }
		}
		private Pen xAxisScalePen = DEFAULT_PEN;
		public virtual Pen XAxisScalePen
		{
			set { xAxisScalePen = value; }
			get { return xAxisScalePen; }
		}
	

		private Pen xAxisScaleLinePen = SCALE_LINE_DEFAULT_PEN;
		public virtual Pen XAxisScaleLinePen
		{
			set { xAxisScaleLinePen = value; }
			get { return xAxisScaleLinePen; }
		}

		#endregion

		#endregion

		#region Y Axis

		#region Title

		private string yAxisTitle = string.Empty;
		public virtual string YAxisTitle
		{
			set { yAxisTitle = value; }
			get { return yAxisTitle; }
		}

		private Font yAxisTitleFont = TITLE_DEFAULT_FONT;
		public virtual Font YAxisTitleFont
		{
			set { yAxisTitleFont = value; }
			get { return yAxisTitleFont; }
		}
		private Pen yAxisTitlePen = DEFAULT_PEN;
		public virtual Pen YAxisTitlePen
		{
			set { yAxisTitlePen = value; }
			get { return yAxisTitlePen; }
		}

		#endregion



		#region Scale

		/// <summary>
		/// Both limits start at 0, so the Y range is empty until the caller sets YMax above YMin.
		/// </summary>
		private double yMin = 0;
		public virtual double YMin
		{
			set { yMin = value; }
			get { return yMin; }
		}
		private double yMax = 0;
		public virtual double YMax
		{
			set { yMax = value; }
			get { return yMax; }
		}
		/// <summary>
		/// Starts at 0; any code stepping from YMin to YMax by this value needs it positive.
		/// </summary>
		private double yInterval = 0;
		public virtual double YInterval
		{
			set { yInterval = value; }
			get { return yInterval; }
		}
		/// <summary>
		/// Defaults to 1, and nothing in this class applies it to other values.
		/// </summary>
		private double yMultiplying = 1;
		public virtual double YMultiplying
		{
			set { yMultiplying = value; }
			get { return yMultiplying; }
		}

		private Font yAxisScaleFont = SCALE_DEFAULT_FONT;
		public virtual Font YAxisScaleFont
		{
			set { yAxisScaleFont = value; }
			get { return yAxisScaleFont; }
		}
		private Pen yAxisScalePen = DEFAULT_PEN;
		public virtual Pen YAxisScalePen
		{
			set { yAxisScalePen = value; }
			get { return yAxisScalePen; }
		}
		private string yAxisScaleFormat = DEFAULT_FORMAT;
		public virtual string YAxisScaleFormat
		{
			set { yAxisScaleFormat = value; }
			get { return yAxisScaleFormat; }
		}

		private Pen yAxisScaleLinePen = SCALE_LINE_DEFAULT_PEN;
		public virtual Pen YAxisScaleLinePen
		{
			set { yAxisScaleLinePen = value; }
			get { return yAxisScaleLinePen; }
		}

		#endregion

		#endregion

		private float axisScaleLength = AXIS_SCALE_LENGTH;
		public virtual float AxisScaleLength
		{
			set { axisScaleLength = value; }
			get { return axisScaleLength; }
		}	
	}
}
