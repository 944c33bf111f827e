/*
 * Orders PrinoVan objects by the Double held as each one's user object, largest first; equal
 * weights compare as 0, so the sort in use decides their relative order.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.ComponentPacker", "c", "(Ljava.util.List;)V")]
	[InnerClass(null, default(Modifiers))]
	internal class DescendingGraphComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal ComponentPacker Owner;

		internal DescendingGraphComparer(ComponentPacker componentPacker)
		{
			Owner = componentPacker;
		}

		public virtual int compare(object obj1, object obj2)
		{
			// Any object without a Double user object fails these casts.
			Double weight1 = (Double)((PrinoVan)obj1).getUserObject();
			Double weight2 = (Double)((PrinoVan)obj2).getUserObject();
			if (weight1.doubleValue() > weight2.doubleValue())
			{
				return -1;
			}
			if (weight1.doubleValue() < weight2.doubleValue())
			{
				return 1;
			}
			return 0;
		}

		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			// Uses the reference equality of the base object.
			return base.equals(obj);
		}
	}
}
