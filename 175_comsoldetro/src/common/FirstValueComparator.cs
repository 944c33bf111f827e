/*
 * Orders ChainWalker items by the ascending cross coordinate of their endpoint at index 0;
 * ChannelGroup.SortItems uses it.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class FirstValueComparator : global::java.lang.Object, Comparator
	{
		internal ChannelGroup Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FirstValueComparator(ChannelGroup owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			ChainWalker walker = (ChainWalker)first;
			ChainWalker walker2 = (ChainWalker)second;
			// Example: cross coordinates 3.0 and 7.5 return -1, which puts the first walker
			// earlier. Equal values return 0.
			double firstCoord = walker.GetEndpoint(0).GetCrossCoord();
			double secondCoord = walker2.GetEndpoint(0).GetCrossCoord();
			if (firstCoord < secondCoord)
			{
				return -1;
			}
			if (firstCoord > secondCoord)
			{
				return 1;
			}
			return 0;
		}

		bool Comparator.equals(object b)
		{
			return global::java.lang.Object.instancehelper_equals(this, b);
		}
	}
}
