/*
 * Wraps a GraphCanvas, storing the instance passed to its constructor.
 */
namespace MelviRix.Graph.Control
{
    public class GraphEventManager
    {
        private GraphCanvas canvas;

        public GraphEventManager(GraphCanvas canvas)
        {
            this.canvas = canvas;
        }
    }
}
