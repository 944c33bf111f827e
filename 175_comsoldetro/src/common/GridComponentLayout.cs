/*
 * Places disconnected graph components next to each other by turning each component into a grid of
 * occupied cells and then solving for each grid's cell offset. Execute reads the partition options
 * and clamps the scale. When visibility is on, it first merges isolated single-node components
 * into one graph and spreads their nodes. PackComponents then picks a common cell size, rasterizes
 * every component through CreateState (MarkGraph, MarkRect, MarkSegment, FillGaps), and places the
 * grids with GridPacker or, in compact mode, with the constraint solves in AlignToRectangles.
 * Grid, origin and cell fields are scratch state that each CreateState call overwrites, and merged
 * nodes are returned to their source graphs at the end.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service.layout;
using com.soldetro.util;


namespace com.soldetro.common
{
    using java.util;

    public class GridComponentLayout : GraphBoundElement
    {
        private PartitionOptions options;
        private List graphs;
        private bool compact;
        /// <summary>
        /// Per-graph rectangles from the options, index-aligned with graphs; compact placement aims
        /// at their centers, and MergeSingletons rewrites the leading entries after a merge.
        /// </summary>
        private TSRect[] rectangles;
        /// <summary>
        /// Clamped by Execute to the range 0.02 to 50, with 0 replaced by 1. It sets the cell
        /// height-to-width ratio and one of the gaps used in SpreadNodes.
        /// </summary>
        private double scale;
        private double horizontalGap;
        private double verticalGap;
        private double minimumSize;
        private double maximumSize;
        private bool fixedLayout;
        /// <summary>
        /// Cell size shared by all components in one PackComponents call, so offsets in cells from
        /// different components are comparable.
        /// </summary>
        private double cellWidth;
        private double cellHeight;
        /// <summary>
        /// Occupancy of the component being rasterized, indexed [row][column]; a 1 marks a covered
        /// cell.
        /// </summary>
        private byte[][] grid;
        /// <summary>
        /// Left and bottom of the current graph's bounds; a world x maps to column (x - originX) /
        /// cellWidth.
        /// </summary>
        private double originX;
        private double originY;
        /// <summary>
        /// One entry per graph in list order: second and count hold the column and row offset, and
        /// the first entry of buckets up to first are the occupied cells.
        /// </summary>
        private ScanState[] states;
        private int componentCount;
        /// <summary>
        /// Maps each node moved by MergeSingletons to the single-node graph it came from, so
        /// Execute can put it back.
        /// </summary>
        private Map originalGraphs;
        /// <summary>
        /// Nodes moved into the merged graph; stays null when no merge happened.
        /// </summary>
        private List movedNodes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GridComponentLayout() {
            // Starts empty; MergeSingletons replaces it only when it is null or empty.
            this.originalGraphs = new TSHashMap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkSegment(double d1, double d2, double d3, double d4, double d5, double d6) {
            double halfX = d5 / 2.0;
            double halfY = d6 / 2.0;
            // Swaps the ends so x never decreases, which lets the column loop run forward.
            if (d1 > d3) {
                double d10 = d1;
                d1 = d3;
                d3 = d10;
                d10 = d2;
                d2 = d4;
                d4 = d10;
            }
            int startX = (int) Math.Floor((d1 - this.originX + halfX) / this.cellWidth);
            int startY = (int) Math.Floor((d2 - this.originY + halfY) / this.cellHeight);
            int endX   = (int) Math.Floor((d3 - this.originX + halfX) / this.cellWidth);
            int endY   = (int) Math.Floor((d4 - this.originY + halfY) / this.cellHeight);
            int dx = endX - startX;
            int dy = endY - startY;
            // Both ends fall in one cell, so only that cell is marked.
            if (dx == 0 && dy == 0) {
                this.MarkCell(startY, startX);
            } else {
                // Row step direction. It stays 1 when both ends share a row, so the loops below
                // then mark just that row.
                int sgn = 1;
                if (endY > startY) {
                    sgn = 1;
                } else if (endY < startY) {
                    sgn = -1;
                }

                // The end cell is marked here because the final loop stops one row short of endY.
                this.MarkCell(endY, endX);
                int row = startY;
                int column = startX;

                int i;
                while (column < endX) {
                    // column < endX means endX > startX, hence d3 > d1, so the slope never divides
                    // by zero.
                    double d12 = (d4 - d2) / (d3 - d1);
                    // Horizontal distance from the start point to the right border of the current
                    // column, in the same half-padding-shifted frame as the cell indices.
                    double d13 = (column + 1) * this.cellWidth + this.originX - halfX - d1;
                    double d14 = d12 * d13 + d2;
                    // Row at which the segment leaves the current column.
                    int yend = (int) Math.Floor((d14 - this.originY + halfY) / this.cellHeight);
                    // Marks from the entry row to the exit row inclusive, stepping by sgn, so
                    // steep segments leave no holes.
                    for (i = row; i != yend + sgn; i += sgn) {
                        this.MarkCell(i, column);
                    }
                    row = yend;
                    column += 1;
                }

                // In the last column, fills the rows still left before endY, which is already
                // marked.
                for (i = row; i != endY; i += sgn) {
                    this.MarkCell(i, endX);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkCell(int i1, int i2) {
            // Row comes first and column second. Indices past the far edge are pulled back to the
            // last row or column, so points on the top or right border still land in the grid.
            i2 = Math.Min(i2, this.grid[0].Length - 1);
            i1 = Math.Min(i1, this.grid.Length - 1);
            this.grid[i1][i2] = 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetExtent(ScanState state, bool horizontal) {
            int i2 = 0;
            for (int i3 = 0; i3 < state.first; ++i3) {
                int i4;
                if (horizontal) {
                    i4 = state.buckets[i3].GetColumn();
                } else {
                    i4 = state.buckets[i3].GetRow();
                }

                if (i4 > i2) {
                    i2 = i4;
                }
            }

            return i2 + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanState CreateState(TSDGraph graph) {
            var tsRect = graph.getBounds();
            // The origin must be set before MarkGraph, because MarkRect and MarkSegment measure
            // from it.
            this.originX = tsRect.getLeft();
            this.originY = tsRect.getBottom();
            double d1 = this.GetPaddedWidth(graph) + 0.1;
            double d2 = this.GetPaddedHeight(graph) + 0.1;
            int i1 = (int) (Math.Ceiling(d1 / this.cellWidth));
            int i2 = (int) (Math.Ceiling(d2 / this.cellHeight));
            this.grid = new byte[i2][];
            
            int index;
            for (index = 0; index < i2; ++index) {
                this.grid[index] = new byte[i1];
            }

            this.MarkGraph(graph);
            this.FillGaps(i1, i2);
            var state = new ScanState();
            // Sized for every cell; only the first entries, up to the count stored in first, are
            // filled.
            state.buckets = new GridCell[i1 * i2];
            index = 0;

            for (int i = 0; i < i2; ++i) {
                for (int j = 0; j < i1; ++j) {
                    if (this.grid[i][j] == 1) {
                        state.buckets[index] = new GridCell();
                        state.buckets[index].SetColumn(j);
                        state.buckets[index++].SetRow(i);
                    }
                }
            }

            state.first = index;
            return state;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkRect(TSConstRect tsRect, double d1, double d2) {
            int startX = (int) ((tsRect.getLeft() - this.originX) / this.cellWidth);
            int startY = (int) ((tsRect.getBottom() - this.originY) / this.cellHeight);
            int endX   = (int) Math.Ceiling((tsRect.getRight() - this.originX + d1) / this.cellWidth);
            int endY   = (int) Math.Ceiling((tsRect.getTop() - this.originY + d2) / this.cellHeight);

            for (int j = startY; j < endY && j < this.grid.Length; ++j) {
                var index = this.grid[j].Length;
                for (int i = startX; i < endX && i < index; ++i) {
                    this.grid[j][i] = 1;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignToRectangles(List graphList, TSRect[] rectArray) {
            int index = 0;

            var iterator = graphList.iterator();
            while (iterator.hasNext()) {
                var graph = (TSDGraph) iterator.next();
                double width = this.GetPaddedWidth(graph);
                double height = this.GetPaddedHeight(graph);
                this.states[index].second = (int) java.lang.Math.round((rectArray[index].getCenterX() - width / 2.0) / this.cellWidth);
                this.states[index].count = (int) java.lang.Math.round((rectArray[index].getCenterY() - height / 2.0) / this.cellHeight);
                index++;
            }

            this.AlignStates(true, false);
            this.AlignStates(false, false);
            // A fixed layout adds two more rounds per axis in centered mode, which pull component
            // centers toward their common mean.
            if (this.fixedLayout) {
                this.AlignStates(true, true);
                this.AlignStates(false, true);
                this.AlignStates(true, true);
                this.AlignStates(false, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompactNodes(bool horizontal, TSDGraph prinoVan, double margin, double ratio, bool refine) {
            List nodeList = new TSArrayList((Collection) prinoVan.nodes());
            TSSort.sort(nodeList, new FlagCenterComparer(this, horizontal));
            var pipeline = new SortedPipeline();
            pipeline.SetItems(nodeList);
            pipeline.SetEnabled(false);
            pipeline.SetComparator(new SwitchCenterComparer(this, horizontal));
            pipeline.SetTarget(new NodeExtentCalculator(this, horizontal, refine, ratio, margin));
            var sortingTask = new SortingTask();
            sortingTask.Initialize(pipeline);
            sortingTask.RunStep();
            var holder = (GraphHolder) sortingTask.GetOutput();
            var collectionGraph = holder.GetGraph();
            var solver = new FeasibleStartSolver();
            var spacingModel = new SpacingModel(nodeList.size());
            spacingModel.SetStepSize(1E-05);
            int index1;
            for (index1 = 0; index1 < nodeList.size() - 1; ++index1) {
                var node1 = (TSDNode) nodeList.get(index1);
                var node2 = (TSDNode) nodeList.get(index1 + 1);
                // A tiny separation between sorted neighbours keeps their order along the axis.
                spacingModel.AddSeparation(node1, node2, 1E-06);
            }
            spacingModel.AddPairWeight(nodeList.get(0), nodeList.get(nodeList.size() - 1), 1.0);
            var iterator = collectionGraph.nodes().iterator();
            while (iterator.hasNext()) {
                var node1 = (TSDNode) ((DataNode) iterator.next()).GetValue();
                // Weak pull (0.001) toward each node's current center on this axis.
                if (horizontal)
                    spacingModel.AddSquaredTerm(node1, node1.getBounds().getCenterX(), 0.001);
                else
                    spacingModel.AddSquaredTerm(node1, node1.getBounds().getCenterY(), 0.001);
            }
            iterator = collectionGraph.edges().iterator();
            while (iterator.hasNext()) {
                var edge1 = (TSEdge) iterator.next();
                var node1 = (TSDNode) ((DataNode) edge1.getSourceNode()).GetValue();
                var node2 = (TSDNode) ((DataNode) edge1.getTargetNode()).GetValue();
                double separation;
                // Example: widths 10 and 20, ratio 0.1, margin 2 give 30 * 0.6 + 4 = 22.
                if (horizontal)
                    separation = (node1.getBounds(2).getWidth() + node2.getBounds(2).getWidth()) * (0.5 + ratio) + 2.0 * margin;
                else
                    separation = (node1.getBounds(2).getHeight() + node2.getBounds(2).getHeight()) * (0.5 + ratio) + 2.0 * margin;
                spacingModel.AddSeparation(node1, node2, separation);
                spacingModel.AddPairWeight(node1, node2, 1.0);
            }
            solver.Initialize(spacingModel);
            solver.RunStep();
            var lookup = (EdgeValueLookup) solver.GetOutput();
            double coordinateSum = 0.0;
            double valueSum = 0.0;
            var nodeListIterator = nodeList.iterator();
            while (nodeListIterator.hasNext()) {
                var node1 = (TSDNode) nodeListIterator.next();
                if (horizontal)
                    coordinateSum += node1.getBounds(2).getCenterX();
                else
                    coordinateSum += node1.getBounds(2).getCenterY();
                valueSum += lookup.GetValue(node1);
            }
            // Example: solver values with mean 5 and current centers with mean 100 move each node
            // to value - 5 + 100.
            double meanCoordinate = coordinateSum / nodeList.size();
            double meanValue = valueSum / nodeList.size();
            var iterator2 = nodeList.iterator();
            while (iterator2.hasNext())
            {
                var node1 = (TSDNode) iterator2.next();
                // The gap between the node center and the center of its wider bounds(2) is kept,
                // so the solved value applies to the wider bounds.
                if (horizontal)
                    node1.setCenterX(lookup.GetValue(node1) - meanValue + meanCoordinate - node1.getBounds(2).getCenterX() + node1.getCenterX());
                else
                    node1.setCenterY(lookup.GetValue(node1) - meanValue + meanCoordinate - node1.getBounds(2).getCenterY() + node1.getCenterY());
            }
            TSCommonGraphLayoutHelper.updateGraphLabelsPosition(prinoVan);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlignStates(bool horizontal, bool centered) {
            var solver = new ConstraintSolver5();
            double[] positions = new double[this.componentCount];
            double[] weights = new double[this.componentCount];
            double[] linear = new double[this.componentCount];
            double[] gaps = new double[4 * this.componentCount];
            int[] firsts = new int[4 * this.componentCount];
            int[] seconds = new int[4 * this.componentCount];
            // Strict alignment applies only to the horizontal pass that is not centered.
            bool strict = horizontal && !centered;
            var aligner = new ConstraintAligner();
            int constraintCount = aligner.ComputeAlignments(this.componentCount, this.states, firsts, seconds, gaps, horizontal, strict);
            int i;
            for (i = 0; i < this.componentCount; ++i) {
                if (horizontal) {
                    positions[i] = this.states[i].second;
                } else {
                    positions[i] = this.states[i].count;
                }
            }
            if (!centered) {
                for (i = 0; i < this.componentCount; ++i) {
                    weights[i] = 1.0;
                    linear[i] = -2.0 * positions[i];
                }
            } else {
                // Centered mode aims every component at the mean center. Example: offsets 2 and 6
                // with extents 4 and 2 give centers 4 and 7 and a mean of 5.5, so the targets are
                // 3.5 and 4.5.
                double mean = 0.0;
                for (i = 0; i < this.componentCount; ++i) {
                    mean += positions[i] + this.GetExtent(this.states[i], horizontal) / 2.0;
                }
                mean /= this.componentCount;
                for (i = 0; i < this.componentCount; ++i) {
                    weights[i] = 1.0;
                    linear[i] = -2.0 * mean + this.GetExtent(this.states[i], horizontal);
                }
            }
            // The constraint arrays allow four entries per component, and constraintCount says how
            // many ComputeAlignments filled.
            solver.SolveWarmStart(this.componentCount, positions, 0, null, null, null, weights, linear, constraintCount, firsts, seconds, gaps, 0.01, 0.01);
            for (i = 0; i < this.componentCount; ++i) {
                int value = (int) java.lang.Math.round(positions[i]);
                if (horizontal) {
                    this.states[i].second = value;
                } else {
                    this.states[i].count = value;
                }
            }
        }

        /// <summary>
        /// Fills each row between its first and last marked cell, then each column the same way.
        /// Row 0 0 1 0 0 1 0 becomes filled from column 2 to 5. A row or column with no mark keeps
        /// first and last at -1, so its fill loop runs zero times.
        /// </summary>
        private void FillGaps(int columns, int rows) {
            int first;
            int last;
            int k;
            for (int row = 0; row < rows; ++row) {
                first = -1;
                last = -1;
                for (k = 0; k < columns; ++k) {
                    if (this.grid[row][k] == 1) {
                        if (first == -1) {
                            first = k;
                        }
                        last = k;
                    }
                }
                for (k = first + 1; k < last; ++k) {
                    this.grid[row][k] = 1;
                }
            }
            for (int column = 0; column < columns; ++column) {
                first = -1;
                last = -1;
                for (k = 0; k < rows; ++k) {
                    if (this.grid[k][column] == 1) {
                        if (first == -1) {
                            first = k;
                        }
                        last = k;
                    }
                }
                for (k = first + 1; k < last; ++k) {
                    this.grid[k][column] = 1;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkGraph(TSDGraph y) {
            TSConstRect bounds = y.getBounds();

            double d4 = this.GetPaddedWidth(y) - bounds.getWidth();
            double d5 = this.GetPaddedHeight(y) - bounds.getHeight();
            var nodeIterator = y.nodes().iterator();

            while (nodeIterator.hasNext()) {
                var node = (TSDNode)nodeIterator.next();
                this.MarkRect(node.getBounds(), d4, d5);
                var labelIterator = node.labels().iterator();

                while (labelIterator.hasNext()) {
                    var label = (TSNodeLabel) labelIterator.next();
                    this.MarkRect(label.getBounds(), d4, d5);
                }

                var connectorIterator = node.connectors().iterator();
                while (connectorIterator.hasNext()) {
                    var connector = (TSConnector)connectorIterator.next();
                    this.MarkRect(connector.getBounds(), d4, d5);
                    var iterator = connector.labels().iterator();

                    while (iterator.hasNext()) {
                        var label = (TSConnectorLabel)iterator.next();
                        this.MarkRect(label.getBounds(), d4, d5);
                    }
                }
            }

            // The node iterator variable is reused to walk the edges.
            nodeIterator = y.edges().iterator();
            while (nodeIterator.hasNext()) {
                var edge = (TSDEdge) nodeIterator.next();
                var labelIterator = edge.labels().iterator();

                while (labelIterator.hasNext()) {
                    var label = (TSEdgeLabel)labelIterator.next();
                    this.MarkRect(label.getBounds(), d4, d5);
                }

                var pathIterator = edge.pathIterator();
                while (pathIterator.hasNext()) {
                    var pEdge = (TSPEdge)pathIterator.next();
                    this.MarkSegment(pEdge.getSourceX(), pEdge.getSourceY(), pEdge.getTargetX(), pEdge.getTargetY(), d4, d5);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetPaddedWidth(TSDGraph tDG) {
            var tsRect = tDG.getBounds();
            if (tDG.numberOfNodes() == 1 && tDG.numberOfEdges() == 0 && this.options.IsVisible() && !this.options.Nodes().contains(tDG.nodes().get(0)))
                return tsRect.getWidth() * (1.0 + 2.0 * this.maximumSize) + this.minimumSize * 2.0;
            return tsRect.getWidth() * (1.0 + 2.0 * this.verticalGap) + this.horizontalGap * 2.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetPaddedHeight(TSDGraph tDG) {
            var tsRect = tDG.getBounds();
            if (tDG.numberOfNodes() == 1 && tDG.numberOfEdges() == 0 && this.options.IsVisible() && !this.options.Nodes().contains(tDG.nodes().get(0)))
                return tsRect.getHeight() * (1.0 + 2.0 * this.maximumSize) + this.minimumSize * 2.0;
            return tsRect.getHeight() * (1.0 + 2.0 * this.verticalGap) + this.horizontalGap * 2.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SpreadNodes(TSDGraph tDG1) {
            if (!this.compact) {
                var arrayList = new TSArrayList(tDG1.numberOfNodes());
                var tsHashMap = new TSHashMap(tDG1.numberOfNodes());
                var nodeIterator = tDG1.nodes().iterator();

                while (nodeIterator.hasNext()) {
                    var node = (TSDNode)nodeIterator.next();
                    var localBounds = (TSConstRect)node.getLocalBounds(2);
                    tsHashMap.put( node, localBounds);
                    arrayList.add(localBounds);
                }

                var spreadOptions = new ExtendedSpreadOptions();
                int totalNodes = 0;
                var iterator = this.graphs.iterator();
                while (iterator.hasNext()) {
                    var graph = (TSDGraph) iterator.next();
                    totalNodes += graph.numberOfNodes();
                }

                // Example: 100 nodes over 3 graphs with 60 in this one gives 0.6 > 0.5 and 60 >
                // 1.3 * 100 / 4 = 32.5, so the gap is scale; otherwise it is 1.
                if ((double)tDG1.numberOfNodes() / (double)totalNodes > 0.5 && (tDG1.numberOfNodes() > 1.3 * totalNodes / (this.graphs.size() + 1)) || this.graphs.size() == 0) {
                    spreadOptions.SetHorizontalGap(this.scale);
                } else {
                    spreadOptions.SetHorizontalGap(1.0);
                }
                spreadOptions.SetScale(this.minimumSize);
                spreadOptions.SetVerticalGap(this.maximumSize);
                spreadOptions.SetRectangles(arrayList);
                var overlapRemover = new RectangleOverlapRemover();
                overlapRemover.Initialize(spreadOptions);
                overlapRemover.RunStep();

                nodeIterator = tDG1.nodes().iterator();
                while (nodeIterator.hasNext()) {
                    var node = (TSDNode)nodeIterator.next();
                    var tsConstRect = (TSConstRect)((java.util.Map)tsHashMap).get(node);
                    var center1 = node.getCenter();
                    var center2 = node.getBounds(2).getCenter();
                    var tsConstPoint = new TSConstPoint(center1.getX() - center2.getX(), center1.getY() - center2.getY());
                    // The removal moved the bounds that include attachments. The node is recentred
                    // using its offset from those bounds.
                    node.setCenter(tsConstRect.getCenter().getX() + tsConstPoint.getX(), tsConstRect.getCenter().getY() + tsConstPoint.getY());
                }
            } else {
                this.CompactNodes(true, tDG1, this.minimumSize, this.maximumSize, false);
                this.CompactNodes(false, tDG1, this.minimumSize, this.maximumSize, false);
                this.CompactNodes(true, tDG1, this.minimumSize, this.maximumSize, true);
            }
            tDG1.setBoundsStale(true);
            tDG1.updateBounds();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PackComponents() {
            this.componentCount = this.graphs.size();
            double totalArea = 0.0;
            double sideSum = 0.0;
            var iterator = this.graphs.iterator();

            while (iterator.hasNext()) {
                var graph = (TSDGraph) iterator.next();
                double width = this.GetPaddedWidth(graph);
                double height = this.GetPaddedHeight(graph);
                totalArea += height * width;
                sideSum += height + width;
            }

            double halfSideSum = sideSum / 2.0;
            double weight = 100.0;
            this.cellWidth = (halfSideSum + Math.Sqrt(halfSideSum * halfSideSum + 4 * this.componentCount * weight * totalArea)) / (2 * this.componentCount * weight);
            double aspectScale = 2.0 / (1.0 + this.scale);
            this.cellHeight = this.cellWidth * this.scale * aspectScale;
            this.cellWidth *= aspectScale;
            this.states = new ScanState[this.componentCount];

            int index = 0;
            iterator = this.graphs.iterator();
            while (iterator.hasNext()) {
                var graph = (TSDGraph) iterator.next();
                this.states[index++] = this.CreateState(graph);
            }

            if (this.compact) {
                this.AlignToRectangles(this.graphs, this.rectangles);
            } else {
                new GridPacker().Pack(this.states, this.componentCount);
            }

            // Each component's center is half its padded size plus its cell offset times the cell
            // size. A single component in compact mode keeps its own center, and only its bounds
            // are refreshed.
            if (!this.compact || this.graphs.size() > 1) {
                index = 0;
                iterator = this.graphs.iterator();
                while (iterator.hasNext()) {
                    var graph = (TSDGraph) iterator.next();
                    double width = this.GetPaddedWidth(graph);
                    double height = this.GetPaddedHeight(graph);
                    graph.setCenter(width / 2.0 + this.states[index].second * this.cellWidth, height / 2.0 + this.states[index].count * this.cellHeight);
                    graph.setBoundsStale(true);
                    graph.updateBounds();
                    index++;
                }
            } else {
                var graph = (TSDGraph)this.graphs.get(0);
                graph.setCenter(graph.getCenter());
                graph.setBoundsStale(true);
                graph.updateBounds();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MergeSingletons() {
            var arrayList1 = new TSArrayList(this.graphs.size());
            Set nodes = this.options.Nodes();
            int index = 0;
            var tsHashMap = new TSHashMap();
            var iterator = this.graphs.iterator();

            while (iterator.hasNext()) {
                var graph1 = (TSDGraph) iterator.next();
                if (graph1.numberOfNodes() == 1 && graph1.numberOfEdges() == 0)
                {
                    var node = (TSDNode)graph1.nodes().get(0);
                    if (!nodes.contains(node))
                    {
                        arrayList1.add(graph1);
                        if (this.compact)
                        {
                            graph1.setCenter(this.rectangles[index].getCenter());
                            TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph1);
                        }
                    }
                }
                // Pairs every graph with its rectangle by position, so rectangles needs an entry
                // for each graph here.
                tsHashMap.put(graph1, this.rectangles[index]);
                index++;
            }

            if (arrayList1.size() > 1) {
                var graph1 = (TSDGraph) arrayList1.get(0);
                arrayList1.remove(graph1);
                this.movedNodes = new TSVector(arrayList1.size());

                if ((object)this.originalGraphs == null || this.originalGraphs.isEmpty()) {
                    this.originalGraphs = new TSHashMap(arrayList1.size());
                }

                var componentGraphIterator = arrayList1.iterator();
                while (componentGraphIterator.hasNext()) {
                    var graph2 = (TSDGraph) componentGraphIterator.next();
                    this.graphs.remove(graph2);

                    var node = (TSDNode)graph2.nodes().get(0);
                    graph2.remove(node);
                    graph1.insert(node);
                    this.originalGraphs.put(node, graph2);
                    this.movedNodes.add(node);
                }

                this.SpreadNodes(graph1);
                TSCommonGraphLayoutHelper.updateGraphLabelsPosition(graph1);
                graph1.updateBounds();

                // The merged graph's rectangle becomes its new bounds after spreading.
                tsHashMap.put(graph1, graph1.getBounds());

                index = 0;
                var graphIterator = this.graphs.iterator();
                while (graphIterator.hasNext()) {
                    var graph2 = (TSDGraph) graphIterator.next();
                    this.rectangles[index] = (TSRect)tsHashMap.get(graph2);
                    index++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Execute() {
            this.options = (PartitionOptions) this.GetInput();
            this.compact = this.options.IsCompact();
            this.fixedLayout = this.options.IsFixed();
            this.maximumSize = this.options.MaximumSize();
            this.minimumSize = this.options.MinimumSize();
            this.verticalGap = this.options.VerticalGap();
            this.horizontalGap = this.options.HorizontalGap();
            this.rectangles = this.options.Rectangles();
            this.scale = this.options.Scale();
            if (this.scale == 0.0) {
                this.scale = 1.0;
            }
            if (this.scale < 0.02) {
                this.scale = 0.02;
            }
            if (this.scale > 50.0) {
                this.scale = 50.0;
            }
            this.graphs = this.options.NodeList();
            if (this.options.IsVisible()) {
                this.MergeSingletons();
            }
            this.PackComponents();

            TSDGraph changed = null;
            if (this.movedNodes != null) {
                var iterator = this.movedNodes.iterator();
                while (iterator.hasNext()) {
                    var node = (TSDNode) iterator.next();
                    var graph = (TSDGraph) this.originalGraphs.get(node);
                    if ((object)graph != null) {
                        changed = (TSDGraph) node.getOwnerGraph();
                        changed.remove(node);
                        graph.insert(node);
                        graph.setBoundsStale(true);
                        graph.updateBounds();
                    }
                }
            }
            if ((object)changed != null) {
                changed.setBoundsStale(true);
                changed.updateBounds();
            }
        }
    }
}
