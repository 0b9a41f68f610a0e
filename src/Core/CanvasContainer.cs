using System.Windows.Forms;
using PaneButton = MelviRix.Graph.Core.MouseButtons;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// Windows Forms control that shows a pane, hands it the mouse and ticks its timer.
    /// </summary>
    public class CanvasContainer : System.Windows.Forms.Control
    {
        private readonly Timer timer = new Timer { Interval = 500 };

        /// <summary>The pane shown (set by the pane).</summary>
        internal GraphPane Pane;

        /// <summary>
        /// Control that ticks OnTimer(TimerType.GraphUpdate) while counting flashCounter.
        /// </summary>
        public CanvasContainer()
        {
            DoubleBuffered = true;
            timer.Tick += (sender, e) =>
            {
                if (Pane != null)
                {
                    Pane.flashCounter++;
                    Pane.OnTimer(TimerType.GraphUpdate);
                }
            };
            timer.Start();
        }

        /// <summary>Paints the pane's picture.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Pane != null)
                e.Graphics.DrawImage(Pane.Screen, Pane.X, Pane.Y);
        }

        /// <summary>Hands the press to the pane.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Pane?.MouseDown(Button(e), PanePoint(e));
        }

        /// <summary>Hands the release to the pane.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Pane?.MouseUp(Button(e), PanePoint(e));
        }

        /// <summary>Hands the move to the pane.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Pane?.MouseMove(Button(e), PanePoint(e));
            if (e.Button != System.Windows.Forms.MouseButtons.None)
                Invalidate(); // a pressed part draws its look on the screen
        }

        /// <summary>Hands the double click to the pane.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Pane?.MouseDoubleClick(Button(e), PanePoint(e));
        }

        /// <summary>Stops the timer.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }

        private static PaneButton Button(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    return PaneButton.Left;
                case System.Windows.Forms.MouseButtons.Right:
                    return PaneButton.Right;
                case System.Windows.Forms.MouseButtons.Middle:
                    return PaneButton.Middle;
                default:
                    return PaneButton.None;
            }
        }

        private System.Drawing.Point PanePoint(MouseEventArgs e)
        {
            return new System.Drawing.Point(e.X - Pane.X, e.Y - Pane.Y);
        }
    }
}
