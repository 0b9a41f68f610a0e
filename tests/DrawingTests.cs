/*
 * Draws with GraphItem's static helpers onto a 50x40 bitmap cleared to opaque black and checks
 * single pixels. DrawBorder is tested for each fill and line-width case, and DrawImage for each
 * ImageConfigs placement of a four-colour test image. ResourceManager lookup by name is also
 * checked. Points just outside the target rectangle must keep the background, which shows that
 * drawing stays inside it.
 */
using System.Collections.Generic;
using System.Drawing;
using MelviRix.Graph.Control;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;
using Xunit;

namespace MelviRix.Graph.Control.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// Opaque black; any pixel still this colour was not drawn on.
        /// </summary>
        static readonly Color Back = Color.FromArgb(255, 0, 0, 0);

        static Bitmap Canvas(out Graphics g)
        {
            var bmp = new Bitmap(50, 40);
            g = Graphics.FromImage(bmp);
            g.Clear(Back);
            return bmp;
        }

        [Theory]
        [InlineData(true, 0, 0xFF00FF00, 0xFF00FF00)]
        [InlineData(false, 1, 0xFFFF0000, 0xFF000000)]
        [InlineData(true, 1, 0xFFFF0000, 0xFF00FF00)]
        public void DrawBorderFillsAndOutlines(bool fill, int lineSize, uint edge, uint inside)
        {
            Graphics g;
            var bmp = Canvas(out g);
            // The rect covers pixels 10..29 by 10..19, so 10,10 and 29,19 are its corners and
            // 30,20 lies just past the bottom-right. The data expects the fill colour over the
            // whole rect when lineSize is 0, and a one-pixel red outline over the fill otherwise.
            // With fill off, the inside stays black.
            GraphItem.DrawBorder(g, new System.Drawing.Rectangle(10, 10, 20, 10), new PColor(255, 0, 0), lineSize, new PColor(0, 255, 0), fill);
            // Flush pushes pending GDI+ drawing to the bitmap before it is read.
            g.Flush();
            Assert.Equal(edge, (uint)bmp.GetPixel(10, 10).ToArgb());
            Assert.Equal(edge, (uint)bmp.GetPixel(29, 19).ToArgb());
            Assert.Equal(inside, (uint)bmp.GetPixel(20, 15).ToArgb());
            Assert.Equal(Back, bmp.GetPixel(30, 20));
            Assert.Equal(Back, bmp.GetPixel(9, 9));
        }

        // a 10x10 image: red, green / blue, yellow quadrants
        static PBitmap Quadrants()
        {
            var image = new PBitmap(null, 10, 10);
            // The quadrants are drawn through the image's DC, and the DC is released before the
            // image is returned for drawing.
            var dc = image.GetDC();
            DrawIF.FillRectangle(dc, new PColor(255, 0, 0), new System.Drawing.Rectangle(0, 0, 5, 5));
            DrawIF.FillRectangle(dc, new PColor(0, 255, 0), new System.Drawing.Rectangle(5, 0, 5, 5));
            DrawIF.FillRectangle(dc, new PColor(0, 0, 255), new System.Drawing.Rectangle(0, 5, 5, 5));
            DrawIF.FillRectangle(dc, new PColor(255, 255, 0), new System.Drawing.Rectangle(5, 5, 5, 5));
            image.ReleaseDC();
            return image;
        }

        // target rect 5,5 40x30; points: a red one, a yellow one, one left empty
        [Theory]
        [InlineData(ImageConfigs.LeftTop, 6, 6, 13, 13, 20, 20)]
        [InlineData(ImageConfigs.Center, 21, 16, 28, 23, 10, 10)]
        [InlineData(ImageConfigs.Stretch, 8, 8, 42, 32, -1, -1)]
        [InlineData(ImageConfigs.StretchFixRatio, 13, 8, 37, 32, 7, 20)]
        [InlineData(ImageConfigs.FitWidth, 8, 7, 42, 13, 20, 20)]
        [InlineData(ImageConfigs.FitHeight, 6, 8, 13, 32, 30, 10)]
        public void DrawImagePlacesImageByConfig(ImageConfigs config, int redX, int redY, int yellowX, int yellowY, int emptyX, int emptyY)
        {
            Graphics g;
            var bmp = Canvas(out g);
            // The target covers 5..44 by 5..34. LeftTop keeps the image 10x10 at 5,5, and Center
            // puts it at 20,15. Stretch fills 40x30, so yellow reaches 42,32. StretchFixRatio
            // scales by min(4,3)=3 to 30x30, centred at 10,5, leaving 7,20 empty. FitWidth widens
            // the image to 40 but keeps its height of 10, and FitHeight does the reverse, both
            // from the top-left.
            GraphItem.DrawImage(g, new System.Drawing.Rectangle(5, 5, 40, 30), Quadrants(), config);
            g.Flush();
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), bmp.GetPixel(redX, redY));
            Assert.Equal(Color.FromArgb(255, 255, 255, 0), bmp.GetPixel(yellowX, yellowY));
            // Stretch fills the whole target, so its case passes -1 to skip the empty check.
            if (emptyX >= 0)
                Assert.Equal(Back, bmp.GetPixel(emptyX, emptyY));
        }

        [Fact]
        public void ResourceManagerFindsImageByName()
        {
            var image = new Bitmap(2, 2);
            var resMgr = new ResourceManager();
            resMgr.Setup(new Dictionary<string, Image> { { "pict.png", image } });
            // Assert.Same checks that the stored instance itself is returned; a name that was
            // never added gives null.
            Assert.Same(image, resMgr.GetImage("pict.png"));
            Assert.Null(resMgr.GetImage("other.png"));
        }
    }
}
