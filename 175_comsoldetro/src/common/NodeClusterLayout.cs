/*
 * Clusters the nodes of the input graph and publishes each group with the center and radius of the
 * smallest circle around its node centers. ExecuteLayout drives the run. It can set aside isolated
 * nodes that no group constraint holds, then labels the connected parts of the graph. It builds a
 * cluster graph from filtered triangulation edges plus proximity edges inside each part, and takes
 * the parts of that cluster graph as the first groups. Groups then take in the nodes of other
 * groups that fall inside their circle, the isolated nodes come back as one extra group, and the
 * group constraints of the settings reshape the result before it is published. BuildProximityGraph
 * must run before BuildClusterGraph, because the second overwrites the input-to-helper entries of
 * the shared nodeMap, and the edge merge in ExecuteLayout relies on that.
 */
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.util.events;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    /// <summary>
    /// Clustering layout. It groups the nodes of a graph by proximity and
    /// connectivity, applies the group constraints and publishes the groups
    /// together with the center and radius of the circle enclosing each group.
    /// </summary>
    public class NodeClusterLayout : AlgorithmBase
    {
        /// <summary>
        /// Mode values handed to ConstraintGroup.SetMode by ConvertConstraint: one for each of the
        /// open, separate and closed group constraint kinds.
        /// </summary>
        private const int OpenGroupType = 1;
        private const int SeparateGroupType = 2;
        private const int ClosedGroupType = 3;

        /// Temporary storage for isolated nodes that the clustering algorithm
        /// has removed before processing and then re-inserted.
        private List isolatedNodes;

        /// Collects the connected parts of the input graph; used to tell
        /// whether two nodes belong to the same part.
        private CollectorStage componentCollector;

        /// Maps nodes of the input graph to the nodes of the helper graphs and back.
        private Map nodeMap;

        /// <summary>
        /// Constructs a new instance of <c>NodeClusterLayout</c>.
        /// </summary>
        public NodeClusterLayout()
        {
            System.GC.KeepAlive(this);
        }

        /// <summary>
        /// Gets the distance between the centers of the nodes that the edge
        /// connects, less half the diagonal of each node; never below zero.
        /// </summary>
        /// <param name="edge">The edge whose length is to be gotten.</param>
        /// <returns>The boundary distance.</returns>
        private double GetBoundaryDistance(TSDEdge edge)
        {
            TSDNode source = (TSDNode)edge.getSourceNode();
            TSDNode target = (TSDNode)edge.getTargetNode();
            // Half the diagonal of the node's box is used as its radius; a 6 by 8 node has a
            // diagonal of 10 and so a radius of 5.
            double sourceRadius = Math.sqrt(source.getLocalWidth() * source.getLocalWidth() + source.getLocalHeight() * source.getLocalHeight()) / 2d;
            double targetRadius = Math.sqrt(target.getLocalWidth() * target.getLocalWidth() + target.getLocalHeight() * target.getLocalHeight()) / 2d;
            double dx = (double)(source.getLocalCenterX() - target.getLocalCenterX());
            double dy = (double)(source.getLocalCenterY() - target.getLocalCenterY());
            // Two such 6 by 8 nodes with centers 15 apart give 15 - (5 + 5) = 5; with centers 8
            // apart the result is -2, which the check below raises to 0.
            double distance = Math.sqrt(dx * dx + dy * dy) - (sourceRadius + targetRadius);
            if (distance < 0)
            {
                distance = 0;
            }
            return distance;
        }

        /// <summary>
        /// Builds a proximity graph over the node centers of the input graph
        /// and maps the input nodes to its nodes and back.
        /// </summary>
        /// <param name="graph">The input graph.</param>
        /// <returns>The proximity graph.</returns>
        private PrinoVan BuildProximityGraph(TSDGraph graph)
        {
            // Each node center is collected once, in the order the graph yields its nodes, as the
            // point set for the proximity layout.
            List centers = new TSArrayList(graph.numberOfNodes());

            // Capacity is twice the node count because two entries are stored per node, one in
            // each direction.
            Map centerMap = new TSHashMap(graph.numberOfNodes() * 2);
            Iterator iterator = graph.nodes().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSDNode node = (TSDNode)iterator.next();
                TSConstPoint center = node.getLocalCenter();
                centerMap.put(node, center);
                centerMap.put(center, node);
                centers.add(center);
            }

            ProximityLayoutInput input = new ProximityLayoutInput();
            input.SetPoints(centers);
            // The scale is passed unchanged to the proximity layout, which is run once with a
            // single RunStep call.
            input.SetScale(1.5);
            ProximityGraphLayout layout = new ProximityGraphLayout();
            layout.Initialize((GraphObjectBase)input);
            layout.RunStep();
            GraphNodeMap result = (GraphNodeMap)layout.GetOutput();
            PrinoVan proximityGraph = result.GetGraph();
            // The center point kept for each node is the same object given to the proximity
            // layout, so GetNodeForPoint can find the proximity node that stands for it.
            Iterator nodeIterator = graph.nodes().iterator();
            while (true)
            {
                if (!nodeIterator.hasNext())
                {
                    break;
                }
                TSDNode node = (TSDNode)nodeIterator.next();
                TSConstPoint center = (TSConstPoint)centerMap.get(node);
                TSNode proximityNode = result.GetNodeForPoint(center);
                // Entries go both ways: input node to proximity node and proximity node to input
                // node. BuildClusterGraph later replaces the input-to-proximity entries, while the
                // proximity-to-input entries stay for ExecuteLayout.
                this.nodeMap.put(node, proximityNode);
                this.nodeMap.put(proximityNode, node);
            }
            return proximityGraph;
        }

        /// <summary>
        /// Gets whether the node is part of an open, closed or separate
        /// group constraint.
        /// </summary>
        /// <param name="node">The node to check.</param>
        /// <returns><c>true</c> if a group constraint contains the node.</returns>
        private bool IsInGroupConstraint(TSDNode node)
        {
            // Returns false when the settings hold no constraint list or no open, closed or
            // separate group constraint names the node.
            GraphLayoutSettings settings = (GraphLayoutSettings)GetInput();
            bool found = false;
            List constraints = settings.GetNodeList();
            if (constraints != null)
            {
                Iterator iterator = constraints.iterator();
                while (true)
                {
                    // The scan stops at the first group constraint that contains the node;
                    // constraints of other kinds are passed over.
                    if (found || !iterator.hasNext())
                    {
                        break;
                    }
                    SynoFenConstraint layoutConstraint = (SynoFenConstraint)iterator.next();
                    if (layoutConstraint is TSOpenGroupConstraint || layoutConstraint is TSClosedGroupConstraint || layoutConstraint is TSSeparateGroupConstraint)
                    {
                        found = ((TSNodeListConstraint)layoutConstraint).containsNode(node);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Converts an open, closed or separate group constraint into a
        /// constraint group over the clustering graph, using the specified
        /// map to translate the nodes.
        /// </summary>
        /// <param name="constraint">The constraint to convert.</param>
        /// <param name="nodeMapping">The map from the original nodes to the clustering graph nodes.</param>
        /// <returns>The constructed constraint, or <c>null</c> for other constraint kinds.</returns>
        private com.soldetro.service.TSConstraint ConvertConstraint(com.soldetro.service.TSConstraint constraint, Map nodeMapping)
        {
            ConstraintGroup group = null;
            // Only the three group constraint kinds are converted; any other constraint leaves
            // group null, and ApplyGroupConstraints skips nulls.
            if (constraint is TSOpenGroupConstraint || constraint is TSClosedGroupConstraint || constraint is TSSeparateGroupConstraint)
            {
                TSNodeListConstraint nodeListConstraint = (TSNodeListConstraint)constraint;
                group = new ConstraintGroup();
                List nodeList = nodeListConstraint.getNodeList();
                List mappedNodes = new TSArrayList(nodeList.size());
                Iterator iterator = nodeList.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    TSNode node = (TSNode)iterator.next();
                    // Each member is translated through the given map into the copy node of the
                    // group graph; the order of the constraint's node list is kept.
                    mappedNodes.add(nodeMapping.get(node));
                }
                group.SetNodes(mappedNodes);
                ((com.soldetro.service.TSConstraint)group).setPriority(nodeListConstraint.getPriority());
                if (constraint is TSOpenGroupConstraint)
                {
                    group.SetMode(OpenGroupType);
                }
                else if (constraint is TSClosedGroupConstraint)
                {
                    group.SetMode(ClosedGroupType);
                }
                else if (constraint is TSSeparateGroupConstraint)
                {
                    group.SetMode(SeparateGroupType);
                }
            }
            return group;
        }

        /// <summary>
        /// Moves the nodes of other groups that lie inside the enclosing circle
        /// of a group into that group, and drops groups left empty.
        /// </summary>
        /// <param name="groups">The groups of nodes.</param>
        /// <returns><c>true</c> if nodes have been moved; <c>false</c> otherwise.</returns>
        private bool AbsorbEnclosedNodes(List groups)
        {
            // Groups are handled in list order. Each group's circle is computed from its current
            // members, so nodes taken in by an earlier group are already gone from the groups that
            // later groups look at.
            bool moved = false;
            Iterator iterator = groups.iterator();
            List group;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                group = (List)iterator.next();
                List enclosed = CollectNodesInCircle(group, groups);
                // Nodes taken in by the group are removed from their old groups by
                // CollectNodesInCircle, so each node stays in exactly one group.
                group.addAll(enclosed);
                if (!enclosed.isEmpty())
                {
                    moved = true;
                }
            }
            // A group can lose all its nodes to others, so empty groups are dropped in a second
            // pass, and only when something moved.
            if (moved)
            {
                iterator = groups.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    group = (List)iterator.next();
                    if (group.size() == 0)
                    {
                        // Removal goes through the iterator, so the list is changed without
                        // breaking the walk over it.
                        iterator.remove();
                    }
                }
            }
            return moved;
        }

        /// <summary>
        /// Calculates the smallest circle enclosing the centers of the nodes
        /// in the specified list.
        /// </summary>
        /// <param name="nodes">The nodes whose enclosing circle is to be calculated.</param>
        /// <param name="center">Receives the center of the circle.</param>
        /// <returns>The radius of the circle.</returns>
        private double ComputeEnclosingCircle(List nodes, TSPoint center)
        {
            double radius;
            // An empty list gives center (0, 0) and radius 0 without running the solver.
            if (nodes.isEmpty())
            {
                center.setLocation(0, 0);
                radius = 0;
            }
            else
            {
                // The solver is bound to the holder first, and the holder's path is filled only
                // afterwards, still before RunStep is called.
                SmallestCircleSolver solver = new SmallestCircleSolver();
                PathHolder input = new PathHolder();
                solver.Initialize((GraphObjectBase)input);
                List centers = new TSArrayList(nodes.size());
                Iterator iterator = nodes.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    // Only node centers count, so the circle encloses the centers and not the full
                    // node boxes; a single node gives radius 0 at its own center.
                    centers.add(((TSDNode)iterator.next()).getLocalCenter());
                }
                input.SetPath(centers);
                solver.RunStep();
                CircleResult circle = (CircleResult)solver.GetOutput();
                center.setLocation(circle.GetCenter());
                radius = circle.GetRadius();
            }
            return radius;
        }

        /// <summary>
        /// Gets the nodes of the other groups that lie inside the enclosing
        /// circle of <c>group</c>. These nodes are removed from their groups
        /// and added to the returned list.
        /// </summary>
        /// <param name="group">A group of nodes.</param>
        /// <param name="groups">All groups of nodes.</param>
        /// <returns>The list of nodes from the enclosing circle.</returns>
        private List CollectNodesInCircle(List group, List groups)
        {
            List enclosed = new TSArrayList(groups.size());

            TSPoint center = new TSPoint();
            // The circle is found from the group's node centers. An empty group yields radius 0 at
            // the origin, so it can only take nodes whose center lies exactly at (0, 0).
            double radius = ComputeEnclosingCircle(group, center);
            double radiusSquared = radius * radius;
            Iterator iterator = groups.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                List otherGroup = (List)iterator.next();
                // Reference comparison skips the group itself, so a group never takes its own
                // nodes.
                if ((object)group != (object)otherGroup)
                {
                    Iterator nodeIterator = otherGroup.iterator();
                    while (true)
                    {
                        if (!nodeIterator.hasNext())
                        {
                            break;
                        }
                        TSDNode node = (TSDNode)nodeIterator.next();
                        double dx = (double)(node.getLocalCenterX() - center.getX());
                        double dy = (double)(node.getLocalCenterY() - center.getY());
                        double distanceSquared = dx * dx + dy * dy;
                        // The test uses squared distances and includes the boundary. With center
                        // (0, 0) and radius 5, a node centered at (3, 4) has a squared distance of
                        // 25 <= 25 and is taken.
                        if (distanceSquared <= radiusSquared)
                        {
                            // The node is removed from its old group through that group's iterator
                            // while being moved to the returned list.
                            nodeIterator.remove();
                            enclosed.add(node);
                        }
                    }
                }
            }
            return enclosed;
        }

        /// <summary>
        /// Creates a clustering graph from the Delaunay triangulation of the
        /// node centers, keeping only edges whose diametral circle holds no
        /// other neighbor. Edges longer than the average boundary distance and
        /// edges between nodes of different connected parts are removed.
        /// </summary>
        /// <param name="graph">The input graph.</param>
        /// <returns>The clustering graph.</returns>
        private TSDGraph BuildClusterGraph(TSDGraph graph)
        {
            // Each node center is turned into a grid cell, and cellMap links nodes and cells both
            // ways so triangulation results can be traced back to input nodes.
            List cells = new TSArrayList(graph.numberOfNodes());
            Map cellMap = new TSHashMap(graph.numberOfNodes() * 2);
            Iterator iterator = graph.nodes().iterator();
            TSDNode node;
            TSConstPoint center;
            GridCell cell;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                node = (TSDNode)iterator.next();
                center = node.getLocalCenter();
                // d2i truncates toward zero, so a center at (12.7, -3.4) becomes the cell (12,
                // -3); the triangulation therefore works on whole-number positions.
                cell = new GridCell(IKVM.Runtime.ByteCodeHelper.d2i(center.getX()), IKVM.Runtime.ByteCodeHelper.d2i(center.getY()));
                cellMap.put(node, cell);
                cellMap.put(cell, node);
                cells.add(cell);
            }

            DelaunayTriangulator triangulator = new DelaunayTriangulator();
            PointDataSource pointSource = new PointDataSource();
            pointSource.SetPoints(cells);
            triangulator.Initialize((GraphObjectBase)pointSource);
            triangulator.RunStep();
            GraphNodeMapping triangulation = (GraphNodeMapping)triangulator.GetOutput();

            TSDGraphManager graphManager = new TSDGraphManager();
            TSDGraph clusterGraph = graphManager.getAnchorGraph();
            // The helper graph is built with geometry notification, event firing and bounds
            // updating switched off, so adding nodes and edges here raises no notifications and
            // does no bounds updates.
            clusterGraph.setGeometryChangeNotified(false);
            ((TSBaseEventManager)graphManager.getEventManager()).setFireEvents(false);

            graphManager.setBoundsUpdatingEnabled(false);
            Iterator nodeIterator = graph.nodes().iterator();
            while (true)
            {
                if (!nodeIterator.hasNext())
                {
                    break;
                }
                // One cluster node is made per input node, with the same center and size, so
                // boundary distances measured on cluster edges match the input layout.
                TSDNode clusterNode = (TSDNode)clusterGraph.addNode();

                TSDNode originalNode = (TSDNode)nodeIterator.next();
                // These entries overwrite the input-to-proximity entries made by
                // BuildProximityGraph; afterwards an input node maps to its cluster node and a
                // cluster node maps back to its input node.
                this.nodeMap.put(clusterNode, originalNode);
                this.nodeMap.put(originalNode, clusterNode);
                clusterNode.setCenter(originalNode.getLocalCenter());
                clusterNode.setLocalSizeInternal(originalNode.getLocalSize());
            }

            PrinoVan triangulationGraph = triangulation.GetGraph();
            Iterator edgeIterator = triangulationGraph.edges().iterator();
            while (true)
            {
                if (!edgeIterator.hasNext())
                {
                    break;
                }
                TSEdge edge = (TSEdge)edgeIterator.next();
                TSNode sourceNode = edge.getSourceNode();
                TSNode targetNode = edge.getTargetNode();
                GridCell sourceCell = triangulation.GetMappedValue(sourceNode);
                GridCell targetCell = triangulation.GetMappedValue(targetNode);
                double sourceX = sourceCell.GetColumn();
                double sourceY = sourceCell.GetRow();
                double targetX = targetCell.GetColumn();
                double targetY = targetCell.GetRow();
                // Squared length of the triangulation edge, measured on the truncated grid
                // positions.
                double edgeLengthSquared = (targetX - sourceX) * (targetX - sourceX) + (targetY - sourceY) * (targetY - sourceY);
                bool keepEdge = true;
                // Every neighbor of the source node in the triangulation is tested; the walk stops
                // as soon as one of them rules the edge out.
                Iterator neighborIterator = edge.getSourceNode().outAndInEdgeIterator();
                while (true)
                {
                    if (!neighborIterator.hasNext() || !keepEdge)
                    {
                        break;
                    }
                    TSEdge neighborEdge = (TSEdge)neighborIterator.next();
                    // The neighbor is whichever end of the neighboring edge is not the source
                    // node.
                    TSNode neighbor = neighborEdge.getSourceNode();
                    if (neighbor == edge.getSourceNode())
                    {
                        neighbor = neighborEdge.getTargetNode();
                    }
                    GridCell neighborCell = triangulation.GetMappedValue(neighbor);
                    double neighborX = neighborCell.GetColumn();
                    double neighborY = neighborCell.GetRow();
                    double toSourceSquared = (neighborX - sourceX) * (neighborX - sourceX) + (neighborY - sourceY) * (neighborY - sourceY);
                    double toTargetSquared = (neighborX - targetX) * (neighborX - targetX) + (neighborY - targetY) * (neighborY - targetY);
                    // The source and target themselves are skipped, since they lie on the edge's
                    // own circle.
                    if (neighbor != sourceNode && neighbor != targetNode)
                    {
                        // The edge stays only if the neighbor lies outside the circle that has the
                        // edge as its diameter. For source (0, 0) and target (4, 0), squared
                        // length 16: a neighbor at (2, 1) gives 5 + 5 = 10, which is not above 16,
                        // so the edge is dropped; a neighbor at (2, 3) gives 13 + 13 = 26, so it
                        // stays.
                        keepEdge = edgeLengthSquared < toSourceSquared + toTargetSquared;
                    }
                }
                if (keepEdge)
                {
                    // Kept edges are traced from grid cell to input node to cluster node and added
                    // to the cluster graph.
                    TSNode sourceOriginal = (TSNode)cellMap.get(sourceCell);
                    TSNode targetOriginal = (TSNode)cellMap.get(targetCell);
                    TSNode sourceClusterNode = (TSNode)this.nodeMap.get(sourceOriginal);
                    TSNode targetClusterNode = (TSNode)this.nodeMap.get(targetOriginal);
                    clusterGraph.addEdge(sourceClusterNode, targetClusterNode);
                }
            }
            // A cell whose triangulation node carries a different cell got no edges from the loop
            // above. An edge ties its cluster node to the cluster node of the cell that the
            // triangulation node does carry.
            Iterator cellIterator = cells.iterator();
            while (true)
            {
                if (!cellIterator.hasNext())
                {
                    break;
                }
                GridCell inputCell = (GridCell)cellIterator.next();
                TSNode triangulationNode = triangulation.GetMappedNode(inputCell);
                GridCell mappedCell = triangulation.GetMappedValue(triangulationNode);
                if ((object)inputCell != (object)mappedCell)
                {
                    TSNode mappedOriginal = (TSNode)cellMap.get(mappedCell);
                    TSNode inputOriginal = (TSNode)cellMap.get(inputCell);
                    TSNode mappedClusterNode = (TSNode)this.nodeMap.get(mappedOriginal);
                    TSNode inputClusterNode = (TSNode)this.nodeMap.get(inputOriginal);
                    clusterGraph.addEdge(mappedClusterNode, inputClusterNode);
                }
            }
            // The mean boundary distance is taken over all edges added so far; with no edges it
            // stays 0.
            double averageDistance = 0;
            Iterator clusterEdgeIterator = clusterGraph.edges().iterator();
            while (true)
            {
                if (!clusterEdgeIterator.hasNext())
                {
                    break;
                }
                TSDEdge clusterEdge = (TSDEdge)clusterEdgeIterator.next();
                double distance = GetBoundaryDistance(clusterEdge);
                averageDistance += distance;
            }
            // Dividing only when edges exist avoids a division by zero for a graph without edges.
            if (clusterGraph.edges().size() > 0)
            {
                averageDistance /= clusterGraph.edges().size();
            }
            List removedEdges = new TSDList();
            Iterator candidateIterator = clusterGraph.edges().iterator();
            while (true)
            {
                if (!candidateIterator.hasNext())
                {
                    break;
                }
                TSDEdge candidate = (TSDEdge)candidateIterator.next();
                // An edge is dropped when it is longer than the mean or joins nodes of different
                // connected parts of the input graph. Distances of 2, 4 and 9 give a mean of 5, so
                // the edge of length 9 goes. nodeMap turns each cluster node back into its input
                // node for the component lookup.
                if (GetBoundaryDistance(candidate) > averageDistance || componentCollector.GetNodeValue((TSNode)this.nodeMap.get(candidate.getSourceNode())) != componentCollector.GetNodeValue((TSNode)this.nodeMap.get(candidate.getTargetNode())))
                {
                    // Edges are collected first and removed afterwards, so the edge collection is
                    // not changed while it is being iterated.
                    removedEdges.add(candidate);
                }
            }
            Iterator removalIterator = removedEdges.iterator();
            while (true)
            {
                if (!removalIterator.hasNext())
                {
                    break;
                }
                TSDEdge removedEdge = (TSDEdge)removalIterator.next();
                clusterGraph.remove(removedEdge);
            }
            removedEdges.clear();
            return clusterGraph;
        }

        /// <summary>
        /// Applies the group constraints to the given groups of nodes, marks
        /// each constraint as fulfilled or not and replaces the groups with
        /// the constrained result.
        /// </summary>
        /// <param name="groups">The groups of nodes.</param>
        private void ApplyGroupConstraints(List groups)
        {
            GraphLayoutSettings settings = (GraphLayoutSettings)GetInput();
            // Nothing happens when the settings hold no constraints; the groups then stay as they
            // came in.
            if (settings.GetNodeList() != null && settings.GetNodeList().size() > 0)
            {
                // Copies of all nodes of the settings graph are mapped both ways. ExecuteLayout
                // reinserts the isolated nodes before calling this method, so they get copies too.
                Map nodeMapping = new TSHashMap(settings.Graph().nodes().size() * 2);

                PrinoVan groupGraph = new PrinoVan();
                Iterator iterator = settings.Graph().nodes().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    TSNode node = (TSNode)iterator.next();
                    TSNode copy = groupGraph.addNode();
                    nodeMapping.put(node, copy);
                    nodeMapping.put(copy, node);
                }

                ClusterBuilder builder = new ClusterBuilder();
                ClusterOptions options = new ClusterOptions(groupGraph);
                Iterator groupIterator = groups.iterator();
                while (true)
                {
                    if (!groupIterator.hasNext())
                    {
                        break;
                    }
                    List group = (List)groupIterator.next();
                    // Each group is represented by an extra node of rank 0, with an edge from
                    // every member's copy to it, so the clustering step sees group membership as
                    // connectivity.
                    TSNode groupNode = groupGraph.addNode();
                    ((ClusterRecorder)options).SetNodeRank(groupNode, 0);
                    Iterator memberIterator = group.iterator();
                    while (true)
                    {
                        if (!memberIterator.hasNext())
                        {
                            break;
                        }
                        TSNode member = (TSNode)memberIterator.next();
                        TSNode memberCopy = (TSNode)nodeMapping.get(member);
                        groupGraph.addEdge(memberCopy, groupNode);
                    }
                }

                List layoutConstraints = settings.GetNodeList();
                List convertedConstraints = new TSArrayList(layoutConstraints.size());
                Map constraintMap = new TSHashMap(layoutConstraints.size());
                Iterator constraintIterator = layoutConstraints.iterator();
                while (true)
                {
                    if (!constraintIterator.hasNext())
                    {
                        break;
                    }
                    SynoFenConstraint layoutConstraint = (SynoFenConstraint)constraintIterator.next();
                    // Constraints that convert to null are skipped, so constraintMap holds only
                    // the group constraints and links each to its converted form.
                    com.soldetro.service.TSConstraint converted = ConvertConstraint((com.soldetro.service.TSConstraint)layoutConstraint, nodeMapping);
                    if (converted != null)
                    {
                        convertedConstraints.add(converted);
                        constraintMap.put(layoutConstraint, converted);
                    }
                }
                options.SetItems(convertedConstraints);
                ClusterResult result = new ClusterResult();
                ((ClusterPipeline)builder).SetSource((IStepInput)options);
                ((ClusterPipeline)builder).SetSink((IStepInput)result);
                // A nonzero status from the pipeline is turned into a TSServiceException that
                // carries the status number.
                int status = ((LayoutPipeline)builder).Run();
                if (status != 0)
                {
                    string message = "Clustering eror " + status;
                    throw new TSServiceException(message);
                }
                // The result object is read back from the builder after the run, replacing the one
                // passed in as sink.
                result = (ClusterResult)((LayoutPipeline)builder).GetParentOwner();
                Iterator fulfilledIterator = layoutConstraints.iterator();
                while (true)
                {
                    if (!fulfilledIterator.hasNext())
                    {
                        break;
                    }
                    SynoFenConstraint layoutConstraint = (SynoFenConstraint)fulfilledIterator.next();
                    ConstraintGroup constraintGroup = (ConstraintGroup)constraintMap.get(layoutConstraint);
                    if (constraintGroup != null)
                    {
                        // Only the group constraints get a fulfilled flag; other constraints are
                        // left as they were.
                        layoutConstraint.setFulfilled(result.IsConstraintFulfilled(constraintGroup));
                    }
                }
                List resultGroups = result.GetGroups();
                // The incoming groups are replaced in place, so the caller's list holds the
                // constrained groups afterwards.
                groups.clear();
                Iterator resultIterator = resultGroups.iterator();
                while (true)
                {
                    if (!resultIterator.hasNext())
                    {
                        break;
                    }
                    List resultGroup = (List)resultIterator.next();
                    List mappedGroup = new TSArrayList(resultGroup.size());
                    groups.add(mappedGroup);
                    Iterator copyIterator = resultGroup.iterator();
                    while (true)
                    {
                        if (!copyIterator.hasNext())
                        {
                            break;
                        }
                        TSNode copyNode = (TSNode)copyIterator.next();
                        // Copies with no entry in nodeMapping, such as the extra group nodes, map
                        // to null and are left out.
                        TSNode original = (TSNode)nodeMapping.get(copyNode);
                        if (original != null)
                        {
                            mappedGroup.add(original);
                        }
                    }
                    // A result group left with no input node is taken out of the output again.
                    if (mappedGroup.size() == 0)
                    {
                        groups.remove(mappedGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the clustering: sets isolated nodes aside when enabled, builds
        /// the groups, applies the group constraints and publishes the groups
        /// with the center and radius of their enclosing circles.
        /// </summary>
        protected internal override void ExecuteLayout()
        {
            GraphLayoutSettings settings = (GraphLayoutSettings)GetInput();
            TSDGraph graph = settings.Graph();
            Iterator iterator;
            TSDNode node;
            // When enabled, nodes with no edges that no group constraint holds are set aside so
            // they do not take part in the clustering.
            if (settings.IsEnabled())
            {
                isolatedNodes = new TSDList();
                iterator = graph.nodes().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    node = (TSDNode)iterator.next();
                    if (node.degree() == 0 && !IsInGroupConstraint(node))
                    {
                        isolatedNodes.add(node);
                    }
                }
                // Removal runs over the collected list rather than over graph.nodes(), so the node
                // collection is not changed while it is being walked.
                iterator = isolatedNodes.iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    TSDNode isolatedNode = (TSDNode)iterator.next();
                    graph.remove(isolatedNode);
                }
            }
            // The first pass labels the nodes of the input graph in componentCollector;
            // BuildClusterGraph and the edge merge below compare these labels to keep groups
            // inside one part.
            ClusterLayoutPass componentPass = new ClusterLayoutPass();
            GraphWrapper graphInput = new GraphWrapper(graph);
            componentCollector = new CollectorStage();
            ((LayoutPipeline)componentPass).SetSource((IStepInput)graphInput);
            ((LayoutPipeline)componentPass).SetSink((IStepInput)componentCollector);
            ((LayoutPipeline)componentPass).Run();

            // nodeMap is shared by the helpers and filled by them in call order, so it must be
            // recreated here before they run.
            this.nodeMap = new TSHashMap(graph.numberOfNodes() * 2);

            PrinoVan proximityGraph = BuildProximityGraph(graph);
            TSDGraph clusterGraph = BuildClusterGraph(graph);
            Iterator edgeIterator = proximityGraph.edges().iterator();
            while (true)
            {
                if (!edgeIterator.hasNext())
                {
                    break;
                }
                TSEdge edge = (TSEdge)edgeIterator.next();
                // The proximity node maps to its input node, and that input node now maps to its
                // cluster node because BuildClusterGraph overwrote the entry.
                TSDNode sourceClusterNode = (TSDNode)this.nodeMap.get(this.nodeMap.get(edge.getSourceNode()));
                TSDNode targetClusterNode = (TSDNode)this.nodeMap.get(this.nodeMap.get(edge.getTargetNode()));
                // Proximity edges are added to the cluster graph only between nodes of the same
                // connected part.
                if (componentCollector.GetNodeValue((TSNode)this.nodeMap.get(sourceClusterNode)) == componentCollector.GetNodeValue((TSNode)this.nodeMap.get(targetClusterNode)))
                {
                    clusterGraph.addEdge(sourceClusterNode, targetClusterNode);
                }
            }

            // The second pass finds the connected parts of the cluster graph; each part becomes
            // one starting group.
            ClusterLayoutPass clusterPass = new ClusterLayoutPass();
            GraphWrapper clusterInput = new GraphWrapper(clusterGraph);
            CollectorStage clusterCollector = new CollectorStage();
            ((LayoutPipeline)clusterPass).SetSource((IStepInput)clusterInput);
            ((LayoutPipeline)clusterPass).SetSink((IStepInput)clusterCollector);
            ((LayoutPipeline)clusterPass).Run();

            List components = clusterCollector.GetComponents();
            List groups = new TSArrayList(components.size());
            Iterator componentIterator = components.iterator();
            while (true)
            {
                if (!componentIterator.hasNext())
                {
                    break;
                }
                List component = (List)componentIterator.next();
                List group = new TSArrayList(component.size());
                groups.add(group);
                Iterator memberIterator = component.iterator();
                while (true)
                {
                    if (!memberIterator.hasNext())
                    {
                        break;
                    }
                    // Cluster nodes are mapped back to input nodes, so the groups hold nodes of
                    // the input graph from here on.
                    group.add(this.nodeMap.get(memberIterator.next()));
                }
            }

            bool stable = false;
            int pass = 0;
            // Absorption repeats until a pass moves nothing, and runs at most 5 passes. If the
            // first pass moves nodes and the second does not, the loop ends after 2 passes.
            while (true)
            {
                if (pass >= 5 || stable)
                {
                    break;
                }
                if (!AbsorbEnclosedNodes(groups))
                {
                    stable = true;
                }
                pass++;
            }
            if (settings.IsEnabled())
            {
                Iterator isolatedIterator = isolatedNodes.iterator();
                while (true)
                {
                    if (!isolatedIterator.hasNext())
                    {
                        break;
                    }
                    TSDNode isolatedNode = (TSDNode)isolatedIterator.next();
                    // The isolated nodes are put back before the constraints are applied, so
                    // ApplyGroupConstraints finds them in the graph.
                    graph.insert(isolatedNode);
                }
                if (!isolatedNodes.isEmpty())
                {
                    // All isolated nodes together form one extra group, added only when there is
                    // at least one.
                    groups.add(isolatedNodes);
                }
            }

            ApplyGroupConstraints(groups);
            // The group index gets the groups and builds its node-to-group map before the circle
            // data is attached.
            NodeGroupIndex groupIndex = new NodeGroupIndex();
            groupIndex.SetEdgeLists(groups);
            groupIndex.BuildNodeGroupMap();
            List centers = new TSArrayList(groups.size());
            List radii = new TSArrayList(groups.size());
            Iterator groupIterator = groups.iterator();
            while (true)
            {
                if (!groupIterator.hasNext())
                {
                    break;
                }
                List group = (List)groupIterator.next();
                TSPoint center = new TSPoint();
                // The center and radius lists are filled in group order, so index i in each list
                // belongs to the group at index i.
                double radius = ComputeEnclosingCircle(group, center);
                centers.add(center);
                radii.add(new Double(radius));
            }

            groupIndex.SetPoints(centers);
            groupIndex.SetLengths(radii);
            this.SetOutput((GraphObjectBase)groupIndex);
        }

        /// <summary>
        /// Clears the node map and the isolated nodes, then the base state.
        /// </summary>
        protected internal override void ClearState()
        {
            // Both fields are filled only by ExecuteLayout, so either may still be null if no run
            // has taken place.
            if (this.nodeMap != null)
            {
                this.nodeMap.clear();
            }
            if (isolatedNodes != null)
            {
                isolatedNodes.clear();
            }
            // The base state is cleared last, after this layout's own state.
            base.ClearState();
        }
    }
}
