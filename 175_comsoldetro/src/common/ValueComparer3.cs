/*
 * Orders chains by ascending average segment order from ClusterLayout.AverageOf and is used to
 * sort each group's chains. Orders 1 and 5 average 3, which sorts before a chain averaging 4. A
 * NaN average fails both tests and compares as 0.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class ValueComparer3 : object, Comparator
	{
		internal ClusterLayout Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ValueComparer3(ClusterLayout owner)
		{
			this.Owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			Chain firstChain = (Chain)first;
			Chain secondChain = (Chain)second;
			double firstAverage = (double)ClusterLayout.AverageOf(this.Owner, firstChain);
			double secondAverage = (double)ClusterLayout.AverageOf(this.Owner, secondChain);
			int result;
			if (firstAverage < secondAverage)
			{
				result = -1;
			}
			else if (firstAverage > secondAverage)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
