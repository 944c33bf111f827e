/*
 * Orders PathChain objects by the step count that the owning BundleRouter reports for each chain's
 * element, fewest steps first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[SourceFile]
	internal class RankComparator : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal BundleRouter owner;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RankComparator(BundleRouter router)
		{
			this.owner = router;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj2)
		{
			PathChain first = (PathChain)obj;
			PathChain second = (PathChain)obj2;
			// The sign of the count difference gives the order: counts of 5 and 3 yield 2, so the
			// second chain sorts first.
			return BundleRouter.CountStepsOf(this.owner, first.GetElement()) - BundleRouter.CountStepsOf(this.owner, second.GetElement());
		}
		
		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
