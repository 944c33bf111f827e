/*
 * Stores, for every ordered pair of nodes in one graph, the best known path cost and the last edge
 * of that path, and answers cost, edge and full-path queries from these entries. Each node's
 * NodeStateSearch wrapper carries an index number and an array of entries, one per source index.
 */
namespace com.soldetro.common
{
    public class ShortestPathTable : global::com.soldetro.common.DescribedBase
    {
        public virtual int GetPathWeight(global::com.soldetro.graph.TSNode tsn1, global::com.soldetro.graph.TSNode tsn2)
        {
            global::com.soldetro.graph.PrinoVan prinoVan;
            // A node that is null, unowned or from another graph gives int.MaxValue, the same
            // answer as no path.
            if (tsn1 != null && tsn2 != null && tsn1.isOwned() && tsn2.isOwned() && tsn1.getOwnerGraph() == (prinoVan = GetGraph()) && tsn2.getOwnerGraph() == prinoVan)
            {
                global::com.soldetro.common.EdgeValueInfo entry;
                int result = (entry = GetPathEntry(tsn1, tsn2)).Value;
                result = entry.Value;
                return result;
            }
            return int.MaxValue;
        }

        public virtual global::java.util.List GetPath(global::com.soldetro.graph.TSNode tsn1, global::com.soldetro.graph.TSNode tsn2)
        {
            global::com.soldetro.common.ObjectLinkedList arrayList = new global::com.soldetro.common.ObjectLinkedList();
            global::com.soldetro.graph.PrinoVan prinoVan;
            if (tsn1 != null && tsn2 != null && tsn1.isOwned() && tsn2.isOwned() && tsn1.getOwnerGraph() == (prinoVan = GetGraph()) && tsn2.getOwnerGraph() == prinoVan)
            {
                global::com.soldetro.common.EdgeValueInfo entry = GetPathEntry(tsn1, tsn2);
                // A pair with no stored edge, including a node paired with itself, gives an empty
                // list.
                if (entry.Edge != null)
                {
                    do
                    {
                        ((global::java.util.List)arrayList).add(entry.Edge);
                        // Stepping to the far end of the edge also handles edges stored in reverse
                        // for two-way travel. The loop walks from the target back to the source.
                        tsn2 = ((tsn2 != entry.Edge.getSourceNode()) ? entry.Edge.getSourceNode() : entry.Edge.getTargetNode());
                        entry = GetPathEntry(tsn1, tsn2);
                    }
                    while (tsn1 != tsn2);
                }
            }
            // Edges were collected from the target backwards, so reversing the list puts them in
            // source-to-target order.
            global::java.util.Collections.reverse((global::java.util.List)arrayList);
            return (global::java.util.List)arrayList;
        }

        internal virtual global::com.soldetro.common.EdgeValueInfo GetPathEntry(global::com.soldetro.graph.TSNode source, global::com.soldetro.graph.TSNode target)
        {
            global::com.soldetro.common.GraphOwnedObject sourceWrapper = GetWrapper(source);
            global::com.soldetro.common.GraphOwnedObject targetWrapper = GetWrapper(target);
            // Entries live on the target's wrapper and are indexed by the source's number, so node
            // numbers must be assigned before any lookup.
            return ((global::com.soldetro.common.NodeStateSearch)targetWrapper).nodeStates[((global::com.soldetro.common.NodeStateSearch)sourceWrapper).number];
        }

        internal override global::com.soldetro.common.NodeBackedObject CreateNodeWrapper(global::com.soldetro.graph.TSNode node)
        {
            return new global::com.soldetro.common.NodeStateSearch(node, this);
        }

        internal virtual void SetNodeIndex(global::com.soldetro.graph.TSNode node, int index)
        {
            global::com.soldetro.common.GraphOwnedObject wrapper = GetWrapper(node);
            ((global::com.soldetro.common.NodeStateSearch)wrapper).number = index;
        }

        /// <summary>
        /// Returns the last edge on the stored path between the two nodes, which may not connect
        /// them directly.
        /// </summary>
        public virtual global::com.soldetro.graph.TSEdge GetEdgeBetween(global::com.soldetro.graph.TSNode tsn1, global::com.soldetro.graph.TSNode tsn2)
        {
            global::com.soldetro.graph.PrinoVan prinoVan;
            if (tsn1 != null && tsn2 != null && tsn1.isOwned() && tsn2.isOwned() && tsn1.getOwnerGraph() == (prinoVan = GetGraph()) && tsn2.getOwnerGraph() == prinoVan)
            {
                return GetPathEntry(tsn1, tsn2).Edge;
            }
            return null;
        }
    }
}
