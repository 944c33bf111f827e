/*
 * Groups the segments of one orientation. The main node list is sorted by start when the group is
 * built. A second list of axis nodes grows as nodes are removed, and a constraint set is sized
 * from the node count. The order list stays null until SetGraph receives a non-null graph, which
 * runs a layout pipeline over that graph and stores the resulting node order. RemoveNodes takes
 * segments out of the main list and appends the ones whose orientation equals this group's axis to
 * the axis nodes.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public class AxisGroup : Object
    {
        private CollectionGraph graph;

        private List order;

        private List nodes;

        private List axisNodes;

        private Orientation axis;

        private ConstraintSet constraints;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddConstraint(BoundedSpanEdge edge)
        {
            // Edges go into the same ConstraintSet instance that GetConstraints returns, so
            // callers of GetConstraints see them.
            this.constraints.AddOrMerge(edge);
        }

        public virtual CollectionGraph GetGraph()
        {
            return this.graph;
        }

        public virtual List GetOrder()
        {
            return this.order;
        }

        public virtual List GetAxisNodes()
        {
            return this.axisNodes;
        }

        public virtual List GetNodes()
        {
            return this.nodes;
        }

        public virtual Orientation GetAxis()
        {
            return this.axis;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AxisGroup(Orientation orientation, List list, List list2)
        {
            axis = orientation;
            this.axisNodes = list2;
            nodes = list;
            // The set is sized from the initial node count; the true flag is passed through
            // unchanged.
            constraints = new ConstraintSet(true, list.size());
            // The caller's list is stored by reference, not copied, so the caller and this group
            // share it; it is then ordered by OrientedSegment.StartComparer.
            TSSort.sort(this.nodes, OrientedSegment.StartComparer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoveNodes(List removed)
        {
            // Removal from the main list happens before the loop, so every removed segment is gone
            // from nodes whatever its orientation.
            this.nodes.removeAll(removed);
            Iterator iterator = removed.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                // Every element of removed must be an EditableSegment, or the cast throws.
                EditableSegment segment = (EditableSegment)iterator.next();
                // Segments of the other orientation are only removed, and matching ones are
                // appended even if they were never in nodes; a duplicate in removed is appended
                // twice.
                if (segment.GetOrientationNode() == axis)
                {
                    axisNodes.add(segment);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetGraph(CollectionGraph value)
        {
            graph = value;
            // A null graph clears the reference but keeps the previously built order.
            if (graph != null)
            {
                this.BuildOrder();
            }
        }

        public virtual ConstraintSet GetConstraints()
        {
            return this.constraints;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildOrder()
        {
            LayoutPipeline2 pipeline = new LayoutPipeline2();
            GraphNodeSource source = new GraphNodeSource((PrinoVan)graph);
            NodeOrdering ordering = new NodeOrdering(graph.numberOfNodes());
            ((LayoutPipeline)pipeline).SetSource((IStepInput)source);
            ((LayoutPipeline)pipeline).SetSink((IStepInput)ordering);
            ((LayoutPipeline)pipeline).Run();
            // The result is read back from the pipeline's GetParentOwner and replaces the local
            // sink reference.
            ordering = (NodeOrdering)((LayoutPipeline)pipeline).GetParentOwner();
            AxisGroup group = this;
            // order is replaced with a new list built from the ordering's node list.
            group.order = new TSArrayList((Collection)ordering.GetNodeList());
        }
    }
}
