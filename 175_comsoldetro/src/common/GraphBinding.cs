/*
 * An abstract AlgorithmBase subclass whose one added operation hands a graph to its input object.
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
    public abstract class GraphBinding : AlgorithmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphBinding()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Casts the input to GraphContainer, so this throws InvalidCastException when the input is
        /// some other type, and then stores the graph reference there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PropagateGraph(PrinoVan tsg)
        {
            ((GraphContainer)this.GetInput()).SetGraph(tsg);
        }
    }
}
