/*
 * Sorts PathSearchState objects in ascending order of SecondValue. Two states with the same value
 * compare as equal.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.EdgeFlowRouter", "a", "(Ljava.util.List;I)V")]
	[InnerClass(null, 0)]
	internal class RankComparer2 : java.lang.Object, java.util.Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal EdgeFlowRouter Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RankComparer2(EdgeFlowRouter owner)
		{
			// The compare method reads only the two states it is given.
			this.Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj1)
		{
			int value = ((PathSearchState)obj).SecondValue();
			int otherValue = ((PathSearchState)obj1).SecondValue();
			int result;
			// For example, values 4 and 9 give -1, so the state with the smaller second value
			// sorts first.
			if (value > otherValue)
			{
				result = 1;
			}
			else if (value < otherValue)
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
