/*
 * Attribute map for a graph that adds only a constructor forwarding the graph.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
    public class GraphAlgorithm : GraphAttributeMap
    {
        public GraphAlgorithm(PrinoVan tsg) : base(tsg)
        {
        }
    }
}
