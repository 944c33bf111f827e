/*
 * Computes an integer level for each graph node of a layered drawing while honoring alignment,
 * group, separation, sequence and band constraints. ExecuteLayout gets starting levels, turns
 * fulfilled constraints into pairwise level gaps held in a PathFinder, normalizes levels, picks
 * backward edges and runs AssignLevels, whose solved values become the NodeIndexMap2 output.
 * Constraints that cannot be met are marked unfulfilled. If the drawing is wider than the allowed
 * aspect ratio, levels are folded into columns ordered by a nested ConstraintLayout4, then rows
 * are compressed and balanced. The private fields are set by ExecuteLayout and its early steps, so
 * the helpers rely on that call order.
 */
using System;

using java.lang;
using java.util;

using IKVM.Runtime;

namespace com.soldetro.common
{
    /// <summary>
    /// Layout step whose input is an IntegerHolder and whose output is the level map; ExecuteLayout
    /// overrides the base step, and everything else is private helpers plus three internal static
    /// accessors.
    /// </summary>
    public class ConstraintLayout4 : LayoutStepBase
    {
        /// <summary>
        /// Starts with no group constraints seen; ApplyGroupConstraint sets the flag, which makes
        /// ExecuteLayout run an extra mode-0 AssignLevels pass.
        /// </summary>
        public ConstraintLayout4()
            : base()
        {
            hasGroupConstraints = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Input of the current run, cast in ExecuteLayout. Its primary value picks the direction:
        /// 0 and 2 share one axis, 1 and 3 are the vertical case per IsVertical, and
        /// IsForwardDirection and IsReverseDirection compare constraint directions against it.
        /// </summary>
        private IntegerHolder settings;
        /// <summary>
        /// Node to integer level. ComputeInitialLevels creates it, NormalizeLevels and AssignLevels
        /// rewrite it, and ExecuteLayout returns it as output, so it must hold a level for every
        /// node read through it.
        /// </summary>
        private NodeIndexMap2 levelMap;
        /// <summary>
        /// Collects pairwise level gaps between nodes and helper objects; each ApplyConstraints
        /// call builds a new one sized to the node count. As the calls here use it, IsFeasible(a,
        /// b, w) asks for b to be w or more levels after a: consecutive levels use 1, same-level
        /// ties use 0 in both directions, and a false result is treated as a broken constraint.
        /// Tentative gaps are wrapped in BeginChanges followed by CommitChanges or RollbackChanges.
        /// </summary>
        private PathFinder pathFinder;
        /// <summary>
        /// Plain object that AnchorNodes links to every node with gap 0 and that SolveModel anchors
        /// at position 0, giving all solved levels a common origin.
        /// </summary>
        private object zeroNode;
        /// <summary>
        /// Largest node extent along the level axis (height when vertical, width otherwise), set by
        /// ComputeMaxNodeSize; together with minSeparation it turns drawing distances into level
        /// counts.
        /// </summary>
        private double maxNodeSize;
        /// <summary>
        /// Spacing the settings give between the largest node and itself on the same axis as
        /// maxNodeSize.
        /// </summary>
        private double minSeparation;
        /// <summary>
        /// Node to Integer order number, cleared and refilled in place by ComputeComponentIndices;
        /// members of a merged alignment share one number.
        /// </summary>
        private Map nodeToComponentIndex;
        private bool hasGroupConstraints;
        /// <summary>
        /// Column list to the anchor-graph node standing for it, replaced by each LayoutColumns
        /// call; null slots have no entry.
        /// </summary>
        private Map componentToNode;
        /// <summary>
        /// Levels that the nested layout in LayoutColumns assigns to the column nodes.
        /// </summary>
        private NodeIndexMap2 componentLevels;
        /// <summary>
        /// All graph nodes, refilled by CompressRows; BalanceRows re-sorts it before each pass and
        /// ShiftGroups walks it in that order.
        /// </summary>
        private EdgeList sortedNodes;
        /// <summary>
        /// Highest row occupancy when BalanceRows starts; no move takes a row past it.
        /// </summary>
        private int maxNodesPerRow;
        /// <summary>
        /// Node count per compressed row, indexed by the integer center Y; every move decrements
        /// the old row and increments the new one so counts stay in step with positions.
        /// </summary>
        private int[] nodesPerRow;
        /// <summary>
        /// Nodes that were not in SourceNodes when ExecuteLayout began; unlike nodes, it does not
        /// shrink when group constraints take members out.
        /// </summary>
        private Set freeNodes;
        /// <summary>
        /// Nodes whose levels are normalized and grouped; starts as the graph nodes outside
        /// SourceNodes, loses each member ApplyGroupConstraint takes, and is swapped for the whole
        /// graph only briefly during compaction in AssignLevels.
        /// </summary>
        private List nodes;

        /// <summary>
        /// These accessors return the field's current object itself; ComputeComponentIndices clears
        /// and refills nodeToComponentIndex in place, while LayoutColumns assigns new objects to
        /// the other two fields.
        /// </summary>
        internal static Map GetComponentNodes(ConstraintLayout4 layout)
        {
            return layout.componentToNode;
        }

        internal static NodeIndexMap2 GetSubLayout(ConstraintLayout4 layout)
        {
            return layout.componentLevels;
        }

        internal static Map GetNodeIndexMap(ConstraintLayout4 layout)
        {
            return layout.nodeToComponentIndex;
        }

        /// <summary>
        /// One more than the highest level among nodes, so empty levels below the top are counted;
        /// levels 0, 2, 2 give 3, and an empty nodes list gives 0.
        /// </summary>
        private int GetLevelCount()
        {
            int count = 0;
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                int level = levelMap.GetValue((com.soldetro.graph.TSNode)iterator.next());
                if (level + 1 > count)
                {
                    count = level + 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Picks a column count for folding the levels and hands it to ArrangeInColumns. The first
        /// pass takes extents along and across the levels and the highest rounded level, the second
        /// counts nodes per level, and the widest level yields an average node width. Example: 12
        /// nodes, widest level 4 nodes over 200 (width 50), cross span 300 over 3 levels (height
        /// 100), maxAspectRatio 2, aspectRatio 8, first span 700: scale = sqrt(2*12*100/50) ≈ 6.93,
        /// ratioFactor = 2, columnFactor ≈ 700/346 ≈ 2.02, columnCount = round(2.01) = 2.
        /// </summary>
        private void CompactHorizontally(double aspectRatio, double maxAspectRatio, EdgeValueLookup levels)
        {
            double firstMin = double.MaxValue;
            double firstMax = double.MinValue;
            double secondMin = double.MaxValue;
            double secondMax = double.MinValue;
            int levelCount = 0;
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                double low;
                double high;
                double crossLow;
                double crossHigh;
                // Primary values 0 and 2 take the vertical extent as the first span and the
                // horizontal extent as the cross span; other values swap the roles.
                if (settings.GetPrimaryValue() == 0 || settings.GetPrimaryValue() == 2)
                {
                    low = node.getLocalBottom();
                    high = node.getLocalTop();
                    crossLow = node.getLocalLeft();
                    crossHigh = node.getLocalRight();
                    node.setLocalCenterX(node.getLocalCenterY());
                }
                else
                {
                    low = node.getLocalLeft();
                    high = node.getLocalRight();
                    crossLow = java.lang.Math.min(secondMin, node.getLocalBottom());
                    crossHigh = java.lang.Math.max(secondMax, node.getLocalTop());
                }
                firstMin = java.lang.Math.min(firstMin, low);
                firstMax = java.lang.Math.max(firstMax, high);
                secondMin = java.lang.Math.min(secondMin, crossLow);
                secondMax = java.lang.Math.max(secondMax, crossHigh);
                // Tracks the highest rounded level; the increment after the loop turns it into a
                // level count, so levelSizes can be indexed by any rounded level.
                levelCount = java.lang.Math.max(levelCount, (int)java.lang.Math.round(levels.GetValue(node)));
            }
            levelCount++;
            int[] levelSizes = new int[levelCount];
            for (int i = 0; i < levelCount; i++)
            {
                levelSizes[i] = 0;
            }
            Iterator nodeIterator = GetGraph().nodes().iterator();
            while (nodeIterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIterator.next();
                levelSizes[(int)java.lang.Math.round(levels.GetValue(node))]++;
            }
            // The strict comparison keeps the lowest level among those tied for the most nodes.
            int widestSize = 0;
            int widestLevel = 0;
            for (int k = 0; k < levelCount; k++)
            {
                if (widestSize < levelSizes[k])
                {
                    widestSize = levelSizes[k];
                    widestLevel = k;
                }
            }
            // Horizontal span of the widest level's nodes, later divided by that level's node
            // count to get the average width per node.
            double widestMin = double.MaxValue;
            double widestMax = double.MinValue;
            Iterator iterator3 = GetGraph().nodes().iterator();
            while (iterator3.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator3.next();
                if ((int)java.lang.Math.round(levels.GetValue(node)) == widestLevel)
                {
                    widestMin = java.lang.Math.min(widestMin, node.getLocalLeft());
                    widestMax = java.lang.Math.max(widestMax, node.getLocalRight());
                }
            }
            double nodeWidth = (widestMax - widestMin) / widestSize;
            // The cross span is shared evenly among all levels, empty ones included.
            double levelHeight = (secondMax - secondMin) / levelCount;
            double scale = java.lang.Math.sqrt(maxAspectRatio * GetGraph().numberOfNodes() * levelHeight / nodeWidth);
            double ratioFactor = java.lang.Math.sqrt(aspectRatio / maxAspectRatio);
            double columnFactor = (firstMax - firstMin) / (scale * nodeWidth);
            // Averages the two estimates and rounds half up; a result of 0 puts every node into
            // slot 0 in ArrangeInColumns.
            int columnCount = (int)java.lang.Math.round((ratioFactor + columnFactor) / 2.0);
            ArrangeInColumns(columnCount, levels);
        }

        /// <summary>
        /// Evens out node counts across rows in four passes, never raising a row above
        /// maxNodesPerRow. The first two move single nodes toward the side holding most of their
        /// neighbors, to the nearest row with room; the last two repeatedly gather groups of nodes
        /// linked across the same or adjacent rows and let ShiftGroups move whole groups up, then
        /// down, until a round moves nothing. rowCount is the length of nodesPerRow as set by
        /// CompressRows.
        /// </summary>
        private void BalanceRows(int rowCount)
        {
            // The cap is the fullest row at the start; a row below it may be filled up to it but
            // never past it.
            maxNodesPerRow = 0;
            int index = 0;
            while (index < rowCount)
            {
                maxNodesPerRow = java.lang.Math.max(maxNodesPerRow, nodesPerRow[index]);
                index++;
            }
            // The sort order decides which node claims a row with room first during the downward
            // pass.
            com.soldetro.util.TSSort.sort(sortedNodes, new CenterYReverseComparator(this));
            Iterator iterator = sortedNodes.iterator();
            while (iterator.hasNext())
            {
                // lowerRow and upperRow track the nearest neighbor row at or below, and strictly
                // above, the node; their extreme start values are never used, because the majority
                // test needs a positive count on that side.
                int lowerRow = int.MinValue;
                int upperRow = int.MaxValue;
                int lowerCount = 0;
                int upperCount = 0;
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                Iterator edgeIterator = node.outAndInEdgeIterator();
                while (edgeIterator.hasNext())
                {
                    com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                    com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)edge.getOtherNode(node);
                    if (other.getLocalCenterY() <= node.getLocalCenterY())
                    {
                        lowerRow = (int)java.lang.Math.round(java.lang.Math.max((double)lowerRow, other.getLocalCenterY()));
                        lowerCount++;
                    }
                    else
                    {
                        upperRow = (int)java.lang.Math.round(java.lang.Math.min((double)upperRow, other.getLocalCenterY()));
                        upperCount++;
                    }
                }
                // Majority test: more than half of the node's degree goes to neighbors on the same
                // or a lower row. With degree 3 and two such neighbors, 4 > 3, so the node may
                // move down.
                if (lowerCount * 2 > node.degree())
                {
                    int targetRow = -1;
                    // Scans rows strictly between the nearest lower neighbor and the node and
                    // keeps the highest one under the cap, so the node moves down as little as
                    // possible. Example: node on row 5, nearest lower neighbor on row 1, rows 2
                    // and 3 have room, row 4 is full: the node goes to row 3.
                    for (int candidate = lowerRow + 1; candidate < node.getLocalCenterY(); candidate++)
                    {
                        if (nodesPerRow[candidate] < maxNodesPerRow)
                        {
                            targetRow = java.lang.Math.max(targetRow, candidate);
                        }
                    }
                    if (targetRow != -1)
                    {
                        // The old row is decremented before the move so nodesPerRow keeps matching
                        // the positions.
                        nodesPerRow[(int)java.lang.Math.round(node.getLocalCenterY())]--;
                        node.setLocalCenterY((double)targetRow);
                        nodesPerRow[targetRow]++;
                    }
                }
            }
            // Mirror pass: nodes with a majority of neighbors strictly above move up, toward their
            // nearest upper neighbor.
            com.soldetro.util.TSSort.sort(sortedNodes, new CenterYDescComparator(this));
            iterator = sortedNodes.iterator();
            while (iterator.hasNext())
            {
                int lowerRow = int.MinValue;
                int upperRow = int.MaxValue;
                int lowerCount = 0;
                int upperCount = 0;
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                Iterator edgeIterator = node.outAndInEdgeIterator();
                while (edgeIterator.hasNext())
                {
                    com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                    com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)edge.getOtherNode(node);
                    if (other.getLocalCenterY() <= node.getLocalCenterY())
                    {
                        lowerRow = (int)java.lang.Math.round(java.lang.Math.max((double)lowerRow, other.getLocalCenterY()));
                        lowerCount++;
                    }
                    else
                    {
                        upperRow = (int)java.lang.Math.round(java.lang.Math.min((double)upperRow, other.getLocalCenterY()));
                        upperCount++;
                    }
                }
                if (upperCount * 2 > node.degree())
                {
                    // Here the smallest candidate is kept, the row just above the node that still
                    // has room; int.MaxValue marks that none was found.
                    int targetRow = int.MaxValue;
                    for (int candidate = upperRow - 1; candidate > node.getLocalCenterY(); candidate--)
                    {
                        if (nodesPerRow[candidate] < maxNodesPerRow)
                        {
                            targetRow = java.lang.Math.min(targetRow, candidate);
                        }
                    }
                    if (targetRow != int.MaxValue)
                    {
                        nodesPerRow[(int)java.lang.Math.round(node.getLocalCenterY())]--;
                        node.setLocalCenterY((double)targetRow);
                        nodesPerRow[targetRow]++;
                    }
                }
            }
            // Upward group rounds repeat until ShiftGroups reports no move; groups and candidates
            // are rebuilt each round because shifts change which rows touch.
            int changed = 1;
            while (changed != 0)
            {
                com.soldetro.util.TSSort.sort(sortedNodes, new CenterYAscComparator(this));
                NodeList groups = new NodeList();
                // groupOf maps every node to its group set; ShiftGroups reads it for each node it
                // visits, so every node must land in some group.
                com.soldetro.util.TSHashMap groupOf = new com.soldetro.util.TSHashMap();
                NodeSet visited = new NodeSet();
                NodeSet candidates = new NodeSet();
                Iterator nodeIterator = sortedNodes.iterator();
                while (nodeIterator.hasNext())
                {
                    // Breadth-first search from each unvisited node builds one group: an edge
                    // joins its other end when the two rows differ by less than 1.01, which with
                    // the integer rows from CompressRows means the same or an adjacent row.
                    com.soldetro.drawing.TSDNode start = (com.soldetro.drawing.TSDNode)nodeIterator.next();
                    if (!visited.contains(start))
                    {
                        NodeSet group = new NodeSet();
                        groups.add(group);
                        NodeList queue = new NodeList();
                        queue.add(start);
                        group.add(start);
                        groupOf.put(start, group);
                        visited.add(start);
                        while (queue.size() > 0)
                        {
                            com.soldetro.drawing.TSDNode current = (com.soldetro.drawing.TSDNode)queue.get(0);
                            queue.remove(0);
                            Iterator edgeIterator = current.outAndInEdgeIterator();
                            while (edgeIterator.hasNext())
                            {
                                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                                com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)edge.getOtherNode(current);
                                if (java.lang.Math.abs(current.getLocalCenterY() - other.getLocalCenterY()) < 1.01 && !visited.contains(other))
                                {
                                    queue.add(other);
                                    group.add(other);
                                    groupOf.put(other, group);
                                    visited.add(other);
                                }
                            }
                        }
                        // Only groups whose outside neighbors mostly lie above become movable in
                        // this round.
                        if (ShouldShiftGroup(group, true))
                        {
                            candidates.add(group);
                        }
                    }
                }
                // sortedNodes is reversed after grouping, so ShiftGroups visits groups in the
                // opposite order from the grouping sort.
                java.util.Collections.reverse(sortedNodes);
                changed = (ShiftGroups(groupOf, candidates, true) ? 1 : 0);
            }
            // Downward rounds use the same grouping but mark groups whose outside neighbors mostly
            // lie below, and ShiftGroups walks sortedNodes in the grouping sort order.
            changed = 1;
            while (changed != 0)
            {
                com.soldetro.util.TSSort.sort(sortedNodes, new CenterYOrderComparator(this));
                NodeList groups = new NodeList();
                com.soldetro.util.TSHashMap groupOf = new com.soldetro.util.TSHashMap();
                NodeSet visited = new NodeSet();
                NodeSet candidates = new NodeSet();
                Iterator nodeIterator = sortedNodes.iterator();
                while (nodeIterator.hasNext())
                {
                    com.soldetro.drawing.TSDNode start = (com.soldetro.drawing.TSDNode)nodeIterator.next();
                    if (!visited.contains(start))
                    {
                        NodeSet group = new NodeSet();
                        groups.add(group);
                        NodeList queue = new NodeList();
                        queue.add(start);
                        group.add(start);
                        groupOf.put(start, group);
                        visited.add(start);
                        while (queue.size() > 0)
                        {
                            com.soldetro.drawing.TSDNode current = (com.soldetro.drawing.TSDNode)queue.get(0);
                            queue.remove(0);
                            Iterator edgeIterator = current.outAndInEdgeIterator();
                            while (edgeIterator.hasNext())
                            {
                                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                                com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)edge.getOtherNode(current);
                                if (java.lang.Math.abs(current.getLocalCenterY() - other.getLocalCenterY()) < 1.01 && !visited.contains(other))
                                {
                                    queue.add(other);
                                    group.add(other);
                                    groupOf.put(other, group);
                                    visited.add(other);
                                }
                            }
                        }
                        if (ShouldShiftGroup(group, false))
                        {
                            candidates.add(group);
                        }
                    }
                }
                visited.clear();
                changed = (ShiftGroups(groupOf, candidates, false) ? 1 : 0);
            }
        }

        /// <summary>
        /// Folds levels into column blocks. Each node's center Y becomes its rounded level, nodes
        /// are bucketed by center X, LayoutColumns orders the buckets, and the bucket at sorted
        /// index j is lifted by j*rowHeight so blocks stack without overlap before CompressRows
        /// renumbers rows. Example: columnCount 2 and X from 0 to 100: X=50 gives floor(2*50/100.1)
        /// = 0 and X=100 gives floor(1.998) = 1; the +0.1 keeps the largest X below columnCount.
        /// </summary>
        private void ArrangeInColumns(int columnCount, EdgeValueLookup levels)
        {
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                // Center Y holds the rounded level from here on, and the next loop reads it to
                // size rowHeight.
                node.setLocalCenterY((double)(int)java.lang.Math.round(levels.GetValue(node)));
            }
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double rowHeight = 0.0;
            Iterator nodeIterator = GetGraph().nodes().iterator();
            while (nodeIterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIterator.next();
                double centerX = node.getLocalCenterX();
                double centerY = node.getLocalCenterY();
                minX = java.lang.Math.min(minX, centerX);
                maxX = java.lang.Math.max(maxX, centerX);
                rowHeight = java.lang.Math.max(rowHeight, centerY);
            }
            // rowHeight ends as the highest level plus one, the number of rows one column block
            // spans.
            rowHeight = rowHeight + 1.0;
            NodeList columns = new NodeList();
            // One slot more than columnCount; with a positive columnCount the last slot never
            // receives a node and stays null, which LayoutColumns and the loop below both allow.
            for (int i = 0; i <= columnCount; i++)
            {
                columns.add(null);
            }
            Iterator iterator3 = GetGraph().nodes().iterator();
            while (iterator3.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator3.next();
                double centerX = node.getLocalCenterX();
                int column = ByteCodeHelper.d2i(java.lang.Math.floor((double)columnCount * (centerX - minX) / (maxX - minX + 0.1)));
                if (columns.get(column) == null)
                {
                    columns.set(column, new NodeList());
                }
                ((List)columns.get(column)).add(node);
            }
            // LayoutColumns sorts the list in place, so j below is a bucket's position in that
            // order, not its X bucket number.
            LayoutColumns(columns);
            for (int j = 0; j < columns.size(); j++)
            {
                if (columns.get(j) != null)
                {
                    Iterator columnIterator = ((List)columns.get(j)).iterator();
                    while (columnIterator.hasNext())
                    {
                        com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)columnIterator.next();
                        // Stacks the blocks: a node on level 2 in the bucket at sorted index 1
                        // with rowHeight 4 ends on row 1*4 + 2 = 6.
                        node.setLocalCenterY((double)j * rowHeight + node.getLocalCenterY());
                    }
                }
            }
            // CompressRows then renumbers these stacked rows densely and passes them to
            // BalanceRows.
            CompressRows();
        }

        /// <summary>
        /// Rechecks group constraints against solved levels. For each fulfilled group constraint it
        /// buckets members by rounded level and, in one change set, links the first member of each
        /// pair of consecutive used levels with -1 in both directions, then gives every member gap
        /// 0 from the first level's representative and gap 0 to the last level's representative.
        /// Any failure rolls the set back and marks the constraint unfulfilled; otherwise the set
        /// is committed.
        /// </summary>
        private void CheckGroupConstraints(EdgeValueLookup levels)
        {
            int levelCount = 0;
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                object node = iterator.next();
                int level = (int)java.lang.Math.round(levels.GetValue(node));
                levelCount = java.lang.Math.max(levelCount, level);
            }
            levelCount++;
            // usedLevels is shared by all constraints and overwritten from index 0 each time; only
            // the first usedCount entries belong to the current constraint.
            int[] usedLevels = new int[levelCount];
            Iterator edgeListIterator = GetEdgeList().iterator();
            while (edgeListIterator.hasNext())
            {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)edgeListIterator.next();
                if (constraint.isFulfilled())
                {
                    if (constraint is com.soldetro.service.layout.TSClosedGroupConstraint || constraint is com.soldetro.service.layout.TSOpenGroupConstraint)
                    {
                        List nodeList = ((com.soldetro.service.layout.TSNodeListConstraint)constraint).getNodeList();
                        int usedCount = 0;
                        NodeList[] byLevel = new NodeList[levelCount];
                        Iterator nodeListIterator = nodeList.iterator();
                        while (nodeListIterator.hasNext())
                        {
                            object member = nodeListIterator.next();
                            int level = (int)java.lang.Math.round(levels.GetValue(member));
                            // The first member met on a level starts that level's bucket and
                            // records the level once; further members on it only join the bucket.
                            if (byLevel[level] == null)
                            {
                                byLevel[level] = new NodeList();
                                usedLevels[usedCount] = level;
                                usedCount++;
                            }
                            byLevel[level].add(member);
                        }
                        // TSQuickSort receives the count and the array before usedLevels is read
                        // in index order as consecutive levels.
                        com.soldetro.service.layout.TSQuickSort quickSort = new com.soldetro.service.layout.TSQuickSort();
                        quickSort.sort(usedCount, usedLevels);
                        pathFinder.BeginChanges();
                        bool failed = false;
                        // Both directions are checked for each pair, and the loop stops after the
                        // first pair that fails.
                        for (int j = 0; !failed && j < usedCount - 1; j++)
                        {
                            object first = byLevel[usedLevels[j]].get(0);
                            object second = byLevel[usedLevels[j + 1]].get(0);
                            if (!pathFinder.IsFeasible(first, second, -1.0))
                            {
                                failed = true;
                            }
                            if (!pathFinder.IsFeasible(second, first, -1.0))
                            {
                                failed = true;
                            }
                        }
                        object firstNode = byLevel[usedLevels[0]].get(0);
                        object lastNode = byLevel[usedLevels[usedCount - 1]].get(0);
                        for (int k = 0; !failed && k < usedCount; k++)
                        {
                            Iterator iterator4 = byLevel[usedLevels[k]].iterator();
                            while (!failed && iterator4.hasNext())
                            {
                                object member = iterator4.next();
                                if (!pathFinder.IsFeasible(firstNode, member, 0.0))
                                {
                                    failed = true;
                                }
                                if (!pathFinder.IsFeasible(member, lastNode, 0.0))
                                {
                                    failed = true;
                                }
                            }
                        }
                        if (failed)
                        {
                            pathFinder.RollbackChanges();
                            constraint.setFulfilled(false);
                        }
                        else
                        {
                            pathFinder.CommitChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns pathFinder's gaps plus the caller's terms into solved positions. Cost edges become
        /// separations, zeroNode is anchored at 0, each object starts at pathFinder.GetCost, and a
        /// BaselineAdjuster runs one step with step size 0.001 on a model flagged as converged. The
        /// model passed in already holds the caller's AddDifference, AddPairWeight or
        /// AddSquaredTerm terms; callers read the output per node through GetValue and round it.
        /// </summary>
        private EdgeValueLookup SolveModel(AnchoredModel model)
        {
            Iterator iterator = pathFinder.GetCostEdges().iterator();
            while (iterator.hasNext())
            {
                WeightedPair pair = (WeightedPair)iterator.next();
                model.AddSeparation(pair.GetFirst(), pair.GetSecond(), pair.GetWeight());
            }
            model.AddAnchorTerm(zeroNode, 0.0);
            Iterator nodeObjectIterator = pathFinder.GetNodeObjects().iterator();
            while (nodeObjectIterator.hasNext())
            {
                object member = nodeObjectIterator.next();
                model.SetPosition(member, pathFinder.GetCost(member));
            }
            model.SetConverged(true);
            model.SetStepSize(0.001);
            BaselineAdjuster solver = new BaselineAdjuster();
            solver.Initialize(model);
            solver.RunStep();
            return (EdgeValueLookup)solver.GetOutput();
        }

        /// <summary>
        /// Alignments for which IsLevelOrientation is false need all members on one level, and
        /// failure marks them unfulfilled; level-oriented alignments are handled later by
        /// ApplyInLevelAlignment, after ComputeComponentIndices.
        /// </summary>
        private void ApplyAlignmentConstraint(com.soldetro.service.layout.TSAlignmentConstraint constraint)
        {
            if (!IsLevelOrientation(constraint) && !TryPlaceInSameLevel(constraint.getNodeList()))
            {
                constraint.setFulfilled(false);
            }
        }

        /// <summary>
        /// Only bands for which IsLevelOrientation is false are handled. The distance becomes
        /// floor((distance + minSeparation) / (maxNodeSize + minSeparation)) levels, at least 1.
        /// Example: distance 100, separation 20, size 40 give floor(120/60) = 2 levels; distance 10
        /// gives floor(30/60) = 0, raised to 1.
        /// </summary>
        private void ApplyBandConstraint(com.soldetro.service.layout.TSBandFloatingRegionConstraint constraint)
        {
            if (!IsLevelOrientation(constraint))
            {
                double distance = constraint.getDistance();
                int levelCount = ByteCodeHelper.d2i(java.lang.Math.floor((distance + minSeparation) / (maxNodeSize + minSeparation)));
                if (levelCount == 0)
                {
                    levelCount = 1;
                }
                if (!TryPlaceWithinLevels(constraint.getNodeList(), levelCount))
                {
                    constraint.setFulfilled(false);
                }
            }
        }

        /// <summary>
        /// True when the constraint's direction equals the primary value, for values 0 to 3; a
        /// value matching neither this nor IsReverseDirection makes separation and sequence
        /// constraints add nothing while staying fulfilled.
        /// </summary>
        private bool IsForwardDirection(com.soldetro.service.layout.TSHasDirectionConstraint constraint)
        {
            int direction = settings.GetPrimaryValue();
            return (direction == 0 && constraint.getDirection() == 0)
                || (direction == 2 && constraint.getDirection() == 2)
                || (direction == 3 && constraint.getDirection() == 3)
                || (direction == 1 && constraint.getDirection() == 1);
        }

        /// <summary>
        /// A constraint counts as level-oriented when its orientation is 0 in the vertical case
        /// (primary 1 or 3) and 1 otherwise.
        /// </summary>
        private bool IsLevelOrientation(com.soldetro.service.layout.TSHasOrientationConstraint constraint)
        {
            bool result;
            if (IsVertical())
            {
                result = constraint.getOrientation() == 0;
            }
            else
            {
                result = constraint.getOrientation() == 1;
            }
            return result;
        }

        /// <summary>
        /// Members still in freeNodes leave nodes and join settings.SourceNodes, so NormalizeLevels
        /// and AddLevelConstraints, which iterate nodes, skip them afterwards. Members are grouped
        /// by current level in a TreeMap, which yields ascending levels; each level's members are
        /// tied to its first member with gap 0 both ways, and the first members of consecutive
        /// present levels are chained with gap 1. IsFeasible results are ignored here;
        /// CheckGroupConstraints tests feasibility later. freeNodes is not changed, so a node
        /// listed in two group constraints is handled in both.
        /// </summary>
        private void ApplyGroupConstraint(com.soldetro.service.layout.TSNodeListConstraint constraint)
        {
            hasGroupConstraints = true;
            List nodeList = constraint.getNodeList();
            TreeMap levelGroups = new TreeMap();
            Iterator iterator = nodeList.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                if (freeNodes.contains(node))
                {
                    nodes.remove(node);
                    settings.SourceNodes().add(node);
                    Integer level = new Integer(levelMap.GetValue(node));
                    List group = (List)levelGroups.get(level);
                    if (group == null)
                    {
                        group = new NodeList();
                        levelGroups.put(level, group);
                    }
                    group.add(node);
                }
            }
            com.soldetro.graph.TSNode previous = null;
            Iterator levelGroupIterator = levelGroups.values().iterator();
            while (levelGroupIterator.hasNext())
            {
                List list = (List)levelGroupIterator.next();
                Iterator listIterator = list.iterator();
                com.soldetro.graph.TSNode first = (com.soldetro.graph.TSNode)listIterator.next();
                while (listIterator.hasNext())
                {
                    com.soldetro.graph.TSNode other = (com.soldetro.graph.TSNode)listIterator.next();
                    pathFinder.IsFeasible(first, other, 0.0);
                    pathFinder.IsFeasible(other, first, 0.0);
                }
                if (previous != null)
                {
                    pathFinder.IsFeasible(previous, first, 1.0);
                }
                previous = first;
            }
        }

        private void ApplySeparationConstraint(com.soldetro.service.layout.TSSeparationConstraint constraint)
        {
            // Turns the spacing into a level gap: ceil((spacing - minSeparation) / (maxNodeSize +
            // minSeparation)) + 1. Example: spacing 100, separation 20, size 40 give ceil(80/60) +
            // 1 = 3; spacing 20 gives ceil(0) + 1 = 1.
            int levelGap = ByteCodeHelper.d2i(java.lang.Math.ceil((constraint.getSpacing() - minSeparation) / (maxNodeSize + minSeparation))) + 1;
            bool satisfied = true;
            // Forward direction puts the first list before the second and reverse direction swaps
            // them; any other direction leaves satisfied true.
            if (IsForwardDirection(constraint))
            {
                satisfied = TrySeparateLevels(constraint.getFirstNodeList(), constraint.getSecondNodeList(), levelGap);
            }
            else if (IsReverseDirection(constraint))
            {
                satisfied = TrySeparateLevels(constraint.getSecondNodeList(), constraint.getFirstNodeList(), levelGap);
            }
            if (!satisfied)
            {
                constraint.setFulfilled(false);
            }
        }

        /// <summary>
        /// Chains the members in list order, each levelGap or more after the one before, with the
        /// same gap formula as separation constraints. Reverse direction walks the list backwards;
        /// lists with fewer than two members and unmatched directions add nothing. The chain runs
        /// in one change set and stops at the first failing link, marking the constraint
        /// unfulfilled.
        /// </summary>
        private void ApplySequenceConstraint(com.soldetro.service.layout.TSSequenceConstraint constraint)
        {
            int levelGap = ByteCodeHelper.d2i(java.lang.Math.ceil((constraint.getSpacing() - minSeparation) / (maxNodeSize + minSeparation))) + 1;
            if (IsForwardDirection(constraint) || IsReverseDirection(constraint))
            {
                // The reverse below works on this copy, leaving the constraint's own list in its
                // order.
                com.soldetro.util.TSArrayList ordered = new com.soldetro.util.TSArrayList((java.util.Collection)constraint.getNodeList());
                if (IsReverseDirection(constraint))
                {
                    java.util.Collections.reverse(ordered);
                }
                if (ordered.size() >= 2)
                {
                    pathFinder.BeginChanges();
                    Iterator iterator = ordered.iterator();
                    com.soldetro.graph.TSNode previous = (com.soldetro.graph.TSNode)iterator.next();
                    bool failed = false;
                    while (!failed && iterator.hasNext())
                    {
                        com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                        if (!pathFinder.IsFeasible(previous, node, (double)levelGap))
                        {
                            pathFinder.RollbackChanges();
                            failed = true;
                            constraint.setFulfilled(false);
                        }
                        previous = node;
                    }
                    pathFinder.CommitChanges();
                }
            }
        }

        /// <summary>
        /// Dispatches on runtime type; the first matching test wins, and constraints of any other
        /// type are ignored. ApplyConstraints calls it only for constraints that are still
        /// fulfilled.
        /// </summary>
        private void ApplyConstraint(object constraint)
        {
            if (constraint is com.soldetro.service.layout.TSAlignmentConstraint)
            {
                ApplyAlignmentConstraint((com.soldetro.service.layout.TSAlignmentConstraint)constraint);
            }
            else if (constraint is com.soldetro.service.layout.TSClosedGroupConstraint || constraint is com.soldetro.service.layout.TSOpenGroupConstraint)
            {
                ApplyGroupConstraint((com.soldetro.service.layout.TSNodeListConstraint)constraint);
            }
            else if (constraint is com.soldetro.service.layout.TSSeparationConstraint)
            {
                ApplySeparationConstraint((com.soldetro.service.layout.TSSeparationConstraint)constraint);
            }
            else if (constraint is com.soldetro.service.layout.TSSequenceConstraint)
            {
                ApplySequenceConstraint((com.soldetro.service.layout.TSSequenceConstraint)constraint);
            }
            else if (constraint is com.soldetro.service.layout.TSBandFloatingRegionConstraint)
            {
                ApplyBandConstraint((com.soldetro.service.layout.TSBandFloatingRegionConstraint)constraint);
            }
        }

        /// <summary>
        /// A band of one level: every member must share a level.
        /// </summary>
        private bool TryPlaceInSameLevel(List nodeList)
        {
            return TryPlaceWithinLevels(nodeList, 1);
        }

        /// <summary>
        /// Bounds all members to a span of levelCount levels through a fresh anchor object. Each
        /// member gets gap 0 from the anchor, then gap -(levelCount - 1) back to it, so each lies
        /// from 0 to levelCount - 1 levels after the anchor; with levelCount 3 the back gap is -2.
        /// The first loop's results are ignored; the second stops at the first failure, rolls back
        /// and returns false.
        /// </summary>
        private bool TryPlaceWithinLevels(List nodeList, int levelCount)
        {
            pathFinder.BeginChanges();
            object anchor = new java.lang.Object();
            Iterator iterator = nodeList.iterator();
            while (iterator.hasNext())
            {
                pathFinder.IsFeasible(anchor, iterator.next(), 0.0);
            }
            bool feasible = true;
            Iterator nodeListIterator = nodeList.iterator();
            while (feasible && nodeListIterator.hasNext())
            {
                if (!pathFinder.IsFeasible(nodeListIterator.next(), anchor, (double)(-(levelCount - 1))))
                {
                    feasible = false;
                    pathFinder.RollbackChanges();
                }
            }
            pathFinder.CommitChanges();
            return feasible;
        }

        /// <summary>
        /// Puts every member of secondList levelGap or more levels after every member of firstList
        /// through one divider object: firstList members get gap 0 to the divider and the divider
        /// gets levelGap to each secondList member, so the gap count is the sum of the list sizes
        /// rather than their product; 3 and 4 members need 7 gaps instead of 12. The first loop's
        /// results are ignored; the second stops at the first failure.
        /// </summary>
        private bool TrySeparateLevels(List firstList, List secondList, int levelGap)
        {
            pathFinder.BeginChanges();
            object divider = new java.lang.Object();
            Iterator iterator = firstList.iterator();
            while (iterator.hasNext())
            {
                pathFinder.IsFeasible(iterator.next(), divider, 0.0);
            }
            bool feasible = true;
            Iterator secondListIterator = secondList.iterator();
            while (feasible && secondListIterator.hasNext())
            {
                if (!pathFinder.IsFeasible(divider, secondListIterator.next(), (double)levelGap))
                {
                    feasible = false;
                    pathFinder.RollbackChanges();
                }
            }
            pathFinder.CommitChanges();
            return feasible;
        }

        /// <summary>
        /// Shifts movable groups by whole rows in one direction. For each unvisited node's group it
        /// counts members per row; for a movable group it takes the largest shift that stays one
        /// row short of the nearest outside neighbor in that direction and inside rows 0 to
        /// nodesPerRow.Length - 1, then tries shifts from there down to 1 and takes the first where
        /// every target row stays within maxNodesPerRow. Returns whether any group moved, which
        /// drives the repeat loops in BalanceRows.
        /// </summary>
        private bool ShiftGroups(Map groupOf, Set movableGroups, bool upward)
        {
            bool moved = false;
            NodeSet visited = new NodeSet();
            Iterator iterator = sortedNodes.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                com.soldetro.util.TSHashMap rowCounts = new com.soldetro.util.TSHashMap();
                if (!visited.contains(node))
                {
                    Set group = (Set)groupOf.get(node);
                    Iterator groupIterator = group.iterator();
                    while (groupIterator.hasNext())
                    {
                        com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode)groupIterator.next();
                        visited.add(member);
                        // rowCounts maps each row to how many group members sit on it; it is
                        // created for every node but filled only for a node whose group has not
                        // been visited.
                        int row = (int)java.lang.StrictMath.round(member.getLocalCenterY());
                        if (rowCounts.get(new Integer(row)) == null)
                        {
                            rowCounts.put(new Integer(row), new Integer(0));
                        }
                        int count = ((Integer)rowCounts.get(new Integer(row))).intValue();
                        rowCounts.put(new Integer(row), new Integer(count + 1));
                    }
                    if (movableGroups.contains(group))
                    {
                        int maxShift = int.MaxValue;
                        Iterator memberIterator = group.iterator();
                        while (memberIterator.hasNext())
                        {
                            com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode)memberIterator.next();
                            Iterator edgeIterator = member.outAndInEdgeIterator();
                            while (edgeIterator.hasNext())
                            {
                                com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDEdge)edgeIterator.next()).getOtherNode(member);
                                if (!group.contains(other))
                                {
                                    // The 0.1 margin ignores neighbors on the same row, so only
                                    // neighbors strictly in the shift direction limit the shift;
                                    // with none, maxShift stays near int.MaxValue until the row
                                    // bounds below clamp it.
                                    if (member.getLocalCenterY() + 0.1 < other.getLocalCenterY() && upward)
                                    {
                                        maxShift = java.lang.StrictMath.min(maxShift, (int)java.lang.StrictMath.round(other.getLocalCenterY() - member.getLocalCenterY()));
                                    }
                                    else if (member.getLocalCenterY() > other.getLocalCenterY() + 0.1 && !upward)
                                    {
                                        maxShift = java.lang.StrictMath.min(maxShift, (int)java.lang.StrictMath.round(member.getLocalCenterY() - other.getLocalCenterY()));
                                    }
                                }
                            }
                        }
                        // Subtracting one keeps the group a row short of its nearest outside
                        // neighbor. Example: members on row 3, neighbor on row 6, upward: 3
                        // becomes 2, so the group can reach row 5 at most.
                        maxShift--;
                        memberIterator = group.iterator();
                        while (memberIterator.hasNext())
                        {
                            com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode)memberIterator.next();
                            if (upward)
                            {
                                // Upward shifts are capped so the highest member reaches the last
                                // row at most; downward shifts so the lowest member reaches row 0
                                // at most.
                                maxShift = java.lang.StrictMath.min(maxShift, (int)java.lang.StrictMath.round(nodesPerRow.Length - 1 - member.getLocalCenterY()));
                            }
                            else
                            {
                                maxShift = java.lang.StrictMath.min(maxShift, (int)java.lang.StrictMath.round(member.getLocalCenterY()));
                            }
                        }
                        bool found = false;
                        int shift = maxShift;
                        // When maxShift is 0 or less no shift is tried and the group stays where
                        // it is.
                        while (shift > 0 && !found)
                        {
                            bool fits = true;
                            Iterator rowIterator = rowCounts.keySet().iterator();
                            while (fits && rowIterator.hasNext())
                            {
                                int row = ((Integer)rowIterator.next()).intValue();
                                int count = ((Integer)rowCounts.get(new Integer(row))).intValue();
                                int targetRow;
                                if (upward)
                                {
                                    targetRow = row + shift;
                                }
                                else
                                {
                                    targetRow = row - shift;
                                }
                                int targetCount = 0;
                                if (rowCounts.get(new Integer(targetRow)) != null)
                                {
                                    targetCount = ((Integer)rowCounts.get(new Integer(targetRow))).intValue();
                                }
                                // Group members already on the target row leave it too, so they
                                // are subtracted before the incoming count is added. Example:
                                // target row holds 4 nodes, 1 of them from the group, 2 members
                                // arrive, cap 5: 4 - 1 + 2 = 5 fits.
                                if (nodesPerRow[targetRow] - targetCount + count > maxNodesPerRow)
                                {
                                    fits = false;
                                }
                            }
                            if (fits)
                            {
                                found = true;
                            }
                            // The decrement also runs after a fit, so the shift++ below restores
                            // the value that fitted.
                            shift--;
                        }
                        if (found)
                        {
                            shift++;
                            moved = true;
                            Iterator moveIterator = group.iterator();
                            while (moveIterator.hasNext())
                            {
                                com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode)moveIterator.next();
                                int row = (int)java.lang.StrictMath.round(member.getLocalCenterY());
                                nodesPerRow[row]--;
                                int targetRow;
                                if (upward)
                                {
                                    targetRow = row + shift;
                                }
                                else
                                {
                                    targetRow = row - shift;
                                }
                                member.setLocalCenterY((double)targetRow);
                                nodesPerRow[targetRow]++;
                            }
                        }
                    }
                }
            }
            return moved;
        }

        /// <summary>
        /// Votes on which way a group should move from its edges to outside nodes. An edge counts
        /// as below when the member sits more than 0.1 rows above the neighbor and as above
        /// otherwise, so same-row neighbors count as above. Upward needs aboveCount at least
        /// belowCount and above 0; downward needs aboveCount at most belowCount and belowCount
        /// above 0. Example: 2 above and 1 below give upward true, downward false; 1 and 1 give
        /// true for both.
        /// </summary>
        private bool ShouldShiftGroup(Set group, bool upward)
        {
            bool result = false;
            int belowCount = 0;
            int aboveCount = 0;
            Iterator iterator = group.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                Iterator edgeIterator = node.outAndInEdgeIterator();
                while (edgeIterator.hasNext())
                {
                    com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                    com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode)edge.getOtherNode(node);
                    if (!group.contains(other))
                    {
                        if (node.getLocalCenterY() > other.getLocalCenterY() + 0.1)
                        {
                            belowCount++;
                        }
                        else
                        {
                            aboveCount++;
                        }
                    }
                }
            }
            if (aboveCount >= belowCount && upward && aboveCount > 0)
            {
                result = true;
            }
            else if (aboveCount <= belowCount && !upward && belowCount > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Places the members of a level-oriented alignment one level apart. After sorting with
        /// IntegerValueComparator, each node is inserted into placed by trying positions from the
        /// end backwards inside its own change set: a position is taken when gap 1 from the
        /// predecessor and gap 1 to the successor both hold; otherwise the predecessor is copied
        /// one slot right and that attempt is rolled back. If some node fits nowhere, the outer set
        /// is rolled back and the constraint marked unfulfilled.
        /// </summary>
        private void ApplyInLevelAlignment(com.soldetro.service.layout.TSAlignmentConstraint constraint)
        {
            com.soldetro.util.TSArrayList ordered = new com.soldetro.util.TSArrayList((java.util.Collection)constraint.getNodeList());
            com.soldetro.util.TSSort.sort(ordered, new IntegerValueComparator(this));
            com.soldetro.drawing.TSDNode[] placed = new com.soldetro.drawing.TSDNode[ordered.size()];
            pathFinder.BeginChanges();
            bool failed = false;
            int placedCount = 0;
            Iterator iterator = ordered.iterator();
            // failed starts true for each node and is cleared once a position works, so the loop
            // stops at the first node that fits nowhere.
            while (!failed && iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                failed = true;
                pathFinder.BeginChanges();
                for (int position = placedCount; position >= 0 && failed; position--)
                {
                    com.soldetro.drawing.TSDNode previous = null;
                    com.soldetro.drawing.TSDNode next = null;
                    if (position > 0)
                    {
                        previous = placed[position - 1];
                    }
                    if (position < placedCount)
                    {
                        next = placed[position + 1];
                    }
                    if ((previous == null || pathFinder.IsFeasible(previous, node, 1.0)) && (next == null || pathFinder.IsFeasible(node, next, 1.0)))
                    {
                        placed[position] = node;
                        failed = false;
                    }
                    else
                    {
                        placed[position] = previous;
                        pathFinder.RollbackChanges();
                    }
                }
                pathFinder.CommitChanges();
                placedCount++;
            }
            if (failed)
            {
                pathFinder.RollbackChanges();
                constraint.setFulfilled(false);
            }
            pathFinder.CommitChanges();
        }

        /// <summary>
        /// Reverse pairs are 0 with 2 and 1 with 3, the opposite value on the same axis.
        /// </summary>
        private bool IsReverseDirection(com.soldetro.service.layout.TSHasDirectionConstraint constraint)
        {
            int direction = settings.GetPrimaryValue();
            return (direction == 0 && constraint.getDirection() == 2)
                || (direction == 2 && constraint.getDirection() == 0)
                || (direction == 3 && constraint.getDirection() == 1)
                || (direction == 1 && constraint.getDirection() == 3);
        }

        /// <summary>
        /// Returns the member lists per level in ascending level order, as the TreeMap sorts its
        /// Integer keys; levels without members get no list, so list positions are not level
        /// numbers. Example: a and b on level 0 and c on level 3 give [[a, b], [c]].
        /// </summary>
        private List GroupByLevel(List nodeList)
        {
            TreeMap levelGroups = new TreeMap();
            Iterator iterator = nodeList.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                Integer level = new Integer(levelMap.GetValue(node));
                List group = (List)levelGroups.get(level);
                if (group == null)
                {
                    group = new NodeList();
                    levelGroups.put(level, group);
                }
                group.add(node);
            }
            return new com.soldetro.util.TSArrayList(levelGroups.values());
        }

        /// <summary>
        /// Solves levels from the graph's edges. The given edges are tried first, then the rest;
        /// each edge first asks for its target one level after its source, then the reverse, and is
        /// dropped if neither holds. An AnchoredModel with one difference term per kept edge is
        /// solved. Mode 0 only rechecks group constraints and renormalizes; any other mode writes
        /// levelMap, folding levels into columns when the aspect ratio exceeds its limit. The
        /// caller's list is changed in place.
        /// </summary>
        private void AssignLevels(List edges, int mode)
        {
            // The NodeSet gives fast membership tests, so an edge already in the list is not
            // appended a second time.
            NodeSet knownEdges = new NodeSet(edges);
            Iterator iterator = GetGraph().edges().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
                if (!knownEdges.contains(edge))
                {
                    edges.add(edge);
                }
            }
            NodeList reversedEdges = new NodeList();
            Iterator iterator2 = edges.iterator();
            while (iterator2.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator2.next();
                // An edge refused in its own direction moves to reversedEdges through the
                // iterator, so the list can shrink while it is walked.
                if (!pathFinder.IsFeasible(edge.getSourceNode(), edge.getTargetNode(), 1.0))
                {
                    iterator2.remove();
                    reversedEdges.add(edge);
                }
            }
            iterator2 = reversedEdges.iterator();
            while (iterator2.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator2.next();
                // An edge refused in both directions leaves both lists and adds no model term.
                if (!pathFinder.IsFeasible(edge.getTargetNode(), edge.getSourceNode(), 1.0))
                {
                    iterator2.remove();
                }
            }
            // InitializeClass2 runs before every AnchoredModel construction in this class.
            AnchoredModel.InitializeClass2();
            AnchoredModel model = new AnchoredModel(pathFinder.GetNodeObjects().size());
            Iterator iterator3 = edges.iterator();
            while (iterator3.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator3.next();
                model.AddDifference(edge.getSourceNode(), edge.getTargetNode(), 1.0);
            }
            iterator3 = reversedEdges.iterator();
            while (iterator3.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator3.next();
                model.AddDifference(edge.getTargetNode(), edge.getSourceNode(), 1.0);
            }
            EdgeValueLookup levels = SolveModel(model);
            // Mode 0 discards the latest change set, checks group constraints against the solved
            // levels and renormalizes; the solved values themselves are not written to levelMap
            // here.
            if (mode == 0)
            {
                pathFinder.RollbackChanges();
                CheckGroupConstraints(levels);
                NormalizeLevels();
            }
            else
            {
                // The limit comes from settings.Padding(); for primary 0 and 2 a positive limit is
                // inverted to match GetAspectRatio, which inverts its ratio there as well. A limit
                // of 0 means no folding. Example: Padding 4 with primary 0 gives a limit of 0.25.
                double aspectRatio = GetAspectRatio();
                double maxAspectRatio = settings.Padding();
                if (settings.GetPrimaryValue() == 0 || settings.GetPrimaryValue() == 2)
                {
                    if (maxAspectRatio > 0.0)
                    {
                        maxAspectRatio = 1.0 / maxAspectRatio;
                    }
                }
                // Within the limit, the rounded solved values go straight into levelMap for every
                // graph node.
                if (maxAspectRatio == 0.0 || aspectRatio <= maxAspectRatio)
                {
                    Iterator nodeIterator = GetGraph().nodes().iterator();
                    while (nodeIterator.hasNext())
                    {
                        com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
                        levelMap.SetValue(node, (int)java.lang.Math.round(levels.GetValue(node)));
                    }
                }
                else
                {
                    // Folding path: CompactHorizontally leaves rows in center Y and levelMap takes
                    // them; then the gaps are rebuilt: NormalizeLevels runs over all graph nodes
                    // by swapping nodes temporarily, every kept edge is re-added in whichever
                    // direction holds, and a model with one squared term per node at its rounded
                    // row is solved and rounded into levelMap.
                    GetGraph().setAttribute("horizontalCompaction", java.lang.Boolean.TRUE);
                    CompactHorizontally(aspectRatio, maxAspectRatio, levels);
                    Iterator iterator5 = GetGraph().nodes().iterator();
                    while (iterator5.hasNext())
                    {
                        com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator5.next();
                        levelMap.SetValue(node, (int)java.lang.Math.round(node.getLocalCenterY()));
                    }
                    pathFinder.RollbackChanges();
                    // nodes is swapped for the whole graph only for this NormalizeLevels call and
                    // restored right after, since the other steps expect nodes without the source
                    // nodes.
                    List savedNodes = nodes;
                    nodes = GetGraph().nodes();
                    NormalizeLevels();
                    nodes = savedNodes;
                    pathFinder.RollbackChanges();
                    NodeList allEdges = new NodeList(edges);
                    allEdges.addAll((java.util.Collection)reversedEdges);
                    Iterator allEdgeIterator = allEdges.iterator();
                    while (allEdgeIterator.hasNext())
                    {
                        com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)allEdgeIterator.next();
                        // Results are ignored; each edge simply gets the first direction that
                        // holds, as in the first pass.
                        if (!pathFinder.IsFeasible(edge.getSourceNode(), edge.getTargetNode(), 1.0))
                        {
                            pathFinder.IsFeasible(edge.getTargetNode(), edge.getSourceNode(), 1.0);
                        }
                    }
                    AnchoredModel.InitializeClass2();
                    AnchoredModel rowModel = new AnchoredModel(pathFinder.GetNodeObjects().size());
                    Iterator iterator7 = GetGraph().nodes().iterator();
                    while (iterator7.hasNext())
                    {
                        com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator7.next();
                        rowModel.AddSquaredTerm(node, (double)(int)java.lang.Math.round(node.getLocalCenterY()), 1.0);
                    }
                    levels = SolveModel(rowModel);
                    iterator7 = GetGraph().nodes().iterator();
                    while (iterator7.hasNext())
                    {
                        com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator7.next();
                        // Adding 0.01 before rounding tips values just under a half upward: 1.495
                        // becomes 1.505 and rounds to 2 instead of 1.
                        levelMap.SetValue(node, (int)java.lang.Math.round(0.01 + levels.GetValue(node)));
                    }
                }
            }
        }

        /// <summary>
        /// Orders the column buckets by laying them out as a graph. A fresh anchor graph, with
        /// events, geometry notices and bounds updates switched off, gets one node per slot; each
        /// graph edge between nodes in different buckets adds an edge between their bucket nodes,
        /// repeated per crossing edge. A nested ConstraintLayout4 with no source nodes and the same
        /// spacing computes levels for these nodes into componentLevels, and the slot list is
        /// sorted with NodeValueComparator only after componentToNode and componentLevels are both
        /// set.
        /// </summary>
        private void LayoutColumns(List columns)
        {
            com.soldetro.drawing.TSDGraphManager graphManager = new com.soldetro.drawing.TSDGraphManager();
            com.soldetro.drawing.TSDGraph anchorGraph = graphManager.getAnchorGraph();
            anchorGraph.setGeometryChangeNotified(false);
            ((com.soldetro.util.events.TSBaseEventManager)graphManager.getEventManager()).setFireEvents(false);
            graphManager.setBoundsUpdatingEnabled(false);
            componentToNode = new com.soldetro.util.TSHashMap();
            com.soldetro.util.TSHashMap nodeToColumn = new com.soldetro.util.TSHashMap();
            Iterator iterator = columns.iterator();
            while (iterator.hasNext())
            {
                List column = (List)iterator.next();
                // Null slots still get a node, but only filled buckets enter componentToNode and
                // nodeToColumn.
                com.soldetro.drawing.TSDNode columnNode = (com.soldetro.drawing.TSDNode)anchorGraph.addNode();
                if (column != null)
                {
                    componentToNode.put(column, columnNode);
                    Iterator columnIterator = column.iterator();
                    while (columnIterator.hasNext())
                    {
                        com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)columnIterator.next();
                        nodeToColumn.put(node, columnNode);
                    }
                }
            }
            Iterator edgeIterator = GetGraph().edges().iterator();
            while (edgeIterator.hasNext())
            {
                com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
                com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode)edge.getSourceNode();
                com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode)edge.getTargetNode();
                com.soldetro.drawing.TSDNode sourceColumn = (com.soldetro.drawing.TSDNode)nodeToColumn.get(source);
                com.soldetro.drawing.TSDNode targetColumn = (com.soldetro.drawing.TSDNode)nodeToColumn.get(target);
                // Edges inside one bucket add nothing, so the anchor graph gets no self loops from
                // them.
                if (sourceColumn != targetColumn)
                {
                    anchorGraph.addEdge(sourceColumn, targetColumn);
                }
            }
            ConstraintLayout4 columnLayout = new ConstraintLayout4();
            IntegerHolder columnSettings = new IntegerHolder();
            columnSettings.Graph(anchorGraph);
            columnSettings.SetNodeList(new NodeList());
            columnSettings.SetSpacing(settings.GetSpacing());
            columnLayout.Initialize(columnSettings);
            columnLayout.RunStep();
            componentLevels = (NodeIndexMap2)columnLayout.GetOutput();
            com.soldetro.util.TSSort.sort(columns, new NodeValueComparator(this));
        }

        /// <summary>
        /// Constraint phase in a fixed order: node size and separation first, since band,
        /// separation and sequence gaps use them; then a new PathFinder tied to a new zeroNode;
        /// then every still-fulfilled constraint; then ComputeComponentIndices, which reads the
        /// resulting fulfillment; and last the level-oriented alignments, which
        /// ApplyAlignmentConstraint passes over.
        /// </summary>
        private void ApplyConstraints()
        {
            ComputeMaxNodeSize();
            pathFinder = new PathFinder(GetGraph().numberOfNodes());
            AnchorNodes();
            Iterator iterator = GetEdgeList().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)iterator.next();
                if (constraint.isFulfilled())
                {
                    ApplyConstraint(constraint);
                }
            }
            ComputeComponentIndices();
            iterator = GetEdgeList().iterator();
            while (iterator.hasNext())
            {
                object constraint = iterator.next();
                if (constraint is com.soldetro.service.layout.TSAlignmentConstraint)
                {
                    com.soldetro.service.layout.TSAlignmentConstraint alignmentConstraint = (com.soldetro.service.layout.TSAlignmentConstraint)constraint;
                    if (alignmentConstraint.isFulfilled() && IsLevelOrientation(alignmentConstraint))
                    {
                        ApplyInLevelAlignment(alignmentConstraint);
                    }
                }
            }
        }

        /// <summary>
        /// A new zeroNode for each run; each node gets gap 0 from it, and SolveModel anchors it at
        /// 0.
        /// </summary>
        private void AnchorNodes()
        {
            zeroNode = new java.lang.Object();
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                pathFinder.IsFeasible(zeroNode, iterator.next(), 0.0);
            }
        }

        /// <summary>
        /// Finds the node with the largest extent along the level axis, height when vertical and
        /// width otherwise, and takes the spacing the settings give between that node and itself on
        /// the same axis. The strict comparison keeps the first node among ties.
        /// </summary>
        private void ComputeMaxNodeSize()
        {
            maxNodeSize = double.NegativeInfinity;
            com.soldetro.drawing.TSDNode largestNode = null;
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                double size = node.getLocalWidth();
                if (IsVertical())
                {
                    size = node.getLocalHeight();
                }
                if (size > maxNodeSize)
                {
                    maxNodeSize = size;
                    largestNode = node;
                }
            }
            if (IsVertical())
            {
                minSeparation = (double)settings.GetSpacing().GetNodePairVerticalSpace(largestNode, largestNode);
            }
            else
            {
                minSeparation = (double)settings.GetSpacing().GetNodePairHorizontalSpace(largestNode, largestNode);
            }
        }

        /// <summary>
        /// Primary values 1 and 3 are the vertical case; 0 and 2 are not.
        /// </summary>
        private bool IsVertical()
        {
            return settings.GetPrimaryValue() == 1 || settings.GetPrimaryValue() == 3;
        }

        /// <summary>
        /// Numbers nodes through an ordering of a copy of the graph. The copy gets a connector node
        /// between each pair of consecutive level groups, with edges from every member of the lower
        /// group to it and from it to every member of the higher one; copies of members of
        /// fulfilled, not level-oriented alignments holding no free node are merged by moving their
        /// edges onto one target copy. AcyclicOrderingAlgorithm runs with the connector edges,
        /// edges outside its item list are removed, and LayoutPipeline2 feeds the copy into
        /// NodeOrdering, whose numbers fill nodeToComponentIndex.
        /// </summary>
        private void ComputeComponentIndices()
        {
            com.soldetro.graph.PrinoVan graphCopy = new com.soldetro.graph.PrinoVan();
            // One map holds both directions, node to copy and copy to node, hence twice the node
            // count as capacity.
            com.soldetro.util.TSHashMap copyMap = new com.soldetro.util.TSHashMap(GetGraph().numberOfNodes() * 2);
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode original = (com.soldetro.graph.TSNode)iterator.next();
                com.soldetro.graph.TSNode copy = graphCopy.addNode();
                copyMap.put(original, copy);
                copyMap.put(copy, original);
            }
            iterator = GetGraph().edges().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
                com.soldetro.graph.TSNode sourceCopy = (com.soldetro.graph.TSNode)copyMap.get(edge.getSourceNode());
                com.soldetro.graph.TSNode targetCopy = (com.soldetro.graph.TSNode)copyMap.get(edge.getTargetNode());
                graphCopy.addEdge(sourceCopy, targetCopy);
            }
            List levelGroups = GroupByLevel(nodes);
            NodeList levelEdges = new NodeList();
            // With one level group or none there is no connector, and levelEdges stays empty.
            if (levelGroups.size() > 1)
            {
                Iterator groupIterator = levelGroups.iterator();
                List previousGroup = (List)groupIterator.next();
                while (groupIterator.hasNext())
                {
                    List currentGroup = (List)groupIterator.next();
                    com.soldetro.graph.TSNode connector = graphCopy.addNode();
                    Iterator memberIterator = previousGroup.iterator();
                    while (memberIterator.hasNext())
                    {
                        levelEdges.add(graphCopy.addEdge((com.soldetro.graph.TSNode)copyMap.get(memberIterator.next()), connector));
                    }
                    memberIterator = currentGroup.iterator();
                    while (memberIterator.hasNext())
                    {
                        levelEdges.add(graphCopy.addEdge(connector, (com.soldetro.graph.TSNode)copyMap.get(memberIterator.next())));
                    }
                    previousGroup = currentGroup;
                }
            }
            com.soldetro.util.TSHashMap mergedNodes = new com.soldetro.util.TSHashMap();
            Iterator constraintIterator = GetEdgeList().iterator();
            while (constraintIterator.hasNext())
            {
                com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)constraintIterator.next();
                if (constraint.isFulfilled() && constraint is com.soldetro.service.layout.TSAlignmentConstraint)
                {
                    com.soldetro.service.layout.TSAlignmentConstraint alignmentConstraint = (com.soldetro.service.layout.TSAlignmentConstraint)constraint;
                    if (!IsLevelOrientation(alignmentConstraint))
                    {
                        List nodeList = alignmentConstraint.getNodeList();
                        bool containsFreeNode = false;
                        Iterator nodeIterator = nodeList.iterator();
                        while (nodeIterator.hasNext())
                        {
                            object member = nodeIterator.next();
                            if (freeNodes.contains(member))
                            {
                                containsFreeNode = true;
                            }
                        }
                        // Only alignments whose members all lie outside freeNodes are merged.
                        if (!containsFreeNode)
                        {
                            // If any member's copy was merged by an earlier alignment, that target
                            // is reused so overlapping alignments collapse into one copy;
                            // otherwise the first member's copy is the target.
                            bool found = false;
                            com.soldetro.graph.TSNode target = (com.soldetro.graph.TSNode)copyMap.get(nodeList.get(0));
                            Iterator memberIterator = nodeList.iterator();
                            while (!found && memberIterator.hasNext())
                            {
                                com.soldetro.graph.TSNode member = (com.soldetro.graph.TSNode)memberIterator.next();
                                com.soldetro.graph.TSNode memberCopy = (com.soldetro.graph.TSNode)copyMap.get(member);
                                if (mergedNodes.containsKey(memberCopy))
                                {
                                    target = (com.soldetro.graph.TSNode)mergedNodes.get(memberCopy);
                                    found = true;
                                }
                            }
                            memberIterator = nodeList.iterator();
                            while (memberIterator.hasNext())
                            {
                                com.soldetro.graph.TSNode member = (com.soldetro.graph.TSNode)memberIterator.next();
                                com.soldetro.graph.TSNode memberCopy = (com.soldetro.graph.TSNode)copyMap.get(member);
                                // Iteration runs over copies of inEdges and outEdges, so moving
                                // each edge onto the target does not depend on how the node's own
                                // collections react to the change.
                                com.soldetro.util.TSArrayList inEdges = new com.soldetro.util.TSArrayList((java.util.Collection)memberCopy.inEdges());
                                Iterator inIterator = inEdges.iterator();
                                while (inIterator.hasNext())
                                {
                                    com.soldetro.graph.TSEdge inEdge = (com.soldetro.graph.TSEdge)inIterator.next();
                                    inEdge.setTargetNode(target);
                                }
                                com.soldetro.util.TSArrayList outEdges = new com.soldetro.util.TSArrayList((java.util.Collection)memberCopy.outEdges());
                                Iterator outIterator = outEdges.iterator();
                                while (outIterator.hasNext())
                                {
                                    com.soldetro.graph.TSEdge outEdge = (com.soldetro.graph.TSEdge)outIterator.next();
                                    outEdge.setSourceNode(target);
                                }
                                mergedNodes.put(memberCopy, target);
                            }
                        }
                    }
                }
            }
            AcyclicOrderingAlgorithm ordering = new AcyclicOrderingAlgorithm();
            EdgeListContext context = new EdgeListContext();
            context.SetGraph(graphCopy);
            context.SetEdges(levelEdges);
            ordering.Initialize(context);
            ordering.RunStep();
            ListLayoutResult result = (ListLayoutResult)ordering.GetOutput();
            // Edges that the ordering's result does not list are removed from the copy before
            // numbering.
            NodeSet keptEdges = new NodeSet(result.GetItemList());
            NodeList removedEdges = new NodeList();
            Iterator edgeIterator = graphCopy.edges().iterator();
            while (edgeIterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
                if (!keptEdges.contains(edge))
                {
                    removedEdges.add(edge);
                }
            }
            edgeIterator = removedEdges.iterator();
            while (edgeIterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)edgeIterator.next();
                graphCopy.remove(edge);
            }
            LayoutPipeline2 traversal = new LayoutPipeline2();
            GraphNodeSource source = new GraphNodeSource(graphCopy);
            NodeOrdering order = new NodeOrdering(graphCopy.numberOfNodes());
            traversal.SetSource(source);
            traversal.SetSink(order);
            traversal.Run();
            nodeToComponentIndex.clear();
            Iterator nodeIterator2 = GetGraph().nodes().iterator();
            while (nodeIterator2.hasNext())
            {
                com.soldetro.graph.TSNode original = (com.soldetro.graph.TSNode)nodeIterator2.next();
                com.soldetro.graph.TSNode copy = (com.soldetro.graph.TSNode)copyMap.get(original);
                // A merged copy stands in for its target, so all members of one merged alignment
                // get the target's number.
                com.soldetro.graph.TSNode merged = (com.soldetro.graph.TSNode)mergedNodes.get(copy);
                if (merged != null)
                {
                    copy = merged;
                }
                nodeToComponentIndex.put(original, new Integer(order.GetNodeNumber(copy)));
            }
        }

        /// <summary>
        /// Starting levels for the nodes list: NodeLaneAssigner gets the nodes, the primary value
        /// as limit and the level alignment as offset, and its output becomes levelMap, which every
        /// later step reads and updates.
        /// </summary>
        private void ComputeInitialLevels()
        {
            NodeLaneAssigner assigner = new NodeLaneAssigner();
            ListSettings listSettings = new ListSettings();
            listSettings.SetItems(nodes);
            listSettings.SetLimit(settings.GetPrimaryValue());
            listSettings.SetOffset(settings.GetLevelAlignment());
            assigner.ApplyResult(listSettings);
            assigner.RunStep();
            levelMap = (NodeIndexMap2)assigner.GetOutput();
        }

        /// <summary>
        /// Recomputes levelMap for nodes against a chain of level objects: each node gets a pair
        /// weight toward the object of its current level, the model is solved and the values
        /// rounded. A change set is then opened and AddLevelConstraints adds its same-level ties
        /// and level chain inside it.
        /// </summary>
        private void NormalizeLevels()
        {
            List levelObjects = CreateLevelObjects();
            AnchoredModel.InitializeClass2();
            AnchoredModel model = new AnchoredModel(pathFinder.GetNodeObjects().size());
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                model.AddPairWeight(node, levelObjects.get(levelMap.GetValue(node)), 1.0);
            }
            EdgeValueLookup levels = SolveModel(model);
            // levelMap's backing map is replaced only when missing or empty, sized for the nodes
            // list.
            if (levelMap.GetMap() == null || levelMap.GetMap().isEmpty())
            {
                levelMap.SetMap(new com.soldetro.util.TSHashMap(nodes.size()));
            }
            Iterator nodeIterator = nodes.iterator();
            while (nodeIterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)nodeIterator.next();
                // The 0.01 added before rounding tips values just under a half upward, as in
                // AssignLevels.
                levelMap.SetValue(node, (int)java.lang.Math.round(0.01 + levels.GetValue(node)));
            }
            pathFinder.BeginChanges();
            AddLevelConstraints();
        }

        /// <summary>
        /// One plain object per level up to GetLevelCount, chained in pathFinder: level 0 gets gap
        /// 0 from zeroNode and each next level gap 1 from the one before. Example with three
        /// levels: zeroNode to L0 gap 0, L0 to L1 gap 1, L1 to L2 gap 1. The list index is the
        /// level number NormalizeLevels looks up.
        /// </summary>
        private List CreateLevelObjects()
        {
            int levelCount = GetLevelCount();
            com.soldetro.util.TSArrayList levelObjects = new com.soldetro.util.TSArrayList(levelCount);
            for (int i = 0; i < levelCount; i++)
            {
                levelObjects.add(new object());
                if (i == 0)
                {
                    pathFinder.IsFeasible(zeroNode, levelObjects.get(i), 0.0);
                }
                else
                {
                    pathFinder.IsFeasible(levelObjects.get(i - 1), levelObjects.get(i), 1.0);
                }
            }
            return levelObjects;
        }

        /// <summary>
        /// Ties the nodes of each level to that level's first node with gap 0 both ways, then
        /// chains the first nodes of the present levels, ascending, with gap 1 each. Missing levels
        /// are skipped, so levels 0 and 3 with nothing between are linked by a single gap of 1.
        /// </summary>
        private void AddLevelConstraints()
        {
            TreeMap levelFirstNode = new TreeMap();
            Iterator iterator = nodes.iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                Integer level = new Integer(levelMap.GetValue(node));
                com.soldetro.graph.TSNode first = (com.soldetro.graph.TSNode)levelFirstNode.get(level);
                if (first == null)
                {
                    levelFirstNode.put(level, node);
                }
                else
                {
                    pathFinder.IsFeasible(first, node, 0.0);
                    pathFinder.IsFeasible(node, first, 0.0);
                }
            }
            // Guards the chain start, since next on the value iterator of an empty TreeMap would
            // throw.
            if (!nodes.isEmpty())
            {
                iterator = levelFirstNode.values().iterator();
                com.soldetro.graph.TSNode previous = (com.soldetro.graph.TSNode)iterator.next();
                while (iterator.hasNext())
                {
                    com.soldetro.graph.TSNode current = (com.soldetro.graph.TSNode)iterator.next();
                    pathFinder.IsFeasible(previous, current, 1.0);
                    previous = current;
                }
            }
        }

        /// <summary>
        /// Picks backward edges from a traversal: nodes with no incoming edges go to the front of
        /// the start list and all others to the back, OrderingVisitor runs over that list through
        /// ChainRunner into a NodeOffsetMap, and out-edges whose recorded weight there is 1 or 2
        /// are returned. ExecuteLayout uses it when the backward edge mode is not 0.
        /// </summary>
        private List FindBackwardEdgesByTraversal()
        {
            ChainRunner runner = new ChainRunner();
            OrderingVisitor visitor = new OrderingVisitor(GetGraph());
            NodeList startNodes = new NodeList();
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                if (node.inDegree() == 0)
                {
                    // addFirst puts the nodes without incoming edges in the reverse of the graph's
                    // node order.
                    startNodes.addFirst(node);
                }
                else
                {
                    startNodes.addLast(node);
                }
            }
            visitor.SetPath(startNodes);
            NodeOffsetMap edgeKinds = new NodeOffsetMap(GetGraph().numberOfNodes(), GetGraph().numberOfEdges());
            runner.SetSource(visitor);
            runner.SetSink(edgeKinds);
            runner.Run();
            com.soldetro.util.TSArrayList backwardEdges = new com.soldetro.util.TSArrayList(GetGraph().numberOfEdges());
            Iterator iterator2 = edgeKinds.GetNodeList().iterator();
            while (iterator2.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator2.next();
                Iterator outEdgeIterator = node.outEdges().iterator();
                while (outEdgeIterator.hasNext())
                {
                    com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)outEdgeIterator.next();
                    int kind = edgeKinds.GetEdgeWeight(edge);
                    if (kind == 1 || kind == 2)
                    {
                        backwardEdges.add(edge);
                    }
                }
            }
            return backwardEdges;
        }

        /// <summary>
        /// Picks backward edges against the current levels. In a new graph each level becomes one
        /// node, chained level by level, and each node outside nodes gets its own copy; only edges
        /// with an endpoint outside nodes are copied, each carrying the edge it copies as user
        /// object. AcyclicOrderingAlgorithm runs with the chain edges, and every non-chain edge in
        /// its item list is returned as the edge it copies, so edges between two members of nodes
        /// are never returned.
        /// </summary>
        private List FindBackwardEdgesByLevels()
        {
            NodeSet levelNodes = new NodeSet(nodes);
            int levelCount = GetLevelCount();
            com.soldetro.graph.PrinoVan levelGraph = new com.soldetro.graph.PrinoVan();
            com.soldetro.util.TSHashMap copyMap = new com.soldetro.util.TSHashMap(GetGraph().numberOfNodes());
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
                if (!levelNodes.contains(node))
                {
                    copyMap.put(node, levelGraph.addNode());
                }
            }
            com.soldetro.graph.TSNode[] levelChain = new com.soldetro.graph.TSNode[levelCount];
            NodeList chainEdges = new NodeList();
            for (int i = 0; i < levelCount; i++)
            {
                levelChain[i] = levelGraph.addNode();
                if (i > 0)
                {
                    chainEdges.add(levelGraph.addEdge(levelChain[i - 1], levelChain[i]));
                }
            }
            iterator = GetGraph().edges().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
                if (!levelNodes.contains(edge.getSourceNode()) || !levelNodes.contains(edge.getTargetNode()))
                {
                    com.soldetro.graph.TSNode source;
                    if (levelNodes.contains(edge.getSourceNode()))
                    {
                        // Levels index levelChain directly; this stays in range because
                        // GetLevelCount is one more than the highest level among nodes.
                        source = levelChain[levelMap.GetValue(edge.getSourceNode())];
                    }
                    else
                    {
                        source = (com.soldetro.graph.TSNode)copyMap.get(edge.getSourceNode());
                    }
                    com.soldetro.graph.TSNode target;
                    if (levelNodes.contains(edge.getTargetNode()))
                    {
                        target = levelChain[levelMap.GetValue(edge.getTargetNode())];
                    }
                    else
                    {
                        target = (com.soldetro.graph.TSNode)copyMap.get(edge.getTargetNode());
                    }
                    com.soldetro.graph.TSEdge edgeCopy = levelGraph.addEdge(source, target);
                    edgeCopy.setUserObject(edge);
                }
            }
            AcyclicOrderingAlgorithm ordering = new AcyclicOrderingAlgorithm();
            EdgeListContext context = new EdgeListContext();
            context.SetGraph(levelGraph);
            context.SetEdges(chainEdges);
            ordering.Initialize(context);
            ordering.RunStep();
            ListLayoutResult result = (ListLayoutResult)ordering.GetOutput();
            NodeSet chainEdgeSet = new NodeSet(chainEdges);
            NodeList backwardEdges = new NodeList();
            Iterator itemListIterator = result.GetItemList().iterator();
            while (itemListIterator.hasNext())
            {
                com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)itemListIterator.next();
                if (!chainEdgeSet.contains(edge))
                {
                    backwardEdges.add(edge.getUserObject());
                }
            }
            return backwardEdges;
        }

        /// <summary>
        /// Width over height of the bounding box of all nodes, inverted for primary 0 and 2.
        /// Example: 400 wide and 100 high gives 4, or 0.25 for primary 0; AssignLevels inverts its
        /// limit the same way before comparing.
        /// </summary>
        private double GetAspectRatio()
        {
            double left = double.MaxValue;
            double right = double.MinValue;
            double bottom = double.MaxValue;
            double top = double.MinValue;
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                left = java.lang.Math.min(left, node.getLocalLeft());
                right = java.lang.Math.max(right, node.getLocalRight());
                bottom = java.lang.Math.min(bottom, node.getLocalBottom());
                top = java.lang.Math.max(top, node.getLocalTop());
            }
            double ratio = (right - left) / (top - bottom);
            if (settings.GetPrimaryValue() == 0 || settings.GetPrimaryValue() == 2)
            {
                ratio = 1.0 / ratio;
            }
            return ratio;
        }

        /// <summary>
        /// Renumbers the occupied integer rows densely from 0, counts nodes per row, refills
        /// sortedNodes and hands off to BalanceRows. rowIndex first holds counts per rounded center
        /// Y, then each occupied entry is replaced by its new row number. Example: occupied rows 0,
        /// 2 and 5 become 0, 1 and 2, and nodesPerRow gets three entries.
        /// </summary>
        private void CompressRows()
        {
            double maxY = 0.0;
            Iterator iterator = GetGraph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                double centerY = node.getLocalCenterY();
                maxY = java.lang.Math.max(maxY, centerY);
            }
            int[] rowIndex = new int[(int)java.lang.Math.round(maxY + 1.0)];
            for (int i = 0; i < rowIndex.Length; i++)
            {
                rowIndex[i] = 0;
            }
            Iterator nodeIterator = GetGraph().nodes().iterator();
            while (nodeIterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIterator.next();
                rowIndex[(int)java.lang.Math.round(node.getLocalCenterY())]++;
            }
            int rowCount = 0;
            for (int j = 0; j < rowIndex.Length; j++)
            {
                if (rowIndex[j] > 0)
                {
                    rowIndex[j] = rowCount;
                    rowCount++;
                }
            }
            nodesPerRow = new int[rowCount];
            sortedNodes = new NodeList();
            Iterator iterator3 = GetGraph().nodes().iterator();
            while (iterator3.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator3.next();
                node.setLocalCenterY((double)rowIndex[(int)java.lang.Math.round(node.getLocalCenterY())]);
                nodesPerRow[(int)java.lang.Math.round(node.getLocalCenterY())]++;
                sortedNodes.add(node);
            }
            BalanceRows(rowCount);
        }

        /// <summary>
        /// Runs the whole step: collect the nodes outside SourceNodes, get starting levels, apply
        /// constraints, normalize, find backward edges by levels (mode 0) or by traversal, run an
        /// extra mode-0 AssignLevels when group constraints were seen, then the final AssignLevels,
        /// whose levelMap becomes the output.
        /// </summary>
        protected internal override void ExecuteLayout()
        {
            settings = (IntegerHolder)GetInput();
            // excludedNodes is taken before ApplyGroupConstraint adds to SourceNodes, so nodes and
            // freeNodes begin with the same members.
            NodeSet excludedNodes = new NodeSet(settings.SourceNodes());
            nodes = new java.util.LinkedList();
            Iterator iterator = settings.Graph().nodes().iterator();
            while (iterator.hasNext())
            {
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
                if (!excludedNodes.contains(node))
                {
                    nodes.add(node);
                }
            }
            freeNodes = new NodeSet(nodes);
            nodeToComponentIndex = new com.soldetro.util.TSHashMap(GetGraph().numberOfNodes());
            ComputeInitialLevels();
            ApplyConstraints();
            NormalizeLevels();
            List backwardEdges;
            if (settings.GetBackwardEdgeMode() == 0)
            {
                backwardEdges = FindBackwardEdgesByLevels();
            }
            else
            {
                backwardEdges = FindBackwardEdgesByTraversal();
            }
            if (hasGroupConstraints)
            {
                // AssignLevels appends to and removes from the list it gets, so the mode-0 pass
                // works on a copy and the final pass still starts from the backward edges found
                // above.
                NodeList edgeCopy = new NodeList(backwardEdges);
                AssignLevels(edgeCopy, 0);
            }
            AssignLevels(backwardEdges, 1);
            SetOutput(levelMap);
        }
    }
}
