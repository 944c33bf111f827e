/*
 * Assigns each node of the input list to a numbered lane along one axis. Execute reads the nodes,
 * direction and alignment, then ComputeLanes runs ComputeScale, BuildEndpoints, BuildIntervals and
 * AssignLanes in that order. Node spans become sorted endpoints tagged with overlap depth, and the
 * depth peaks become the initial lanes. Each node is then placed in an existing lane or a new one,
 * and the lanes are renumbered compactly. ComputeScale must run first because ComputeSize reads
 * scale for zero-size nodes.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using java.util;


namespace com.soldetro.common
{
    public class NodeLaneAssigner : AlgorithmBase
    {
        /// <summary>
        /// Nodes to place, read from the input ListSettings.
        /// </summary>
        private java.util.List nodes;
        /// <summary>
        /// Selects the axis (0 and 2 horizontal, other values vertical). Through ComputePosition
        /// and GetAlignment it also sets the sign of positions and which alignment side is which.
        /// </summary>
        private int direction;
        /// <summary>
        /// Alignment code read from the input's offset; GetAlignment interprets it.
        /// </summary>
        private int alignment;
        /// <summary>
        /// Average node extent over the square root of the node count, set by ComputeScale.
        /// </summary>
        private double scale;

        /// <summary>
        /// These static accessors let other classes, such as YCoordinateComparer which uses ToSign,
        /// reach the private Sign, ComputePosition and ComputeSize.
        /// </summary>
        internal static int ToSign(NodeLaneAssigner assigner, double value)
        {
            return assigner.Sign(value);
        }

        internal static double GetNodePosition(NodeLaneAssigner assigner, TSDNode node)
        {
            return assigner.ComputePosition(node);
        }

        internal static double GetNodeSize(NodeLaneAssigner assigner, TSDNode node)
        {
            return assigner.ComputeSize(node);
        }

        /// <summary>
        /// Returns -1, 0 or 1 for the sign of value.
        /// </summary>
        private int Sign(double value)
        {
            if ((double)value < 0.0f)
                return -1;
            return (double)value <= 0.0f ? 0 : 1;
        }

        /// <summary>
        /// Turns the depth-peak spans into lanes and maps every node to a final lane number. Each
        /// lane is a double[3] holding start, end and, later, its creation index. threshold is a
        /// third of the average gap per lane: spans [2,4] and [8,10] cover 4 of an extent of 8, so
        /// threshold is (8 - 4) / 2 / 3, about 0.67.
        /// </summary>
        private java.util.Map AssignLanes(EdgeList spans)
        {
            java.util.List lanes = new TSArrayList(spans.size());
            double covered = 0.0f;
            java.util.Iterator iterator = spans.iterator();
            while (iterator.hasNext())
            {
                double[] span = (double[])iterator.next();
                double[] lane = new double[3];
                lane[0] = span[0];
                lane[1] = span[1];
                lanes.add((object)lane);
                covered = covered + (span[1] - span[0]);
            }
            int laneCount = lanes.size();
            double extent = ((double[])lanes.get(laneCount - 1))[1] - ((double[])lanes.get(0))[0];
            double threshold = (extent - covered) / (double)laneCount / 3.0;
            NodeList sortedNodes = new NodeList((java.util.Collection)this.nodes);
            TSSort.sort((java.util.List)sortedNodes, (Comparator)new ReverseNodeComparer(this));
            java.util.Map laneOf = new TSHashMap(((java.util.List)sortedNodes).size());
            // Only lanes built from spans are searched below, so lanes added for single nodes are
            // never chosen by later nodes.
            int originalCount = laneCount;
            // first is kept across nodes and only moves forward.
            int first = 0;
            java.util.Iterator nodeIterator = ((java.util.List)sortedNodes).iterator();
            while (nodeIterator.hasNext())
            {
                TSDNode node = (TSDNode)nodeIterator.next();
                double center = this.ComputePosition(node);
                double low = center - this.ComputeSize(node) / 2.0;
                double high = center + this.ComputeSize(node) / 2.0;
                // Skips lanes that start below the node's low edge.
                while (first < originalCount && ((double[])lanes.get(first))[0] < low)
                    ++first;
                int below = -1;
                int above = -1;
                // Scans the lanes that end within the node's span: below becomes the last of them
                // starting at or before the center, and above the first ending at or after it.
                int last = first;
                while (last < originalCount && ((double[])lanes.get(last))[1] <= high)
                {
                    if (((double[])lanes.get(last))[0] <= center)
                        below = last;
                    if (above < 0 && center <= ((double[])lanes.get(last))[1])
                        above = last;
                    ++last;
                }
                int from = first;
                int to = last - 1;
                // No lane fits inside the span, so a new lane starting at the center is created;
                // its end stays 0.
                if (from > to)
                {
                    lanes.add((object)new double[3]);
                    ((double[])lanes.get(laneCount))[0] = center;
                    laneOf.put((object)node, (object)new java.lang.Integer(laneCount));
                    ++laneCount;
                }
                else if (from == to)
                {
                    // Exactly one lane fits, so the node takes it.
                    laneOf.put((object)node, (object)new java.lang.Integer(first));
                }
                else if (this.GetAlignment() == 1)
                {
                    // With several fitting lanes, alignment 1 takes the first in scanned order and
                    // alignment 2 the last.
                    laneOf.put((object)node, (object)new java.lang.Integer(from));
                }
                else if (this.GetAlignment() == 2)
                {
                    laneOf.put((object)node, (object)new java.lang.Integer(to));
                }
                else if (below > -1 && above == -1)
                {
                    // Only a lane below the center qualifies: the node joins it if the lane's end
                    // is within threshold of the center, and otherwise gets a new lane.
                    double gapBelow = center - ((double[])lanes.get(below))[1];
                    if (gapBelow < threshold)
                    {
                        laneOf.put((object)node, (object)new java.lang.Integer(below));
                    }
                    else
                    {
                        lanes.add((object)new double[3]);
                        ((double[])lanes.get(laneCount))[0] = center;
                        laneOf.put((object)node, (object)new java.lang.Integer(laneCount));
                        ++laneCount;
                    }
                }
                else if (below == -1 && above > -1)
                {
                    // Only a lane above the center qualifies: same rule, using the gap from the
                    // center to that lane's start.
                    double gapAbove = ((double[])lanes.get(above))[0] - center;
                    if (gapAbove < threshold)
                    {
                        laneOf.put((object)node, (object)new java.lang.Integer(above));
                    }
                    else
                    {
                        lanes.add((object)new double[3]);
                        ((double[])lanes.get(laneCount))[0] = center;
                        laneOf.put((object)node, (object)new java.lang.Integer(laneCount));
                        ++laneCount;
                    }
                }
                else if (below == above)
                {
                    // One lane both starts before and ends after the center, so it contains the
                    // center and the node joins it.
                    laneOf.put((object)node, (object)new java.lang.Integer(below));
                }
                else
                {
                    // With lanes on both sides, the node joins one only when that side's gap is
                    // under threshold and the other's is over it. Example with threshold 0.67: a
                    // node centred at 6 between [2,4] and [8,10] has gaps 2 and 2, so it gets a
                    // new lane at 6.
                    double gapBelow = center - ((double[])lanes.get(below))[1];
                    double gapAbove = ((double[])lanes.get(above))[0] - center;
                    if (gapBelow < threshold && gapAbove > threshold)
                    {
                        laneOf.put((object)node, (object)new java.lang.Integer(below));
                    }
                    else if (gapBelow > threshold && gapAbove < threshold)
                    {
                        laneOf.put((object)node, (object)new java.lang.Integer(above));
                    }
                    else
                    {
                        lanes.add((object)new double[3]);
                        ((double[])lanes.get(laneCount))[0] = center;
                        laneOf.put((object)node, (object)new java.lang.Integer(laneCount));
                        ++laneCount;
                    }
                }
            }
            // Stores each lane's creation index in slot 2 before sorting moves the lanes; indices
            // at or above originalCount mark lanes added for nodes.
            int index = 0;
            while (index < laneCount)
            {
                ((double[])lanes.get(index))[2] = (double)index;
                ++index;
            }
            // After sorting by NodeValueComparer, position maps a creation index to the lane's
            // sorted place.
            TSSort.sort(lanes, (Comparator)new NodeValueComparer(this));
            int[] position = new int[laneCount];
            int[] assigned = new int[laneCount];
            index = 0;
            while (index < laneCount)
            {
                position[(int)java.lang.Math.round(((double[])lanes.get(index))[2])] = index;
                assigned[index] = -1;
                ++index;
            }
            // Marks each sorted lane that at least one node uses; unused lanes stay -1 and receive
            // no number.
            java.util.Iterator markIterator = ((java.util.List)sortedNodes).iterator();
            while (markIterator.hasNext())
            {
                TSDNode node = (TSDNode)markIterator.next();
                int lane = ((java.lang.Integer)laneOf.get((object)node)).intValue();
                assigned[position[lane]] = 1;
            }
            // Numbers used lanes in sorted order. Every span lane gets its own number, while a run
            // of consecutive added lanes shares one, and a span lane or an unused lane breaks the
            // run. Example: span, added, added, unused span, added gives 0, 1, 1, skipped, 2.
            int current = -1;
            bool startNew = true;
            index = 0;
            while (index < laneCount)
            {
                if (assigned[index] > -1)
                {
                    if (((double[])lanes.get(index))[2] < (double)originalCount)
                    {
                        assigned[index] = ++current;
                        startNew = true;
                    }
                    else if (startNew)
                    {
                        assigned[index] = ++current;
                        startNew = false;
                    }
                    else
                        assigned[index] = current;
                }
                else
                    startNew = true;
                ++index;
            }
            // Replaces each node's creation index with its final compact number.
            java.util.Iterator resultIterator = ((java.util.List)sortedNodes).iterator();
            while (resultIterator.hasNext())
            {
                TSDNode node = (TSDNode)resultIterator.next();
                int lane = ((java.lang.Integer)laneOf.get((object)node)).intValue();
                laneOf.put((object)node, (object)new java.lang.Integer(assigned[position[lane]]));
            }
            return laneOf;
        }

        /// <summary>
        /// Position along the lane axis: the center Y for vertical directions and X otherwise,
        /// negated except for directions 0 and 1. Example: direction 2 gives -centerX and direction
        /// 3 gives -centerY.
        /// </summary>
        private double ComputePosition(TSDNode node)
        {
            double position = (double)-node.getLocalCenterY();
            if (!this.IsVertical())
                position = (double)-node.getLocalCenterX();
            if (this.direction == 1 || this.direction == 0)
                position = -position;
            return position;
        }

        /// <summary>
        /// Reduces the depth-tagged endpoints (X is the open count after the event, Y the position)
        /// to the ranges where depth peaks. Each range runs from the last rise before a fall to
        /// that fall. Example: spans [0,4], [2,6] and [8,10] give depths 1, 2, 1, 0, 1, 0 at 0, 2,
        /// 4, 6, 8, 10, yielding [2,4] and [8,10].
        /// </summary>
        private EdgeList BuildIntervals(java.util.List boundingBoxesSides)
        {
            EdgeList intervals = new NodeList();
            int trend = 1;
            intervals.add((object)new double[2]);
            ((double[])intervals.getLast())[0] = (double)((TSPoint)boundingBoxesSides.get(0)).getY();
            int index = 1;
            while (index < boundingBoxesSides.size())
            {
                TSPoint current = (TSPoint)boundingBoxesSides.get(index);
                TSPoint previous = (TSPoint)boundingBoxesSides.get(index - 1);
                if (trend == -1)
                {
                    // While falling, a rise switches back to rising without advancing the index,
                    // so the same point is reprocessed and sets the next range's start.
                    if (current.getX() > previous.getX())
                        trend = 1;
                    else
                        ++index;
                }
                else if (trend == 1)
                {
                    if (current.getX() > previous.getX())
                        ((double[])intervals.getLast())[0] = (double)current.getY();
                    if (current.getX() < previous.getX())
                    {
                        trend = -1;
                        ((double[])intervals.getLast())[1] = (double)current.getY();
                        intervals.add((object)new double[2]);
                    }
                    ++index;
                }
            }
            // Drops the range opened after the final fall, which has no peak of its own.
            intervals.removeLast();
            return intervals;
        }

        /// <summary>
        /// Node extent along the axis: height for vertical directions, width otherwise; a zero
        /// extent is replaced by scale / 100.
        /// </summary>
        private double ComputeSize(TSDNode node)
        {
            TSConstSize originalSize = node.getOriginalSize();
            double size = (double)originalSize.getHeight();
            if (!this.IsVertical())
                size = (double)originalSize.getWidth();
            if (size == 0.0f)
                size = this.scale / 100.0;
            return size;
        }

        private void ReadSettings()
        {
            ListSettings settings = (ListSettings)this.GetInput();
            this.nodes = settings.GetItems();
            this.direction = settings.GetLimit();
            this.alignment = settings.GetOffset();
        }

        /// <summary>
        /// Maps the alignment code to 1, 2 or 0; for directions 1 and 2 the results 1 and 2 are
        /// swapped.
        /// </summary>
        private int GetAlignment()
        {
            int result = 0;
            if (this.alignment == 1 || this.alignment == 1)
                result = 1;
            else if (this.alignment == 2 || this.alignment == 2)
                result = 2;
            if (!this.IsForward() && result == 1)
                result = 2;
            else if (!this.IsForward() && result == 2)
                result = 1;
            return result;
        }

        private bool IsVertical()
        {
            return this.direction != 0 && this.direction != 2;
        }

        private bool IsForward()
        {
            return this.direction != 1 && this.direction != 2;
        }

        private java.util.Map ComputeLanes()
        {
            this.ComputeScale();
            java.util.List endpoints = this.BuildEndpoints();
            EdgeList intervals = this.BuildIntervals(endpoints);
            return this.AssignLanes(intervals);
        }

        /// <summary>
        /// Averages the width and height of the nodes' combined bounds and divides by the square
        /// root of the count. For example, extents 100 and 60 with 4 nodes give 160 / 2 / 2 = 40.
        /// An empty list would leave the sentinels, so scale is set to 1 instead.
        /// </summary>
        private void ComputeScale()
        {
            double minX = double.MaxValue;
            double maxX = double.MinValue;
            double minY = double.MaxValue;
            double maxY = double.MinValue;
            java.util.Iterator iterator = this.nodes.iterator();
            while (iterator.hasNext())
            {
                TSDNode node = (TSDNode)iterator.next();
                minX = (double)java.lang.Math.min(minX, node.getLocalLeft());
                maxX = (double)java.lang.Math.max(maxX, node.getLocalRight());
                minY = (double)java.lang.Math.min(minY, node.getLocalBottom());
                maxY = (double)java.lang.Math.max(maxY, node.getLocalTop());
            }
            if (this.nodes.isEmpty())
                this.scale = 1.0f;
            else
                this.scale = (double)((double)(((double)maxX - (double)minX + (double)maxY) - (double)minY) / 2.0 / java.lang.Math.sqrt((double)this.nodes.size()));
        }

        /// <summary>
        /// Emits an opening point (X 0) at each node's low edge and a closing point (X 1) at its
        /// high edge, then sorts them by Y. X is then overwritten with the open count after each
        /// event, so it holds the overlap depth.
        /// </summary>
        private java.util.List BuildEndpoints()
        {
            java.util.List endpoints = new TSArrayList(this.nodes.size() * 2);
            java.util.Iterator iterator = this.nodes.iterator();
            while (iterator.hasNext())
            {
                TSDNode node = (TSDNode)iterator.next();
                double position = (double)this.ComputePosition(node);
                double size = (double)this.ComputeSize(node);
                endpoints.add((object)new TSPoint(0.0f, (double)position - (double)size / 2.0));
                endpoints.add((object)new TSPoint(1.0f, (double)position + (double)size / 2.0));
            }
            TSSort.sort(endpoints, (Comparator)new YCoordinateComparer(this));
            int openCount = 0;
            java.util.Iterator pointIterator = endpoints.iterator();
            while (pointIterator.hasNext())
            {
                TSPoint point = (TSPoint)pointIterator.next();
                if (point.getX() == 0.0)
                    point.setX(++openCount);
                else
                    point.setX(--openCount);
            }
            return endpoints;
        }

        public NodeLaneAssigner()
        {
        }

        /// <summary>
        /// An empty node list skips ComputeLanes and publishes an empty map.
        /// </summary>
        protected internal override void Execute()
        {
            this.ReadSettings();
            java.util.Map lanes;
            if (this.nodes.isEmpty())
                lanes = new TSHashMap();
            else
                lanes = this.ComputeLanes();
            NodeIndexMap2 result = new NodeIndexMap2(lanes.size());
            result.SetMap(lanes);
            this.SetOutput((GraphObjectBase)result);
        }

        public override void ApplyResult(GraphObjectBase result)
        {
            base.ApplyResult(result);
        }
    }
}
