/*
 * Child graph forest for drawing graphs, whose edges are TSDChildGraphForestEdge instances that
 * can carry an expanded node extension. Expanding a node allocates an extension on its forest edge
 * and calls exchangeContents(false). Collapsing discards the extension and calls
 * exchangeContents(true), and actOnCollapseAll does this for each edge that still has one.
 * Discarding an edge first collapses its member if the member is still expanded.
 * leastCommonNestedAncestor climbs parent links only across expanded edges and uses the nodes'
 * visited flags as scratch marks, clearing them again before it returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.drawing.complexity
{
    [Serializable]
    public class TSDChildGraphForest : com.soldetro.graph.TSChildGraphForest
    {
        private const long serialVersionUID = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeClass()
        {
        }

        public TSDChildGraphForest()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the nearest node reachable upward from both inputs across expanded edges only,
        /// or null if there is none. Identical inputs return themselves, and one null input with a
        /// different other gives null. For example, with expanded edges C←B←A and D←B, a call with
        /// C and D marks C, B and A, then climbs from D and stops at B.
        /// </summary>
        public virtual com.soldetro.graph.TSChildGraphForestNode leastCommonNestedAncestor(com.soldetro.graph.TSChildGraphForestNode tscgfn1, com.soldetro.graph.TSChildGraphForestNode tscgfn2)
        {
            com.soldetro.graph.TSChildGraphForestNode ancestor = null;
            if (tscgfn1 == tscgfn2)
            {
                ancestor = tscgfn1;
            }
            else if (tscgfn1 != null && tscgfn2 != null)
            {
                // First pass: mark tscgfn1 and each ancestor reachable over expanded in-edges,
                // stopping at a root or at an edge with no extension.
                com.soldetro.graph.TSChildGraphForestNode current = tscgfn1;
                ((com.soldetro.graph.TSNode)current).setVisited(true);
                do
                {
                    if (((com.soldetro.graph.TSNode)current).isRoot())
                    {
                        break;
                    }

                    if (!((com.soldetro.graph.TSChildGraphForestEdge)((com.soldetro.graph.TSNode)current).inEdge()).hasExpandedNodeExtension())
                    {
                        break;
                    }

                    current = (com.soldetro.graph.TSChildGraphForestNode)((com.soldetro.graph.TSNode)current).inEdge().getSourceNode();
                    ((com.soldetro.graph.TSNode)current).setVisited(true);
                }
                while (true);
                // Second pass: climb from tscgfn2 under the same stopping rules until a marked
                // node turns up; that node is the answer.
                current = tscgfn2;
                if (((com.soldetro.graph.TSNode)current).isVisited())
                {
                    ancestor = current;
                }

                while (true)
                {
                    if (ancestor != null)
                    {
                        break;
                    }

                    if (((com.soldetro.graph.TSNode)current).isRoot())
                    {
                        break;
                    }

                    if (!((com.soldetro.graph.TSChildGraphForestEdge)((com.soldetro.graph.TSNode)current).inEdge()).hasExpandedNodeExtension())
                    {
                        break;
                    }

                    current = (com.soldetro.graph.TSChildGraphForestNode)((com.soldetro.graph.TSNode)current).inEdge().getSourceNode();
                    if (((com.soldetro.graph.TSNode)current).isVisited())
                    {
                        ancestor = current;
                    }
                }

                // Third pass: clear the marks from the first pass, stepping upward only while the
                // parent is still marked, so the chain the first pass marked is left unvisited.
                current = tscgfn1;
                ((com.soldetro.graph.TSNode)current).setVisited(false);
                do
                {
                    if (((com.soldetro.graph.TSNode)current).isRoot())
                    {
                        break;
                    }

                    if (!((com.soldetro.graph.TSNode)current).inEdge().getSourceNode().isVisited())
                    {
                        break;
                    }

                    current = (com.soldetro.graph.TSChildGraphForestNode)((com.soldetro.graph.TSNode)current).inEdge().getSourceNode();
                    ((com.soldetro.graph.TSNode)current).setVisited(false);
                }
                while (true);
            }

            return ancestor;
        }

        /// <summary>
        /// The extension is taken off the node's forest edge before exchangeContents(true) runs, so
        /// during the exchange the edge already reports that it has no extension.
        /// </summary>
        public virtual void actOnCollapse(TSDNode tsdn)
        {
            TSDChildGraphForestEdge edge = (TSDChildGraphForestEdge)((com.soldetro.graph.PrinoVanMember)tsdn).getChildGraphForestEdge();
            TSExpandedNodeExtension extension = edge.getExpandedNodeExtension();
            edge.discardExpandedNodeExtension();
            extension.exchangeContents(true);
        }

        /// <summary>
        /// Both newEdge overloads build drawing forest edges, which is what lets the other methods
        /// cast every edge of this forest to TSDChildGraphForestEdge. The int argument is not read.
        /// </summary>
        protected internal override com.soldetro.graph.TSEdge newEdge(int i)
        {
            return new TSDChildGraphForestEdge();
        }

        protected internal override com.soldetro.graph.TSEdge newEdge()
        {
            return new TSDChildGraphForestEdge();
        }

        /// <summary>
        /// tsdg is not read here. The extension is created from the node's own graph manager, and
        /// exchangeContents(false) is then called on it.
        /// </summary>
        public virtual void actOnExpand(TSDNode tsdn, TSDGraph tsdg)
        {
            TSDChildGraphForestEdge edge = (TSDChildGraphForestEdge)((com.soldetro.graph.PrinoVanMember)tsdn).getChildGraphForestEdge();
            edge.allocateExpandedNodeExtension();
            TSExpandedNodeExtension extension = edge.getExpandedNodeExtension();
            extension.exchangeContents(false);
        }

        public virtual void actOnCollapseAll()
        {
            java.util.Iterator iterator = edges().iterator();
            do
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                TSDChildGraphForestEdge edge = (TSDChildGraphForestEdge)iterator.next();
                if (edge.hasExpandedNodeExtension())
                {
                    actOnCollapse((TSDNode)edge.getGraphMember());
                }
            }
            while (true);
        }

        /// <summary>
        /// If the edge is connected and its member is still expanded, the member is collapsed
        /// through the nesting manager before the base class removes the edge.
        /// </summary>
        public override void discard(com.soldetro.graph.TSEdge tse)
        {
            TSDChildGraphForestEdge edge = (TSDChildGraphForestEdge)tse;
            com.soldetro.graph.PrinoVanMember member = edge.getGraphMember();
            if (((com.soldetro.graph.TSEdge)edge).isConnected() && member != null && TSNestingManager.isExpanded(member))
            {
                TSNestingManager.collapse((TSDNode)member);
            }

            base.discard(edge);
        }

        /// <summary>
        /// Runs the base forest class's static initialization hook when this class is first used.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        static TSDChildGraphForest()
        {
            com.soldetro.graph.TSChildGraphForest.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [IKVM.Attributes.HideFromJava]
        protected TSDChildGraphForest(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
