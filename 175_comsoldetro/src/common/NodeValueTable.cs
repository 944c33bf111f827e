/*
 * Maps nodes to int values in a hash map, storing each value boxed as java.lang.Integer and
 * reading back 0 for a node without an entry; its g_ override empties the map before the base
 * runs.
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
    public class NodeValueTable : ListContainer
    {
        private java.util.Map values;

        /// <summary>
        /// The argument i is the map's initial capacity; the obsolete parameterless constructor
        /// passes 16.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeValueTable(int i)
        {
            values = new com.soldetro.util.TSHashMap(i);
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete]
        public NodeValueTable() : this(16)
        {
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNodeValue(TSNode tsn, int i)
        {
            values.put(tsn, new java.lang.Integer(i));
        }

        /// <summary>
        /// A missing node and a node stored with 0 both read as 0, so use
        /// GetNodeValues().containsKey to tell them apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetNodeValue(TSNode tsn)
        {
            object l = values.get(tsn);
            if (l != null)
            {
                return ((java.lang.Integer)l).intValue();
            }
            return 0;
        }

        /// <summary>
        /// Replaces the map outright; because GetNodeValue casts what it finds to Integer, the new
        /// map must hold Integer values.
        /// </summary>
        public virtual void SetNodeValues(java.util.Map map)
        {
            values = map;
        }

        public virtual java.util.Map GetNodeValues()
        {
            return values;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
        {
            "java.lang.Throwable"
        })]
        protected internal override void g_()
        {
            // The null check covers a map cleared to null through SetNodeValues.
            if (values != null)
            {
                values.clear();
            }
            base.g_();
        }
    }
}
