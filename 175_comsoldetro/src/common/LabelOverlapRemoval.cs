/*
 * Rebuilds the "Labeling" constraints of a constraint system. Supports turns movable labels that
 * have a node in the system into rectangles, takes fixed labels at their current bounds, and maps
 * every rectangle back to its label. A LabelBoundsCollector then sweeps the two lists; it receives
 * this instance, whose excluded set ExcludedLabelsOf exposes. Afterwards all Labeling
 * inequalities, bounds and equalities are cleared, and each movable label that is not excluded has
 * its node apply its constraints again.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using com.soldetro.drawing;
    using com.soldetro.drawing.geometry;
    using com.soldetro.util;
    using java.lang;
    using java.util;

    public class LabelOverlapRemoval : Object, ILayoutOption
    {
        private LayoutSettings4 settings = null;
        private GraphRegistry registry = null;
        private List movableLabels = null;
        private List fixedLabels = null;

        /// <summary>
        /// Labels left without constraints by the latest Supports call; cleared before each sweep
        /// and returned directly by GetExcludedLabels.
        /// </summary>
        private Set excludedLabels = new NodeSet();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LabelOverlapRemoval(LayoutSettings4 d, GraphRegistry e, List l1, List l2) {
            this.registry = e;
            this.settings = d;
            this.movableLabels = l1;
            this.fixedLabels = l2;
        }

        public virtual Set GetExcludedLabels() {
            return this.excludedLabels;
        }

        /// <summary>
        /// Static access to another instance's excluded set, for code holding only the removal
        /// object.
        /// </summary>
        internal static Set ExcludedLabelsOf(LabelOverlapRemoval removal) {
            return removal.excludedLabels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system) {
            NodeList movableBounds = new NodeList();
            NodeList fixedBounds = new NodeList();
            // Lets the sweep map any rectangle, movable or fixed, back to its label.
            TSHashMap labelsByBounds = new TSHashMap();
            Iterator iterator = this.movableLabels.iterator();
            while (iterator.hasNext()) {
                TSLabel label = (TSLabel)iterator.next();
                LabelNode node = (LabelNode)system.FindNode(label);
                // Movable labels without a node are left out of the sweep here and are skipped
                // again when constraints are applied.
                if (node != null) {
                    TSRect rect = node.ToRect();
                    movableBounds.add(rect);
                    labelsByBounds.put(rect, label);
                }
            }
            iterator = this.fixedLabels.iterator();
            while (iterator.hasNext()) {
                TSLabel label = (TSLabel)iterator.next();
                TSConstRect bounds = label.getBounds();
                fixedBounds.add(bounds);
                labelsByBounds.put(bounds, label);
            }
            // Cleared before the sweep so that only exclusions from this pass count.
            this.excludedLabels.clear();
            LabelBoundsCollector collector = new LabelBoundsCollector(this, labelsByBounds);
            collector.SweepPair(movableBounds, fixedBounds);
            // Old Labeling constraints are removed after the sweep and before Apply, so each pass
            // replaces rather than adds to them.
            system.ClearInequalities("Labeling");
            system.ClearBounds("Labeling");
            system.ClearEqualities("Labeling");
            iterator = this.movableLabels.iterator();
            while (iterator.hasNext()) {
                TSLabel label = (TSLabel)iterator.next();
                // Excluded labels get no constraints this pass, even if they have a node.
                if (!this.excludedLabels.contains(label)) {
                    LabelNode node = (LabelNode)system.FindNode(label);
                    if (node != null) {
                        node.Apply(system);
                    }
                }
            }
            return true;
        }

        public virtual string GetName() {
            return "Remove label overlaps";
        }
    }
}
