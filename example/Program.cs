/*
 * Builds an 800x600 window split into four 400x300 picture boxes and draws one chart into each: a
 * line chart over numeric x, a line chart over dates, a bar chart and a candle chart. For each
 * chart, the axis range and tick interval come from that chart class's CalcAxisInfo and are copied
 * into a parameter object, and the tick label format comes from CalcFormat of that interval,
 * before the plot method is called. The ten sample values feed every chart except the bar chart,
 * and the dates built for the second chart are reused by the candle chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Graph;
using Type1.Information;

namespace Common.Example
{
    /// <summary>
    /// One window showing the four charts of the library.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prices of one day
        /// </summary>
        private class DayPrices : IFourPricesData
        {
            private readonly DateTime date;
            private readonly double opening, high, low, closing;

            public DayPrices(DateTime date, double opening, double high, double low, double closing)
            {
                this.date = date;
                this.opening = opening;
                this.high = high;
                this.low = low;
                this.closing = closing;
            }

            public DateTime GetDate() { return date; }
            /// <summary>
            /// Every day reports valid prices, so no period is left undrawn.
            /// </summary>
            public bool HaveValidPrices() { return true; }
            public double GetOpeningPrice() { return opening; }
            public double GetHighPrice() { return high; }
            public double GetLowPrice() { return low; }
            public double GetClosingPrice() { return closing; }
        }

        /// <summary>
        /// Shared y data; its indexes 0 to 9 also give the numeric x positions and, through them,
        /// the dates.
        /// </summary>
        private static readonly double[] Values = { 3.2, 4.8, 4.1, 6.5, 7.9, 6.2, 8.4, 9.1, 7.7, 10.3 };

        [STAThread]
        public static void Main()
        {
            Form form = new Form { Text = "Common.Graph", ClientSize = new Size(800, 600) };
            PictureBox[] pictures = new PictureBox[4];
            for (int i = 0; i < pictures.Length; i++)
            {
                // i % 2 picks the column and i / 2 the row, so i = 3 gives Left 400 and Top 300,
                // the bottom right quarter.
                pictures[i] = new PictureBox { Left = i % 2 * 400, Top = i / 2 * 300, Width = 400, Height = 300 };
                form.Controls.Add(pictures[i]);
            }
            // These out targets are reused by every chart in turn, so each block copies them into
            // its parameters before the next CalcAxisInfo call overwrites them.
            double min, max, interval;
            List<Pen> pens = new List<Pen> { Pens.Red, Pens.Blue, Pens.Green };

            // line chart, numeric X axis
            double[] x = Enumerable.Range(0, Values.Length).Select(i => (double)i).ToArray();
            GraphParameter numbers = new GraphParameter { GraphTitle = "Line chart", XAxisTitle = "x", YAxisTitle = "y" };
            LineChart.CalcAxisInfo(x, false, out min, out max, out interval);
            numbers.XMin = min;
            numbers.XMax = max;
            numbers.XInterval = interval;
            numbers.XAxisScaleFormat = LineChart.CalcFormat(interval);
            LineChart.CalcAxisInfo(Values, false, out min, out max, out interval);
            numbers.YMin = min;
            numbers.YMax = max;
            numbers.YInterval = interval;
            numbers.YAxisScaleFormat = LineChart.CalcFormat(interval);
            new LineChart().PlotBottomXAxisChart(pictures[0], new List<double[]> { x }, new List<double[]> { Values }, pens, numbers, null);

            // line chart over dates
            DateTime[] dates = x.Select(d => new DateTime(2026, 1, 5).AddDays(d)).ToArray();
            int dateInterval;
            // Only the x tick interval is computed from the dates; the y axis still comes from the
            // numeric values below.
            LineChart.CalcAxisInfo(dates, out dateInterval);
            GraphParameter2 days = new GraphParameter2 { GraphTitle = "Line chart over dates", XIntervalDateTime = dateInterval, XDataType = GraphParameter2.X_DATA_TYPE.DAYS };
            LineChart.CalcAxisInfo(Values, false, out min, out max, out interval);
            days.YMin = min;
            days.YMax = max;
            days.YInterval = interval;
            days.YAxisScaleFormat = LineChart.CalcFormat(interval);
            new LineChart().PlotBottomXAxisChart(pictures[1], dates, new List<double[]> { Values }, pens, days, null);

            // bar chart
            List<BarUnit> units = new List<BarUnit>
            {
                new BarUnit { Name = "A", UpperValue = 8.5, CenterValue = 6.0, LowerValue = 4.5 },
                new BarUnit { Name = "B", UpperValue = 7.0, CenterValue = 5.5, LowerValue = 3.0 },
                new BarUnit { Name = "C", UpperValue = 9.5, CenterValue = 7.0, LowerValue = 6.0 },
            };
            GraphParameter3 bars = new GraphParameter3 { GraphTitle = "Bar chart" };
            BarChart.CalcAxisInfo(units, null, false, out min, out max, out interval);
            bars.YMin = min;
            bars.YMax = max;
            bars.YInterval = interval;
            bars.YAxisScaleFormat = BarChart.CalcFormat(interval);
            new BarChart().PlotBarChart(pictures[2], units, pens, bars, null);

            // candle chart
            List<IFourPricesData> prices = new List<IFourPricesData>();
            // The loop starts at 1 because each candle opens at the previous value and closes at
            // the current one, giving nine candles dated dates[1] to dates[9].
            for (int i = 1; i < Values.Length; i++)
            {
                double opening = 100 + Values[i - 1], closing = 100 + Values[i];
                // High is 0.8 above the larger price and low 0.6 below the smaller, so the wick
                // spans the body; for i = 1, opening 103.2 and closing 104.8 give high 105.6 and
                // low 102.6.
                prices.Add(new DayPrices(dates[i], opening, Math.Max(opening, closing) + 0.8, Math.Min(opening, closing) - 0.6, closing));
            }
            GraphParameter2 candles = new GraphParameter2 { GraphTitle = "Candle chart" };
            // The x tick interval is taken from the prices' own dates; unlike the dated line
            // chart, no XDataType is set here.
            CandleChart.CalcAxisInfo(prices, out dateInterval);
            candles.XIntervalDateTime = dateInterval;
            CandleChart.CalcAxisInfo(prices, false, out min, out max, out interval);
            candles.YMin = min;
            candles.YMax = max;
            candles.YInterval = interval;
            candles.YAxisScaleFormat = CandleChart.CalcFormat(interval);
            new CandleChart().PlotBottomXAxisChart(pictures[3], prices, Color.Red, Color.Blue, candles, null);

            // All charts are drawn before the window is shown; Run then blocks until it is closed.
            Application.Run(form);
        }
    }
}
