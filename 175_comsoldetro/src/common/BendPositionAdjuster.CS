using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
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
            int num = edge.numberOfPathNodes() + 2;
            TSPoint[] array = new TSPoint[num];
            array[0] = new TSPoint(edge.getLocalSourceCenter().getX(), -edge.getLocalSourceCenter().getY());
            array[num - 1] = new TSPoint(edge.getLocalTargetCenter().getX(), -edge.getLocalTargetCenter().getY());
            int index = 1;
            java.util.Iterator bendIterator = edge.bendIterator();
            while (bendIterator.hasNext())
            {
                TSPNode tSPNode = (TSPNode)bendIterator.next();
                array[index++] = new TSPoint(tSPNode.getLocalCenterX(), -tSPNode.getLocalCenterY());
            }
            bool swapAxes = !this.IsVertical();
            if (swapAxes)
            {
                for (int i = 0; i < num; i++)
                {
                    double x = array[i].getX();
                    array[i].setX(-array[i].getY());
                    array[i].setY(-x);
                }
            }
            bool flip = this.IsFlipped();
            if (flip)
            {
                for (int i = 0; i < num; i++)
                {
                    array[i].setY(-array[i].getY());
                }
            }
            return array;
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

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.Map ComputeBendPositions(java.util.Map edgePaths)
        {
            TSHashMap tSHashMap = new TSHashMap((int)(this.graph.numberOfEdges() * 1.5));
            java.util.Iterator edgeIterator = this.graph.edges().iterator();
            while (edgeIterator.hasNext())
            {
                TSDEdge tSDEdge = (TSDEdge)edgeIterator.next();
                TSDNode tSDNode = (TSDNode)tSDEdge.getSourceNode();
                TSDNode tSDNode2 = (TSDNode)tSDEdge.getTargetNode();
                LayoutNode sourceNode = this.layeredGraph.GetNode(tSDNode);
                LayoutNode targetNode = this.layeredGraph.GetNode(tSDNode2);
                int num = sourceNode.GetRank();
                int num2 = targetNode.GetRank();
                bool flag = !sourceNode.IsActive() && !targetNode.IsActive() && !this.layeredGraph.GetChainNodes(tSDEdge).isEmpty() && num != num2;
                if (flag)
                {
                    TSPoint[] array = (TSPoint[])edgePaths.get(tSDEdge);
                    int num3 = array.Length;
                    bool flag2 = num > num2;
                    if (flag2)
                    {
                        for (int i = 0; i < num3 / 2; i++)
                        {
                            TSPoint tSPoint = array[i];
                            array[i] = array[num3 - 1 - i];
                            array[num3 - 1 - i] = tSPoint;
                        }
                        int num4 = num;
                        num = num2;
                        num2 = num4;
                    }
                    java.util.Iterator iterator = this.layeredGraph.GetChainNodes(tSDEdge).iterator();
                    double num5 = array[0].getX();
                    double num6 = num;
                    int num7 = num + 1;
                    int j = 1;
                    while (iterator.hasNext())
                    {
                        double num8 = array[j].getX();
                        double num9 = array[j].getY();
                        double num10 = num7;
                        bool flag3 = num10 < num9 + 0.1;
                        if (flag3)
                        {
                            tSHashMap.put(iterator.next(), new java.lang.Double(num5 + (num8 - num5) / (num9 - num6) * (num10 - num6)));
                            num7++;
                        }
                        else
                        {
                            num5 = num8;
                            num6 = num9;
                            j++;
                        }
                    }
                }
            }
            return tSHashMap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetOrthogonalCoordinate(TSDNode node)
        {
            double num = -node.getLocalCenterY();
            bool useX = !this.IsVertical();
            if (useX)
            {
                num = -node.getLocalCenterX();
            }
            bool flip = this.IsFlipped();
            if (flip)
            {
                num = -num;
            }
            return num;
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
            LayoutContext2 context = (LayoutContext2)this.e();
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
            TSHashMap paths = new TSHashMap(this.layeredGraph.numberOfEdges());
            int num = this.layeredGraph.GetLayerCount();
            int num2 = 0;
            bool[] array = new bool[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = false;
                java.util.Iterator layerIterator = this.layeredGraph.GetLayer(i).iterator();
                while (layerIterator.hasNext() && !array[i])
                {
                    LayoutNode layoutNode = (LayoutNode)layerIterator.next();
                    bool flag = !layoutNode.IsActive() && !layoutNode.IsPlaced();
                    if (flag)
                    {
                        array[i] = true;
                    }
                }
                bool flag2 = array[i];
                if (flag2)
                {
                    num2++;
                }
            }
            bool flag3 = num2 == 0;
            java.util.Map result;
            if (flag3)
            {
                result = paths;
            }
            else
            {
                double[] array2 = new double[num2];
                double[] array3 = new double[num2];
                int num3 = 0;
                for (int i = 0; i < num; i++)
                {
                    bool hasNodes = array[i];
                    if (hasNodes)
                    {
                        TSArrayList tSArrayList = this.layeredGraph.GetLayer(i);
                        int num4 = 0;
                        double num5 = 0.0;
                        double num6 = 0.0;
                        double num7 = 0.0;
                        double num8 = -1.7976931348623157E+308;
                        double num9 = 1.7976931348623157E+308;
                        java.util.Iterator nodeIterator = tSArrayList.iterator();
                        while (nodeIterator.hasNext())
                        {
                            LayoutNode layoutNode2 = (LayoutNode)nodeIterator.next();
                            bool flag4 = !layoutNode2.IsActive() && !layoutNode2.IsPlaced();
                            if (flag4)
                            {
                                num4++;
                                TSDNode tSDNode = layoutNode2.GetDrawingNode();
                                double num10 = this.GetOrthogonalCoordinate(tSDNode);
                                double num11 = this.GetNodeExtent(tSDNode);
                                bool flag5 = num5 < num11;
                                if (flag5)
                                {
                                    num5 = num11;
                                    num7 = num10;
                                }
                                num6 += num10;
                                num8 = java.lang.Math.max(num8, num10 - num11 / 2.0);
                                num9 = java.lang.Math.min(num9, num10 + num11 / 2.0);
                            }
                        }
                        num6 /= num4;
                        array2[num3] = num5;
                        bool flag6 = num8 <= num9;
                        if (flag6)
                        {
                            array3[num3] = num7;
                        }
                        else
                        {
                            array3[num3] = num6;
                        }
                        num3++;
                    }
                }
                for (int i = 0; i < num2 - 1; i++)
                {
                    array2[i] = (array2[i] + array2[i + 1]) / 2.0;
                }
                double[] solved = new double[num2];
                ConstraintSolver5.SolveWithUnitWeights(num2, array2, array3, solved);
                double[] levelPositions = new double[num];
                double num12 = solved[0] - array2[0] / 2.0;
                num3 = 0;
                for (int j = 0; j < num; j++)
                {
                    bool flag7 = array[j];
                    if (flag7)
                    {
                        levelPositions[j] = solved[num3];
                        num12 = levelPositions[j] + array2[num3] / 2.0;
                        num3++;
                    }
                    else
                    {
                        levelPositions[j] = num12;
                    }
                }
                java.util.Iterator edgeIterator = this.graph.edges().iterator();
                while (edgeIterator.hasNext())
                {
                    TSDEdge tSDEdge = (TSDEdge)edgeIterator.next();
                    TSDNode tSDNode2 = (TSDNode)tSDEdge.getSourceNode();
                    TSDNode tSDNode3 = (TSDNode)tSDEdge.getTargetNode();
                    LayoutNode sourceNode = this.layeredGraph.GetNode(tSDNode2);
                    LayoutNode targetNode = this.layeredGraph.GetNode(tSDNode3);
                    int num13 = sourceNode.GetRank();
                    int num14 = targetNode.GetRank();
                    bool flag8 = !sourceNode.IsActive() && !targetNode.IsActive() && num13 != num14;
                    if (flag8)
                    {
                        double num15 = num13;
                        double num16 = num14;
                        TSPoint[] array4 = this.GetEdgePoints(tSDEdge);
                        int num17 = array4.Length;
                        array4[0].setY(num15);
                        array4[num17 - 1].setY(num16);
                        for (int j = 1; j < num17 - 1; j++)
                        {
                            double num18 = array4[j].getY();
                            num13 = 0;
                            num14 = num - 1;
                            while (num13 + 1 < num14)
                            {
                                int num19 = (num13 + num14) / 2;
                                bool flag9 = levelPositions[num19] <= num18;
                                if (flag9)
                                {
                                    num13 = num19;
                                }
                                else
                                {
                                    num14 = num19;
                                }
                            }
                            array4[j].setY(num13 + (num18 - levelPositions[num13]) / (levelPositions[num14] - levelPositions[num13]));
                        }
                        paths.put(tSDEdge, array4);
                    }
                }
                result = paths;
            }
            return result;
        }

        private bool IsVertical()
        {
            return this.mode != 0 && this.mode != 2;
        }

        private bool IsFlipped()
        {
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
