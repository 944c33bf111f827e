/*
 * Orders TSPair elements by one coordinate of the TSConstPoint held as each pair's first object,
 * for use as a java.util Comparator. The constructor flag picks the axis, and compare returns -1,
 * 0 or 1 in ascending order of that coordinate.
 */
using System;
namespace com.soldetro.common
{
	[global::IKVM.Attributes.Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.yh", "a", "(Ljava.util.List;Z)V")]
	[global::IKVM.Attributes.SourceFile("(TSProcessAdjustmentsForSAHelper.java:17)")]
	[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
	internal class PointAxisComparer : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal bool reverseOrder;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.common.OrthogonalConnectorRouter owner;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal PointAxisComparer(global::com.soldetro.common.OrthogonalConnectorRouter router, bool compareX)
		{
			int num = compareX ? 1 : 0;
			this.owner = router;
			this.reverseOrder = (num != 0);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			global::com.soldetro.drawing.geometry.TSConstPoint firstPoint = (global::com.soldetro.drawing.geometry.TSConstPoint)((global::com.soldetro.util.TSConstPair)((global::com.soldetro.util.TSPair)first)).getFirstObject();
			global::com.soldetro.drawing.geometry.TSConstPoint secondPoint = (global::com.soldetro.drawing.geometry.TSConstPoint)((global::com.soldetro.util.TSConstPair)((global::com.soldetro.util.TSPair)second)).getFirstObject();
			// Y is read first and replaced by X when the flag is set. Example: (3, 5) against (1,
			// 8) gives -1 by Y but 1 by X.
			double firstValue = (double)firstPoint.getY();
			double secondValue = (double)secondPoint.getY();
			if (this.reverseOrder)
			{
				firstValue = (double)firstPoint.getX();
				secondValue = (double)secondPoint.getX();
			}
			if (firstValue < secondValue)
			{
				return -1;
			}
			if (firstValue > secondValue)
			{
				return 1;
			}
			// Equal values give 0, and so does any NaN, since both comparisons above are then
			// false.
			return 0;
		}
		[global::IKVM.Attributes.HideFromJava]
		bool global::java.util.Comparator.equals(object other)
		{
			return base.equals(other);
		}
	}
}
