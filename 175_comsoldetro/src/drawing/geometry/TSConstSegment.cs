/*
 * Represents a line segment by its two endpoints and provides plane geometry on it. This covers
 * intersection points, distances to points, segments and rectangles, points on the infinite line,
 * and crossings with axis-parallel segments. The static methods take raw coordinates, and the
 * instance methods pass the stored endpoints to them. When there is no answer, point-returning
 * methods give null and double-returning ones give a fixed value built from a bit pattern.
 * Equality and hashing use the exact endpoint coordinates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using ikvm.runtime;

using com.soldetro.common;
using com.soldetro.drawing.geometry;
using com.soldetro;

namespace com.soldetro.drawing.geometry
{
	[Serializable]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
	public class TSConstSegment : global::java.lang.Object, ISerializable, global::java.io.Serializable.__Interface, global::java.lang.Cloneable.__Interface
	{
		// Distance between segment (d1,d2)-(d3,d4) and segment (d5,d6)-(d7,d8): 0 when they
		// intersect. Otherwise it is the smallest of the four distances from each endpoint to the
		// other segment, since non-crossing segments are closest at an endpoint of one of them.
		// For (0,0)-(4,0) and (1,2)-(5,2) the result is 2.
		public static double distanceToSegment(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			double distance;
			if (global::com.soldetro.drawing.geometry.TSConstSegment.intersection(d1, d2, d3, d4, d5, d6, d7, d8) != null)
			{
				distance = 0.0;
			}
			else
			{
				distance = global::com.soldetro.drawing.geometry.TSConstSegment.distanceToPoint(d1, d2, d3, d4, d5, d6);
				distance = global::System.Math.Min(distance, global::com.soldetro.drawing.geometry.TSConstSegment.distanceToPoint(d1, d2, d3, d4, d7, d8));
				distance = global::System.Math.Min(distance, global::com.soldetro.drawing.geometry.TSConstSegment.distanceToPoint(d5, d6, d7, d8, d1, d2));
				distance = global::System.Math.Min(distance, global::com.soldetro.drawing.geometry.TSConstSegment.distanceToPoint(d5, d6, d7, d8, d3, d4));
			}
			return distance;
		}

		public double getX1()
		{
			return this.X1;
		}

		public double getX2()
		{
			return this.X2;
		}

		public double getY1()
		{
			return this.Y1;
		}

		public double getY2()
		{
			return this.Y2;
		}

		// Finds where segment (d1,d2)-(d3,d4) meets the horizontal segment at y = d5 spanning x
		// from d6 to d7. It returns that x coordinate, or the fixed bit-pattern value when they do
		// not meet.
		public static double horizontalSegmentIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7)
		{
			double x;
			// The span bounds may arrive in either order; swapping makes d6 the smaller one for
			// the checks below.
			if (d6 > d7)
			{
				x = d6;
				d6 = d7;
				d7 = x;
			}
			// Shifting both y values by d5 puts the horizontal line at 0, so the signs show which
			// side each endpoint lies on. Both strictly on the same side means no crossing.
			d2 -= d5;
			d4 -= d5;
			if ((d4 > 0.0 && d2 > 0.0) || (d4 < 0.0 && d2 < 0.0))
			{
				return BitConverter.Int64BitsToDouble(9221120237041090560L);
			}
			// Equal shifted y values can only both be 0 here, meaning the segment lies on the
			// line. x starts at d3 and is pulled to the nearer span end. It is rejected when both
			// endpoints lie beyond the same end, as with x from 12 to 15 against a span of 0 to
			// 10.
			if (d4 == d2)
			{
				x = d3;
				if (d3 > d7)
				{
					if (d1 > d7)
					{
						x = BitConverter.Int64BitsToDouble(9221120237041090560L);
					}
					else
					{
						x = d7;
					}
				}
				if (d3 < d6)
				{
					if (d1 < d6)
					{
						x = BitConverter.Int64BitsToDouble(9221120237041090560L);
					}
					else
					{
						x = d6;
					}
				}
			}
			else
			{
				// Linear interpolation; the endpoints (0,0) and (10,4) with y = 2 give t = 0.5 and
				// x = 5.
				double t = -d2 / (d4 - d2);
				double dx = d3 - d1;
				x = d1 + dx * t;
			}
			// x is kept only when it falls inside the ordered span, bounds included.
			double result = BitConverter.Int64BitsToDouble(9221120237041090560L);
			if (x >= d6 && x <= d7)
			{
				result = x;
			}
			return result;
		}

		// Swaps x and y of the segment's endpoints so the horizontal case handles the vertical
		// segment at x = d5 spanning y from d6 to d7. The value returned is therefore a y
		// coordinate.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double verticalSegmentIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7)
		{
			return global::com.soldetro.drawing.geometry.TSConstSegment.horizontalSegmentIntersection(d2, d1, d4, d3, d5, d6, d7);
		}

		// Takes the endpoints as (d1, d2) and (d3, d4), stored as X1, Y1, X2, Y2.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstSegment(double d1, double d2, double d3, double d4)
		{
			this.X1 = d1;
			this.Y1 = d2;
			this.X2 = d3;
			this.Y2 = d4;
		}

		// A null tscs yields null instead of being dereferenced.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint intersection(TSConstSegment tscs)
		{
			return (tscs != null) ? intersection(this.getX1(), this.getY1(), this.getX2(), this.getY2(), tscs.getX1(), tscs.getY1(), tscs.getX2(), tscs.getY2()) : null;
		}

		// True when the point lies in the segment's bounding box and passes the exact colinear
		// test; no tolerance is applied.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(double d1, double d2)
		{
			return this.isWithinXRange(d1) && this.isWithinYRange(d2) && this.colinear(d1, d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double length()
		{
			double dx = this.getX1() - this.getX2();
			double dy = this.getY1() - this.getY2();
			return Math.Sqrt(dx * dx + dy * dy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint getFirst()
		{
			global::com.soldetro.drawing.geometry.TSConstPoint.NoOp();
			return new global::com.soldetro.drawing.geometry.TSConstPoint(this.getX1(), this.getY1());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint getLast()
		{
			global::com.soldetro.drawing.geometry.TSConstPoint.NoOp();
			return new global::com.soldetro.drawing.geometry.TSConstPoint(this.getX2(), this.getY2());
		}

		// Returns the intersection point of segment (d1,d2)-(d3,d4) with segment (d5,d6)-(d7,d8),
		// or null. cross is the cross product of the directions; t1/cross and t2/cross are the
		// parameters along each segment.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSConstPoint intersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			global::com.soldetro.drawing.geometry.TSPoint result = null;
			double dx1 = d3 - d1;
			double dy1 = d4 - d2;
			double dx2 = d7 - d5;
			double dy2 = d8 - d6;
			// The squared lengths decide which segment counts as the longer one. That choice
			// drives both the collinear overlap test and which parameter computes the final point.
			double lengthSquared1 = dx1 * dx1 + dy1 * dy1;
			double lengthSquared2 = dx2 * dx2 + dy2 * dy2;
			double cross = dy1 * dx2 - dy2 * dx1;
			double t1 = -(dx2 * (d2 - d6) + dy2 * (d5 - d1));
			double t2 = dx1 * (d6 - d2) + dy1 * (d1 - d5);
			// The signs are normalized so cross is not negative, which lets the range check below
			// compare the parameters directly against cross.
			if (cross < 0.0)
			{
				cross = -cross;
				t1 = -t1;
				t2 = -t2;
			}
			// A zero cross product means parallel directions. With t1 and t2 also zero the
			// segments lie on one line and may overlap; otherwise parallel segments never meet and
			// the result stays null.
			if (cross == 0.0)
			{
				if (t1 == 0.0 && t2 == 0.0)
				{
					if (lengthSquared1 > lengthSquared2)
					{
						if (lengthSquared1 == 0.0)
						{
							if (d1 == d5 && d2 == d6)
							{
								result = new global::com.soldetro.drawing.geometry.TSPoint(d1, d2);
							}
						}
						else
						{
							// The shorter segment's endpoints are projected onto the longer one
							// along its larger axis, where 0 and 1 are the longer segment's ends.
							// Starting min at 2 and max at -1 lets the first value replace both.
							double minParam = 2.0;
							double maxParam = -1.0;
							if (Math.Abs(dx1) > Math.Abs(dy1))
							{
								double val = (d5 - d1) / dx1;
								minParam = Math.Min(minParam, val);
								maxParam = Math.Max(maxParam, val);
								val = (d7 - d1) / dx1;
								minParam = Math.Min(minParam, val);
								maxParam = Math.Max(maxParam, val);
							}
							else
							{
								double val = (d6 - d2) / dy1;
								minParam = Math.Min(minParam, val);
								maxParam = Math.Max(maxParam, val);
								val = (d8 - d2) / dy1;
								minParam = Math.Min(minParam, val);
								maxParam = Math.Max(maxParam, val);
							}
							// The projected range overlaps [0, 1] exactly when min <= 1 and max >=
							// 0, and the first shared point along the longer segment is returned.
							// For (0,0)-(10,0) and (4,0)-(6,0) the parameters are 0.4 and 0.6,
							// giving (4, 0).
							if (minParam <= 1.0 && maxParam >= 0.0)
							{
								double val = Math.Max(0.0, minParam);
								result = new global::com.soldetro.drawing.geometry.TSPoint(d1 + dx1 * val, d2 + dy1 * val);
							}
						}
					}
					else if (lengthSquared2 == 0.0)
					{
						if (d5 == d1 && d6 == d2)
						{
							result = new global::com.soldetro.drawing.geometry.TSPoint(d5, d6);
						}
					}
					else
					{
						// Mirror of the collinear branch above, with the second segment as the
						// longer one.
						double minParam = 2.0;
						double maxParam = -1.0;
						if (Math.Abs(dx2) > Math.Abs(dy2))
						{
							double val = (d1 - d5) / dx2;
							minParam = Math.Min(minParam, val);
							maxParam = Math.Max(maxParam, val);
							val = (d3 - d5) / dx2;
							minParam = Math.Min(minParam, val);
							maxParam = Math.Max(maxParam, val);
						}
						else
						{
							double val = (d2 - d6) / dy2;
							minParam = Math.Min(minParam, val);
							maxParam = Math.Max(maxParam, val);
							val = (d4 - d6) / dy2;
							minParam = Math.Min(minParam, val);
							maxParam = Math.Max(maxParam, val);
						}
						if (minParam <= 1.0 && maxParam >= 0.0)
						{
							double val = Math.Max(0.0, minParam);
							result = new global::com.soldetro.drawing.geometry.TSPoint(d5 + dx2 * val, d6 + dy2 * val);
						}
					}
				}
			}
			else if (t1 * cross >= 0.0 && t1 <= cross && t2 * cross >= 0.0 && t2 <= cross)
			{
				// Reached when cross is positive and t1 and t2 both lie between 0 and cross, so
				// each parameter is within [0, 1], ends included. The point is evaluated on the
				// segment that is not the longer one. For (0,0)-(2,2) and (0,2)-(2,0), cross is 8
				// and t1 is 4, giving (1, 1).
				if (lengthSquared1 > lengthSquared2)
				{
					double val = t2 / cross;
					result = new global::com.soldetro.drawing.geometry.TSPoint(d5 + dx2 * val, d6 + dy2 * val);
				}
				else
				{
					double val = t1 / cross;
					result = new global::com.soldetro.drawing.geometry.TSPoint(d1 + dx1 * val, d2 + dy1 * val);
				}
			}
			return result;
		}

		// Returns the x coordinate of the static intersection, or the fixed bit-pattern value when
		// it is null; yIntersection does the same for y.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double xIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			global::com.soldetro.drawing.geometry.TSConstPoint tsconstPoint = global::com.soldetro.drawing.geometry.TSConstSegment.intersection(d1, d2, d3, d4, d5, d6, d7, d8);
			double result;
			if (tsconstPoint != null)
			{
				result = tsconstPoint.getX();
			}
			else
			{
				result = BitConverter.Int64BitsToDouble(9221120237041090560L);
			}
			return result;
		}

		// Gives the x at height d5 on the infinite line through (d1, d2) and (d3, d4), so the
		// result can lie outside the segment. For (0,0) and (4,2) at y 1 it is 2. A horizontal
		// line returns d3 rather than dividing by zero.
		public static double xOnLine(double d1, double d2, double d3, double d4, double d5)
		{
			return (d2 == d4) ? d3 : ((d5 - d2) * (d3 - d1) / (d4 - d2) + d1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double yIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
		{
			global::com.soldetro.drawing.geometry.TSConstPoint tsconstPoint = global::com.soldetro.drawing.geometry.TSConstSegment.intersection(d1, d2, d3, d4, d5, d6, d7, d8);
			double result;
			if (tsconstPoint != null)
			{
				result = tsconstPoint.getY();
			}
			else
			{
				result = BitConverter.Int64BitsToDouble(9221120237041090560L);
			}
			return result;
		}

		// Compares the two cross-product terms exactly, so any point on the infinite line through
		// the endpoints passes, and a zero-length segment accepts every point.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool colinear(double d1, double d2)
		{
			return (d1 - this.getX1()) * (this.getY2() - this.getY1()) == (d2 - this.getY1()) * (this.getX2() - this.getX1());
		}

		// Distance from point (d5, d6) to segment (d1, d2)-(d3, d4). After moving the first
		// endpoint to the origin, a non-positive dot product puts the point before the start, so
		// the plain distance is used. Otherwise d5, d6 are reused as the vector from the point to
		// the end, and a second dot test handles points past the end the same way. A zero-length
		// segment gives the distance to its single point.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double distanceToPoint(double d1, double d2, double d3, double d4, double d5, double d6)
		{
			d3 -= d1;
			d4 -= d2;
			d5 -= d1;
			d6 -= d2;
			double dot = d5 * d3 + d6 * d4;
			double projectionSquared;
			if (dot <= 0.0)
			{
				projectionSquared = 0.0;
			}
			else
			{
				d5 = d3 - d5;
				d6 = d4 - d6;
				dot = d5 * d3 + d6 * d4;
				if (dot <= 0.0)
				{
					projectionSquared = 0.0;
				}
				else
				{
					// Between the ends, the squared projection is subtracted from the squared
					// distance to the end, leaving the squared perpendicular distance. Segment
					// (0,0)-(4,0) and point (1,3) give 18 - 9 = 9 and a result of 3.
					projectionSquared = dot * dot / (d3 * d3 + d4 * d4);
				}
			}
			double distanceSquared = d5 * d5 + d6 * d6 - projectionSquared;
			// Rounding can push the difference slightly below zero, which would make Math.Sqrt
			// return NaN, so it is clamped.
			if (distanceSquared < 0.0)
			{
				distanceSquared = 0.0;
			}
			return Math.Sqrt(distanceSquared);
		}

		// Inclusive check against the endpoints' x values in either order; isWithinYRange does the
		// same for y.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isWithinXRange(double d)
		{
			bool result;
			if (this.getX1() <= this.getX2())
			{
				result = (this.getX1() <= d && d <= this.getX2());
			}
			else
			{
				result = (this.getX2() <= d && d <= this.getX1());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isWithinYRange(double d)
		{
			bool result;
			if (this.getY1() <= this.getY2())
			{
				result = (this.getY1() <= d && d <= this.getY2());
			}
			else
			{
				result = (this.getY2() <= d && d <= this.getY1());
			}
			return result;
		}

		// Copies the coordinates out of the two points, so later changes to those objects do not
		// move the segment.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstSegment(TSConstPoint tscp1, TSConstPoint tscp2)
		{
			this.X1 = tscp1.getX();
			this.Y1 = tscp1.getY();
			this.X2 = tscp2.getX();
			this.Y2 = tscp2.getY();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstSegment()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool colinear(TSConstPoint tscp)
		{
			return this.colinear(tscp.getX(), tscp.getY());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(TSConstPoint tscp)
		{
			return this.contains(tscp.getX(), tscp.getY());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint intersection(double d1, double d2, double d3, double d4)
		{
			return intersection(this.getX1(), this.getY1(), this.getX2(), this.getY2(), d1, d2, d3, d4);
		}

		public static double yOnLine(double d1, double d2, double d3, double d4, double d5)
		{
			return global::com.soldetro.drawing.geometry.TSConstSegment.xOnLine(d2, d1, d4, d3, d5);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distanceToRect(double d1, double d2, double d3, double d4)
		{
			return global::com.soldetro.drawing.geometry.TSConstRect.distanceToSegment(d1, d2, d3, d4, this.X1, this.Y1, this.X2, this.Y2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distanceToSegment(double d1, double d2, double d3, double d4)
		{
			return global::com.soldetro.drawing.geometry.TSConstSegment.distanceToSegment(this.X1, this.Y1, this.X2, this.Y2, d1, d2, d3, d4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double distanceToPoint(double d1, double d2)
		{
			return global::com.soldetro.drawing.geometry.TSConstSegment.distanceToPoint(this.X1, this.Y1, this.X2, this.Y2, d1, d2);
		}

		// Exact comparison of all four coordinates in order, so a segment and its reverse are not
		// equal.
		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			bool result;
			if (obj is global::com.soldetro.drawing.geometry.TSConstSegment)
			{
				global::com.soldetro.drawing.geometry.TSConstSegment tsconstSegment = (global::com.soldetro.drawing.geometry.TSConstSegment)obj;
				result = (this.X1 == tsconstSegment.X1 && this.Y1 == tsconstSegment.Y1 && this.X2 == tsconstSegment.X2 && this.Y2 == tsconstSegment.Y2);
			}
			else
			{
				result = false;
			}
			return result;
		}

		// XORs the 64-bit patterns of the four coordinates and keeps the low 32 bits. Because XOR
		// ignores order, swapping coordinates gives the same hash.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return (int)(java.lang.Double.doubleToLongBits(this.X1) ^ java.lang.Double.doubleToLongBits(this.X2) ^ java.lang.Double.doubleToLongBits(this.Y1) ^ java.lang.Double.doubleToLongBits(this.Y2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("[(").append(this.X1).append(", ").append(this.Y1).append(")(").append(this.X2).append(", ").append(this.Y2).append(")]").toString();
		}

        // Serialization goes through the IKVM runtime's writeObject, and the protected constructor
        // below restores the fields through readObject.
        [global::IKVM.Attributes.HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo f, StreamingContext g)
		{
			global::ikvm.@internal.Serialization.writeObject(this, f);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

        [global::IKVM.Attributes.HideFromJava]
        protected TSConstSegment(SerializationInfo f, StreamingContext g)
		{
			global::ikvm.@internal.Serialization.readObject(this, f);
		}

		// Endpoint coordinates: (X1, Y1) is the point getFirst returns and (X2, Y2) the one
		// getLast returns.
		internal double X1;

		internal double Y1;

		internal double X2;

		internal double Y2;

		private const long SerialVersionUid = 1L;
	}
}
