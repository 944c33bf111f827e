/*
 * Gives the padded vertical interval of a rectangle for the solver's horizontal passes, where it
 * is the target handed to the sorting pipeline next to the center-X ordering. Both bounds read the
 * solver's current spacing and vertical scale, which LayoutRectangles changes between passes.
 */
namespace com.soldetro.common
{
	internal class VerticalExtentFunction : object, global::com.soldetro.common.IWeightProvider
	{
		internal global::com.soldetro.common.RectangleLayoutSolver layout;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal VerticalExtentFunction(global::com.soldetro.common.RectangleLayoutSolver d)
			: base()
		{
			this.layout = d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetWeight(object d)
		{
			global::com.soldetro.drawing.geometry.TSRect e = (global::com.soldetro.drawing.geometry.TSRect)d;
			// The lower bound is center minus scaled (half height + spacing). For example, center
			// 40, height 30 and spacing 5 give 40 - 20 * 0.33333 ≈ 33.33 with scale 0.33333, and
			// 20 with scale 1.
			return e.getCenterY() - (e.getHeight() * 0.5 + this.layout.spacing) * this.layout.verticalScale;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetPenalty(object d)
		{
			global::com.soldetro.drawing.geometry.TSRect e = (global::com.soldetro.drawing.geometry.TSRect)d;
			// This mirrors the lower bound, so the same example gives about 46.67 with scale
			// 0.33333 and 60 with scale 1.
			return e.getCenterY() + (e.getHeight() * 0.5 + this.layout.spacing) * this.layout.verticalScale;
		}
	}
}
