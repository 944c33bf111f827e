/*
 * Keeps a weight and a WeightedLevel record for each node, created on first request.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
    public class NodeDataStore : NodeGroupIndex
    {
        private double weight;

        private java.util.Map nodeData;

        internal virtual void SetWeight(double weight)
        {
            this.weight = weight;
        }

        public NodeDataStore()
        {
            ResetFields();
        }

        public virtual double GetWeight()
        {
            return weight;
        }

        private void ResetFields()
        {
            weight = 0.0;
            nodeData = new com.soldetro.util.TSHashMap();
        }

        /// <summary>
        /// Creates and stores an empty record the first time a node is requested, so callers never
        /// get null and later calls return the same object.
        /// </summary>
        protected internal virtual WeightedLevel GetNodeData(TSNode tsn)
        {
            WeightedLevel data = (WeightedLevel)nodeData.get((object)tsn);
            if (data == null)
            {
                data = new WeightedLevel();
                nodeData.put((object)tsn, (object)data);
            }
            return data;
        }

        /// <summary>
        /// Empties the map but keeps it, so GetNodeData still works afterwards, and then lets the
        /// base class release its resources.
        /// </summary>
        protected internal override void ReleaseResources()
        {
            if (nodeData != null)
            {
                nodeData.clear();
            }
            base.ReleaseResources();
        }
    }
}
