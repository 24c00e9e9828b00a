// Stand-in for NodeCanvas (NodeCanvas.Framework), written for this project from the game's calls.
namespace NodeCanvas.Framework
{
    /// <summary>A graph owner for one graph type; graph is a serialized field the scene (or test) assigns.</summary>
    public abstract class GraphOwner<T> : GraphOwner where T : Graph
    {
        public T graph;

        internal override Graph GetGraph()
        {
            return graph;
        }
    }
}
