/*
 * Splits the child segments of a list of paths, plus a list of extra segments, into one horizontal
 * and one vertical AxisGroup. It also tracks a current axis so callers can alternate between the
 * two groups. The constructor runs the split once and leaves the current axis null. Until
 * SetCurrentAxis is called, GetCurrentAxisSet and GetCurrentNodes return vertical data, and
 * SwitchAxis cannot be used. RemoveNodes forwards to both groups and also strips the nodes from
 * each list held as a value in nodeGroups.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public sealed class AxisPartition : Object
    {
        /// <summary>
        /// Values must be Lists: RemoveNodes casts each value and calls removeAll on it.
        /// </summary>
        internal Map nodeGroups;

        private AxisGroup horizontalGroup;

        private AxisGroup verticalGroup;

        private List paths;

        private Orientation currentAxis;

        private List extraSegments;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveNodes(List nodes)
        {
            // An empty list returns at once, leaving the groups and nodeGroups untouched.
            if (nodes.size() <= 0)
            {
                return;
            }
            // Both groups receive the full list, so a removed horizontal segment ends up in the
            // horizontal group's axis nodes, and the vertical group only drops it.
            this.horizontalGroup.RemoveNodes(nodes);
            this.verticalGroup.RemoveNodes(nodes);
            Iterator iterator = this.nodeGroups.values().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                List list = (List)iterator.next();
                list.removeAll(nodes);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AxisGroup GetCurrentAxisSet()
        {
            AxisGroup result;
            // Any value other than Horizontal, including the initial null, selects the vertical
            // group.
            if (this.currentAxis == Orientation.Horizontal)
            {
                result = this.horizontalGroup;
            }
            else
            {
                result = this.verticalGroup;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitByAxis()
        {
            // The capacity of twice the path count is only an initial size; the lists grow as
            // needed.
            TSArrayList horizontalSegments = new TSArrayList(this.paths.size() * 2);
            TSArrayList verticalSegments = new TSArrayList(this.paths.size() * 2);
            Iterator iterator = this.paths.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                PathShape path = (PathShape)iterator.next();
                Iterator childIterator = path.GetChildren().iterator();
                while (childIterator.hasNext())
                {
                    EditableSegment segment = (EditableSegment)childIterator.next();
                    // A segment whose orientation is anything other than Horizontal, null
                    // included, is filed as vertical.
                    if (segment.GetOrientationNode() == Orientation.Horizontal)
                    {
                        horizontalSegments.add(segment);
                    }
                    else
                    {
                        verticalSegments.add(segment);
                    }
                }
            }
            // Each extras list starts at half the extras count; an odd count rounds down.
            TSArrayList horizontalExtras = new TSArrayList(this.extraSegments.size() / 2);
            TSArrayList verticalExtras = new TSArrayList(this.extraSegments.size() / 2);
            Iterator extraSegmentIterator = this.extraSegments.iterator();
            while (true)
            {
                if (!extraSegmentIterator.hasNext())
                {
                    break;
                }
                EditableSegment extraSegment = (EditableSegment)extraSegmentIterator.next();
                if (extraSegment.GetOrientationNode() == Orientation.Horizontal)
                {
                    horizontalExtras.add(extraSegment);
                }
                else
                {
                    verticalExtras.add(extraSegment);
                }
            }
            // Path children become each group's main nodes, which the AxisGroup constructor sorts,
            // and the extras become its axis nodes.
            this.horizontalGroup = new AxisGroup(Orientation.Horizontal, horizontalSegments, horizontalExtras);
            this.verticalGroup = new AxisGroup(Orientation.Vertical, verticalSegments, verticalExtras);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AxisPartition(List paths, List segments)
        {
            this.extraSegments = segments;
            this.paths = paths;
            // SplitByAxis reads paths and extraSegments, so both must be assigned before it runs.
            this.SplitByAxis();
            // The current axis starts unset; SetCurrentAxis must be called before SwitchAxis.
            this.currentAxis = null;
        }

        public Map GetNodeGroups()
        {
            return this.nodeGroups;
        }

        public List GetNodes()
        {
            // Returns the original path list, not the split segments.
            return this.paths;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List GetCurrentNodes()
        {
            List result;
            if (currentAxis == Orientation.Horizontal)
            {
                result = horizontalGroup.GetNodes();
            }
            else
            {
                result = verticalGroup.GetNodes();
            }
            return result;
        }

        /// <summary>
        /// Returns the sorted main node list of the requested group, as GetCurrentNodes does for
        /// the current axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List GetAxisNodes(Orientation axis)
        {
            List result;
            if (axis == Orientation.Horizontal)
            {
                result = horizontalGroup.GetNodes();
            }
            else
            {
                result = verticalGroup.GetNodes();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AxisGroup GetAxisSet(Orientation axis)
        {
            AxisGroup result;
            if (axis == Orientation.Horizontal)
            {
                result = horizontalGroup;
            }
            else
            {
                result = verticalGroup;
            }
            return result;
        }

        public Orientation GetCurrentAxis()
        {
            return currentAxis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchAxis()
        {
            // This calls GetPerpendicular on the current axis, so it throws while the axis is
            // still null.
            currentAxis = currentAxis.GetPerpendicular();
        }

        public void SetCurrentAxis(Orientation value)
        {
            currentAxis = value;
        }
    }
}
