/*
 * Orders points by their atan2 angle around the center of an OrientationOptimizer, from the
 * largest angle to the smallest, for use in sorting.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class AngleComparator : global::java.lang.Object, Comparator
	{
		/// <summary>
		/// The center is read from this owner on every comparison, so it must not move while a sort
		/// is running.
		/// </summary>
		internal OrientationOptimizer Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AngleComparator(OrientationOptimizer owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			TSPoint firstPoint = (TSPoint)first;
			TSPoint secondPoint = (TSPoint)second;
			// atan2 gives angles from -π to π. A point straight above the center (dy 1, dx 0) gets
			// π/2 and one to its right gets 0, so the upper point sorts first. Points on the same
			// ray compare as 0.
			double firstAngle = StrictMath.atan2(firstPoint.getY() - OrientationOptimizer.GetCenter(Owner).getY(), firstPoint.getX() - OrientationOptimizer.GetCenter(Owner).getX());
			double secondAngle = StrictMath.atan2(secondPoint.getY() - OrientationOptimizer.GetCenter(Owner).getY(), secondPoint.getX() - OrientationOptimizer.GetCenter(Owner).getX());
			if (firstAngle > secondAngle)
			{
				return -1;
			}
			if (firstAngle < secondAngle)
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
