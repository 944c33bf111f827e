/*
 * Runs a layout pass over the input container's graph. It wraps the graph in a GraphWrapper, feeds
 * it through a ClusterLayoutPass into a CollectorStage, and stores the collected components as the
 * items of the output ResultItemList. The input must be a DrawingGraphContainer and the output a
 * ResultItemList, or the casts throw.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;
using com.soldetro.graph;


namespace com.soldetro.common
{
    [SourceFile(null)]
    public class LayoutStep : GraphBinding
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutStep()
        {
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void RunLayout()
        {
            DrawingGraphContainer container = (DrawingGraphContainer)this.GetInput();
            ClusterLayoutPass layoutPass = new ClusterLayoutPass();
            GraphWrapper graphWrapper = new GraphWrapper(container.GetGraph());
            CollectorStage collector = new CollectorStage();
            layoutPass.SetSource(graphWrapper);
            layoutPass.SetSink(collector);
            layoutPass.Run();
            ResultItemList result = (ResultItemList)this.GetOutput();
            result.SetItems(collector.GetComponents());
        }
    }
}
