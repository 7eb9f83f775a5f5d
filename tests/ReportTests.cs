/*
 * Checks the font-fitting text helpers of two report modules on small in-memory bitmaps, with a
 * box too narrow for any size and one under an inch high.
 */
using System.Drawing;
using Xunit;

namespace TELBELIA.Tests
{
    public class ReportTests
    {
        [Fact]
        public void BreadAdjustedTextTakesTheSmallestSizeTriedWhenTheTextFitsAtNone()
        {
            using (var bmp = new Bitmap(100, 100))
            using (var gr = Graphics.FromImage(bmp))
            {
                // a box of no width holds the text at no size
                var text = new TELBELIA.Report.PrintService.Bread.AdjustedText("Hello world", FontFamily.GenericSansSerif);
                text.Adjust(gr, 0, 10);
                // Even when no size fits, the chosen font must keep a positive size rather than
                // zero.
                Assert.True(text.font_.Size > 0);
            }
        }

        [Fact]
        public void BreadAdjustedTextDrawsIntoABoxLessThanOneUnitHigh()
        {
            using (var bmp = new Bitmap(300, 100))
            using (var gr = Graphics.FromImage(bmp))
            using (var sf = new StringFormat())
            {
                // With inches as the page unit, the 0.5 high box is below one unit; the test
                // passes as long as Draw returns without throwing.
                gr.PageUnit = GraphicsUnit.Inch;
                TELBELIA.Report.PrintService.Bread.AdjustedText.Draw(gr, "Hello world", sf, new RectangleF(0, 0, 2.5f, 0.5f), Brushes.Black, FontFamily.GenericSansSerif);
            }
        }

        [Fact]
        public void EvneniaAdjustedTextTakesTheSmallestSizeTriedWhenTheTextFitsAtNone()
        {
            using (var bmp = new Bitmap(100, 100))
            using (var gr = Graphics.FromImage(bmp))
            {
                // a box of no width holds the text at no size
                var text = new EVNENIA.Report.Tool2.AdjustedText("Hello world", FontFamily.GenericSansSerif);
                text.Adjust(gr, 0, 10);
                Assert.True(text.font_.Size > 0);
            }
        }
    }
}
