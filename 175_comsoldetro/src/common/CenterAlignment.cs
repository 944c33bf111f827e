/*
 * Aligns each listed group of shapes on a shared center line. For every group, AlignGroup first
 * checks through ComputeOverlap that the shapes' cross ranges intersect, and throws
 * TSServiceException with the gap if they do not. It then creates a guide segment at the midpoint
 * found by ComputeCenter and ties each shape's start and end sides to that guide. A group count of
 * zero selects vertical alignment on the first and third sides; any other count uses the fourth
 * and second sides. Supports ANDs the outcomes of all groups.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using com.soldetro.service;
    using com.soldetro.util;
    using java.lang;
    using java.util;

    public class CenterAlignment : Object, ILayoutOption
    {
        /// <summary>
        /// Groups to align; when null, Supports adds nothing and returns true.
        /// </summary>
        private List groups = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CenterAlignment(List l) {
            this.groups = l;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AlignGroup(ConstraintSystem system, ListContainer2 group) {
            // A count of zero means vertical; any other count means horizontal. The same rule is
            // repeated in both Compute methods, so they measure the same sides.
            int vertical = (group.GetCount() != 0) ? 0 : 1;
            double overlap = this.ComputeOverlap(system, group);
            // A negative overlap means no common coordinate. For example, ranges 0..10 and 15..20
            // give 10 - 15 = -5, and the message reports 5.
            if (overlap < 0.0) {
                string message = new StringBuilder().append("Center alignement constraint nodes have no common coordinate. Max distance between nodes = ").append(-overlap).toString();
                throw new TSServiceException(message);
            }
            double center = this.ComputeCenter(system, group);
            // A new Object key makes the system create a separate guide constraint for this group.
            EditableSegment guide = system.GetOrCreateConstraint(new Object());
            guide.SetCrossCoord(center);
            if (vertical != 0) {
                guide.SetOrientation(Direction.Up);
            }
            else {
                guide.SetOrientation(Direction.Right);
            }
            Iterator iterator = group.GetItems().iterator();
            while (iterator.hasNext()) {
                RectangularShape shape = (RectangularShape)system.FindNode(iterator.next());
                EditableSegment startSide = shape.GetStartSide(vertical != 0);
                EditableSegment endSide = shape.GetEndSide(vertical != 0);
                double before;
                double after;
                if (vertical != 0) {
                    // Each gap is capped at half the shape's size. For example, a shape whose
                    // first side lies 30 before the center, with width 40, gets before = 20.
                    before = Math.min(center - shape.GetFirstSide().GetCrossCoord(), shape.GetSize().getWidth() / 2.0);
                    after = Math.min(shape.GetThirdSide().GetCrossCoord() - center, shape.GetSize().getWidth() / 2.0);
                }
                else {
                    before = Math.min(center - shape.GetFourthSide().GetCrossCoord(), shape.GetSize().getHeight() / 2.0);
                    after = Math.min(shape.GetSecondSide().GetCrossCoord() - center, shape.GetSize().getHeight() / 2.0);
                }
                // Each measured gap is passed as both numeric arguments: start side before guide,
                // then guide before end side.
                system.AddInequality(startSide, guide, before, before);
                system.AddInequality(guide, endSide, after, after);
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double ComputeCenter(ConstraintSystem system, ListContainer2 group) {
            double center = 0.0;
            int overlapping = 1;
            Iterator iterator = group.GetItems().iterator();
            int vertical = (group.GetCount() != 0) ? 0 : 1;
            double low = double.NegativeInfinity;
            double high = double.PositiveInfinity;
            while (overlapping != 0 && iterator.hasNext()) {
                RectangularShape shape = (RectangularShape)system.FindNode(iterator.next());
                if (vertical != 0) {
                    low = Math.max(low, shape.GetFirstSide().GetCrossCoord());
                    high = Math.min(high, shape.GetThirdSide().GetCrossCoord());
                }
                else {
                    low = Math.max(low, shape.GetFourthSide().GetCrossCoord());
                    high = Math.min(high, shape.GetSecondSide().GetCrossCoord());
                }
                overlapping = ((low <= high) ? 1 : 0);
            }
            if (overlapping != 0) {
                center = (low + high) / 2.0;
            }
            return center;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double ComputeOverlap(ConstraintSystem system, ListContainer2 group) {
            Iterator iterator = group.GetItems().iterator();
            int vertical = (group.GetCount() != 0) ? 0 : 1;
            double low = double.NegativeInfinity;
            double high = double.PositiveInfinity;
            while (iterator.hasNext()) {
                RectangularShape shape = (RectangularShape)system.FindNode(iterator.next());
                if (vertical != 0) {
                    low = Math.max(low, shape.GetFirstSide().GetCrossCoord());
                    high = Math.min(high, shape.GetThirdSide().GetCrossCoord());
                }
                else {
                    low = Math.max(low, shape.GetFourthSide().GetCrossCoord());
                    high = Math.min(high, shape.GetSecondSide().GetCrossCoord());
                }
            }
            return high - low;
        }

        public virtual string GetName() {
            return "Center alignment";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system) {
            TSServiceInterruptHelper.isInterrupted();
            // Starts at 1 and is ANDed with each group's result, so an empty or null list yields
            // true.
            int result = 1;
            if (this.groups != null) {
                Iterator iterator = this.groups.iterator();
                while (iterator.hasNext()) {
                    result &= (this.AlignGroup(system, (ListContainer2)iterator.next()) ? 1 : 0);
                }
            }
            return result != 0;
        }

    }
}
