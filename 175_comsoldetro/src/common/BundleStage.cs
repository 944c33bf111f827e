/*
 * Base for bundling stages: it holds the constraint system and a list of entries that callers fill
 * through AddRange or AddItem before a subclass's Execute consumes them.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public abstract class BundleStage : java.lang.Object
    {
        protected internal EdgeList entries;
        protected internal ConstraintSystem graph;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal BundleStage(ConstraintSystem constraintSystem)
            : base()
        {
            graph = constraintSystem;
            entries = new NodeList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // After Reset, entries is left null and graph is null, so the stage must not be filled
            // or run again.
            graph = null;
            ((java.util.List)entries).clear();
            entries = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRange(java.util.Collection c)
        {
            ((java.util.List)entries).addAll(c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddItem(EdgeRoutingParams item)
        {
            entries.add(item);
        }

        public abstract List Execute();
    }
}
