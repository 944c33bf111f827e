/*
 * Wraps a graph with a directed flag that ForestTreeTester reads. The flag is false until
 * SetDirected changes it, and HasDirected always reports that the flag is present.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
    public class DirectedGraph : AbstractGraphObject
    {
        private bool directed;

        internal override bool IsDirected()
        {
            return directed;
        }

        public DirectedGraph(PrinoVan tsg) : base(tsg)
        {
        }

        internal override bool HasDirected()
        {
            return true;
        }

        internal override void SetDirected(bool directed)
        {
            this.directed = directed;
        }

        protected internal override string GetDataName()
        {
            return new java.lang.StringBuilder().append("\t directed = ").append(directed).toString();
        }
    }
}
