/*
 * Checks the painting of two custom controls, the text round trip of NotifyMessage and window
 * lookup by process name. The painting tests draw a control into a bitmap with DrawToBitmap and
 * look for pixels that are exactly red.
 */
using System;
using System.Drawing;
using System.Linq;
using Launcher.Common.CustomControls;
using Tools.GameLauncher;
using Tools.GameLauncher.CustomControls;
using Xunit;

namespace Launcher.Tests
{
    public class ControlAndNativeTests
    {
        /// <summary>
        /// Walks every pixel index row by row, where index i is at x = i % width and y = i / width.
        /// In a 200-wide bitmap, index 2010 is x 10, y 10.
        /// </summary>
        private static int[] RedPixels(Bitmap bitmap) =>
            Enumerable.Range(0, bitmap.Width * bitmap.Height)
                .Where(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == Color.Red.ToArgb()).ToArray();

        [Fact]
        public void ProgressBarFillsItsShareWithinTheMargin()
        {
            using (var bar = new CustomProgressBar { Size = new Size(200, 20), Maximum = 100, Value = 50, FillBrush = Brushes.Red })
            using (var bitmap = new Bitmap(200, 20))
            {
                bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 20));

                // Row 10 is the middle of the 20-pixel bar. At Value 50 of 100, the red run must
                // cover exactly x 2 through 97, which is 96 pixels.
                var row = RedPixels(bitmap).Where(i => i / 200 == 10).Select(i => i % 200);
                Assert.Equal(Enumerable.Range(2, 96), row);
            }
        }

        [Fact]
        public void LabelPaintsItsOutline()
        {
            using (var label = new LabelWithOutline { Text = "W", Font = new Font(FontFamily.GenericSansSerif, 20), Size = new Size(60, 60), OutlineForeColor = Color.Red })
            using (var bitmap = new Bitmap(60, 60))
            {
                label.DrawToBitmap(bitmap, new Rectangle(0, 0, 60, 60));

                Assert.NotEmpty(RedPixels(bitmap));
            }
        }

        [Fact]
        public void NotifyMessageReadsBackWhatItWrote()
        {
            var text = new NotifyMessage { Product = "Launcher", DeepLinkArgument = DeepLinkTests.Link("Alice") }.Serialize();
            var message = NotifyMessage.Deserialize(text);

            Assert.Equal("Launcher", message.Product);
            Assert.Equal(DeepLinkTests.Link("Alice"), message.DeepLinkArgument);
        }

        [Fact]
        public void FindHwndFindsNoWindowWithoutAnotherProcess()
        {
            // A name with a new Guid matches no running process, so no window handle can be found.
            Assert.Equal(IntPtr.Zero, NativeTools.FindHWND("no-such-process-" + Guid.NewGuid()));
        }
    }
}
