/*
 * Lays out a list of nested graphs together on one flat scratch graph and copies the positions
 * back. Execute detaches every label first. LayoutNodes then builds the scratch graph: an anchor
 * per graph plus copies of nodes, connectors, edges and constraints, kept in nodeMap. It ties each
 * node copy to its anchor with a weighted spring and runs SpringLayoutEngine. UpdateGraphBounds
 * resizes each graph and reattaches its labels. Except in DetachLabels, the graphs list is walked
 * from last to first, so its order decides which nested radii and copies already exist.
 */
using java.lang;
using java.util;
using com.soldetro.util;
using com.soldetro.util.events;
using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.service;
using com.soldetro.service.layout;

namespace com.soldetro.common
{
    public class NestedGraphLayout4 : OrthogonalConnectorRouter
    {
        private List graphs;

        /// <summary>
        /// Graph to boxed Double radius, rebuilt by ComputeGraphRadii each run.
        /// </summary>
        private Map graphRadii;

        /// <summary>
        /// Original object to scratch copy: each graph and the node that holds it map to the same
        /// anchor, nodes and connectors to their copies.
        /// </summary>
        private Map nodeMap;

        private LayoutConstraintSettings constraintSettings;

        private TSDGraph layoutGraph;

        /// <summary>
        /// One map per direction 0 to 3, from an expanded node to its border helper node; Execute
        /// creates the maps.
        /// </summary>
        private Map[] borderNodeMaps;

        /// <summary>
        /// Filled by GetBorderNode while constraints are copied, then handed to the constraint
        /// manager.
        /// </summary>
        private List separationConstraints;

        public NestedGraphLayout4()
        {
            this.borderNodeMaps = new Map[4];
        }

        /// <summary>
        /// Valid only after ComputeGraphRadii stored a radius for b.
        /// </summary>
        private double GetGraphRadius(TSDGraph b)
        {
            Double @double = (Double)this.graphRadii.get(b);
            return @double.doubleValue();
        }

        /// <summary>
        /// A collapsed node counts as the mean of width and height, e.g. 40 by 20 gives 30. An
        /// expanded node uses its nested graph's radius plus 20 when one is stored. Since radii are
        /// computed from the last graph to the first, that holds only if the nested graph comes
        /// after b's graph in the list. Otherwise it falls back to the mean.
        /// </summary>
        private double GetNodeRadius(TSDNode b)
        {
            if (!b.isExpanded())
            {
                return (b.getLocalWidth() + b.getLocalHeight()) / 2.0;
            }
            TSDGraph nestedGraph = TSNestingManager.getNestedGraph(b);
            Double @double = (Double)this.graphRadii.get(nestedGraph);
            if (@double != null)
            {
                return @double.doubleValue() + 20.0;
            }
            return (b.getLocalWidth() + b.getLocalHeight()) / 2.0;
        }

        /// <summary>
        /// Creates at most one border node per expanded node and direction, cached in
        /// borderNodeMaps[i]. It is a 1x1 reference node at b's center. It comes with a separation
        /// constraint of spacing 30 and direction i, which holds it in the first list and the
        /// copies of b's nested nodes in the second.
        /// </summary>
        private TSDNode GetBorderNode(TSDNode b, int i)
        {
            TSDNode tsdnode = (TSDNode)this.borderNodeMaps[i].get(b);
            if (tsdnode == null)
            {
                tsdnode = (TSDNode)this.layoutGraph.addNode();
                tsdnode.setLocalCenter(b.getCenter());
                tsdnode.setLocalSize(1.0, 1.0);
                this.constraintSettings.SetReferenceNode(tsdnode, true);
                this.borderNodeMaps[i].put(b, tsdnode);
                TSSeparationConstraint tsseparationConstraint = new TSSeparationConstraint();
                tsseparationConstraint.setSpacing(30.0);
                tsseparationConstraint.setDirection(i);
                tsseparationConstraint.addNodeToFirstList(tsdnode);
                // Nested nodes without a copy in nodeMap yet are left out of the second list.
                TSDGraph nestedGraph = TSNestingManager.getNestedGraph(b);
                Iterator enumerator = nestedGraph.nodes().iterator();
                while (enumerator.hasNext())
                {
                    object element = enumerator.next();
                    TSDNode tsdnode2 = (TSDNode)element;
                    TSDNode tsdnode3 = (TSDNode)this.nodeMap.get(tsdnode2);
                    if (tsdnode3 != null)
                    {
                        tsseparationConstraint.addNodeToSecondList(tsdnode3);
                    }
                }
                this.separationConstraints.add(tsseparationConstraint);
            }
            return tsdnode;
        }

        /// <summary>
        /// Clones the constraint with its attributes and points the clone at scratch copies instead
        /// of original nodes. Single-node constraints get the mapped node and node-list constraints
        /// the mapped list. Separation constraints get both lists mapped, with border nodes added
        /// for expanded members.
        /// </summary>
        private TSConstraint CopyConstraint(TSConstraint tsconstraint)
        {
            TSConstraint tsconstraint2 = tsconstraint.cloneWithAttributes();
            if (tsconstraint is TSHasSingleNodeConstraint)
            {
                ((TSHasSingleNodeConstraint)tsconstraint2).setNode((TSNode)this.nodeMap.get(((TSHasSingleNodeConstraint)tsconstraint).getNode()));
            }
            else if (tsconstraint is TSHasNodeListConstraint)
            {
                List list = this.MapNodes(((TSHasNodeListConstraint)tsconstraint).getNodeList(), false, 0);
                Iterator enumerator = list.iterator();
                while (enumerator.hasNext())
                {
                    object element = enumerator.next();
                    ((TSHasNodeListConstraint)tsconstraint2).addNode((TSNode)element);
                }
            }
            else if (tsconstraint is TSSeparationConstraint)
            {
                TSSeparationConstraint tsseparationConstraint = (TSSeparationConstraint)tsconstraint;
                // The first list's border nodes use the direction returned by
                // getDirection(direction, true), the second list's the constraint's own direction.
                List firstBorderNodes = this.MapNodes(((TSHasTwoNodeListsConstraint)tsconstraint).getFirstNodeList(), true, TSCommonGraphLayoutHelper.getDirection(tsseparationConstraint.getDirection(), true));
                List secondBorderNodes = this.MapNodes(((TSHasTwoNodeListsConstraint)tsconstraint).getSecondNodeList(), true, tsseparationConstraint.getDirection());
                Iterator enumerator = firstBorderNodes.iterator();
                while (enumerator.hasNext())
                {
                    object element2 = enumerator.next();
                    ((TSHasTwoNodeListsConstraint)tsconstraint2).addNodeToFirstList((TSNode)element2);
                }
                enumerator = secondBorderNodes.iterator();
                while (enumerator.hasNext())
                {
                    object element3 = enumerator.next();
                    ((TSHasTwoNodeListsConstraint)tsconstraint2).addNodeToSecondList((TSNode)element3);
                }
            }
            else
            {
                // Any other constraint type yields null, which LayoutNodes skips.
                tsconstraint2 = null;
            }
            return tsconstraint2;
        }

        /// <summary>
        /// Sums numberOfNodes over the list's entries, each cast to PrinoVan; a null list gives 0.
        /// LayoutNodes passes the result when creating nodeMap.
        /// </summary>
        public static int CountNodes(List list)
        {
            int num = 0;
            if (list != null)
            {
                Iterator enumerator = list.iterator();
                while (enumerator.hasNext())
                {
                    object element = enumerator.next();
                    PrinoVan prinovan = (PrinoVan)element;
                    num += prinovan.numberOfNodes();
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the copies of the given nodes, in order, dropping nodes with no copy. With
        /// addBorderNodes, each expanded node's copy is followed by its border node for direction,
        /// e.g. [A, B expanded] gives [A', B', border of B]. The border node is created on first
        /// use.
        /// </summary>
        private List MapNodes(List nodes, bool addBorderNodes, int direction)
        {
            TSArrayList mappedNodes = new TSArrayList(nodes.size());
            Iterator enumerator = nodes.iterator();
            while (enumerator.hasNext())
            {
                object element = enumerator.next();
                object copy = this.nodeMap.get(element);
                if (copy != null)
                {
                    mappedNodes.add(copy);
                    TSDNode tsdnode = (TSDNode)element;
                    if (addBorderNodes && tsdnode.isExpanded())
                    {
                        mappedNodes.add(this.GetBorderNode(tsdnode, direction));
                    }
                }
            }
            return mappedNodes;
        }

        /// <summary>
        /// Walks the graphs from last to first. For each it runs a NodeBoundsUpdater with the
        /// graph's node spacing, puts back the labels DetachLabels took off that graph, and updates
        /// the graph's bounds.
        /// </summary>
        private void UpdateGraphBounds(Map labelsByGraph)
        {
            DrawingSettings settings = (DrawingSettings)this.GetInput();
            ListIterator iterator = this.graphs.listIterator(this.graphs.size());
            while (iterator.hasPrevious())
            {
                TSDGraph graph = (TSDGraph)iterator.previous();
                LayoutConstraintSettings graphSettings = settings.GetStyle(graph);
                NodeBoundsUpdater updater = new NodeBoundsUpdater();
                LayoutSettings5 updaterSettings = new LayoutSettings5();
                updaterSettings.SetGraph(graph);
                updaterSettings.SetSpacing(Math.min(graphSettings.GetNodeSpacing(), graphSettings.GetNodeSpacing()));
                updater.Initialize(updaterSettings);
                updater.RunStep();
                // Labels return after the updater has run and before updateBounds.
                this.ReinsertLabels((List)labelsByGraph.get(graph));
                graph.updateBounds();
            }
        }

        /// <summary>
        /// Collects, for each graph, its edge, node and connector labels and the labels of its
        /// owned intergraph edges. It removes each from its owner and returns the lists keyed by
        /// graph, so the layout runs without labels.
        /// </summary>
        private Map DetachLabels(List graphList)
        {
            TSHashMap labelsByGraph = new TSHashMap();
            Iterator iterator = graphList.iterator();
            while (iterator.hasNext())
            {
                TSDGraph graph = (TSDGraph)iterator.next();
                List labels = new NodeList();
                labelsByGraph.put(graph, labels);
                labels.addAll(graph.buildEdgeLabels());
                labels.addAll(graph.buildNodeLabels());
                labels.addAll(graph.buildConnectorLabels());
                List intergraphEdges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
                Iterator labelIterator;
                if (intergraphEdges != null)
                {
                    labelIterator = intergraphEdges.iterator();
                    while (labelIterator.hasNext())
                    {
                        TSDEdge edge = (TSDEdge)labelIterator.next();
                        labels.addAll(edge.labels());
                    }
                }
                labelIterator = labels.iterator();
                while (labelIterator.hasNext())
                {
                    TSLabel label = (TSLabel)labelIterator.next();
                    if (label is TSEdgeLabel)
                    {
                        TSDEdge owner = (TSDEdge)label.getOwner();
                        owner.remove(label);
                    }
                    else if (label is TSNodeLabel)
                    {
                        TSDNode owner = (TSDNode)label.getOwner();
                        owner.remove(label);
                    }
                    else if (label is TSConnectorLabel)
                    {
                        TSConnector owner = (TSConnector)label.getOwner();
                        owner.remove(label);
                    }
                }
            }
            return labelsByGraph;
        }

        /// <summary>
        /// Relies on getOwner still naming the owner a label was removed from in DetachLabels;
        /// labels of other types are left alone here as they were there.
        /// </summary>
        private void ReinsertLabels(List labels)
        {
            Iterator iterator = labels.iterator();
            while (iterator.hasNext())
            {
                TSLabel label = (TSLabel)iterator.next();
                if (label is TSEdgeLabel)
                {
                    TSEdgeLabel edgeLabel = (TSEdgeLabel)label;
                    TSDEdge owner = (TSDEdge)label.getOwner();
                    owner.insert(edgeLabel);
                }
                else if (label is TSNodeLabel)
                {
                    TSNodeLabel nodeLabel = (TSNodeLabel)label;
                    TSDNode owner = (TSDNode)label.getOwner();
                    owner.insert(nodeLabel);
                }
                else if (label is TSConnectorLabel)
                {
                    TSConnectorLabel connectorLabel = (TSConnectorLabel)label;
                    TSConnector owner = (TSConnector)label.getOwner();
                    owner.insert(connectorLabel);
                }
            }
        }

        /// <summary>
        /// A graph's radius is sqrt(sum of its node radii) * 3 + 5, e.g. node radii 60 and 40 sum
        /// to 100, giving 10 * 3 + 5 = 35; an empty graph gets 5. The last graph is done first, so
        /// an expanded node can use the radius of a nested graph placed later in the list.
        /// </summary>
        private void ComputeGraphRadii()
        {
            this.graphRadii = new TSHashMap(this.graphs.size());
            ListIterator iterator = this.graphs.listIterator(this.graphs.size());
            while (iterator.hasPrevious())
            {
                TSDGraph graph = (TSDGraph)iterator.previous();
                double radius = 0.0;
                Iterator nodeIterator = graph.nodes().iterator();
                while (nodeIterator.hasNext())
                {
                    TSDNode node = (TSDNode)nodeIterator.next();
                    radius = radius + this.GetNodeRadius(node);
                }
                radius = Math.sqrt(radius) * 3.0 + 5.0;
                this.graphRadii.put(graph, new Double(radius));
            }
        }

        /// <summary>
        /// Builds the scratch layout graph, runs the spring layout on it and writes the new centers
        /// back onto the original nodes; nodeMap and graphRadii are rebuilt here.
        /// </summary>
        private void LayoutNodes()
        {
            DrawingSettings settings = (DrawingSettings)this.GetInput();
            NodeSet graphSet = new NodeSet(this.graphs);
            this.ComputeGraphRadii();
            this.nodeMap = new TSHashMap(CountNodes(this.graphs));
            TSDGraphManager manager = new TSDGraphManager();
            this.layoutGraph = (TSDGraph)manager.addGraph();
            // The scratch manager raises no geometry notifications or events and does no bounds
            // updating while copies are added.
            this.layoutGraph.setGeometryChangeNotified(false);
            ((TSBaseEventManager)manager.getEventManager()).setFireEvents(false);
            manager.setBoundsUpdatingEnabled(false);
            this.constraintSettings = new LayoutConstraintSettings();
            this.constraintSettings.SetCenterNodes(true);
            this.constraintSettings.Graph(this.layoutGraph);
            this.constraintSettings.FixedNodeList = this.graphs;
            this.constraintSettings.NodeValues = this.nodeMap;
            SynoFenConstraintManager constraintManager = new SynoFenConstraintManager();
            this.constraintSettings.ConstraintManager(constraintManager);
            ListIterator graphIterator = this.graphs.listIterator(this.graphs.size());
            TSDGraph graph;
            TSDNode graphNode;
            // First pass: one 1x1 reference anchor per graph, centred on the graph and shared with
            // the node that holds the graph. All anchors exist before the second pass copies any
            // node.
            while (graphIterator.hasPrevious())
            {
                graph = (TSDGraph)graphIterator.previous();
                graphNode = (TSDNode)this.layoutGraph.addNode();
                graphNode.setLocalCenter(graph.getCenter());
                this.nodeMap.put(graph, graphNode);
                TSDNode parentNode = TSNestingManager.nestedWithinNode(graph);
                this.nodeMap.put(parentNode, graphNode);
                graphNode.setLocalSize(1.0, 1.0);
                this.constraintSettings.SetReferenceNode(graphNode, true);
            }
            graphIterator = this.graphs.listIterator(this.graphs.size());
            while (graphIterator.hasPrevious())
            {
                graph = (TSDGraph)graphIterator.previous();
                LayoutConstraintSettings graphSettings = settings.GetStyle(graph);
                graphNode = (TSDNode)this.nodeMap.get(graph);
                // Spring weight is radius squared over 100, e.g. a radius of 35 gives 12.25.
                double weight = this.GetGraphRadius(graph);
                weight = weight * weight / 100.0;
                Iterator nodeIterator = graph.nodes().iterator();
                while (nodeIterator.hasNext())
                {
                    TSDNode node = (TSDNode)nodeIterator.next();
                    // A node that holds a listed graph already has that graph's anchor as its
                    // copy. The anchor is reused and moved to the node's center instead of a new
                    // node being added.
                    TSDNode nodeCopy = (TSDNode)this.nodeMap.get(node);
                    if (nodeCopy == null)
                    {
                        nodeCopy = (TSDNode)this.layoutGraph.addNode();
                    }
                    nodeCopy.setLocalCenter(node.getCenter());
                    // Collapsed copies take the original size; an expanded node's copy takes its
                    // size only when its nested graph is empty or not listed, otherwise its size
                    // is left unchanged.
                    if (!node.isExpanded())
                    {
                        nodeCopy.setSizeInternal(node.getSize());
                        nodeCopy.setOriginalSize(node.getOriginalSize());
                    }
                    else
                    {
                        TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
                        if (nestedGraph.numberOfNodes() == 0 || !graphSet.contains(nestedGraph))
                        {
                            nodeCopy.setSize(node.getSize());
                        }
                    }
                    this.nodeMap.put(node, nodeCopy);
                    // Each node copy is tied to its graph's anchor by a spring edge carrying that
                    // weight.
                    TSDEdge spring = (TSDEdge)this.layoutGraph.addEdge(graphNode, nodeCopy);
                    this.constraintSettings.SetEdgeWeight(spring, weight);
                    Iterator connectorIterator = node.connectors().iterator();
                    while (connectorIterator.hasNext())
                    {
                        TSConnector connector = (TSConnector)connectorIterator.next();
                        // Connectors listed in the graph settings' FixedNodes get no copy, so
                        // edges using them are copied without that connector.
                        if (!graphSettings.FixedNodes().contains(connector))
                        {
                            TSConnector connectorCopy = nodeCopy.addConnector();
                            this.nodeMap.put(connector, connectorCopy);
                            connectorCopy.setConstantXOffset(connector.getConstantXOffset());
                            connectorCopy.setConstantYOffset(connector.getConstantYOffset());
                            connectorCopy.setProportionalXOffset(connector.getProportionalXOffset());
                            connectorCopy.setProportionalYOffset(connector.getProportionalYOffset());
                            connectorCopy.setSize(connector.getSize());
                        }
                    }
                }
                List edges = TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(graph);
                edges.addAll(graph.edges());
                Iterator edgeIterator = edges.iterator();
                while (edgeIterator.hasNext())
                {
                    TSDEdge edge = (TSDEdge)edgeIterator.next();
                    TSDNode sourceCopy = (TSDNode)this.nodeMap.get(edge.getSourceNode());
                    TSDNode targetCopy = (TSDNode)this.nodeMap.get(edge.getTargetNode());
                    // Edges are copied only when both end nodes have copies; each connector is set
                    // only if it was copied.
                    if (sourceCopy != null && targetCopy != null)
                    {
                        TSDEdge edgeCopy = (TSDEdge)this.layoutGraph.addEdge(sourceCopy, targetCopy);
                        if (edge.getSourceConnector() != null)
                        {
                            TSConnector connectorCopy = (TSConnector)this.nodeMap.get(edge.getSourceConnector());
                            if (connectorCopy != null)
                            {
                                edgeCopy.setSourceConnector(connectorCopy);
                            }
                        }
                        if (edge.getTargetConnector() != null)
                        {
                            TSConnector connectorCopy = (TSConnector)this.nodeMap.get(edge.getTargetConnector());
                            if (connectorCopy != null)
                            {
                                edgeCopy.setTargetConnector(connectorCopy);
                            }
                        }
                        if (edge.isIntergraphEdge())
                        {
                            this.constraintSettings.SetEdgeWeight(edgeCopy, 3.0);
                        }
                    }
                }
                // Only source nodes that have copies are passed on.
                TSArrayList sourceCopies = new TSArrayList(graphSettings.SourceNodes().size());
                Iterator sourceIterator = graphSettings.SourceNodes().iterator();
                while (sourceIterator.hasNext())
                {
                    TSDNode sourceNode = (TSDNode)sourceIterator.next();
                    TSDNode sourceNodeCopy = (TSDNode)this.nodeMap.get(sourceNode);
                    if (sourceNodeCopy != null)
                    {
                        sourceCopies.add(sourceNodeCopy);
                    }
                }
                this.constraintSettings.SourceNodes(sourceCopies);
                TSConstraintManager graphConstraints = graphSettings.ConstraintManager();
                if (graphConstraints != null)
                {
                    // Each graph's constraints are copied onto the scratch nodes. Copying may
                    // create border nodes and their separation constraints, which are added after
                    // the copies.
                    Iterator constraintIterator = graphConstraints.getConstraints().iterator();
                    while (constraintIterator.hasNext())
                    {
                        TSConstraint constraint = (TSConstraint)constraintIterator.next();
                        TSConstraint constraintCopy = this.CopyConstraint(constraint);
                        if (constraintCopy != null)
                        {
                            constraintManager.addConstraint(constraintCopy);
                        }
                    }
                    constraintIterator = this.separationConstraints.iterator();
                    while (constraintIterator.hasNext())
                    {
                        TSConstraint constraint = (TSConstraint)constraintIterator.next();
                        constraintManager.addConstraint(constraint);
                    }
                }
                // A nonzero Offset adds a band constraint over the nodes of
                // constraintSettings.Graph() with orientation 1 and Offset as distance; a nonzero
                // Scale below does the same with orientation 0.
                if (graphSettings.Offset() != 0.0)
                {
                    TSBandFloatingRegionConstraint band = new TSBandFloatingRegionConstraint();
                    band.addAll(this.constraintSettings.Graph().nodes());
                    band.setPriority(0);
                    band.setDistance(graphSettings.Offset());
                    band.setOrientation(1);
                    constraintManager.addConstraint(band);
                }
                if (graphSettings.Scale() != 0.0)
                {
                    TSBandFloatingRegionConstraint band = new TSBandFloatingRegionConstraint();
                    band.addAll(this.constraintSettings.Graph().nodes());
                    band.setPriority(0);
                    band.setDistance(graphSettings.Scale());
                    band.setOrientation(0);
                    constraintManager.addConstraint(band);
                }
            }
            SpringLayoutEngine engine = new SpringLayoutEngine();
            engine.Initialize(this.constraintSettings);
            this.constraintSettings.UseSeed(settings.GetIsActive());
            this.constraintSettings.SetNodeScale(settings.GetScale());
            engine.RunStep();
            // Copies centers back from last graph to first. Expanded nodes whose nested graph is
            // listed and not empty are not moved here.
            ListIterator resultIterator = this.graphs.listIterator(this.graphs.size());
            while (resultIterator.hasPrevious())
            {
                TSDGraph resultGraph = (TSDGraph)resultIterator.previous();
                Iterator nodeIterator = resultGraph.nodes().iterator();
                while (nodeIterator.hasNext())
                {
                    TSDNode node = (TSDNode)nodeIterator.next();
                    TSDNode nodeCopy = (TSDNode)this.nodeMap.get(node);
                    if (!node.isExpanded())
                    {
                        node.setCenter(nodeCopy.getLocalCenter());
                    }
                    else
                    {
                        TSDGraph nestedGraph = TSNestingManager.getNestedGraph(node);
                        if (nestedGraph.numberOfNodes() == 0 || !graphSet.contains(nestedGraph))
                        {
                            node.setCenter(nodeCopy.getLocalCenter());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each run starts with fresh border maps and a fresh separation list. Labels are detached
        /// before LayoutNodes and reattached only by UpdateGraphBounds, so this order must be kept.
        /// </summary>
        protected internal override void Execute()
        {
            for (int i = 0; i < 4; i++)
            {
                this.borderNodeMaps[i] = new TSHashMap();
            }
            this.separationConstraints = new NodeList();
            DrawingSettings settings = (DrawingSettings)this.GetInput();
            this.graphs = settings.GetEntries();
            Map labelsByGraph = this.DetachLabels(this.graphs);
            this.LayoutNodes();
            this.UpdateGraphBounds(labelsByGraph);
        }

        protected internal override void Reset()
        {
            // nodeMap and graphRadii stay null until LayoutNodes has run once.
            if (this.nodeMap != null)
            {
                this.nodeMap.clear();
            }
            if (this.graphRadii != null)
            {
                this.graphRadii.clear();
            }
            // The array always holds 4 slots, but its entries are null until Execute runs, so null
            // entries are skipped.
            if (this.borderNodeMaps != null)
            {
                for (int i = 0; i < this.borderNodeMaps.Length; i++)
                {
                    if (this.borderNodeMaps[i] != null)
                    {
                        this.borderNodeMaps[i].clear();
                    }
                }
            }
            base.Reset();
        }
    }
}
