/*
 * Holds a length-based cost curve with one base cost per orientation, and evaluates it for a given
 * length. Every field starts at -1.0, and Reset installs unit values with no ceiling. RouteProfile
 * owns two instances and evaluates them through its Compute methods, while CopyFrom, Clone and
 * MergeLimits move values between profiles.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	[SourceFile("com/soldetro/common/abo.java")]
	public sealed class CostProfile : java.lang.Object
	{
		public double LowerSlope;

		public double InverseWeight;

		public double Ceiling;

		public double Scale;

		private double horizontalCost;

		private double verticalCost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCost(double value, Orientation orientation)
		{
			// Any orientation other than Vertical, Undefined included, writes the horizontal cost,
			// and GetCost reads it back the same way.
			if (orientation == Orientation.Vertical)
			{
				verticalCost = value;
			}
			else
			{
				horizontalCost = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CostProfile()
		{
			// Until Reset or a copy runs, Ceiling is -1.0, so Evaluate returns at most -1.0.
			LowerSlope = -1.0;
			InverseWeight = -1.0;
			horizontalCost = -1.0;
			verticalCost = -1.0;
			Scale = -1.0;
			Ceiling = -1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Evaluate(double length, double maxLength, Orientation orientation)
		{
			// The cap is the orientation's base cost times Scale, further limited by maxLength.
			// When the cap is zero or negative, no terms are added and the result is min(0,
			// Ceiling).
			double limit = java.lang.Math.min(maxLength, GetCost(orientation) * Scale);
			double cost = 0f;
			if (limit > 0f)
			{
				// Example with ApplyDefaults' primary values (cost 10, Scale 1, LowerSlope 5,
				// InverseWeight 2.5, Ceiling 150) and infinite maxLength: length 5 gives ratio
				// 0.5, so 0.5*5 + 2.5/0.5 = 7.5, and length 20 gives ratio 2, so only 2.5/2 =
				// 1.25.
				double ratio = length / limit;
				if (ratio < 1f)
				{
					cost = cost + (1f - ratio) * LowerSlope;
				}
				// A zero ratio would divide by zero. It becomes infinity when InverseWeight is
				// positive, so the final min returns Ceiling, and adds nothing otherwise.
				if (ratio == 0f)
				{
					if (InverseWeight > 0f)
					{
						cost = double.PositiveInfinity;
					}
				}
				else
				{
					cost += InverseWeight / ratio;
				}
			}
			return java.lang.Math.min(cost, Ceiling);
		}

		/// <summary>
		/// Overwrites every field, unlike MergeLimits, which passes each pair through
		/// LayoutMath.ValueOrDefault.
		/// </summary>
		public void CopyFrom(CostProfile other)
		{
			LowerSlope = other.LowerSlope;
			InverseWeight = other.InverseWeight;
			horizontalCost = other.horizontalCost;
			verticalCost = other.verticalCost;
			Scale = other.Scale;
			Ceiling = other.Ceiling;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetCost(Orientation orientation)
		{
			double result;
			if (orientation == Orientation.Vertical)
			{
				result = verticalCost;
			}
			else
			{
				result = horizontalCost;
			}
			return result;
		}

		public void Reset()
		{
			LowerSlope = 1.0;
			InverseWeight = 1.0;
			horizontalCost = 1.0;
			verticalCost = 1.0;
			Scale = 1.0;
			Ceiling = double.PositiveInfinity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CostProfile Clone()
		{
			CostProfile copy = new CostProfile();
			copy.CopyFrom(this);
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MergeLimits(CostProfile other)
		{
			LowerSlope = LayoutMath.ValueOrDefault(LowerSlope, other.LowerSlope);
			InverseWeight = LayoutMath.ValueOrDefault(InverseWeight, other.InverseWeight);
			horizontalCost = LayoutMath.ValueOrDefault(horizontalCost, other.horizontalCost);
			verticalCost = LayoutMath.ValueOrDefault(verticalCost, other.verticalCost);
			Scale = LayoutMath.ValueOrDefault(Scale, other.Scale);
			Ceiling = LayoutMath.ValueOrDefault(Ceiling, other.Ceiling);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double EvaluateUnbounded(double length, Orientation orientation)
		{
			return Evaluate(length, double.PositiveInfinity, orientation);
		}

		/// <summary>
		/// Sums only the two per-orientation costs; slopes, Scale and Ceiling are untouched.
		/// </summary>
		public void Add(CostProfile other)
		{
			horizontalCost += other.horizontalCost;
			verticalCost += other.verticalCost;
		}

		/// <summary>
		/// Same value as GetCost(Orientation.Vertical).
		/// </summary>
		public double GetSpecialCost()
		{
			return verticalCost;
		}

		/// <summary>
		/// Same value as GetCost for any non-vertical orientation.
		/// </summary>
		public double GetRegularCost()
		{
			return horizontalCost;
		}
	}
}
