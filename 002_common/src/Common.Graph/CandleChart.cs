#define DEBUG

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Type1.Information;

namespace Common.Graph
{
	public class CandleChart
	{
		#region static

		private const bool DEBUG_MODE = true;

		public static Color POSITIVE_COLOR = Color.White;
		public static Color NEGATIVE_COLOR = Color.Black;

		private const double REAL_BODY_WIDTH_MIN = 3;
		private const double REAL_BODY_WIDTH_MAX = 5;

		#endregion

		#region public

		public bool PlotBottomXAxisChart(PictureBox picture, List<IFourPricesData> data, GraphParameter2 graphParameter, AdditionalLines additionalLines)
		{
			return PlotBottomXAxisChart(picture, data, POSITIVE_COLOR, NEGATIVE_COLOR, graphParameter, additionalLines);
		}
		public bool PlotBottomXAxisChart(PictureBox picture, List<IFourPricesData> data, Color positiveColor, Color negativeColor, GraphParameter2 graphParameter, AdditionalLines additionalLines)
		{
			#region 引数チェック

			if (picture == null) return false;

			if (data == null) return false;

			if (graphParameter == null) return false;

			#endregion
			Graphics g = null;
			try
			{
				#region 描画の初期化

				picture.Refresh();
				Image oldImage = picture.Image;
				picture.Image = new Bitmap(picture.Width, picture.Height);
				if (oldImage != null) oldImage.Dispose();
				g = Graphics.FromImage(picture.Image);

				#endregion

				#region タイトルの表示

				SizeF graphSize = g.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
				g.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphSize.Width) / 2, 0);

				#endregion

				#region X軸とそのスケールの表示

				SizeF xAxisTitleSize = g.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);

				List<string> xaxis = new List<string>();
				string format = GraphParameter2.GetDateTimeFormat(graphParameter.XDataType);
				int intervals = (data.Count + graphParameter.XIntervalDateTime - 2) / graphParameter.XIntervalDateTime + 1;
				int actIntervals = 0;
				for (int i = 0; i < data.Count; i += graphParameter.XIntervalDateTime)
				{
					xaxis.Add(data[i].GetDate().ToString(format));
					actIntervals++;
				}
				if (actIntervals < intervals) xaxis.Add(data[data.Count - 1].GetDate().ToString(format));

				#endregion

				#region Y軸とそのスケールの表示

				SizeF yAxisTitleSize = g.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

				List<string> yaxis = new List<string>();
				intervals = (int)Math.Floor((graphParameter.YMax - graphParameter.YMin) / graphParameter.YInterval) + 1;
				actIntervals = 0;

				for (double i = graphParameter.YMin; i < graphParameter.YMax; i += graphParameter.YInterval)
				{
					yaxis.Add(i.ToString(graphParameter.YAxisScaleFormat));
					actIntervals++;
				}
				if (actIntervals < intervals) yaxis.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));




				SizeF xSize = g.MeasureString(xaxis[xaxis.Count - 1], graphParameter.XAxisScaleFont);
				SizeF ySize = g.MeasureString(yaxis[yaxis.Count - 1], graphParameter.YAxisScaleFont);
				g.DrawString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont, graphParameter.YAxisTitlePen.Brush, 0, graphSize.Height + 1);




				float yPlotTop = graphSize.Height + 1 + yAxisTitleSize.Height + 1 + ySize.Height / 2;
				float xPlotLeft = ySize.Width + 1;
				float xPlotRight = picture.Image.Width - xSize.Width / 2;


				g.DrawString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont,graphParameter.XAxisTitlePen.Brush,xPlotLeft+(xPlotRight-xPlotLeft-xAxisTitleSize.Width)/2,picture.Image.Height-xSize.Height);
				float yPlotBottom = picture.Image.Height - xSize.Height - 1 - xSize.Height - 1 - ySize.Height / 2;
				float axisYAxisHeight = yPlotBottom - yPlotTop;

				#endregion

				#region データの表示

				#region そのまま

				int count = data.Count;
				double axisYMax = graphParameter.YMax - graphParameter.YMin;

				g.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
				g.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);

				g.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
				g.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

				double realBodyWidth = (xPlotRight - xPlotLeft - 2) / count;
				if (realBodyWidth > REAL_BODY_WIDTH_MAX)
				{
					realBodyWidth = REAL_BODY_WIDTH_MAX;
				}
				else if (realBodyWidth < REAL_BODY_WIDTH_MIN)
				{
					realBodyWidth = REAL_BODY_WIDTH_MIN;
				}
				double halfRealBodyWidth = realBodyWidth / 2;

				float axisX = (float)(xPlotLeft + 1 + halfRealBodyWidth);
				float axisY = yPlotBottom +  ySize.Height / 2 + 1;

				float nextX = 0;
				float nextY = picture.Image.Height;

				float candleSpacing = (float)((xPlotRight - xPlotLeft - 2) / count);


				foreach (string s in xaxis)
				{
					
					SizeF size = g.MeasureString(s, graphParameter.XAxisScaleFont);

					if (nextX < axisX - size.Width / 2)
					{
						g.DrawString(s, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, axisX - size.Width / 2, axisY);
						nextX = axisX + size.Width / 2 + 1;
					}
					g.DrawLine(graphParameter.XAxisScaleLinePen, axisX, yPlotTop, axisX, yPlotBottom);
					g.DrawLine(graphParameter.XAxisScalePen, axisX, yPlotTop, axisX, yPlotTop + graphParameter.AxisScaleLength);
					g.DrawLine(graphParameter.XAxisScalePen, axisX, yPlotBottom - graphParameter.AxisScaleLength, axisX, yPlotBottom);

					axisX = Math.Min(axisX + candleSpacing*graphParameter.XIntervalDateTime, (float)(xPlotLeft + 1 + halfRealBodyWidth) + candleSpacing*(count - 1));
				}

				axisX = 0;
				axisY = yPlotBottom - ySize.Height / 2;
				float axisYInterval = (float)(axisYAxisHeight * graphParameter.YInterval / axisYMax);
				foreach (string s in yaxis)
				{
					SizeF size = g.MeasureString(s, graphParameter.YAxisScaleFont);

					if (nextY > axisY)
					{
						g.DrawString(s, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, axisX, axisY);
						nextY = axisY - size.Height - 1;
					}
					g.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, axisY + ySize.Height / 2, xPlotRight, axisY + ySize.Height / 2);
					g.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, axisY + ySize.Height / 2, xPlotLeft+graphParameter.AxisScaleLength, axisY + ySize.Height / 2);
					g.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, axisY + ySize.Height / 2, xPlotRight, axisY + ySize.Height / 2);

					axisY -= axisYInterval;
				}

				#endregion

				#region AdditionalLines

				/*	縦の目盛り線	*/
				if (additionalLines != null)
				{
					for (int i = 0; i < additionalLines.AdditionalVerticalLines.Count; i++)
					{
						axisX = xPlotLeft + (float)((xPlotRight - xPlotLeft) * additionalLines.AdditionalVerticalLines[i] / count);
						g.DrawLine(additionalLines.AdditionalVerticalLinesPens[i], axisX, yPlotTop
							, axisX, yPlotBottom);
					}
					for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
					{
						axisY = (float)(yPlotBottom - (axisYAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / axisYMax));
						g.DrawLine(additionalLines.AdditionalHorizontalLinesPens[i], xPlotLeft, axisY
							, xPlotRight, axisY);
					}
				}
				
				#endregion

				#endregion

				#region 株価表示

				float candleX = (float)(xPlotLeft + 1 + halfRealBodyWidth);
				Pen positive = new Pen(positiveColor);
				Pen negative = new Pen(negativeColor);
				Pen black = new Pen(Color.Black);

				for (int i = 0; i < data.Count; i++)
				{
					if (!data[i].HaveValidPrices()) continue;
					float lineX = candleX + candleSpacing * i;


					//高値と安値の線を書く。
					
					float lineLow = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetLowPrice() - graphParameter.YMin) / axisYMax);
					float lineHigh = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetHighPrice() - graphParameter.YMin) / axisYMax);
					
					float realBodyTop = 0;
					float realBodyBottom = 0;

					Pen penLine = null;
					Pen penBody = null;
					
					//始値が終値よりも安い。
					if (data[i].GetOpeningPrice() <= data[i].GetClosingPrice())
					{
						realBodyTop = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetClosingPrice() - graphParameter.YMin) / axisYMax);
						realBodyBottom = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetOpeningPrice() - graphParameter.YMin) / axisYMax);

						if (positiveColor == Color.White)
						{
							penLine = black;
							penBody = positive;
						}
						else
						{
							penLine = positive;
							penBody = positive;
						}
					}
					//始値よりも終値の方が安い。
					else
					{
						realBodyTop = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetOpeningPrice() - graphParameter.YMin) / axisYMax);
						realBodyBottom = yPlotBottom - (float)(axisYAxisHeight * (data[i].GetClosingPrice() - graphParameter.YMin) / axisYMax);

						if (negativeColor == Color.White)
						{
							penLine = black;
							penBody = negative;
						}
						else
						{
							penLine = negative;
							penBody = negative;
						}
					}



					float rectangleX = (float)(lineX - halfRealBodyWidth);
					float rectangleY = realBodyTop;
					float rectangleWidth = (float)realBodyWidth;
					float rectangleHeight = realBodyBottom - realBodyTop;

					g.DrawLine(penLine, lineX, lineLow, lineX, lineHigh);
					//始値と終値が等しい。
					if (data[i].GetClosingPrice() == data[i].GetOpeningPrice())
					{
						g.DrawLine(penLine, (float)(lineX - halfRealBodyWidth), rectangleY, (float)(lineX + halfRealBodyWidth), rectangleY);
					}
					else
					{
						g.FillRectangle(penBody.Brush, rectangleX, rectangleY, rectangleWidth, rectangleHeight);
					
					
						g.DrawRectangle(penLine, rectangleX, rectangleY, rectangleWidth, rectangleHeight);
					}

				}
				positive.Dispose();
				negative.Dispose();
				black.Dispose();

				#endregion
			}
			catch (Exception ee)
			{
#if DEBUG
				if (DEBUG_MODE)
				{
					Debug.WriteLine(this.ToString() + ".PlotBottomXAxisChart() ");
					Debug.WriteLine(ee.Message);
				}
#endif
				return false;
			}
			finally
			{
				if (g != null) g.Dispose();
			}

			return true;
		}

		#endregion

		#region Information Tool
		
		public static string CalcFormat(double val)
		{
			return LineChart.CalcFormat(val);
		}
		public static bool CalcAxisInfo(IFourPricesData[] data, bool centerZero, out double min,
				out double max, out double interval)
		{
			min = 0;
			max = 0;
			interval = 0;

			if (data == null || data.Length == 0) return false;

			min = double.MaxValue;
			max = double.MinValue;

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i].HaveValidPrices())
				{
					if (min > data[i].GetLowPrice()) min = data[i].GetLowPrice();
					if (max < data[i].GetHighPrice()) max = data[i].GetHighPrice();
				}
			}

			return LineChart.CalcAxisInfo(centerZero, ref min, ref max, out interval);
		}
		public static bool CalcAxisInfo(List<IFourPricesData> data, bool centerZero, out double min,
				out double max, out double interval)
		{
			return CalcAxisInfo(data.ToArray(), centerZero, out min, out max, out interval);
		}
		public static bool CalcAxisInfo(DateTime[] dates, out int interval)
		{
			return LineChart.CalcAxisInfo(dates, out interval);
		}
		public static bool CalcAxisInfo(List<IFourPricesData> data, out int interval)
		{
			if (data == null || data.Count == 0)
			{
				interval = 0;
				return false;
			}



			if (data.Count <= 10)
			{
				interval = 1;
				return true;
			}
			else
			{
				interval = data.Count / 10;
				return true;
			}

		}



		#endregion
	}




}
