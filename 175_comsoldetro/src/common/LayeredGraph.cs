/*
 * Builds a layered graph from a drawing graph and a rank for each drawing node. Each drawing node
 * gets a layout node with its rank. Each drawing edge becomes a chain of edges pointing from lower
 * to higher rank, with placed dummy nodes filling the skipped ranks when requested. Nodes are then
 * bucketed into layers by rank, listed nodes and chains are deactivated, and four node lists are
 * fixed and then locked or hidden according to a side value. nodeMap and edgeMap link drawing
 * objects to their layout counterparts, and the chain getters walk a chain by following placed
 * dummies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    [System.Serializable]
    [SourceFile(null)]
    public class LayeredGraph : PrinoVan
    {
        private TSDGraph drawingGraph;
        /// <summary>
        /// Drawing node to its layout node, filled by CreateNodes; CreateEdges and GetNode depend
        /// on it.
        /// </summary>
        private java.util.Map nodeMap;
        private int layerCount;
        private TSArrayList[] layers;
        /// <summary>
        /// Drawing edge to the first layout edge of its chain. That is the edge leaving the
        /// lower-ranked end, or the single direct edge when no dummies were made.
        /// </summary>
        private java.util.Map edgeMap;
        /// <summary>
        /// Side values used for preferredLayerAssignment. FlipSide mirrors -2, -1, 1 and 2, and
        /// leaves 0 and 3 unchanged.
        /// </summary>
        public const int FarReverse = -2;
        public const int Reverse = -1;
        public const int Left = 0;
        public const int Right = 1;
        public const int Center = 2;
        public const int Full = 3;
        private const long serialVersionUID = 1L;

        [HideFromJava]
        static LayeredGraph()
        {
            com.soldetro.graph.PrinoVan.__n3f1040d18b54b1c2cd1e4b5e();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LayoutNode GetNode(TSDNode tsdn)
        {
            return (LayoutNode)nodeMap.get(tsdn);
        }

        public virtual int GetLayerCount()
        {
            return layerCount;
        }

        public virtual TSArrayList GetLayer(int i)
        {
            return layers[i];
        }

        /// <summary>
        /// Collects the dummy nodes of an edge's chain. It starts at the target of the first chain
        /// edge and follows each node's out edge while the node is placed; only dummies are created
        /// placed. A direct edge gives an empty list, and an edge from rank 1 to rank 4 with
        /// dummies gives the dummies at ranks 2 and 3. The edge must belong to the drawing graph
        /// given at construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List GetChainNodes(TSDEdge tsde)
        {
            NodeList arrayList = new NodeList();
            PortedEdge cdtEdge = (PortedEdge)edgeMap.get(tsde);
            LayoutNode node = (LayoutNode)cdtEdge.getTargetNode();
            while (true)
            {
                if (!node.IsPlaced())
                {
                    break;
                }
                arrayList.add((object)node);
                node = (LayoutNode)node.outEdge().getTargetNode();
            }
            return (List)arrayList;
        }

        /// <summary>
        /// Fixes and deactivates every node of the four lists, and the side value decides the extra
        /// step. With 3 or 1, the first list is locked and the second hidden. With 0 or 2, the
        /// third list is locked and the fourth hidden. Any other value, such as -1 or -2, only
        /// fixes and deactivates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLayerConstraints(int i, List list, List list2, List list3, List list4)
        {
            Iterator iterator = list.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode tsdNode = (TSDNode)iterator.next();
                LayoutNode node = GetNode(tsdNode);
                node.SetFixed(true);
                node.SetActive(false);
                if (i == 3 || i == 1)
                {
                    node.SetLocked(true);
                }
            }
            iterator = list2.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode tsdNode2 = (TSDNode)iterator.next();
                LayoutNode node2 = GetNode(tsdNode2);
                node2.SetFixed(true);
                node2.SetActive(false);
                if (i == 3 || i == 1)
                {
                    node2.SetHidden(true);
                }
            }
            iterator = list3.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode tsdNode3 = (TSDNode)iterator.next();
                LayoutNode node3 = GetNode(tsdNode3);
                node3.SetFixed(true);
                node3.SetActive(false);
                if (i == 0 || i == 2)
                {
                    node3.SetLocked(true);
                }
            }
            iterator = list4.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode tsdNode4 = (TSDNode)iterator.next();
                LayoutNode node4 = GetNode(tsdNode4);
                node4.SetFixed(true);
                node4.SetActive(false);
                if (i == 0 || i == 2)
                {
                    node4.SetHidden(true);
                }
            }
        }

        /// <summary>
        /// Deactivates the layout node of each listed drawing node and every dummy in each listed
        /// edge's chain. The chain's end nodes are untouched, and a direct edge contributes
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeactivateNodes(List drawingNodes, List drawingEdges)
        {
            Iterator iterator = drawingNodes.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode nodeOriginal = (TSDNode)iterator.next();
                GetNode(nodeOriginal).SetActive(false);
            }
            iterator = drawingEdges.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDEdge tsdEdge = (TSDEdge)iterator.next();
                Iterator iterator2 = GetChainNodes(tsdEdge).iterator();
                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }
                    LayoutNode node = (LayoutNode)iterator2.next();
                    node.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Every drawing node needs an Integer rank in the map, or the unboxing fails. Real nodes
        /// start unplaced, which is what the chain walks use to tell them apart from dummies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateNodes(java.util.Map map)
        {
            Iterator iterator = drawingGraph.nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode tsdNode = (TSDNode)iterator.next();
                int num = ((java.lang.Integer)map.get(tsdNode)).intValue();
                LayoutNode node = (LayoutNode)addNode();
                nodeMap.put(tsdNode, (object)node);
                node.SetRank(num);
                node.SetDrawingNode(tsdNode);
                node.SetPlaced(false);
            }
        }

        /// <summary>
        /// Orients each drawing edge from lower to higher rank, swapping the ends and marking all
        /// of its edges when the source ranks higher. Dummies are inserted only when flag is set or
        /// the edge is in the list; otherwise one edge joins the ends directly, even across several
        /// ranks. For example, a source at rank 5 and a target at rank 2, chained, give 2→3→4→5 as
        /// three marked edges, with edgeMap pointing at 2→3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateEdges(bool flag, List list)
        {
            int num = flag ? 1 : 0;
            NodeSet hashSet = new NodeSet(list);
            Iterator iterator = drawingGraph.edges().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDEdge tsdEdge = (TSDEdge)iterator.next();
                LayoutNode source = (LayoutNode)nodeMap.get(tsdEdge.getSourceNode());
                LayoutNode target = (LayoutNode)nodeMap.get(tsdEdge.getTargetNode());
                int reversed = 0;
                if (source.GetRank() > target.GetRank())
                {
                    LayoutNode swap = source;
                    source = target;
                    target = swap;
                    reversed = 1;
                }
                int chainStarted = 0;
                LayoutNode previous = source;
                if (num != 0 || hashSet.contains((object)tsdEdge))
                {
                    for (int i = source.GetRank() + 1; i < target.GetRank(); i++)
                    {
                        LayoutNode dummy = (LayoutNode)addNode();
                        dummy.SetRank(i);
                        dummy.SetPlaced(true);
                        PortedEdge edge = (PortedEdge)addEdge((TSNode)previous, (TSNode)dummy);
                        edge.SetDrawingEdge(tsdEdge);
                        edge.SetMarked(reversed != 0);
                        if (chainStarted == 0)
                        {
                            edgeMap.put(tsdEdge, (object)edge);
                            chainStarted = 1;
                        }
                        previous = dummy;
                    }
                }
                PortedEdge lastEdge = (PortedEdge)addEdge((TSNode)previous, (TSNode)target);
                lastEdge.SetDrawingEdge(tsdEdge);
                lastEdge.SetMarked(reversed != 0);
                // Only when no dummy was made does this last edge become the chain's first edge in
                // edgeMap.
                if (chainStarted == 0)
                {
                    edgeMap.put(tsdEdge, (object)lastEdge);
                }
            }
        }

        /// <summary>
        /// Uses two passes. The first finds the highest rank and sizes the array as that rank plus
        /// one; the second appends each node, dummies included, to the layer of its rank. Ranks
        /// must be non-negative. A rank with no nodes still gets an empty layer, and with no nodes
        /// layerCount is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLayers()
        {
            layerCount = 0;
            Iterator iterator = nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                LayoutNode node = (LayoutNode)iterator.next();
                if (node.GetRank() >= layerCount)
                {
                    layerCount = node.GetRank() + 1;
                }
            }
            layers = new TSArrayList[layerCount];
            for (int i = 0; i < layerCount; i++)
            {
                layers[i] = new TSArrayList(5);
            }
            iterator = nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                LayoutNode node2 = (LayoutNode)iterator.next();
                layers[node2.GetRank()].add(node2);
            }
        }

        /// <summary>
        /// The steps depend on this order: edges need the node map, layers need every dummy, and
        /// deactivation needs the chains recorded in edgeMap. flag asks for dummy chains on every
        /// edge. list holds drawing nodes to deactivate. list2 both selects edges to chain and
        /// names the edges whose dummies are deactivated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayeredGraph(TSDGraph tsdg, java.util.Map map, bool flag, List list, List list2, int preferredLayerAssignment, List list3, List lList, List list4, List rList)
            : base()
        {
            int num = flag ? 1 : 0;
            drawingGraph = tsdg;
            nodeMap = new TSHashMap(tsdg.numberOfNodes());
            edgeMap = new TSHashMap(tsdg.numberOfEdges());
            CreateNodes(map);
            CreateEdges(num != 0, list2);
            BuildLayers();
            DeactivateNodes(list, list2);
            ApplyLayerConstraints(preferredLayerAssignment, list3, lList, list4, rList);
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Replaces a layer without changing any node rank or layerCount; i must be below
        /// GetLayerCount.
        /// </summary>
        public virtual void SetLayer(int i, TSArrayList tsal)
        {
            layers[i] = tsal;
        }

        /// <summary>
        /// Returns the edges of a chain rather than its nodes. The list always starts with the
        /// first chain edge, then adds the out edge of each placed node in turn, ending with the
        /// edge into the real end. A chain with two dummies gives three edges, and a direct edge
        /// gives one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List GetChainEdges(TSDEdge tsde)
        {
            TSArrayList tSArrayList = new TSArrayList(10);
            PortedEdge cdtEdge = (PortedEdge)edgeMap.get(tsde);
            tSArrayList.add(cdtEdge);
            while (true)
            {
                if (!((LayoutNode)cdtEdge.getTargetNode()).IsPlaced())
                {
                    break;
                }
                cdtEdge = (PortedEdge)cdtEdge.getTargetNode().outEdge();
                tSArrayList.add(cdtEdge);
            }
            return tSArrayList;
        }

        /// <summary>
        /// addNode and addEdge in this graph create LayoutNode and PortedEdge instances, which the
        /// casts throughout rely on.
        /// </summary>
        protected internal override TSNode newNode()
        {
            return new LayoutNode();
        }

        protected internal override TSEdge newEdge()
        {
            return new PortedEdge();
        }

        /// <summary>
        /// For example, -2 becomes 2 and 2 becomes -2, so flipping twice returns the input.
        /// </summary>
        public virtual int FlipSide(int preferredLayerAssignment)
        {
            int result = preferredLayerAssignment;
            if (preferredLayerAssignment == -2)
            {
                result = 2;
            }
            else if (preferredLayerAssignment == -1)
            {
                result = 1;
            }
            else if (preferredLayerAssignment == 1)
            {
                result = -1;
            }
            else if (preferredLayerAssignment == 2)
            {
                result = -2;
            }
            return result;
        }

        [HideFromJava]
        protected LayeredGraph(SerializationInfo p0, StreamingContext p1)
            : base(p0, p1)
        {
        }
    }
}
