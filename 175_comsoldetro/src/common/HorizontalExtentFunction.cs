/*
 * Gives the padded horizontal interval of a rectangle for the solver's vertical pass, where it is
 * the target handed to the sorting pipeline next to the center-Y ordering. Both bounds read the
 * solver's current spacing and horizontal scale, so they follow any change to those fields.
 */
namespace com.soldetro.common
{
	internal class HorizontalExtentFunction : object, global::com.soldetro.common.IWeightProvider
	{
		internal global::com.soldetro.common.RectangleLayoutSolver layout;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal HorizontalExtentFunction(global::com.soldetro.common.RectangleLayoutSolver d)
			: base()
		{
			this.layout = d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetWeight(object d)
		{
			global::com.soldetro.drawing.geometry.TSRect e = (global::com.soldetro.drawing.geometry.TSRect)d;
			// The left bound is center minus scaled (half width + spacing). For example, center
			// 50, width 20, spacing 5 and scale 0.98 give 50 - 15 * 0.98 = 35.3.
			return e.getCenterX() - (e.getWidth() * 0.5 + this.layout.spacing) * this.layout.horizontalScale;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual double GetPenalty(object d)
		{
			global::com.soldetro.drawing.geometry.TSRect e = (global::com.soldetro.drawing.geometry.TSRect)d;
			// This mirrors the left bound, so the same example gives 50 + 14.7 = 64.7.
			return e.getCenterX() + (e.getWidth() * 0.5 + this.layout.spacing) * this.layout.horizontalScale;
		}
	}
}
