/*
 * Draws candle charts into a 300 by 200 picture box and checks them by pixel colour. Rising
 * candles appear in one colour, falling ones in another, and grid or extra lines in lime. Candle,
 * nested here, is the IFourPricesData also used by the axis tests. Price rows are derived from the
 * extreme pixels of the two candles, so each check is relative and allows one pixel of slack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Graph;
using Type1.Information;
using Xunit;

namespace Common.Tests
{
    public class CandleChartTest
    {
        /// <summary>
        /// Prices of one day, as the library's caller hands them in
        /// </summary>
        internal class Candle : IFourPricesData
        {
            private readonly DateTime date;
            private readonly double[] prices;

            /// <summary>
            /// Prices are kept in open, high, low, close order as given, and HaveValidPrices is
            /// true only for exactly four. The day is a day of the month in a fixed month, so it
            /// must lie between 1 and 31.
            /// </summary>
            public Candle(int day, params double[] openHighLowClose)
            {
                date = new DateTime(2026, 1, day);
                prices = openHighLowClose;
            }

            public DateTime GetDate() { return date; }
            public bool HaveValidPrices() { return prices.Length == 4; }
            public double GetOpeningPrice() { return prices[0]; }
            public double GetHighPrice() { return prices[1]; }
            public double GetLowPrice() { return prices[2]; }
            public double GetClosingPrice() { return prices[3]; }
        }

        /// <summary>
        /// The first candle rises from 92 to 100 and the second falls from 100 to 94. Together
        /// their lows and highs span 90 to 104.
        /// </summary>
        private static readonly List<IFourPricesData> RisingAndFalling = new List<IFourPricesData>
        {
            new Candle(1, 92, 102, 90, 100),
            new Candle(2, 100, 104, 92, 94),
        };

        private static GraphParameter2 Parameter()
        {
            // The Y axis is exactly the candles' span, so the rising low of 90 is the lowest red
            // row and the falling high of 104 the highest blue row. Every date gets a label.
            return new GraphParameter2 { YMin = 90, YMax = 104, YInterval = 2, XIntervalDateTime = 1 };
        }

        [Fact]
        public void PlotsRisingAndFallingCandles()
        {
            using (PictureBox picture = new PictureBox { Width = 300, Height = 200 })
            {
                // Red is passed for rising candles and blue for falling ones, and the first day
                // must be drawn entirely left of the second.
                Assert.True(new CandleChart().PlotBottomXAxisChart(picture, RisingAndFalling, Color.Red, Color.Blue, Parameter(), null));

                List<Point> rising = ChartImage.Find(picture.Image, Color.Red);
                List<Point> falling = ChartImage.Find(picture.Image, Color.Blue);
                Assert.True(rising.Max(p => p.X) < falling.Min(p => p.X));

                // 90 at the bottom of the rising candle, 104 at the top of the falling one
                int row90 = rising.Max(p => p.Y);
                int row104 = falling.Min(p => p.Y);
                // 14 price units separate 90 and 104. The rising high of 102 lies 12 units above
                // 90, and the falling low of 92 lies 2 units above it.
                double rowsPerPrice = (row90 - row104) / 14.0;
                Assert.InRange(rising.Min(p => p.Y) - (row90 - 12 * rowsPerPrice), -1, 1);
                Assert.InRange(falling.Max(p => p.Y) - (row90 - 2 * rowsPerPrice), -1, 1);

                // six days labelled every second day: the last day's grid line runs through the last candle
                GraphParameter2 parameter = Parameter();
                // The lime grid line must lie zero to three pixels left of the last candle's
                // rightmost red pixel, never to its right.
                parameter.XIntervalDateTime = 2;
                parameter.XAxisScaleLinePen = Pens.Lime;
                List<IFourPricesData> days = Enumerable.Range(1, 6).Select(d => (IFourPricesData)new Candle(d, 92, 102, 90, 100)).ToList();
                Assert.True(new CandleChart().PlotBottomXAxisChart(picture, days, Color.Red, Color.Blue, parameter, null));
                Assert.InRange(ChartImage.Find(picture.Image, Color.Red).Max(p => p.X) - ChartImage.Find(picture.Image, Color.Lime).Max(p => p.X), 0, 3);
            }
        }

        [Fact]
        public void PlotsAdditionalHorizontalLineAtItsPrice()
        {
            AdditionalLines lines = new AdditionalLines();
            // The extra line at 100 is 10 of the 14 units above 90, so its expected row is row90
            // minus ten fourteenths of the span.
            lines.AdditionalHorizontalLines.Add(100);
            lines.AdditionalHorizontalLinesPens.Add(Pens.Lime);
            using (PictureBox picture = new PictureBox { Width = 300, Height = 200 })
            {
                Assert.True(new CandleChart().PlotBottomXAxisChart(picture, RisingAndFalling, Color.Red, Color.Blue, Parameter(), lines));

                int row90 = ChartImage.Find(picture.Image, Color.Red).Max(p => p.Y);
                int row104 = ChartImage.Find(picture.Image, Color.Blue).Min(p => p.Y);
                List<Point> line = ChartImage.Find(picture.Image, Color.Lime);
                Assert.NotEmpty(line);
                Assert.InRange(line[0].Y - (row90 - (row90 - row104) * 10 / 14.0), -1, 1);
            }
        }

        [Fact]
        public void RefusesMissingDataAndZeroDateInterval()
        {
            using (PictureBox picture = new PictureBox { Width = 300, Height = 200 })
            {
                // The overload without colours returns false for null data, and also for a date
                // interval of 0 with valid data.
                Assert.False(new CandleChart().PlotBottomXAxisChart(picture, null, Parameter(), null));
                GraphParameter2 parameter = Parameter();
                parameter.XIntervalDateTime = 0;
                Assert.False(new CandleChart().PlotBottomXAxisChart(picture, RisingAndFalling, parameter, null));
            }
        }
    }
}
