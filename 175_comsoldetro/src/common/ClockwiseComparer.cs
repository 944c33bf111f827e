/*
 * Orders TSConstPoint objects by the sign of their cross product about a fixed origin point,
 * breaking collinear ties by x, for sorting points around that origin.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class ClockwiseComparer : object, Comparator
	{
		internal com.soldetro.drawing.geometry.TSConstPoint Origin;
		internal ConvexHullAlgorithm Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClockwiseComparer(ConvexHullAlgorithm owner, com.soldetro.drawing.geometry.TSConstPoint origin)
		{
			this.Owner = owner;
			this.Origin = origin;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			int result = 0;
			com.soldetro.drawing.geometry.TSConstPoint firstPoint = (com.soldetro.drawing.geometry.TSConstPoint)first;
			com.soldetro.drawing.geometry.TSConstPoint secondPoint = (com.soldetro.drawing.geometry.TSConstPoint)second;
			if (firstPoint == this.Origin)
			{
				result = -1;
			}
			else if (secondPoint == this.Origin)
			{
				result = 1;
			}
			// Cross product of the two points taken relative to the origin: with origin (0,0),
			// first (1,0) and second (0,1) it is 1*1 - 0*0 = 1, so first sorts after second.
			double cross = (double)((firstPoint.getX() - this.Origin.getX()) * (secondPoint.getY() - this.Origin.getY()) - (secondPoint.getX() - this.Origin.getX()) * (firstPoint.getY() - this.Origin.getY()));
			if (cross < 0f)
			{
				result = -1;
			}
			else if (cross > 0f)
			{
				result = 1;
			}
			else if (firstPoint.getX() < secondPoint.getX())
			{
				result = -1;
			}
			else if (firstPoint.getX() > secondPoint.getX())
			{
				result = 1;
			}
			return result;
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
