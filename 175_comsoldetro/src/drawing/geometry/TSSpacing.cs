/*
 * Makes the constant-plus-proportional spacing mutable, with a setter for each part and one that
 * copies another spacing, and adds a static solver for an outer size. The setters write the base
 * fields directly, so getCombinedSpacing and equals see new values at once. calculateOuterSize
 * reads only the fields of the two spacings and its size argument, and searches by bisection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com;
using com.soldetro;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.geometry.shared;
using com.soldetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro
{
	namespace drawing
	{
		namespace geometry
		{
			[Serializable]
			[SourceFile(null)]
			public class TSSpacing : TSConstSpacing
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				[SpecialName]
				public static void InitializeType4()
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSSpacing()
					: base()
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSSpacing(double d1, double d2)
					: base(d1, d2)
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSSpacing(TSConstSpacing tscs)
					: base(tscs)
				{
				}

				public virtual void setConstantSpacing(double d)
				{
					ConstantSpacing = (double)d;
				}

				public virtual void setProportionalSpacing(double d)
				{
					ProportionalSpacing = (double)d;
				}

				public virtual void setSpacing(TSConstSpacing tscs)
				{
					// A null argument leaves both parts unchanged.
					if (tscs != null)
					{
						// Reads the fields rather than the virtual getters, so an overridden
						// getProportionalSpacing in tscs is not used.
						ConstantSpacing = (double)tscs.ConstantSpacing;
						ProportionalSpacing = (double)tscs.ProportionalSpacing;
					}
				}

				/// <summary>
				/// Finds the outer size m for which m - m*p1/1000 - m*p2/1000 equals d plus both
				/// constant parts, where p1 and p2 are the proportional parts. Returns 0 when that
				/// inner size is not positive.
				/// </summary>
				public static double calculateOuterSize(TSConstSpacing tscs1, TSConstSpacing tscs2, double d)
				{
					double outerSize = 0.0;
					double innerSize = d + tscs1.ConstantSpacing + tscs2.ConstantSpacing;
					double proportional1 = tscs1.ProportionalSpacing;
					double proportional2 = tscs2.ProportionalSpacing;
					// A zero or negative inner size skips the search, and the method returns 0.
					if (innerSize > 0.0)
					{
						// Two linear estimates set up a starting bracket. The gap between them is
						// widened on both sides before the bisection starts.
						double firstEstimate = 1.0 + (innerSize - 2.0) * 1000.0 / (1000.0 - proportional1 - proportional2);
						double secondEstimate = 1.0 + (innerSize - 1.0) * 1000.0 / (1000.0 - proportional1 - proportional2);
						double upper = secondEstimate + (secondEstimate - firstEstimate);
						double lower = firstEstimate - (upper - firstEstimate);
						double middle;
						double computed;
						do
						{
							// With both proportional parts 0, both constants 0 and d of 10, the
							// bracket is 7 to 11. Middle 9 gives 9, so lower becomes 9; then
							// middle 10 matches and the loop stops.
							middle = (lower + upper) / 2.0;
							computed = middle - middle * proportional1 / 1000.0 - middle * proportional2 / 1000.0;
							if (computed > innerSize)
							{
								upper = middle;
							}
							else if (computed < innerSize)
							{
								lower = middle;
							}
						}
						while (computed != innerSize && lower < (lower + upper) / 2.0 && (lower + upper) / 2.0 < upper);
						outerSize = middle;
					}
					return outerSize;
				}

				[HideFromJava]
				static TSSpacing()
				{
					// Calling a static member of TSConstSpacing runs its static constructor first,
					// so the shared format exists before TSSpacing is used.
					TSConstSpacing.InitializeType();
				}

				[HideFromJava]
				protected TSSpacing(SerializationInfo value0, StreamingContext value1)
					: base(value0, value1)
				{
				}
			}
		}
	}
}
