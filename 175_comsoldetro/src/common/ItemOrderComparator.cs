/*
 * Orders NodeGroup items by ascending chain count and, for equal counts, by ascending index; only
 * equal count and equal index give 0.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
namespace com.soldetro.common
{
	internal class ItemOrderComparator : java.lang.Object, java.util.Comparator
	{
		internal PartitionForest Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ItemOrderComparator(PartitionForest owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			NodeGroup firstGroup = (NodeGroup)first;
			NodeGroup secondGroup = (NodeGroup)second;
			int firstCount = firstGroup.ChainCount();
			int secondCount = secondGroup.ChainCount();

			// Counts 2 and 3 give -1. With both counts at 3 and indexes 4 and 1, the index test
			// decides and returns 1.
			if (firstCount < secondCount)
			{
				return -1;
			}
			else if (firstCount > secondCount)
			{
				return 1;
			}
			else
			{
				if (firstGroup.GetIndex() < secondGroup.GetIndex())
				{
					return -1;
				}
				else if (firstGroup.GetIndex() > secondGroup.GetIndex())
				{
					return 1;
				}
			}

			return 0;
		}

		[IKVM.Attributes.HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
