/*
 * Holds shared routing parameters: two CostProfile curves, a six-by-two Table, four Weights,
 * scalar settings and two sets of constraint and listener objects. Scalars start at -1 to mark
 * them unset, while Weights start at 0 and the flags at false. MergeFrom fills only unset fields
 * from another profile and unions the sets, and CopyTo overwrites a target. The Compute methods
 * turn a direction ordinal into an axis before evaluating the matching CostProfile.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.common
{
	[SourceFile("com/soldetro/common/yq.java")]
	public class RouteProfile : java.lang.Object
	{
		public CostProfile secondaryCost;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public CostProfile primaryCost;

		public double Length;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public double[][] Table;

		public bool Enabled;

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public double[] Weights;

		public double Size;

		public double Factor;

		public int Index;

		private Set constraints;

		private Set listeners;

		public double Span;

		public double Offset;

		public double Ratio;

		public double MinLength;

		public double Gain;

		public double Decay;

		public int Kind;

		public bool Locked;

		public const int SideWest = 0;

		public const int SideNorth = 1;

		public const int SideEast = 2;

		public const int SideSouth = 3;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteProfile()
		{
			// Only rows 0 to 3 are set to -1.0 below; rows 4 and 5 keep 0.0, as do Weights and
			// Factor.
			Table = new double[6][];
			for (int row = 0; row < 6; row++)
			{
				Table[row] = new double[2];
			}
			Weights = new double[4];
			Size = -1.0;
			Index = -1;
			Length = -1.0;
			primaryCost = new CostProfile();
			secondaryCost = new CostProfile();
			Span = -1.0;
			Offset = -1.0;
			Ratio = -1.0;
			MinLength = -1.0;
			Gain = -1.0;
			Decay = -1.0;
			Enabled = false;
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 2; col++)
				{
					Table[row][col] = -1.0;
				}
			}
			Locked = false;
			Kind = -1;
			constraints = new NodeSet();
			listeners = new NodeSet();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddListener(RectangularShape shape)
		{
			listeners.add((object)shape);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddConstraint(PathShape path)
		{
			constraints.add((object)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddConstraints(Collection collection)
		{
			constraints.addAll(collection);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MergeFrom(RouteProfile other)
		{
			// A field still at its unset marker takes the other profile's value, so wherever both
			// profiles are set the receiver's own value wins.
			if (Size == -1.0)
			{
				Size = other.Size;
			}
			if (Index == -1)
			{
				Index = other.Index;
			}
			if (Length == -1.0)
			{
				Length = other.Length;
			}
			if (Offset == -1.0)
			{
				Offset = other.Offset;
			}
			if (Ratio == -1.0)
			{
				Ratio = other.Ratio;
			}
			primaryCost.MergeLimits(other.primaryCost);
			secondaryCost.MergeLimits(other.secondaryCost);
			if (MinLength == -1.0)
			{
				MinLength = other.MinLength;
			}
			// Only Table rows 0 to 3 are merged.
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 2; col++)
				{
					if (Table[row][col] == -1.0)
					{
						Table[row][col] = other.Table[row][col];
					}
				}
			}
			// Enabled ends up true if either profile has it, since false counts as unset.
			if (!Enabled)
			{
				Enabled = other.Enabled;
			}
			for (int side = 0; side < 4; side++)
			{
				// For Weights, 0 counts as unset rather than the -1.0 used for the scalars.
				if (Weights[side] == 0f)
				{
					Weights[side] = other.Weights[side];
				}
			}
			if (Gain == -1.0)
			{
				Gain = other.Gain;
			}
			if (Decay == -1.0)
			{
				Decay = other.Decay;
			}
			if (Kind == -1)
			{
				Kind = other.Kind;
			}
			// Span goes through LayoutMath.ValueOrDefault, like the CostProfile fields, instead of
			// a -1.0 check.
			Span = LayoutMath.ValueOrDefault(Span, other.Span);
			// The sets are unioned, so objects from both profiles end up here. Locked and Factor
			// are never merged.
			constraints.addAll((Collection)other.constraints);
			listeners.addAll((Collection)other.listeners);
		}

		public virtual Collection GetConstraints()
		{
			return constraints;
		}

		public virtual Collection GetListeners()
		{
			return listeners;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyTo(RouteProfile target)
		{
			// Overwrites every field except Factor, even ones the target had already set. Table
			// rows 4 and 5 of the target stay as they were.
			target.Size = Size;
			target.Index = Index;
			target.Length = Length;
			target.primaryCost.CopyFrom(primaryCost);
			target.secondaryCost.CopyFrom(secondaryCost);
			target.Offset = Offset;
			target.Ratio = Ratio;
			target.MinLength = MinLength;
			target.Gain = Gain;
			target.Decay = Decay;
			target.Enabled = Enabled;
			for (int side = 0; side < 4; side++)
			{
				target.Weights[side] = Weights[side];
			}
			for (int row = 0; row < 4; row++)
			{
				target.Table[row][0] = Table[row][0];
				target.Table[row][1] = Table[row][1];
			}
			target.Locked = Locked;
			target.Kind = Kind;
			target.Span = Span;
			target.constraints = new NodeSet(constraints);
			target.listeners = new NodeSet(listeners);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ComputePrimaryCost(double length, double maxLength, int direction)
		{
			// The int is a Direction ordinal, and FromOrdinal(...).GetAxis() picks which
			// per-orientation base cost Evaluate uses.
			return primaryCost.Evaluate(length, maxLength, Direction.FromOrdinal(direction).GetAxis());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetPrimaryCost(int direction)
		{
			return primaryCost.GetCost(Direction.FromOrdinal(direction).GetAxis());
		}

		public double ScaleByGain(double value)
		{
			return value * Gain;
		}

		/// <summary>
		/// The second argument is ignored. Factor stays 0 unless assigned directly, since no
		/// constructor, CopyTo or MergeFrom sets it.
		/// </summary>
		public double ScaleByFactor(double value, double unused)
		{
			return value * Factor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double ComputeSecondaryCost(double length, double maxLength, int direction)
		{
			return secondaryCost.Evaluate(length, maxLength, Direction.FromOrdinal(direction).GetAxis());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddBarrier(OrientedSegment segment)
		{
			// Segments share the constraints set with the paths added by AddConstraint.
			constraints.add((object)segment);
		}
	}
}
