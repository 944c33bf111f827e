/*
 * Merges groups of segments from a stored source constraint system into a target system. Supports
 * walks every group in the source system. It looks up each segment's counterpart in the target by
 * the endpoint payload and the level. When a group has more than one counterpart, it adds a new
 * group over those counterparts to the target. The merging happens as a side effect, and the
 * method returns true in every case, including when no source system was given.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
    [Implements(new string[] { "com.soldetro.common.ILayoutOption" })]
    [SourceFile(null)]
    public class BundleIntegration : java.lang.Object, ILayoutOption
    {
        // Set once by the constructor; when null, Supports adds nothing to the target.
        private ConstraintSystem sourceSystem;

        // Maps a source segment to its counterpart in the target system: the node found for the
        // payload of the segment's endpoint pair, then that node's child at the segment's level.
        // It returns null when no node matches the payload.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EditableSegment FindMatchingSegment(ConstraintSystem system, OrientedSegment segment)
        {
            EditableSegment result = null;
            PathShape shape = segment.GetEndpointPair();
            PathShape match = system.FindNode(shape.Payload);
            if (match != null)
            {
                result = match.GetChild(segment.GetLevel());
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BundleIntegration(ConstraintSystem constraintSystem)
            : base()
        {
            sourceSystem = constraintSystem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system)
        {
            if (sourceSystem != null)
            {
                Iterator iterator = sourceSystem.Components().iterator();
                while (true)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    SortedGroup group = (SortedGroup)iterator.next();
                    TSArrayList matches = new TSArrayList();
                    // Cleared as soon as any segment of the group has no counterpart, which marks
                    // the group as only partly matched.
                    int allMatched = 1;
                    Iterator itemIterator = group.GetItems().iterator();
                    EditableSegment segment;
                    while (true)
                    {
                        if (!itemIterator.hasNext())
                        {
                            break;
                        }
                        segment = (EditableSegment)itemIterator.next();
                        EditableSegment match = FindMatchingSegment(system, segment);
                        if (match != null)
                        {
                            matches.add(match);
                        }
                        else
                        {
                            allMatched = 0;
                        }
                    }
                    int canMerge = 1;
                    // A partly matched group with exactly two counterparts, both with
                    // ConnectorBounds2 endpoint pairs, is not merged. For example, three segments
                    // with one missing and the other two on ConnectorBounds2 give no new group,
                    // while the same group with all three found would be merged.
                    if (allMatched == 0 && matches.size() == 2)
                    {
                        OrientedSegment first = (OrientedSegment)matches.get(0);
                        OrientedSegment second = (OrientedSegment)matches.get(1);
                        if (first.GetEndpointPair() is ConnectorBounds2 && second.GetEndpointPair() is ConnectorBounds2)
                        {
                            canMerge = 0;
                        }
                    }
                    // A single counterpart makes no group. Two or more are joined under the
                    // original group's grouping and level, whether or not every segment matched.
                    if (canMerge != 0 && matches.size() > 1)
                    {
                        SortedGroup merged = new SortedGroup(matches, group.GetGroup(), group.GetLevel());
                        system.AddComponent(merged, false);
                    }
                }
            }
            // The result does not depend on whether any group was merged.
            return true;
        }

        public virtual string GetName()
        {
            return "Bundle integration";
        }
    }
}
