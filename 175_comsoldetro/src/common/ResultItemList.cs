/*
 * An ItemListHolder3 with no added members; LayoutStep casts its output to this type and stores
 * the collector's components in it.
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
    public class ResultItemList : ItemListHolder3
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResultItemList()
        {
            GC.KeepAlive(this);
        }
    }
}
