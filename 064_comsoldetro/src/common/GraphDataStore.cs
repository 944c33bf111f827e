/*
 * Holds per-graph cost data for the algorithms that read it: an integer cost and a direction flag
 * for each edge, both kept on edge wrappers, plus an integer value for each node, kept in a map. A
 * single graph-wide setting says whether the whole store is undirected.
 */
namespace com.soldetro.common
{
    public class GraphDataStore : global::com.soldetro.common.AbstractGraphObject
    {
        /// <summary>
        /// True means directed; IsUndirected and SetUndirected expose the inverse.
        /// </summary>
        private bool directed;

        private global::java.util.Map nodeValues;

        public GraphDataStore(global::com.soldetro.graph.PrinoVan tsg)
             : base(tsg)
        {
            this.InitializeNodeValues();
        }

        /// <summary>
        /// The cost is kept on the CostDirectedEdgeInfo wrapper that CreateEdgeWrapper makes.
        /// </summary>
        internal override void SetEdgeValue(global::com.soldetro.graph.TSEdge tse, int i)
        {
            global::com.soldetro.common.GraphOwnedObject wrapper = ((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(tse);
            ((global::com.soldetro.common.CostDirectedEdgeInfo)wrapper).Cost = i;
        }

        private void InitializeNodeValues()
        {
            global::com.soldetro.graph.PrinoVan prinoVan = GetGraph();
            if (prinoVan != null)
            {
                // The map is sized by the node count when a graph is present.
                nodeValues = new global::com.soldetro.util.TSHashMap(prinoVan.numberOfNodes());
            }
            else
            {
                nodeValues = new global::com.soldetro.util.TSHashMap();
            }
            // A new store starts out directed.
            directed = true;
        }

        internal override global::com.soldetro.common.EdgeHolderBase CreateEdgeWrapper(global::com.soldetro.graph.TSEdge edge)
        {
            return new global::com.soldetro.common.CostDirectedEdgeInfo(edge, this);
        }

        internal override bool HasUndirected()
        {
            return true;
        }

        internal override bool IsUndirected()
        {
            return !directed;
        }

        internal override void SetUndirected(bool undirected)
        {
            int num = (undirected ? 1 : 0);
            directed = num == 0;
        }

        internal override bool HasNodeValue()
        {
            return true;
        }

        internal override int GetNodeValue(global::com.soldetro.graph.TSNode tsn)
        {
            global::java.lang.Integer value = (global::java.lang.Integer)nodeValues.get(tsn);
            if (value != null)
            {
                return value.intValue();
            }
            // A node with no stored value counts as 0.
            return 0;
        }

        internal override void SetNodeValue(global::com.soldetro.graph.TSNode tsn, int i)
        {
            nodeValues.put(tsn, new global::java.lang.Integer(i));
        }

        internal override bool HasEdgeValue()
        {
            return true;
        }

        internal override int GetEdgeValue(global::com.soldetro.graph.TSEdge tse)
        {
            return ((global::com.soldetro.common.CostDirectedEdgeInfo)((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(tse)).Cost;
        }

        internal override bool HasEdgeFlag()
        {
            return true;
        }

        /// <summary>
        /// A true flag is stored as Directed = false, and GetEdgeFlag inverts it back, so a true
        /// flag means the edge can be crossed in both directions.
        /// </summary>
        internal override void SetEdgeFlag(global::com.soldetro.graph.TSEdge tse, bool flag)
        {
            int num = (flag ? 1 : 0);
            global::com.soldetro.common.GraphOwnedObject wrapper = ((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(tse);
            ((global::com.soldetro.common.CostDirectedEdgeInfo)wrapper).Directed = (num == 0);
        }

        internal override bool GetEdgeFlag(global::com.soldetro.graph.TSEdge tse)
        {
            return !((global::com.soldetro.common.CostDirectedEdgeInfo)((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(tse)).Directed;
        }

        protected internal override string GetDataName()
        {
            // Reports only the undirected setting, prefixed with a tab.
            return "\tundirected = " + (!directed ? "true" : "false");
        }

        protected internal override void ReleaseResources()
        {
            if (nodeValues != null)
            {
                // Node values are cleared before the base class releases its own resources.
                nodeValues.clear();
            }
            base.ReleaseResources();
        }
    }
}
