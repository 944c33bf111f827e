/*
 * Lays out the rectangles of a SpreadOptions input. It spreads them horizontally and then
 * vertically with both scales set to 1 and the input's scale as spacing. Both solver factories
 * return a ConstraintSolver4 built the same way: sized to the rectangle count, with step size 0.01
 * and one squared term per rectangle. BuildRectangleSolver reads rectangles and rectangleCount,
 * which LayoutRectangles assigns before the spreading starts.
 */
using System;

namespace com.soldetro.common
{
    public class RectPackingLayout : global::com.soldetro.common.RectangleLayoutSolver
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RectPackingLayout()
        {
            global::System.GC.KeepAlive(this);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void LayoutRectangles()
        {
            this.verticalScale = 1f;
            this.horizontalScale = 1f;
            com.soldetro.common.SpreadOptions options;
            // The input must be a SpreadOptions; any other non-null type throws
            // InvalidCastException at this cast.
            options = ((com.soldetro.common.SpreadOptions)this.GetInput());
            this.spacing = ((double)options.GetScale());
            this.rectangles = options.GetRectangles();
            this.rectangleCount = rectangles.size();
            this.SpreadHorizontally();
            this.SpreadVertically();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override global::com.soldetro.common.ConstraintSolver4 CreateHorizontalSolver()
        {
            return this.BuildRectangleSolver();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override global::com.soldetro.common.ConstraintSolver4 CreateVerticalSolver()
        {
            return this.BuildRectangleSolver();
        }

        private ConstraintSolver4 BuildRectangleSolver()
        {
            // Class setup runs before each solver is constructed.
            ConstraintSolver4.InitializeClass();
            ConstraintSolver4 solver = new ConstraintSolver4(rectangleCount);
            solver.SetStepSize(0.01);
            global::java.util.Iterator iterator = this.rectangles.iterator();
            while (iterator.hasNext())
            {
                var rectangle = (com.soldetro.drawing.geometry.TSRect)iterator.next();
                // Terms are added in the list's iteration order, each with arguments 0 and 1.
                solver.AddSquaredTerm(rectangle, 0f, 1f);
            }

            return solver;
        }

    }
}
