using System;
using com.soldetro.drawing;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.common
{
    /** 
     * This option keeps the width and height of locked nodes.
     */
    [ImplementsAttribute(new string[] { "com.soldetro.common.ILayoutOption" })]
    public class KeepNodeSizeAction : java.lang.Object, ILayoutOption
    {
        private double weight;
        private bool keepHeight;
        private bool keepWidth;

        public KeepNodeSizeAction(double weight, bool keepHeight, bool keepWidth)
        {
            this.weight = weight;
            this.keepHeight = keepHeight;
            this.keepWidth = keepWidth;
        }

        /** 
         * This method returns the name of this option.
         *
         * @return  the name of this option object.
         */
        public virtual string GetName()
        {
            return "Keep node size";
        }

        /** 
         * This method adds the constraints that keep the node sizes in the
         * specified constraint system.
         *
         * @param   system        the constraint system on which to
         *                        apply the option
         * @return  true.
         */
        public virtual bool Supports(ConstraintSystem system)
        {
            com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
            java.util.Iterator vertexIterator = system.Vertices().iterator();
            while (true)
            {
                if (!vertexIterator.hasNext())
                {
                    break;
                }

                IStateHolder item = (IStateHolder)vertexIterator.next();
                // Only locked vertices get size constraints. All others may resize freely.
                if (item.IsLocked())
                {
                    ExpandableNodeBounds bounds = (ExpandableNodeBounds)(object)item;
                    if (this.keepHeight)
                    {
                        // The lower limit is the smaller of the stored height and the current
                        // span, so a node already squeezed below its size is not made infeasible.
                        // For a height of 50 and a span of 40, the range is 40 to 50. The fixed
                        // offset then pulls the span toward a constant size.
                        system.AddInequalityChecked((OrientedSegment)bounds.GetFourthSide(), (OrientedSegment)bounds.GetSecondSide(), (double)java.lang.Math.min(bounds.GetSize().getHeight(), bounds.GetSecondSideValue() - bounds.GetFourthSideValue()), (double)bounds.GetSize().getHeight(), true);
                        system.AddFixedOffset((OrientedSegment)bounds.GetFourthSide(), (OrientedSegment)bounds.GetSecondSide(), this.weight);
                    }

                    if (this.keepWidth)
                    {
                        // The width follows the same rule on the first and third sides. For a
                        // width of 80 and a span of 90, the range is 80 to 80.
                        system.AddInequalityChecked((OrientedSegment)bounds.GetFirstSide(), (OrientedSegment)bounds.GetThirdSide(), (double)java.lang.Math.min(bounds.GetSize().getWidth(), bounds.GetThirdSideValue() - bounds.GetFirstSideValue()), (double)bounds.GetSize().getWidth(), true);
                        system.AddFixedOffset((OrientedSegment)bounds.GetFirstSide(), (OrientedSegment)bounds.GetThirdSide(), this.weight);
                    }
                }
            }

            return true;
        }
    }
}
