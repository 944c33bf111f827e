/*
 * Holds per-search settings and results on top of AbstractGraphObject: direction, a marked flag, a
 * start node, a result path and a set of flagged edges. The Has* overrides all return true,
 * meaning undirected, start-node and edge-flag settings are supported, and the matching setters
 * store them. Initialize must run before edge flags are read or set, because it creates the edge
 * set, sized from the graph's edge count when a graph is given.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    public class SearchContext : AbstractGraphObject
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchContext(com.soldetro.graph.PrinoVan tsg) : base(tsg)
        {
// A new context starts directed and unmarked, while startNode, path and the edge set stay null
// until they are set or initialized.
directed = true;
marked = false;
        }

        internal override bool IsUndirected()
        {
            return (!directed ? true : false);
        }

        private bool directed;

        private bool marked;

        private com.soldetro.graph.TSNode startNode;

        public virtual java.util.List GetPath()
        {
            return path;
        }

        private java.util.List path;

        private java.util.Set flaggedEdges;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool GetEdgeFlag(com.soldetro.graph.TSEdge tse)
        {
            return flaggedEdges.contains((object)tse);
        }

        internal override com.soldetro.graph.TSNode GetStartNode()
        {
            return startNode;
        }

        public virtual void SetPath(java.util.List l)
        {
            path = l;
        }

        public virtual bool IsMarked()
        {
            return marked;
        }

        public virtual void SetMarked(bool b)
        {
            int i = (b ? 1 : 0);
marked = i != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Initialize(com.soldetro.graph.PrinoVan i)
        {
            base.Initialize(i);
            // Each Initialize replaces the set and drops earlier flags; a null graph gets a
            // default-sized set.
            flaggedEdges = ((i == null) ? new ObjectHashSet() : new ObjectHashSet(i.numberOfEdges()));
        }

        internal override bool HasUndirected()
        {
            return true;
        }

        internal override void SetUndirected(bool b)
        {
            int i = (b ? 1 : 0);
// Stores the inverse, so SetUndirected(true) sets directed to false.
directed = (i != 0 ? false : true);
        }

        internal override bool HasStartNode()
        {
            return true;
        }

        internal override void SetStartNode(com.soldetro.graph.TSNode tsn)
        {
            startNode = tsn;
        }

        internal override bool HasEdgeFlag()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetEdgeFlag(com.soldetro.graph.TSEdge tse, bool b)
        {
            int i = (b ? 1 : 0);
// Flagging adds the edge to the set and unflagging removes it, so repeating a call with the same
// value changes nothing.
if (i != 0)
{
    flaggedEdges.add((object)tse);
}
else
{
    flaggedEdges.remove((object)tse);
}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string GetDataName()
        {
            // A missing start node prints as empty text.
            string i = ((startNode != null) ? startNode.getText() : "");
return new java.lang.StringBuilder().append("\t undirected = ").append((!directed ? true : false)).append(global::com.soldetro.util.TSSystem.eol).append("\tstart node = ").append(i).toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
// The null check lets Clear run before Initialize has created the set; marked, direction, start
// node and path are not reset here.
if (flaggedEdges != null)
{
    flaggedEdges.clear();
}
base.Clear();
        }
    }
}
