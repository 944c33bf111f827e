/*
 * Adds separation constraints between the segments inside each sorted group of a constraint
 * system. Supports refreshes the system and passes every component to SmoothGroup. SmoothGroup
 * sorts the group's segments by start, builds an ordering graph over them, and constrains each
 * ordered pair that is not in one shared group. The constraint is either a lower bound measured by
 * the route filter or a fixed offset, depending on useFilter. Supports always returns true.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using com.soldetro.graph;
    using com.soldetro.util;
    using java.lang;
    using java.util;

    public class BundleSmoothing : Object, ILayoutOption
    {
        /// <summary>
        /// Offset applied between ordered segments when useFilter is false.
        /// </summary>
        private double spacing;
        /// <summary>
        /// True selects the filter's measured lower bound; false selects the fixed spacing.
        /// </summary>
        private bool useFilter;
        private IRouteFilter filter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BundleSmoothing(bool b, IRouteFilter e, double d)
        {
            this.filter = e;
            this.useFilter = b;
            this.spacing = d;
        }

        /// <summary>
        /// Works on one component only; the constraints it adds go straight into the system it is
        /// given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SmoothGroup(ConstraintSystem system, SortedGroup group)
        {
            // A group with zero or one item has no pairs to order, so it adds nothing.
            if (group.GetItems().size() > 1)
            {
                TSArrayList sortedSegments = new TSArrayList(group.GetItems());
                TSSort.sort(sortedSegments, OrientedSegment.StartComparer);
                // The ordering graph is built from the start-sorted copy, so the group's own item
                // list is not reordered.
                CollectionGraph orderGraph = OrderingFactory.SortNodes(sortedSegments, false, true);
                for (Iterator iterator = orderGraph.edges().iterator(); iterator.hasNext(); )
                {
                    TSEdge edge = (TSEdge)iterator.next();
                    EditableSegment source = (EditableSegment)((DataNode)edge.getSourceNode()).GetValue();
                    EditableSegment target = (EditableSegment)((DataNode)edge.getTargetNode()).GetValue();
                    // A pair is constrained when the source has no group or when the two groups
                    // differ; two segments of the same non-null group are skipped.
                    if (source.GetGroup() == null || source.GetGroup() != target.GetGroup())
                    {
                        if (this.useFilter)
                        {
                            // The measured distance is negated, and the target is passed before
                            // the source.
                            system.AddLowerBound(target, source, -this.filter.Measure(system, source, target));
                        }
                        else
                        {
                            system.AddFixedOffset(source, target, this.spacing);
                        }
                    }
                }
            }
        }

        public virtual string GetName()
        {
            return "Bundle smoothing";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system)
        {
            // Polls the service interrupt helper before any constraints are added.
            TSServiceInterruptHelper.isInterrupted();
            // Brings the system up to date first, so Components reflects its current state.
            system.EnsureUpdated();
            Iterator iterator = system.Components().iterator();
            while (iterator.hasNext())
            {
                SortedGroup group = (SortedGroup)iterator.next();
                this.SmoothGroup(system, group);
            }
            return true;
        }

    }

}
