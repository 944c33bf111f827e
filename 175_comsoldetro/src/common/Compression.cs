/*
 * Adds compaction constraints between shapes that follow one another along routed edges. Supports
 * resets the pair set, then walks each edge router from its source shape, through its point list,
 * to its target shape, and calls AddPair for each consecutive pair. AddPair ignores pairs already
 * seen in either order, and adds one cross constraint for each enabled axis. With compressRoot
 * set, it also adds a fixed offset between the root's opposite sides on each enabled axis.
 * Supports always returns true.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;
    using java.lang;
    using java.util;

    public class Compression : Object, ILayoutOption
    {
        /// <summary>
        /// Pairs already constrained in the current Supports call; replaced by a new set at the
        /// start of each call.
        /// </summary>
        private Set pairs;
        private double spacing;
        private bool vertical;
        private bool horizontal;
        /// <summary>
        /// When true, the root shape's opposite sides are also held at the spacing.
        /// </summary>
        private bool compressRoot;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Compression(double d, bool b1, bool b2, bool b3)
        {
            this.spacing = d;
            this.vertical = b1;
            this.horizontal = b2;
            this.compressRoot = b3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPair(ConstraintSystem system, RectangularShape first, RectangularShape second)
        {
            // UnorderedPair treats (a, b) and (b, a) as equal, so a pair of shapes shared by
            // several edges gets its constraints only once.
            UnorderedPair pair = new UnorderedPair(this, first, second);
            if (!this.pairs.contains(pair))
            {
                this.pairs.add(pair);
                if (this.vertical)
                {
                    // Vertical compression uses the fourth and second sides; horizontal
                    // compression uses the first and third sides.
                    system.AddCrossConstraint(first.GetFourthSide(), first.GetSecondSide(), second.GetFourthSide(), second.GetSecondSide(), this.spacing);
                }
                if (this.horizontal)
                {
                    system.AddCrossConstraint(first.GetFirstSide(), first.GetThirdSide(), second.GetFirstSide(), second.GetThirdSide(), this.spacing);
                }
            }
        }

        public virtual string GetName()
        {
            return "Compression";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Supports(ConstraintSystem system)
        {
            // A new set per call keeps pairs from an earlier run from suppressing constraints in
            // this one.
            this.pairs = new NodeSet();
            Iterator iterator = system.Edges().iterator();
            while (iterator.hasNext())
            {
                OrthogonalEdgeRouter2 router = (OrthogonalEdgeRouter2)iterator.next();
                RectangularShape current = (RectangularShape)router.GetSourceShape();
                Iterator shapes = router.GetPointList().iterator();
                while (shapes.hasNext())
                {
                    // Each step pairs the previous shape with the next entry. For source S, points
                    // P1 and P2, and target T, this yields (S, P1) and (P1, P2) here, then (P2, T)
                    // below.
                    RectangularShape previous = current;
                    current = (RectangularShape)shapes.next();
                    this.AddPair(system, previous, current);
                }
                TBox target = (TBox)router.GetTargetShape();
                // With an empty point list, current is still the source, so the source is paired
                // directly with the target.
                this.AddPair(system, current, (RectangularShape)target);
            }
            if (this.compressRoot)
            {
                RectangularShape root = system.Root();
                if (this.vertical)
                {
                    system.AddFixedOffset(root.GetSecondSide(), root.GetFourthSide(), this.spacing);
                }
                if (this.horizontal)
                {
                    system.AddFixedOffset(root.GetFirstSide(), root.GetThirdSide(), this.spacing);
                }
            }
            return true;
        }

        /// <summary>
        /// Set key holding two shapes without regard to order; owner is stored but not read by its
        /// own members.
        /// </summary>
        internal class UnorderedPair : Object
        {
            internal Compression owner;
            private object first;
            private object second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public UnorderedPair(Compression d, object e, object f)
            {
                this.owner = d;
                this.first = e;
                this.second = f;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int hashCode()
            {
                // XOR is symmetric, so swapped pairs hash alike, which is consistent with equals.
                return Object.instancehelper_hashCode(this.first) ^ Object.instancehelper_hashCode(this.second);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool equals(object other)
            {
                // Matches when the members are equal in the same order or crosswise.
                UnorderedPair pair = (UnorderedPair)other;
                return (Object.instancehelper_equals(this.first, pair.first) && Object.instancehelper_equals(this.second, pair.second))
                    || (Object.instancehelper_equals(this.first, pair.second) && Object.instancehelper_equals(this.second, pair.first));
            }

        }


    }

}
