/*
 * Draws a range chart into a PictureBox. Each BarUnit becomes a vertical stem from LowerValue to
 * UpperValue, with short horizontal ticks at its upper, center and lower values, and each tick is
 * labelled with its number. The chart also has a title, axis captions, a framed plot area, y grid
 * lines and optional extra horizontal lines. PlotBarChart replaces the picture's bitmap, derives
 * margins from measured text sizes and maps values to pixels linearly between the
 * GraphParameter3's YMin and YMax. The static CalcAxisInfo overloads collect the data range and
 * pass it to LineChart.CalcAxisInfo, which produces axis limits and a step; CalcFormat also
 * delegates to LineChart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace Common.Graph
{
    /// <summary>
    /// Bar chart
    /// </summary>
    public class BarChart
    {
        /// <summary>
        /// If true, this program works in debug mode.
        /// </summary>
        private const bool DEBUG_MODE = false;
        /// <summary>
        /// Margin of Picture box
        /// </summary>
        private const float PICTURE_BOX_MARGIN = 3.0f;
        /// <summary>
        /// Width of bar
        /// </summary>
        private const float BAR_WIDTH = 5.0f;
        /// <summary>
        /// Space of bar chart plotting place
        /// </summary>
        private const float BAR_CHART_SPACING = 5.0f;
        /// <summary>
        /// Plot bar chart.
        /// </summary>
        /// <param name="picture">Picture box</param>
        /// <param name="barUnitList">Series of data list</param>
        /// <param name="chartPens">Series of display pen objects</param>
        /// <param name="graphParameter">Series of graph drawing object</param>
        /// <param name="additionalLines">Additional horizontal lines</param>
        /// <returns>If true, this function is successful</returns>
        public bool PlotBarChart(PictureBox picture, List<BarUnit> barUnitList, List<Pen> chartPens, GraphParameter3 graphParameter, AdditionalLines additionalLines)
        {
            if (picture == null) return false;
            if (barUnitList == null || barUnitList.Count < 1) return false;
            // Each unit is drawn with the pen of the same index, so there must be at least one pen
            // per unit; any extra pens are ignored.
            if (chartPens == null || chartPens.Count < barUnitList.Count) return false;
            if (graphParameter == null) return false;

            // Declared outside the try so the finally block can dispose it whether drawing
            // succeeds or throws.
            Graphics graphics = null;
            try
            {
                picture.Refresh();
                //Creat pixel image.
                Image oldImage = picture.Image;
                // The new bitmap is attached before the old one is disposed, so the control never
                // holds a disposed image.
                picture.Image = new Bitmap(picture.Width, picture.Height);
                //Release the previous pixel image.
                if (oldImage != null) oldImage.Dispose();
                //Plotting with pixel image.
                graphics = Graphics.FromImage(picture.Image);
                //Measure title size.
                SizeF titleSize = graphics.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                //Draw tile.
                graphics.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont,
                    graphParameter.GraphTitlePen.Brush,
                    (picture.Image.Width - titleSize.Width) / 2,
                    PICTURE_BOX_MARGIN);
                //Measure x and y caption sizes.
                //They are drawn later.
                SizeF xCaptionSize = graphics.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                SizeF yCaptionSize = graphics.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // The x labels are the unit names in list order, so index i here matches
                // barUnitList[i] and chartPens[i].
                List<string> xScaleList = new List<string>();
                foreach (BarUnit unit in barUnitList)
                {
                    xScaleList.Add(unit.Name);
                }

                List<string> yScaleList = new List<string>();
                // Labels run from YMin in YInterval steps while below YMax, and YMax is appended
                // afterwards; for example, YMin 0, YMax 10 and YInterval 2.5 give "0", "2.5", "5",
                // "7.5", "10".
                for (double val = graphParameter.YMin; val < graphParameter.YMax; val += graphParameter.YInterval)
                {
                    yScaleList.Add(val.ToString(graphParameter.YAxisScaleFormat));
                }
                yScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));

                //Measure x and y scale sizes.
                SizeF xScaleSize = graphics.MeasureString(xScaleList[xScaleList.Count - 1], graphParameter.XAxisScaleFont);
                // Only the last label of each axis is measured; the y one (YMax) sets the width of
                // the left label column, and the x one sets the right margin.
                SizeF yScaleSize = graphics.MeasureString(yScaleList[yScaleList.Count - 1], graphParameter.YAxisScaleFont);

                //Draw y caption.
                graphics.DrawString(graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont, graphParameter.YAxisTitlePen.Brush,
                    PICTURE_BOX_MARGIN,
                    titleSize.Height + 1.0f);

                //Calculate plotting region
                float yPlotTop = PICTURE_BOX_MARGIN + titleSize.Height + 1.0f + yCaptionSize.Height + 1.0f + yScaleSize.Height / 2.0f;
                float xPlotLeft = PICTURE_BOX_MARGIN + yScaleSize.Width + 1.0f;
                // Half the last name's width is kept free on the right.
                float xPlotRight = picture.Image.Width - PICTURE_BOX_MARGIN - xScaleSize.Width / 2.0f;

                //Draw x caption.
                graphics.DrawString(graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont, graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xCaptionSize.Width) / 2.0f,
                    picture.Image.Height - PICTURE_BOX_MARGIN - xScaleSize.Height);

                //Show region.
                float yPlotBottom = picture.Image.Height - PICTURE_BOX_MARGIN - xCaptionSize.Height - 1.0f - xScaleSize.Height - 1.0f;
                // Pixel height of the plot area, used with valueScaleW in every value-to-pixel
                // mapping below.
                float yPostH = yPlotBottom - yPlotTop;

                // Mapping used throughout: y = yPlotBottom - yPostH * (v - YMin) / valueScaleW;
                // for example, bottom 200, height 150, range 0 to 10 and v = 4 give 200 - 60 =
                // 140.
                double valueScaleW = graphParameter.YMax - graphParameter.YMin;

                //Draw plot area rectangle.
                graphics.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                graphics.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graphics.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graphics.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                //Draw y axis scale.
                float valuePosition = 0.0f;
                // Top of the current label's text, placed half a label height above its grid line
                // so the text is centered on the line; it starts at the bottom (YMin) and moves
                // upward.
                float yAxisScaleShiftY = yPlotBottom - yScaleSize.Height / 2.0f;
                // Top edge of the most recently drawn label; starting at the image height
                // guarantees the first label is drawn.
                float paintedYScaleTop = picture.Image.Height;
                // Pixel distance between grid lines; with a height of 150, an interval of 2.5 and
                // a range of 10 it is 37.5.
                float yScaleShiftY = (float)(yPostH * graphParameter.YInterval / valueScaleW);
                foreach (string val in yScaleList)
                {
                    SizeF scaleSize = graphics.MeasureString(val, graphParameter.YAxisScaleFont);
                    // A label is drawn only if it lies wholly below the previous label plus a
                    // 1-pixel gap, which avoids overlapping text; the grid line and ticks are
                    // still drawn for skipped labels.
                    if (paintedYScaleTop > yAxisScaleShiftY)
                    {
                        graphics.DrawString(val, graphParameter.YAxisScaleFont,
                            graphParameter.YAxisScalePen.Brush, valuePosition, yAxisScaleShiftY);
                        paintedYScaleTop = yAxisScaleShiftY - scaleSize.Height - 1.0f;
                    }
                    // A full-width grid line sits at the label's center, followed by short ticks
                    // of AxisScaleLength pointing inward from the left and right borders.
                    graphics.DrawLine(graphParameter.YAxisScaleLinePen,
                        xPlotLeft, yAxisScaleShiftY + yScaleSize.Height / 2.0f,
                        xPlotRight, yAxisScaleShiftY + yScaleSize.Height / 2.0f);
                    graphics.DrawLine(graphParameter.YAxisScalePen,
                        xPlotLeft, yAxisScaleShiftY + yScaleSize.Height / 2.0f,
                        xPlotLeft + graphParameter.AxisScaleLength, yAxisScaleShiftY + yScaleSize.Height / 2.0f);
                    graphics.DrawLine(graphParameter.YAxisScalePen,
                        xPlotRight - graphParameter.AxisScaleLength, yAxisScaleShiftY + yScaleSize.Height / 2.0f,
                        xPlotRight, yAxisScaleShiftY + yScaleSize.Height / 2.0f);
                    // Moves up one interval for the next label.
                    yAxisScaleShiftY -= yScaleShiftY;
                }

                //Drawn additional horizontal lines.
                if (additionalLines != null)
                {
                    // The pen list is indexed in parallel with the values, so it needs at least as
                    // many entries as there are lines.
                    for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        // The shared scale variable is reused to hold this line's pixel y,
                        // computed with the same linear mapping as the bars.
                        yAxisScaleShiftY = yPlotBottom - (float)(yPostH * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / valueScaleW);
                        graphics.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, yAxisScaleShiftY,
                            xPlotRight, yAxisScaleShiftY);
                        string addiText = additionalLines.AdditionalHorizontalLines[i].ToString(
                            graphParameter.YAxisScaleFormat);
                        SizeF scaleSize = graphics.MeasureString(addiText, graphParameter.YAxisScaleFont);
                        // The value is drawn at the left edge (x 0), vertically centered on the
                        // line, with no overlap check against the scale labels.
                        graphics.DrawString(addiText, graphParameter.YAxisScaleFont,
                            graphParameter.YAxisScalePen.Brush, valuePosition, yAxisScaleShiftY - scaleSize.Height / 2.0f);
                    }
                }

                //Drawing bar chart.
                float currentX = xPlotLeft
                    + 2.0f
                    + BAR_CHART_SPACING
                    + BAR_WIDTH / 2.0f;
                // currentX is the center of the current bar; the first one sits 2 pixels plus one
                // spacing plus half a bar width right of the left border.
                for (int i = 0; i < barUnitList.Count; i++)
                {
                    float yTop = yPlotBottom - (float)(yPostH
                        * (barUnitList[i].UpperValue - graphParameter.YMin) / valueScaleW);
                    float yCenter = yPlotBottom - (float)(yPostH
                        * (barUnitList[i].CenterValue - graphParameter.YMin) / valueScaleW);

                    float yBottom = yPlotBottom - (float)(yPostH
                        * (barUnitList[i].LowerValue - graphParameter.YMin) / valueScaleW);

                    // Vertical stem first, then three ticks BAR_WIDTH wide at the upper, center
                    // and lower values.
                    graphics.DrawLine(chartPens[i], currentX, yTop, currentX, yBottom);
                    graphics.DrawLine(chartPens[i], currentX - BAR_WIDTH / 2, yTop, currentX + BAR_WIDTH / 2, yTop);
                    graphics.DrawLine(chartPens[i], currentX - BAR_WIDTH / 2, yCenter, currentX + BAR_WIDTH / 2, yCenter);
                    graphics.DrawLine(chartPens[i], currentX - BAR_WIDTH / 2, yBottom, currentX + BAR_WIDTH / 2, yBottom);

                    // Value labels start 2 pixels right of the ticks' right ends.
                    float scaleLeftX = currentX + BAR_WIDTH / 2 + 2.0f;

                    string valText = barUnitList[i].UpperValue.ToString(graphParameter.YAxisScaleFormat);
                    SizeF valStringSize = graphics.MeasureString(valText, graphParameter.YAxisScaleFont);
                    graphics.DrawString(valText, graphParameter.YAxisScaleFont,
                        chartPens[i].Brush,
                        scaleLeftX, yTop - valStringSize.Height / 2);

                    // Widest extent so far right of the bar center; the center and lower labels
                    // can widen it, and so can the name width below.
                    float xScaleWidth = valStringSize.Width + BAR_WIDTH / 2 + 2.0f;

                    valText = barUnitList[i].CenterValue.ToString(graphParameter.YAxisScaleFormat);
                    valStringSize = graphics.MeasureString(valText, graphParameter.YAxisScaleFont);
                    graphics.DrawString(valText, graphParameter.YAxisScaleFont,
                        chartPens[i].Brush,
                        scaleLeftX, yCenter - valStringSize.Height / 2);
                    if (xScaleWidth < valStringSize.Width + BAR_WIDTH / 2 + 2.0f)
                    {
                        xScaleWidth = valStringSize.Width + BAR_WIDTH / 2 + 2.0f;
                    }

                    valText = barUnitList[i].LowerValue.ToString(graphParameter.YAxisScaleFormat);
                    valStringSize = graphics.MeasureString(valText, graphParameter.YAxisScaleFont);
                    graphics.DrawString(valText, graphParameter.YAxisScaleFont,
                        chartPens[i].Brush,
                        scaleLeftX, yBottom - valStringSize.Height / 2);
                    if (xScaleWidth < valStringSize.Width + BAR_WIDTH / 2 + 2.0f)
                    {
                        xScaleWidth = valStringSize.Width + BAR_WIDTH / 2 + 2.0f;
                    }

                    SizeF barLabelSize = graphics.MeasureString(xScaleList[i], graphParameter.XAxisScaleFont);
                    // The name's left edge is at the bar center, just under the plot area.
                    graphics.DrawString(xScaleList[i], graphParameter.XAxisScaleFont,
                        graphParameter.XAxisScalePen.Brush,
                        currentX, yPlotBottom + 2.0f);
                    if (xScaleWidth < barLabelSize.Width)
                    {
                        xScaleWidth = barLabelSize.Width;
                    }
                    // Advances by the widest extent plus spacing; for example, labels of 20, 24
                    // and 18 give 24 + 2.5 + 2 = 28.5, a name 30 wide raises that to 30, and
                    // currentX grows by 35.
                    currentX += xScaleWidth + BAR_CHART_SPACING;
                }
            }
            catch (Exception e)
            {
                // Any drawing error is written to the debug output and reported as false; whatever
                // was drawn before the error stays on the picture's bitmap.
                System.Diagnostics.Debug.WriteLine(ToString() + ".PlotBarChart() ");
                System.Diagnostics.Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                // Only the Graphics object is released; the bitmap stays owned by the picture box.
                if (graphics != null) graphics.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Calculate format
        /// </summary>
        /// <param name="val">Value</param>
        /// <returns>Format</returns>
        public static string CalcFormat(double val)
        {
            // Delegates to LineChart so both chart types format numbers the same way.
            return LineChart.CalcFormat(val);
        }

        /// <summary>
        /// Calculate axis parameters
        /// </summary>
        /// <param name="data">Series of data</param>
        /// <param name="additionalHorizontalLines">Horizontal additional lins</param>
        /// <param name="centerZero">If true, zero is center</param>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="interval">Interval</param>
        /// <returns>If true, this function successful</returns>
        public static bool CalcAxisInfo(BarUnit[] data, double[] additionalHorizontalLines, bool centerZero, out double min, out double max, out double interval)
        {
            // The out parameters are set first because C# requires them to be assigned before the
            // early return below.
            min = 0.0;
            max = 0.0;
            interval = 0.0;

            //Confirmation of data
            if (data == null || data.Length == 0) return false;

            //Find minimum and maximum values
            min = Double.MaxValue;
            // These extreme starting values let the first unit set both bounds; only LowerValue
            // can lower min and only UpperValue can raise max, so CenterValue never affects the
            // range.
            max = Double.MinValue;
            for (int i = 0; i < data.Length; ++i)
            {
                if (min > data[i].LowerValue) min = data[i].LowerValue;
                if (max < data[i].UpperValue) max = data[i].UpperValue;
            }
            if (null != additionalHorizontalLines)
            {
                for (int i = 0; i < additionalHorizontalLines.Length; ++i)
                {
                    // Extra lines widen the range so that they also fall within the computed axis.
                    if (min > additionalHorizontalLines[i]) min = additionalHorizontalLines[i];
                    if (max < additionalHorizontalLines[i]) max = additionalHorizontalLines[i];
                }
            }
            // LineChart adjusts min and max through ref and supplies the interval; its result is
            // returned unchanged.
            return LineChart.CalcAxisInfo(centerZero, ref min, ref max, out interval);
        }
        /// <summary>
        /// Calculate axis parameters
        /// </summary>
        /// <param name="data">Series of data</param>
        /// <param name="additionalLines">Horizontal additional lins</param>
        /// <param name="centerZero">If true, zero is center</param>
        /// <param name="min">Minimum value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="interval">Interval</param>
        /// <returns>If true, this function successful</returns>
        public static bool CalcAxisInfo(List<BarUnit> data, AdditionalLines additionalLines, bool centerZero, out double min, out double max, out double interval)
        {
            // The list overload converts its arguments to arrays and reuses the array overload,
            // passing null when there are no extra lines.
            if (additionalLines != null)
            {
                return CalcAxisInfo(data.ToArray(), additionalLines.AdditionalHorizontalLines.ToArray(), centerZero, out min, out max, out interval);
            }
            else
            {
                return CalcAxisInfo(data.ToArray(), null, centerZero, out min, out max, out interval);
            }
        }
    }
}
