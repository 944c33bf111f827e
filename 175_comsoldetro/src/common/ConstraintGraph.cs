using System;
using System.Runtime.Serialization;
using java.util;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
    /// <summary>
    /// A graph of constraint nodes and weighted constraint edges built from the
    /// constraints of a constraint manager. Each drawing node is represented by
    /// a left, right, top and bottom constraint node; free nodes join groups of
    /// drawing nodes together.
    /// </summary>
    [Serializable]
    public class ConstraintGraph : PrinoVan
    {
        /// <summary>
        /// Maps each drawing node to its left-side constraint node, so that every drawing node gets
        /// at most one left node however many constraints name it.
        /// </summary>
        private Map leftNodes;

        private Map rightNodes;

        private Map bottomNodes;

        private Map topNodes;

        /// <summary>
        /// Creates a constraint graph.
        /// @param capacity a suggestion for how many entries each map should
        /// reserve space for
        /// </summary>
        public ConstraintGraph(int capacity)
        {
            // The four maps are filled lazily by the side getters, so a drawing node named by no
            // constraint never gets any constraint node.
            this.leftNodes = new TSHashMap(capacity);
            this.rightNodes = new TSHashMap(capacity);
            this.bottomNodes = new TSHashMap(capacity);
            this.topNodes = new TSHashMap(capacity);
        }

        /// <summary>
        /// Creates a new free node that represents no drawing node.
        /// 
        /// @return a new constraint node
        /// </summary>
        public virtual ConstraintNode CreateNode()
        {
            ConstraintNode constraintNode = (ConstraintNode)this.addNode();
            constraintNode.SetDrawingNode(null);
            constraintNode.SetNodeType(ConstraintNode.UnassignedType);
            return constraintNode;
        }

        /// <summary>
        /// Creates a new weighted edge.
        /// 
        /// @param source the edge's source constraint node
        /// @param target the edge's target constraint node
        /// @param weight the weight of the edge
        /// @return a new constraint edge
        /// </summary>
        public virtual ConstraintEdge AddWeightedEdge(ConstraintNode source, ConstraintNode target, double weight)
        {
            ConstraintEdge constraintEdge = (ConstraintEdge)this.addEdge(source, target);
            constraintEdge.SetWeight(weight);
            return constraintEdge;
        }

        /// <summary>
        /// Gets the left node of the given drawing node, creating it if needed.
        /// 
        /// @param tsdn the drawing node the node represents
        /// @return the left constraint node
        /// </summary>
        public virtual ConstraintNode GetLeftNode(TSDNode tsdn)
        {
            ConstraintNode constraintNode = (ConstraintNode)this.leftNodes.get(tsdn);
            if (constraintNode == null)
            {
                // Created only on the first request for this drawing node, so all constraints on
                // the same node share one left node and are tied together through it.
                constraintNode = (ConstraintNode)this.addNode();
                constraintNode.SetDrawingNode(tsdn);
                constraintNode.SetNodeType(ConstraintNode.LeftType);
                this.leftNodes.put(tsdn, constraintNode);
            }
            return constraintNode;
        }

        /// <summary>
        /// Adds the constraints of the given constraint manager that act on the
        /// x direction.
        /// 
        /// @param tscm the constraint manager
        /// </summary>
        public virtual void ApplyConstraints(TSConstraintManager tscm)
        {
            this.ApplyConstraints(tscm, true);
        }

        /// <summary>
        /// Gets the right node of the given drawing node, creating it if needed.
        /// 
        /// @param tsdn the drawing node the node represents
        /// @return the right constraint node
        /// </summary>
        public virtual ConstraintNode GetRightNode(TSDNode tsdn)
        {
            ConstraintNode constraintNode = (ConstraintNode)this.rightNodes.get(tsdn);
            if (constraintNode == null)
            {
                constraintNode = (ConstraintNode)this.addNode();
                constraintNode.SetDrawingNode(tsdn);
                constraintNode.SetNodeType(ConstraintNode.RightType);
                this.rightNodes.put(tsdn, constraintNode);
            }
            return constraintNode;
        }

        /// <summary>
        /// Adds the constraints of the given constraint manager that act on the
        /// y direction.
        /// 
        /// @param tscm the constraint manager
        /// </summary>
        public virtual void ApplyConstraintsInverse(TSConstraintManager tscm)
        {
            this.ApplyConstraints(tscm, false);
        }

        /// <summary>
        /// Gets the bottom node of the given drawing node, creating it if needed.
        /// 
        /// @param tsdn the drawing node the node represents
        /// @return the bottom constraint node
        /// </summary>
        public virtual ConstraintNode GetBottomNode(TSDNode tsdn)
        {
            ConstraintNode constraintNode = (ConstraintNode)this.bottomNodes.get(tsdn);
            if (constraintNode == null)
            {
                constraintNode = (ConstraintNode)this.addNode();
                constraintNode.SetDrawingNode(tsdn);
                constraintNode.SetNodeType(ConstraintNode.BottomType);
                this.bottomNodes.put(tsdn, constraintNode);
            }
            return constraintNode;
        }

        /// <summary>
        /// Gets the top node of the given drawing node, creating it if needed.
        /// 
        /// @param tsdn the drawing node the node represents
        /// @return the top constraint node
        /// </summary>
        public virtual ConstraintNode GetTopNode(TSDNode tsdn)
        {
            ConstraintNode constraintNode = (ConstraintNode)this.topNodes.get(tsdn);
            if (constraintNode == null)
            {
                constraintNode = (ConstraintNode)this.addNode();
                constraintNode.SetDrawingNode(tsdn);
                constraintNode.SetNodeType(ConstraintNode.TopType);
                this.topNodes.put(tsdn, constraintNode);
            }
            return constraintNode;
        }

        /// <summary>
        /// Gets the current coordinate of the side of the drawing node that the
        /// given constraint node represents.
        /// 
        /// @param n the constraint node
        /// @return the side coordinate
        /// </summary>
        private double GetPosition(ConstraintNode n)
        {
            TSDNode tsDNode = n.GetDrawingNode();
            // Types other than right, bottom and top fall through to the left side, including a
            // free node, whose null drawing node would fail on the final call.
            if (n.getType() == ConstraintNode.RightType)
            {
                return tsDNode.getLocalRight();
            }
            if (n.getType() == ConstraintNode.BottomType)
            {
                return tsDNode.getLocalBottom();
            }
            if (n.getType() == ConstraintNode.TopType)
            {
                return tsDNode.getLocalTop();
            }
            return tsDNode.getLocalLeft();
        }

        /// <summary>
        /// Creates a new edge whose weight is undefined.
        /// 
        /// @param source the source constraint node
        /// @param target the target constraint node
        /// @return a new constraint edge
        /// </summary>
        public virtual ConstraintEdge AddUnweightedEdge(ConstraintNode source, ConstraintNode target)
        {
            ConstraintEdge constraintEdge = (ConstraintEdge)this.addEdge(source, target);
            constraintEdge.ClearWeight();
            return constraintEdge;
        }

        /// <summary>
        /// Connects the border node with the left or bottom node of each of the
        /// given drawing nodes.
        /// 
        /// @param borderNode the node that keeps its distance from the nodes
        /// @param nodes the drawing nodes to connect to the border node
        /// @param spacing the distance between the border node and the nodes
        /// @param isX whether connecting X or Y nodes
        /// </summary>
        private void ConnectToNodes(ConstraintNode borderNode, List nodes, double spacing, bool isX)
        {
            // An empty list adds no edges, leaving the border node without outgoing edges.
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                this.AddWeightedEdge(borderNode, this.GetLowNode((TSDNode)iterator.next(), isX), spacing);
            }
        }

        /// <summary>
        /// Determines the left (X) or bottom (Y) node for the given drawing node.
        /// </summary>
        /// <param name="tsdn">the particular node to be considered
        /// </param>
        /// <param name="isX">whether connecting X or Y nodes
        /// </param>
        /// <returns> the left or bottom node for the node
        /// </returns>
        private ConstraintNode GetLowNode(TSDNode tsdn, bool isX)
        {
            return isX ? this.GetLeftNode(tsdn) : this.GetBottomNode(tsdn);
        }

        /// <summary>
        /// Adds the constraints within the given constraint manager for one
        /// direction.
        /// </summary>
        /// <param name="constraintManager">    
        /// the constraint manager
        /// </param>
        /// <param name="isX">whether connecting X or Y nodes
        /// </param>
        private void ApplyConstraints(TSConstraintManager constraintManager, bool isX)
        {
            // Constraints that are not fulfilled are skipped, and constraint kinds other than the
            // four handled here add nothing to the graph.
            Iterator iterator = constraintManager.getConstraints().iterator();
            while (iterator.hasNext())
            {
                TSConstraint tsConstraint = (TSConstraint)iterator.next();
                if (tsConstraint.isFulfilled())
                {
                    if (tsConstraint is TSAlignmentConstraint)
                    {
                        this.AddAlignmentConstraint((TSAlignmentConstraint)tsConstraint, isX);
                    }
                    else if (tsConstraint is TSSeparationConstraint)
                    {
                        this.AddSeparationConstraint((TSSeparationConstraint)tsConstraint, isX);
                    }
                    else if (tsConstraint is TSSequenceConstraint)
                    {
                        this.AddSequenceConstraint((TSSequenceConstraint)tsConstraint, isX);
                    }
                    else if (tsConstraint is TSBandFloatingRegionConstraint)
                    {
                        this.AddBandConstraint((TSBandFloatingRegionConstraint)tsConstraint, isX);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alignment constraint by chaining the aligned sides of its
        /// nodes with unweighted edges.
        /// </summary>
        /// <param name="alignmentConstraint">the alignment constraint</param>
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void AddAlignmentConstraint(TSAlignmentConstraint alignmentConstraint, bool isX)
        {
            // An alignment of 0 adds nothing. Otherwise the constraint applies only when
            // orientation 1 and isX differ: an orientation of 1 acts in the y pass and any other
            // orientation acts in the x pass.
            if (alignmentConstraint.getAlignment() != 0 && ((alignmentConstraint.getOrientation() == 1) ^ isX))
            {
                // Orientation 0 with alignment 1, or orientation 1 with alignment 2, chains the
                // left or bottom sides; every other combination chains the right or top sides.
                bool useLowSide = (alignmentConstraint.getOrientation() == 0 && alignmentConstraint.getAlignment() == 1) || (alignmentConstraint.getOrientation() == 1 && alignmentConstraint.getAlignment() == 2);
                Iterator iterator = alignmentConstraint.getNodeList().iterator();
                ConstraintNode constraintNode;
                if (useLowSide)
                {
                    // The first node is taken without a hasNext check, so the node list must hold
                    // at least one node.
                    constraintNode = this.GetLowNode((TSDNode)iterator.next(), isX);
                }
                else
                {
                    constraintNode = this.GetHighNode((TSDNode)iterator.next(), isX);
                }
                while (iterator.hasNext())
                {
                    ConstraintNode previousNode = constraintNode;
                    if (useLowSide)
                    {
                        constraintNode = this.GetLowNode((TSDNode)iterator.next(), isX);
                    }
                    else
                    {
                        constraintNode = this.GetHighNode((TSDNode)iterator.next(), isX);
                    }
                    // Consecutive pairs are joined with weightless edges, so for nodes A, B, C the
                    // edges are A-B and B-C rather than one edge per pair.
                    this.AddUnweightedEdge(previousNode, constraintNode);
                }
            }
        }

        /// <summary>
        /// Adds a band floating region constraint by keeping its nodes within
        /// the band distance of a shared free node.
        /// </summary>
        /// <param name="bandfrc">the band floating region constraint</param>
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void AddBandConstraint(TSBandFloatingRegionConstraint bandfrc, bool isX)
        {
            // The orientation rule is the same as for alignment: orientation 1 applies in the y
            // pass, any other orientation in the x pass.
            if ((bandfrc.getOrientation() == 1) ^ isX)
            {
                // A single free node acts as the band reference shared by every node in the
                // region.
                ConstraintNode borderNode = this.CreateNode();
                Iterator iterator = bandfrc.getNodeList().iterator();
                while (iterator.hasNext())
                {
                    TSDNode tsdn = (TSDNode)iterator.next();
                    // A weight of 0 keeps each node's low side at or after the border node.
                    this.AddWeightedEdge(borderNode, this.GetLowNode(tsdn, isX), 0.0);
                    // A weight of minus the distance keeps each high side at most the distance
                    // past the border node. For example, with a distance of 100 and the border at
                    // 0, every right side stays at or below 100.
                    this.AddWeightedEdge(this.GetHighNode(tsdn, isX), borderNode, -bandfrc.getDistance());
                }
            }
        }

        /// <summary>
        /// Adds a separation constraint by keeping the spacing between its first
        /// and second node lists.
        /// </summary>
        /// <param name="sc">the separation constraint</param>
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void AddSeparationConstraint(TSSeparationConstraint sc, bool isX)
        {
            // Directions 1 and 3 act in the y pass; any other direction acts in the x pass.
            if ((sc.getDirection() == 1 || sc.getDirection() == 3) ^ isX)
            {
                ConstraintNode borderNode = this.CreateNode();
                List firstNodeList = sc.getFirstNodeList();
                List secondNodeList = sc.getSecondNodeList();
                // Directions 2 and 3 swap the two lists, so the first list always ends up on the
                // low side of the second.
                if (sc.getDirection() == 2 || sc.getDirection() == 3)
                {
                    List list = firstNodeList;
                    firstNodeList = secondNodeList;
                    secondNodeList = list;
                }
                // Direct pairwise edges are added only when one list has a single node or the two
                // lists hold fewer than 6 nodes together. For example, 3 and 3 nodes skip this
                // step, avoiding 9 pairwise edges and relying on the border node's 6 edges
                // instead.
                if (firstNodeList.size() == 1 || secondNodeList.size() == 1 || firstNodeList.size() + secondNodeList.size() < 6)
                {
                    this.ConnectNodeLists(firstNodeList, secondNodeList, sc.getSpacing(), isX);
                }
                // The border node is always added as well. The first list's high sides reach it
                // with weight 0, and it reaches the second list's low sides with the full spacing.
                this.ConnectFromNodes(firstNodeList, borderNode, 0.0, isX);
                this.ConnectToNodes(borderNode, secondNodeList, sc.getSpacing(), isX);
            }
        }

        /// <summary>
        /// Adds a sequence constraint by keeping the spacing between each pair
        /// of consecutive nodes.
        /// </summary>
        /// <param name="sqc">the sequence constraint</param>
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void AddSequenceConstraint(TSSequenceConstraint sqc, bool isX)
        {
            // Directions are handled as for separation: 1 and 3 act in the y pass, 2 and 3 reverse
            // the order.
            if ((sqc.getDirection() == 1 || sqc.getDirection() == 3) ^ isX)
            {
                // The list is copied so that reversing it leaves the constraint's own node list
                // unchanged.
                TSArrayList tsArrayList = new TSArrayList(sqc.getNodeList());
                if (sqc.getDirection() == 2 || sqc.getDirection() == 3)
                {
                    java.util.Collections.reverse(tsArrayList);
                }
                TSDNode previousNode = null;
                Iterator iterator = tsArrayList.iterator();
                while (iterator.hasNext())
                {
                    TSDNode tsdn = (TSDNode)iterator.next();
                    if (previousNode != null)
                    {
                        // Only neighbours in the sequence are joined. For example, nodes A, B, C
                        // produce A-high to B-low and B-high to C-low, each with the spacing
                        // weight.
                        this.AddWeightedEdge(this.GetHighNode(previousNode, isX), this.GetLowNode(tsdn, isX), sqc.getSpacing());
                    }
                    previousNode = tsdn;
                }
            }
        }

        /// <summary>
        /// Connects the right or top node of each of the given drawing nodes
        /// with the border node.
        /// </summary>
        /// <param name="subgraphNodes">the drawing nodes to connect to the border node</param>
        /// <param name="borderNode">the node that keeps its distance from the nodes</param> 
        /// <param name="spacing">the distance between the nodes and the border node</param> 
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void ConnectFromNodes(List subgraphNodes, ConstraintNode borderNode, double spacing, bool isX)
        {
            Iterator iterator = subgraphNodes.iterator();
            while (iterator.hasNext())
            {
                this.AddWeightedEdge(this.GetHighNode((TSDNode)iterator.next(), isX), borderNode, spacing);
            }
        }

        /// <summary>
        /// Connects the right or top nodes of the first list with the left or
        /// bottom nodes of the second list to keep the specified spacing
        /// between them.
        /// </summary>
        /// <param name="firstSubgraphNodes">the drawing nodes of the first list</param> 
        /// <param name="secondSubgraphNodes">the drawing nodes of the second list</param> 
        /// <param name="spacing">the distance separating the lists</param> 
        /// <param name="isX">whether connecting X or Y nodes</param>
        private void ConnectNodeLists(List firstSubgraphNodes, List secondSubgraphNodes, double spacing, bool isX)
        {
            // A single node on either side is joined directly to each node of the other list,
            // giving n edges instead of n times m.
            if (firstSubgraphNodes.size() == 1)
            {
                this.ConnectToNodes(this.GetHighNode((TSDNode)firstSubgraphNodes.get(0), isX), secondSubgraphNodes, spacing, isX);
            }
            else if (secondSubgraphNodes.size() == 1)
            {
                this.ConnectFromNodes(firstSubgraphNodes, this.GetLowNode((TSDNode)secondSubgraphNodes.get(0), isX), spacing, isX);
            }
            else
            {
                Iterator iterator = firstSubgraphNodes.iterator();
                while (iterator.hasNext())
                {
                    // Every node of the first list is joined to every node of the second list,
                    // giving size times size edges.
                    ConstraintNode borderNode = this.GetHighNode((TSDNode)iterator.next(), isX);
                    Iterator secondSubgraphNodeIterator = secondSubgraphNodes.iterator();
                    while (secondSubgraphNodeIterator.hasNext())
                    {
                        this.AddWeightedEdge(borderNode, this.GetLowNode((TSDNode)secondSubgraphNodeIterator.next(), isX), spacing);
                    }
                }
            }
        }

        /// <summary>
        /// Determines the right (X) or top (Y) node for the given drawing node.
        /// </summary>
        /// <param name="tsdn">the particular node to be considered
        /// </param>
        /// <param name="isX">whether connecting X or Y nodes
        /// </param>
        /// <returns> the right or top node for the node given
        /// </returns>
        private ConstraintNode GetHighNode(TSDNode tsdn, bool isX)
        {
            return isX ? this.GetRightNode(tsdn) : this.GetTopNode(tsdn);
        }

        /// <summary>
        /// Gets the number of free nodes, that is, nodes that represent no
        /// drawing node.
        /// 
        /// @return the number of free nodes
        /// </summary>
        protected internal virtual int CountFreeNodes()
        {
            int count = 0;
            Iterator iterator = this.nodes().iterator();
            while (iterator.hasNext())
            {
                ConstraintNode constraintNode = (ConstraintNode)iterator.next();
                if (constraintNode.IsFree())
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Gets the free nodes in the order produced by traversing the graph
        /// formed by the free nodes and the edges between them.
        /// </summary>
        /// <returns>the ordered list of free nodes</returns>
        private List GetFreeNodeOrder()
        {
            PrinoVan prinoVan = new PrinoVan();
            // The capacity is twice the free node count because each free node is stored twice,
            // once as key in each direction.
            TSHashMap tsHashMap = new TSHashMap(this.CountFreeNodes() * 2);
            Iterator iterator = this.nodes().iterator();
            while (iterator.hasNext())
            {
                ConstraintNode constraintNode = (ConstraintNode)iterator.next();
                if (constraintNode.IsFree())
                {
                    TSNode tsNode = prinoVan.addNode();
                    tsHashMap.put(tsNode, constraintNode);
                    // One map serves both directions, helper node to constraint node and
                    // constraint node to helper node. This relies on the two key kinds never being
                    // equal.
                    tsHashMap.put(constraintNode, tsNode);
                }
            }
            iterator = this.edges().iterator();
            while (iterator.hasNext())
            {
                ConstraintEdge constraintEdge = (ConstraintEdge)iterator.next();
                ConstraintNode sourceNode = (ConstraintNode)constraintEdge.getSourceNode();
                ConstraintNode targetNode = (ConstraintNode)constraintEdge.getTargetNode();
                // Only edges between two free nodes enter the helper graph. Edges that touch a
                // drawing-node side are read from current positions later instead.
                if (sourceNode.IsFree() && targetNode.IsFree())
                {
                    prinoVan.addEdge((TSNode)tsHashMap.get(sourceNode), (TSNode)tsHashMap.get(targetNode));
                }
            }
            ComponentTraversal traversal = new ComponentTraversal();
            GraphNodeSource source = new GraphNodeSource(prinoVan);
            NodeIndexAssigner target = new NodeIndexAssigner(prinoVan.numberOfNodes());
            traversal.SetSource(source);
            traversal.SetSink(target);
            traversal.Run();
            // The free nodes are returned in the order the post-node algorithm recorded them
            // during the traversal.
            TSArrayList tsArrayList = new TSArrayList(target.GetNodeList().size());
            Iterator nodeListIterator = target.GetNodeList().iterator();
            while (nodeListIterator.hasNext())
            {
                TSNode key = (TSNode)nodeListIterator.next();
                tsArrayList.add(tsHashMap.get(key));
            }
            return tsArrayList;
        }

        /// <summary>Default constructor.
        /// </summary>
        /// @deprecated To reduce the memory allocated with each instance, use
        /// the constructor that takes a capacity suggestion.
        [Obsolete]
        public ConstraintGraph()
            : this(32)
        {
        }

        /// <summary>
        /// Gets the number of nodes whose type is unassigned.
        /// 
        /// @return the number of nodes with an unassigned type
        /// </summary>
        public virtual int CountUntypedNodes()
        {
            int count = 0;
            Iterator iterator = this.nodes().iterator();
            while (iterator.hasNext())
            {
                ConstraintNode constraintNode = (ConstraintNode)iterator.next();
                if (constraintNode.getType() == ConstraintNode.UnassignedType)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// @return an instance of <tt>ConstraintNode</tt>
        /// </summary>
        protected internal override TSNode newNode()
        {
            return new ConstraintNode();
        }

        /// <summary>
        /// @return an instance of <tt>ConstraintEdge</tt>
        /// </summary>
        protected internal override TSEdge newEdge()
        {
            return new ConstraintEdge();
        }

        /// <summary>
        /// Computes the longest path value of each free node and reports every
        /// edge whose weight is not satisfied by the current node positions.
        /// </summary>
        public virtual void ValidateLongestPaths()
        {
            // Each free node must come after the free nodes that feed into it. Otherwise the
            // lookup of a source's value below would find no entry for a free source.
            List list = this.GetFreeNodeOrder();
            TSHashMap tsHashMap = new TSHashMap(list.size());
            Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                ConstraintNode node = (ConstraintNode)iterator.next();
                // A free node with no incoming edges keeps negative infinity as its value.
                double longest = double.NegativeInfinity;
                Iterator inEdgeIterator = node.inEdges().iterator();
                while (inEdgeIterator.hasNext())
                {
                    ConstraintEdge inEdge = (ConstraintEdge)inEdgeIterator.next();
                    ConstraintNode source = (ConstraintNode)inEdge.getSourceNode();
                    double sourceValue;
                    if (source.IsFree())
                    {
                        // The value is read back from the map filled earlier in this same loop.
                        sourceValue = ((double)tsHashMap.get(source));
                    }
                    else
                    {
                        sourceValue = this.GetPosition(source);
                    }
                    // Longest path: the node's value is its largest source value plus edge weight.
                    // For example, sources at 10 with weight 5 and at 12 with weight 0 give 15.
                    longest = Math.Max(sourceValue + inEdge.GetWeight(), longest);
                }
                tsHashMap.put(node, longest);
            }
            iterator = this.edges().iterator();
            while (iterator.hasNext())
            {
                ConstraintEdge edge = (ConstraintEdge)iterator.next();
                ConstraintNode source = (ConstraintNode)edge.getSourceNode();
                ConstraintNode target = (ConstraintNode)edge.getTargetNode();
                double sourceValue;
                if (source.IsFree())
                {
                    sourceValue = ((double)tsHashMap.get(source));
                }
                else
                {
                    sourceValue = this.GetPosition(source);
                }
                double targetValue;
                if (target.IsFree())
                {
                    targetValue = ((double)tsHashMap.get(target));
                }
                else
                {
                    targetValue = this.GetPosition(target);
                }
                // An edge is satisfied when target minus source is at least its weight. For
                // example, a weight of 20 with source 0 and target 15 gives an error of 5.
                // Weightless edges carry NaN, so their error is never positive and they are never
                // reported.
                double error = edge.GetWeight() - targetValue + sourceValue;
                if (error > 0.0)
                {
                    TSSystem.println("error = " + error, 2);
                }
            }
        }

        protected internal override void tsFinalize()
        {
            // Only the side lookups are emptied here; the graph's own nodes and edges are handled
            // by the base class.
            this.leftNodes.clear();
            this.rightNodes.clear();
            this.bottomNodes.clear();
            this.topNodes.clear();
        }

        protected internal override void finalize()
        {
            base.finalize();
        }

        protected ConstraintGraph(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
