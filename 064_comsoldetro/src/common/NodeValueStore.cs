/*
 * Extends the path result with an integer distance per node, kept on the NodeDistance wrappers
 * that CreateNodeWrapper makes, plus a node list that starts empty. GetNodes returns the live
 * list, so changes callers make to it change the store's contents.
 */
namespace com.soldetro.common
{
    public class NodeValueStore : global::com.soldetro.common.PathResult
    {
        private global::com.soldetro.util.TSDList nodes;

        public NodeValueStore()
        {
            this.InitializeNodes();
        }

        public virtual global::java.util.List GetNodes()
        {
            return nodes;
        }

        /// <summary>
        /// Reads the distance from the node's wrapper, which must be the NodeDistance type that
        /// CreateNodeWrapper creates.
        /// </summary>
        internal virtual int GetNodeValue(global::com.soldetro.graph.TSNode node)
        {
            global::com.soldetro.common.GraphOwnedObject wrapper = ((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            return ((global::com.soldetro.common.NodeDistance)wrapper).Distance;
        }

        internal virtual void SetNodeValue(global::com.soldetro.graph.TSNode node, int value)
        {
            global::com.soldetro.common.GraphOwnedObject wrapper = ((global::com.soldetro.common.GraphAlgorithmData)this).GetWrapper(node);
            ((global::com.soldetro.common.NodeDistance)wrapper).Distance = value;
        }

        private void InitializeNodes()
        {
            nodes = new global::com.soldetro.util.TSDList();
        }

        internal override global::com.soldetro.common.NodeBackedObject CreateNodeWrapper(global::com.soldetro.graph.TSNode node)
        {
            return new global::com.soldetro.common.NodeDistance(node, this);
        }

        protected internal override string GetDataName()
        {
            return base.GetDataName();
        }
    }
}
