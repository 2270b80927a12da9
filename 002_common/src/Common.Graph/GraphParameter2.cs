/*
 * Adds date-axis settings to GraphParameter: label spacing in data points and the date format of
 * labels.
 */
namespace Common.Graph
{
	public class GraphParameter2 : GraphParameter
	{
		#region enum
		
		public enum X_DATA_TYPE { HOURS, DAYS, MONTHS};

		#endregion

		#region field


		/// <summary>
		/// Must be positive before CandleChart plots, since it steps through the data by this count
		/// and divides by it.
		/// </summary>
		private int xIntervalDateTime = 0;
		public int XIntervalDateTime
		{
			set { xIntervalDateTime = value; }
			get { return xIntervalDateTime; }
		}
		private X_DATA_TYPE xDataType = X_DATA_TYPE.DAYS;
		public X_DATA_TYPE XDataType
		{
			set { xDataType = value; }
			get { return xDataType; }
		}

		#endregion

		#region static


		public static string GetDateTimeFormat(X_DATA_TYPE type)
		{
			if (type == X_DATA_TYPE.HOURS) return "HH:mm";
			if (type == X_DATA_TYPE.DAYS) return "yyyy/MM/dd";
			if (type == X_DATA_TYPE.MONTHS) return "yyyy/MM";

			return "";
		}



		#endregion
	}
}
