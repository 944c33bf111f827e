/*
 * Orders PrinoVan objects for sorting, first by the Double held as each one's user object with the
 * smallest first, then by the Integer held as its utility object with the smallest first.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[EnclosingMethod("com.soldetro.common.ComponentPacker", "a", "(Ljava.util.List;IZ)Ljava.util.List;")]
	[InnerClass(null, default(Modifiers))]
	internal class AscendingGraphComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal ComponentPacker Owner;

		internal AscendingGraphComparer(ComponentPacker componentPacker)
		{
			Owner = componentPacker;
		}

		public virtual int compare(object obj1, object obj2)
		{
			// Both casts assume every compared object carries a Double user object, and any other
			// type fails the cast.
			Double weight1 = (Double)((PrinoVan)obj1).getUserObject();
			Double weight2 = (Double)((PrinoVan)obj2).getUserObject();
			if (weight1.doubleValue() > weight2.doubleValue())
			{
				return 1;
			}
			if (weight1.doubleValue() < weight2.doubleValue())
			{
				return -1;
			}
			// This runs only when neither weight is larger, as with 2.5 and 2.5 or with NaN, which
			// fails both tests; order 3 then sorts before order 7.
			Integer order1 = (Integer)((PrinoVan)obj1).getUtilityObject();
			Integer order2 = (Integer)((PrinoVan)obj2).getUtilityObject();
			if (order1.intValue() > order2.intValue())
			{
				return 1;
			}
			if (order1.intValue() < order2.intValue())
			{
				return -1;
			}
			return 0;
		}

		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			return base.equals(obj);
		}
	}
}
