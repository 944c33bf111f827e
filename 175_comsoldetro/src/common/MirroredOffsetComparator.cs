/*
 * Sorts entries of the owning CompactionLayout by five values that
 * CompactionLayout.ApplyIndexedOffsets writes for each entry, called here with -1 as its second
 * argument. Entries order first by the second value (y) ascending, then by the fourth (slope),
 * then by x, level and offset, with directions that depend on the slope's sign. Every step goes
 * through GetScaledSpan, so a difference it maps to 0 falls through to the next key.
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
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.ca", "o", "()V")]
	[global::IKVM.Attributes.SourceFile(null)]
	[global::IKVM.Attributes.Implements(new string[] { "java.util.Comparator" })]
	internal class MirroredOffsetComparator : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal CompactionLayout Owner;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal MirroredOffsetComparator(CompactionLayout owner)
		{
			this.Owner = owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object left, object right)
		{
			// A fresh buffer is made for each call. The second ApplyIndexedOffsets call overwrites
			// it, which is why the left values are copied into locals first.
			double[] values = new double[5];
			CompactionLayout.ApplyIndexedOffsets(this.Owner, -1, left, values);
			double leftX = values[0];
			double leftY = values[1];
			double leftLevel = values[2];
			double leftSlope = values[3];
			double leftOffset = values[4];
			CompactionLayout.ApplyIndexedOffsets(this.Owner, -1, right, values);
			double rightX = values[0];
			double rightY = values[1];
			double rightLevel = values[2];
			double rightSlope = values[3];
			double rightOffset = values[4];
			int result = CompactionLayout.GetScaledSpan(this.Owner, leftY - rightY);
			if (result == 0)
			{
				result = CompactionLayout.GetScaledSpan(this.Owner, leftSlope - rightSlope);
			}
			if (result == 0)
			{
				// Only the left slope is tested, because this branch is reached only when
				// GetScaledSpan returned 0 for the slope difference. With a negative slope, x,
				// level and offset all sort descending. Otherwise x and offset sort descending but
				// level sorts ascending, which is the opposite of the level rule in
				// OffsetPointOrderComparator.
				if (leftSlope < 0.0)
				{
					result = -CompactionLayout.GetScaledSpan(this.Owner, leftX - rightX);
					if (result == 0)
					{
						result = -CompactionLayout.GetScaledSpan(this.Owner, leftLevel - rightLevel);
						if (result == 0)
						{
							result = -CompactionLayout.GetScaledSpan(this.Owner, leftOffset - rightOffset);
						}
					}
				}
				else
				{
					result = -CompactionLayout.GetScaledSpan(this.Owner, leftX - rightX);
					if (result == 0)
					{
						result = CompactionLayout.GetScaledSpan(this.Owner, leftLevel - rightLevel);
						if (result == 0)
						{
							result = -CompactionLayout.GetScaledSpan(this.Owner, leftOffset - rightOffset);
						}
					}
				}
			}
			return result;
		}

		[global::IKVM.Attributes.HideFromJava]
		global::System.Boolean global::java.util.Comparator.equals(object other)
		{
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
