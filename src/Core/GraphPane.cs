using System.Drawing;
using System.Drawing.Drawing2D;
using MelviRix.Platform;
using MelviRix.Platform.Drawer;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// The root of a display tree: draws it double-buffered and hands it the mouse.
    /// </summary>
    public class GraphPane : GraphObj
    {
        /// <summary>Timer ticks counted by the container.</summary>
        public int flashCounter;

        internal readonly Graphics screenDC;
        internal readonly Graphics bufferDC;
        private readonly Bitmap buffer;
        private readonly int borderWidth;
        private readonly FillMode fillMode;
        private readonly CanvasContainer container;
        private GraphObj pressed;

        /// <summary>The drawn picture that the container shows.</summary>
        public Bitmap Screen { get; }

        /// <summary>
        /// Pane of the given size with its background and border.
        /// </summary>
        public GraphPane(int x, int y, int width, int height, int borderWidth, FillMode fillMode,
            PColor fore, PColor back, CanvasContainer container, bool printMode)
            : base(null, x, y, width, height)
        {
            this.borderWidth = borderWidth;
            this.fillMode = fillMode;
            this.container = container;
            ForeColor = fore;
            BackColor = back;
            Screen = new Bitmap(System.Math.Max(width, 1), System.Math.Max(height, 1));
            buffer = new Bitmap(Screen.Width, Screen.Height);
            screenDC = Graphics.FromImage(Screen);
            screenDC.CompositingMode = CompositingMode.SourceCopy;
            bufferDC = Graphics.FromImage(buffer);
            if (container != null)
                container.Pane = this;
        }

        /// <summary>
        /// Background and border.
        /// </summary>
        public override void DrawPrivate(object dc)
        {
            ((Graphics)dc).Clear(fillMode == FillMode.Solid ? BackColor.ToColor() : Color.Transparent);
            if (borderWidth > 0)
                DrawIF.DrawRectangle(dc, ForeColor, new Rectangle(0, 0, Width - 1, Height - 1), borderWidth);
        }

        /// <summary>
        /// Draws the whole tree into the back buffer and shows it.
        /// </summary>
        public override void Display()
        {
            bufferDC.ResetClip();
            screenDC.ResetClip();
            Draw(bufferDC);
            Flush(new Rectangle(0, 0, Width, Height));
        }

        internal void Flush(Rectangle rect)
        {
            screenDC.DrawImage(buffer, rect, rect, GraphicsUnit.Pixel);
            container?.Invalidate(new Rectangle(rect.X + X, rect.Y + Y, rect.Width, rect.Height));
        }

        /// <summary>
        /// Hands the press to the object under the pointer.
        /// </summary>
        public override void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
            pressed = Find(this, point);
            pressed?.MouseDown(button, point, gesture);
        }

        /// <summary>
        /// Hands the release to the object that had the press.
        /// </summary>
        public override void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
            var target = pressed;
            pressed = null;
            target?.MouseUp(button, point, gesture);
        }

        /// <summary>
        /// Hands the move to the object being pressed.
        /// </summary>
        public override void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
            pressed?.MouseMove(button, point, gesture);
        }

        /// <summary>
        /// Hands the double click to the object under the pointer.
        /// </summary>
        public override void MouseDoubleClick(MouseButtons button, Point point)
        {
            pressed = Find(this, point);
            pressed?.MouseDoubleClick(button, point);
        }

        // the topmost visible object on the point, looking into those that are not on it
        private static GraphObj Find(GraphObj obj, Point point)
        {
            for (int i = obj.children.Count - 1; i >= 0; i--)
            {
                var child = obj.children[i];
                if (!child.Visible)
                    continue;
                var found = child.IsSelected(point, true, false) ? child : Find(child, point);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
