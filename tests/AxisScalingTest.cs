/*
 * Checks the static axis helpers of the line, bar and candle charts. Value ranges are expected to
 * round out to whole intervals, date axes get a label step, and number formats follow the size of
 * the interval. Each case calls a CalcAxisInfo overload through out or ref parameters and checks
 * both its bool result and the computed bounds. False is expected for null, empty or zero-width
 * input. Candle cases reuse CandleChartTest.Candle, so a candle built with other than four prices
 * counts as having no valid prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Graph;
using Type1.Information;
using Xunit;

namespace Common.Tests
{
    public class AxisScalingTest
    {
        /// <summary>
        /// Requires the call to have succeeded, then compares each bound to nine decimal places
        /// rather than exactly, so floating-point residue from the scaling cannot fail a match.
        /// </summary>
        private static void AssertAxis(double min, double max, double interval, bool ok, double gotMin, double gotMax, double gotInterval)
        {
            Assert.True(ok);
            Assert.Equal(min, gotMin, 9);
            Assert.Equal(max, gotMax, 9);
            Assert.Equal(interval, gotInterval, 9);
        }

        [Fact]
        public void ScalesEveryChartsAxis()
        {
            double min, max, interval;
            int dateInterval;

            // 0.3 to 9.7 is expected to widen to the whole steps 0 and 10 with step 1. The list
            // overload spans 13 to 87 across its arrays and gets step 10, widened to 10 and 90.
            AssertAxis(0, 10, 1, LineChart.CalcAxisInfo(new double[] { 0.3, 9.7 }, false, out min, out max, out interval), min, max, interval);
            AssertAxis(10, 90, 10, LineChart.CalcAxisInfo(new List<double[]> { new double[] { 13 }, new double[] { 87 } }, false, out min, out max, out interval), min, max, interval);

            // The bar's upper and lower values and the extra value 9.5 all count toward the range,
            // so 2 to 9.5 becomes 2 to 10 with step 1.
            BarUnit[] units = { new BarUnit { UpperValue = 8, LowerValue = 2 } };
            AssertAxis(2, 10, 1, BarChart.CalcAxisInfo(units, new double[] { 9.5 }, false, out min, out max, out interval), min, max, interval);
            // An additional horizontal line at -0.5 pulls the range below the bar, giving -1 to 9.
            // With null lines the same 2 to 8 bar gives 2 to 9: the bottom stays on 2, while the
            // top is set one step above 8.
            AdditionalLines lines = new AdditionalLines();
            lines.AdditionalHorizontalLines.Add(-0.5);
            AssertAxis(-1, 9, 1, BarChart.CalcAxisInfo(units.ToList(), lines, false, out min, out max, out interval), min, max, interval);
            AssertAxis(2, 9, 1, BarChart.CalcAxisInfo(units.ToList(), null, false, out min, out max, out interval), min, max, interval);

            // The two candles' lows and highs span 90 to 104, which is expected as 90 to 106 in
            // steps of 2. The array and list overloads must agree.
            IFourPricesData[] candles = { new CandleChartTest.Candle(1, 92, 102, 90, 100), new CandleChartTest.Candle(2, 100, 104, 92, 94) };
            AssertAxis(90, 106, 2, CandleChart.CalcAxisInfo(candles, false, out min, out max, out interval), min, max, interval);
            AssertAxis(90, 106, 2, CandleChart.CalcAxisInfo(candles.ToList(), false, out min, out max, out interval), min, max, interval);

            // 25 consecutive dates give a label step of 2 for both chart types, matching a tenth
            // of the count with the fraction dropped. The two candles give 1.
            DateTime[] dates = Enumerable.Range(0, 25).Select(d => new DateTime(2026, 1, 1).AddDays(d)).ToArray();
            Assert.True(LineChart.CalcAxisInfo(dates, out dateInterval));
            Assert.Equal(2, dateInterval);
            Assert.True(CandleChart.CalcAxisInfo(dates, out dateInterval));
            Assert.Equal(2, dateInterval);
            Assert.True(CandleChart.CalcAxisInfo(candles.ToList(), out dateInterval));
            Assert.Equal(1, dateInterval);

            // The three CalcFormat helpers must agree, each giving two decimals for an interval of
            // 250.
            Assert.Equal("0.00", LineChart.CalcFormat(250));
            Assert.Equal("0.00", BarChart.CalcFormat(250));
            Assert.Equal("0.00", CandleChart.CalcFormat(250));
        }

        [Fact]
        public void RefusesNoDataAndEmptyRange()
        {
            double min, max, interval;
            int dateInterval;
            // Null or empty input to every overload must return false instead of throwing.
            Assert.False(LineChart.CalcAxisInfo((double[])null, false, out min, out max, out interval));
            Assert.False(LineChart.CalcAxisInfo(new List<double[]>(), false, out min, out max, out interval));
            Assert.False(BarChart.CalcAxisInfo(new BarUnit[0], null, false, out min, out max, out interval));
            Assert.False(CandleChart.CalcAxisInfo(new IFourPricesData[0], false, out min, out max, out interval));
            Assert.False(LineChart.CalcAxisInfo(new DateTime[0], out dateInterval));
            Assert.False(CandleChart.CalcAxisInfo(new List<IFourPricesData>(), out dateInterval));

            // Two equal values leave a zero-width range. The ref overload also rejects a min above
            // its max; both cases return false.
            Assert.False(LineChart.CalcAxisInfo(new double[] { 4, 4 }, false, out min, out max, out interval));
            min = 5;
            max = 3;
            Assert.False(LineChart.CalcAxisInfo(false, ref min, ref max, out interval));
        }

        [Fact]
        public void WidensToWholeIntervalsAndCentersZero()
        {
            // 0.012 to 0.047 spans 0.035, which is expected to get step 0.005. The bounds move out
            // to the nearest multiples, 0.010 below and 0.050 above.
            double min = 0.012, max = 0.047, interval;
            Assert.True(LineChart.CalcAxisInfo(false, ref min, ref max, out interval));
            Assert.Equal(0.01, min, 9);
            Assert.Equal(0.05, max, 9);
            Assert.Equal(0.005, interval, 9);

            // The same rule at a larger scale: 130 to 870 gets step 100 and bounds 100 and 900.
            min = 130;
            max = 870;
            Assert.True(LineChart.CalcAxisInfo(false, ref min, ref max, out interval));
            Assert.Equal(100, min, 9);
            Assert.Equal(900, max, 9);
            Assert.Equal(100, interval, 9);

            // the larger side decides, the other mirrors it
            min = -3;
            // With centering on, the larger side 12 is widened to 14, and the min is set to its
            // negative.
            max = 12;
            Assert.True(LineChart.CalcAxisInfo(true, ref min, ref max, out interval));
            Assert.Equal(-14, min, 9);
            Assert.Equal(14, max, 9);
            // When the negative side is larger, -12 is kept as it is and mirrored to 12, whereas
            // in the case above 12 was pushed to 14.
            min = -12;
            max = 3;
            Assert.True(LineChart.CalcAxisInfo(true, ref min, ref max, out interval));
            Assert.Equal(-12, min, 9);
            Assert.Equal(12, max, 9);
        }

        [Fact]
        public void FormatsByPowerOfTen()
        {
            // Zero is a case of its own with one decimal. A negative interval is accepted and
            // formatted like 250. Both 1 and 0.05 give three decimals.
            Assert.Equal("0.0", LineChart.CalcFormat(0));
            Assert.Equal("0.00", LineChart.CalcFormat(-12.5));
            Assert.Equal("0.000", LineChart.CalcFormat(1));
            Assert.Equal("0.000", LineChart.CalcFormat(0.05));
            Assert.Equal("0.00000", LineChart.CalcFormat(0.0005));
        }

        [Fact]
        public void DateIntervalIsOneUpToTenDatesThenATenth()
        {
            int interval;
            // Ten dates still give a step of 1. The candle overload counts its list entries the
            // same way: 10 candles give 1 and 20 give 2.
            DateTime[] dates = Enumerable.Range(0, 10).Select(d => new DateTime(2026, 1, 1).AddDays(d)).ToArray();
            Assert.True(LineChart.CalcAxisInfo(dates, out interval));
            Assert.Equal(1, interval);

            List<IFourPricesData> candles = Enumerable.Range(1, 20).Select(d => (IFourPricesData)new CandleChartTest.Candle(d, 1, 2, 0, 1)).ToList();
            Assert.True(CandleChart.CalcAxisInfo(candles.Take(10).ToList(), out interval));
            Assert.Equal(1, interval);
            Assert.True(CandleChart.CalcAxisInfo(candles, out interval));
            Assert.Equal(2, interval);
        }

        [Fact]
        public void LeavesCandlesWithoutValidPricesOutOfTheRange()
        {
            double min, max, interval;
            // The second candle has only three prices, so HaveValidPrices is false for it and its
            // 500 and 0 must stay out. The expected 90 to 104 comes from the first candle alone.
            IFourPricesData[] candles = { new CandleChartTest.Candle(1, 92, 102, 90, 100), new CandleChartTest.Candle(2, 1, 500, 0) };
            Assert.True(CandleChart.CalcAxisInfo(candles, false, out min, out max, out interval));
            Assert.Equal(90, min, 9);
            Assert.Equal(104, max, 9);
        }
    }
}
