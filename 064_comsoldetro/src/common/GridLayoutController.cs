using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class ForceLayoutAlgorithm : EdgeNormalizer
    {
        internal int nodeCount;

        private LayoutMetrics[] nodeMetrics;

        private double currentCut;

        private double bestCut;

        private double stepFactor;

        private double stepSize;

        private double totalSpan;

        private double momentumFactor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForceLayoutAlgorithm() : base()
        {
            ResetBestCut();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunIterations()
        {
            ScaledNodeModel model = (ScaledNodeModel)GetOwner();
            int num = nodeCount;
            bestCut = 1E+100;
            stepFactor = 1f;
            int num2 = 0;
            int num3 = 0;
            int i = 30;
            // i is limited to num/2+4, so small graphs use less patience. For example, with 10
            // nodes, i = min(30, 9) = 9, and num4 = sqrt(10)*5 + 18, which is about 33.
            if (i > num / 2 + 4)
            {
                i = num / 2 + 4;
            }
            int num4 = (int)(java.lang.Math.sqrt((double)num) * 5.0 + 2 * i);
            if (num4 > 300)
            {
                num4 = 300;
            }
            // A model value of 2 triples the iteration budgets. A value of 0 cuts them down, and
            // the cut is smaller when the positions are pinned.
            if (model.GetDefaultValue() == 2)
            {
                i *= 3;
                num4 *= 3;
            }
            else if (model.GetDefaultValue() == 0)
            {
                if (model.IsPinned())
                {
                    i = i / 3 + 3;
                    num4 = num4 / 3 + 2;
                }
                else
                {
                    i = i / 4 + 3;
                    num4 = num4 / 2 + 2;
                }
            }
            double num5 = 0.0;
            int num6 = 0;
            // Both num2 and num3 reset whenever the cut improves. The loop ends after about num4/2
            // steps in a row without an improvement, because num2 rises twice per step.
            while (num2 <= num4)
            {
                Step();
                num2++;
                if (currentCut < bestCut)
                {
                    bestCut = currentCut;
                    num2 = 0;
                    num3 = 0;
                    num6 = 0;
                }
                // num5 holds the previous cut. When a step makes the cut worse, the patience
                // counter restarts and num3 starts counting. Once num3 passes i, stepFactor
                // shrinks by 1.3.
                if (currentCut > num5)
                {
                    num2 = 0;
                    num6 = 1;
                }
                if (num6 != 0)
                {
                    num3++;
                }
                num5 = currentCut;
                num2++;
                if (num3 > i)
                {
                    num3 = 0;
                    stepFactor /= 1.3;
                    num6 = 0;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializePositions()
        {
            ScaledNodeModel model = (ScaledNodeModel)GetOwner();
            if (!model.IsPinned())
            {
                java.util.Random random = new java.util.Random(1L);
                double num = nodeCount;
                // Random start positions fall in [0, 1/(n/2*(n-n/2))). The fixed seed of 1 makes
                // the layout repeat the same way from run to run.
                double num2 = 1.0 / (num / 2.0 * (num - num / 2.0));
                for (int i = 0; i < nodeCount; i++)
                {
                    LayoutMetrics metrics = nodeMetrics[i];
                    metrics.Left = random.nextDouble() * num2;
                }
            }
            ProjectPositions();
            // Once sorted, elements 0 and n-1 are the minimum and maximum positions. Subtracting
            // their midpoint centres the layout on 0.
            double num3 = (nodeMetrics[0].Left + nodeMetrics[nodeCount - 1].Left) / 2.0;
            for (int j = 0; j < nodeCount; j++)
            {
                LayoutMetrics metrics2 = nodeMetrics[j];
                metrics2.Left -= num3;
            }
            ProjectPositions();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeForces()
        {
            int num = 0;
            while (num < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[num];
                double num2 = 0.0;
                double left = metrics.Left;
                for (int i = 0; i < metrics.Items.size(); i++)
                {
                    WeightedItem item = (WeightedItem)metrics.Items.get(i);
                    LayoutMetrics metrics2 = item.Metrics;
                    if (metrics2.Left < left)
                    {
                        num2 -= item.Weight;
                    }
                    else
                    {
                        num2 += item.Weight;
                    }
                }
                metrics.Top = num2;
                num++;
            }
        }

        private double ComputeCost()
        {
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;
            LayoutMetrics[] array = nodeMetrics;
            int i = num3;
            num3++;
            LayoutMetrics metrics = array[i];
            while (num3 < nodeCount)
            {
                array = nodeMetrics;
                int j = num3;
                num3++;
                LayoutMetrics metrics2 = array[j];
                num2 += metrics.Span;
                // Each gap between neighbours in sorted order is weighted by span on the left
                // times span on the right. With spans 1,1,2 (total 4), the first gap counts 1*3 =
                // 3 and the second counts 2*2 = 4.
                num += (metrics2.Left - metrics.Left) * num2 * (totalSpan - num2);
                metrics = metrics2;
            }
            return num;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double FindBestCut()
        {
            double a = 1E+100;
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;
            int num4 = 0;
            int j = 0;
            while (j < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[j];
                double a2 = metrics.Left;
                for (int i = 0; i < metrics.Items.size(); i++)
                {
                    WeightedItem item = (WeightedItem)metrics.Items.get(i);
                    LayoutMetrics metrics2 = item.Metrics;
                    if (metrics2.Left > a2)
                    {
                        num += item.Weight;
                    }
                    else if (metrics2.Left < a2)
                    {
                        num -= item.Weight;
                    }
                }
                num2 += metrics.Span;
                // This compares cut weight over balance without dividing, so num2*(totalSpan-num2)
                // can be zero at the last node. At the last node the right side is empty, so the
                // test compares num against a*0.
                if (num < a * num2 * (totalSpan - num2))
                {
                    // The ratio is the cut weight divided by the product of the two side spans.
                    // num4 records how many sorted nodes fall on the lower side of the best cut.
                    a = num / (num2 * (totalSpan - num2));
                    // The cut is placed after sorted node num3. This means the lower side always
                    // holds at least one node.
                    num4 = num3 + 1;
                }
                num3++;
                j++;
            }
            // Group flags are only rewritten when this cut beats the best one seen so far. The
            // final Flagged values therefore belong to the best cut and not the latest one.
            if (a < bestCut)
            {
                num3 = 0;
                j = 0;
                while (j < nodeCount)
                {
                    LayoutMetrics metrics = nodeMetrics[j];
                    if (num3 < num4)
                    {
                        metrics.Flagged = false;
                    }
                    else
                    {
                        metrics.Flagged = true;
                    }
                    num3++;
                    j++;
                }
            }
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProjectPositions()
        {
            TSServiceInterruptHelper.isInterrupted();
            SortNodes();
            currentCut = FindBestCut();
            double num = 0.0;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double f = metrics.Span;
                // This sets Top to the gradient of the balanced-cost term for the sorted order.
                // With spans 1,1,2 (total 4), the values are 1*(-4+1+0) = -3, 1*(-4+1+2) = -1 and
                // 2*(-4+2+4) = 4, which add up to zero.
                metrics.Top = f * (-totalSpan + f + 2.0 * num);
                num += f;
            }
            double num2 = ComputeCost();
            double num3 = 0.0;
            num = 0.0;
            int num4 = 0;
            LayoutMetrics[] array = nodeMetrics;
            int k = num4;
            num4++;
            LayoutMetrics metrics2 = array[k];
            while (num4 < nodeCount)
            {
                array = nodeMetrics;
                int j = num4;
                num4++;
                LayoutMetrics metrics3 = array[j];
                num += metrics2.Span;
                num3 += (metrics3.Top - metrics2.Top) * num * (totalSpan - num);
                metrics2 = metrics3;
            }
            double num5 = 1.0;
            if (java.lang.Math.abs(num3) > 1E-20)
            {
                // The step is chosen so that, to first order along Top, the cost from ComputeCost
                // comes out at 1. This pins the scale of the layout. When the directional change
                // is near zero, the step of 1 is left as it is.
                num5 = (1.0 - num2) / (num3 * 1.0);
            }
            for (int l = 0; l < nodeCount; l++)
            {
                LayoutMetrics metrics4 = nodeMetrics[l];
                metrics4.Left += metrics4.Top * num5;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyForces()
        {
            double num = 0.0;
            double num2 = nodeMetrics[0].Left;
            double num3 = num2;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double b = metrics.Top;
                if (b > num)
                {
                    num = b;
                }
                else if (-b > num)
                {
                    num = -b;
                }
                if (metrics.Left > num3)
                {
                    num3 = metrics.Left;
                }
                if (metrics.Left < num2)
                {
                    num2 = metrics.Left;
                }
            }
            if (java.lang.Math.abs(num) < 1E-20)
            {
                return;
            }
            double num4 = num3 - num2;
            // The step scales the current extent of the layout by the largest absolute force. One
            // seventh of the extent, times stepFactor, is the furthest any node moves. If the
            // extent is zero, the step falls back to 1.
            stepSize = num4 / num / 7.0 * stepFactor;
            if (java.lang.Math.abs(stepSize) < 1E-20)
            {
                stepSize = 1.0;
            }
            for (int j = 0; j < nodeCount; j++)
            {
                LayoutMetrics metrics2 = nodeMetrics[j];
                metrics2.Left += metrics2.Top * stepSize;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyVelocities()
        {
            double num = 0.0;
            double num2 = nodeMetrics[0].Left;
            double num3 = num2;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double c = metrics.Right;
                if (c > num)
                {
                    num = c;
                }
                else if (-c > num)
                {
                    num = -c;
                }
                if (metrics.Left > num3)
                {
                    num3 = metrics.Left;
                }
                if (metrics.Left < num2)
                {
                    num2 = metrics.Left;
                }
            }
            if (java.lang.Math.abs(num) < 1E-20)
            {
                return;
            }
            double num4 = num3 - num2;
            stepSize = num4 / num / 7.0 * stepFactor;
            if (java.lang.Math.abs(stepSize) < 1E-20)
            {
                stepSize = 1.0;
            }
            for (int j = 0; j < nodeCount; j++)
            {
                LayoutMetrics metrics2 = nodeMetrics[j];
                metrics2.Left += metrics2.Right * stepSize;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForceStep()
        {
            ComputeForces();
            ApplyForces();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeGradient()
        {
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                metrics.Bottom = metrics.Left;
            }
            ForceStep();
            ProjectPositions();
            double num = 0.0;
            // When stepSize is below 1E-20, num stays 0, which yields a zero gradient rather than
            // a division by zero.
            if (stepSize >= 1E-20)
            {
                num = 1.0 / stepSize;
            }
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics2 = nodeMetrics[i];
                // Top becomes the displacement from the force step plus projection, divided by
                // stepSize. The positions are then restored from Bottom, so this call only
                // measures a direction and never moves nodes.
                metrics2.Top = (metrics2.Left - metrics2.Bottom) * num;
                metrics2.Left = metrics2.Bottom;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortNodes()
        {
            QuickSort(0, nodeCount - 1);
            InsertionSort();
        }

        private void InsertionSort()
        {
            for (int j = 1; j < nodeCount; j++)
            {
                LayoutMetrics metrics = nodeMetrics[j];
                int i = j;
                while (i >= 1 && nodeMetrics[i - 1].Left > metrics.Left)
                {
                    nodeMetrics[i] = nodeMetrics[i - 1];
                    i--;
                }
                nodeMetrics[i] = metrics;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuickSort(int left, int right)
        {
            // Ranges with fewer than 11 elements are left for the InsertionSort pass in SortNodes
            // to finish. Because of this, QuickSort alone never gives a fully sorted array.
            if (left + 10 > right)
            {
                return;
            }
            double num = (double)MedianOfThree(left, right);
            int num2 = left;
            int num3 = right - 1;
            while (true)
            {
                num2++;
                if (!(nodeMetrics[num2].Left < num))
                {
                    do
                    {
                        num3--;
                    }
                    while (nodeMetrics[num3].Left > num);
                    if (num2 >= num3)
                    {
                        break;
                    }
                    LayoutMetrics metrics = nodeMetrics[num2];
                    nodeMetrics[num2] = nodeMetrics[num3];
                    nodeMetrics[num3] = metrics;
                }
            }
            Swap(num2, right - 1);
            QuickSort(left, num2 - 1);
            QuickSort(num2 + 1, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double MedianOfThree(int left, int right)
        {
            int num = (left + right) / 2;
            if (nodeMetrics[left].Left > nodeMetrics[num].Left)
            {
                Swap(left, num);
            }
            if (nodeMetrics[left].Left > nodeMetrics[right].Left)
            {
                Swap(left, right);
            }
            if (nodeMetrics[num].Left > nodeMetrics[right].Left)
            {
                Swap(num, right);
            }
            // After the three swaps, left <= mid <= right. The pivot is parked at right-1, so the
            // partition scans only left+1 to right-2, and the ends act as sentinels.
            Swap(num, right - 1);
            return nodeMetrics[right - 1].Left;
        }

        private void Swap(int first, int second)
        {
            LayoutMetrics metrics = nodeMetrics[first];
            nodeMetrics[first] = nodeMetrics[second];
            nodeMetrics[second] = metrics;
        }

        private void ResetBestCut()
        {
            bestCut = 0.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeSpans()
        {
            TSServiceInterruptHelper.isInterrupted();
            int num = 0;
            for (int j = 0; j < nodeCount; j = j + 1)
            {
                // Spans at or below 0.0001 count as empty. If fewer than two nodes carry weight,
                // every span is set to 1 so the balance products never all vanish.
                if (nodeMetrics[j].Span > 0.0001)
                {
                    num++;
                }
            }
            if (num < 2)
            {
                for (int j = 0; j < nodeCount; j = j + 1)
                {
                    nodeMetrics[j].Span = 1.0;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double Optimize()
        {
            // With zero nodes, nothing is flagged. A single node goes into the lower group and
            // gives a cut value of 0.
            if (nodeCount == 0)
            {
                return 0.0;
            }
            if (nodeCount == 1)
            {
                nodeMetrics[0].Flagged = false;
                return 0.0;
            }
            stepFactor = 1.0;
            this.momentumFactor = 1.3;
            totalSpan = 0.0;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                totalSpan += metrics.Span;
            }
            InitializePositions();
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics2 = nodeMetrics[i];
                metrics2.Right = 0.0;
                // Scale stores the previous position used for damping in Step. Right is the
                // velocity and starts at zero.
                metrics2.Scale = metrics2.Left;
            }
            RunIterations();
            return bestCut;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Step()
        {
            TSServiceInterruptHelper.isInterrupted();
            ComputeGradient();
            double num = 0.0;
            double num2 = 0.0;
            int num3 = 0;
            while (num3 < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[num3];
                num += metrics.Top * metrics.Right;
                num2 += metrics.Right * metrics.Right;
                num3++;
            }
            double num4 = 0.0;
            if (java.lang.Math.abs(num2) > 0.01)
            {
                // The momentum coefficient is clamped to [0, 0.99]. If the raw value goes past
                // 1.2, momentumFactor is lowered by 1.02 each time so later steps damp more.
                num4 = -momentumFactor * num / num2;
                if (num4 < 0.0)
                {
                    num4 = 0.0;
                }
                if (num4 > 0.99)
                {
                    if (num4 > 1.2)
                    {
                        momentumFactor /= 1.02;
                    }
                    num4 = 0.99;
                }
            }
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics2 = nodeMetrics[i];
                metrics2.Right = metrics2.Right * num4 + metrics2.Top;
                // Left is averaged with the position saved from the previous step (Scale) before
                // velocities are applied. This halves each move and damps oscillation.
                metrics2.Left = (metrics2.Left + metrics2.Scale) * 0.5;
                metrics2.Scale = metrics2.Left;
            }
            ApplyVelocities();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int GetStatus()
        {
            AlgorithmData v = base.GetOwner();
            AlgorithmData v2 = base.GetParentOwner();
            int num;
            if (v == null)
            {
                return 1;
            }
            else if (v2 == null)
            {
                num = 3;
            }
            else
            {
                num = 0;
            }
            ScaledNodeModel model = (ScaledNodeModel)v;
            PrinoVan prinoVan = model.GetGraph();
            // Only default values 0, 1 and 2 are accepted. Status 23 means a negative node rank
            // and 17 means a negative edge value. Otherwise the status reflects which owners are
            // present.
            if (model.GetDefaultValue() != 0 && model.GetDefaultValue() != 1 && model.GetDefaultValue() != 2)
            {
                return 22;
            }
            Iterator it = prinoVan.nodes().iterator();
            while (true)
            {
                if (it.hasNext())
                {
                    TSNode tsNode = (TSNode)it.next();
                    if (model.GetNodeRank(tsNode) < 0)
                    {
                        break;
                    }
                }
                else
                {
                    it = prinoVan.edges().iterator();
                    while (it.hasNext())
                    {
                        TSEdge tse = (TSEdge)it.next();
                        if (model.GetEdgeValue(tse) < 0)
                        {
                            return 17;
                        }
                    }
                    return num;
                }
            }
            return 23;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Prepare()
        {
            NodeDoubleMap result = (NodeDoubleMap)GetParentOwner();
            result.SetDefault(0.0);
        }

        protected internal override void Setup()
        {
        }

        protected internal override void ApplyProcessing()
        {
        }

        protected internal override void ApplyResult()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override DisconnectedGraphData CreateContext()
        {
            return new DisconnectedGraphData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int Compute()
        {
            TSServiceInterruptHelper.isInterrupted();
            ScaledNodeModel model = (ScaledNodeModel)base.GetOwner();
            PrinoVan prinoVan = model.GetGraph();
            int num = prinoVan.numberOfNodes();
            List list = prinoVan.nodes();
            TSHashMap tsHashMap = new TSHashMap(list.size());
            nodeMetrics = new LayoutMetrics[num];
            nodeCount = num;
            int num2 = 0;
            int num3 = 0;
            Iterator enumerator = list.iterator();
            while (enumerator.hasNext())
            {
                if (num3 <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    num3 = 1000;
                }
                TSNode tsNode = (TSNode)enumerator.next();
                LayoutMetrics metrics = new LayoutMetrics();
                // The node rank becomes the span, which is its balance weight. The model's stored
                // value becomes the starting position, which InitializePositions overwrites unless
                // the model is pinned.
                metrics.Span = (double)model.GetNodeRank(tsNode);
                metrics.Left = model.GetValue(tsNode);
                tsHashMap.put(tsNode, metrics);
                LayoutMetrics[] array = nodeMetrics;
                int num4 = num2;
                num2++;
                array[num4] = metrics;
                num3--;
            }
            NormalizeSpans();
            List list2 = prinoVan.edges();
            num3 = 0;
            enumerator = list2.iterator();
            while (enumerator.hasNext())
            {
                if (num3 <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    num3 = 1000;
                }
                TSEdge tSEdge = (TSEdge)enumerator.next();
                LayoutMetrics source = (LayoutMetrics)tsHashMap.get(tSEdge.getSourceNode());
                LayoutMetrics target = (LayoutMetrics)tsHashMap.get(tSEdge.getTargetNode());
                double num5 = (double)model.GetEdgeValue(tSEdge);
                // Self-loops are skipped. Each other edge is stored on both endpoints with the
                // same weight, so forces and cuts are symmetric. Parallel edges add up.
                if (source != target)
                {
                    WeightedItem item = new WeightedItem();
                    item.Weight = num5;
                    item.Metrics = target;
                    source.Items.add(item);
                    WeightedItem item2 = new WeightedItem();
                    item2.Weight = num5;
                    item2.Metrics = source;
                    target.Items.add(item2);
                }
                num3--;
            }
            double num6 = Optimize();
            NodeDoubleMap result = (NodeDoubleMap)GetParentOwner();
            TSArrayList tsarrayList = new TSArrayList(2);
            TSArrayList.InitializeStatics();
            TSArrayList lowerGroup = new TSArrayList(list.size());
            TSArrayList.InitializeStatics();
            TSArrayList upperGroup = new TSArrayList(list.size());
            tsarrayList.add(lowerGroup);
            tsarrayList.add(upperGroup);
            num3 = 0;
            enumerator = list.iterator();
            while (enumerator.hasNext())
            {
                if (num3 <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    num3 = 1000;
                }
                TSNode tsNode2 = (TSNode)enumerator.next();
                LayoutMetrics metrics4 = (LayoutMetrics)tsHashMap.get(tsNode2);
                result.SetValue(tsNode2, metrics4.Left);
                if (metrics4.Flagged)
                {
                    upperGroup.add(tsNode2);
                }
                else
                {
                    lowerGroup.add(tsNode2);
                }
                num3--;
            }
            // The default value of the result map carries the best cut ratio. Flagged nodes go
            // into the second group.
            result.SetDefault(num6);
            result.SetGroups(tsarrayList);
            return 0;
        }
    }

    [SourceFile(null)]
    public class ScaledNodeModel : GraphAttributeMap
    {
        internal bool pinned;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScaledNodeModel(PrinoVan tsg) : base(tsg)
        {
            ResetPinned();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetValue(TSNode tsn, double value)
        {
            GetOrCreateNodeMetrics(tsn).Weight = value;
        }

        public virtual void SetPinned(bool value)
        {
            bool flag = value;
            pinned = (flag ? 1 : 0) != 0;
        }

        public virtual bool IsPinned()
        {
            return pinned;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double GetValue(TSNode tsn)
        {
            return GetOrCreateNodeMetrics(tsn).Weight;
        }

        private void ResetPinned()
        {
            pinned = false;
        }
    }

    [SourceFile(null)]
    public class GraphAttributeStore : AbstractGraphObject
    {
        private double spacing;
        private int level;
        private bool directed;
        private List orderedNodes;
        private Map values;
        private java.util.Set flaggedEdges;
        private Map levels;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphAttributeStore(PrinoVan tsg) : base(tsg)
        {
            this.spacing = 0.0;
            this.level = 0;
            this.directed = true;
            this.orderedNodes = new ObjectLinkedList();
            this.values = new TSHashMap();
            this.flaggedEdges = new ObjectHashSet();
            this.levels = new TSHashMap();
        }

        public virtual List GetOrderedNodes()
        {
            return orderedNodes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetOrderedNodes(List l)
        {
            orderedNodes = new TSArrayList(l);
        }

        public virtual double GetSpacing()
        {
            return spacing;
        }

        public virtual void SetSpacing(double value)
        {
            spacing = value;
        }

        internal override bool HasLevel()
        {
            return true;
        }

        internal override int GetLevel()
        {
            return level;
        }

        internal override void SetLevel(int value)
        {
            level = value;
        }

        internal override bool HasNodeValue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetNodeValue(TSNode tsn)
        {
            Integer integer = (Integer)this.values.get(tsn);
            if (integer == null)
            {
                return 0;
            }
            return integer.intValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetNodeValue(TSNode tsn, int value)
        {
            values.put(tsn, new Integer(value));
        }

        internal override bool HasEdgeValue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int GetEdgeValue(TSEdge tse)
        {
            Integer integer = (Integer)this.values.get(tse);
            if (integer == null)
            {
                return 1;
            }
            // An edge with no stored value counts as weight 1. A node with no stored value counts
            // as 0. Both are kept in the same map.
            return integer.intValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetEdgeValue(TSEdge tse, int value)
        {
            values.put(tse, new Integer(value));
        }

        internal override bool HasUndirected()
        {
            return true;
        }

        internal override bool IsUndirected()
        {
            // The stored flag holds the inverse of undirected, and new stores start out directed.
            return (directed ? 0 : 1) != 0;
        }

        internal override void SetUndirected(bool value)
        {
            bool flag = value;
            directed = (flag ? 0 : 1) != 0;
        }

        internal override bool HasEdgeFlag()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetEdgeFlag(TSEdge tse, bool value)
        {
            bool exists = value;
            if (exists)
            {
                flaggedEdges.add(tse);
                return;
            }
            flaggedEdges.remove(tse);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override bool GetEdgeFlag(TSEdge tse)
        {
            return flaggedEdges.contains(tse);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeLevel(TSNode tsn, int value)
        {
            levels.put(tsn, new Integer(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeLevel(TSNode tsn)
        {
            Integer integer = (Integer)this.levels.get(tsn);
            if (integer == null)
            {
                // A node with no stored level counts as 1.
                return 1;
            }
            return integer.intValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            if (values != null)
            {
                this.values.clear();
            }
            if (levels != null)
            {
                this.levels.clear();
            }
            base.Clear();
        }

    }

    [Implements(new string[] { "java.util.Iterator" })]
    [SourceFile(null)]
    public class TSDLListIterator : java.lang.Object, Iterator
    {
        protected internal TSDLList list;

        protected internal TSDListCell currentCell;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDLListIterator(TSDLList tsdll)
        {
            this.list = tsdll;
            this.currentCell = this.list.firstCell();
        }

        public virtual bool hasNext()
        {
            return ((object)this.currentCell == null ? false : true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object next()
        {
            if (currentCell != null)
            {
                object tsdlobject = currentCell.getObject();
                currentCell = currentCell.getNext();
                return tsdlobject;
            }
            // Calling past the end throws, as the java.util.Iterator contract requires.
            throw new NoSuchElementException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void remove()
        {
            TSDListCell tSDListCell = currentCell != null ? currentCell.getPrevious() : this.list.lastCell();
            if (tSDListCell != null)
            {
                // The cell removed is the one last returned by next(). The cursor stays on the
                // following cell, so the next call to next() returns the element after it.
                this.list.removeCell(tSDListCell);
            }
        }
    }
}

namespace com.soldetro.util
{
    [SourceFile(null)]
    [Serializable]
    public class TSDLList : TSDList
    {
        private const long serialVersionUID = -3169379403240453215L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSDListCell firstCell()
        {
            return base.firstCell();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSDListCell removeCell(TSDListCell tsdlc)
        {
            return base.removeCell(tsdlc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDLList() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSDListCell appendCell(TSDListCell tsdlc)
        {
            return insertCell(lastCell(), tsdlc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSDListCell appendObject(object obj)
        {
            return insertCell(lastCell(), new TSDList.OwnedCell((TSDList)this, obj));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDLList(Collection c) : base(c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSDListCell lastCell()
        {
            return base.lastCell();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual TSDListCell prependObject(object obj)
        {
            // Inserting after null places the new cell at the head of the list.
            TSDListCell result = insertCell(null, new TSDList.OwnedCell((TSDList)this, obj));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual TSDListCell prependCell(TSDListCell tsdlc)
        {
            return insertCell(null, tsdlc);
        }

        [HideFromJava]
        protected TSDLList(SerializationInfo f, StreamingContext g) : base(f, g)
        {
        }
    }

}
