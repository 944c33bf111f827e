/*
 * Holds one PrinoVan graph reference, set either by the constructor or by SetGraph and returned as
 * it is by GetGraph.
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
    public class GraphHolder2 : GraphObjectBase
    {
        /// <summary>
        /// Null after the parameterless constructor until SetGraph is called.
        /// </summary>
        private PrinoVan graph;

        public virtual void SetGraph(PrinoVan tsg)
        {
            this.graph = tsg;
        }

        public virtual PrinoVan GetGraph()
        {
            return this.graph;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphHolder2()
        {
            this.graph = null;
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphHolder2(PrinoVan tsg)
        {
            this.graph = tsg;
            GC.KeepAlive(this);
        }
    }
}
