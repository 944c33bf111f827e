/*
 * Holds a single list behind a plain getter and setter; ResultItemList extends it, and LayoutStep
 * fills it with the collector's components.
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
    public class ItemListHolder3 : GraphObjectBase
    {
        /// <summary>
        /// The constructor does not set this, so GetItems returns null until SetItems runs.
        /// </summary>
        private java.util.List items;

        public virtual void SetItems(java.util.List list)
        {
            this.items = list;
        }

        public virtual java.util.List GetItems()
        {
            return this.items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemListHolder3()
        {
            GC.KeepAlive(this);
        }
    }
}
