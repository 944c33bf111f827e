/*
 * Sorts the input pipeline's items with its comparator into a new NodeList. It then hands them,
 * with the pipeline's enabled flag and target, to an EdgeIntersectionSweep and publishes that
 * sweep's output as its own.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    public class SortingTask : AlgorithmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortingTask()
        {
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Run()
        {
            // The input must be a SortedPipeline, otherwise this cast throws.
            SortedPipeline pipeline = (SortedPipeline)this.GetInput();
            NodeList list = new NodeList(pipeline.GetItems());

            com.soldetro.util.TSSort.sort((java.util.List)list, pipeline.GetComparator());

            EdgeIntersectionSweep sweep = new EdgeIntersectionSweep();
            ItemGroup group = new ItemGroup();
            group.SetItems((java.util.Collection)list);
            group.SetEnabled(pipeline.IsEnabled());
            group.SetTarget(pipeline.GetTarget());
            sweep.Initialize((GraphObjectBase)group);
            sweep.RunStep();
            this.SetOutput(sweep.GetOutput());
        }
    }
}
