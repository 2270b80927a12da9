/*
 * Holds a name and three numbers, upper, center and lower, as plain settable properties.
 */
using System;

namespace Common.Graph
{
	public class BarUnit
	{
		private String name;
		/// <summary>
		/// Setters store values as given, so nothing keeps upper at or above center and lower.
		/// </summary>
		private double upperValue;
		private double centerValue;
		private double lowerValue;


		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		public double UpperValue
		{
			get
			{
				return upperValue;
			}
			set
			{
				this.upperValue = value;
			}
		}

		public double CenterValue
		{
			get
			{
				return centerValue;
			}
			set
			{
				this.centerValue = value;
			}
		}

		public double LowerValue
		{
			get
			{
				return lowerValue;
			}
			set
			{
				this.lowerValue = value;
			}
		}

	    public BarUnit()
		{
		}
	}
}
