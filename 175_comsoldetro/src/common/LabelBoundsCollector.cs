/*
 * Reacts to each rectangle pair the two-set sweep base reports: it looks up the label stored for
 * the first rectangle in labelByBounds and adds it to the excluded labels of the owning
 * LabelOverlapRemoval. The second rectangle is not consulted.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.drawing;
namespace com.soldetro.common
{
    internal class LabelBoundsCollector : TwoSetSweepBase
    {
        internal java.util.Map labelByBounds;

        internal LabelOverlapRemoval collector;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal LabelBoundsCollector(LabelOverlapRemoval collector, java.util.Map labelByBounds)
        {
            this.collector = collector;
            this.labelByBounds = labelByBounds;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void ProcessPair(TSConstRect first, TSConstRect second)
        {
            TSLabel label = (TSLabel)labelByBounds.@get(first);
            LabelOverlapRemoval.ExcludedLabelsOf(collector).@add(label);
        }
    }
}
