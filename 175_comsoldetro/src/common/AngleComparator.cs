using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Orders points by angle around the owner's center, largest angle first.
	/// </summary>
	internal class AngleComparator : global::java.lang.Object, Comparator
	{
		internal OrientationOptimizer Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AngleComparator(OrientationOptimizer owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object b, object d)
		{
			TSPoint point = (TSPoint)b;
			TSPoint tSPoint2 = (TSPoint)d;
			// atan2 gives values from -pi to pi, so the order starts just below the negative X
			// axis.
			double num = StrictMath.atan2(point.getY() - OrientationOptimizer.GetCenter(Owner).getY(), point.getX() - OrientationOptimizer.GetCenter(Owner).getX());
			double num2 = StrictMath.atan2(tSPoint2.getY() - OrientationOptimizer.GetCenter(Owner).getY(), tSPoint2.getX() - OrientationOptimizer.GetCenter(Owner).getX());
			if (num > num2)
			{
				return -1;
			}
			if (num < num2)
			{
				return 1;
			}
			return 0;
		}

		bool Comparator.equals(object b)
		{
			return global::java.lang.Object.instancehelper_equals(this, b);
		}
	}
}
