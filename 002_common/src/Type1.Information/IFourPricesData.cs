using System;

namespace Type1.Information
{
    /// <summary>
    /// Prices of one period (opening, high, low, closing) drawn as one candle.
    /// The caller of the library implements it.
    /// </summary>
    public interface IFourPricesData
    {
        /// <summary>
        /// Date of the period
        /// </summary>
        DateTime GetDate();

        /// <summary>
        /// If false, the period has no prices to draw
        /// </summary>
        bool HaveValidPrices();

        double GetOpeningPrice();

        double GetHighPrice();

        double GetLowPrice();

        double GetClosingPrice();
    }
}
