/*
 * Extends RouteProfile with an edge, two weights and two four-entry limit vectors, one per
 * orientation. Fields start at -1 or null to mark them unset, so CopyFrom fills only what is still
 * unset, while CopyTo and Clone overwrite a target with every value. ApplyDefaults installs a
 * complete set of values, and the flag setters and Remove methods then change the limit vectors.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	[SourceFile("com/soldetro/common/ka.java")]
	public sealed class EdgeRoutingParams : RouteProfile
	{
		public TSDEdge edge;

		public double horizontalWeight;

		public double verticalWeight;

		public DistanceVector horizontalLimits;

		public DistanceVector verticalLimits;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRoutingParams()
		{
			horizontalLimits = new DistanceVector(4);
			horizontalLimits.FillAll(-1.0);
			verticalLimits = new DistanceVector(4);
			verticalLimits.FillAll(-1.0);
			horizontalWeight = -1.0;
			verticalWeight = -1.0;
			edge = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHorizontalFlags(int flags)
		{
			// Zeroes all four entries, then passes infinity to AddAt at each index whose bit is
			// clear: bit 8 maps to index 0, bit 2 to 1, bit 4 to 2 and bit 1 to 3. For example,
			// flags 5 (bits 1 and 4 set) leaves indexes 2 and 3 at zero and gives 0 and 1
			// infinity.
			horizontalLimits.FillAll(0.0);
			if ((flags & 4) == 0)
			{
				horizontalLimits.AddAt(2, double.PositiveInfinity);
			}
			if ((flags & 8) == 0)
			{
				horizontalLimits.AddAt(0, double.PositiveInfinity);
			}
			if ((flags & 1) == 0)
			{
				horizontalLimits.AddAt(3, double.PositiveInfinity);
			}
			if ((flags & 2) == 0)
			{
				horizontalLimits.AddAt(1, double.PositiveInfinity);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetVerticalFlags(int flags)
		{
			// Same bit-to-index mapping as SetHorizontalFlags, applied to the vertical limits.
			verticalLimits.FillAll(0.0);
			if ((flags & 4) == 0)
			{
				verticalLimits.AddAt(2, double.PositiveInfinity);
			}
			if ((flags & 8) == 0)
			{
				verticalLimits.AddAt(0, double.PositiveInfinity);
			}
			if ((flags & 1) == 0)
			{
				verticalLimits.AddAt(3, double.PositiveInfinity);
			}
			if ((flags & 2) == 0)
			{
				verticalLimits.AddAt(1, double.PositiveInfinity);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyFrom(EdgeRoutingParams other)
		{
			// Acts as a merge: base fields go through MergeFrom and the vectors through
			// FillMissingFrom. The weights and edge are taken from other only while they are still
			// -1.0 or null.
			base.MergeFrom(other);
			horizontalLimits.FillMissingFrom(other.horizontalLimits);
			verticalLimits.FillMissingFrom(other.verticalLimits);
			if (horizontalWeight == -1.0)
			{
				horizontalWeight = other.horizontalWeight;
			}
			if (verticalWeight == -1.0)
			{
				verticalWeight = other.verticalWeight;
			}
			if (edge == null)
			{
				edge = other.edge;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyDefaults()
		{
			// Both costs are Reset first, so Scale becomes 1.0 and no field keeps -1.0 before the
			// values below replace some of them.
			primaryCost.Reset();
			secondaryCost.Reset();
			Size = 5.0;
			Index = 1;
			Length = 3.0;
			primaryCost.LowerSlope = 5.0;
			primaryCost.InverseWeight = 2.5;
			primaryCost.SetCost(10.0, Orientation.Vertical);
			primaryCost.SetCost(10.0, Orientation.Horizontal);
			primaryCost.Ceiling = 150.0;
			Span = -2.0;
			secondaryCost.SetCost(10.0, Orientation.Vertical);
			secondaryCost.SetCost(10.0, Orientation.Horizontal);
			secondaryCost.LowerSlope = 0f;
			secondaryCost.InverseWeight = 4.0;
			secondaryCost.Ceiling = 20.0;
			horizontalLimits.FillAll(0.0);
			verticalLimits.FillAll(0.0);
			// Table rows 4 and 5 are set only here. The base constructor leaves them at 0, and
			// CopyTo and MergeFrom skip them.
			Table[0][0] = 150.0;
			Table[0][1] = 80.0;
			Table[3][0] = 5.0;
			Table[3][1] = 5.0;
			Table[2][0] = 200.0;
			Table[2][1] = 200.0;
			Table[1][0] = 200.0;
			Table[1][1] = 200.0;
			Table[5][0] = 1f;
			Table[5][1] = 1f;
			Table[4][0] = 0f;
			Table[4][1] = 0f;
			Gain = 1f;
			Decay = 0.95;
			horizontalWeight = 3f;
			verticalWeight = 1f;
			Kind = 1;
			edge = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveVertical(DistanceVector limits)
		{
			// The vertical limits change only when HasFiniteSumWith accepts the pair, and the
			// result reports whether AddVector ran.
			int changed = (verticalLimits.HasFiniteSumWith(limits) ? 1 : 0);
			if (changed != 0)
			{
				verticalLimits.AddVector(limits);
			}
			return changed != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveHorizontal(DistanceVector limits)
		{
			// Horizontal counterpart of RemoveVertical.
			int changed = (horizontalLimits.HasFiniteSumWith(limits) ? 1 : 0);
			if (changed != 0)
			{
				horizontalLimits.AddVector(limits);
			}
			return changed != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyTo(EdgeRoutingParams target)
		{
			base.CopyTo(target);
			// The limit vectors are copied, so changing a clone's limits leaves the source's intact.
			target.horizontalLimits = new DistanceVector(horizontalLimits);
			target.verticalLimits = new DistanceVector(verticalLimits);
			target.horizontalWeight = horizontalWeight;
			target.verticalWeight = verticalWeight;
			target.edge = edge;
		}

		public DistanceVector GetHorizontalLimits()
		{
			return horizontalLimits;
		}

		public DistanceVector GetVerticalLimits()
		{
			return verticalLimits;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRoutingParams Clone()
		{
			EdgeRoutingParams copy = new EdgeRoutingParams();
			// Uses CopyTo, so the clone's limit vectors are copies independent of the source's.
			CopyTo(copy);
			return copy;
		}
	}
}
