/*
 * Two Java-style comparators used for sorting. EdgeNodeIdComparer orders edges by the smaller of
 * their two end node IDs, and PointAngleComparer orders points by the direction they point from
 * the origin. Neither has fields, so one instance can serve any number of sorts.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.service.layout
{
	[Implements(new string[] { "java.util.Comparator" })]
	[SourceFile("TSCommonGraphLayoutHelper.java")]
	[EnclosingMethod("com.soldetro.service.layout.TSCommonGraphLayoutHelper", "routeStraightEdges", "(Ljava.util.List;DLjava.util.Set;)V")]
	[InnerClass(null, Modifiers.Static)]
	internal sealed class EdgeNodeIdComparer : Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdgeNodeIdComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object a, object b)
		{
			TSDEdge firstEdge = (TSDEdge)a;
			TSDEdge secondEdge = (TSDEdge)b;
			// Edge direction is ignored: an edge from node 7 to node 3 and an edge from 3 to 9
			// both have key 3 and compare equal.
			long firstMinId = Math.min(((PrinoVanObject)firstEdge.getSourceNode()).getID(), ((PrinoVanObject)firstEdge.getTargetNode()).getID());
			long secondMinId = Math.min(((PrinoVanObject)secondEdge.getSourceNode()).getID(), ((PrinoVanObject)secondEdge.getTargetNode()).getID());
			int result;
			if (firstMinId < secondMinId)
			{
				result = -1;
			}
			else
			{
				if (firstMinId <= secondMinId)
				{
					return 0;
				}
				result = 1;
			}
			return result;
		}

		[HideFromJava]
		bool Comparator.equals(object a)
		{
			return Object.instancehelper_equals(this, a);
		}
	}

	[Implements(new string[] { "java.util.Comparator" })]
	[SourceFile("TSCommonGraphLayoutHelper.java")]
	[EnclosingMethod("com.soldetro.service.layout.TSCommonGraphLayoutHelper", "a", "(Lcom.soldetro.drawing.TSDGraph;Ljava.util.Set;)V")]
	[InnerClass(null, Modifiers.Static)]
	internal sealed class PointAngleComparer : Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointAngleComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object a, object b)
		{
			TSConstPoint firstPoint = (TSConstPoint)a;
			TSConstPoint secondPoint = (TSConstPoint)b;
			int result;
			// Points in different half-planes are ordered by half-plane. The positive x-axis
			// belongs to the lower half-plane, where it sorts first; the negative x-axis to the upper.
			if (isLowerHalf(firstPoint) != isLowerHalf(secondPoint))
			{
				if (isLowerHalf(firstPoint))
				{
					// The first point lies in the lower half-plane, so it sorts after the second point.
					result = 1;
				}
				else
				{
					result = -1;
				}
			}
			else
			{
				// The sign of the cross product sets the order within a half-plane. For (1,1) and
				// (-1,1) it is 1*1 - 1*(-1) = 2, so (-1,1) sorts first. Points sort by falling
				// angle, from the negative x-axis through the upper half and then from the
				// positive x-axis through the lower half. Points on the same ray give 0.
				double num = firstPoint.getX() * secondPoint.getY() - firstPoint.getY() * secondPoint.getX();
				if (num > 0f)
				{
					result = 1;
				}
				else if (num < 0f)
				{
					result = -1;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		private static bool isLowerHalf(TSConstPoint p)
		{
			// The origin (0,0) counts as upper half, and its cross product with any point is 0.
			return p.getY() < 0f || (p.getY() == 0f && p.getX() > 0f);
		}

		[HideFromJava]
		bool Comparator.equals(object a)
		{
			return Object.instancehelper_equals(this, a);
		}
	}
}
