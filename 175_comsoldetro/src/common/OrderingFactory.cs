/*
 * Builds a graph from a collection of segments. SortNodes wraps them in a SortedPipeline ordered
 * by OrientedSegment.StartComparer, runs a SortingTask on it and returns the graph held by the
 * task's output. The two weight providers give the pipeline's target a weight and a penalty per
 * segment, taken either from start and end orders or from low and high coordinates.
 */
using System.Runtime.CompilerServices;

using Collection = java.util.Collection;

using Iterator = java.util.Iterator;

using Comparator = java.util.Comparator;

using ArrayList = com.soldetro.util.TSArrayList;

namespace com.soldetro.common
{
    public sealed class OrderingFactory : java.lang.Object
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private OrderingFactory()
        {
        }

        /// <summary>
        /// flag is passed through as the pipeline's enabled setting, and flag1 picks
        /// PrimaryKeySelector when true and ReversedKeySelector when false. The task's output must
        /// be a GraphHolder, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CollectionGraph SortNodes(Collection collection_, bool flag, bool flag1)
        {
            SortedPipeline pipeline = new SortedPipeline();
            pipeline.SetItems(collection_);
            pipeline.SetEnabled(flag);
            pipeline.SetComparator(OrientedSegment.StartComparer);
            if (flag1)
            {
                pipeline.SetTarget(new PrimaryKeySelector());
            }
            else
            {
                pipeline.SetTarget(new ReversedKeySelector());
            }
            SortingTask task = new SortingTask();
            task.Initialize(pipeline);
            task.RunStep();
            return ((GraphHolder)task.GetOutput()).GetGraph();
        }

        internal sealed class PrimaryKeySelector : java.lang.Object, IWeightProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PrimaryKeySelector()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double GetWeight(object d)
            {
                return ((EditableSegment)d).GetStartOrder();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double GetPenalty(object d)
            {
                return ((EditableSegment)d).GetEndOrder();
            }
        }

        internal sealed class ReversedKeySelector : java.lang.Object, IWeightProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ReversedKeySelector()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double GetWeight(object d)
            {
                return ((EditableSegment)d).GetLowCoord();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double GetPenalty(object d)
            {
                return ((EditableSegment)d).GetHighCoord();
            }
        }
    }
}
