/*
 * Comparator that orders NestedGraphLayout3.PointOffset entries by ascending offset, read through
 * the static GetOffset accessor, for sorting placements within NestedGraphLayout3.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing;
using com.soldetro.service.layout;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.NestedGraphLayout3", "a", "(Lcom.soldetro.drawing.geometry.TSConstRect;Ljava.util.List;)V")]
	[ImplementsAttribute(new string[] {
		"java.util.Comparator"
	})]
	[InnerClass(null, 0)]
	internal class PlacementComparer : java.lang.Object, java.util.Comparator
	{
		[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
		internal NestedGraphLayout3 Owner;

		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PlacementComparer(NestedGraphLayout3 owner)
		{
			this.Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj1)
		{
			// Casting throws if either argument is not a PointOffset.
			NestedGraphLayout3.PointOffset first = (NestedGraphLayout3.PointOffset)obj;
			NestedGraphLayout3.PointOffset second = (NestedGraphLayout3.PointOffset)obj1;
			// Offsets 3 and 8 give -1, 8 and 3 give 1, and equal offsets give 0; the offsets are
			// read again for the second test.
			if (NestedGraphLayout3.PointOffset.GetOffset(first) < NestedGraphLayout3.PointOffset.GetOffset(second))
			{
				return -1;
			}
			if (NestedGraphLayout3.PointOffset.GetOffset(first) > NestedGraphLayout3.PointOffset.GetOffset(second))
			{
				return 1;
			}
			return 0;
		}
	}
}
