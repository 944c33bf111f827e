/*
 * Represents an axis-aligned rectangle stored as Left, Bottom, Right and Top, where Top holds the
 * larger y, and answers containment, overlap, distance and edge-crossing questions about points,
 * segments and other rectangles. The four-double constructor and setBounds sort each coordinate
 * pair, so later tests can rely on Left <= Right and Bottom <= Top. Several instance methods
 * forward their own edges to static helpers that take the rectangle as explicit left, bottom,
 * right and top values. Segment crossings come from the TSConstSegment edge helpers, where a NaN
 * result means no crossing, and the hit nearest the segment's second end point is kept.
 */
using System;
using com.soldetro.drawing.geometry;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
namespace com.soldetro.drawing.geometry
{
	[Serializable()]
	[Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
public class TSConstRect : java.lang.Object, ISerializable, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		[Modifiers(Modifiers.Static | Modifiers.Final)]
internal static java.text.NumberFormat CoordinateFormat = new java.text.DecimalFormat("+0.0;-0.0");
// The four-double setBounds keeps Left <= Right and Bottom <= Top, but setBounds(TSConstRect) and
// setBoundsFromCenter write the edges as given.
internal double Left;
internal double Bottom;
internal double Right;
internal double Top;
// Outcode bits, OR-ed together by outcode; INSIDE is the zero result for a point within all four
// limits.
public const int OUT_LEFT = 8;
public const int OUT_RIGHT = 1;
public const int OUT_TOP = 4;
public const int OUT_BOTTOM = 2;
public const int INSIDE = 0;
[MethodImpl(MethodImplOptions.NoInlining)]
[SpecialName]
public static void RunStaticInit()
{
}
		public double getBottom()
{
return 
Bottom;
}
public double getLeft()
{
return 
Left;
}
public double getRight()
{
return 
Right;
}
public double getTop()
{
return 
Top;
}
// Edges are inclusive, so rectangles that only touch along an edge or at a corner count as
// intersecting.
public virtual bool intersects(com.soldetro.drawing.geometry.TSConstRect tscr)
{
return (tscr.Right >= Left && Right >= tscr.Left && tscr.Top >= Bottom && Top >= tscr.Bottom) ? true : false;
}
public com.soldetro.drawing.geometry.TSConstSize getSize()
{
return new com.soldetro.drawing.geometry.TSConstSize(getWidth(), getHeight());
}
public double getCenterX()
{
return (Right + Left) / 2.0;
}
public double getCenterY()
{
return (Bottom + Top) / 2.0;
}
public double getHeight()
{
return Top - Bottom;
}
public double getWidth()
{
return Right - Left;
}
// Corners may come in any order because setBounds sorts each pair; (5,7,1,2) gives Left 1, Bottom
// 2, Right 5, Top 7.
public TSConstRect(double d1, double d2, double d3, double d4)
{
setBounds(d1, d2, d3, d4);
}
public virtual bool contains(double d1, double d2)
{
return (Left <= d1 && d1 <= Right && Bottom <= d2 && d2 <= Top) ? true : false;
}
// Treats (d1,d2) and (d3,d4) as opposite corners in any order, taking the smaller x and y of each
// pair before the inclusive test; (4,3,2,1) is checked as x 2..4 and y 1..3.
public virtual bool contains(double d1, double d2, double d3, double d4)
{
if (d1 < d3)
{
if (d2 < d4)
{
return (d1 >= Left && d3 <= Right && d2 >= Bottom && d4 <= Top) ? true : false;
}
else
{
return (d1 >= Left && d3 <= Right && d4 >= Bottom && d2 <= Top) ? true : false;
}
}
if (d2 < d4)
{
return (d3 >= Left && d1 <= Right && d2 >= Bottom && d4 <= Top) ? true : false;
}
return (d3 >= Left && d1 <= Right && d4 >= Bottom && d2 <= Top) ? true : false;
}
// Inclusive on every edge, through withinXRange and withinYRange.
public virtual bool contains(com.soldetro.drawing.geometry.TSConstPoint tscp)
{
return (withinXRange(tscp) && withinYRange(tscp)) ? true : false;
}
// A null rectangle is never contained.
public virtual bool contains(com.soldetro.drawing.geometry.TSConstRect tscr)
{
return (tscr != null && contains(tscr.Left, tscr.Bottom, tscr.Right, tscr.Top)) ? true : false;
}
// Distance from the rectangle (d1 left, d2 bottom, d3 right, d4 top) to the segment
// (d5,d6)-(d7,d8). It is zero when intersectsLine reports contact; otherwise it is the smallest
// distance from the segment to the bottom, top, left and right edges.
public static double distanceToSegment(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
{
double g;
if (intersectsLine(d1, d2, d3, d4, d5, d6, d7, d8))
{
g = 0.0;
}
else
{
g = System.Math.Min(TSConstSegment.distanceToSegment(d5, d6, d7, d8, d1, d2, d3, d2), TSConstSegment.distanceToSegment(d5, d6, d7, d8, d1, d4, d3, d4));
g = System.Math.Min(g, TSConstSegment.distanceToSegment(d5, d6, d7, d8, d1, d2, d1, d4));
g = System.Math.Min(g, TSConstSegment.distanceToSegment(d5, d6, d7, d8, d3, d2, d3, d4));
}
return g;
}
public com.soldetro.drawing.geometry.TSConstPoint getCenter()
{
com.soldetro.drawing.geometry.TSConstPoint.NoOp();
return new com.soldetro.drawing.geometry.TSConstPoint(getCenterX(), getCenterY());
}
// Finds where the segment from (d1,d2) to (d3,d4) crosses the edges, checking top, bottom, left
// and then right. It keeps the crossing with the smallest squared distance to (d3,d4), and an
// equal distance keeps the earlier edge. A point is built only when both chosen coordinates pass
// the NaN check; otherwise the result is null.
public virtual com.soldetro.drawing.geometry.TSConstPoint intersection(double d1, double d2, double d3, double d4)
{
double g = double.MaxValue;
double h = System.BitConverter.Int64BitsToDouble(0x7ff8000000000000L);
double i = System.BitConverter.Int64BitsToDouble(0x7ff8000000000000L);
double j = getTop();
double k = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getTop(), getLeft(), getRight());
double l;
if (!double.IsNaN(k))
{
// Squared distances are enough for the comparison, so no square root is taken.
l = (k - d3) * (k - d3) + (j - d4) * (j - d4);
if (l < g)
{
h = k;
i = j;
g = l;
}
}
j = getBottom();
k = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getBottom(), getLeft(), getRight());
if (!double.IsNaN(k))
{
l = (k - d3) * (k - d3) + (j - d4) * (j - d4);
if (l < g)
{
h = k;
i = j;
g = l;
}
}
k = getLeft();
j = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getLeft(), getBottom(), getTop());
if (!double.IsNaN(j))
{
l = (k - d3) * (k - d3) + (j - d4) * (j - d4);
if (l < g)
{
h = k;
i = j;
g = l;
}
}
k = getRight();
j = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getRight(), getBottom(), getTop());
if (!double.IsNaN(j))
{
l = (k - d3) * (k - d3) + (j - d4) * (j - d4);
if (l < g)
{
h = k;
i = j;
}
}
com.soldetro.drawing.geometry.TSConstPoint m = null;
if (!double.IsNaN(h) && !double.IsNaN(i))
{
m = new com.soldetro.drawing.geometry.TSConstPoint(h, i);
}
return m;
}
// True when either end point of (d5,d6)-(d7,d8) lies inside or on the rectangle (d1 left, d2
// bottom, d3 right, d4 top), or when any of the four edge helpers returns a non-NaN crossing. A
// segment lying wholly inside therefore counts even though it crosses no edge.
public static bool intersectsLine(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8)
{
int g = (d5 >= d1 && d5 <= d3 && d6 >= d2 && d6 <= d4) ? 1 : 0;
int h = (d7 >= d1 && d7 <= d3 && d8 >= d2 && d8 <= d4) ? 1 : 0;
return (g == 0 && h == 0 && double.IsNaN(TSConstSegment.horizontalSegmentIntersection(d5, d6, d7, d8, d4, d1, d3)) && double.IsNaN(TSConstSegment.horizontalSegmentIntersection(d5, d6, d7, d8, d2, d1, d3)) && double.IsNaN(TSConstSegment.verticalSegmentIntersection(d5, d6, d7, d8, d1, d2, d4)) && double.IsNaN(TSConstSegment.verticalSegmentIntersection(d5, d6, d7, d8, d3, d2, d4))) ? false : true;
}
// Builds a bit mask for the point (d5,d6) against the rectangle (d1 left, d2 bottom, d3 right, d4
// top). For the rectangle (0,0,10,10) and the point (-1,12), x < 0 sets OUT_LEFT 8 and y > 10 sets
// OUT_TOP 4, giving 12. An inverted range such as d3 < d1 sets both bits of that axis whatever the
// point is.
[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
public static int outcode(double d1, double d2, double d3, double d4, double d5, double d6)
{
int g = 0;
if (d3 < d1)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_LEFT | com.soldetro.drawing.geometry.TSConstRect.OUT_RIGHT;
}
else if (d5 < d1)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_LEFT;
}
else if (d5 > d3)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_RIGHT;
}
if (d4 < d2)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_TOP | com.soldetro.drawing.geometry.TSConstRect.OUT_BOTTOM;
}
else if (d6 < d2)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_BOTTOM;
}
else if (d6 > d4)
{
g |= com.soldetro.drawing.geometry.TSConstRect.OUT_TOP;
}
return g;
}
// Makes the smaller x Left and the smaller y Bottom; equal values give a zero width or height,
// which isEmpty reports as empty.
protected internal virtual void setBounds(double d1, double d2, double d3, double d4)
{
if (d1 < d3)
{
Left = d1;
Right = d3;
}
else
{
Left = d3;
Right = d1;
}
if (d2 < d4)
{
Bottom = d2;
Top = d4;
}
else
{
Bottom = d4;
Top = d2;
}
}
public virtual bool withinXRange(com.soldetro.drawing.geometry.TSConstPoint tscp)
{
return (tscp.getX() >= getLeft() && tscp.getX() <= getRight()) ? true : false;
}
public virtual bool withinYRange(com.soldetro.drawing.geometry.TSConstPoint tscp)
{
return (tscp.getY() >= getBottom() && tscp.getY() <= getTop()) ? true : false;
}
// A null source leaves all four edges at zero, which isEmpty reports as empty.
public TSConstRect(com.soldetro.drawing.geometry.TSConstRect tscr)
{
if (tscr != null)
{
Left = tscr.Left;
Bottom = tscr.Bottom;
Right = tscr.Right;
Top = tscr.Top;
}
}
// The two points are opposite corners in any order.
public TSConstRect(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2) : this(tscp1.getX(), tscp1.getY(), tscp2.getX(), tscp2.getY())
{
}
public TSConstRect()
{
}
// Returns this object itself, not a copy.
public virtual com.soldetro.drawing.geometry.TSConstRect getBounds()
{
return this;
}
public double getArea()
{
return (Top - Bottom) * (Right - Left);
}
// Instance form of the static outcode, using this rectangle's edges.
public int outcode(double d1, double d2)
{
return com.soldetro.drawing.geometry.TSConstRect.outcode(Left, Bottom, Right, Top, d1, d2);
}
public virtual bool intersectsLine(double d1, double d2, double d3, double d4)
{
return com.soldetro.drawing.geometry.TSConstRect.intersectsLine(Left, Bottom, Right, Top, d1, d2, d3, d4);
}
public virtual com.soldetro.drawing.geometry.TSConstPoint intersection(com.soldetro.drawing.geometry.TSConstSegment tscs)
{
if (tscs == null)
{
return null;
}
return intersection(tscs.getX1(), tscs.getY1(), tscs.getX2(), tscs.getY2());
}
public virtual com.soldetro.drawing.geometry.TSConstPoint intersection(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2)
{
return intersection(tscp1.getX(), tscp1.getY(), tscp2.getX(), tscp2.getY());
}
// Runs the same edge search as the four-double intersection but returns only the x of the crossing
// nearest to (d3,d4). When no edge reports a crossing, h keeps its starting value.
public virtual double xIntersection(double d1, double d2, double d3, double d4)
{
double g = double.MaxValue;
double h = System.BitConverter.Int64BitsToDouble(0x7ff8000000000000L);
double i = getTop();
double j = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getTop(), getLeft(), getRight());
double k;
if (!double.IsNaN(j))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = j;
g = k;
}
}
i = getBottom();
j = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getBottom(), getLeft(), getRight());
if (!double.IsNaN(j))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = j;
g = k;
}
}
j = getLeft();
i = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getLeft(), getBottom(), getTop());
if (!double.IsNaN(i))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = j;
g = k;
}
}
j = getRight();
i = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getRight(), getBottom(), getTop());
if (!double.IsNaN(i))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = j;
}
}
return h;
}
// Mirror of xIntersection that returns the y of the nearest crossing; on the top and bottom edges
// this is the edge's own y.
public virtual double yIntersection(double d1, double d2, double d3, double d4)
{
double g = double.MaxValue;
double h = System.BitConverter.Int64BitsToDouble(0x7ff8000000000000L);
double i = getTop();
double j = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getTop(), getLeft(), getRight());
double k;
if (!double.IsNaN(j))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = i;
g = k;
}
}
i = getBottom();
j = TSConstSegment.horizontalSegmentIntersection(d1, d2, d3, d4, (double)getBottom(), getLeft(), getRight());
if (!double.IsNaN(j))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = i;
g = k;
}
}
j = getLeft();
i = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getLeft(), getBottom(), getTop());
if (!double.IsNaN(i))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = i;
g = k;
}
}
j = getRight();
i = TSConstSegment.verticalSegmentIntersection(d1, d2, d3, d4, (double)getRight(), getBottom(), getTop());
if (!double.IsNaN(i))
{
k = (j - d3) * (j - d3) + (i - d4) * (i - d4);
if (k < g)
{
h = i;
}
}
return h;
}
// True whenever the width or height is zero or negative; for example (0,0,5,0) has height 0 and is
// empty.
public bool isEmpty()
{
return ((Right == 0 && Left == 0 && Top == 0 && Bottom == 0) || (Right <= Left || Top <= Bottom)) ? true : false;
}
// Builds a sorted rectangle from the corners, so they may come in any order, and then applies the
// inclusive overlap test.
public virtual bool intersects(double d1, double d2, double d3, double d4)
{
return new com.soldetro.drawing.geometry.TSConstRect(d1, d2, d3, d4).intersects(this);
}
// Clamps a start point that lies outside onto the rectangle, then extends the direction from the
// start through tscp2 until it leaves the rectangle, and returns the crossing nearest the far end.
// In the rectangle (0,0,10,10), start (5,5) and tscp2 (6,5) move the far point to (7,5), (9,5) and
// then (13,5), giving the crossing (10,5). When tscp2 is already outside, the loop does not run.
public virtual com.soldetro.drawing.geometry.TSConstPoint intersectionWithRay(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2)
{
double g;
double h;
if (!contains(tscp1))
{
if (tscp1.getX() < getLeft())
{
g = getLeft();
}
else if (tscp1.getX() > getRight())
{
g = getRight();
}
else
{
g = tscp1.getX();
}
if (tscp1.getY() < getBottom())
{
h = getBottom();
}
else if (tscp1.getY() > getTop())
{
h = getTop();
}
else
{
h = tscp1.getY();
}
tscp1 = new com.soldetro.drawing.geometry.TSConstPoint(g, h);
}
g = tscp2.getX();
h = tscp2.getY();
// Doubles the step from the start point until the far point leaves the rectangle, so the segment
// crosses an edge. Example: start (0,0) and (1,1) give (2,2), then (4,4). If tscp2 equals the
// start point and lies inside, there is no direction and null is returned.
if (contains(g, h) && g == tscp1.getX() && h == tscp1.getY())
{
return null;
}
while (contains(g, h))
{
g = g + (g - tscp1.getX());
h = h + (h - tscp1.getY());
}
return intersection(tscp1.getX(), tscp1.getY(), g, h);
}
// Gap to the rectangle with left d1, bottom d2, right d3 and top d4. It is the Euclidean distance
// between the nearest corners when the rectangles are apart on both axes, the plain gap when they
// are apart on one, and 0 when they overlap or touch. This (10,0,20,5) against (0,0,4,5) gives 10
// - 4 = 6.
public virtual double distanceToRect(double d1, double d2, double d3, double d4)
{
double g;
if (getLeft() > d3)
{
if (getTop() < d2)
{
g = com.soldetro.drawing.geometry.TSConstPoint.distance(getLeft(), getTop(), d3, d2);
}
else if (getBottom() > d4)
{
g = com.soldetro.drawing.geometry.TSConstPoint.distance(getLeft(), getBottom(), d3, d4);
}
else
{
g = getLeft() - d3;
}
}
else if (getRight() < d1)
{
if (getTop() < d2)
{
g = com.soldetro.drawing.geometry.TSConstPoint.distance(getRight(), getTop(), d1, d2);
}
else if (getBottom() > d4)
{
g = com.soldetro.drawing.geometry.TSConstPoint.distance(getRight(), getBottom(), d1, d4);
}
else
{
g = d1 - getRight();
}
}
else if (getTop() < d2)
{
g = d2 - getTop();
}
else if (getBottom() > d4)
{
g = getBottom() - d4;
}
else
{
g = 0.0;
}
return g;
}
public virtual double distanceToSegment(double d1, double d2, double d3, double d4)
{
return com.soldetro.drawing.geometry.TSConstRect.distanceToSegment(Left, Bottom, Right, Top, d1, d2, d3, d4);
}
public virtual bool withinXRange(double d)
{
return (getLeft() <= d && d <= getRight()) ? true : false;
}
public virtual bool withinYRange(double d)
{
return (getBottom() <= d && d <= getTop()) ? true : false;
}
// Forwards to contains, so an override of contains changes this method too.
public virtual bool containsGlobally(double d1, double d2)
{
return contains(d1, d2);
}
public virtual bool containsGlobally(com.soldetro.drawing.geometry.TSConstRect tscr)
{
return contains(tscr);
}
// Overlap of the two rectangles, or null when they are apart. Touching rectangles give a
// zero-width or zero-height result: (0,0,4,4) with (4,1,6,3) gives (4,1,4,3).
public virtual com.soldetro.drawing.geometry.TSConstRect intersection(com.soldetro.drawing.geometry.TSConstRect tscr)
{
double g = System.Math.Max(Left, tscr.Left);
double h = System.Math.Min(Right, tscr.Right);
double i = System.Math.Min(Top, tscr.Top);
double j = System.Math.Max(Bottom, tscr.Bottom);
if (g <= h && j <= i)
{
return new com.soldetro.drawing.geometry.TSConstRect(g, j, h, i);
}
return null;
}
// Smallest rectangle enclosing both, including any gap between them.
public virtual com.soldetro.drawing.geometry.TSConstRect union(com.soldetro.drawing.geometry.TSConstRect tscr)
{
return new com.soldetro.drawing.geometry.TSConstRect(System.Math.Min(Left, tscr.Left), System.Math.Min(Bottom, tscr.Bottom), System.Math.Max(Right, tscr.Right), System.Math.Max(Top, tscr.Top));
}
// Strict test: unlike contains, a point on an edge is not inside.
public virtual bool inside(com.soldetro.drawing.geometry.TSConstPoint tscp)
{
return (Left < tscp.getX() && Right > tscp.getX() && Bottom < tscp.getY() && Top > tscp.getY()) ? true : false;
}
// Copies the fields through the base clone; a CloneNotSupportedException is rethrown as
// InternalError with the same message.
public override object clone()
{
try
{
return base.clone();
}
catch (java.lang.CloneNotSupportedException ex)
{
string message = ex.getMessage();
throw new java.lang.InternalError(message);
}
}
// Compares references only; equalGeometry compares coordinates.
public sealed override bool equals(object obj)
{
return (this == obj) ? true : false;
}
public virtual bool equalGeometry(com.soldetro.drawing.geometry.TSConstRect tscr)
{
return (this == tscr || tscr.Left == Left && tscr.Bottom == Bottom && tscr.Right == Right && tscr.Top == Top) ? true : false;
}
// Truncates the sum of the four edges to int, so edges 1.5, 2, 3 and 4 sum to 10.5 and hash to 10.
public override int hashCode()
{
return IKVM.Runtime.ByteCodeHelper.d2i(Left + Bottom + Right + Top);
}
// Produces "Size: ... Center: ... [(left, bottom)(right, top)]", with the size and center from
// their own toString and each edge through CoordinateFormat.
public override string toString()
{
java.lang.StringBuilder toStringStringBuilder = new java.lang.StringBuilder(124);
toStringStringBuilder.append("Size: ");
toStringStringBuilder.append(getSize());
toStringStringBuilder.append(" Center: ");
toStringStringBuilder.append(getCenter());
toStringStringBuilder.append(' ');
toStringStringBuilder.append("[(");
toStringStringBuilder.append(com.soldetro.drawing.geometry.TSConstRect.CoordinateFormat.format(getLeft()));
toStringStringBuilder.append(", ");
toStringStringBuilder.append(com.soldetro.drawing.geometry.TSConstRect.CoordinateFormat.format(getBottom()));
toStringStringBuilder.append(")(");
toStringStringBuilder.append(com.soldetro.drawing.geometry.TSConstRect.CoordinateFormat.format(getRight()));
toStringStringBuilder.append(", ");
toStringStringBuilder.append(com.soldetro.drawing.geometry.TSConstRect.CoordinateFormat.format(getTop()));
toStringStringBuilder.append(")]");
return toStringStringBuilder.toString();
}
// Copies the edges as stored, without sorting.
protected internal virtual void setBounds(com.soldetro.drawing.geometry.TSConstRect tscr)
{
Left = tscr.Left;
Right = tscr.Right;
Top = tscr.Top;
Bottom = tscr.Bottom;
}
protected internal virtual void setBounds(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2)
{
setBounds(tscp1.getX(), tscp1.getY(), tscp2.getX(), tscp2.getY());
}
// d1,d2 are the center and d3,d4 the width and height, so center (10,10) with size (4,2) gives
// Left 8, Bottom 9, Right 12, Top 11. Nothing is sorted here, so a negative size leaves Right
// below Left.
protected internal virtual void setBoundsFromCenter(double d1, double d2, double d3, double d4)
{
Left = d1 - d3 / 2.0;
Bottom = d2 - d4 / 2.0;
Right = Left + d3;
Top = Bottom + d4;
}

// Writes the fields through the IKVM serialization helper; the explicit ISerializable member
// forwards here, and the serialization constructor reads the fields back.
[System.Security.SecurityCritical]
[HideFromJava]
	protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
{
		ikvm.@internal.Serialization.writeObject(this, info);
	}

void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1) {
	this.GetObjectData(p0, p1);
}

[HideFromJava]
protected TSConstRect(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
{
ikvm.@internal.Serialization.readObject(this, info);
}
}
}
