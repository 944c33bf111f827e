/*
 * Stores one double per edge and one per node, each in its own hash map keyed by the graph object.
 * The setters are internal and the getters public. ClearValues empties both maps before handing on
 * to the base class.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class EdgeNodeValues : GraphObjectBase
    {
        private Map edgeValues;
        private Map nodeValues;

        public EdgeNodeValues(int nodeCapacity, int edgeCapacity)
        {
            edgeValues = new TSHashMap(edgeCapacity);
            nodeValues = new TSHashMap(nodeCapacity);
        }

        public EdgeNodeValues()
            : this(16, 16)
        {
        }

        public virtual double GetEdgeValue(TSEdge edge)
        {
            // There is no default: an edge never passed to SetEdgeValue has no entry, so get
            // returns null and there is no Double to unbox.
            return ((Double)edgeValues.get(edge)).doubleValue();
        }

        internal virtual void SetEdgeValue(TSEdge edge, double value)
        {
            edgeValues.put(edge, new Double(value));
        }

        public virtual double GetNodeValue(TSNode node)
        {
            // Same rule as for edges: a node needs a stored value before it is read.
            return ((Double)nodeValues.get(node)).doubleValue();
        }

        internal virtual void SetNodeValue(TSNode node, double value)
        {
            nodeValues.put(node, new Double(value));
        }

        protected internal override void ClearValues()
        {
            // Both maps are checked for null before they are cleared, and the base call runs
            // either way.
            if (edgeValues != null)
            {
                edgeValues.clear();
            }

            if (nodeValues != null)
            {
                nodeValues.clear();
            }

            base.ClearValues();
        }
    }
}
