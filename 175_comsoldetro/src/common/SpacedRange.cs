/*
 * Extends LimitRange with a spacing, a recorded original start and a list of extra limit segments.
 * ComputeStart and ComputeEnd shrink the span inward from both bounds. A negative spacing,
 * including the initial -1, means a minimal step; otherwise the spacing amount is used. If the
 * bounds cross, they collapse to the midpoint.
 */
namespace com.soldetro.common
{
	public class SpacedRange : global::com.soldetro.common.LimitRange
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SpacedRange(global::com.soldetro.common.LimitRange range) : base(range) {
			// Captured from the low value regardless of inversion.
			OriginalStart = GetLowValue();
			Spacing = -1.0;
			Limits = new global::com.soldetro.util.TSArrayList();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void MergeWith(global::com.soldetro.common.LimitRange other) {
			// A range pointing the opposite way is flipped to match before the merge and flipped
			// back afterwards, so other keeps its own direction.
			bool flag = (Direction == other.Direction.Opposite() ? true : false);
			if (flag) other.Flip();
			base.MergeRange(other);
			if (flag) other.Flip();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double ComputeStart() {
			double start = GetLowValue();
			double end = GetHighValue();
			// Negative spacing moves each bound one step inward through LayoutMath.NextUp and
			// NextDown; otherwise each bound shrinks by Spacing.
			if (Spacing < 0.0) {
				start = global::com.soldetro.common.LayoutMath.NextUp(start);
				end = global::com.soldetro.common.LayoutMath.NextDown(end);
			} else
			{
				start = start + Spacing;
				end = end - Spacing;
			}
			// When the shrunken bounds cross, both collapse to their midpoint. Example: low 0,
			// high 10 and spacing 6 give 6 and 4, so the result is 5.
			if (start > end) {
				end = (start + end) / 2.0;
				start = end;
			}
			return start;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double ComputeEnd() {
			double start = GetLowValue();
			double end = GetHighValue();
			if (Spacing < 0.0) {
				start = global::com.soldetro.common.LayoutMath.NextUp(start);
				end = global::com.soldetro.common.LayoutMath.NextDown(end);
			} else
			{
				start = start + Spacing;
				end = end - Spacing;
			}
			// Repeats the ComputeStart computation and must stay in step with it; end takes the
			// midpoint when the bounds cross.
			if (start > end) {
				end = (start + end) / 2.0;
			}
			return end;
		}
		
		public double GetOriginalStart() {
			return OriginalStart;
		}
		
		public void SetOriginalStart(double d) {
			OriginalStart = d;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddLimit(global::com.soldetro.common.OrientedSegment segment) {
			// Appends to the shared list with no duplicate check.
			Limits.add(segment);
		}
		
		public global::java.util.List GetLimits() {
			return Limits;
		}
		
		public double GetSpacing() {
			return Spacing;
		}
		
		public void SetSpacing(double d) {
			this.Spacing = d;
		}
		
		internal double Spacing;
		
		internal double OriginalStart;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
		internal global::java.util.List Limits;
	}
}
