/*
 * Draws bar charts into a 300 by 200 picture box and reads the pixels back by colour to check
 * placement. The checks cover each bar's vertical line, its tick rows and the additional
 * horizontal lines drawn in lime. Rows are compared with a one-pixel tolerance, since values are
 * scaled to pixel rows. The refusal cases expect false for a missing picture or for fewer pens
 * than bars.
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
    public class BarChartTest
    {
        /// <summary>
        /// Bar a spans 2 to 8 and bar b spans 4 to 6, both centred at 5, so a is three times as
        /// tall. The first pen draws a and the second draws b.
        /// </summary>
        private static readonly List<BarUnit> Units = new List<BarUnit>
        {
            new BarUnit { Name = "a", UpperValue = 8, CenterValue = 5, LowerValue = 2 },
            new BarUnit { Name = "b", UpperValue = 6, CenterValue = 5, LowerValue = 4 },
        };

        private static readonly List<Pen> ChartPens = new List<Pen> { Pens.Red, Pens.Blue };

        private static GraphParameter3 Parameter()
        {
            // A Y axis of 0 to 10 in steps of 2 leaves room above and below both bars.
            return new GraphParameter3 { YMin = 0, YMax = 10, YInterval = 2 };
        }

        /// <summary>
        /// The column of a bar's vertical line: the fullest one under its ticks, left of its value texts
        /// </summary>
        private static int BarColumn(List<Point> points)
        {
            int left = points.Min(p => p.X);
            return points.Where(p => p.X <= left + 5).GroupBy(p => p.X).OrderByDescending(c => c.Count()).First().Key;
        }

        [Fact]
        public void PlotsNamedBarsWithUpperCenterAndLowerValues()
        {
            AdditionalLines lines = new AdditionalLines();
            // Lime lines at 2 and 8 mark where bar a must end, giving reference rows that do not
            // depend on the axis layout.
            lines.AdditionalHorizontalLines.AddRange(new double[] { 2, 8 });
            lines.AdditionalHorizontalLinesPens.AddRange(new[] { Pens.Lime, Pens.Lime });
            using (PictureBox picture = new PictureBox { Width = 300, Height = 200 })
            {
                Assert.True(new BarChart().PlotBarChart(picture, Units, ChartPens, Parameter(), lines));

                List<Point> red = ChartImage.Find(picture.Image, Color.Red);
                List<Point> blue = ChartImage.Find(picture.Image, Color.Blue);
                int redX = BarColumn(red);
                int blueX = BarColumn(blue);
                Assert.True(redX < blueX);

                // the red bar runs from the line at 2 to the line at 8, its center tick at 5
                List<int> ticks = red.Where(p => p.X == redX - 2).Select(p => p.Y).OrderBy(y => y).ToList();
                List<int> limes = ChartImage.Find(picture.Image, Color.Lime).Select(p => p.Y).Distinct().OrderBy(y => y).ToList();
                // The ticks sit two pixels left of the bar's line, and exactly three are expected.
                // Sorted top to bottom they are 8, 5 and 2. limes[0] is the line at 8 and limes[1]
                // the line at 2.
                Assert.Equal(3, ticks.Count);
                Assert.InRange(ticks[0] - limes[0], -1, 1);
                Assert.InRange(ticks[2] - limes[1], -1, 1);
                Assert.InRange(ticks[1] - (ticks[0] + ticks[2]) / 2, -1, 1);

                // the blue bar from 4 to 6
                double rowsPerValue = (ticks[2] - ticks[0]) / 6.0;
                // Bar a's six units give the rows per unit. b's top at 6 is 2 units below 8, and
                // its bottom at 4 is 2 units above 2.
                int blueTop = blue.Where(p => p.X == blueX).Min(p => p.Y);
                int blueBottom = blue.Where(p => p.X == blueX).Max(p => p.Y);
                Assert.InRange(blueTop - (ticks[0] + 2 * rowsPerValue), -1, 1);
                Assert.InRange(blueBottom - (ticks[2] - 2 * rowsPerValue), -1, 1);

                // drawing again releases the previous image
                Image previous = picture.Image;
                Assert.True(new BarChart().PlotBarChart(picture, Units, ChartPens, Parameter(), lines));
                // Reading Width from a disposed GDI+ image throws ArgumentException, which is how
                // the release of the first image is detected.
                Assert.Throws<ArgumentException>(() => previous.Width);
            }
        }

        [Fact]
        public void RefusesMissingPictureAndTooFewPens()
        {
            using (PictureBox picture = new PictureBox { Width = 300, Height = 200 })
            {
                // A null picture and a single pen for two bars must each return false rather than
                // throw.
                Assert.False(new BarChart().PlotBarChart(null, Units, ChartPens, Parameter(), null));
                Assert.False(new BarChart().PlotBarChart(picture, Units, new List<Pen> { Pens.Red }, Parameter(), null));
            }
        }
    }
}
