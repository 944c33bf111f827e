/*
 * Base for algorithms whose input is a GraphHolder2; GetGraph casts the input and returns that
 * holder's graph.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
    public abstract class GraphOwnerBase : AlgorithmBase
    {
        public GraphOwnerBase()
        {
        }

        protected internal virtual PrinoVan GetGraph()
        {
            return ((GraphHolder2)this.GetInput()).GetGraph();
        }
    }
}
