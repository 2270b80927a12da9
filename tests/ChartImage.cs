using System.Collections.Generic;
using System.Drawing;
using Xunit;

// Windows Forms and GDI+ under Mono draw from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// Reads back what a chart drew into its picture.
    /// </summary>
    internal static class ChartImage
    {
        /// <summary>
        /// Points of the image whose pixel has the colour
        /// </summary>
        public static List<Point> Find(Image image, Color color)
        {
            // Assumes the chart stored a Bitmap; any other image type fails the cast.
            Bitmap bitmap = (Bitmap)image;
            List<Point> points = new List<Point>();
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    // Alpha must match too, so blended edge pixels in a mixed shade are not found.
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) points.Add(new Point(x, y));
                }
            }
            return points;
        }
    }
}
