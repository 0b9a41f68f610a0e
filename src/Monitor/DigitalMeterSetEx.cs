using System.Drawing;
using System.Globalization;
using MelviRix.Data.Core;
using MelviRix.Graph.Core;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;
using DigitFormat = MelviRix.Graph.Control.DigitFormat;

namespace MelviRix.Graph.Monitor
{
    /// <summary>
    /// A channel's value as a number; +Over or -Over outside its range.
    /// </summary>
    public class DigitalMeterSetEx : GraphObj
    {
        private IChannel channel;
        private PColor waveColor = PColor.Red;
        private DigitFormat format;
        private int deciPos;
        private double lower;
        private double upper = 100;

        /// <summary>
        /// Meter at x, y of the parent, which takes it as its child.
        /// </summary>
        public DigitalMeterSetEx(GraphObj parent, int x, int y, int width, int height, IChannel channel)
            : base(parent, x, y, width, height)
        {
            this.channel = channel;
        }

        /// <summary>Colour of the number.</summary>
        public void SetTitelWaveColor(PColor color)
        {
            waveColor = color;
        }

        /// <summary>Float: SetDigitalDeciPos decimals; Integer: none.</summary>
        public void SetDigitalFormat(DigitFormat format)
        {
            this.format = format;
        }

        /// <summary>The channel shown.</summary>
        public void SetChannel(IChannel channel)
        {
            this.channel = channel;
        }

        /// <summary>Decimals of the number.</summary>
        public void SetDigitalDeciPos(int deciPos)
        {
            this.deciPos = deciPos;
        }

        /// <summary>Range the number is shown within.</summary>
        public void SetDigitalMinMax(double lower, double upper)
        {
            this.lower = lower;
            this.upper = upper;
        }

        /// <summary>
        /// The number, fitted to the meter.
        /// </summary>
        public override void DrawPrivate(object dc)
        {
            var rect = new Rectangle();
            GetLocation(ref rect);
            if (channel == null)
                return;
            var value = channel.GetValue();
            var decimals = format == DigitFormat.Float ? deciPos : 0;
            var text = value > upper ? "+Over" : value < lower ? "-Over" : value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            DrawIF.DrawSuitableText(dc, rect, text, waveColor, Alignment.MiddleCenter);
        }
    }
}

namespace MelviRix.Graph.Control
{
    /// <summary>
    /// Number format of a Digital part.
    /// </summary>
    public enum DigitFormat
    {
        /// <summary>No decimals.</summary>
        Integer,
        /// <summary>The decimal places set.</summary>
        Float
    }
}
