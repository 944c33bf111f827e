/*
 * Forest edge for drawing graphs that owns the expanded node extension of its member node.
 * hasExpandedNodeExtension reports true exactly while that field is non-null. The extension is
 * created through the nesting manager of the node's graph manager, and connect declines to link
 * the edge when the target node's graph is a hide graph.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.drawing.complexity
{
    [Serializable]
    public class TSDChildGraphForestEdge : com.soldetro.graph.TSChildGraphForestEdge
    {
        private TSExpandedNodeExtension expandedNodeExtension;

        private const long serialVersionUID = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeClass()
        {
        }

        public virtual TSExpandedNodeExtension getExpandedNodeExtension()
        {
            return expandedNodeExtension;
        }

        public TSDChildGraphForestEdge()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Allocates only when the member is a TSDNode; otherwise the current extension is left as
        /// it is. The field is set to null before the nesting manager is asked, so a call that
        /// throws leaves no old extension behind.
        /// </summary>
        public virtual void allocateExpandedNodeExtension()
        {
            if (getGraphMember() is TSDNode)
            {
                TSDNode node = (TSDNode)getGraphMember();
                expandedNodeExtension = null;
                TSDGraphManager graphManager = (TSDGraphManager)node.getOwnerGraph().getOwnerGraphManager();
                TSNestingManager nestingManager = TSNestingManager.getManager(graphManager);
                expandedNodeExtension = nestingManager.newExpandedNodeExtension(node);
            }
        }

        public virtual void discardExpandedNodeExtension()
        {
            expandedNodeExtension = null;
        }

        /// <summary>
        /// Expansion state comes only from the extension field, so discardExpandedNodeExtension
        /// alone is enough to make the edge read as collapsed.
        /// </summary>
        public override bool hasExpandedNodeExtension()
        {
            return getExpandedNodeExtension() != null;
        }

        /// <summary>
        /// Clears the extension after the base initialization so a freshly initialized edge reads
        /// as not expanded.
        /// </summary>
        protected internal override void initGraphObject()
        {
            base.initGraphObject();
            expandedNodeExtension = null;
        }

        /// <summary>
        /// Connects only when the target node's graph is not a hide graph, the edge is not already
        /// connected and both end nodes pass canConnect; otherwise it returns without doing
        /// anything. A null target graph does not block the connection.
        /// </summary>
        protected internal override void connect()
        {
            com.soldetro.graph.TSChildGraphForestNode sourceNode = (com.soldetro.graph.TSChildGraphForestNode)getSourceNode();
            com.soldetro.graph.TSChildGraphForestNode targetNode = (com.soldetro.graph.TSChildGraphForestNode)getTargetNode();
            TSDGraph graph = (TSDGraph)targetNode.getGraph();
            int allowConnect = 1;
            if (graph != null && graph.isHideGraph())
            {
                allowConnect = 0;
            }

            if (allowConnect != 0 && !isConnected() && canConnect(sourceNode) && canConnect(targetNode))
            {
                base.connect();
            }
        }

        [IKVM.Attributes.HideFromJava]
        static TSDChildGraphForestEdge()
        {
            com.soldetro.graph.TSChildGraphForestEdge.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [IKVM.Attributes.HideFromJava]
        protected TSDChildGraphForestEdge(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
