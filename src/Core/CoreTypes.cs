namespace MelviRix.Graph.Core
{
    /// <summary>
    /// How a pane fills its background.
    /// </summary>
    public enum FillMode
    {
        /// <summary>Transparent background.</summary>
        None,
        /// <summary>Background colour.</summary>
        Solid
    }

    /// <summary>
    /// Mouse button.
    /// </summary>
    public enum MouseButtons
    {
        /// <summary>No button.</summary>
        None,
        /// <summary>Left button.</summary>
        Left,
        /// <summary>Right button.</summary>
        Right,
        /// <summary>Middle button.</summary>
        Middle
    }

    /// <summary>
    /// Touch gesture that came with a mouse event.
    /// </summary>
    public class Gesture
    {
    }

    /// <summary>
    /// Timer kind.
    /// </summary>
    public enum TimerType
    {
        /// <summary>Periodic redraw of live data.</summary>
        GraphUpdate
    }
}
