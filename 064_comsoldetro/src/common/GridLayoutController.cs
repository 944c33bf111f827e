/*
 * Splits a graph's nodes into two groups by a ratio cut, found through a one-dimensional layout.
 * ForceLayoutAlgorithm gives each node a position and moves nodes toward their weighted neighbours
 * with a momentum scheme. After each move it sorts the nodes by position and sweeps for the split
 * with the lowest cut weight divided by the product of the two sides' total spans. Compute copies
 * node ranks, start values and edge weights from a ScaledNodeModel into LayoutMetrics records, and
 * Optimize runs the iterations. The final positions, the best ratio and the two node groups go to
 * the parent owner's NodeDoubleMap; the records' fields serve as scratch state shared by all the
 * private steps, so their call order matters. GraphAttributeStore keeps integer node and edge
 * attributes in hash maps with defaults, and TSDLListIterator and TSDLList walk and edit a list
 * cell by cell.
 */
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
    /// <summary>
    /// Finds a two-way ratio cut of the owner's graph by iterating node positions on a line.
    /// GetStatus checks the model, Prepare resets the result's default, and Compute builds the
    /// working records, runs Optimize and writes positions, cut value and groups back.
    /// </summary>
    [SourceFile(null)]
    public class ForceLayoutAlgorithm : EdgeNormalizer
    {
        /// <summary>
        /// Number of entries in nodeMetrics; Compute sets it from the graph's node count, and every
        /// step uses it as its loop bound.
        /// </summary>
        internal int nodeCount;

        /// <summary>
        /// One record per node, re-sorted in place by Left on every ProjectPositions call, so an
        /// array index is a sorted rank and not graph order. Per record, Left is the position, Top
        /// a force or gradient scratch value, Right the velocity, Bottom a saved position, Scale
        /// the previous averaged position, Span the node weight and Flagged the chosen side.
        /// </summary>
        private LayoutMetrics[] nodeMetrics;

        /// <summary>
        /// Ratio from the latest FindBestCut, set inside ProjectPositions; RunIterations compares
        /// it with bestCut after each Step.
        /// </summary>
        private double currentCut;

        /// <summary>
        /// Lowest ratio seen so far. FindBestCut rewrites Flagged only when a sweep beats it, so
        /// after each Step the flags match the cut whose ratio is recorded here. Optimize returns
        /// it.
        /// </summary>
        private double bestCut;

        /// <summary>
        /// Multiplier on every move size, starting at 1. RunIterations divides it by 1.3 whenever
        /// too many worsening steps pile up, which shrinks later moves.
        /// </summary>
        private double stepFactor;

        /// <summary>
        /// Converts force or velocity units into position units; ApplyForces and ApplyVelocities
        /// set it. ComputeGradient divides by it to turn a displacement back into a per-unit
        /// direction.
        /// </summary>
        private double stepSize;

        /// <summary>
        /// Sum of all Span values, computed in Optimize after NormalizeSpans has run; totalSpan -
        /// leftSpan is the span to the right of a cut.
        /// </summary>
        private double totalSpan;

        /// <summary>
        /// Gain for the momentum coefficient in Step. Optimize sets it to 1.3, and Step divides it
        /// by 1.02 whenever the raw coefficient exceeds 1.2.
        /// </summary>
        private double momentumFactor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForceLayoutAlgorithm() : base()
        {
            // bestCut starts at 0 here; RunIterations replaces it with 1E+100 before its loop.
            ResetBestCut();
        }

        /// <summary>
        /// Repeats Step until progress stalls, with patience scaled to the graph size and to the
        /// model's GetDefaultValue mode. When it ends, bestCut holds the lowest ratio found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunIterations()
        {
            ScaledNodeModel model = (ScaledNodeModel)GetOwner();
            int nodes = nodeCount;
            // Starting this high lets the ratio from the first Step's sweep replace it, so the
            // flags are set from the first sweep onward.
            bestCut = 1E+100;
            stepFactor = 1f;
            int stallSteps = 0;
            int worseningSteps = 0;
            int worseningLimit = 30;
            // worseningLimit is limited to nodes/2+4, so small graphs use less patience. For example, with 10
            // nodes, worseningLimit = min(30, 9) = 9, and maxStallSteps = sqrt(10)*5 + 18, which is about 33.
            if (worseningLimit > nodes / 2 + 4)
            {
                worseningLimit = nodes / 2 + 4;
            }
            int maxStallSteps = (int)(java.lang.Math.sqrt((double)nodes) * 5.0 + 2 * worseningLimit);
            // The cap of 300 applies before any mode scaling, so mode 2 can still reach 900.
            if (maxStallSteps > 300)
            {
                maxStallSteps = 300;
            }
            // Mode 2 triples both limits, and mode 0 shrinks them, more for unpinned input; mode 1
            // keeps them. Continuing the 10-node case: mode 2 gives 27 and 99, mode 0 unpinned
            // gives 9/4+3 = 5 and 33/2+2 = 18, and mode 0 pinned gives 9/3+3 = 6 and 33/3+2 = 13.
            if (model.GetDefaultValue() == 2)
            {
                worseningLimit *= 3;
                maxStallSteps *= 3;
            }
            else if (model.GetDefaultValue() == 0)
            {
                if (model.IsPinned())
                {
                    worseningLimit = worseningLimit / 3 + 3;
                    maxStallSteps = maxStallSteps / 3 + 2;
                }
                else
                {
                    worseningLimit = worseningLimit / 4 + 3;
                    maxStallSteps = maxStallSteps / 2 + 2;
                }
            }
            // previousCut starts at 0, so a positive cut on the first step counts as worsening and
            // starts worseningSteps counting at once.
            double previousCut = 0.0;
            int worsening = 0;
            // Both stallSteps and worseningSteps reset whenever the cut improves. The loop ends after about maxStallSteps/2
            // steps in a row without an improvement, because stallSteps rises twice per step.
            while (stallSteps <= maxStallSteps)
            {
                // Step moves the nodes and, through the projection inside ComputeGradient,
                // refreshes currentCut and possibly the flags.
                Step();
                stallSteps++;
                if (currentCut < bestCut)
                {
                    bestCut = currentCut;
                    stallSteps = 0;
                    worseningSteps = 0;
                    worsening = 0;
                }
                // previousCut holds the previous cut. When a step makes the cut worse, the patience
                // counter restarts and worseningSteps starts counting. Once worseningSteps passes worseningLimit, stepFactor
                // shrinks by 1.3.
                if (currentCut > previousCut)
                {
                    stallSteps = 0;
                    worsening = 1;
                }
                if (worsening != 0)
                {
                    worseningSteps++;
                }
                previousCut = currentCut;
                stallSteps++;
                if (worseningSteps > worseningLimit)
                {
                    worseningSteps = 0;
                    stepFactor /= 1.3;
                    worsening = 0;
                }
            }
        }

        /// <summary>
        /// Seeds the positions and normalizes them. Unpinned models get pseudo-random values from a
        /// fixed seed of 1, so repeated runs on the same graph start the same way; pinned models
        /// keep the values Compute read from GetValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializePositions()
        {
            ScaledNodeModel model = (ScaledNodeModel)GetOwner();
            if (!model.IsPinned())
            {
                java.util.Random random = new java.util.Random(1L);
                double nodes = nodeCount;
                // range shrinks as the graph grows: for 4 nodes it is 1/(2*2) = 0.25, and for 5 it
                // is 1/(2.5*2.5) = 0.16, because nodes is a double and n/2 is not rounded.
                double range = 1.0 / (nodes / 2.0 * (nodes - nodes / 2.0));
                for (int i = 0; i < nodeCount; i++)
                {
                    LayoutMetrics metrics = nodeMetrics[i];
                    metrics.Left = random.nextDouble() * range;
                }
            }
            ProjectPositions();
            // After the first projection the array is sorted, so entries 0 and nodeCount-1 are the
            // extremes, and subtracting their midpoint centres the layout on 0. A uniform shift
            // keeps both the order and ComputeCost's value, so the second projection mainly
            // recomputes the cut on the centred layout.
            double midpoint = (nodeMetrics[0].Left + nodeMetrics[nodeCount - 1].Left) / 2.0;
            for (int j = 0; j < nodeCount; j++)
            {
                LayoutMetrics metrics2 = nodeMetrics[j];
                metrics2.Left -= midpoint;
            }
            ProjectPositions();
        }

        /// <summary>
        /// Sets each node's Top to the pull of its neighbours: plus the edge weight for each
        /// neighbour at or right of it, minus the weight for each one strictly left of it. A node
        /// at 0 with neighbours at -1 (weight 2) and 3 (weight 1) gets Top = -1, so ApplyForces
        /// moves it toward the heavier side. Moving along Top points downhill on the weighted sum
        /// of edge lengths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeForces()
        {
            int node = 0;
            while (node < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[node];
                double force = 0.0;
                double left = metrics.Left;
                for (int i = 0; i < metrics.Items.size(); i++)
                {
                    WeightedItem item = (WeightedItem)metrics.Items.get(i);
                    LayoutMetrics metrics2 = item.Metrics;
                    if (metrics2.Left < left)
                    {
                        force -= item.Weight;
                    }
                    else
                    {
                        force += item.Weight;
                    }
                }
                metrics.Top = force;
                node++;
            }
        }

        /// <summary>
        /// Returns the sum, over every pair of nodes, of their span product times their distance.
        /// It gets this in one pass over the sorted array as each gap times the span to its left
        /// times the span to its right. Spans 1,1,1 at positions 0,1,2 give 1*1*2 + 1*2*1 = 4,
        /// matching the pairwise 1+2+1. It needs nodeMetrics sorted by Left and at least one node.
        /// </summary>
        private double ComputeCost()
        {
            double cost = 0.0;
            double leftSpan = 0.0;
            int next = 0;
            LayoutMetrics[] array = nodeMetrics;
            int i = next;
            next++;
            LayoutMetrics metrics = array[i];
            while (next < nodeCount)
            {
                array = nodeMetrics;
                int j = next;
                next++;
                LayoutMetrics metrics2 = array[j];
                leftSpan += metrics.Span;
                cost += (metrics2.Left - metrics.Left) * leftSpan * (totalSpan - leftSpan);
                metrics = metrics2;
            }
            return cost;
        }

        /// <summary>
        /// Sweeps the sorted nodes left to right, keeping in cutWeight the total weight of edges
        /// between the nodes already passed and the rest. Each node adds its edges to neighbours
        /// strictly right of it and removes its edges to neighbours strictly left, which were added
        /// when those neighbours were passed; neighbours at the same position never count. It
        /// returns the lowest ratio and marks the nodes after that cut as Flagged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double FindBestCut()
        {
            double bestRatio = 1E+100;
            double cutWeight = 0.0;
            double leftSpan = 0.0;
            int rank = 0;
            // Example: a path A-B-C-D with unit weights and unit spans gives ratios 1/3, 1/4 and
            // 1/3 after A, B and C, so the best ratio is 0.25 and lowerCount = 2.
            int lowerCount = 0;
            int j = 0;
            while (j < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[j];
                double left = metrics.Left;
                for (int i = 0; i < metrics.Items.size(); i++)
                {
                    WeightedItem item = (WeightedItem)metrics.Items.get(i);
                    LayoutMetrics metrics2 = item.Metrics;
                    if (metrics2.Left > left)
                    {
                        cutWeight += item.Weight;
                    }
                    else if (metrics2.Left < left)
                    {
                        cutWeight -= item.Weight;
                    }
                }
                leftSpan += metrics.Span;
                // This compares cut weight over balance without dividing, so leftSpan*(totalSpan-leftSpan)
                // can be zero at the last node. At the last node the right side is empty, so the
                // test compares cutWeight against bestRatio*0.
                if (cutWeight < bestRatio * leftSpan * (totalSpan - leftSpan))
                {
                    // The ratio is the cut weight divided by the product of the two side spans.
                    // lowerCount records how many sorted nodes fall on the lower side of the best cut.
                    bestRatio = cutWeight / (leftSpan * (totalSpan - leftSpan));
                    // The cut is placed after sorted node rank. This means the lower side always
                    // holds at least one node.
                    lowerCount = rank + 1;
                }
                rank++;
                j++;
            }
            // Flags are rewritten only when this sweep beats the best ratio so far, so a worse
            // later layout keeps the side assignment of the best cut.
            if (bestRatio < bestCut)
            {
                rank = 0;
                j = 0;
                while (j < nodeCount)
                {
                    LayoutMetrics metrics = nodeMetrics[j];
                    if (rank < lowerCount)
                    {
                        metrics.Flagged = false;
                    }
                    else
                    {
                        metrics.Flagged = true;
                    }
                    rank++;
                    j++;
                }
            }
            return bestRatio;
        }

        /// <summary>
        /// Sorts by Left, records the current cut, then moves every node along the gradient of
        /// ComputeCost so that the cost becomes 1. Top is set to that gradient, span*(span on the
        /// left - span on the right). slope is the rate at which the cost changes along Top; the
        /// cost is linear while the order holds, so step = (1 - cost)/slope. Spans 1,1,1 at
        /// positions 0,1,2: cost 4, Top -2,0,2, slope 8, step -0.375, giving 0.75,1,1.25 with cost
        /// 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProjectPositions()
        {
            TSServiceInterruptHelper.isInterrupted();
            SortNodes();
            currentCut = FindBestCut();
            double leftSpan = 0.0;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double f = metrics.Span;
                metrics.Top = f * (-totalSpan + f + 2.0 * leftSpan);
                leftSpan += f;
            }
            double cost = ComputeCost();
            double slope = 0.0;
            leftSpan = 0.0;
            int next = 0;
            LayoutMetrics[] array = nodeMetrics;
            int k = next;
            next++;
            LayoutMetrics metrics2 = array[k];
            while (next < nodeCount)
            {
                array = nodeMetrics;
                int j = next;
                next++;
                LayoutMetrics metrics3 = array[j];
                leftSpan += metrics2.Span;
                slope += (metrics3.Top - metrics2.Top) * leftSpan * (totalSpan - leftSpan);
                metrics2 = metrics3;
            }
            double step = 1.0;
            // If slope is within 1E-20 of zero, the division is skipped and step stays 1.
            if (java.lang.Math.abs(slope) > 1E-20)
            {
                step = (1.0 - cost) / (slope * 1.0);
            }
            for (int l = 0; l < nodeCount; l++)
            {
                LayoutMetrics metrics4 = nodeMetrics[l];
                metrics4.Left += metrics4.Top * step;
            }
        }

        /// <summary>
        /// Moves every node by Top*stepSize, with stepSize chosen so the node with the largest
        /// |Top| moves extent/7 times stepFactor, where extent is the current spread of positions.
        /// Spread 1.4, largest |Top| 2 and stepFactor 1 give stepSize 0.1 and a largest move of
        /// 0.2. If every Top is near zero, it returns without moving and stepSize keeps its old
        /// value. If the spread is near zero, stepSize falls back to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyForces()
        {
            double maxForce = 0.0;
            double minLeft = nodeMetrics[0].Left;
            double maxLeft = minLeft;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double b = metrics.Top;
                if (b > maxForce)
                {
                    maxForce = b;
                }
                else if (-b > maxForce)
                {
                    maxForce = -b;
                }
                if (metrics.Left > maxLeft)
                {
                    maxLeft = metrics.Left;
                }
                if (metrics.Left < minLeft)
                {
                    minLeft = metrics.Left;
                }
            }
            if (java.lang.Math.abs(maxForce) < 1E-20)
            {
                return;
            }
            double extent = maxLeft - minLeft;
            stepSize = extent / maxForce / 7.0 * stepFactor;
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

        /// <summary>
        /// Uses the same scaling as ApplyForces but is driven by the velocity in Right, so the
        /// fastest node moves extent/7 times stepFactor; it also overwrites stepSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyVelocities()
        {
            double maxVelocity = 0.0;
            double minLeft = nodeMetrics[0].Left;
            double maxLeft = minLeft;
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics = nodeMetrics[i];
                double c = metrics.Right;
                if (c > maxVelocity)
                {
                    maxVelocity = c;
                }
                else if (-c > maxVelocity)
                {
                    maxVelocity = -c;
                }
                if (metrics.Left > maxLeft)
                {
                    maxLeft = metrics.Left;
                }
                if (metrics.Left < minLeft)
                {
                    minLeft = metrics.Left;
                }
            }
            if (java.lang.Math.abs(maxVelocity) < 1E-20)
            {
                return;
            }
            double extent = maxLeft - minLeft;
            stepSize = extent / maxVelocity / 7.0 * stepFactor;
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

        /// <summary>
        /// One raw force move: ComputeForces fills Top before ApplyForces reads it, so the order of
        /// the two calls matters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ForceStep()
        {
            ComputeForces();
            ApplyForces();
        }

        /// <summary>
        /// Measures the effect of a force move plus a projection without keeping it. Positions are
        /// saved in Bottom, moved and re-projected, then Top becomes the displacement divided by
        /// stepSize and Left is restored. The re-sort inside the projection changes only the array
        /// order, so restoring each record is still correct. As a side effect, the projection
        /// updates currentCut and may update the flags.
        /// </summary>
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
            double inverseStep = 0.0;
            // When stepSize is below 1E-20, inverseStep stays 0, which yields a zero gradient rather than
            // a division by zero.
            if (stepSize >= 1E-20)
            {
                inverseStep = 1.0 / stepSize;
            }
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics2 = nodeMetrics[i];
                metrics2.Top = (metrics2.Left - metrics2.Bottom) * inverseStep;
                metrics2.Left = metrics2.Bottom;
            }
        }

        /// <summary>
        /// QuickSort leaves ranges of 10 or fewer entries unsorted, so InsertionSort must follow to
        /// finish. Each entry then moves fewer than 10 places, since it already sits in its final
        /// block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortNodes()
        {
            QuickSort(0, nodeCount - 1);
            InsertionSort();
        }

        /// <summary>
        /// Shifts larger entries right; the strict &gt; keeps equal positions in their existing
        /// order.
        /// </summary>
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

        /// <summary>
        /// Partitions around a median-of-three pivot parked at right-1. MedianOfThree leaves a
        /// value no greater than the pivot at left and the pivot itself at right-1, which stop the
        /// high and low scans from running past the range. Once the scans cross, the pivot is
        /// swapped into low, its final place, and each side is sorted recursively.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuickSort(int left, int right)
        {
            if (left + 10 > right)
            {
                return;
            }
            double pivot = (double)MedianOfThree(left, right);
            int low = left;
            int high = right - 1;
            while (true)
            {
                low++;
                if (!(nodeMetrics[low].Left < pivot))
                {
                    do
                    {
                        high--;
                    }
                    while (nodeMetrics[high].Left > pivot);
                    if (low >= high)
                    {
                        break;
                    }
                    LayoutMetrics metrics = nodeMetrics[low];
                    nodeMetrics[low] = nodeMetrics[high];
                    nodeMetrics[high] = metrics;
                }
            }
            Swap(low, right - 1);
            QuickSort(left, low - 1);
            QuickSort(low + 1, right);
        }

        /// <summary>
        /// Orders the entries at left, mid and right by Left, then swaps the median into right-1
        /// and returns its value as the pivot. For Left values 5, 1, 3 at left, mid and right, the
        /// swaps give 1, 3, 5, and the pivot is 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double MedianOfThree(int left, int right)
        {
            int mid = (left + right) / 2;
            if (nodeMetrics[left].Left > nodeMetrics[mid].Left)
            {
                Swap(left, mid);
            }
            if (nodeMetrics[left].Left > nodeMetrics[right].Left)
            {
                Swap(left, right);
            }
            if (nodeMetrics[mid].Left > nodeMetrics[right].Left)
            {
                Swap(mid, right);
            }
            Swap(mid, right - 1);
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

        /// <summary>
        /// Counts the nodes whose Span exceeds 0.0001; with fewer than two, every Span becomes 1.
        /// With one weighted node, one side of every cut has near-zero span, so each balance
        /// product in FindBestCut would be zero or tiny. Spans 0, 0, 5 become 1, 1, 1, and the
        /// ratio then counts nodes instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NormalizeSpans()
        {
            TSServiceInterruptHelper.isInterrupted();
            int weighted = 0;
            for (int j = 0; j < nodeCount; j = j + 1)
            {
                if (nodeMetrics[j].Span > 0.0001)
                {
                    weighted++;
                }
            }
            if (weighted < 2)
            {
                for (int j = 0; j < nodeCount; j = j + 1)
                {
                    nodeMetrics[j].Span = 1.0;
                }
            }
        }

        /// <summary>
        /// Handles 0 and 1 nodes directly, putting a single node on the lower side. Otherwise it
        /// resets the step and momentum settings, sums the spans, builds and normalizes the start
        /// layout, zeros the velocities and runs the iterations. NormalizeSpans must already have
        /// run, because totalSpan is summed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double Optimize()
        {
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
                // Scale starts equal to Left, so the first averaging in Step leaves the positions
                // unchanged.
                metrics2.Scale = metrics2.Left;
            }
            RunIterations();
            return bestCut;
        }

        /// <summary>
        /// One momentum step. After ComputeGradient fills Top, the velocity Right becomes
        /// Right*momentum + Top, positions are averaged with the previous ones held in Scale, and
        /// ApplyVelocities moves them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Step()
        {
            TSServiceInterruptHelper.isInterrupted();
            ComputeGradient();
            double dot = 0.0;
            double speedSquared = 0.0;
            int node = 0;
            while (node < nodeCount)
            {
                LayoutMetrics metrics = nodeMetrics[node];
                dot += metrics.Top * metrics.Right;
                speedSquared += metrics.Right * metrics.Right;
                node++;
            }
            double momentum = 0.0;
            if (java.lang.Math.abs(speedSquared) > 0.01)
            {
                // momentum is -momentumFactor*(Top·Right)/|Right|^2, clamped to [0, 0.99]. With
                // momentumFactor 1.3, dot -2 and speedSquared 4 it is 0.65, and a positive dot
                // gives 0. A raw value above 1.2 also lowers momentumFactor by a factor of 1.02
                // for later steps. When speedSquared is 0.01 or less, momentum stays 0 and the
                // velocity restarts from Top.
                momentum = -momentumFactor * dot / speedSquared;
                if (momentum < 0.0)
                {
                    momentum = 0.0;
                }
                if (momentum > 0.99)
                {
                    if (momentum > 1.2)
                    {
                        momentumFactor /= 1.02;
                    }
                    momentum = 0.99;
                }
            }
            for (int i = 0; i < nodeCount; i++)
            {
                LayoutMetrics metrics2 = nodeMetrics[i];
                metrics2.Right = metrics2.Right * momentum + metrics2.Top;
                // Averaging with Scale damps the move: a node at 2 whose stored position is 1 goes
                // to 1.5, which is then stored for the next step.
                metrics2.Left = (metrics2.Left + metrics2.Scale) * 0.5;
                metrics2.Scale = metrics2.Left;
            }
            ApplyVelocities();
        }

        /// <summary>
        /// Checks the input before a run. It returns 1 with no owner, 22 if GetDefaultValue is not
        /// 0, 1 or 2, 23 at the first node with a negative GetNodeRank, and 17 at the first edge
        /// with a negative GetEdgeValue. Otherwise it returns 3 without a parent owner and 0 with
        /// one. Nodes are checked before edges, so a graph failing both checks gives 23.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int GetStatus()
        {
            AlgorithmData owner = base.GetOwner();
            AlgorithmData parentOwner = base.GetParentOwner();
            int status;
            if (owner == null)
            {
                return 1;
            }
            else if (parentOwner == null)
            {
                status = 3;
            }
            else
            {
                status = 0;
            }
            ScaledNodeModel model = (ScaledNodeModel)owner;
            PrinoVan prinoVan = model.GetGraph();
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
                    return status;
                }
            }
            return 23;
        }

        /// <summary>
        /// Sets the default of the parent owner's result map to 0.0; Compute later sets it to the
        /// cut ratio. The parent owner must be a NodeDoubleMap, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Prepare()
        {
            NodeDoubleMap result = (NodeDoubleMap)GetParentOwner();
            result.SetDefault(0.0);
        }

        /// <summary>
        /// Empty; all of the work happens in Compute.
        /// </summary>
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

        /// <summary>
        /// Builds one LayoutMetrics per node, with Span from GetNodeRank and Left from GetValue,
        /// links the records through the edges and optimizes. It then writes to the parent owner's
        /// NodeDoubleMap each node's final Left, the best ratio as the default, and a two-entry
        /// group list with unflagged nodes first and flagged nodes second. The hash map ties graph
        /// nodes to their records, because optimization re-sorts nodeMetrics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int Compute()
        {
            TSServiceInterruptHelper.isInterrupted();
            ScaledNodeModel model = (ScaledNodeModel)base.GetOwner();
            PrinoVan prinoVan = model.GetGraph();
            int nodes = prinoVan.numberOfNodes();
            List list = prinoVan.nodes();
            TSHashMap tsHashMap = new TSHashMap(list.size());
            nodeMetrics = new LayoutMetrics[nodes];
            nodeCount = nodes;
            int next = 0;
            // countdown makes the interrupt check run once per 1000 items rather than for every
            // node or edge.
            int countdown = 0;
            Iterator enumerator = list.iterator();
            while (enumerator.hasNext())
            {
                if (countdown <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    countdown = 1000;
                }
                TSNode tsNode = (TSNode)enumerator.next();
                LayoutMetrics metrics = new LayoutMetrics();
                metrics.Span = (double)model.GetNodeRank(tsNode);
                metrics.Left = model.GetValue(tsNode);
                tsHashMap.put(tsNode, metrics);
                LayoutMetrics[] array = nodeMetrics;
                int slot = next;
                next++;
                array[slot] = metrics;
                countdown--;
            }
            // Spans must be normalized before Optimize sums totalSpan.
            NormalizeSpans();
            List edges = prinoVan.edges();
            countdown = 0;
            enumerator = edges.iterator();
            while (enumerator.hasNext())
            {
                if (countdown <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    countdown = 1000;
                }
                TSEdge tSEdge = (TSEdge)enumerator.next();
                LayoutMetrics source = (LayoutMetrics)tsHashMap.get(tSEdge.getSourceNode());
                LayoutMetrics target = (LayoutMetrics)tsHashMap.get(tSEdge.getTargetNode());
                double weight = (double)model.GetEdgeValue(tSEdge);
                // Self-loops are skipped, since they never cross a cut. Every other edge is stored
                // at both ends with the same weight, and parallel edges each add their own pair,
                // so their weights add up in both the forces and the cut.
                if (source != target)
                {
                    WeightedItem item = new WeightedItem();
                    item.Weight = weight;
                    item.Metrics = target;
                    source.Items.add(item);
                    WeightedItem backItem = new WeightedItem();
                    backItem.Weight = weight;
                    backItem.Metrics = source;
                    target.Items.add(backItem);
                }
                countdown--;
            }
            double cut = Optimize();
            NodeDoubleMap result = (NodeDoubleMap)GetParentOwner();
            TSArrayList groups = new TSArrayList(2);
            TSArrayList.InitializeStatics();
            TSArrayList lowerGroup = new TSArrayList(list.size());
            TSArrayList.InitializeStatics();
            TSArrayList upperGroup = new TSArrayList(list.size());
            groups.add(lowerGroup);
            groups.add(upperGroup);
            countdown = 0;
            enumerator = list.iterator();
            // Groups follow the graph's node order rather than sorted order, because this loop
            // walks the original node list.
            while (enumerator.hasNext())
            {
                if (countdown <= 0)
                {
                    TSServiceInterruptHelper.isInterrupted();
                    countdown = 1000;
                }
                TSNode tsNode2 = (TSNode)enumerator.next();
                LayoutMetrics metrics4 = (LayoutMetrics)tsHashMap.get(tsNode2);
                // Left here is the position after the last velocity move, which need not be the
                // layout that produced the best cut.
                result.SetValue(tsNode2, metrics4.Left);
                if (metrics4.Flagged)
                {
                    upperGroup.add(tsNode2);
                }
                else
                {
                    lowerGroup.add(tsNode2);
                }
                countdown--;
            }
            result.SetDefault(cut);
            result.SetGroups(groups);
            return 0;
        }
    }

    /// <summary>
    /// Attribute map for the layout algorithm. It holds a per-node double, which Compute reads as
    /// each node's start position, and a pinned flag. When pinned is set, InitializePositions keeps
    /// those values instead of random ones, and mode 0 in RunIterations uses the pinned patience
    /// limits.
    /// </summary>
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
            // Has the same effect as pinned = value.
            pinned = (value ? 1 : 0) != 0;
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

    /// <summary>
    /// Keeps graph attributes in hash maps keyed by the node or edge object, with fixed defaults
    /// when a key is absent: node value 0, edge value 1, node level 1. Node and edge values share
    /// the values map. Every Has* override here returns true.
    /// </summary>
    [SourceFile(null)]
    public class GraphAttributeStore : AbstractGraphObject
    {
        private double spacing;
        private int level;
        /// <summary>
        /// Holds the opposite of the undirected setting; it starts true, so IsUndirected returns
        /// false until SetUndirected(true) is called.
        /// </summary>
        private bool directed;
        private List orderedNodes;
        private Map values;
        /// <summary>
        /// The set of flagged edges; an edge's flag is its membership in this set.
        /// </summary>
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

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes to it are seen here.
        /// </summary>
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
            return (directed ? 0 : 1) != 0;
        }

        internal override void SetUndirected(bool value)
        {
            directed = (value ? 0 : 1) != 0;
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
                return 1;
            }
            return integer.intValue();
        }

        /// <summary>
        /// Empties the stored node and edge values and the node levels before the base clear;
        /// flaggedEdges, orderedNodes, spacing, level and directed stay as they are.
        /// </summary>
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

    /// <summary>
    /// Forward iterator over a TSDLList. currentCell is the cell the next call to next() returns,
    /// and it is null once the walk is past the end.
    /// </summary>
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
            // Past the end, next() throws NoSuchElementException, as java.util.Iterator requires.
            throw new NoSuchElementException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void remove()
        {
            // The last element returned is in the cell before the cursor, or in the list's last
            // cell once next() has walked off the end.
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
    /// <summary>
    /// Adds append and prepend operations for cells and objects on top of the base insertCell.
    /// Append inserts after lastCell(), while prepend passes null as the position; the object forms
    /// first wrap the object in an OwnedCell tied to this list.
    /// </summary>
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
            TSDListCell result = insertCell(null, new TSDList.OwnedCell((TSDList)this, obj));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual TSDListCell prependCell(TSDListCell tsdlc)
        {
            return insertCell(null, tsdlc);
        }

        /// <summary>
        /// Deserialization constructor that passes the stream data to the base.
        /// </summary>
        [HideFromJava]
        protected TSDLList(SerializationInfo f, StreamingContext g) : base(f, g)
        {
        }
    }

}
