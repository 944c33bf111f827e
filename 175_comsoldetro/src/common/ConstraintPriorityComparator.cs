/*
 * Orders TSConstraint objects by ascending priority for use in a BundleRouter, so constraints with
 * lower priority values sort first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.service;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[SourceFile]
	internal class ConstraintPriorityComparator : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal BundleRouter owner;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConstraintPriorityComparator(BundleRouter router)
		{
			this.owner = router;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj2)
		{
			TSConstraint first = (TSConstraint)obj;
			TSConstraint second = (TSConstraint)obj2;
			// Priorities are compared rather than subtracted, so the result is always -1, 1 or 0
			// and cannot overflow.
			if (first.getPriority() < second.getPriority())
			{
				return -1;
			}
			if (first.getPriority() > second.getPriority())
			{
				return 1;
			}
			// Equal priorities tie, so their relative order is left to the sorting routine.
			return 0;
		}
		
		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
