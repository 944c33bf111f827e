using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
    /// <summary>
    /// Reads the layered graph from the input context. It finds where each edge's current route
    /// crosses the ranks of its chain nodes, then sorts every layer with a PositionComparer over
    /// those crossing positions.
    /// </summary>
    public class BendPositionAdjuster : GraphBoundElement
    {
        private TSDGraph graph;

        private LayeredGraph layeredGraph;

        private int mode;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetNodeCoordinate(BendPositionAdjuster adjuster, TSDNode node)
        {
            return adjuster.GetLevelCoordinate(node);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TSPoint[] GetEdgePoints(TSDEdge edge)
        {
            // One slot per path node plus the two end centers. bendIterator must yield exactly
            // numberOfPathNodes() bends to fill the array.
            int pointCount = edge.numberOfPathNodes() + 2;
            TSPoint[] points = new TSPoint[pointCount];
            points[0] = new TSPoint(edge.getLocalSourceCenter().getX(), -edge.getLocalSourceCenter().getY());
            points[pointCount - 1] = new TSPoint(edge.getLocalTargetCenter().getX(), -edge.getLocalTargetCenter().getY());
            int index = 1;
            java.util.Iterator bendIterator = edge.bendIterator();
            while (bendIterator.hasNext())
            {
                TSPNode bend = (TSPNode)bendIterator.next();
                points[index++] = new TSPoint(bend.getLocalCenterX(), -bend.getLocalCenterY());
            }
            // After these transforms y runs along the rank axis and x across it, with the same
            // sign as GetOrthogonalCoordinate. Mode 0 or 2 rotates (x, y) to (-y, -x). Mode 0 or 1
            // then negates y.
            bool swapAxes = !this.IsVertical();
            if (swapAxes)
            {
                for (int i = 0; i < pointCount; i++)
                {
                    double x = points[i].getX();
                    points[i].setX(-points[i].getY());
                    points[i].setY(-x);
                }
            }
            bool flip = this.IsFlipped();
            if (flip)
            {
                for (int i = 0; i < pointCount; i++)
                {
                    points[i].setY(-points[i].getY());
                }
            }
            return points;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetLevelCoordinate(TSDNode node)
        {
            double result;
            bool useY = !this.IsVertical();
            if (useY)
            {
                result = node.getLocalCenterY();
            }
            else
            {
                result = node.getLocalCenterX();
            }
            return result;
        }

        /// <summary>
        /// Read-only dialog: the xml root must hold attribute children, each with both Name and
        /// Value; a missing Name or Value child makes its indexer return null and the constructor
        /// throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.Map ComputeBendPositions(java.util.Map edgePaths)
        {
            // Capacity of 1.5 times the edge count leaves room for the chain nodes stored as keys.
            TSHashMap positions = new TSHashMap((int)(this.graph.numberOfEdges() * 1.5));
            java.util.Iterator edgeIterator = this.graph.edges().iterator();
            while (edgeIterator.hasNext())
            {
                TSDEdge edge = (TSDEdge)edgeIterator.next();
                TSDNode source = (TSDNode)edge.getSourceNode();
                TSDNode target = (TSDNode)edge.getTargetNode();
                LayoutNode sourceNode = this.layeredGraph.GetNode(source);
                LayoutNode targetNode = this.layeredGraph.GetNode(target);
                int sourceRank = sourceNode.GetRank();
                int targetRank = targetNode.GetRank();
                // Every edge passing this test needs an entry in edgePaths. ComputeEdgePaths makes
                // one for each edge with inactive ends on different ranks, but only when some
                // layer has free nodes.
                if (!sourceNode.IsActive() && !targetNode.IsActive() && !this.layeredGraph.GetChainNodes(edge).isEmpty() && sourceRank != targetRank)
                {
                    TSPoint[] points = (TSPoint[])edgePaths.get(edge);
                    int pointCount = points.Length;
                    // Reverses the point array in place so the walk always climbs in rank. This
                    // also changes the array held in edgePaths.
                    if (sourceRank > targetRank)
                    {
                        for (int i = 0; i < pointCount / 2; i++)
                        {
                            TSPoint swap = points[i];
                            points[i] = points[pointCount - 1 - i];
                            points[pointCount - 1 - i] = swap;
                        }
                        int swapRank = sourceRank;
                        sourceRank = targetRank;
                        targetRank = swapRank;
                    }
                    // Chain nodes must come in rank order from the lower end, with at most one per
                    // rank between the ends. Each one raises level by one, and j only stays inside
                    // the array while level stays within targetRank.
                    java.util.Iterator iterator = this.layeredGraph.GetChainNodes(edge).iterator();
                    double previousX = points[0].getX();
                    double previousY = sourceRank;
                    int level = sourceRank + 1;
                    int j = 1;
                    while (iterator.hasNext())
                    {
                        double x = points[j].getX();
                        double y = points[j].getY();
                        double levelY = level;
                        // The 0.1 tolerance lets a point just short of a rank count as reaching
                        // it. x is then interpolated linearly at y = level. Example: previous (10,
                        // 2.0), point (40, 4.0), level 3 gives 10 + 30 / 2 * 1 = 25.
                        if (levelY < y + 0.1)
                        {
                            positions.put(iterator.next(), new java.lang.Double(previousX + (x - previousX) / (y - previousY) * (levelY - previousY)));
                            level++;
                        }
                        else
                        {
                            previousX = x;
                            previousY = y;
                            j++;
                        }
                    }
                }
            }
            return positions;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetOrthogonalCoordinate(TSDNode node)
        {
            // Uses the same axis and sign as the y of GetEdgePoints, so node coordinates and edge
            // points compare directly.
            double coordinate = -node.getLocalCenterY();
            bool useX = !this.IsVertical();
            if (useX)
            {
                coordinate = -node.getLocalCenterX();
            }
            bool flip = this.IsFlipped();
            if (flip)
            {
                coordinate = -coordinate;
            }
            return coordinate;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SortLayers(java.util.Map positions)
        {
            for (int i = 0; i < this.layeredGraph.GetLayerCount(); i++)
            {
                TSSort.sort(this.layeredGraph.GetLayer(i), new PositionComparer(this, positions));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetNodeExtent(TSDNode node)
        {
            TSConstSize localSize = node.getLocalSize();
            double result;
            bool useWidth = !this.IsVertical();
            if (useWidth)
            {
                result = localSize.getWidth();
            }
            else
            {
                result = localSize.getHeight();
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadContext()
        {
            // The input must be a LayoutContext2, otherwise the cast throws. Every other method
            // reads the three fields set here, so this runs first in Execute.
            LayoutContext2 context = (LayoutContext2)this.GetInput();
            this.graph = context.Graph();
            this.layeredGraph = context.GetSettings();
            this.mode = context.GetMode();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AdjustPositions()
        {
            java.util.Map edgePaths = this.ComputeEdgePaths();
            java.util.Map map = this.ComputeBendPositions(edgePaths);
            this.SortLayers(map);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.Map ComputeEdgePaths()
        {
            // Returns an empty map when no layer holds a node that is neither active nor placed;
            // no edge path is computed then.
            TSHashMap paths = new TSHashMap(this.layeredGraph.numberOfEdges());
            int layerCount = this.layeredGraph.GetLayerCount();
            int freeLayerCount = 0;
            bool[] hasFreeNodes = new bool[layerCount];
            for (int i = 0; i < layerCount; i++)
            {
                hasFreeNodes[i] = false;
                java.util.Iterator layerIterator = this.layeredGraph.GetLayer(i).iterator();
                while (layerIterator.hasNext() && !hasFreeNodes[i])
                {
                    LayoutNode layoutNode = (LayoutNode)layerIterator.next();
                    if (!layoutNode.IsActive() && !layoutNode.IsPlaced())
                    {
                        hasFreeNodes[i] = true;
                    }
                }
                if (hasFreeNodes[i])
                {
                    freeLayerCount++;
                }
            }
            java.util.Map result;
            if (freeLayerCount == 0)
            {
                result = paths;
            }
            else
            {
                double[] layerExtents = new double[freeLayerCount];
                double[] layerCenters = new double[freeLayerCount];
                int slot = 0;
                for (int i = 0; i < layerCount; i++)
                {
                    bool hasNodes = hasFreeNodes[i];
                    if (hasNodes)
                    {
                        TSArrayList layer = this.layeredGraph.GetLayer(i);
                        int freeCount = 0;
                        double maxExtent = 0.0;
                        double meanCoordinate = 0.0;
                        double largestCoordinate = 0.0;
                        double overlapLow = double.MinValue;
                        double overlapHigh = double.MaxValue;
                        java.util.Iterator nodeIterator = layer.iterator();
                        while (nodeIterator.hasNext())
                        {
                            LayoutNode layoutNode = (LayoutNode)nodeIterator.next();
                            if (!layoutNode.IsActive() && !layoutNode.IsPlaced())
                            {
                                freeCount++;
                                TSDNode node = layoutNode.GetDrawingNode();
                                double coordinate = this.GetOrthogonalCoordinate(node);
                                double extent = this.GetNodeExtent(node);
                                if (maxExtent < extent)
                                {
                                    maxExtent = extent;
                                    largestCoordinate = coordinate;
                                }
                                meanCoordinate += coordinate;
                                overlapLow = java.lang.Math.max(overlapLow, coordinate - extent / 2.0);
                                overlapHigh = java.lang.Math.min(overlapHigh, coordinate + extent / 2.0);
                            }
                        }
                        // freeCount is at least 1 here, since the layer was counted as having free
                        // nodes.
                        meanCoordinate /= freeCount;
                        layerExtents[slot] = maxExtent;
                        // If the spans of all free nodes share a common point, the layer centers
                        // on the largest node (the first one on ties). Otherwise it centers on the
                        // mean. When every extent is 0, largestCoordinate stays 0.
                        if (overlapLow <= overlapHigh)
                        {
                            layerCenters[slot] = largestCoordinate;
                        }
                        else
                        {
                            layerCenters[slot] = meanCoordinate;
                        }
                        slot++;
                    }
                }
                // Each extent becomes the gap to the next free layer, half of each. Example: 20,
                // 40, 10 becomes 30, 25, 10; the last entry keeps its own value.
                for (int i = 0; i < freeLayerCount - 1; i++)
                {
                    layerExtents[i] = (layerExtents[i] + layerExtents[i + 1]) / 2.0;
                }
                double[] solved = new double[freeLayerCount];
                ConstraintSolver5.SolveWithUnitWeights(freeLayerCount, layerExtents, layerCenters, solved);
                double[] levelPositions = new double[layerCount];
                // A layer without free nodes sits at the far edge of the previous free layer.
                // Layers before the first free layer sit at its near edge. Example: solved[0] 100
                // and extent 30 put them at 85.
                double levelEnd = solved[0] - layerExtents[0] / 2.0;
                slot = 0;
                for (int j = 0; j < layerCount; j++)
                {
                    if (hasFreeNodes[j])
                    {
                        levelPositions[j] = solved[slot];
                        levelEnd = levelPositions[j] + layerExtents[slot] / 2.0;
                        slot++;
                    }
                    else
                    {
                        levelPositions[j] = levelEnd;
                    }
                }
                java.util.Iterator edgeIterator = this.graph.edges().iterator();
                while (edgeIterator.hasNext())
                {
                    TSDEdge edge = (TSDEdge)edgeIterator.next();
                    TSDNode source = (TSDNode)edge.getSourceNode();
                    TSDNode target = (TSDNode)edge.getTargetNode();
                    LayoutNode sourceNode = this.layeredGraph.GetNode(source);
                    LayoutNode targetNode = this.layeredGraph.GetNode(target);
                    int low = sourceNode.GetRank();
                    int high = targetNode.GetRank();
                    if (!sourceNode.IsActive() && !targetNode.IsActive() && low != high)
                    {
                        // The ranks are copied here because low and high are reused by the search
                        // below.
                        double sourceLevel = low;
                        double targetLevel = high;
                        TSPoint[] points = this.GetEdgePoints(edge);
                        int pointCount = points.Length;
                        // The ends take their ranks exactly. Inner points are turned into
                        // fractional ranks.
                        points[0].setY(sourceLevel);
                        points[pointCount - 1].setY(targetLevel);
                        for (int j = 1; j < pointCount - 1; j++)
                        {
                            double y = points[j].getY();
                            low = 0;
                            high = layerCount - 1;
                            // Ends with levelPositions[low] <= y < levelPositions[high] when
                            // levelPositions ascends and y is in range. Example: positions 100 and
                            // 150 at ranks 2 and 3, with y 125, give 2.5.
                            while (low + 1 < high)
                            {
                                int middle = (low + high) / 2;
                                if (levelPositions[middle] <= y)
                                {
                                    low = middle;
                                }
                                else
                                {
                                    high = middle;
                                }
                            }
                            points[j].setY(low + (y - levelPositions[low]) / (levelPositions[high] - levelPositions[low]));
                        }
                        paths.put(edge, points);
                    }
                }
                result = paths;
            }
            return result;
        }

        private bool IsVertical()
        {
            // Modes 0 and 2 count as not vertical; every other mode is vertical.
            return this.mode != 0 && this.mode != 2;
        }

        private bool IsFlipped()
        {
            // Modes 0 and 1 flip the rank axis.
            return this.mode == 1 || this.mode == 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BendPositionAdjuster()
        {
            GC.KeepAlive(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void Execute()
        {
            this.LoadContext();
            this.AdjustPositions();
        }
    }
}
