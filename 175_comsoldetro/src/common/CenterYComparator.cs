/*
 * Orders TSDNode objects by ascending local center Y, returning -1, 1 or 0 rather than a
 * difference, so no subtraction of doubles is involved.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.drawing;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile]
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	internal class CenterYComparator : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal NestedGraphLayout3 owner;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CenterYComparator(NestedGraphLayout3 layout)
		{
			this.owner = layout;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj2)
		{
			// Both arguments must be TSDNode instances, or the cast fails.
			TSDNode first = (TSDNode)obj;
			TSDNode second = (TSDNode)obj2;
			double localCenterY = first.getLocalCenterY();
			double localCenterY2 = second.getLocalCenterY();
			if (localCenterY < localCenterY2)
			{
				return -1;
			}
			if (localCenterY > localCenterY2)
			{
				return 1;
			}
			// Reached for equal centers and also when either value is NaN, since both comparisons
			// are then false.
			return 0;
		}
		
		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
