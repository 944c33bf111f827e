/*
 * Wraps a WeightedPair2 as a hash key that compares by value over Low, High and Weight.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.common;

namespace com.soldetro.common
{
	internal sealed class PointKey : java.lang.Object
	{
		internal WeightedPair2 pair;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointKey(int low, int high, double weight)
		{
			pair = new WeightedPair2();
			pair.Low = low;
			pair.High = high;
			pair.Weight = weight;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointKey(WeightedPair2 pair)
		{
			this.pair = pair;
		}
		
		public override bool Equals(object other)
		{
			if (other == this)
			{
				return true;
			}
			else if (other is PointKey)
			{
				PointKey key = (PointKey) other;
				return (bool) (pair.Low != key.pair.Low || pair.High != key.pair.High || pair.Weight != key.pair.Weight?false:true);
			}
			return false;
		}
		
		public override int GetHashCode()
		{
			// The weight is truncated to an int before it is mixed in. Low 2, High 3 and Weight
			// 4.7 give 2 + 3*89 + 4*151 = 873.
			return pair.Low + pair.High * 89 + IKVM.Runtime.ByteCodeHelper.d2i(pair.Weight) * 151;
		}
	}
}
