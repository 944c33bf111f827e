/*
 * A rectangle hit-test shape, centered at a given point with a given width and height, whose one
 * shared instance comes from getInstance. The intersection method tests a segment against each of
 * the four edges and keeps the hit nearest the segment's second endpoint. xIntersection and
 * yIntersection read a coordinate from that hit, and distanceToRect takes the smallest edge
 * distance. contains checks a point against the same edge bounds, and equals compares name and
 * inner rect geometry.
 */
using System;

using com.soldetro.drawing.geometry;

using IKVM.Attributes;

namespace com.soldetro.drawing
{
	using System.Runtime.CompilerServices;

	using System.Runtime.Serialization;

	[Serializable]
	[SourceFile(null)]
	public class TSRectShape : TSAbstractShape
	{
		/// <summary>
		/// Created on the first getInstance call and returned by every later call.
		/// </summary>
		private static TSRectShape instance;
		private const long serialVersionUID = 1L;

		public const string RECTANGLE_SHAPE_NAME = "rectangle";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSRectShape getInstance()
		{
			if (instance == null)
			{
				instance = new TSRectShape();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSRectShape()
		{
			Name = RECTANGLE_SHAPE_NAME;
			// Every new instance starts with this fixed inner rect, which equals compares.
			InnerRect = new TSConstRect(0.0, 0.0, 100.0, 100.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstPoint intersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			// Edges come from center (d5,d6) and full width/height (d7,d8); e.g. center (0,0),
			// width 10, height 4 gives left -5, right 5, bottom -2, top 2.
			double left = d5 - d7 / 2.0;
			double bottom = d6 - d8 / 2.0;
			double right = d5 + d7 / 2.0;
			double top = d6 + d8 / 2.0;
			// Edges are tested in the order left, top, right, bottom against the segment
			// (d1,d2)-(d3,d4).
			TSConstPoint candidate = TSConstSegment.intersection(left, bottom, left, top, d1, d2, d3, d4);
			TSPoint closest;
			if (candidate != null)
			{
				// A mutable TSPoint copy is held so that a closer hit on a later edge can
				// overwrite it with setLocation.
				closest = new TSPoint(candidate);
			}
			else
			{
				closest = null;
			}
			candidate = TSConstSegment.intersection(left, top, right, top, d1, d2, d3, d4);
			if (candidate != null)
			{
				if (closest == null)
				{
					closest = new TSPoint(candidate);
				}
				else if (candidate.distanceSquared(d3, d4) < closest.distanceSquared(d3, d4))
				{
					closest.setLocation(candidate);
				}
			}
			candidate = TSConstSegment.intersection(right, top, right, bottom, d1, d2, d3, d4);
			if (candidate != null)
			{
				if (closest == null)
				{
					closest = new TSPoint(candidate);
				}
				else if (candidate.distanceSquared(d3, d4) < closest.distanceSquared(d3, d4))
				{
					closest.setLocation(candidate);
				}
			}
			candidate = TSConstSegment.intersection(right, bottom, left, bottom, d1, d2, d3, d4);
			if (candidate != null)
			{
				if (closest == null)
				{
					closest = new TSPoint(candidate);
				}
				else if (candidate.distanceSquared(d3, d4) < closest.distanceSquared(d3, d4))
				{
					closest.setLocation(candidate);
				}
			}
			// Null when the segment crosses no edge.
			return closest;
		}

		public override bool contains(double d1, double d2, double d3, double d4, double d5, double d6)
		{
			// Edges count as inside; e.g. center (0,0), size 10x4 contains (5,2) but not (5.1,0).
			return (d1 >= d3 - d5 / 2.0 && d2 >= d4 - d6 / 2.0 && d1 <= d3 + d5 / 2.0 && d2 <= d4 + d6 / 2.0) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double xIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			// NaN is returned when intersection finds no edge crossing.
			double result = Double.NaN;

			TSConstPoint point = intersection(d1, d2, d3, d4, d5, d6, d7, d8);
			if (point != null)
			{
				result = point.getX();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double yIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			double result = Double.NaN;

			TSConstPoint point = intersection(d1, d2, d3, d4, d5, d6, d7, d8);
			if (point != null)
			{
				result = point.getY();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double distanceToRect(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			// Any overlap, as judged by intersects, counts as distance zero before the edges are
			// measured.
			if (intersects(d1, d2, d3, d4, d5, d6, d7, d8))
			{
				return 0.0;
			}
			// Starting at infinity lets the first edge distance always replace it.
			double minDistance = Double.PositiveInfinity;
			double left = d5 - d7 / 2.0;
			double bottom = d6 - d8 / 2.0;
			double right = d5 + d7 / 2.0;
			double top = d6 + d8 / 2.0;
			double distance = TSConstRect.distanceToSegment(d1, d2, d3, d4, left, bottom, left, top);
			minDistance = Math.Min(distance, minDistance);
			distance = TSConstRect.distanceToSegment(d1, d2, d3, d4, left, top, right, top);
			minDistance = Math.Min(distance, minDistance);
			distance = TSConstRect.distanceToSegment(d1, d2, d3, d4, right, top, right, bottom);
			minDistance = Math.Min(distance, minDistance);
			distance = TSConstRect.distanceToSegment(d1, d2, d3, d4, right, bottom, left, bottom);
			minDistance = Math.Min(distance, minDistance);
			return minDistance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (obj == null || !(obj is TSRectShape))
			{
				return false;
			}
			TSRectShape other = (TSRectShape)obj;
			// Names must match; two null inner rects are equal, one null makes them unequal,
			// otherwise equalGeometry decides.
			return (!getName().Equals(other.getName()) || ((getInnerRect() != null || other.getInnerRect() != null) && (getInnerRect() == null || other.getInnerRect() == null || !getInnerRect().equalGeometry(other.getInnerRect())))) ? false : true;
		}

		[HideFromJava]
		protected TSRectShape(SerializationInfo e, StreamingContext f) : base(e, f)
		{
		}
	}
}
