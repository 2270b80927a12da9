/*
 * Draws multi-series line charts into a WinForms PictureBox. Each call swaps in a new bitmap sized
 * to the control, then paints in order: the graph title, the y axis title, the x axis title, a
 * framed plot area, tick labels with grid lines and tick marks, optional reference lines, and
 * finally the data as straight segments between consecutive points. The five PlotBottomXAxisChart
 * overloads share this layout: measured text sizes set the margins, then values map linearly from
 * the parameter ranges onto the plot rectangle. Static CalcFormat and CalcAxisInfo derive a number
 * format, rounded axis bounds with an interval, or an integer step for dates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;

namespace Common.Graph
{
    /// <summary>
    /// Holds no fields besides a constant, so each plot call depends only on its arguments and on
    /// the PictureBox it redraws, and the methods need no particular call order.
    /// </summary>
    public class LineChart
    {
        private const Boolean DEBUG_MODE = false;

        /// <summary>
        /// Plot a multi-line chart with its bottom X axis.
        /// </summary>
        /// <param name="picture">the picture object to be plotted</param>
        /// <param name="xData">X axis data</param>
        /// <param name="yData">Y axis data</param>
        /// <param name="chartPens">pens for each line (color, dash, size)</param>
        /// <param name="graphParameter">parameters for plottings</param>
        /// <param name="additionalLines">Additional lines to be plotted between</param>
        /// <returns>true: success; false: failure</returns>
        public Boolean PlotBottomXAxisChart(PictureBox picture, List<Double[]> xData, List<Double[]> yData, List<Pen> chartPens, GraphParameter graphParameter, AdditionalLines additionalLines)
        {
            // variable initialization
            if (picture == null) return false;

            // Series are paired by position: x series j is drawn against y series j with pen j, so
            // both lists must hold the same number of arrays. chartPens is not checked, so fewer
            // pens than series makes the indexer throw inside the try block, which becomes a false
            // return.
            if (xData == null || yData == null || xData.Count() != yData.Count()) return false;

            // Points within a series are paired by index, so each x array must match its y array
            // in length. An empty pair passes and simply draws no segment.
            for (int i = 0; i < xData.Count; i++)
            {
                if (xData[i].Length != yData[i].Length)
                    return false;
            }

            if (graphParameter == null) return false;

            // Declared outside the try so the finally block can dispose it however the method
            // exits.
            Graphics graph = null;
            try
            {
                // initialize the graph
                picture.Refresh();
                // The old image is set aside and disposed only after the control points at the new
                // bitmap, so the PictureBox never holds a disposed image.
                Image oldImage = picture.Image;
                // The bitmap takes the control's current size, and every later coordinate comes
                // from picture.Image.Width and Height, so a resized control needs another call to
                // redraw at the new size.
                picture.Image = new Bitmap(picture.Width, picture.Height);
                // release the previous chart
                if (oldImage != null) oldImage.Dispose();
                // create graphic drawing object
                graph = Graphics.FromImage(picture.Image);
                // size for graph title, x axis title and y axis title
                SizeF graphTitleSize = graph.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                // draw graph title
                graph.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphTitleSize.Width) / 2, 0);
                // size for x axis title and y axis title
                SizeF xAxisTitleSize = graph.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                // Only the height of the y axis title is used later, to push the plot top below
                // it. Its width is not compared with the left margin.
                SizeF yAxisTitleSize = graph.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // calculate x axis scale texts
                List<String> xAxisScaleList = new List<String>();
                Double tmpXAxisScale;
                // Tick labels start at XMin and step by XInterval while strictly below XMax, and
                // XMax is then appended. With XMin 0, XMax 10 and XInterval 2.5 the list is 0,
                // 2.5, 5, 7.5, 10. XInterval must be positive for the loop to end.
                for (tmpXAxisScale = graphParameter.XMin; tmpXAxisScale < graphParameter.XMax; tmpXAxisScale += graphParameter.XInterval)
                {
                    xAxisScaleList.Add(tmpXAxisScale.ToString(graphParameter.XAxisScaleFormat));
                }
                // Appending XMax unconditionally gives the list at least one entry, which the
                // Count - 1 lookups below rely on.
                xAxisScaleList.Add(graphParameter.XMax.ToString(graphParameter.XAxisScaleFormat));

                // calculate y axis scale texts
                List<String> yAxisScaleList = new List<String>();
                Double tmpYAxisScale;
                // Y labels follow the same rule: YMin upward by YInterval while below YMax, then
                // YMax. The first entry belongs to the bottom edge and the last to the top.
                for (tmpYAxisScale = graphParameter.YMin; tmpYAxisScale < graphParameter.YMax; tmpYAxisScale += graphParameter.YInterval)
                {
                    yAxisScaleList.Add(tmpYAxisScale.ToString(graphParameter.YAxisScaleFormat));
                }
                yAxisScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));

                // find the longest data in yAxisScaleList, to determine the position of x axis title
                SizeF xScaleSize = graph.MeasureString(xAxisScaleList[xAxisScaleList.Count - 1], graphParameter.XAxisScaleFont);
                // Only the first and last y labels are measured, and the wider one is kept. Its
                // width becomes the left margin and its height the offset used to center labels on
                // grid lines. A wider label in the middle of the list is not considered.
                SizeF yScaleSize = graph.MeasureString(yAxisScaleList[yAxisScaleList.Count - 1], graphParameter.YAxisScaleFont);
                if (yScaleSize.Width < graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont).Width)
                {
                    yScaleSize = graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont);
                }

                // draw y axis title
                graph.DrawString(
                    graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont,
                    graphParameter.YAxisTitlePen.Brush,
                    0,
                    graphTitleSize.Height + 1);

                // calculate new position for x axis title and y axis title
                float yPlotTop = graphTitleSize.Height + 1 + yAxisTitleSize.Height + 1 + yScaleSize.Height / 2;
                // The top edge sits below the graph title, the y axis title and half a label
                // height, so the topmost y label, centered on that edge, stays clear of the
                // titles. The left edge leaves room for y labels, which are drawn from x = 0.
                float xPlotLeft = yScaleSize.Width + 1;
                // The right edge is pulled in by half the width of the last x label, so that
                // label, centered on the right edge, still fits inside the bitmap.
                float xPlotRight = picture.Image.Width - (xScaleSize.Width / 2);
                // draw x axis title
                graph.DrawString(
                    graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont,
                    graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xAxisTitleSize.Width) / 2,
                    picture.Image.Height - xScaleSize.Height);

                // plota frame to put the whole graph within
                float yPlotBottom = picture.Image.Height - xScaleSize.Height - 1 - xScaleSize.Height - 1;
                // The bottom edge above reserves two x-label heights plus 2 pixels: one row for
                // the tick labels and one for the x axis title, which is drawn at image height
                // minus one label height. With a 300 pixel image and 15 pixel labels, the frame
                // bottom is at 268.
                float postAxisWidth = xPlotRight - xPlotLeft;
                float postAxisHeight = yPlotBottom - yPlotTop;
                // Data ranges for every mapping below: a value x lands at xPlotLeft +
                // postAxisWidth * (x - XMin) / xDataRange. With XMin 0, XMax 10 and a 400 pixel
                // wide plot, x = 2.5 lands 100 pixels right of the left edge.
                Double xDataRange = graphParameter.XMax - graphParameter.XMin;
                Double yDataRange = graphParameter.YMax - graphParameter.YMin;

                // draw chart border
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                // The frame's horizontal edges use the x scale pen and its vertical edges the y
                // scale pen.
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                // temporal x and y positions
                float tmpXPosition = xPlotLeft;
                // X tick labels are drawn with their top one pixel below the frame.
                float tmpYPosition = yPlotBottom + 1;

                // scale result showing now
                float yPosResultNow = picture.Image.Height;
                // These track how far labels already reach. xPosResultNow is one pixel past the
                // right end of the last drawn x label, and yPosResultNow is the limit that the
                // next y label's top must lie above. They start at the left and bottom edges of
                // the bitmap.
                float xPosResultNow = 0;

                // Pixel spacing between x ticks is width times interval over range: 400 * 2.5 / 10
                // gives 100 pixels per tick.
                float XscaleDist = (float)(postAxisWidth * graphParameter.XInterval / xDataRange);

                // plot bottom x axis
                foreach (String curXScale in xAxisScaleList)
                {
                    SizeF curXScaleSize = graph.MeasureString(curXScale, graphParameter.XAxisScaleFont);
                    // A label is drawn only if its left end starts right of the previous drawn
                    // label's limit. Labels that would overlap are skipped, but the grid line and
                    // tick marks at that position are still drawn.
                    if (xPosResultNow < (tmpXPosition - (curXScaleSize.Width / 2)))
                    {
                        graph.DrawString(curXScale, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, tmpXPosition - (curXScaleSize.Width / 2), tmpYPosition);
                        xPosResultNow = tmpXPosition + (curXScaleSize.Width / 2) + 1;
                    }
                    // A full-height grid line in the scale line pen, then short ticks of
                    // AxisScaleLength pointing inward from the top and bottom edges.
                    graph.DrawLine(graphParameter.XAxisScaleLinePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotTop + graphParameter.AxisScaleLength);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotBottom - graphParameter.AxisScaleLength, tmpXPosition, yPlotBottom);
                    // Ticks advance by a constant distance, so the n-th label sits n * XscaleDist
                    // from the left edge whatever value it shows.
                    tmpXPosition += XscaleDist;
                }

                // reset position for y sacle text
                tmpXPosition = 0;
                // Y labels are placed by their top, so the first starts half a label height above
                // the bottom edge to center it on the YMin grid line. Each grid line below adds
                // that half height back to reach the tick pixel.
                tmpYPosition = yPlotBottom - (yScaleSize.Height / 2);

                // calculate scale distance
                float YscaleDist = (float)(postAxisHeight * graphParameter.YInterval / yDataRange);

                // plot y axis on the left

                foreach (String curYScale in yAxisScaleList)
                {
                    SizeF curYScaleSize = graph.MeasureString(curYScale, graphParameter.YAxisScaleFont);
                    // Labels move upward. One is drawn only if its top lies above the previous
                    // drawn label's top minus that label's height and one pixel, which skips
                    // labels that would overlap on a dense scale.
                    if (yPosResultNow > tmpYPosition)
                    {
                        // Drawn left-aligned at x = 0, inside the margin sized from the wider end
                        // label.
                        graph.DrawString(curYScale, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, tmpXPosition, tmpYPosition);
                        yPosResultNow = tmpYPosition - curYScaleSize.Height - 1;
                    }
                    // A horizontal grid line across the plot, then inward ticks from the left and
                    // right edges, all at the tick pixel.
                    graph.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotLeft + graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    // Subtracting moves up the bitmap, since pixel y grows downward.
                    tmpYPosition -= YscaleDist;
                }

                // Reference lines are optional. Each value list is read in parallel with its pen
                // list, so pen i draws value i and each pen list needs at least as many entries as
                // its values.
                if (additionalLines != null)
                {
                    // plot additional vertical lines
                    for (int i = 0; i < additionalLines.AdditionalVerticalLines.Count; i++)
                    {
                        // Same linear mapping as the data, so a line at XMin falls on the left
                        // edge and one at XMax on the right edge.
                        tmpXPosition = xPlotLeft + (float)(postAxisWidth * (additionalLines.AdditionalVerticalLines[i] - graphParameter.XMin) / xDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalVerticalLinesPens[i],
                            tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    }

                    // plot additional horizontal lines
                    for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        // Inverted mapping: YMin falls on the bottom edge and YMax on the top
                        // edge.
                        tmpYPosition = yPlotBottom - (float)(postAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / yDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, tmpYPosition, xPlotRight, tmpYPosition);
                    }
                }

                // start plot data
                for (int j = 0; j < xData.Count; j++)
                {
                    // Each series is drawn as segments between consecutive points, in list order,
                    // so later series paint over earlier ones. A series with fewer than two points
                    // draws nothing. No clip is set, so values outside the parameter ranges map
                    // outside the frame.
                    for (int i = 1; i < xData[j].Length; i++)
                    {
                        Double x1Value = xData[j][i - 1];
                        Double x2Value = xData[j][i];
                        Double y1Value = yData[j][i - 1];
                        Double y2Value = yData[j][i];

                        // get corrdinate for each pair of (x, y)
                        float pos1 = xPlotLeft + (float)(postAxisWidth * (x1Value - graphParameter.XMin) / xDataRange);
                        // Pixel y grows downward, hence the subtraction from the bottom edge. With
                        // YMin 0, YMax 100 and a 200 pixel high plot, y = 25 lands 50 pixels above
                        // yPlotBottom.
                        float ypos1 = yPlotBottom - (float)(postAxisHeight * (y1Value - graphParameter.YMin) / yDataRange);
                        float pos2 = xPlotLeft + (float)(postAxisWidth * (x2Value - graphParameter.XMin) / xDataRange);
                        float ypos2 = yPlotBottom - (float)(postAxisHeight * (y2Value - graphParameter.YMin) / yDataRange);

                        // plot a line between 
                        graph.DrawLine(chartPens[j], pos1, ypos1, pos2, ypos2);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while drawing ends here, including an index past the end of
                // chartPens or of the reference pens. The message goes to debug output and false
                // is returned, and the PictureBox may keep a partly drawn new bitmap.
                Debug.WriteLine(ToString() + ".PlotBottomXAxisChart() ");
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                // Only the Graphics is disposed. The new bitmap stays with the PictureBox and is
                // released by the next plot call.
                if (graph != null) graph.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Here x positions come from point indexes, not from the DateTime values: point i sits i /
        /// (n - 1) of the way across the plot, and the dates only supply tick labels. Every y
        /// series must have exactly xData.Length points. The number of series is not compared with
        /// anything.
        /// </summary>
        public Boolean PlotBottomXAxisChart(PictureBox picture, DateTime[] xData, List<Double[]> yData, List<Pen> chartPens, GraphParameter2 graphParameter, AdditionalLines additionalLines)
        {
            // variable initialization
            if (picture == null) return false;

            if (xData == null || yData == null) return false;

            for (int i = 0; i < yData.Count; i++)
            {
                if (xData.Length != yData[i].Length)
                    return false;
            }

            if (graphParameter == null) return false;

            Graphics graph = null;
            try
            {
                // initialize the graph
                picture.Refresh();
                Image oldImage = picture.Image;
                picture.Image = new Bitmap(picture.Width, picture.Height);
                // release the previous chart
                if (oldImage != null) oldImage.Dispose();
                // create graphic drawing object
                graph = Graphics.FromImage(picture.Image);
                // size for graph title, x axis title and y axis title
                SizeF graphTitleSize = graph.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                // draw graph title
                graph.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphTitleSize.Width) / 2, 0);
                // size for x axis title and y axis title
                SizeF xAxisTitleSize = graph.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                SizeF yAxisTitleSize = graph.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // calculate x axis scale texts
                List<String> xAxisScaleList = new List<String>();
                // The label format comes from GraphParameter2.GetDateTimeFormat for the configured
                // XDataType.
                String xFormat = GraphParameter2.GetDateTimeFormat(graphParameter.XDataType);
                // Expected label count including the last point, by integer division: (n + k - 2)
                // / k + 1 for n dates and step k. With n = 25 and k = 10 this is 3 + 1 = 4, and
                // with n = 21 it is 2 + 1 = 3. XIntervalDateTime must be at least 1.
                int intervals = (xData.Length + graphParameter.XIntervalDateTime - 2) / graphParameter.XIntervalDateTime + 1;
                int actIntervals = 0;

                // Labels are taken at indexes 0, k, 2k and so on, so for n = 25 and k = 10 they
                // come from indexes 0, 10 and 20.
                for (int i = 0; i < xData.Length; i += graphParameter.XIntervalDateTime)
                {
                    // Each label formats the date at that index with the format chosen above.
                    xAxisScaleList.Add(xData[i].ToString(xFormat));
                    actIntervals++;
                }

                // The last date is appended only when the stepped labels did not reach it. For n =
                // 25, three labels against four expected adds index 24, while for n = 21 the
                // labels already end on index 20 and nothing is added.
                if (actIntervals < intervals)
                {
                    xAxisScaleList.Add(xData[xData.Length - 1].ToString(xFormat));
                }

                // calculate y axis scale texts
                List<String> yAxisScaleList = new List<String>();
                Double tmpYAxisScale;

                // Unlike the numeric overloads, YMax is labeled only when the expected count
                // floor(range / interval) + 1 exceeds the stepped labels, that is, when the range
                // holds a whole number of intervals, up to floating-point rounding. With YMin 0,
                // YMax 10 and YInterval 2.5 the count is 5 against 4, so 10 is appended. With
                // YInterval 3 it is 4 against 0, 3, 6, 9, so nothing is added.
                intervals = (int)Math.Floor((graphParameter.YMax - graphParameter.YMin) / graphParameter.YInterval) + 1;
                actIntervals = 0;
                for (tmpYAxisScale = graphParameter.YMin; tmpYAxisScale < graphParameter.YMax; tmpYAxisScale += graphParameter.YInterval)
                {
                    yAxisScaleList.Add(tmpYAxisScale.ToString(graphParameter.YAxisScaleFormat));
                    actIntervals++;
                }

                if (actIntervals < intervals)
                {
                    yAxisScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));
                }

                // find the longest data in yAxisScaleList, to determine the position of x axis title
                SizeF xScaleSize = graph.MeasureString(xAxisScaleList[xAxisScaleList.Count - 1], graphParameter.XAxisScaleFont);
                SizeF yScaleSize = graph.MeasureString(yAxisScaleList[yAxisScaleList.Count - 1], graphParameter.YAxisScaleFont);
                if (yScaleSize.Width < graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont).Width)
                {
                    yScaleSize = graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont);
                }

                // draw y axis title
                graph.DrawString(
                    graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont,
                    graphParameter.YAxisTitlePen.Brush,
                    0,
                    graphTitleSize.Height + 1);

                // calculate new position for x axis title and y axis title
                float yPlotTop = graphTitleSize.Height + 1 + yAxisTitleSize.Height + 1 + yScaleSize.Height / 2;
                // Margins are derived from the measured end labels exactly as in the numeric
                // overloads.
                float xPlotLeft = yScaleSize.Width + 1;
                float xPlotRight = picture.Image.Width - (xScaleSize.Width / 2);
                // draw x axis title
                graph.DrawString(
                    graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont,
                    graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xAxisTitleSize.Width) / 2,
                    picture.Image.Height - xScaleSize.Height);

                // plota frame to put the whole graph within
                float yPlotBottom = picture.Image.Height - xScaleSize.Height - 1 - xScaleSize.Height - 1 - yScaleSize.Height / 2;
                // The frame bottom sits an extra half y-label height higher than in the numeric
                // overloads.
                float postAxisWidth = xPlotRight - xPlotLeft;
                float postAxisHeight = yPlotBottom - yPlotTop;
                // The x range is counted in point steps: n dates span n - 1 steps, so a single
                // date gives a range of 0.
                int xDataRange = xData.Length - 1;
                Double yDataRange = graphParameter.YMax - graphParameter.YMin;

                // draw chart border
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                // temporal x and y positions
                float tmpXPosition = xPlotLeft;
                // The label top is set half a y-label height plus one pixel below the raised
                // frame, which puts the x label row at the same absolute height as in the numeric
                // overloads.
                float tmpYPosition = yPlotBottom + yScaleSize.Height / 2 + 1;

                // scale result showing now
                float yPosResultNow = picture.Image.Height;
                float xPosResultNow = 0;

                // Pixels per data point: a 480 pixel plot with 25 dates gives 480 / 24 = 20
                // pixels.
                float XscaleDist = (float)(((Double)postAxisWidth) / xDataRange);

                // plot bottom x axis
                foreach (String curXScale in xAxisScaleList)
                {
                    SizeF curXScaleSize = graph.MeasureString(curXScale, graphParameter.XAxisScaleFont);
                    if (xPosResultNow < (tmpXPosition - (curXScaleSize.Width / 2)))
                    {
                        graph.DrawString(curXScale, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, tmpXPosition - (curXScaleSize.Width / 2), tmpYPosition);
                        xPosResultNow = tmpXPosition + (curXScaleSize.Width / 2) + 1;
                    }
                    graph.DrawLine(graphParameter.XAxisScaleLinePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotTop + graphParameter.AxisScaleLength);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotBottom - graphParameter.AxisScaleLength, tmpXPosition, yPlotBottom);
                    // Ticks advance XIntervalDateTime points at a time and are capped at the right
                    // edge, so the appended last-date label lands there. With 20 pixels per point
                    // and a step of 10, ticks fall at 0, 200 and 400 pixels, then min(600, 480) =
                    // 480, which is index 24.
                    tmpXPosition = Math.Min(tmpXPosition + XscaleDist * graphParameter.XIntervalDateTime, xPlotRight);
                }

                // reset position for y sacle text
                tmpXPosition = 0;
                tmpYPosition = yPlotBottom - (yScaleSize.Height / 2);

                // calculate scale distance
                float YscaleDist = (float)(postAxisHeight * graphParameter.YInterval / yDataRange);

                // plot y axis on the left

                foreach (String curYScale in yAxisScaleList)
                {
                    SizeF curYScaleSize = graph.MeasureString(curYScale, graphParameter.YAxisScaleFont);
                    // Y labels, grid lines and ticks follow the same overlap rule and spacing as
                    // in the numeric overloads.
                    if (yPosResultNow > tmpYPosition)
                    {
                        graph.DrawString(curYScale, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, tmpXPosition, tmpYPosition);
                        yPosResultNow = tmpYPosition - curYScaleSize.Height - 1;
                    }
                    graph.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotLeft + graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    tmpYPosition -= YscaleDist;
                }

                // Only horizontal reference lines are drawn in this overload;
                // AdditionalVerticalLines is not read.
                if (additionalLines != null)
                {
                    // plot additional horizontal lines
                    for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        tmpYPosition = yPlotBottom - (float)(postAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / yDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, tmpYPosition, xPlotRight, tmpYPosition);
                    }
                }

                // start plot data
                for (int j = 0; j < yData.Count; j++)
                {
                    // Every series is walked over xData.Length points, which validation made equal
                    // to each series length.
                    for (int i = 1; i < xData.Length; i++)
                    {
                        Double y1Value = yData[j][i - 1];
                        Double y2Value = yData[j][i];

                        // get corrdinate for each pair of (x, y)
                        float x1Pos = xPlotLeft + (float)((Double)XscaleDist * (i - 1));
                        // X comes from the point index alone: point i sits XscaleDist * i right of
                        // the left edge, so uneven gaps between dates are drawn as even steps.
                        float y1Pos = yPlotBottom - (float)(postAxisHeight * (y1Value - graphParameter.YMin) / yDataRange);
                        float x2Pos = xPlotLeft + (float)((Double)XscaleDist * i);
                        float y2Pos = yPlotBottom - (float)(postAxisHeight * (y2Value - graphParameter.YMin) / yDataRange);


                        // plot a line between 
                        graph.DrawLine(chartPens[j], x1Pos, y1Pos, x2Pos, y2Pos);
                    }
                }

            }
            catch (Exception e)
            {
                // Failures are reported as in the other overloads, with debug output and a false
                // return.
                Debug.WriteLine(ToString() + ".PlotBottomXAxisChart() ");
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Plot a multi-line chart with its bottom X axis.
        /// </summary>
        /// <param name="picture">the picture object to be plotted</param>
        /// <param name="xData">X axis data</param>
        /// <param name="yData">Y axis data</param>
        /// <param name="chartPens">pens for each line (color, dash, size)</param>
        /// <param name="graphParameter">parameters for plottings</param>
        /// <param name="additionalLines">Additional lines to be plotted between</param>
        /// <returns>true: success; false: failure</returns>
        public Boolean PlotBottomXAxisChart(PictureBox picture, List<int[]> xData, List<int[]> yData, List<Pen> chartPens, GraphParameter graphParameter, AdditionalLines additionalLines)
        {
            // variable initialization
            if (picture == null) return false;

            // Same pairing rules as the Double overload: equal series counts, and equal lengths
            // within each x and y pair.
            if (xData == null || yData == null || xData.Count() != yData.Count()) return false;

            for (int i = 0; i < xData.Count; i++)
            {
                if (xData[i].Length != yData[i].Length)
                    return false;
            }

            if (graphParameter == null) return false;

            Graphics graph = null;
            try
            {
                // initialize the graph
                picture.Refresh();
                Image oldImage = picture.Image;
                picture.Image = new Bitmap(picture.Width, picture.Height);
                // release the previous chart
                if (oldImage != null) oldImage.Dispose();
                // create graphic drawing object
                graph = Graphics.FromImage(picture.Image);
                // size for graph title, x axis title and y axis title
                SizeF graphTitleSize = graph.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                // draw graph title
                graph.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphTitleSize.Width) / 2, 0);
                // size for x axis title and y axis title
                SizeF xAxisTitleSize = graph.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                SizeF yAxisTitleSize = graph.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // calculate x axis scale texts
                List<String> xAxisScaleList = new List<String>();

                // Tick values are stepped as double even though the data are int, so a fractional
                // XInterval still produces labels.
                for (double fTmp = graphParameter.XMin; fTmp < graphParameter.XMax; fTmp += graphParameter.XInterval)
                {
                    xAxisScaleList.Add(fTmp.ToString(graphParameter.XAxisScaleFormat));
                }
                // XMax closes the list here too, whatever the number of steps.
                xAxisScaleList.Add(graphParameter.XMax.ToString(graphParameter.XAxisScaleFormat));

                // calculate y axis scale texts
                List<String> yAxisScaleList = new List<String>();

                for (Double tmpYAxisScale = graphParameter.YMin; tmpYAxisScale < graphParameter.YMax; tmpYAxisScale += graphParameter.YInterval)
                {
                    yAxisScaleList.Add(tmpYAxisScale.ToString(graphParameter.YAxisScaleFormat));
                }
                yAxisScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));

                // find the longest data in yAxisScaleList, to determine the position of x axis title
                SizeF xScaleSize = graph.MeasureString(xAxisScaleList[xAxisScaleList.Count - 1], graphParameter.XAxisScaleFont);
                SizeF yScaleSize = graph.MeasureString(yAxisScaleList[yAxisScaleList.Count - 1], graphParameter.YAxisScaleFont);
                if (yScaleSize.Width < graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont).Width)
                {
                    yScaleSize = graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont);
                }

                // draw y axis title
                graph.DrawString(
                    graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont,
                    graphParameter.YAxisTitlePen.Brush,
                    0,
                    graphTitleSize.Height + 1);

                // calculate new position for x axis title and y axis title
                float yPlotTop = graphTitleSize.Height + 1 + yAxisTitleSize.Height + 1 + yScaleSize.Height / 2;
                float xPlotLeft = yScaleSize.Width + 1;
                float xPlotRight = picture.Image.Width - (xScaleSize.Width / 2);
                // draw x axis title
                graph.DrawString(
                    graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont,
                    graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xAxisTitleSize.Width) / 2,
                    picture.Image.Height - xScaleSize.Height);

                // plota frame to put the whole graph within
                float yPlotBottom = picture.Image.Height - xScaleSize.Height - 1 - xScaleSize.Height - 1;
                float postAxisWidth = xPlotRight - xPlotLeft;
                float postAxisHeight = yPlotBottom - yPlotTop;
                Double xDataRange = graphParameter.XMax - graphParameter.XMin;
                Double yDataRange = graphParameter.YMax - graphParameter.YMin;

                // draw chart border
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                // temporal x and y positions
                float tmpXPosition = xPlotLeft;
                float tmpYPosition = yPlotBottom + 1;

                // scale result showing now
                float yPosResultNow = picture.Image.Height;
                float xPosResultNow = 0;

                // Tick spacing and the label overlap rule match the Double overload.
                float XscaleDist = (float)(postAxisWidth * graphParameter.XInterval / xDataRange);

                // plot bottom x axis
                foreach (String curXScale in xAxisScaleList)
                {
                    SizeF curXScaleSize = graph.MeasureString(curXScale, graphParameter.XAxisScaleFont);
                    if (xPosResultNow < (tmpXPosition - (curXScaleSize.Width / 2)))
                    {
                        graph.DrawString(curXScale, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, tmpXPosition - (curXScaleSize.Width / 2), tmpYPosition);
                        xPosResultNow = tmpXPosition + (curXScaleSize.Width / 2) + 1;
                    }
                    graph.DrawLine(graphParameter.XAxisScaleLinePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotTop + graphParameter.AxisScaleLength);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotBottom - graphParameter.AxisScaleLength, tmpXPosition, yPlotBottom);
                    tmpXPosition += XscaleDist;
                }

                // reset position for y sacle text
                tmpXPosition = 0;
                tmpYPosition = yPlotBottom - (yScaleSize.Height / 2);

                // calculate scale distance
                float YscaleDist = (float)(postAxisHeight * graphParameter.YInterval / yDataRange);

                // plot y axis on the left

                foreach (String curYScale in yAxisScaleList)
                {
                    SizeF curYScaleSize = graph.MeasureString(curYScale, graphParameter.YAxisScaleFont);
                    if (yPosResultNow > tmpYPosition)
                    {
                        graph.DrawString(curYScale, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, tmpXPosition, tmpYPosition);
                        yPosResultNow = tmpYPosition - curYScaleSize.Height - 1;
                    }
                    graph.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotLeft + graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    tmpYPosition -= YscaleDist;
                }

                if (additionalLines != null)
                {
                    // plot additional vertical lines
                    for (int i = 0; i < additionalLines.AdditionalVerticalLines.Count; i++)
                    {
                        tmpXPosition = xPlotLeft + (float)(postAxisWidth * (additionalLines.AdditionalVerticalLines[i] - graphParameter.XMin) / xDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalVerticalLinesPens[i],
                            tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    }

                    // plot additional horizontal lines
                    for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        tmpYPosition = yPlotBottom - (float)(postAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / yDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, tmpYPosition, xPlotRight, tmpYPosition);
                    }
                }

                // start plot data
                for (int j = 0; j < xData.Count; j++)
                {
                    // Series are walked and paired by index exactly as in the Double overload.
                    for (int i = 1; i < xData[j].Length; i++)
                    {
                        // The int samples are widened to Double before mapping, so the division by
                        // the range is done in floating point rather than integer arithmetic.
                        Double x1Value = xData[j][i - 1];
                        Double x2Value = xData[j][i];
                        Double y1Value = yData[j][i - 1];
                        Double y2Value = yData[j][i];

                        // get corrdinate for each pair of (x, y)
                        float pos1 = xPlotLeft + (float)(postAxisWidth * (x1Value - graphParameter.XMin) / xDataRange);
                        float ypos1 = yPlotBottom - (float)(postAxisHeight * (y1Value - graphParameter.YMin) / yDataRange);
                        float pos2 = xPlotLeft + (float)(postAxisWidth * (x2Value - graphParameter.XMin) / xDataRange);
                        float ypos2 = yPlotBottom - (float)(postAxisHeight * (y2Value - graphParameter.YMin) / yDataRange);

                        // plot a line between 
                        graph.DrawLine(chartPens[j], pos1, ypos1, pos2, ypos2);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(ToString() + ".PlotBottomXAxisChart() ");
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Plot a multi-line chart with its bottom X axis.
        /// </summary>
        /// <param name="picture">the picture object to be plotted</param>
        /// <param name="xDataStart">X value of the first point</param>
        /// <param name="xDataIncrement">X step between two points</param>
        /// <param name="yData">Y axis data</param>
        /// <param name="chartPens">pens for each line (color, dash, size)</param>
        /// <param name="graphParameter">parameters for plottings</param>
        /// <param name="additionalLines">Additional lines to be plotted between</param>
        /// <returns>true: success; false: failure</returns>
        public Boolean PlotBottomXAxisChart(PictureBox picture, int xDataStart, int xDataIncrement, List<int[]> yData, List<Pen> chartPens, GraphParameter graphParameter, AdditionalLines additionalLines)
        {
            // variable initialization
            if (picture == null) return false;

            // Unlike the other overloads, an empty series list is rejected here, because yData[0]
            // is read next to size the x values.
            if (yData == null || yData.Count() == 0) return false;

            if (graphParameter == null) return false;

            // The generated x sequence is as long as the longest series, so every series can index
            // into it.
            int points = yData[0].Length;
            int i;

            for (i = 1; i < yData.Count; i++)
            {
                if (points < yData[i].Length)
                    points = yData[i].Length;
            }

            // X values are generated rather than passed in: start plus increment times index. With
            // start 100 and increment 5, four points give 100, 105, 110, 115.
            List<int> xData = new List<int>();

            for (i = 0; i < points; i++)
            {
                xData.Add(xDataStart + xDataIncrement * i);
            }

            Graphics graph = null;
            try
            {
                // initialize the graph
                picture.Refresh();
                Image oldImage = picture.Image;
                picture.Image = new Bitmap(picture.Width, picture.Height);
                // release the previous chart
                if (oldImage != null) oldImage.Dispose();
                // create graphic drawing object
                graph = Graphics.FromImage(picture.Image);
                // size for graph title, x axis title and y axis title
                SizeF graphTitleSize = graph.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                // draw graph title
                graph.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphTitleSize.Width) / 2, 0);
                // size for x axis title and y axis title
                SizeF xAxisTitleSize = graph.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                SizeF yAxisTitleSize = graph.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // calculate x axis scale texts
                List<String> xAxisScaleList = new List<String>();
                // One double serves both tick loops; it restarts at XMin, then at YMin.
                double fTmp;

                for (fTmp = graphParameter.XMin; fTmp < graphParameter.XMax; fTmp += graphParameter.XInterval)
                {
                    xAxisScaleList.Add(fTmp.ToString(graphParameter.XAxisScaleFormat));
                }
                xAxisScaleList.Add(graphParameter.XMax.ToString(graphParameter.XAxisScaleFormat));

                // calculate y axis scale texts
                List<String> yAxisScaleList = new List<String>();

                for (fTmp = graphParameter.YMin; fTmp < graphParameter.YMax; fTmp += graphParameter.YInterval)
                {
                    yAxisScaleList.Add(fTmp.ToString(graphParameter.YAxisScaleFormat));
                }
                yAxisScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));

                // find the longest data in yAxisScaleList, to determine the position of x axis title
                SizeF xScaleSize = graph.MeasureString(xAxisScaleList[xAxisScaleList.Count - 1], graphParameter.XAxisScaleFont);
                SizeF yScaleSize = graph.MeasureString(yAxisScaleList[yAxisScaleList.Count - 1], graphParameter.YAxisScaleFont);
                if (yScaleSize.Width < graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont).Width)
                {
                    yScaleSize = graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont);
                }

                // draw y axis title
                graph.DrawString(
                    graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont,
                    graphParameter.YAxisTitlePen.Brush,
                    0,
                    graphTitleSize.Height + 1);

                // calculate new position for x axis title and y axis title
                float yPlotTop = graphTitleSize.Height + 1 + yAxisTitleSize.Height + 1 + yScaleSize.Height / 2;
                float xPlotLeft = yScaleSize.Width + 1;
                float xPlotRight = picture.Image.Width - (xScaleSize.Width / 2);
                // draw x axis title
                graph.DrawString(
                    graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont,
                    graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xAxisTitleSize.Width) / 2,
                    picture.Image.Height - xScaleSize.Height);

                // plota frame to put the whole graph within
                float yPlotBottom = picture.Image.Height - xScaleSize.Height - 1 - xScaleSize.Height - 1;
                float postAxisWidth = xPlotRight - xPlotLeft;
                float postAxisHeight = yPlotBottom - yPlotTop;
                // The plotted x range comes from XMin and XMax in the parameters, not from the
                // generated x values, so generated values outside that range land outside the
                // frame.
                Double xDataRange = graphParameter.XMax - graphParameter.XMin;
                Double yDataRange = graphParameter.YMax - graphParameter.YMin;

                // draw chart border
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                // temporal x and y positions
                float tmpXPosition = xPlotLeft;
                float tmpYPosition = yPlotBottom + 1;

                // scale result showing now
                float yPosResultNow = picture.Image.Height;
                float xPosResultNow = 0;

                float XscaleDist = (float)(postAxisWidth * graphParameter.XInterval / xDataRange);

                // plot bottom x axis
                foreach (String curXScale in xAxisScaleList)
                {
                    SizeF curXScaleSize = graph.MeasureString(curXScale, graphParameter.XAxisScaleFont);
                    if (xPosResultNow < (tmpXPosition - (curXScaleSize.Width / 2)))
                    {
                        graph.DrawString(curXScale, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, tmpXPosition - (curXScaleSize.Width / 2), tmpYPosition);
                        xPosResultNow = tmpXPosition + (curXScaleSize.Width / 2) + 1;
                    }
                    graph.DrawLine(graphParameter.XAxisScaleLinePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotTop + graphParameter.AxisScaleLength);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotBottom - graphParameter.AxisScaleLength, tmpXPosition, yPlotBottom);
                    tmpXPosition += XscaleDist;
                }

                // reset position for y sacle text
                tmpXPosition = 0;
                tmpYPosition = yPlotBottom - (yScaleSize.Height / 2);

                // calculate scale distance
                float YscaleDist = (float)(postAxisHeight * graphParameter.YInterval / yDataRange);

                // plot y axis on the left

                foreach (String curYScale in yAxisScaleList)
                {
                    SizeF curYScaleSize = graph.MeasureString(curYScale, graphParameter.YAxisScaleFont);
                    if (yPosResultNow > tmpYPosition)
                    {
                        graph.DrawString(curYScale, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, tmpXPosition, tmpYPosition);
                        yPosResultNow = tmpYPosition - curYScaleSize.Height - 1;
                    }
                    graph.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotLeft + graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    tmpYPosition -= YscaleDist;
                }

                if (additionalLines != null)
                {
                    // plot additional vertical lines
                    for (i = 0; i < additionalLines.AdditionalVerticalLines.Count; i++)
                    {
                        tmpXPosition = xPlotLeft + (float)(postAxisWidth * (additionalLines.AdditionalVerticalLines[i] - graphParameter.XMin) / xDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalVerticalLinesPens[i],
                            tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    }

                    // plot additional horizontal lines
                    for (i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        tmpYPosition = yPlotBottom - (float)(postAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / yDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, tmpYPosition, xPlotRight, tmpYPosition);
                    }
                }

                // start plot data
                for (int j = 0; j < yData.Count; j++)
                {
                    // Each series runs to its own length, so a shorter series stops early. All
                    // series share the generated x values, so point k of every series sits at the
                    // same x.
                    for (int k = 1; k < yData[j].Length; k++)
                    {
                        Double x1Value = xData[k - 1];
                        Double x2Value = xData[k];
                        Double y1Value = yData[j][k - 1];
                        Double y2Value = yData[j][k];

                        // get corrdinate for each pair of (x, y)
                        float pos1 = xPlotLeft + (float)(postAxisWidth * (x1Value - graphParameter.XMin) / xDataRange);
                        float ypos1 = yPlotBottom - (float)(postAxisHeight * (y1Value - graphParameter.YMin) / yDataRange);
                        float pos2 = xPlotLeft + (float)(postAxisWidth * (x2Value - graphParameter.XMin) / xDataRange);
                        float ypos2 = yPlotBottom - (float)(postAxisHeight * (y2Value - graphParameter.YMin) / yDataRange);

                        // plot a line between 
                        graph.DrawLine(chartPens[j], pos1, ypos1, pos2, ypos2);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(ToString() + ".PlotBottomXAxisChart() ");
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            return true;
        }

        
        /// <summary>
        /// Same layout and index-based x positions as the DateTime overload with Double series.
        /// Only the sample type differs, and the int values are widened to Double before mapping.
        /// </summary>
        public Boolean PlotBottomXAxisChart(PictureBox picture, DateTime[] xData, List<int[]> yData, List<Pen> chartPens, GraphParameter2 graphParameter, AdditionalLines additionalLines)
        {
            // variable initialization
            if (picture == null) return false;

            if (xData == null || yData == null ) return false;
            
            for ( int i=0; i <  yData.Count; i++)
            {
                if (xData.Length != yData[i].Length)
                    return false;
            }

            if (graphParameter == null) return false;

            Graphics graph = null;
            try
            {
                // initialize the graph
                picture.Refresh();
                Image oldImage = picture.Image;
                picture.Image = new Bitmap(picture.Width, picture.Height);
                // release the previous chart
                if (oldImage != null) oldImage.Dispose();
                // create graphic drawing object
                graph = Graphics.FromImage(picture.Image);
                // size for graph title, x axis title and y axis title
                SizeF graphTitleSize = graph.MeasureString(graphParameter.GraphTitle, graphParameter.GraphTitleFont);
                // draw graph title
                graph.DrawString(graphParameter.GraphTitle, graphParameter.GraphTitleFont, graphParameter.GraphTitlePen.Brush, (picture.Image.Width - graphTitleSize.Width) / 2, 0);
                // size for x axis title and y axis title
                SizeF xAxisTitleSize = graph.MeasureString(graphParameter.XAxisTitle, graphParameter.XAxisTitleFont);
                SizeF yAxisTitleSize = graph.MeasureString(graphParameter.YAxisTitle, graphParameter.YAxisTitleFont);

                // calculate x axis scale texts
                List<String> xAxisScaleList = new List<String>();
                String xFormat = GraphParameter2.GetDateTimeFormat( graphParameter.XDataType);
                // Same expected-count rule as the other DateTime overload. With n = 5 and step 2,
                // (5 + 0) / 2 + 1 = 3 matches the labels at 0, 2 and 4, so nothing is appended.
                // With n = 6 the count is 4, so index 5 is added.
                int intervals = (xData.Length + graphParameter.XIntervalDateTime - 2) / graphParameter.XIntervalDateTime + 1;
                int actIntervals = 0;

                for (int i = 0; i < xData.Length; i += graphParameter.XIntervalDateTime)
                {
                    xAxisScaleList.Add(xData[i].ToString(xFormat));
                    actIntervals++;
                }

                if (actIntervals < intervals)
                {
                    xAxisScaleList.Add(xData[xData.Length-1].ToString(xFormat));
                }

                // calculate y axis scale texts
                List<String> yAxisScaleList = new List<String>();

                // YMax is appended only when the range holds a whole number of intervals, up to
                // floating-point rounding, as in the other DateTime overload.
                intervals =(int) Math.Floor((graphParameter.YMax - graphParameter.YMin)/graphParameter.YInterval) + 1;
                actIntervals = 0;
                for (double fTmp = graphParameter.YMin; fTmp < graphParameter.YMax; fTmp += graphParameter.YInterval)
                {
                    yAxisScaleList.Add(fTmp.ToString(graphParameter.YAxisScaleFormat));
                    actIntervals++;
                }

                if ( actIntervals < intervals)
                {
                yAxisScaleList.Add(graphParameter.YMax.ToString(graphParameter.YAxisScaleFormat));
                }

                // find the longest data in yAxisScaleList, to determine the position of x axis title
                SizeF xScaleSize = graph.MeasureString(xAxisScaleList[xAxisScaleList.Count - 1], graphParameter.XAxisScaleFont);
                SizeF yScaleSize = graph.MeasureString(yAxisScaleList[yAxisScaleList.Count - 1], graphParameter.YAxisScaleFont);
                if (yScaleSize.Width < graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont).Width)
                {
                    yScaleSize = graph.MeasureString(yAxisScaleList[0], graphParameter.YAxisScaleFont);
                }

                // draw y axis title
                graph.DrawString(
                    graphParameter.YAxisTitle,
                    graphParameter.YAxisTitleFont,
                    graphParameter.YAxisTitlePen.Brush,
                    0,
                    graphTitleSize.Height + 1);

                // calculate new position for x axis title and y axis title
                float yPlotTop = graphTitleSize.Height + 1 + yAxisTitleSize.Height + 1 + yScaleSize.Height / 2;
                float xPlotLeft = yScaleSize.Width + 1;
                float xPlotRight = picture.Image.Width - (xScaleSize.Width / 2);
                // draw x axis title
                graph.DrawString(
                    graphParameter.XAxisTitle,
                    graphParameter.XAxisTitleFont,
                    graphParameter.XAxisTitlePen.Brush,
                    xPlotLeft + (xPlotRight - xPlotLeft - xAxisTitleSize.Width) / 2,
                    picture.Image.Height - xScaleSize.Height);

                // plota frame to put the whole graph within
                float yPlotBottom = picture.Image.Height - xScaleSize.Height - 1 - xScaleSize.Height - 1 - yScaleSize.Height/2;
                float postAxisWidth = xPlotRight - xPlotLeft;
                float postAxisHeight = yPlotBottom - yPlotTop;
                // One step per point again, so xData.Length must be above 1 for the spacing below
                // to be a finite number.
                int xDataRange = xData.Length - 1;
                Double yDataRange = graphParameter.YMax - graphParameter.YMin;

                // draw chart border
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotTop, xPlotRight, yPlotTop);
                graph.DrawLine(graphParameter.XAxisScalePen, xPlotLeft, yPlotBottom, xPlotRight, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, yPlotTop, xPlotLeft, yPlotBottom);
                graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight, yPlotTop, xPlotRight, yPlotBottom);

                // temporal x and y positions
                float tmpXPosition = xPlotLeft;
                float tmpYPosition = yPlotBottom + yScaleSize.Height/2 + 1;

                // scale result showing now
                float yPosResultNow = picture.Image.Height;
                float xPosResultNow = 0;

                // Per-point spacing: with 11 dates and a 500 pixel plot, each step is 50 pixels.
                float XscaleDist = (float)(((Double)postAxisWidth) / xDataRange);

                // plot bottom x axis
                foreach (String curXScale in xAxisScaleList)
                {
                    SizeF curXScaleSize = graph.MeasureString(curXScale, graphParameter.XAxisScaleFont);
                    if (xPosResultNow < (tmpXPosition - (curXScaleSize.Width / 2)))
                    {
                        graph.DrawString(curXScale, graphParameter.XAxisScaleFont, graphParameter.XAxisScalePen.Brush, tmpXPosition - (curXScaleSize.Width / 2), tmpYPosition);
                        xPosResultNow = tmpXPosition + (curXScaleSize.Width / 2) + 1;
                    }
                    graph.DrawLine(graphParameter.XAxisScaleLinePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotBottom);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotTop, tmpXPosition, yPlotTop + graphParameter.AxisScaleLength);
                    graph.DrawLine(graphParameter.XAxisScalePen, tmpXPosition, yPlotBottom - graphParameter.AxisScaleLength, tmpXPosition, yPlotBottom);
                    // Capped at the right edge so the appended final label lines up with the last
                    // point.
                    tmpXPosition = Math.Min(tmpXPosition + XscaleDist * graphParameter.XIntervalDateTime, xPlotRight);
                }

                // reset position for y sacle text
                tmpXPosition = 0;
                tmpYPosition = yPlotBottom - (yScaleSize.Height / 2);

                // calculate scale distance
                float YscaleDist = (float)(postAxisHeight * graphParameter.YInterval / yDataRange);

                // plot y axis on the left

                foreach (String curYScale in yAxisScaleList)
                {
                    SizeF curYScaleSize = graph.MeasureString(curYScale, graphParameter.YAxisScaleFont);
                    if (yPosResultNow > tmpYPosition)
                    {
                        graph.DrawString(curYScale, graphParameter.YAxisScaleFont, graphParameter.YAxisScalePen.Brush, tmpXPosition, tmpYPosition);
                        yPosResultNow = tmpYPosition - curYScaleSize.Height - 1;
                    }
                    graph.DrawLine(graphParameter.YAxisScaleLinePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotLeft, tmpYPosition + (yScaleSize.Height / 2), xPlotLeft + graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2));
                    graph.DrawLine(graphParameter.YAxisScalePen, xPlotRight - graphParameter.AxisScaleLength, tmpYPosition + (yScaleSize.Height / 2), xPlotRight, tmpYPosition + (yScaleSize.Height / 2));
                    tmpYPosition -= YscaleDist;
                }

                // Only horizontal reference lines are drawn, as in the other DateTime overload.
                if (additionalLines != null)
                {
                    // plot additional horizontal lines
                    for (int i = 0; i < additionalLines.AdditionalHorizontalLines.Count; i++)
                    {
                        tmpYPosition = yPlotBottom - (float)(postAxisHeight * (additionalLines.AdditionalHorizontalLines[i] - graphParameter.YMin) / yDataRange);
                        graph.DrawLine(
                            additionalLines.AdditionalHorizontalLinesPens[i],
                            xPlotLeft, tmpYPosition, xPlotRight, tmpYPosition);
                    }
                }

                // start plot data
                for (int j = 0; j < yData.Count; j++)
                {
                    for (int i = 1; i < xData.Length; i++)
                    {
                        // The int samples are widened here, and the x positions still come only
                        // from the index i.
                        Double y1Value = yData[j][i - 1];
                        Double y2Value = yData[j][i];

                        // get corrdinate for each pair of (x, y)
                        float x1Pos = xPlotLeft + (float)((Double)XscaleDist * (i-1));
                        float y1Pos = yPlotBottom - (float)(postAxisHeight * (y1Value - graphParameter.YMin) / yDataRange);
                        float x2Pos = xPlotLeft + (float)((Double)XscaleDist * i);
                        float y2Pos = yPlotBottom - (float)(postAxisHeight * (y2Value - graphParameter.YMin) / yDataRange);


                        // plot a line between 
                        graph.DrawLine(chartPens[j], x1Pos, y1Pos, x2Pos, y2Pos);
                    }
                }

            }
            catch (Exception e)
            {
                Debug.WriteLine(ToString() + ".PlotBottomXAxisChart() ");
                Debug.WriteLine(e.Message);
                return false;
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Determine the format of an axis
        /// </summary>
        /// <param name="val">value of the axis</param>
        /// <returns></returns>
        public static String CalcFormat(Double val)
        {
            String _return = "";

            // invalid input, unable to determine format
            if (val == 0)
            {
                // Zero is handled before the logarithm, since Math.Log10(0) is negative infinity,
                // and gets one decimal place.
                return "0.0";
            }

            // calculate log10 of the input, +/- and absolute value of the result differ the format
            Double tmpLog = Math.Log10(Math.Abs(val));
            // Magnitudes above 1 get two decimals and exactly 1 gets three. Smaller magnitudes get
            // the integer part of |log10| plus 2 decimals: 0.5 gives 0 + 2 and "0.00", 0.05 (log10
            // about -1.3) gives three decimals, and 0.0004 (about -3.4) gives five.
            if (tmpLog > 0) _return = "0.00";
            else if (tmpLog == 0) _return = "0.000";
            else
            {
                StringBuilder sb = new StringBuilder("0.");
                // One zero digit placeholder is appended per decimal, after the "0." already in
                // the builder.
                for (int i = 0; i < (int)Math.Abs(tmpLog) + 2; i++)
                {
                    sb.Append("0");
                }
                _return = sb.ToString();
            }
            return _return;
        }

        /// <summary>
        /// Determine the range and scale interval of an axis
        /// </summary>
        /// <param name="data">values of the axis</param>
        /// <returns></returns>
        public static Boolean CalcAxisInfo(Double[] data, bool centerZero, out Double min, out Double max, out Double interval)
        {
            // The out values are zeroed first, so a false return for null or empty input leaves
            // min, max and interval at 0.
            min = 0;
            max = 0;
            interval = 0;

            if (data == null || data.Length == 0) return false;

            // Seeded with the extremes so the first element replaces both. double.MinValue is the
            // most negative double. NaN elements fail both comparisons and are ignored.
            min = double.MaxValue;
            max = double.MinValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (min > data[i]) min = data[i];
                if (max < data[i]) max = data[i];
            }

            // The core overload rounds the found range outward and picks the interval. It returns
            // false when all values are equal.
            return CalcAxisInfo(centerZero, ref min, ref max, out interval);
        }

        
        /// <summary>
        /// Determine the range and scale interval of an axis
        /// </summary>
        /// <param name="data">values of the axis</param>
        /// <returns></returns>
        public static Boolean CalcAxisInfo(List<Double[]> data, bool centerZero, out Double min, out Double max, out Double interval)
        {

            min = 0;
            max = 0;
            interval = 0;

            // Only the outer list is checked. Inner arrays may be empty and contribute nothing,
            // and if every one is empty, min stays above max, so the core overload returns false
            // with min and max left at the seed extremes.
            if (data == null || data.Count == 0) return false;

            min = double.MaxValue;
            max = double.MinValue;

            for (int i = 0; i < data.Count; i++)
            {
                for (int j = 0; j < data[i].Length; j++)
                {
                    if (min > data[i][j]) min = data[i][j];
                    if (max < data[i][j]) max = data[i][j];
                }
            }

            return CalcAxisInfo(centerZero, ref min, ref max, out interval);
        }

        /// <summary>
        /// min and max are ref parameters and are overwritten with the rounded bounds on success,
        /// but left unchanged on false. The chosen interval is always 1, 2 or 5 times a power of
        /// ten.
        /// </summary>
        public static Boolean CalcAxisInfo(bool centerZero, ref Double min, ref Double max, out Double interval)
        {
            interval = 0;

            // An empty or negative span cannot be divided into intervals, so constant data returns
            // false.
            if (min >= max) 
            {
                return false;
            }

            // One tenth of the span is the target interval, aiming at about ten divisions.
            Double delta = (max - min) / 10;
            Double carryRegulate = 1;

            // Small deltas are scaled by a power of ten into the range 10 to 100 before the
            // search. Delta 0.03 has floor(log10) = -2, so t = 3, the factor is 1000 and delta
            // becomes 30.
            if (delta < 1)
            {
                Double t = Math.Abs(Math.Floor(Math.Log10(delta))) + 1;
                carryRegulate = Math.Pow(10, t);
                delta *= carryRegulate;

            }
            else if (delta < 10)
            {
                // Deltas from 1 up to 10 are multiplied by 5, so the search result divided by 5
                // gives steps such as 1, 2 or 10. Delta 1.5 becomes 7.5, the search gives 10, and
                // the interval is 2.
                carryRegulate = 5;
                delta *= carryRegulate;
            }

            interval = 5;    // preset
            // Candidates grow by alternating factors 2 and 5 from 5: 5, 10, 50, 100, 500 and so
            // on. The first one not below delta is kept.
            for (int i = 2; interval < delta; i = (i == 2) ? 5 : 2)
            {
                interval *= i;
            }

            interval = Math.Round(interval);
            // The scale factor is divided back out. With min 2 and max 37, delta 3.5 scales to
            // 17.5, the candidate is 50, and the interval is 50 / 5 = 10.
            interval /= carryRegulate;

            // Min rounds down to a multiple of the interval, and max rounds to the next multiple
            // strictly above. With interval 10, min 2 becomes 0 and max 37 becomes 40, while a max
            // of 40 would become 50.
            min = (int)Math.Floor(min / interval) * interval;
            max = ((int)Math.Floor(max / interval) + 1) * interval;

            // Makes the range symmetric around zero using the larger magnitude. With min -0.12 and
            // max 0.47, delta 0.059 scales by 1000 to 59, candidate 100 gives interval 0.1, and
            // the bounds become -0.2 and 0.5. Centering then sets min to -0.5.
            if (centerZero)
            {
                if (Math.Abs(max) >= Math.Abs(min))
                {
                    min = max * -1;
                }
                else
                {
                    max = min * -1;
                }
            }

            return true;
        }

        
        /// <summary>
        /// Picks an integer label step for a date array: 1 for up to ten dates, otherwise the count
        /// divided by ten with integer division. Null or empty input yields 0 and false.
        /// </summary>
        public static Boolean CalcAxisInfo(DateTime[] dates, out int interval)
        {
            if (dates == null || dates.Count() == 0)
            {
                interval = 0;
                return false;
            }
            else
            {
                if ( dates.Count()  <= 10)
                {
                    interval = 1;
                }
                else
                {
                    // Integer division with more than ten dates keeps the step at least 1. For
                    // example, 25 dates give 2 and 105 give 10, and the stepped label count stays
                    // between 10 and 19.
                    interval = dates.Count() / 10;
                }

                return true;
            }
        }
    }
}
