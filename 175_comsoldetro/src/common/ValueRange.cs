/*
 * Holds a segment with lower and upper bounds and an optional NodeGroup2 link. IsValid checks that
 * the segment's coordinates and the bounds are usable.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class ValueRange : global::java.lang.Object
	{
		internal readonly EditableSegment Node;

		internal NodeGroup2 Link;

		internal double Min;

		internal double Max;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValueRange(EditableSegment l)
		{
			Node = l;
			Link = null;
			// Both bounds start at 0.0. ClearMin and ClearMax store -double.Epsilon, which is the
			// value HasMin and HasMax test for.
			Min = 0.0;
			Max = 0.0;
		}

		public void SetMin(double d)
		{
			Min = d;
		}

		public double GetMin()
		{
			return Min;
		}

		public void ClearMin()
		{
			Min = -double.Epsilon;
		}

		public bool HasMin()
		{
			return Min == -double.Epsilon;
		}

		public void SetMax(double d)
		{
			Max = d;
		}

		public double GetMax()
		{
			return Max;
		}

		public void ClearMax()
		{
			Max = -double.Epsilon;
		}

		public bool HasMax()
		{
			return Max == -double.Epsilon;
		}

		public EditableSegment GetNode()
		{
			return Node;
		}

		public NodeGroup2 GetLink()
		{
			return Link;
		}

		public void SetLink(NodeGroup2 l)
		{
			Link = l;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsValid()
		{
			// The range is invalid if any coordinate or bound fails LayoutMath.IsFinite, or if the
			// direction disagrees with the coordinates: a forward segment from 5 to 3 fails, and
			// so does a reversed one from 3 to 5. The -double.Epsilon stored by ClearMin is
			// finite, so it passes.
			bool valid = true;
			if (!LayoutMath.IsFinite(Node.GetStartCoord()) || !LayoutMath.IsFinite(Node.GetEndCoord()) || !LayoutMath.IsFinite(Min) || !LayoutMath.IsFinite(Max) || (Node.IsForward() && Node.GetStartCoord() > Node.GetEndCoord()) || (Node.IsReversedDirection() && Node.GetEndCoord() > Node.GetStartCoord()))
			{
				valid = false;
			}
			return valid;
		}
	}
}
