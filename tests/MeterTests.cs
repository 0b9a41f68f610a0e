/*
 * Checks Analog and Digital meter parts bound to channel 1 of a MemoryDataProvider. Each test
 * builds a one-part board and shows it on a canvas. It then tests needle pixels or compares the
 * value text with what DrawIF itself draws in the same rect. Together the cases pin down which
 * scale and decimals apply under User and Auto formats, Format N, over-range text, and a tag with
 * no channel.
 */
using System.Drawing;
using System.Linq;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;
using MelviRix.Stubs;
using Xunit;
using static MelviRix.Graph.Control.Tests.DisplayFile;

namespace MelviRix.Graph.Control.Tests
{
    public class MeterTests
    {
        // Analog at 10,10 80x65: dial centre 50,59, reading in 10,59 80x16; Digital at 10,10 80x30
        static readonly System.Drawing.Rectangle Reading = new System.Drawing.Rectangle(10, 59, 80, 16);
        /// <summary>
        /// Both rects follow from the default part position 10,10 and the width and height that
        /// ShowMeter sets.
        /// </summary>
        static readonly System.Drawing.Rectangle Number = new System.Drawing.Rectangle(10, 10, 80, 30);

        static GraphCanvas ShowMeter(string type, double value, params string[] settings)
        {
            var provider = new MemoryDataProvider();
            // The value with range 0..200, unit V and 2 decimals, which are the range and decimals
            // that ValDispFmt Auto shows.
            provider.AddChannel(1, value, 0, 200, "V", 2);
            var size = type == "Analog" ? "Height\t65" : "Height\t30";
            // Part merges the settings as keys, so only keys in its default table take effect;
            // Width 80 and the height replace the 40x20 default.
            return Show(provider, Board(1, Part(type, new[] { "Width\t80", size }.Concat(settings).ToArray())));
        }

        // whether the canvas shows the text in the rect (top rows left out) as DrawIF draws it in red
        static bool Shows(GraphCanvas canvas, System.Drawing.Rectangle rect, string text)
        {
            var expected = new Bitmap(200, 150);
            using (var g = Graphics.FromImage(expected))
            {
                g.Clear(Color.White);
                DrawIF.DrawSuitableText(g, rect, text, PColor.Red, Alignment.MiddleCenter);
            }
            // Rows from Top+2 to Bottom-1 are compared across the full width, and one differing
            // pixel means no match.
            for (int y = rect.Top + 2; y < rect.Bottom; y++)
                for (int x = rect.Left; x < rect.Right; x++)
                    if (canvas.Screen.GetPixel(x, y) != expected.GetPixel(x, y))
                        return false;
            return true;
        }

        [Fact]
        public void AnalogNeedleAndReadingFollowValue()
        {
            var low = ShowMeter("Analog", 0);
            // Under the default User scale 0..100, value 0 swings the needle left along the centre
            // row 59 and value 100 swings it right, while the other side stays white.
            Assert.Equal(0xFF0000u, Pixel(low, 20, 59));
            Assert.Equal(0xFFFFFFu, Pixel(low, 80, 59));
            Assert.True(Shows(low, Reading, "0.0"));
            var high = ShowMeter("Analog", 100);
            Assert.Equal(0xFFFFFFu, Pixel(high, 20, 59));
            Assert.Equal(0xFF0000u, Pixel(high, 80, 59));
            Assert.True(Shows(high, Reading, "100.0"));
        }

        // channel 1: 100 on a 0..200 scale with 2 decimals; the part: 0..100 with 1 decimal
        [Theory]
        [InlineData("ValDispFmt\tAuto", 50, 29, "100.00")]
        [InlineData("Format\tN", 80, 59, "100")]
        public void AnalogScaleAndDecimalsFollowSettings(string setting, int needleX, int needleY, string reading)
        {
            var canvas = ShowMeter("Analog", 100, setting);
            // Auto uses the channel's 0..200 range and 2 decimals, so 100 is mid-scale and the
            // needle points straight up to 50,29, 30 pixels above the centre. Format N keeps the
            // 0..100 scale, so the needle points right, and shows no decimals.
            Assert.Equal(0xFF0000u, Pixel(canvas, needleX, needleY));
            Assert.True(Shows(canvas, Reading, reading));
        }

        [Fact]
        public void DigitalShowsValue()
        {
            // DecimalPlace 1 rounds 42.37 to 42.4 and pads 57 to 57.0.
            Assert.True(Shows(ShowMeter("Digital", 42.37), Number, "42.4"));
            Assert.True(Shows(ShowMeter("Digital", 57), Number, "57.0"));
        }

        [Theory]
        [InlineData(42.37, "ValDispFmt\tAuto", "42.37")]
        [InlineData(150, "ValDispFmt\tAuto", "150.00")]
        [InlineData(42.37, "Format\tN", "42")]
        [InlineData(150, "ValDispFmt\tUser", "+Over")]
        [InlineData(-5, "ValDispFmt\tUser", "-Over")]
        public void DigitalScaleAndDecimalsFollowSettings(double value, string setting, string expected)
        {
            // Under Auto, 150 is inside 0..200 and shows as 150.00. Under User it is above
            // ScaleUpper 100 and gives +Over, while -5 is below ScaleLower 0 and gives -Over.
            Assert.True(Shows(ShowMeter("Digital", value, setting), Number, expected));
        }

        [Theory]
        [InlineData("Analog")]
        [InlineData("Digital")]
        public void MeterWithoutChannelDrawsNothing(string type)
        {
            // Tag 9 names a channel the provider never got, so the area must stay white; the scan
            // covers 10..89 by 10..39, which is the whole digital rect and the upper part of the
            // analog one.
            var canvas = ShowMeter(type, 50, "Tag\t9");
            for (int y = 10; y < 40; y++)
                for (int x = 10; x < 90; x++)
                    Assert.Equal(0xFFFFFFu, Pixel(canvas, x, y));
        }
    }
}
