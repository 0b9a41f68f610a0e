using System;
using System.Collections.Generic;
using System.Drawing;
using MelviRix.Platform;

namespace MelviRix.Graph.Core
{
    /// <summary>
    /// An object of the display tree: a pane, a part or a part's element.
    /// </summary>
    public class GraphObj
    {
        /// <summary>Whether the pointer is on the object being pressed.</summary>
        public static bool isSelected;

        /// <summary>Children, drawn after the object itself.</summary>
        protected internal List<GraphObj> children = new List<GraphObj>();

        private GraphObj parent;

        /// <summary>Whether the object and its children are drawn.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>X within the parent.</summary>
        public int X { get; set; }
        /// <summary>Y within the parent.</summary>
        public int Y { get; set; }
        /// <summary>Width.</summary>
        public int Width { get; set; }
        /// <summary>Height.</summary>
        public int Height { get; set; }
        /// <summary>Font size in points (0: fitted to the object).</summary>
        public int FontSize { get; set; }
        /// <summary>Foreground colour.</summary>
        public PColor ForeColor { get; set; }
        /// <summary>Background colour.</summary>
        public PColor BackColor { get; set; }
        /// <summary>Whether the object takes input.</summary>
        public bool Enable { get; set; } = true;
        /// <summary>Run by Activate.</summary>
        public EventHandler Activated;

        /// <summary>
        /// Object at x, y of the parent, which takes it as its child.
        /// </summary>
        public GraphObj(GraphObj parent, int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            if (parent != null)
                parent.AddGraph(this);
        }

        /// <summary>
        /// Runs Activated.
        /// </summary>
        public void Activate()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds a child.
        /// </summary>
        public void AddGraph(GraphObj obj)
        {
            obj.parent = this;
            children.Add(obj);
        }

        /// <summary>
        /// Removes every child.
        /// </summary>
        public void RemoveAllGraph()
        {
            children.ForEach(c => c.parent = null);
            children.Clear();
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        public int GetChildNum()
        {
            return children.Count;
        }

        /// <summary>
        /// The nearest ancestor of the type, or null.
        /// </summary>
        public GraphObj GetParent(Type type)
        {
            var obj = parent;
            while (obj != null && !type.IsInstanceOfType(obj))
                obj = obj.parent;
            return obj;
        }

        /// <summary>
        /// The pane the object is shown on.
        /// </summary>
        public GraphPane GetPane()
        {
            return this as GraphPane ?? GetParent(typeof(GraphPane)) as GraphPane;
        }

        /// <summary>
        /// Lays out the object's elements; the tree calls it before drawing.
        /// </summary>
        public virtual void ArrangePrivate()
        {
        }

        /// <summary>
        /// Draws a visible object, then its children.
        /// </summary>
        public virtual void Draw(object dc)
        {
            if (!Visible)
                return;
            ArrangePrivate();
            DrawPrivate(dc);
            foreach (var child in children)
                child.Draw(dc);
        }

        /// <summary>
        /// Draws the object itself.
        /// </summary>
        public virtual void DrawPrivate(object dc)
        {
        }

        /// <summary>
        /// The object's rectangle in pane coordinates.
        /// </summary>
        public void GetLocation(ref Rectangle rect)
        {
            rect = new Rectangle(0, 0, Width, Height);
            for (var obj = this; obj != null && !(obj is GraphPane); obj = obj.parent)
                rect.Offset(obj.X, obj.Y);
        }

        /// <summary>
        /// The drawing context of the screen.
        /// </summary>
        public object DC()
        {
            return GetPane().screenDC;
        }

        /// <summary>
        /// The drawing context of the back buffer.
        /// </summary>
        public object BackDC()
        {
            return GetPane().bufferDC;
        }

        /// <summary>
        /// Limits drawing on dc to the object's rectangle.
        /// </summary>
        public void Clip(object dc)
        {
            var rect = new Rectangle();
            GetLocation(ref rect);
            ((Graphics)dc).SetClip(rect);
        }

        /// <summary>
        /// Copies the object's rectangle from the back buffer to the screen.
        /// </summary>
        public void Flush(object dc, object backDc)
        {
            var rect = new Rectangle();
            GetLocation(ref rect);
            GetPane().Flush(rect);
        }

        /// <summary>
        /// Redraws the pane.
        /// </summary>
        public virtual void Display()
        {
            GetPane()?.Display();
        }

        /// <summary>
        /// Whether the point lies on the object.
        /// </summary>
        /// <param name="point">Point in pane coordinates</param>
        /// <param name="visibleOnly">False for an invisible object</param>
        /// <param name="enableOnly">False for a disabled object</param>
        public bool IsSelected(Point point, bool visibleOnly, bool enableOnly)
        {
            var rect = new Rectangle();
            GetLocation(ref rect);
            return rect.Contains(point) && (Visible || !visibleOnly) && (Enable || !enableOnly);
        }

        /// <summary>Mouse button pressed.</summary>
        public virtual void MouseDown(MouseButtons button, Point point, Gesture gesture = null)
        {
        }

        /// <summary>Mouse button released.</summary>
        public virtual void MouseUp(MouseButtons button, Point point, Gesture gesture = null)
        {
        }

        /// <summary>Mouse moved.</summary>
        public virtual void MouseMove(MouseButtons button, Point point, Gesture gesture = null)
        {
        }

        /// <summary>Mouse button double-clicked.</summary>
        public virtual void MouseDoubleClick(MouseButtons button, Point point)
        {
        }

        /// <summary>Timer tick.</summary>
        public virtual void OnTimer(TimerType type)
        {
        }

        /// <summary>
        /// The darker colour below and the lighter colour above a raised surface of the colour.
        /// </summary>
        public static void GetShadeColor(PColor color, ref PColor below, ref PColor above)
        {
            below = GetDarkColor(color);
            above = new PColor(color.A, (color.R + 255) / 2, (color.G + 255) / 2, (color.B + 255) / 2);
        }

        /// <summary>
        /// The colour at half its brightness.
        /// </summary>
        public static PColor GetDarkColor(PColor color)
        {
            return new PColor(color.A, color.R / 2, color.G / 2, color.B / 2);
        }
    }
}
