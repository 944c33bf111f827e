/*
 * Orders circles by the x coordinate of their centres, smallest first, and returns 0 for equal x.
 * When either x is NaN both tests fail, so that pair also compares as 0. Items must be TSCircle,
 * and equals defers to java.lang.Object equality.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using java.lang;
namespace com.soldetro.common
{
	internal class CircleXComparator : java.lang.Object, java.util.Comparator
	{
		internal CircleLayoutAlgorithm Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CircleXComparator(CircleLayoutAlgorithm owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			double firstX = ((com.soldetro.drawing.geometry.TSCircle)first).getX();
			double secondX = ((com.soldetro.drawing.geometry.TSCircle)second).getX();

			if (firstX < secondX)
			{
				return -1;
			}
			else if (firstX > secondX)
			{
				return 1;
			}

			return 0;
		}

		[IKVM.Attributes.HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
