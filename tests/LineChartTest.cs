/*
 * Draws line charts into a 300 by 200 picture box through each PlotBottomXAxisChart overload:
 * double or int X values, a start and step, or dates. The red series is then checked by pixel
 * position. Most positive cases plot 10, 0, 10 on a 0 to 10 axis, so one V-shape check applies,
 * with a lime horizontal line at 5 and, where given, a blue vertical line at 5. Date cases also
 * check that the series ends on the last date's grid line. Refusal cases expect false for
 * mismatched lengths, a null picture or a zero date interval.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Graph;
using Xunit;

namespace Common.Tests
{
    public class LineChartTest
    {
        /// <summary>
        /// The ends of this series sit at the top of the axis and its middle at the bottom, which
        /// makes the V recognisable whatever the margins.
        /// </summary>
        private static readonly double[] V = { 10, 0, 10 };

        private static PictureBox NewPicture()
        {
            return new PictureBox { Width = 300, Height = 200 };
        }

        /// <summary>
        /// Generic, so one helper can set the 0 to 10 axes in steps of 2 on GraphParameter or its
        /// GraphParameter2 subclass. It returns the object with its own type, leaving the date
        /// settings reachable.
        /// </summary>
        private static T Scale<T>(T parameter) where T : GraphParameter
        {
            parameter.XMin = 0;
            parameter.XMax = 10;
            parameter.XInterval = 2;
            parameter.YMin = 0;
            parameter.YMax = 10;
            parameter.YInterval = 2;
            return parameter;
        }

        /// <summary>
        /// Each line's pen sits at the same index as its value. Date cases pass false and get only
        /// the horizontal line.
        /// </summary>
        private static AdditionalLines Lines(bool vertical)
        {
            AdditionalLines lines = new AdditionalLines();
            lines.AdditionalHorizontalLines.Add(5);
            lines.AdditionalHorizontalLinesPens.Add(Pens.Lime);
            if (vertical)
            {
                lines.AdditionalVerticalLines.Add(5);
                lines.AdditionalVerticalLinesPens.Add(Pens.Blue);
            }
            return lines;
        }

        private static List<Pen> RedPen()
        {
            return new List<Pen> { Pens.Red };
        }

        /// <summary>
        /// The series 10, 0, 10 is a V in red: both ends on one row, the vertex in the middle at the bottom,
        /// the horizontal line at 5 halfway between, the vertical line at 5 through the vertex.
        /// </summary>
        private static void AssertV(PictureBox picture, bool vertical)
        {
            List<Point> red = ChartImage.Find(picture.Image, Color.Red);
            // The leftmost and rightmost red pixels are the series ends, and the lowest is the
            // vertex. Ties go to the first pixel in Find's row-by-row scan, because OrderBy keeps
            // that order.
            Point left = red.OrderBy(p => p.X).First();
            Point right = red.OrderBy(p => p.X).Last();
            Point vertex = red.OrderBy(p => p.Y).Last();
            Assert.InRange(right.Y - left.Y, -1, 1);
            // A drop of 100 to 200 rows from 10 to 0 in a 200-pixel picture shows the plot fills
            // most of the height.
            Assert.InRange(vertex.Y - left.Y, 100, 200);
            Assert.InRange(vertex.X - (left.X + right.X) / 2, -2, 2);

            // The lime line at 5 must fall halfway between the rows of 10 and 0.
            int horizontal = ChartImage.Find(picture.Image, Color.Lime).First().Y;
            Assert.InRange(horizontal - (left.Y + vertex.Y) / 2, -1, 1);
            if (vertical)
            {
                Assert.InRange(ChartImage.Find(picture.Image, Color.Blue).First().X - vertex.X, -1, 1);
            }
        }

        /// <summary>
        /// The red series ends on the last grid line in blue, the one of the last date.
        /// </summary>
        private static void AssertEndsOnLastGridLine(PictureBox picture)
        {
            int end = ChartImage.Find(picture.Image, Color.Red).Max(p => p.X);
            Assert.InRange(ChartImage.Find(picture.Image, Color.Blue).Max(p => p.X) - end, -1, 1);
        }

        [Fact]
        public void PlotsDoubleSeriesWithAdditionalLines()
        {
            using (PictureBox picture = NewPicture())
            {
                // The X values 0, 5 and 10 pair with the Y values 10, 0 and 10 index by index.
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, new List<double[]> { new double[] { 0, 5, 10 } },
                    new List<double[]> { V }, RedPen(), Scale(new GraphParameter()), Lines(true)));
                AssertV(picture, true);
            }
        }

        [Fact]
        public void PlotsIntSeriesWithAdditionalLines()
        {
            using (PictureBox picture = NewPicture())
            {
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, new List<int[]> { new int[] { 0, 5, 10 } },
                    new List<int[]> { new int[] { 10, 0, 10 } }, RedPen(), Scale(new GraphParameter()), Lines(true)));
                AssertV(picture, true);
            }
        }

        [Fact]
        public void PlotsIntSeriesFromStartAndStep()
        {
            using (PictureBox picture = NewPicture())
            {
                // Start 0 and step 5 generate the X values 0, 5 and 10, so the V is the same as
                // with explicit X arrays.
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, 0, 5,
                    new List<int[]> { new int[] { 10, 0, 10 } }, RedPen(), Scale(new GraphParameter()), Lines(true)));
                AssertV(picture, true);

                // a shorter series is drawn up to its own last value
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, 0, 2,
                    new List<int[]> { new int[] { 1, 5, 9, 3, 7, 2 }, new int[] { 8, 4, 6 } },
                    new List<Pen> { Pens.Red, Pens.Blue }, Scale(new GraphParameter()), null));
                // With step 2, the six-value series spans X 0 to 10 and the three-value series
                // stops at X 4. Both colours must appear.
                Assert.NotEmpty(ChartImage.Find(picture.Image, Color.Red));
                Assert.NotEmpty(ChartImage.Find(picture.Image, Color.Blue));
            }
        }

        [Fact]
        public void PlotsSeriesOverDates()
        {
            // Three dates one month apart carry the same V, with one label per date.
            DateTime[] dates = { new DateTime(2026, 1, 1), new DateTime(2026, 2, 1), new DateTime(2026, 3, 1) };
            GraphParameter2 parameter = Scale(new GraphParameter2());
            parameter.XIntervalDateTime = 1;
            parameter.XDataType = GraphParameter2.X_DATA_TYPE.MONTHS;
            using (PictureBox picture = NewPicture())
            {
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, dates, new List<double[]> { V }, RedPen(), parameter, Lines(false)));
                AssertV(picture, false);

                // Changing only the data type to HOURS must not move the points. It changes the
                // label format, as the format checks at the end show.
                parameter.XDataType = GraphParameter2.X_DATA_TYPE.HOURS;
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, dates, new List<int[]> { new int[] { 10, 0, 10 } }, RedPen(), parameter, Lines(false)));
                AssertV(picture, false);

                // eight days labelled every third day: the series spans the axis up to the last day's grid line
                DateTime[] days = Enumerable.Range(0, 8).Select(d => dates[0].AddDays(d)).ToArray();
                parameter.XIntervalDateTime = 3;
                // The scale-line pen is blue here, so the rightmost blue pixel is the last grid
                // line that AssertEndsOnLastGridLine compares against.
                parameter.XAxisScaleLinePen = Pens.Blue;
                // A flat series at 5 is enough because only its rightmost point is checked. The
                // int overload must end at the same place.
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, days, new List<double[]> { Enumerable.Repeat(5.0, 8).ToArray() }, RedPen(), parameter, null));
                AssertEndsOnLastGridLine(picture);
                Assert.True(new LineChart().PlotBottomXAxisChart(picture, days, new List<int[]> { Enumerable.Repeat(5, 8).ToArray() }, RedPen(), parameter, null));
                AssertEndsOnLastGridLine(picture);
            }
            // HOURS labels show only the time of day, DAYS a full date, and MONTHS the year and
            // month.
            Assert.Equal("HH:mm", GraphParameter2.GetDateTimeFormat(GraphParameter2.X_DATA_TYPE.HOURS));
            Assert.Equal("yyyy/MM/dd", GraphParameter2.GetDateTimeFormat(GraphParameter2.X_DATA_TYPE.DAYS));
            Assert.Equal("yyyy/MM", GraphParameter2.GetDateTimeFormat(GraphParameter2.X_DATA_TYPE.MONTHS));
        }

        [Fact]
        public void RefusesMissingPictureUnequalSeriesAndZeroDateInterval()
        {
            GraphParameter parameter = Scale(new GraphParameter());
            LineChart chart = new LineChart();
            using (PictureBox picture = NewPicture())
            {
                // A null picture, then X arrays one value shorter than the Y series in double and
                // in int form; each must return false.
                Assert.False(chart.PlotBottomXAxisChart(null, new List<double[]> { new double[] { 0, 5, 10 } }, new List<double[]> { V }, RedPen(), parameter, null));
                Assert.False(chart.PlotBottomXAxisChart(picture, new List<double[]> { new double[] { 0, 5 } }, new List<double[]> { V }, RedPen(), parameter, null));
                Assert.False(chart.PlotBottomXAxisChart(picture, new List<int[]> { new int[] { 0, 5 } }, new List<int[]> { new int[] { 10, 0, 10 } }, RedPen(), parameter, null));

                DateTime[] dates = { new DateTime(2026, 1, 1), new DateTime(2026, 1, 2) };
                GraphParameter2 dateParameter = Scale(new GraphParameter2());
                dateParameter.XIntervalDateTime = 1;
                // Two dates against three values must return false.
                Assert.False(chart.PlotBottomXAxisChart(picture, dates, new List<double[]> { V }, RedPen(), dateParameter, null));
                dateParameter.XIntervalDateTime = 0;
                // Three dates against three values still return false once XIntervalDateTime is 0,
                // so a zero interval alone is refused.
                Assert.False(chart.PlotBottomXAxisChart(picture, new DateTime[] { dates[0], dates[1], dates[1] }, new List<int[]> { new int[] { 10, 0, 10 } }, RedPen(), dateParameter, null));
            }
        }
    }
}
