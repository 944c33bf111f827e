/*
 * Describes a span along one axis between a low and a high bounding segment. Either segment may be
 * null to mean unbounded, which yields -infinity or +infinity. Direction decides how the span is
 * read. For Down and Right the range is inverted: StartValue and EndValue are the negated high and
 * low values, so start still comes before end. MergeRange narrows the span by segment order, and
 * Flip reverses Direction.
 */
using System;

namespace com.soldetro.common
{
	public class LimitRange : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool IsInverted() {
			// Down and Right are the inverted directions; every other direction reads low to high.
			return Direction == global::com.soldetro.common.Direction.Down || Direction == global::com.soldetro.common.Direction.Right;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double GetLowValue() {
			// A null limit means unbounded: negative infinity here, positive infinity on the high
			// side.
			if (LowLimit == null) return global::System.Double.NegativeInfinity; else return LowLimit.GetCrossCoord();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double GetHighValue() {
			if (HighLimit == null) return global::System.Double.PositiveInfinity; else return HighLimit.GetCrossCoord();
		}
		
		public global::com.soldetro.common.OrientedSegment GetLowLimit() {
			return LowLimit;
		}
		
		public global::com.soldetro.common.OrientedSegment GetHighLimit() {
			return HighLimit;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LimitRange(global::com.soldetro.common.Direction direction, global::com.soldetro.common.OrientedSegment lowLimit, global::com.soldetro.common.OrientedSegment highLimit) : base() {
			Direction = direction;
			LowLimit = lowLimit;
			HighLimit = highLimit;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LimitRange(global::com.soldetro.common.LimitRange other) : base() {
			Direction = other.Direction;
			LowLimit = other.LowLimit;
			HighLimit = other.HighLimit;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double StartValue() {
			// When low is at most high, inverted ranges still give StartValue at most EndValue.
			// Example: low 2 and high 10 give 2 and 10 normally, but -10 and -2 for Down or Right.
			if (IsInverted()) return -GetHighValue(); else return GetLowValue();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double EndValue() {
			if (IsInverted()) return -GetLowValue(); else return GetHighValue();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::com.soldetro.common.OrientedSegment GetStartLimit() {
			// Returns the segment that supplies StartValue, so it swaps the same way.
			if (IsInverted()) return GetHighLimit(); else return GetLowLimit();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public global::com.soldetro.common.OrientedSegment GetEndLimit() {
			if (IsInverted()) return GetLowLimit(); else return GetHighLimit();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool HasForwardDirection() {
			// Decided by the axis of Direction alone; its sign plays no part.
			return Direction.IsHorizontal();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool HasBackwardDirection() {
			return Direction.IsVertical();
		}
		
		public global::com.soldetro.common.Direction GetDirection() {
			return Direction;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void MergeRange(global::com.soldetro.common.LimitRange other) {
			// Keeps the tighter bound by segment order: the low limit with the larger GetOrder and
			// the high limit with the smaller. For example, an own low of order 3 against the
			// other's 5 takes the other's. A null own limit is always replaced. A null limit in
			// other, with a non-null own limit, throws. Direction is not compared.
			if (LowLimit == null || LowLimit.GetOrder() < other.LowLimit.GetOrder()) LowLimit = other.LowLimit;
			if (HighLimit == null || HighLimit.GetOrder() > other.HighLimit.GetOrder()) HighLimit = other.HighLimit;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Flip() {
			// Changes which bound counts as the start only when the new direction moves between
			// the inverted and non-inverted sets.
			Direction = Direction.Opposite();
		}
		
		/// <summary>
		/// Public and mutable; changing it immediately changes IsInverted and the start and end
		/// mapping.
		/// </summary>
		public global::com.soldetro.common.Direction Direction;
		
		public global::com.soldetro.common.OrientedSegment LowLimit;
		
		public global::com.soldetro.common.OrientedSegment HighLimit;
	}
}
