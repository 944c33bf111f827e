/*
 * An empty subclass of GraphContainer; LayoutStep casts its input to this type and reads the graph
 * that GraphHolder2 stores in it.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing.geometry;

using com.soldetro.graph;
using com.soldetro.util;


namespace com.soldetro.common
{
    [SourceFile(null)]
    public class DrawingGraphContainer : GraphContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawingGraphContainer()
        {
            GC.KeepAlive(this);
        }
    }
}
