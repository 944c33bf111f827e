/*
 * A GraphHolder2 with no members of its own; GraphBinding.PropagateGraph casts its input to this
 * type, and DrawingGraphContainer extends it.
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
    public class GraphContainer : GraphHolder2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphContainer()
        {
            GC.KeepAlive(this);
        }
    }
}
