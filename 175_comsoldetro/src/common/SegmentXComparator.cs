/*
 * Orders TSConstSegment objects by their getX1 value. It passes left minus right to
 * CompactionLayout.GetScaledSpan through the owning layout and returns that result, so segments
 * whose x difference that method maps to 0 compare as equal.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::com.soldetro.drawing.geometry;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.InnerClass(null, 0)]
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.ca", "w", "()V")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[] { "java.util.Comparator" })]
	internal class SegmentXComparator : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal CompactionLayout Owner;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal SegmentXComparator(CompactionLayout owner)
		{
			this.Owner = owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object left, object right)
		{
			// Both arguments must be TSConstSegment, or the cast fails. Only the first x is
			// compared; no other coordinate breaks ties.
			double leftX = (double)((TSConstSegment)left).getX1();
			double rightX = (double)((TSConstSegment)right).getX1();
			return CompactionLayout.GetScaledSpan(this.Owner, leftX - rightX);
		}

		[global::IKVM.Attributes.HideFromJava]
		global::System.Boolean global::java.util.Comparator.equals(object other)
		{
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
