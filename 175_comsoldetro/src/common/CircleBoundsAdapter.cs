/*
 * Supplies two numbers per circle for a weight provider: GetWeight gives centre y minus radius and
 * GetPenalty gives centre y plus radius, the circle's two vertical extents. For a circle at y 10
 * with radius 3 these are 7 and 13. Items must be TSCircle or the casts throw.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	internal class CircleBoundsAdapter : java.lang.Object, IWeightProvider
	{
		internal CircleLayoutAlgorithm Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CircleBoundsAdapter(CircleLayoutAlgorithm owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetWeight(object item)
		{
			com.soldetro.drawing.geometry.TSCircle circle = (com.soldetro.drawing.geometry.TSCircle)item;
			return circle.getY() - circle.getRadius();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetPenalty(object item)
		{
			com.soldetro.drawing.geometry.TSCircle circle = (com.soldetro.drawing.geometry.TSCircle)item;
			return circle.getY() + circle.getRadius();
		}
	}
}
