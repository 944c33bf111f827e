/*
 * Mutable point built on TSConstPoint that changes the inherited X and Y in place through setters,
 * moves, a quarter turn and clamping to a TSConstRect.
 */
using System;
using com.soldetro.drawing.geometry;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
namespace com.soldetro.drawing.geometry
{
	[Serializable()]
public class TSPoint : com.soldetro.drawing.geometry.TSConstPoint
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
[SpecialName]
public static void RunStaticInit()
{
}
public TSPoint(double d1, double d2) : base(d1, d2)
{
}
public TSPoint(com.soldetro.drawing.geometry.TSConstPoint tscp) : base(tscp)
{
}
/// <summary>
/// Clamps the point into the rectangle, then snaps it to the nearest edge, with ties going to left,
/// right, bottom and then top. The point (3,9) in (0,0,10,10) has distances 3, 7, 9 and 1, so it
/// moves to (3,10).
/// </summary>
public virtual void moveOnBounds(com.soldetro.drawing.geometry.TSConstRect tscr)
{
moveWithinBounds(tscr);
double d = getX() - tscr.getLeft();
double d2 = tscr.getRight() - getX();
double d3 = getY() - tscr.getBottom();
double d4 = tscr.getTop() - getY();
double d5 = java.lang.Math.min(java.lang.Math.min(d, d2), java.lang.Math.min(d3, d4));
if (d == d5)
{
setX(tscr.getLeft());
}
else if (d2 == d5)
{
setX(tscr.getRight());
}
else if (d3 == d5)
{
setY(tscr.getBottom());
}
else
{
setY(tscr.getTop());
}
}
public virtual void setX(double d)
{
X = d;
}
public virtual void setY(double d)
{
Y = d;
}
public TSPoint()
{
}
public virtual void setLocation(double d1, double d2)
{
X = d1;
Y = d2;
}
/// <summary>
/// A null point leaves the location unchanged.
/// </summary>
public virtual void setLocation(com.soldetro.drawing.geometry.TSConstPoint tscp)
{
if (tscp != null)
{
X = tscp.getX();
Y = tscp.getY();
}
}
/// <summary>
/// Maps (x,y) to (y,-x), so (1,0) becomes (0,-1).
/// </summary>
public virtual void rotate()
{
double d = X;
X = Y;
Y = -d;
}
public virtual void moveBy(double d1, double d2)
{
X = X + d1;
Y = Y + d2;
}
/// <summary>
/// Clamps each axis on its own, so a point outside on both axes lands on the nearest corner.
/// </summary>
public virtual void moveWithinBounds(com.soldetro.drawing.geometry.TSConstRect tscr)
{
if (getX() < tscr.getLeft())
{
setX(tscr.getLeft());
}
if (getX() > tscr.getRight())
{
setX(tscr.getRight());
}
if (getY() < tscr.getBottom())
{
setY(tscr.getBottom());
}
if (getY() > tscr.getTop())
{
setY(tscr.getTop());
}
}
public virtual void moveBy(com.soldetro.drawing.geometry.TSConstSize tscs)
{
moveBy(tscs.getWidth(), tscs.getHeight());
}
[HideFromJava]
static TSPoint()
{
com.soldetro.drawing.geometry.TSConstPoint.NoOp();
}
[HideFromJava]
protected TSPoint(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
{
}
}
}
