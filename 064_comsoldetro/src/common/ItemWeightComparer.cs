/*
 * Sorts PathSearchState objects in ascending order of EntryCount. Two states with the same count
 * compare as equal.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.EdgeFlowRouter", null, null)]
	[SourceFile(null)]
	[InnerClass(null, Modifiers.Static)]
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	internal sealed class ItemWeightComparer : java.lang.Object, java.util.Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ItemWeightComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object obj, object obj1)
		{
			PathSearchState state = (PathSearchState)obj;
			PathSearchState state2 = (PathSearchState)obj1;
			int result;
			// For example, counts 3 and 5 give -1, so the state with 3 entries sorts first.
			if (state.EntryCount() > state2.EntryCount())
			{
				result = 1;
			}
			else if (state.EntryCount() < state2.EntryCount())
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		// Comparator equality is the inherited Object equality.
		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
