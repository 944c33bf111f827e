/*
 * Orders boxed java.lang.Double values for java.util sorting. It passes the difference left −
 * right to CompactionLayout.GetScaledSpan and returns that result, so the owning CompactionLayout,
 * kept in Owner, decides through that method which values count as equal.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.InnerClass(null, 0)]
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.ca", "b", "([D)V")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[] { "java.util.Comparator" })]
	internal class DoubleValueComparator : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal CompactionLayout Owner;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal DoubleValueComparator(CompactionLayout owner)
		{
			this.Owner = owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object left, object right)
		{
			// Both arguments must be java.lang.Double. Any other type fails the cast, and the sign
			// of the result is whatever GetScaledSpan gives for the difference.
			return CompactionLayout.GetScaledSpan(this.Owner, ((global::java.lang.Double)left).doubleValue() - ((global::java.lang.Double)right).doubleValue());
		}

		[global::IKVM.Attributes.HideFromJava]
		global::System.Boolean global::java.util.Comparator.equals(object other)
		{
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
