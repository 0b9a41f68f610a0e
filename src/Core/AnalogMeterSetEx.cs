using System;
using System.Drawing;
using System.Globalization;
using MelviRix.Data.Core;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// Needle gauge of a channel's value, with its reading below the dial.
    /// </summary>
    public class AnalogMeterSetEx : GraphObj
    {
        private IChannel channel;
        private PColor waveColor = PColor.Red;
        private DigitFormat format;
        private int deciPos;
        private double lower;
        private double upper = 100;

        /// <summary>
        /// Gauge at x, y of the parent, which takes it as its child.
        /// </summary>
        public AnalogMeterSetEx(GraphObj parent, int x, int y, int width, int height, IChannel channel)
            : base(parent, x, y, width, height)
        {
            this.channel = channel;
        }

        /// <summary>Colour of the needle and the reading.</summary>
        public void SetTitelWaveColor(PColor color)
        {
            waveColor = color;
        }

        /// <summary>DigitFix: the reading with SetDeciPos decimals; DigitNo: none.</summary>
        public void SetDigitalFormat(DigitFormat format)
        {
            this.format = format;
        }

        /// <summary>The channel shown.</summary>
        public void SetChannel(IChannel channel)
        {
            this.channel = channel;
        }

        /// <summary>Decimals of the reading.</summary>
        public void SetDeciPos(int deciPos)
        {
            this.deciPos = deciPos;
        }

        /// <summary>Values at the left and the right end of the dial.</summary>
        public void SetMinMax(double lower, double upper)
        {
            this.lower = lower;
            this.upper = upper;
        }

        /// <summary>
        /// Dial, needle and reading.
        /// </summary>
        public override void DrawPrivate(object dc)
        {
            var rect = new Rectangle();
            GetLocation(ref rect);
            if (channel == null || rect.Width <= 4 || rect.Height <= 4)
                return;
            var value = channel.GetValue();
            int readingHeight = rect.Height / 4;
            int radius = Math.Min(rect.Width / 2, rect.Height - readingHeight) - 1;
            var dial = new Rectangle(rect.X + rect.Width / 2 - radius, rect.Bottom - readingHeight - radius, radius * 2, radius * 2);
            DrawIF.FillPie(dc, dial, 180, 180, PColor.Gray);
            dial.Inflate(-2, -2);
            DrawIF.FillPie(dc, dial, 180, 180, PColor.White);
            var ratio = upper > lower ? Math.Max(0, Math.Min(1, (value - lower) / (upper - lower))) : 0;
            DrawIF.FillPie(dc, dial, (float)(178.5 + 180 * ratio), 3, waveColor);
            var decimals = format == DigitFormat.DigitFix ? deciPos : 0;
            DrawIF.DrawSuitableText(dc, new Rectangle(rect.X, rect.Bottom - readingHeight, rect.Width, readingHeight),
                value.ToString("F" + decimals, CultureInfo.InvariantCulture), waveColor, Alignment.MiddleCenter);
        }
    }
}
