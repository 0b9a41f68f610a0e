using System.Drawing;

namespace MelviRix.Platform
{
    /// <summary>
    /// Colour with alpha, as the parts read it from their settings.
    /// </summary>
    public struct PColor
    {
        /// <summary>Opaque red.</summary>
        public static readonly PColor Red = new PColor(255, 0, 0);
        /// <summary>Opaque white.</summary>
        public static readonly PColor White = new PColor(255, 255, 255);
        /// <summary>Opaque gray.</summary>
        public static readonly PColor Gray = new PColor(128, 128, 128);
        /// <summary>Opaque black.</summary>
        public static readonly PColor Black = new PColor(0, 0, 0);

        /// <summary>Alpha (0: transparent, 255: opaque).</summary>
        public int A { get; }
        /// <summary>Red.</summary>
        public int R { get; }
        /// <summary>Green.</summary>
        public int G { get; }
        /// <summary>Blue.</summary>
        public int B { get; }

        /// <summary>
        /// Colour with alpha.
        /// </summary>
        public PColor(int a, int r, int g, int b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Opaque colour.
        /// </summary>
        public PColor(int r, int g, int b) : this(255, r, g, b)
        {
        }

        /// <summary>
        /// The System.Drawing colour.
        /// </summary>
        public Color ToColor()
        {
            return Color.FromArgb(Clamp(A), Clamp(R), Clamp(G), Clamp(B));
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : value > 255 ? 255 : value;
        }
    }

    /// <summary>
    /// Text alignment in a rectangle.
    /// </summary>
    public enum Alignment
    {
        /// <summary>Top, left.</summary>
        TopLeft,
        /// <summary>Top, centre.</summary>
        TopCenter,
        /// <summary>Top, right.</summary>
        TopRight,
        /// <summary>Middle, left.</summary>
        MiddleLeft,
        /// <summary>Middle, centre.</summary>
        MiddleCenter,
        /// <summary>Middle, right.</summary>
        MiddleRight,
        /// <summary>Bottom, left.</summary>
        BottomLeft,
        /// <summary>Bottom, centre.</summary>
        BottomCenter,
        /// <summary>Bottom, right.</summary>
        BottomRight
    }

    /// <summary>
    /// Line type of a border.
    /// </summary>
    public enum LineTypes
    {
        /// <summary>Solid line.</summary>
        Solid,
        /// <summary>Dashed line.</summary>
        Dash,
        /// <summary>Dotted line.</summary>
        Dot
    }

    /// <summary>
    /// Font style of fitted text.
    /// </summary>
    public enum FontStyle
    {
        /// <summary>Fitted to the rectangle.</summary>
        Fit,
        /// <summary>Regular.</summary>
        Regular,
        /// <summary>Normal.</summary>
        Normal
    }
}
