using System.Drawing;

namespace MelviRix.Platform
{
    /// <summary>
    /// Off-screen bitmap with its own drawing context.
    /// </summary>
    public class PBitmap
    {
        private Graphics graphics;

        /// <summary>The bitmap drawn on.</summary>
        internal Bitmap Image { get; }

        /// <summary>
        /// Bitmap of the given size.
        /// </summary>
        /// <param name="dc">Drawing context the bitmap is made for</param>
        public PBitmap(object dc, int width, int height)
        {
            Image = new Bitmap(width, height);
        }

        /// <summary>Size of the bitmap.</summary>
        public Size BitmapSize
        {
            get { return Image.Size; }
        }

        /// <summary>
        /// Opens the bitmap's drawing context.
        /// </summary>
        public object GetDC()
        {
            if (graphics == null)
                graphics = Graphics.FromImage(Image);
            return graphics;
        }

        /// <summary>
        /// The open drawing context (a System.Drawing.Graphics).
        /// </summary>
        public object DC()
        {
            return graphics;
        }

        /// <summary>
        /// Closes the drawing context.
        /// </summary>
        public void ReleaseDC()
        {
            if (graphics != null)
                graphics.Dispose();
            graphics = null;
        }
    }
}
