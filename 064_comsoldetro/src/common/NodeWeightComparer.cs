/*
 * Comparator over TSNode objects that orders them by descending index from the NodeLabelTable
 * given at construction; MinimumCutStep uses it to sort its copy nodes so that higher-indexed
 * nodes come first.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using Object=java.lang.Object;
using Integer=java.lang.Integer;
using Comparator=java.util.Comparator;

namespace com.soldetro.common
{
    [SourceFile((string) null)]
    [EnclosingMethod("com.soldetro.common.b", "g", "()I")]
    [InnerClass(null, 0)]
    [Implements(new string[] {"java.util.Comparator"})]
    internal class NodeWeightComparer : Object, Comparator
    {
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)] internal NodeLabelTable Weights;
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)] internal MinimumCutStep Owner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NodeWeightComparer(MinimumCutStep ahVar, NodeLabelTable byVar)
        {
            Owner = ahVar;
            Weights = byVar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int compare(object c, object d)
        {
            TSNode tsNode1 = (TSNode) c;
            TSNode tsNode2 = (TSNode) d;
            var index1 = Weights.GetNodeIndex(tsNode1);
            var index2 = Weights.GetNodeIndex(tsNode2);
            if (index1 > index2)
            {
                return -1;
            }
            if (index1 < index2)
            {
                return 1;
            }
            return 0;
        }

        [HideFromJava]
        bool Comparator.equals(object c)
        {
            return equals(c);
        }
    }
}
