/*
 * Compacts node positions along one axis and builds the constraint and energy terms that shape the
 * result. ResolveConstraints first merges node components that the finder joins through cycles of
 * spacing constraints. It then rebases every node on one representative per component and places
 * the components with a forward and a backward pass over the constraint graph.
 * BuildPotentialSystem groups nodes into solver variables and runs three rounds of pair
 * constraints through a DifferenceConstraintSolver, then shifts each node by its group's value.
 * The remaining helpers feed ConstraintSolver4 with curvature, spacing and chain terms, simplify
 * polylines in place and count crossings per segment group. Both placement methods read and write
 * the shared positions array, so each expects positions to hold absolute coordinates on entry.
 */
using System;
namespace com.soldetro.common {
    public partial class CompactionLayout : LayoutStepBase {

        /// <summary>
        /// Turns spacing constraints between nodes into constraints between components and places
        /// each component by moving its representative node. All other members keep their offsets
        /// from the representative. componentOf is rewritten in place by the merge step, and
        /// positions holds absolute coordinates again on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResolveConstraints(int componentCount, int[] componentOf) {
            // Buffer size is one slot per node, four per edge and one per left or right node of
            // each cluster; CollectSpacingEdges writes its constraints into these arrays and
            // returns how many it wrote.
            var capacity = TotalNodeCount + 4 * edgeCount;
            for (var cluster = 0; cluster < ClusterCount; cluster++) {
                capacity += Clusters[cluster].GetLeftNodes().size() + Clusters[cluster].GetRightNodes().size();
            }
            var sources = new int[capacity];
            var targets = new int[capacity];
            var gaps = new double[capacity];
            int constraintCount = CollectSpacingEdges(componentOf, sources, targets, gaps);
            // Merging has to run before the filter below, because it is the merge that can put
            // both ends of a constraint into one component.
            componentCount = MergeEquivalentNodes(componentCount, componentOf, constraintCount, sources, targets);
            // Compacts the three arrays in place, keeping only constraints whose ends now lie in
            // different components; a constraint inside one component is already met by the fixed
            // offsets of its members.
            int kept = 0;
            for (int k = 0; k < constraintCount; k++) {
                int from = sources[k];
                int to = targets[k];
                if (componentOf[from] != componentOf[to]) {
                    sources[kept] = from;
                    targets[kept] = to;
                    gaps[kept] = gaps[k];
                    kept++;
                }
            }
            constraintCount = kept;
            var representative = new int[componentCount];
            // The second loop overwrites the first, so a component's representative is its
            // highest-index node below RealNodeCount if it has one, and otherwise its
            // highest-index node overall.
            for (int n = 0; n < TotalNodeCount; n++) {
                representative[componentOf[n]] = n;
            }
            for (int n = 0; n < RealNodeCount; n++) {
                representative[componentOf[n]] = n;
            }
            // Stores every non-representative position as an offset from its representative; this
            // must finish before the representatives are zeroed below, or the offsets would be
            // measured from 0.
            for (int n = 0; n < TotalNodeCount; n++) {
                int rep = representative[componentOf[n]];
                if (n != rep) {
                    positions[n] -= positions[rep];
                }
            }
            for (int c = 0; c < componentCount; c++) {
                positions[representative[c]] = 0d;
            }
            // Rewrites each constraint onto component indices and folds the member offsets into
            // the gap: from-offset 2, to-offset 5 and gap 10 give to-rep ≥ from-rep + 10 + 2 − 5 =
            // from-rep + 7.
            for (int k = 0; k < constraintCount; k++) {
                int from = sources[k];
                int to = targets[k];
                sources[k] = componentOf[from];
                targets[k] = componentOf[to];
                gaps[k] += positions[from] - positions[to];
            }
            // Builds per-component lists of incoming and outgoing constraint indices by counting
            // degrees, allocating exact-size arrays, then filling them with degree reused as the
            // write cursor.
            var incoming = new int[componentCount][];
            var outgoing = new int[componentCount][];
            var degree = new int[componentCount];
            for (int c = 0; c < componentCount; c++) {
                degree[c] = 0;
            }
            for (int k = 0; k < constraintCount; k++) {
                degree[targets[k]]++;
            }
            for (int c = 0; c < componentCount; c++) {
                incoming[c] = new int[degree[c]];
                degree[c] = 0;
            }
            for (int k = 0; k < constraintCount; k++) {
                incoming[targets[k]][degree[targets[k]]] = k;
                degree[targets[k]]++;
            }
            for (int c = 0; c < componentCount; c++) {
                degree[c] = 0;
            }
            for (int k = 0; k < constraintCount; k++) {
                degree[sources[k]]++;
            }
            for (int c = 0; c < componentCount; c++) {
                outgoing[c] = new int[degree[c]];
                degree[c] = 0;
            }
            for (int k = 0; k < constraintCount; k++) {
                outgoing[sources[k]][degree[sources[k]]] = k;
                degree[sources[k]]++;
            }
            // Forward pass in topological order: components with no incoming constraint are queued
            // and keep position 0, all others start at double.MinValue and are raised to the
            // largest predecessor position plus gap.
            var queue = new int[componentCount];
            int head = 0;
            int tail = 0;
            for (int c = 0; c < componentCount; c++) {
                degree[c] = incoming[c].Length;
                if (degree[c] == 0) {
                    queue[tail] = c;
                    tail++;
                }
                else {
                    positions[representative[c]] = double.MinValue;
                }
            }
            // A component is queued only after its last incoming constraint is seen, so its value
            // is final before its own outgoing constraints are applied; any component on a cycle
            // would never be queued and would keep double.MinValue.
            while (head < tail) {
                int current = queue[head];
                head++;
                for (int k = 0; k < outgoing[current].Length; k++) {
                    int constraint = outgoing[current][k];
                    int next = targets[constraint];
                    degree[next]--;
                    if (degree[next] == 0) {
                        queue[tail] = next;
                        tail++;
                    }
                    positions[representative[next]] = java.lang.Math.max(positions[representative[next]], positions[representative[current]] + gaps[constraint]);
                }
            }
            // Backward pass: components with no outgoing constraint keep their forward value, all
            // others are reset to double.MaxValue and lowered to the smallest successor position
            // minus gap. Each component therefore ends up as far forward as its successors allow,
            // and one with no constraints at all stays at 0.
            head = 0;
            tail = 0;
            for (int c = 0; c < componentCount; c++) {
                degree[c] = outgoing[c].Length;
                if (degree[c] == 0) {
                    queue[tail] = c;
                    tail++;
                }
                else {
                    positions[representative[c]] = double.MaxValue;
                }
            }
            while (head < tail) {
                int current = queue[head];
                head++;
                for (int k = 0; k < incoming[current].Length; k++) {
                    int constraint = incoming[current][k];
                    int previous = sources[constraint];
                    degree[previous]--;
                    if (degree[previous] == 0) {
                        queue[tail] = previous;
                        tail++;
                    }
                    positions[representative[previous]] = java.lang.Math.min(positions[representative[previous]], positions[representative[current]] - gaps[constraint]);
                }
            }
            // Turns offsets back into absolute positions using the representatives' new values.
            for (int n = 0; n < TotalNodeCount; n++) {
                int rep = representative[componentOf[n]];
                if (n != rep) {
                    positions[n] += positions[rep];
                }
            }
        }

        /// <summary>
        /// Maps each constraint onto component indices, lets StronglyConnectedComponents2 relabel
        /// the components over those constraint edges, and rewrites componentOf for every node to
        /// the new label. Returns the new component count, which ResolveConstraints uses to size
        /// its per-component arrays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int MergeEquivalentNodes(int componentCount, int[] componentOf, int constraintCount, int[] sources, int[] targets) {
            var count = constraintCount;
            var fromComponents = new int[count];
            var toComponents = new int[count];
            for (var k = 0; k < count; k++) {
                fromComponents[k] = componentOf[sources[k]];
                toComponents[k] = componentOf[targets[k]];
            }
            var mergedComponent = new int[componentCount];
            var finder = new StronglyConnectedComponents2();
            int mergedCount = finder.FindComponents(componentCount, count, fromComponents, toComponents, mergedComponent);
            for (int n = 0; n < TotalNodeCount; n++) {
                componentOf[n] = mergedComponent[componentOf[n]];
            }
            return mergedCount;
        }

        /// <summary>
        /// Solves for one shift per group of nodes, where a group is the set of nodes linked
        /// through shared components or shared constraint-edge groups. Two extra variables follow
        /// the groups. Three rounds run in turn: the first solves the basic pair constraints, the
        /// second fixes the relative values found so far and adds inter-pair constraints, and the
        /// third fixes both pair sets and adds boundary pairs. Each group's final value is then
        /// added to its nodes' positions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildPotentialSystem(int componentCount, int[] componentOf, double[] edgeWeights, int[] componentSizes, java.util.List edges, java.util.Map edgeLengths, double stepSize) {
            var groupOfComponent = new int[componentCount];
            var groupOfNode = new int[TotalNodeCount];
            // The two variables after the groups are the extra pair that AddSpacingConstraint ties
            // apart below.
            int variableCount = FindConnectedGroups(componentCount, componentOf, componentSizes, groupOfComponent, groupOfNode) + 2;
            var solver = new ConstraintSolver4(variableCount);
            solver.SetConverged(true);
            solver.SetStepSize(stepSize);
            var variables = new java.lang.Integer[variableCount];
            for (int v = 0; v < variableCount; v++) {
                variables[v] = new java.lang.Integer(v);
                solver.SetPosition(variables[v], 0d);
            }
            // Finds the extent of all nodes as the lowest left edge and highest right edge, using
            // positions plus or minus GetHalfWidth.
            double lowerBound = double.MaxValue;
            double upperBound = double.Epsilon;
            for (int n = 0; n < TotalNodeCount; n++) {
                lowerBound = java.lang.Math.min(lowerBound, positions[n] - GetHalfWidth(n));
                upperBound = java.lang.Math.max(upperBound, positions[n] + GetHalfWidth(n));
            }
            AddBoundaryPairConstraints(solver, variables, variableCount, groupOfNode, lowerBound, upperBound);
            // Asks the two extra variables to sit apart by the full extent, weight 1: with extent
            // from −40 to 60 the distance is 100.
            AddSpacingConstraint(solver, variables[variableCount - 2], variables[variableCount - 1], upperBound - lowerBound, 1d);
            AddEdgeConstraints(solver, variables, edges, edgeLengths, groupOfComponent, edgeWeights);
            var pairs = CreateComparer();
            CollectPairWeights(pairs, groupOfNode);
            AddPairConstraints(solver, variables, pairs);
            var firstPairs = new int[pairs.size()];
            var secondPairs = new int[pairs.size()];
            // Saves the first-round pairs before clearing the comparer, because round three needs
            // them again together with the round-two pairs.
            int pairCount = ExtractPairs(pairs, firstPairs, secondPairs);
            pairs.clear();
            var differenceSolver = new DifferenceConstraintSolver();
            differenceSolver.Initialize(solver);
            var values = new double[variableCount];
            CopySolvedValues(differenceSolver, variables, values);
            // Round two: the values from round one are locked in as equalities within each
            // connected set of first-round pairs before new inter-pair constraints are added.
            solver.ResetWeights();
            var labels = new int[variableCount];
            AddWeightedPairs(solver, variables, variableCount, values, firstPairs, secondPairs, labels);
            AddInterPairConstraints(variables, pairs, groupOfNode, labels);
            AddPairConstraints(solver, variables, pairs);
            CopySolvedValues(differenceSolver, variables, values);
            solver.ResetWeights();
            // Round three combines the pairs: those still in the comparer from round two fill the
            // front of allFirst/allSecond, and the saved first-round pairs are copied in after
            // them starting at extraCount.
            int extraCount = pairs.size();
            var allFirst = new int[pairCount + extraCount];
            var allSecond = new int[pairCount + extraCount];
            ExtractPairs(pairs, allFirst, allSecond);
            Array.Copy(firstPairs, 0, allFirst, extraCount, pairCount);
            Array.Copy(secondPairs, 0, allSecond, extraCount, pairCount);
            pairs.clear();
            AddWeightedPairs(solver, variables, variableCount, values, allFirst, allSecond, labels);
            AddBoundaryPairConstraints(variables, pairs, variableCount, groupOfNode, labels, lowerBound, upperBound);
            AddPairConstraints(solver, variables, pairs);
            CopySolvedValues(differenceSolver, variables, values);
            // Applies each node's group value as a shift on top of its current position.
            for (int n = 0; n < TotalNodeCount; n++) {
                positions[n] += values[groupOfNode[n]];
            }
        }

        /// <summary>
        /// For each group of segments, gathers the end positions of every segment and stores how
        /// many inversions InversionCounter reports for it into crossings, indexed by the segment's
        /// original index. Segments with equal ends get no group entry, so their crossings slot is
        /// not written here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ComputeSegmentWeights(int count, int[] sources, int[] targets, double[] extraPositions, int[] extraGroups, int[] crossings) {
            var groups = new int[groupCount][];
            BuildGroupIndex(count, sources, targets, extraGroups, groups);
            var counter = new InversionCounter();
            var sourcePositions = new double[count];
            var targetPositions = new double[count];
            var inversions = new int[count];
            for (int g = 0; g < groupCount; g++) {
                // Endpoint indices below nodeCount read nodePositions and the rest read
                // extraPositions at index − nodeCount; the scratch arrays are reused across groups
                // and only their first groups[g].Length entries are meaningful.
                for (int k = 0; k < groups[g].Length; k++) {
                    int source = sources[groups[g][k]];
                    int target = targets[groups[g][k]];
                    if (source < nodeCount) {
                        sourcePositions[k] = nodePositions[source];
                    }
                    else {
                        sourcePositions[k] = extraPositions[source - nodeCount];
                    }
                    if (target < nodeCount) {
                        targetPositions[k] = nodePositions[target];
                    }
                    else {
                        targetPositions[k] = extraPositions[target - nodeCount];
                    }
                }
                counter.CountInversions(groups[g].Length, sourcePositions, targetPositions, inversions);
                for (int k = 0; k < groups[g].Length; k++) {
                    crossings[groups[g][k]] = inversions[k];
                }
            }
        }

        /// <summary>
        /// Labels nodes with connected groups, where two nodes are connected if they share a
        /// component or a constraint-edge group from CountConstraintEdges. It fills groupOfNode and
        /// groupOfComponent and returns the group count. componentSizes must hold each component's
        /// node count on entry, and it holds the same counts again on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int FindConnectedGroups(int componentCount, int[] componentOf, int[] componentSizes, int[] groupOfComponent, int[] groupOfNode) {
            var edgeGroupOf = new int[TotalNodeCount];
            int edgeGroupCount = CountConstraintEdges(edgeGroupOf);
            // componentSizes is zeroed after allocation and then reused as the fill cursor, so it
            // ends up holding the counts again.
            var componentMembers = new int[componentCount][];
            for (int c = 0; c < componentCount; c++) {
                componentMembers[c] = new int[componentSizes[c]];
                componentSizes[c] = 0;
            }
            var edgeGroupSizes = new int[edgeGroupCount];
            for (int n = 0; n < TotalNodeCount; n++) {
                componentMembers[componentOf[n]][componentSizes[componentOf[n]]] = n;
                componentSizes[componentOf[n]]++;
                edgeGroupSizes[edgeGroupOf[n]]++;
            }
            var edgeGroupMembers = new int[edgeGroupCount][];
            for (int e = 0; e < edgeGroupCount; e++) {
                edgeGroupMembers[e] = new int[edgeGroupSizes[e]];
                edgeGroupSizes[e] = 0;
            }
            for (int n = 0; n < TotalNodeCount; n++) {
                int edgeGroup = edgeGroupOf[n];
                edgeGroupMembers[edgeGroup][edgeGroupSizes[edgeGroup]] = n;
                edgeGroupSizes[edgeGroup]++;
            }
            var componentVisited = new bool[componentCount];
            var edgeGroupVisited = new bool[edgeGroupCount];
            for (int n = 0; n < TotalNodeCount; n++) {
                groupOfNode[n] = -1;
            }
            int foundCount = 0;
            // Breadth-first search from each unvisited edge group. A node gets its group label
            // when it is queued, and visiting a node expands both its whole edge group and its
            // whole component. Because of this, an edge group still unvisited here has no labelled
            // members.
            for (int e = 0; e < edgeGroupCount; e++) {
                if (!edgeGroupVisited[e]) {
                    // The NodeList is used as a FIFO queue, read at index 0 and removed from the
                    // front.
                    java.util.List queue = new NodeList();
                    queue.add(new java.lang.Integer(edgeGroupMembers[e][0]));
                    groupOfNode[edgeGroupMembers[e][0]] = foundCount;
                    do {
                        int node = ((java.lang.Integer)queue.get(0)).intValue();
                        int edgeGroup = edgeGroupOf[node];
                        int component = componentOf[node];
                        queue.remove(0);
                        if (!edgeGroupVisited[edgeGroup]) {
                            edgeGroupVisited[edgeGroup] = true;
                            for (int k = 0; k < edgeGroupSizes[edgeGroup]; k++) {
                                int member = edgeGroupMembers[edgeGroup][k];
                                if (groupOfNode[member] == -1) {
                                    queue.add(new java.lang.Integer(member));
                                    groupOfNode[member] = foundCount;
                                }
                            }
                        }
                        if (!componentVisited[component]) {
                            componentVisited[component] = true;
                            groupOfComponent[component] = foundCount;
                            for (int k = 0; k < componentSizes[component]; k++) {
                                int member = componentMembers[component][k];
                                if (groupOfNode[member] == -1) {
                                    queue.add(new java.lang.Integer(member));
                                    groupOfNode[member] = foundCount;
                                }
                            }
                        }
                    } while (!queue.isEmpty());
                    foundCount++;
                }
            }
            return foundCount;
        }

        /// <summary>
        /// Counting sort of segment indices by group. The group is nodeRank of the source node when
        /// the source is below nodeCount, and extraGroups[source − nodeCount] otherwise.
        /// </summary>
        private void BuildGroupIndex(int count, int[] sources, int[] targets, int[] extraGroups, int[][] groups) {
            var sizes = new int[groupCount];
            for (int g = 0; g < groupCount; g++) {
                sizes[g] = 0;
            }
            for (int k = 0; k < count; k++) {
                int source = sources[k];
                // Segments whose source equals their target are left out of every group, in both
                // the counting and the filling pass.
                if (source != targets[k]) {
                    if (source < nodeCount) {
                        sizes[nodeRank[source]]++;
                    }
                    else {
                        sizes[extraGroups[source - nodeCount]]++;
                    }
                }
            }
            for (int g = 0; g < groupCount; g++) {
                groups[g] = new int[sizes[g]];
            }
            for (int g = 0; g < groupCount; g++) {
                sizes[g] = 0;
            }
            for (int k = 0; k < count; k++) {
                int source = sources[k];
                if (source != targets[k]) {
                    int group;
                    if (source < nodeCount) {
                        group = nodeRank[source];
                    }
                    else {
                        group = extraGroups[source - nodeCount];
                    }
                    groups[group][sizes[group]] = k;
                    sizes[group]++;
                }
            }
        }

        /// <summary>
        /// Simplifies a polyline in place and returns the new point count. The first and last
        /// points are always kept. Pass one removes points that lie within tolerance of the
        /// previous kept point in both coordinates. Pass two removes points that are nearly
        /// collinear with their neighbours.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int SimplifyPolyline(int pointCount, com.soldetro.drawing.geometry.TSPoint[] points) {
            double separation;
            if (IsHorizontal) {
                separation = sizeCalculator.GetHorizontalSeparation();
            }
            else {
                separation = sizeCalculator.GetVerticalSeparation();
            }
            // Tolerance is one hundredth of minSpacing, and separation is raised to at least that
            // value: minSpacing 10 gives tolerance 0.1.
            double tolerance = minSpacing / 100d;
            separation = java.lang.Math.max(separation, tolerance);
            int last = 0;
            // A point is kept unless both |dx| and |dy| are below tolerance, and kept points are
            // shifted down to close gaps.
            for (int current = 1; current < pointCount; current++) {
                double dx = points[current].getX() - points[last].getX();
                double dy = points[current].getY() - points[last].getY();
                if (!(java.lang.Math.abs(dx) < tolerance) || !(java.lang.Math.abs(dy) < tolerance)) {
                    last++;
                    points[last] = points[current];
                }
            }
            pointCount = last + 1;
            last = 0;
            // Interior points only; a point that coincides with the last kept point or with the
            // next point is dropped here.
            for (int current = 1; current < pointCount - 1; current++) {
                double dx = points[current].getX() - points[last].getX();
                double dy = points[current].getY() - points[last].getY();
                if (!(java.lang.Math.abs(dx) < tolerance) || !(java.lang.Math.abs(dy) < tolerance)) {
                    double nextDx = points[current + 1].getX() - points[current].getX();
                    double nextDy = points[current + 1].getY() - points[current].getY();
                    if (!(java.lang.Math.abs(nextDx) < tolerance) || !(java.lang.Math.abs(nextDy) < tolerance)) {
                        // Both segments are within tolerance of vertical, so the current point is
                        // dropped and the next point's x is snapped to the last kept x. This
                        // changes that point object itself.
                        if (java.lang.Math.abs(dx) < tolerance && java.lang.Math.abs(nextDx) < tolerance) {
                            points[current + 1].setX(points[last].getX());
                        }
                        else if (java.lang.Math.abs(dx) < tolerance || java.lang.Math.abs(nextDx) < tolerance) {
                            last++;
                            points[last] = points[current];
                        }
                        else {
                            // The cross product of the first segment and the span equals the cross
                            // product of the two segments, which is |d1|·|d2|·sin of the turn
                            // angle. The last test therefore keeps a bend whose sine exceeds
                            // 0.075: d1 = (10,0) and d2 = (10,1) give 10 > 10·10.05·0.075 ≈ 7.5,
                            // so the point is kept. In compactionPhase 0 every such point is kept.
                            double spanDx = points[current + 1].getX() - points[last].getX();
                            double spanDy = points[current + 1].getY() - points[last].getY();
                            double deviation = java.lang.Math.abs(dx * spanDy - spanDx * dy);
                            double angleTolerance = 0.075d;
                            if (compactionPhase == 0 || deviation > java.lang.Math.abs(spanDy) * separation / 8d || deviation > java.lang.Math.sqrt(dx * dx + dy * dy) * java.lang.Math.sqrt(nextDx * nextDx + nextDy * nextDy) * angleTolerance) {
                                last++;
                                points[last] = points[current];
                            }
                        }
                    }
                }
            }
            // The original last point is always appended after the last kept interior point.
            last++;
            points[last] = points[pointCount - 1];
            pointCount = last + 1;
            return pointCount;
        }

        /// <summary>
        /// Offset is a quarter of minSpacing plus a quarter of maxSpacing per neighbour: minSpacing
        /// 8, maxSpacing 20 and 3 neighbours give 2 + 15 = 17.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double ComputeNodeOffset(LayoutNode node) {
            int index = ((java.lang.Integer)nodeIndexMap.get(node)).intValue();
            return minSpacing / 4d + maxSpacing / 4d * CountNeighbours(index);
        }

        /// <summary>
        /// Returns the pair's first value once isCompacted is set and its second value otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object SelectValue(WeightedPair pair) {
            object value;
            if (isCompacted) {
                value = pair.GetFirst();
            }
            else {
                value = pair.GetSecond();
            }
            return value;
        }

        /// <summary>
        /// For each node below RealNodeCount with a nonzero direction, adds a quadratic pull of its
        /// group variable toward its neighbour groups. The neighbours are incoming ones for a
        /// negative direction and outgoing ones for a positive direction. The list must be
        /// non-empty, since its first entry is read. A node whose group matches any of the four
        /// sampled groups adds nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCurvatureTerms(ConstraintSolver4 solver, double weight, object[] variables, int[] groupOf) {
            for (int n = 0; n < RealNodeCount; n++) {
                int[] neighbours = null;
                if (nodeDirections[n] < 0) {
                    neighbours = incomingEdges[n];
                }
                else if (nodeDirections[n] > 0) {
                    neighbours = outgoingEdges[n];
                }
                if (neighbours != null) {
                    int own = groupOf[n];
                    int first = groupOf[neighbours[0]];
                    // The two middle samples are the same entry for an odd count and adjacent
                    // entries for an even one: length 3 gives index 1 twice, length 4 gives
                    // indices 1 and 2.
                    int lowerMiddle = groupOf[neighbours[(neighbours.Length - 1) / 2]];
                    int upperMiddle = groupOf[neighbours[neighbours.Length / 2]];
                    int last = groupOf[neighbours[neighbours.Length - 1]];
                    // The coefficients are exactly those of expanding weight·(own − (first +
                    // lowerMiddle + upperMiddle + last)/4)²: 1/16 on each sampled square, 1/8 on
                    // each of the six sampled pairs and −1/2 between own and each sample.
                    if (own != first && own != lowerMiddle && own != upperMiddle && own != last) {
                        solver.AddWeight(variables[first], weight / 16d);
                        solver.AddWeight(variables[lowerMiddle], weight / 16d);
                        solver.AddWeight(variables[upperMiddle], weight / 16d);
                        solver.AddWeight(variables[last], weight / 16d);
                        solver.AddWeight(variables[own], weight);
                        solver.AddTerm(variables[first], variables[lowerMiddle], weight / 8d);
                        solver.AddTerm(variables[first], variables[upperMiddle], weight / 8d);
                        solver.AddTerm(variables[first], variables[last], weight / 8d);
                        solver.AddTerm(variables[lowerMiddle], variables[upperMiddle], weight / 8d);
                        solver.AddTerm(variables[lowerMiddle], variables[last], weight / 8d);
                        solver.AddTerm(variables[upperMiddle], variables[last], weight / 8d);
                        solver.AddTerm(variables[first], variables[own], -weight / 2d);
                        solver.AddTerm(variables[lowerMiddle], variables[own], -weight / 2d);
                        solver.AddTerm(variables[upperMiddle], variables[own], -weight / 2d);
                        solver.AddTerm(variables[last], variables[own], -weight / 2d);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a pair weight between the two variables plus equal and opposite linear offsets of
        /// 2·weight·distance; distance 30 and weight 1 put −60 on first and +60 on second.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSpacingConstraint(ConstraintSolver4 solver, object first, object second, double distance, double weight) {
            solver.AddPairWeight(first, second, weight);
            solver.AddOffset(first, -2d * weight * distance);
            solver.AddOffset(second, 2d * weight * distance);
        }

        /// <summary>
        /// For each non-null chain, adds bracket edges in every layer it spans and smoothing terms
        /// across layers. In each layer, a start variable is placed before the chain's first member
        /// and an end variable after its last member, each linked to the nearest neighbouring
        /// member below RealNodeCount. Each chain owns 4·layerCount consecutive variable indices
        /// from firstIndex. The first 2·layerCount are inner start/end pairs, one pair per layer,
        /// and the next 2·layerCount are the matching outer pairs. Every layer from a chain's
        /// minimum to its maximum must hold at least one member, since firstOrder is read for each
        /// of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddLayerEdges(ConstraintSolver4 solver, com.soldetro.graph.TSNode[] nodes, int[] nodeOfIndex, com.soldetro.graph.PrinoVan graph, java.util.Map edgeLengths, java.util.List edges, double weight, bool fullRanks, int firstIndex) {
            // Without fullRanks, groups of three ranks share one layer, and member ranks are
            // divided by 3 the same way below.
            int layerCount = groupCount;
            if (!fullRanks) {
                layerCount /= 3;
            }
            int[][] firstOrder = new int[chainCount][];
            int[][] lastOrder = new int[chainCount][];
            for (int c = 0; c < chainCount; c++) {
                firstOrder[c] = new int[layerCount];
                lastOrder[c] = new int[layerCount];
                for (int layer = 0; layer < layerCount; layer++) {
                    firstOrder[c][layer] = -1;
                    lastOrder[c][layer] = -1;
                }
            }
            for (int c = 0; c < chainCount; c++) {
                if (chains[c] != null) {
                    java.util.Iterator members = chains[c].GetEntries().iterator();
                    int minLayer = int.MaxValue;
                    int maxLayer = int.MinValue;
                    while (members.hasNext()) {
                        int index = ((java.lang.Integer)nodeIndexMap.get(members.next())).intValue();
                        int layer = nodeRank[index];
                        if (!fullRanks) {
                            layer /= 3;
                        }
                        // Records, per chain and layer, the lowest and highest nodeOrder among
                        // members, with −1 meaning none seen yet.
                        if (firstOrder[c][layer] == -1 || firstOrder[c][layer] > nodeOrder[index]) {
                            firstOrder[c][layer] = nodeOrder[index];
                        }
                        if (lastOrder[c][layer] == -1 || lastOrder[c][layer] < nodeOrder[index]) {
                            lastOrder[c][layer] = nodeOrder[index];
                        }
                        minLayer = java.lang.Math.min(minLayer, layer);
                        maxLayer = java.lang.Math.max(maxLayer, layer);
                    }
                    com.soldetro.graph.TSEdge edge;
                    for (int layer = minLayer; layer <= maxLayer; layer++) {
                        // Edge lengths are half the width of the member or neighbour node at the
                        // other end.
                        int start = firstIndex + 4 * layerCount * c + 2 * layer;
                        int first = Rings[layer][firstOrder[c][layer]];
                        edge = graph.addEdge(nodes[nodeOfIndex[start]], nodes[nodeOfIndex[first]]);
                        edgeLengths.put(edge, new java.lang.Double(nodeWidths[first] / 2d));
                        edges.add(edge);
                        int neighbourOrder = firstOrder[c][layer] - 1;
                        // Steps left past entries whose node index is at or above RealNodeCount to
                        // find the nearest lower-index neighbour. If none remains, no neighbour
                        // edge is added.
                        while (neighbourOrder >= 0 && Rings[layer][neighbourOrder] >= RealNodeCount) {
                            neighbourOrder--;
                        }
                        if (neighbourOrder >= 0) {
                            int neighbour = Rings[layer][neighbourOrder];
                            edge = graph.addEdge(nodes[nodeOfIndex[neighbour]], nodes[nodeOfIndex[start]]);
                            edgeLengths.put(edge, new java.lang.Double(nodeWidths[neighbour] / 2d));
                            edges.add(edge);
                        }
                        int end = firstIndex + 4 * layerCount * c + 2 * layer + 1;
                        int last = Rings[layer][lastOrder[c][layer]];
                        edge = graph.addEdge(nodes[nodeOfIndex[last]], nodes[nodeOfIndex[end]]);
                        edgeLengths.put(edge, new java.lang.Double(nodeWidths[last] / 2d));
                        edges.add(edge);
                        neighbourOrder = lastOrder[c][layer] + 1;
                        while (neighbourOrder < Rings[layer].Length && Rings[layer][neighbourOrder] >= RealNodeCount) {
                            neighbourOrder++;
                        }
                        if (neighbourOrder < Rings[layer].Length) {
                            int neighbour = Rings[layer][neighbourOrder];
                            edge = graph.addEdge(nodes[nodeOfIndex[end]], nodes[nodeOfIndex[neighbour]]);
                            edgeLengths.put(edge, new java.lang.Double(nodeWidths[neighbour] / 2d));
                            edges.add(edge);
                        }
                    }
                    // The bend weight grows with the square root of edgeCount. Each term block
                    // below is bend·(outer − (inner of previous layer + inner of next layer)/2)²,
                    // written out: bend on the square, −bend on both cross terms, bend/4 on each
                    // outer square and bend/2 between the two neighbours. It is applied once for
                    // the start variables and once, after the increments, for the end variables.
                    double bendWeight = weight * java.lang.Math.sqrt((double)edgeCount);
                    for (int layer = minLayer + 1; layer < maxLayer; layer++) {
                        int previous = firstIndex + 4 * c * layerCount + 2 * (layer - 1);
                        int middle = firstIndex + 4 * c * layerCount + 2 * layerCount + 2 * layer;
                        int next = firstIndex + 4 * c * layerCount + 2 * (layer + 1);
                        solver.AddWeight(nodes[nodeOfIndex[middle]], bendWeight);
                        solver.AddTerm(nodes[nodeOfIndex[middle]], nodes[nodeOfIndex[previous]], -bendWeight);
                        solver.AddTerm(nodes[nodeOfIndex[middle]], nodes[nodeOfIndex[next]], -bendWeight);
                        solver.AddWeight(nodes[nodeOfIndex[previous]], bendWeight / 4d);
                        solver.AddWeight(nodes[nodeOfIndex[next]], bendWeight / 4d);
                        solver.AddTerm(nodes[nodeOfIndex[previous]], nodes[nodeOfIndex[next]], bendWeight / 2d);
                        previous++;
                        middle++;
                        next++;
                        solver.AddWeight(nodes[nodeOfIndex[middle]], bendWeight);
                        solver.AddTerm(nodes[nodeOfIndex[middle]], nodes[nodeOfIndex[previous]], -bendWeight);
                        solver.AddTerm(nodes[nodeOfIndex[middle]], nodes[nodeOfIndex[next]], -bendWeight);
                        solver.AddWeight(nodes[nodeOfIndex[previous]], bendWeight / 4d);
                        solver.AddWeight(nodes[nodeOfIndex[next]], bendWeight / 4d);
                        solver.AddTerm(nodes[nodeOfIndex[previous]], nodes[nodeOfIndex[next]], bendWeight / 2d);
                    }
                    // Zero-length edges tie each interior layer's outer variables to its inner
                    // ones, running inner to outer on the start side and outer to inner on the end
                    // side.
                    for (int layer = minLayer + 1; layer < maxLayer; layer++) {
                        int inner = firstIndex + 4 * c * layerCount + 2 * layer;
                        int outer = firstIndex + 4 * c * layerCount + 2 * layerCount + 2 * layer;
                        edge = graph.addEdge(nodes[nodeOfIndex[inner]], nodes[nodeOfIndex[outer]]);
                        edgeLengths.put(edge, new java.lang.Double(0d));
                        edges.add(edge);
                    }
                    for (int layer = minLayer + 1; layer < maxLayer; layer++) {
                        int outer = firstIndex + 4 * c * layerCount + 2 * layerCount + 2 * layer + 1;
                        int inner = firstIndex + 4 * c * layerCount + 2 * layer + 1;
                        edge = graph.addEdge(nodes[nodeOfIndex[outer]], nodes[nodeOfIndex[inner]]);
                        edgeLengths.put(edge, new java.lang.Double(0d));
                        edges.add(edge);
                    }
                }
            }
        }

        /// <summary>
        /// For each chain, adds a start and an end variable at firstIndex + 2·c and + 2·c + 1, with
        /// edges start→member→end sized by half each member's width. It adds a pair weight between
        /// start and end, then delegates per-layer bracketing to AddLayerEdges at layerFirstIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddNodeEdges(ConstraintSolver4 solver, com.soldetro.graph.TSNode[] nodes, int[] nodeOfIndex, com.soldetro.graph.PrinoVan graph, java.util.Map edgeLengths, java.util.List edges, double weight, bool fullRanks, int firstIndex, int layerFirstIndex) {
            for (int c = 0; c < chainCount; c++) {
                int start = firstIndex + 2 * c;
                FlaggedList chain = chains[c];
                java.util.List members;
                double scale;
                // A null chain covers every node of graph2 at full weight; a real chain's weight
                // is divided by the square of its size, so 4 members at weight 2 give 2/16 =
                // 0.125.
                if (chain == null) {
                    members = graph2.nodes();
                    scale = 1d;
                }
                else {
                    members = chain.GetEntries();
                    scale = 1d / members.size() / members.size();
                }
                java.util.Iterator iterator = members.iterator();
                while (iterator.hasNext()) {
                    int index = ((java.lang.Integer)nodeIndexMap.get(iterator.next())).intValue();
                    com.soldetro.graph.TSEdge edge = graph.addEdge(nodes[nodeOfIndex[start]], nodes[nodeOfIndex[index]]);
                    edgeLengths.put(edge, new java.lang.Double(nodeWidths[index] / 2d));
                    edges.add(edge);
                    edge = graph.addEdge(nodes[nodeOfIndex[index]], nodes[nodeOfIndex[start + 1]]);
                    edgeLengths.put(edge, new java.lang.Double(nodeWidths[index] / 2d));
                    edges.add(edge);
                }
                solver.AddPairWeight(nodes[nodeOfIndex[start]], nodes[nodeOfIndex[start + 1]], weight * scale);
            }
            AddLayerEdges(solver, nodes, nodeOfIndex, graph, edgeLengths, edges, weight, fullRanks, layerFirstIndex);
        }

        /// <summary>
        /// Labels variables by the components that the given pairs connect. Within each label,
        /// every variable is bound by an equality to the label's first variable, with the
        /// difference taken from values. For example, values 3 and 7 on variables 0 and 2 sharing a
        /// label give an equality of 4 from variable 0 to variable 2, which keeps the previous
        /// solve's relative offsets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddWeightedPairs(ConstraintSolver4 solver, java.lang.Integer[] variables, int variableCount, double[] values, int[] firstPairs, int[] secondPairs, int[] labels) {
            int labelCount = ComponentLabeler.LabelComponents(variableCount, firstPairs.Length, firstPairs, secondPairs, labels);
            var firstOfLabel = new int[labelCount];
            for (int v = 0; v < variableCount; v++) {
                // firstOfLabel stores index + 1 so that 0 can mean no variable seen yet for that
                // label.
                if (firstOfLabel[labels[v]] == 0) {
                    firstOfLabel[labels[v]] = v + 1;
                }
                else {
                    solver.AddEquality(variables[firstOfLabel[labels[v]] - 1], variables[v], values[v] - values[firstOfLabel[labels[v]] - 1]);
                }
            }
        }
    }
}
