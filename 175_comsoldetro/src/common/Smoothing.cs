/*
 * For each segment from the system's sorted groups, constrains the segments at its level between
 * the start and end sides of its endpoint-pair shape. Mode 1 chains fixed offsets from the start
 * side through each level segment to the end side, skipping pairs that share a group. Mode 0
 * instead adds a cross constraint of 50 for each level segment whose other neighbour is a
 * connector or is at least as long. Other modes add nothing. Supports always returns true.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using com.soldetro.util;
    using java.lang;
    using java.util;

    public class Smoothing : Object, ILayoutOption
    {
        private double maxSpacing;
        private double minSpacing;
        private double defaultSpacing;
        /// <summary>
        /// 1 selects chained fixed offsets; 0 selects cross constraints; any other value adds no
        /// constraints.
        /// </summary>
        private int mode = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Smoothing(double d1, double d2, double d3, int i) {
            this.maxSpacing = d1;
            this.minSpacing = d2;
            this.defaultSpacing = d3;
            this.mode = i;
        }

        public virtual string GetName() {
            return "Smoothing";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system) {
            TSServiceInterruptHelper.isInterrupted();
            List segments = system.SortedGroups();
            // Extent beyond which the maximum spacing is scaled down by the square of the ratio.
            double referenceSize = 10.0;
            Iterator iterator = segments.iterator();
            while (iterator.hasNext()) {
                OrientedSegment segment = (OrientedSegment)iterator.next();
                int xDominant = segment.IsXDominant() ? 1 : 0;
                RectangularShape shape = (RectangularShape)segment.GetEndpointPair();
                // The flag is negated, so an x-dominant segment takes the sides across the other
                // axis.
                EditableSegment startSide = shape.GetStartSide(xDominant == 0);
                EditableSegment endSide = shape.GetEndSide(xDominant == 0);
                // The list holds the segments at this segment's level, in order from the start
                // side.
                List crossing = system.GetLevelSegments(segment);
                double extent;
                if (xDominant != 0) {
                    // Extent is measured on the end side's endpoint-pair shape: its height for an
                    // x-dominant segment, otherwise its width.
                    extent = ((RectangularShape)endSide.GetEndpointPair()).GetSize().getHeight();
                }
                else {
                    extent = ((RectangularShape)endSide.GetEndpointPair()).GetSize().getWidth();
                }
                double spacing = this.defaultSpacing;
                // A single level segment keeps the default spacing. With more, maxSpacing is
                // scaled and then floored; for example, maxSpacing 20 and extent 20 give 20 * 100
                // / 400 = 5, which is then raised to minSpacing if that is larger.
                if (crossing.size() > 1) {
                    spacing = this.maxSpacing;
                    if (extent > referenceSize) {
                        spacing *= ((referenceSize * referenceSize) / (extent * extent));
                    }
                    spacing = Math.max(spacing, this.minSpacing);
                }
                Iterator crossingIterator = crossing.iterator();
                // The chain begins at the start side, so the first offset runs from the start side
                // to the first level segment.
                EditableSegment current = startSide;
                while (crossingIterator.hasNext()) {
                    EditableSegment previous = current;
                    current = (EditableSegment)crossingIterator.next();
                    if (this.mode == 1 && !system.SharesGroup(previous, current)) {
                        system.AddFixedOffset(previous, current, spacing);
                    }
                    else if (this.mode == 0) {
                        // Takes whichever neighbour of current is not this segment.
                        OrientedSegment neighbor = current.GetForwardNeighbor();
                        if (neighbor == segment) {
                            neighbor = current.GetBackwardNeighbor();
                        }
                        if (neighbor.GetEndpointPair().IsConnector() || neighbor.GetLength() >= segment.GetLength()) {
                            system.AddCrossConstraint(startSide, endSide, current, current, 50.0);
                        }
                    }
                }
                // Closes the chain at the end side. With no level segments, current is still the
                // start side, so the offset runs from the start side to the end side unless they
                // share a group.
                if (this.mode == 1 && !system.SharesGroup(endSide, current)) {
                    system.AddFixedOffset(current, endSide, spacing);
                }
            }
            return true;
        }

    }
}
