/*
 * Derives separation constraints between scan-state profiles. Each state becomes a Profile,
 * optionally halved. The profiles are ordered by a sorted pipeline that uses ProfileBounds for
 * their spans and OffsetComparator for their order. The edges of the resulting graph are copied
 * into caller-supplied parallel arrays of source index, target index and required offset.
 * ComputeOverlap supplies each offset and is also used by OffsetComparator.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class ConstraintAligner : Object
    {
        private const double BoundEpsilon = 0.001;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual double ComputeOverlap(Profile first, Profile second)
        {
            // The two profiles overlap on positions from start up to, but not including, end. For
            // example, first at start 2 with length 4 and second at start 4 with length 5 give
            // start 4 and end 6: two positions, with firstIndex 2 and secondIndex 0.
            int start = Math.max(first.start, second.start);
            int end = Math.min(first.start + first.length, second.start + second.length);
            int firstIndex = start - first.start;
            int secondIndex = start - second.start;
            // With no shared positions the loop does not run, and the method returns -99999.
            int maxGap = -100000;
            for (int i = 0; i < end - start; i++)
            {
                int gap = first.maxProfile[firstIndex] - second.minProfile[secondIndex];
                if (gap > maxGap)
                {
                    maxGap = gap;
                }
                firstIndex++;
                secondIndex++;
            }
            // Returns the largest difference between the first profile's max and the second's min,
            // plus one; a largest gap of 3 yields 4.
            return (double)(maxGap + 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConstraintAligner()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int ComputeAlignments(int count, ScanState[] states, int[] sources, int[] targets, double[] offsets, bool useSecondAxis, bool halve)
        {
            List list = new NodeList();
            TSHashMap indexByProfile = new TSHashMap();
            var index = 0;
            while (index < count)
            {
                Profile profile = new Profile(states[index], useSecondAxis);
                if (halve)
                {
                    profile.Halve();
                }
                list.add(profile);
                // Profile does not override equality, so each profile is its own key and maps back
                // to its position in states.
                indexByProfile.put(profile, Integer.valueOf(index));
                index++;
            }
            NodeOrdering2 ordering = new NodeOrdering2();
            SortedPipeline pipeline = new SortedPipeline();
            pipeline.SetItems(list);
            pipeline.SetEnabled(true);
            pipeline.SetTarget(new ProfileBounds(this));
            pipeline.SetComparator(new OffsetComparator(this));
            ((AlgorithmBase)ordering).Initialize((GraphObjectBase)pipeline);
            ordering.RunStep();
            CollectionGraph graph = ((GraphHolder)ordering.GetOutput()).GetGraph();
            int edgeCount = graph.numberOfEdges();
            Iterator iterator = graph.edges().iterator();
            var edgeIndex = 0;
            // The loop is bounded by the edge count rather than by hasNext.
            while (edgeIndex < edgeCount)
            {
                TSEdge edge = (TSEdge)iterator.next();
                DataNode sourceNode = (DataNode)edge.getSourceNode();
                DataNode targetNode = (DataNode)edge.getTargetNode();
                Profile sourceProfile = (Profile)sourceNode.GetValue();
                Profile targetProfile = (Profile)targetNode.GetValue();
                sources[edgeIndex] = ((Integer)indexByProfile.get(sourceProfile)).intValue();
                targets[edgeIndex] = ((Integer)indexByProfile.get(targetProfile)).intValue();
                offsets[edgeIndex] = this.ComputeOverlap(sourceProfile, targetProfile);
                edgeIndex++;
            }
            return edgeCount;
        }
    }
}
