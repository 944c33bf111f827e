/*
 * Defines shape geometry measured on a 100 by 100 percent grid, plus small value, constraint and
 * exception types. TSAbstractShape answers rectangle and object-based questions by calling four
 * abstract primitives that each shape supplies: a point test, a segment crossing, and the X and Y
 * of that crossing. It also maps a percent-based inner rectangle onto a node's real center and
 * size. TSOvalShape supplies those primitives for an ellipse inscribed in the node's box and hands
 * out one lazily created shared instance. OffsetNode stores offsets and a weight, TSConstCircle
 * and TSCircle are a read-only and a mutable circle, and the constraints copy their settings into
 * fresh instances.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using IKVM.Attributes;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
namespace com.soldetro.common
{
	/// <summary>
	/// Graph node that carries an X and Y offset and a weight as plain doubles; setters store any
	/// value without a range check, and a new node starts with all three at 0.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class OffsetNode : TSNode
	{
		private double offsetX;

		private double offsetY;

		private double weight;

		/// <summary>
		/// Empty because the class declares no static fields that would need resetting.
		/// </summary>
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearStaticState()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OffsetNode()
		{
			GC.KeepAlive(this);
		}

		public virtual double GetOffsetX()
		{
			return offsetX;
		}

		public virtual void SetOffsetX(double d)
		{
			offsetX = d;
		}

		public virtual double GetOffsetY()
		{
			return offsetY;
		}

		public virtual void SetOffsetY(double d)
		{
			offsetY = d;
		}

		public virtual void SetWeight(double d)
		{
			weight = d;
		}

		public virtual double GetWeight()
		{
			return weight;
		}

		/// <summary>
		/// Rebuilds the node from serialized data through the base constructor; the three doubles
		/// get no extra handling here.
		/// </summary>
		[HideFromJava]
		protected OffsetNode(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
namespace com.soldetro.drawing
{
	/// <summary>
	/// Base for node shapes given by center and size; subclasses supply the point and segment
	/// primitives, and the overloads here build rectangle, point and segment queries on them.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.drawing.geometry.TSShape", "java.io.Serializable" })]
	public abstract class TSAbstractShape : java.lang.Object, ISerializable, java.io.Serializable.__Interface, TSShape
	{
		// Inner rectangle in percent of the node box, 0 to 100 per axis; null is treated by
		// getCurrentInnerRect and fitBoundingRectToInnerRect as the whole box (0,0)-(100,100).
		internal TSConstRect InnerRect;

		internal string Name;

		// Both sizes are 100, so dividing a percent by them gives a fraction of the node size.
		public const double WIDTH = 100.0;

		public const double HEIGHT = 100.0;

		// Point test each shape supplies; the rectangle, point and bounds overloads all end in
		// this call.
		[HideFromReflection]
		public abstract bool contains(double pointCoordinateX, double pointCoordinateY, double centerCoordinateX, double centerCoordinateY, double width, double height);

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		// Returns where the segment (x1,y1)-(x2,y2) meets the outline, or null if it does not;
		// intersects relies on that null.
		[HideFromReflection]
		public abstract TSConstPoint intersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height);

		[HideFromReflection]
		public abstract double xIntersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height);

		[HideFromReflection]
		public abstract double yIntersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height);

		[HideFromReflection]
		public abstract double distanceToRect(double left, double bottom, double right, double top, double centerCoordinateX, double centerCoordinateY, double width, double height);

		// Turns a percent into a length of the given size, e.g. 25 percent of size 80 gives 25 *
		// 80 / 100 = 20.
		private double ScaleByPercent(double size, double percent)
		{
			return percent * size / WIDTH;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(double tl_x, double tl_y, double br_x, double br_y, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// The rectangle is inside only when all four corners pass the point test; the && chain
			// stops at the first corner that fails.
			if (contains(tl_x, br_y, centerCoordinateX, centerCoordinateY, width, height) && contains(br_x, br_y, centerCoordinateX, centerCoordinateY, width, height) && contains(br_x, tl_y, centerCoordinateX, centerCoordinateY, width, height))
			{
				return contains(tl_x, tl_y, centerCoordinateX, centerCoordinateY, width, height);
			}
			return false;
		}

		public virtual TSConstRect getInnerRect()
		{
			return InnerRect;
		}

		public virtual string getName()
		{
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool intersects(double tl_x, double tl_y, double br_x, double br_y, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			bool result = false;
			// Axis-aligned box of the shape, with Y growing upward, so top is center plus half
			// height.
			double shapeLeft = centerCoordinateX - width / 2.0;
			double shapeRight = centerCoordinateX + width / 2.0;
			double shapeTop = centerCoordinateY + height / 2.0;
			double shapeBottom = centerCoordinateY - height / 2.0;
			// Quick reject: if the rectangle misses the shape's box, result stays false and no
			// segment test runs.
			if (br_x >= shapeLeft && shapeRight >= tl_x && br_y >= shapeBottom && shapeTop >= tl_y)
			{
				TSConstRect tSConstRect = new TSConstRect(tl_x, tl_y, br_x, br_y);
				// A rectangle that covers the whole shape box touches the shape even though none
				// of its edges cross the outline. Otherwise the left, bottom, right and top edges
				// are tried in turn against the outline.
				if (tSConstRect.contains(shapeLeft, shapeBottom, shapeRight, shapeTop))
				{
					result = true;
				}
				else if (intersection(tl_x, br_y, tl_x, tl_y, centerCoordinateX, centerCoordinateY, width, height) != null)
				{
					result = true;
				}
				else if (intersection(tl_x, br_y, br_x, br_y, centerCoordinateX, centerCoordinateY, width, height) != null)
				{
					result = true;
				}
				else if (intersection(br_x, br_y, br_x, tl_y, centerCoordinateX, centerCoordinateY, width, height) != null)
				{
					result = true;
				}
				else if (intersection(br_x, tl_y, tl_x, tl_y, centerCoordinateX, centerCoordinateY, width, height) != null)
				{
					result = true;
				}
				else if (contains(tl_x, tl_y, br_x, br_y, centerCoordinateX, centerCoordinateY, width, height))
				{
					// Reached only when no edge crosses the outline, so the rectangle can still
					// lie wholly inside the shape, which the four-corner test detects.
					result = true;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAbstractShape()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(com.soldetro.drawing.geometry.TSConstPoint point, double centerCoordinateX, double centerCoordinateY, double sizeX, double sizeY)
		{
			bool result = false;
			if (point != null)
			{
				// A null point gives false instead of reaching the point test.
				result = contains(point.getX(), point.getY(), centerCoordinateX, centerCoordinateY, sizeX, sizeY);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool contains(com.soldetro.drawing.geometry.TSConstRect bounds, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// Null bounds give false; otherwise left, bottom, right and top go into the tl_x,
			// tl_y, br_x and br_y slots of the corner test.
			if (bounds != null && contains(bounds.getLeft(), bounds.getBottom(), bounds.getRight(), bounds.getTop(), centerCoordinateX, centerCoordinateY, width, height))
			{
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool intersects(com.soldetro.drawing.geometry.TSConstRect bounds, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			bool result = false;
			if (bounds != null)
			{
				// Same slot order as the contains overload above; null bounds give false.
				result = intersects(bounds.getLeft(), bounds.getBottom(), bounds.getRight(), bounds.getTop(), centerCoordinateX, centerCoordinateY, width, height);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint intersection(com.soldetro.drawing.geometry.TSConstSegment segment, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// A null segment is reported as no crossing.
			if (segment == null)
			{
				return null;
			}
			return intersection(segment.getX1(), segment.getY1(), segment.getX2(), segment.getY2(), centerCoordinateX, centerCoordinateY, width, height);
		}

		public virtual void setInnerRect(TSConstRect innerRect)
		{
			InnerRect = innerRect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect getCurrentInnerRect(double nodeCenterCoordinateX, double nodeCenterCoordinateY, double nodeSizeX, double nodeSizeY)
		{
			// Maps the percent inner rect onto the node's box. Example: center (50,50) and size
			// 200 by 100 give corner (-50,0); an inner left of 14.65 becomes -50 + 14.65 * 200 /
			// 100 = -20.7, and an inner bottom of 14.65 becomes 0 + 14.65 = 14.65.
			TSConstRect tSConstRect = getInnerRect();
			if (tSConstRect == null)
			{
				tSConstRect = new TSConstRect(0.0, 0.0, WIDTH, HEIGHT);
			}
			double x = nodeCenterCoordinateX - nodeSizeX / 2.0;
			double y = nodeCenterCoordinateY - nodeSizeY / 2.0;
			TSConstRect.RunStaticInit();
			TSConstRect result = new TSConstRect(x + ScaleByPercent(nodeSizeX, tSConstRect.getLeft()), y + ScaleByPercent(nodeSizeY, tSConstRect.getBottom()), x + ScaleByPercent(nodeSizeX, tSConstRect.getRight()), y + ScaleByPercent(nodeSizeY, tSConstRect.getTop()));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstRect fitBoundingRectToInnerRect(TSConstRect rect)
		{
			TSConstRect tSConstRect = getInnerRect();
			if (tSConstRect == null)
			{
				tSConstRect = new TSConstRect(0.0, 0.0, WIDTH, HEIGHT);
			}
			// Inverse of getCurrentInnerRect: finds the full box whose inner area fills rect.
			// Example: an inner rect spanning 25 to 75 is 50 percent wide, so a rect width of 40
			// gives a box width of 40 / 0.5 = 80. A zero-width inner rect makes the divisor 0 and
			// the width infinite or NaN.
			double boundingWidth = rect.getWidth() / ((tSConstRect.getRight() - tSConstRect.getLeft()) / WIDTH);
			double boundingHeight = rect.getHeight() / ((tSConstRect.getTop() - tSConstRect.getBottom()) / HEIGHT);
			// Shifts left by the inner left percent of the new width, e.g. 25 * 80 / 100 = 20 left
			// of the rect.
			double boundingLeft = rect.getLeft() - tSConstRect.getLeft() * boundingWidth / WIDTH;
			double boundingBottom = rect.getBottom() - tSConstRect.getBottom() * boundingHeight / HEIGHT;
			TSConstRect result = new TSConstRect(boundingLeft, boundingBottom, boundingLeft + boundingWidth, boundingBottom + boundingHeight);
			return result;
		}

		public virtual void setName(string name)
		{
			// A null name is stored as the empty string, so getName does not return null after
			// this call.
			if (name == null)
			{
				Name = "";
			}
			else
			{
				Name = name;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Adds up the name's character codes, then adds the four inner rect edges and converts
			// to int with d2i. Example: "ellipse" sums to 750, and the oval's inner rect edges add
			// 14.65 + 85.35 + 14.65 + 85.35 = 200, giving 950.
			int num = 0;
			if (getName() != null)
			{
				for (int i = 0; i < getName().Length; i++)
				{
					num += getName()[i];
				}
			}
			if (getInnerRect() != null)
			{
				num = ByteCodeHelper.d2i((double)num + (getInnerRect().getLeft() + getInnerRect().getRight() + getInnerRect().getTop() + getInnerRect().getBottom()));
			}
			return num;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo @params, StreamingContext context)
		{
			// Serializes the object's fields through the Java-style writeObject helper; the
			// constructor below reads them back with readObject.
			Serialization.writeObject(this, @params);
		}

		[HideFromJava]
		protected TSAbstractShape(SerializationInfo @params, StreamingContext context)
		{
			Serialization.readObject(this, @params);
		}
	}
	/// <summary>
	/// Ellipse inscribed in the node's box; the ellipse touches the middle of each box side.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class TSOvalShape : TSAbstractShape
	{
		/// <summary>
		/// Created by the first getInstance call and reused for every call after it.
		/// </summary>
		private static TSOvalShape instance;

		public const string OVAL_SHAPE_NAME = "ellipse";

		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOvalShape()
		{
			Name = OVAL_SHAPE_NAME;
			// Inner rect in percent, inset equally on every side and centered at 50.
			InnerRect = new TSConstRect(14.65, 14.65, 85.35, 85.35);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSOvalShape getInstance()
		{
			if (instance == null)
			{
				instance = new TSOvalShape();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double DistanceToBoundary(double pointCoordinateX, double pointCoordinateY, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// A point inside or on the ellipse gives 0; otherwise the segment from the center to
			// the point is cut with the outline, and the distance from that cut to the point is
			// returned.
			if (contains(pointCoordinateX, pointCoordinateY, centerCoordinateX, centerCoordinateY, width, height))
			{
				return 0.0;
			}
			TSConstPoint boundaryPoint = intersection(centerCoordinateX, centerCoordinateY, pointCoordinateX, pointCoordinateY, centerCoordinateX, centerCoordinateY, width, height);
			if (boundaryPoint == null)
			{
				// No crossing found is reported as distance 0.
				return 0.0;
			}
			return boundaryPoint.distance(pointCoordinateX, pointCoordinateY);
		}

		public override bool contains(double pointCoordinateX, double pointCoordinateY, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// Offsets are divided by the full width and height, so the ellipse becomes a circle of
			// radius 0.5 and the test is x² + y² <= 0.25. Example: width 100, height 50 and offset
			// (30,10) give 0.09 + 0.04 = 0.13, which is inside.
			double relativeX;
			// On a zero width, a point on the center line scores 0 and any other point scores 1,
			// which alone exceeds 0.25 and fails the test.
			if (width != 0.0)
			{
				relativeX = (pointCoordinateX - centerCoordinateX) / width;
			}
			else if (pointCoordinateX - centerCoordinateX == 0.0)
			{
				relativeX = 0.0;
			}
			else
			{
				relativeX = 1.0;
			}
			double relativeY;
			if (height != 0.0)
			{
				relativeY = (pointCoordinateY - centerCoordinateY) / height;
			}
			else if (pointCoordinateY - centerCoordinateY == 0.0)
			{
				relativeY = 0.0;
			}
			else
			{
				relativeY = 1.0;
			}
			return relativeX * relativeX + relativeY * relativeY <= 0.25;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstPoint intersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// Works relative to the center, so the ellipse is x²/a² + y²/b² = 1; any crossing is
			// shifted back at the end.
			TSPoint result = null;
			double epsilon = 1e-13;
			x1 -= centerCoordinateX;
			y1 -= centerCoordinateY;
			x2 -= centerCoordinateX;
			y2 -= centerCoordinateY;
			double halfWidth = width / 2.0;
			double halfHeight = height / 2.0;
			double maxX = java.lang.Math.max(java.lang.Math.abs(x1), java.lang.Math.abs(x1));
			double maxY = java.lang.Math.max(java.lang.Math.abs(y1), java.lang.Math.abs(y1));
			// Used when the half width is below 1e-13 of |x1|, where the quadratic below would
			// divide by a near-zero squared half width; a NaN from TSConstSegment means no
			// crossing.
			if (maxX * epsilon > halfWidth)
			{
				double crossing = TSConstSegment.horizontalSegmentIntersection(x1, y1, x2, y2, 0.0, -halfWidth, halfWidth);
				if (!double.IsNaN(crossing))
				{
					result = new TSPoint(crossing, 0.0);
				}
			}
			else if (maxY * epsilon > halfHeight)
			{
				double crossing = TSConstSegment.verticalSegmentIntersection(x1, y1, x2, y2, 0.0, -halfWidth, halfWidth);
				if (!double.IsNaN(crossing))
				{
					result = new TSPoint(0.0, crossing);
				}
			}
			else
			{
				// Substituting P1 + t(P2 - P1) into the ellipse gives quadratic·t² + 2·linear·t +
				// constant = 0, so the discriminant is the reduced linear² - quadratic·constant.
				double deltaX = x2 - x1;
				double deltaY = y2 - y1;
				double squaredHalfWidth = halfWidth * halfWidth;
				double squaredHalfHeight = halfHeight * halfHeight;
				double quadratic = deltaX * deltaX / squaredHalfWidth + deltaY * deltaY / squaredHalfHeight;
				double linear = x1 * deltaX / squaredHalfWidth + y1 * deltaY / squaredHalfHeight;
				double constant = x1 * x1 / squaredHalfWidth + y1 * y1 / squaredHalfHeight - 1.0;
				double discriminant = linear * linear - quadratic * constant;
				if (discriminant >= 0.0)
				{
					double root = java.lang.Math.sqrt(discriminant);
					double firstParameter = (-linear - root) / quadratic;
					double secondParameter = (-linear + root) / quadratic;
					// Prefers the larger root and falls back to the smaller one only if the larger
					// lies past the end; the root must lie in [0,1]. Example: a = b = 1 and
					// segment (0,0)-(2,0) give quadratic 4, linear 0, constant -1, root 2, roots
					// -0.5 and 0.5, so t = 0.5 yields (1,0).
					double parameter = secondParameter;
					if (parameter > 1.0)
					{
						parameter = firstParameter;
					}
					if (parameter >= 0.0 && parameter <= 1.0)
					{
						result = new TSPoint(x1 + deltaX * parameter, y1 + deltaY * parameter);
					}
				}
			}
			if (result != null)
			{
				// Restores page coordinates after the center-relative calculation.
				result.moveBy(centerCoordinateX, centerCoordinateY);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double xIntersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			// Delegates to intersection and returns NaN when the segment misses the outline;
			// yIntersection below does the same for Y.
			TSConstPoint point = intersection(x1, y1, x2, y2, centerCoordinateX, centerCoordinateY, width, height);
			if (point != null)
			{
				return point.getX();
			}
			return double.NaN;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double yIntersection(double x1, double y1, double x2, double y2, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			TSConstPoint point = intersection(x1, y1, x2, y2, centerCoordinateX, centerCoordinateY, width, height);
			if (point != null)
			{
				return point.getY();
			}
			return double.NaN;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override double distanceToRect(double left, double bottom, double right, double top, double centerCoordinateX, double centerCoordinateY, double width, double height)
		{
			double distance;
			// Cases split on where the center lies against the rectangle, with bottom below top.
			// Beyond a corner, it uses that corner's distance to the outline. Beyond one side, it
			// uses the gap between the shape's box edge and that side, clamped at 0. Inside, it
			// gives 0.
			if (centerCoordinateY < bottom)
			{
				if (centerCoordinateX > right)
				{
					distance = DistanceToBoundary(right, bottom, centerCoordinateX, centerCoordinateY, width, height);
				}
				else if (centerCoordinateX < left)
				{
					distance = DistanceToBoundary(left, bottom, centerCoordinateX, centerCoordinateY, width, height);
				}
				else
				{
					// Example: bottom 100, center Y 60 and height 40 give 100 - (60 + 20) = 20.
					distance = java.lang.Math.max(0.0, bottom - (centerCoordinateY + height / 2.0));
				}
			}
			else if (centerCoordinateY > top)
			{
				if (centerCoordinateX > right)
				{
					distance = DistanceToBoundary(right, top, centerCoordinateX, centerCoordinateY, width, height);
				}
				else if (centerCoordinateX < left)
				{
					distance = DistanceToBoundary(left, top, centerCoordinateX, centerCoordinateY, width, height);
				}
				else
				{
					distance = java.lang.Math.max(0.0, centerCoordinateY - height / 2.0 - top);
				}
			}
			else if (centerCoordinateX > right)
			{
				distance = java.lang.Math.max(0.0, centerCoordinateX - width / 2.0 - right);
			}
			else if (centerCoordinateX < left)
			{
				distance = java.lang.Math.max(0.0, left - (centerCoordinateX + width / 2.0));
			}
			else
			{
				distance = 0.0;
			}
			return distance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// Equal when the names match and the inner rects are both null or of equal geometry.
			if (obj == null || !(obj is TSOvalShape))
			{
				return false;
			}
			TSOvalShape other = (TSOvalShape)obj;
			return getName().Equals(other.getName()) && ((getInnerRect() == null && other.getInnerRect() == null) || (getInnerRect() != null && other.getInnerRect() != null && getInnerRect().equalGeometry(other.getInnerRect())));
		}

		[HideFromJava]
		protected TSOvalShape(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
namespace com.soldetro.drawing.geometry
{
	/// <summary>
	/// Circle given by center X, Y and Radius, with no setters; TSCircle changes it by writing
	/// these internal fields directly.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	[Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
	public class TSConstCircle : java.lang.Object, ISerializable, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		internal double X;

		internal double Y;

		internal double Radius;

		private const long SerialVersion = 1L;

		public double getX()
		{
			return X;
		}

		public double getY()
		{
			return Y;
		}

		public virtual double getRadius()
		{
			return Radius;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstCircle(double x, double y, double radius)
		{
			X = x;
			Y = y;
			Radius = radius;
		}

		// Copies the point's coordinates, so moving the point later does not move the circle.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstCircle(TSConstPoint center, double radius)
			: this(center.getX(), center.getY(), radius)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConstCircle(TSConstCircle circle)
			: this(circle.getX(), circle.getY(), circle.getRadius())
		{
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected TSConstCircle(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
	/// <summary>
	/// Mutable circle; every setter changes the center or radius in place, and none checks the
	/// radius.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class TSCircle : TSConstCircle
	{
		public virtual void setX(double x)
		{
			X = x;
		}

		public virtual void setY(double y)
		{
			Y = y;
		}

		/// <summary>
		/// Shifts the center by the given amounts; the radius is unchanged.
		/// </summary>
		public virtual void moveBy(double x, double y)
		{
			X += x;
			Y += y;
		}

		public virtual void setLocation(double x, double y)
		{
			X = x;
			Y = y;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircle(double x, double y, double radius)
			: base(x, y, radius)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircle(TSConstPoint center, double radius)
			: base(center, radius)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCircle(TSConstCircle circle)
			: base(circle.getX(), circle.getY(), circle.getRadius())
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocation(TSConstPoint location)
		{
			setLocation(location.getX(), location.getY());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void moveBy(TSConstSize delta)
		{
			// Uses the size's width and height as the X and Y shift.
			moveBy(delta.getWidth(), delta.getHeight());
		}

		public virtual void setRadius(double radius)
		{
			Radius = radius;
		}

		[HideFromJava]
		protected TSCircle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
namespace com.soldetro.service.layout
{
	/// <summary>
	/// Node-list constraint whose default constructor passes style -1 and priority 0 to the base.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class TSClosedGroupConstraint : TSNodeListConstraint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSClosedGroupConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSClosedGroupConstraint(int style, int priority)
			: base(style, priority)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// Only style and priority are copied; any other state the new constraint has comes
			// from its default constructor.
			TSClosedGroupConstraint tSClosedGroupConstraint = new TSClosedGroupConstraint();
			tSClosedGroupConstraint.setStyle(getStyle());
			tSClosedGroupConstraint.setPriority(getPriority());
			return tSClosedGroupConstraint;
		}

		[HideFromJava]
		protected TSClosedGroupConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	[Serializable]
	[SourceFile(null)]
	public class TSOnCircleConstraint : TSCircleFixedRegionConstraint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOnCircleConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOnCircleConstraint(int style, int priority)
			: base(style, priority)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// Copies style, priority, center and radius into the new constraint.
			TSOnCircleConstraint tSOnCircleConstraint = new TSOnCircleConstraint(getStyle(), getPriority());
			tSOnCircleConstraint.setCenter(getX(), getY());
			tSOnCircleConstraint.setRadius(getRadius());
			return tSOnCircleConstraint;
		}

		[HideFromJava]
		protected TSOnCircleConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	[Serializable]
	[SourceFile(null)]
	public class TSOpenGroupConstraint : TSNodeListConstraint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOpenGroupConstraint()
			: this(-1, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOpenGroupConstraint(int style, int priority)
			: base(style, priority)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			TSOpenGroupConstraint tSOpenGroupConstraint = new TSOpenGroupConstraint();
			tSOpenGroupConstraint.setStyle(getStyle());
			tSOpenGroupConstraint.setPriority(getPriority());
			return tSOpenGroupConstraint;
		}

		[HideFromJava]
		protected TSOpenGroupConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	[Serializable]
	[SourceFile(null)]
	public class TSSeparateGroupConstraint : TSNodeListConstraint
	{
		/// <summary>
		/// Unlike the other group constraints, this default constructor calls the base default
		/// constructor rather than passing -1 and 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSeparateGroupConstraint()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSeparateGroupConstraint(int style, int priority)
			: base(style, priority)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// Only style and priority are copied, as in the other group constraints.
			TSSeparateGroupConstraint tSSeparateGroupConstraint = new TSSeparateGroupConstraint();
			tSSeparateGroupConstraint.setStyle(getStyle());
			tSSeparateGroupConstraint.setPriority(getPriority());
			return tSSeparateGroupConstraint;
		}

		[HideFromJava]
		protected TSSeparateGroupConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
namespace com.soldetro.common
{
	/// <summary>
	/// Unchecked exception that carries only a message.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class CommonRuntimeException : RuntimeException
	{
		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommonRuntimeException(string message)
			: base(message)
		{
		}

		[HideFromJava]
		protected CommonRuntimeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
	/// <summary>
	/// Extends CommonRuntimeException, so it stays unchecked and adds no state of its own.
	/// </summary>
	[Serializable]
	[SourceFile(null)]
	public class CommonException : CommonRuntimeException
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommonException(string message)
			: base(message)
		{
		}

		[HideFromJava]
		protected CommonException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
