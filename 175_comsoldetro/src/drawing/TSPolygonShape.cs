using System;
using System.Runtime.CompilerServices;
using util = com.soldetro.util;
using geometry = com.soldetro.drawing.geometry;
namespace com.soldetro.drawing
{
	/// <summary>
	/// Instances of this class represent polygon shapes that consist
	/// of a list of polygon points determining the contour of the shape.
	/// <p>
	/// The constructor of this class takes a string (<seealso cref="#fromString(String)"/>)
	/// that specifies the polygon points:
	/// </p>
	/// <blockquote>
	/// number_of_points [list_of_polygon_points]
	/// </blockquote>
	/// 
	/// <p>
	/// For example, the start up polygon shape list contains the following instances:
	/// </p>
	/// 
	/// <table cellpadding="3" border="0">
	/// <tr valign="top">
	/// <td></td>
	/// <td></td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  <seealso cref="#ROUNDED_RECTANGLE"/>   </td>
	/// <td>     <font face="Courier New">[ 24 (90, 100) (93, 99.5) (96, 98) (98, 96) (99.5, 93) (100, 90) (100, 10) (99.5, 7) (98, 4) (96, 2) (93, 0.5) (90, 0) (10, 0) (7, 0.5) (4, 2) (2, 4) (0.5, 7) (0, 10) (0, 90) (0.5, 93) (2, 96) (4, 98) (7, 99.5) (10, 100) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  PENTAGON   </td>
	/// <td>     <font face="Courier New">[ 5  (50, 100) (100.0, 61.817) (80.902, 0) (19.098, 0) (0.0, 61.817) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  HEXAGON_1   </td>
	/// <td>     <font face="Courier New">[ 6  (0, 50) (25, 100) (75, 100) (100, 50) (75, 0) (25, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  HEXAGON_2   </td>
	/// <td>     <font face="Courier New">[ 6  (0, 25) (0, 75) (50, 100) (100, 75) (100, 25) (50, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  OCTAGON   </td>
	/// <td>     <font face="Courier New">[ 8  (0, 29.799) (0, 70.201) (29.799, 100) (70.201, 100) (100, 70.201) (100, 29.799) (70.201, 0) (29.799, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  TRIANGLE_UP   </td>
	/// <td>     <font face="Courier New">[ 3  (50, 100) (100, 0) (0, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  TRIANGLE_DOWN   </td>
	/// <td>     <font face="Courier New">[ 3  (0, 100) (100, 100) (50, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  TRIANGLE_LEFT   </td>
	/// <td>     <font face="Courier New">[ 3  (0, 50) (100, 100) (100, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  TRIANGLE_RIGHT   </td>
	/// <td>     <font face="Courier New">[ 3  (0, 0) (0, 100) (100, 50) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  DIAMOND   </td>
	/// <td>     <font face="Courier New">[ 4  (50, 100) (100, 50) (50, 0) (0, 50) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  PARALLELOGRAM   </td>
	/// <td>     <font face="Courier New">[ 4  (33.333, 100) (100, 100) (66.667, 0) (0, 0) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  STAR   </td>
	/// <td>     <font face="Courier New">[ 10 (50, 100) (61.799, 61.817) (100, 61.817) (69.096, 38.203) (80.902, 0) (50.0, 23.612) (19.098, 0) (30.904, 38.203) (0, 61.817) (38.201, 61.817) ]</font>   </td>
	/// </tr>
	/// <tr valign="top">
	/// <td>  CROSS   </td>
	/// <td>     <font face="Courier New">[ 12 (33.333, 33.333) (0, 33.333) (0, 66.667) (33.333, 66.667) (33.333, 100) (66.667, 100) (66.667, 66.667) (100, 66.667) (100, 33.333) (66.667, 33.333) (66.667, 0) (33.333, 0) ]</font>   </td>
	/// </tr>
	/// </table>
	/// 
	/// </summary>
	/// <seealso cref= TSPoint </seealso>
	/// <seealso cref= TSShape </seealso>
	[Serializable()]
	public class TSPolygonShape : TSAbstractShape
	{

	  /// <summary>
	  /// Points of this polygon shape.
	  /// </summary>
	  internal java.util.List PointList;

	  /// <summary>
	  /// The list of polygon points determining a polygon shape.
	  /// </summary>
	  public const string POINTS_STRING = "points";

	  /// <summary>
	  /// The reference value for the type of a rounded rectangle polygon shape.
	  /// </summary>
	  public const string ROUNDED_RECTANGLE = "roundRectangle";

	  /// <summary>
	  /// The reference value for the type of a pentagon polygon shape.
	  /// </summary>
	  public const string PENTAGON = "pentagon";

	  /// <summary>
	  /// The reference value for the type of a hexagon polygon shape type 1.
	  /// </summary>
	  public const string HEXAGON_1 = "hexagon1";

	  /// <summary>
	  /// The reference value for the type of a hexagon polygon shape type 2.
	  /// </summary>
	  public const string HEXAGON_2 = "hexagon2";

	  /// <summary>
	  /// The reference value for the type of a octagon polygon shape.
	  /// </summary>
	  public const string OCTAGON = "octagon";

	  /// <summary>
	  /// The reference value for the type of an upward triangle polygon shape.
	  /// </summary>
	  public const string TRIANGLE_UP = "upTriangle";

	  /// <summary>
	  /// The reference value for the type of a downward triangle polygon shape.
	  /// </summary>
	  public const string TRIANGLE_DOWN = "downTriangle";

	  /// <summary>
	  /// The reference value for the type of a left-turning triangle polygon shape.
	  /// </summary>
	  public const string TRIANGLE_LEFT = "leftTriangle";

	  /// <summary>
	  /// The reference value for the type of a right-turning triangle polygon shape.
	  /// </summary>
	  public const string TRIANGLE_RIGHT = "rightTriangle";

	  /// <summary>
	  /// The reference value for the type of a diamond-shaped polygon shape.
	  /// </summary>
	  public const string DIAMOND = "diamond";

	  /// <summary>
	  /// The reference value for the type of a parallelogram polygon shape.
	  /// </summary>
	  public const string PARALLELOGRAM = "parallelogram";

	  /// <summary>
	  /// The reference value for the type of a five-pointed star polygon shape.
	  /// </summary>
	  public const string STAR = "star";

	  /// <summary>
	  /// The reference value for the type of a cross-shaped polygon shape.
	  /// </summary>
	  public const string CROSS = "cross";

	  /// <summary>
	  /// A HashMap object. Contains instances of this class.
	  /// </summary>
	  internal static java.util.Map ShapeCache = null;

	  /// <summary>
	  /// Must be incremented each time fields are modified.
	  /// @since 8.1.0
	  /// </summary>
	  private new const long serialVersionUID = 1L;

	  /// <summary>
	  /// Constructs a new polygon shape with the specified list of points.
	  /// </summary>
	  /// <param name="pointList"> A list of points. </param>
	  /// <exception cref="IllegalArgumentException"> If the point list contains less than two points. </exception>
	  /// <seealso cref= TSPoint </seealso>
	  public TSPolygonShape(java.util.List pointList) : base()
	  {

		// Null and one-point lists are rejected here, before any copying, so the constructor never
		// builds a shape that checkState would later refuse.
		if (pointList == null || pointList.size() < 2)
		{
		  throw new java.lang.IllegalArgumentException();
		}
		Name = "";
		InnerRect = new geometry.TSConstRect(0.0, 0.0, 100, 100);
		// The capacity is the input size, but only TSConstPoint entries get copied. The final
		// count can therefore be smaller than pointList.size().
		PointList = new com.soldetro.util.TSVector(pointList.size());

		java.util.Iterator iterator = pointList.iterator();

		while (iterator.hasNext())
		{
		  object p = iterator.next();
		  // Entries of any other type are skipped silently, not reported. A list holding two
		  // points and ten strings still builds a valid two-point shape.
		  if (p is geometry.TSConstPoint)
		  {
			// Each point is copied, so later changes to the caller's point objects leave this
			// outline unchanged.
			PointList.add(new geometry.TSConstPoint((geometry.TSConstPoint) p));
		  }
		}
		// This second check is needed because the size test above counted every entry, including
		// the ones just skipped. A list with enough entries can still end up with fewer than two
		// points.
		if (points().size() < 2)
		{
		  throw new java.lang.IllegalArgumentException();
		}
	  }

	  /// <summary>
	  /// Throws exception if the number of points in this polygon is less than 2.
	  /// </summary>
	  /// <exception cref="IllegalStateException">
	  ///                                   If the number of points is less than 2. </exception>
	  /// <seealso cref= #points() </seealso>
	  private void checkState()
	  {
		  // A polygon needs at least two points to form an edge. The edge loops below also read
		  // the last point by index, which would fail on an empty list.
		  if (points().size() < 2)
		  {
			string s = Convert.ToString(points().size());
			throw new java.lang.IllegalStateException(s);
		  }
	  }

	  /// <summary>
	  /// Determines whether a horizontal ray projected right from (x,y) intersects
	  /// the indicated edge.
	  /// </summary>
	  /// <param name="x"> X to test. </param>
	  /// <param name="y"> Y to test. </param>
	  /// <param name="x1"> X of first point of edge segment </param>
	  /// <param name="y1"> Y of first point of edge segment </param>
	  /// <param name="x2"> X of second point of edge segment </param>
	  /// <param name="y2"> Y of second point of edge segment </param>
	  /// <returns> Whether ray intersects edge. </returns>
	  private bool rayIntersectsEdge(double x, double y, double x1, double y1, double x2, double y2)
	  {
		// Edge parallel to ray -- special case
		if (y1 == y2)
		{
		  // A horizontal edge never counts as crossed, even when the ray runs along it. Points
		  // lying on such edges are caught only by the vertex handling in contains.
		  return false;
		}

		// Edge is above or below the ray -- no intersection.
		if ((y < y1 && y < y2) || (y > y1 && y > y2))
		{
		  // Both comparisons are strict, so a ray through an endpoint's y still reaches the
		  // caller. The vertex correction in contains depends on seeing that case.
		  return false;
		}

		// Edge entirely left of the ray -- no intersection.
		if (x > x1 && x > x2)
		{
		  return false;
		}
		// This only filters out edges that cannot be crossed. True does not mean the crossing lies
		// right of x; contains still checks the crossing position itself.
		return true;

	  }

	  /// <summary>
	  /// Automatically converts a pair list to a polygon shape.
	  /// </summary>
	  /// <param name="name"> Name of the polygon shape. </param>
	  /// <param name="list"> String of points. </param>
	  /// <param name="innerRect"> Inner rectangle of new shape, whose coordinates are
	  /// given in the ranges [0,100], [0,100]. The rectangle is conceived
	  /// as being stretched to the size of the border of the node
	  /// coloured with fill color. By defining this rectangle you determine
	  /// the rectangle into which the node label will fit. </param>
	  /// <seealso cref= TSAbstractShape#getInnerRect() </seealso>
	  private static void installShape(string name, string list, geometry.TSConstRect innerRect)
	  {
		// fromString throws IllegalArgumentException for a malformed list. Since
		// installPolygonShapes has already assigned ShapeCache, a bad built-in string would leave
		// the cache partly filled.
		TSPolygonShape shape = fromString(list);
		shape.setName(name);
		shape.setInnerRect(innerRect);
		// The name is the key, so a later addInstance with the same name replaces the built-in
		// shape.
		ShapeCache.put(name, shape);
	  }

	  /// <summary>
	  /// Sets the HashMap object for this PolygonShape class.
	  /// </summary>
	  private static void installPolygonShapes()
	  {
		// The cache is assigned before the shapes are installed, because installShape writes into
		// it directly.
		ShapeCache = new com.soldetro.util.TSHashMap();

		// All built-in outlines are in the 0..100 unit square. Each inner rectangle, given as
		// left, bottom, right, top, is the label area inside that outline. For example, the
		// diamond's (25,25)-(75,75) box is the largest axis-aligned square that fits within the
		// diamond.
		installShape(ROUNDED_RECTANGLE, "[ 24 (90, 100) (93, 99.5) (96, 98) (98, 96) (99.5, 93) (100, 90) (100, 10) (99.5, 7) (98, 4) (96, 2) (93, 0.5) (90, 0) (10, 0) (7, 0.5) (4, 2) (2, 4) (0.5, 7) (0, 10) (0, 90) (0.5, 93) (2, 96) (4, 98) (7, 99.5) (10, 100) ]", new geometry.TSConstRect(5.0, 5.0, 95.0, 95.0));
		installShape(PENTAGON, "[ 5  (50, 100) (100.0, 61.817) (80.902, 0) (19.098, 0) (0.0, 61.817) ]", new geometry.TSConstRect(16.7, 12.5, 83.3, 62.5));
		installShape(HEXAGON_1, "[ 6  (0, 50) (25, 100) (75, 100) (100, 50) (75, 0) (25, 0) ]", new geometry.TSConstRect(12.5, 25.0, 87.5, 75.0));
		installShape(HEXAGON_2, "[ 6  (0, 25) (0, 75) (50, 100) (100, 75) (100, 25) (50, 0) ]", new geometry.TSConstRect(0.0, 25.0, 100.0, 75.0));
		installShape(OCTAGON, "[ 8  (0, 29.799) (0, 70.201) (29.799, 100) (70.201, 100) (100, 70.201) (100, 29.799) (70.201, 0) (29.799, 0) ]", new geometry.TSConstRect(0.0, 29.3, 100, 70.7));
		installShape(TRIANGLE_UP, "[ 3  (50, 100) (100, 0) (0, 0) ]", new geometry.TSConstRect(20.0, 0.0, 80.0, 40.0));
		installShape(TRIANGLE_DOWN, "[ 3  (0, 100) (100, 100) (50, 0) ]", new geometry.TSConstRect(20.0, 40.0, 80.0, 100.0));
		installShape(TRIANGLE_LEFT, "[ 3  (0, 50) (100, 100) (100, 0) ]", new geometry.TSConstRect(60.0, 20.0, 100.0, 80.0));
		installShape(TRIANGLE_RIGHT, "[ 3  (0, 0) (0, 100) (100, 50) ]", new geometry.TSConstRect(0.0, 20.0, 40.0, 80.0));
		installShape(DIAMOND, "[ 4  (50, 100) (100, 50) (50, 0) (0, 50) ]", new geometry.TSConstRect(25.0, 25.0, 75.0, 75.0));
		installShape(PARALLELOGRAM, "[ 4  (33.333, 100) (100, 100) (66.667, 0) (0, 0) ]", new geometry.TSConstRect(25.0, 12.5, 75.0, 85.0));
		installShape(STAR, "[ 10 (50, 100) (61.799, 61.817) (100, 61.817) (69.096, 38.203) (80.902, 0) (50.0, 23.612) (19.098, 0) (30.904, 38.203) (0, 61.817) (38.201, 61.817) ]", new geometry.TSConstRect(30.9, 23.6, 69.1, 61.8));
		installShape(CROSS, "[ 12 (33.333, 33.333) (0, 33.333) (0, 66.667) (33.333, 66.667) (33.333, 100) (66.667, 100) (66.667, 66.667) (100, 66.667) (100, 33.333) (66.667, 33.333) (66.667, 0) (33.333, 0) ]", new geometry.TSConstRect(0.0, 30.0, 100, 70.0));
	  }

	  /// <summary>
	  /// Returns a list of TSConstPoint objects from the string given.
	  /// </summary>
	  /// <param name="str"> A valid string return value of this class's toString() method. </param>
	  /// <exception cref="IllegalArgumentException"> If the string has an invalid format. </exception>
	  /// <seealso cref= TSConstPoint </seealso>
	  public static java.util.List buildPointList(string str)
	  {
		try
		{
		  java.util.List l = new com.soldetro.common.NodeList();
		  // Brackets, parentheses, commas and spaces are all separators, so only numbers remain as
		  // tokens. For example, "[ 3 (50, 100) (100, 0) (0, 0) ]" becomes 3, 50, 100, 100, 0, 0,
		  // 0.
		  java.util.StringTokenizer tokTok = new java.util.StringTokenizer(str, "[()], ");
		  string s = tokTok.nextToken();

		  // The first number is the declared point count. It is counted down once per parsed pair
		  // and must end at zero.
		  int sp = java.lang.Integer.parseInt(s);

		  while (tokTok.hasMoreTokens())
		  {
			s = tokTok.nextToken();
			double x = java.lang.Double.valueOf(s).doubleValue();
			// A trailing lone x has no y token here, so nextToken throws. The catch below turns
			// that into IllegalArgumentException.
			s = tokTok.nextToken();
			double y = java.lang.Double.valueOf(s).doubleValue();
			l.add(new geometry.TSConstPoint(x,y));
			  sp += -1;
		  }
		  // A declared count that does not match the number of pairs is rejected. For example, "[
		  // 3 (0,0) (1,1) ]" leaves sp at 1.
		  if (sp != 0)
		  {
			string sp2 = Convert.ToString(sp);
			throw new Exception(sp2);
		  }
		  return l;
		}
		catch (Exception)
		{
		  throw new java.lang.IllegalArgumentException();
		}
	  }

	  /// <summary>
	  /// Returns whether the node of this polygon shape containing a specified
	  /// rectangle contains a specified point.
	  /// </summary>
	  /// <param name="newX"> X-coordinate of supposed contained point. </param>
	  /// <param name="newY"> Y-coordinate of supposed contained point. </param>
	  /// <param name="newX1"> X-coordinate of center of supposed containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of supposed containing rectangle. </param>
	  /// <param name="newW"> Width of supposed containing rectangle. </param>
	  /// <param name="newH"> Height of supposed containing rectangle. </param>
	  public override bool contains(double newX, double newY, double newX1, double newY1, double newW, double newH)
	  {
		// Normalize x and y.
		double x = (newX - (newX1 - newW / 2)) * 100 / newW;
		// The point is mapped into the shape's 0..100 space. For example, center 50, width 20 and
		// x 45 give (45 - 40) * 100 / 20 = 25. A zero width or height yields an infinity or NaN,
		// which makes the range test below fail.
		double y = (newY - (newY1 - newH / 2)) * 100 / newH;
		// Points outside the bounding box are rejected early. The box edges themselves count as
		// inside this test.
		if (x >= 0 && y >= 0 && x <= 100 && y <= 100)
		{
		  int cnt = 0;
		  double saveX = 0;
		  geometry.TSConstPoint pp = null;

		  int settedPP = 0;

		  // Look for a point whose y-coordinate is different from the
		  // horizontal ray
		  java.util.Iterator iterator = points().iterator();

		  // This finds a starting vertex that is not on the ray. Stopping here leaves iterator
		  // positioned just after pp, so the edge walk begins at that vertex.
		  while (iterator.hasNext())
		  {
			pp = (geometry.TSConstPoint) iterator.next();
			if (pp.getY() != y)
			{
			  settedPP = 1;
			  break;
			}
		  }
		  // If there isn't one, just set it to an arbitrary point and
		  // the ray will be parallel to everything.
		  if (settedPP == 0)
		  {
			// If every vertex lies on the ray, every edge is horizontal and rayIntersectsEdge
			// rejects them all. The count stays 0 and the result is false.
			iterator = points().iterator();
			pp = (geometry.TSConstPoint) iterator.next();
		  }

		  // Test each edge
		  java.util.Iterator iterator2 = points().iterator();

		  while (iterator2.hasNext())
		  {
			  // iterator2 only counts off one step per vertex, so exactly size() edges are
			  // visited. The edges themselves come from iterator, which wraps around.
			  iterator2.next();
			geometry.TSConstPoint p;
			if (iterator.hasNext())
			{
			  p = (geometry.TSConstPoint) iterator.next();
			}
			else
			{
			  // Wrapping back to the first point closes the polygon, so the edge from the last
			  // vertex to the first is also tested.
			  iterator = points().iterator();
			  p = (geometry.TSConstPoint) iterator.next();
			}

			double dx = p.getX() - pp.getX();
			double dy = p.getY() - pp.getY();

			// Make sure ray intersects with edge.
			if (rayIntersectsEdge(x, y, pp.getX(), pp.getY(), p.getX(), p.getY()))
			{
			  // Find intersection x of ray and the edge segment
			  double projX = geometry.TSConstSegment.xOnLine(pp.getX(), pp.getY(), p.getX(), p.getY(), y);

			  // This point is on an edge -- outta here!
			  if (projX == x)
			  {
				// A point exactly on a non-horizontal edge counts as inside.
				return true;
			  }

			  double vertDist = x - pp.getX();
			  double horizDist = y - pp.getY();

			  if (p.getY() == y && p.getX() >= x)
			  {
				// saveX holds a y value, not an x. It keeps the y of the edge start whose end
				// vertex lies on the ray, so the next edge can tell whether the boundary passes
				// through that vertex or only touches it.
				saveX = pp.getY();
			  }

			  // Need to add -1 if polygon intersects at a vertex
			  // crossing the plane horizontally.
			  if (pp.getY() == y && pp.getX() >= x && (saveX > y) != (p.getY() > y))
			  {
				// When the boundary passes straight through a vertex on the ray, both adjacent
				// edges add a crossing. Subtracting one here keeps that vertex from being counted
				// twice.
				cnt--;
			  }

			  // Count the crossing if it lies on the edge, right of the point.
			  double horizRatio = horizDist / dy;
			  // horizRatio is how far along the edge, from 0 to 1, the ray's y falls. The crossing
			  // counts only when it lies at or right of the point.
			  if (horizRatio >= 0 && horizRatio <= 1 && horizRatio * dx >= vertDist)
			  {
				cnt++;
			  }
			}

			  pp = p;
		  }
		  // An odd crossing count means the point is inside (even-odd rule).
		  return (cnt & 1) == 0 ? false : true;
		}
		else
		{
		  return false;
		}
	  }

	  /// <summary>
	  /// Creates a new polygon shape instance from the specified string.
	  /// </summary>
	  public static TSPolygonShape fromString(string str)
	  {
		return new TSPolygonShape(buildPointList(str));
	  }

	  /// <summary>
	  ///  Return a list of the points of the shape.  They are normalized such that:
	  /// <p>
	  /// 0.0 <= x <= 100.0
	  /// </summary>
	  /// <returns> A list of the points included in the shape. </returns>
	  /// <seealso cref= TSConstPoint </seealso>
	  public virtual java.util.List points()
	  {
		return PointList;
	  }

	  /// <summary>
	  /// Constructs a new square shape.
	  /// </summary>
	  /// <seealso cref= TSConstPoint </seealso>
	  public TSPolygonShape() : base()
	  {
		Name = "";
		InnerRect = new geometry.TSConstRect(0.0, 0.0, 100, 100);

		// The default outline is the full 0..100 square, listed as four corners.
		PointList = new com.soldetro.common.NodeList();
		PointList.add(new geometry.TSConstPoint());
		PointList.add(new geometry.TSConstPoint(0.0, 100));
		PointList.add(new geometry.TSConstPoint(100, 100));
		PointList.add(new geometry.TSConstPoint(100, 0.0));
	  }

	  /// <summary>
	  /// Returns whether the node of this polygon shape containing a specified
	  /// rectangle contains a specified rectangle.
	  /// </summary>
	  /// <param name="x1"> Left x-coordinate of supposed contained rectangle. </param>
	  /// <param name="y1"> Bottom y-coordinate of supposed contained rectangle. </param>
	  /// <param name="x2"> Right x-coordinate of supposed contained rectangle. </param>
	  /// <param name="y2"> Top y-coordinate of supposed contained rectangle. </param>
	  /// <param name="newX1"> X-coordinate of center of supposed containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of supposed containing rectangle. </param>
	  /// <param name="newW"> Width of supposed containing rectangle. </param>
	  /// <param name="newH"> Height of supposed containing rectangle. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public override bool contains(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		// The count is checked first, because the edge loop below reads the last point by index.
		checkState();

		// Test basic containment
		if (!base.contains(x1, y1, x2, y2, newX1, newY1, newW, newH))
		{
		  return false;
		}

		// Test center of other rect for containment just to make sure results
		// are predictable.
		if (!contains((x2 + x1) / 2, (y2 + y1) / 2, newX1, newY1, newW, newH))
		{
		  return false;
		}

		// Inset our rect by one.
		double x = x1 + 1;
		double y = y1 + 1;
		double w = x2 - 1;
		double h = y2 - 1;

		// Make into a polygon shape so we can test edges.
		java.util.List l = new com.soldetro.common.NodeList();
		l.add(new geometry.TSConstPoint(x, h));
		l.add(new geometry.TSConstPoint(x, y));
		l.add(new geometry.TSConstPoint(w, y));
		l.add(new geometry.TSConstPoint(w, h));

		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;

		// The loop starts from the last corner (w, h), so the first test covers the closing edge
		// of the rectangle.
		double ox = w;
		double oy = h;

		java.util.Iterator iterator = l.iterator();

		while (iterator.hasNext())
		{
		  geometry.TSConstPoint p1 = (geometry.TSConstPoint) iterator.next();

		  double v1x = p1.getX();
		  double v1y = p1.getY();

		  // Get vertex width appropriate scaling and translation.
		  geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		  // Outline vertices are mapped from 0..100 space into node coordinates, starting from the
		  // last vertex so the closing edge is included.
		  double v0x = tx + pp.getX() * sx;
		  double v0y = ty + pp.getY() * sy;

		  // Loop through each edge of other rect.
		  java.util.Iterator iterator2 = points().iterator();

		  while (iterator2.hasNext())
		  {
			pp = (geometry.TSConstPoint) iterator2.next();
			double v2x = tx + pp.getX() * sx;
			double v2y = ty + pp.getY() * sy;

			// Make sure nodes aren't just lying along a horizontal or
			// vertical line.
			if (v0y - v2y != 0 || y1 != y2)
			{
			  if (v0x - v2x != 0 || x1 != x2)
			  {
				// If any rectangle edge crosses any outline edge, part of the rectangle lies
				// outside the outline.
				if (geometry.TSConstSegment.intersection(v0x, v0y, v2x, v2y, ox, oy, v1x, v1y) != null)
				{
				  return false;
				}
			  }

			}
			v0x = v2x;
			v0y = v2y;
		  }

		  ox = v1x;
		  oy = v1y;
		}
		return true;
	  }

	  /// <summary>
	  /// Returns, if any, the intersection point between the node of this polygon
	  /// shape containing a specified source rectangle, whose center coordinates
	  /// and dimensions are specified along with the center coordinates and
	  /// dimensions of a specified target rectangle, and the boundary of this
	  /// shape.
	  /// </summary>
	  /// <param name="x1"> X-coordinate of original point of the intersecting segment. </param>
	  /// <param name="y1"> Y-coordinate of original point of the intersecting segment. </param>
	  /// <param name="x2"> X-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="y2"> Y-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="newX1"> X-coordinate of center of source containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of source containing rectangle. </param>
	  /// <param name="newW"> Width of source containing rectangle. </param>
	  /// <param name="newH"> Height of source containing rectangle. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public override geometry.TSConstPoint intersection(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		checkState();

		geometry.TSPoint nearestInt = null;
		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;
		geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		double ox = tx + pp.getX() * sx;
		double oy = ty + pp.getY() * sy;

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  pp = (geometry.TSConstPoint) iterator.next();
		  double x = tx + pp.getX() * sx;
		  double y = ty + pp.getY() * sy;

		  // Find intersect of segment.
		  geometry.TSConstPoint p = geometry.TSConstSegment.intersection(ox, oy, x, y, x1, y1, x2, y2);

		  if (p != null)
		  {
			// Return point closest to destination.
			if (nearestInt == null)
			{
			  nearestInt = new geometry.TSPoint(p);
			}
			else if (p.distanceSquared(x2, y2) < nearestInt.distanceSquared(x2, y2))
			{
			  // The point is overwritten in place. nearestInt is a fresh TSPoint, so the p
			  // returned by intersection is not changed.
			  nearestInt.setLocation(p);
			}
		  }
		  ox = x;
		  oy = y;
		}
		return nearestInt;
	  }

	  /// <summary>
	  /// Returns, if any, the x-coordinate of the intersection point between the
	  /// node of this polygon shape containing a specified source rectangle,
	  /// whose center coordinates and dimensions are specified along with the
	  /// center coordinates and dimensions of a specified target rectangle, and
	  /// the boundary of this shape.
	  /// </summary>
	  /// <param name="x1"> X-coordinate of original point of the intersecting segment. </param>
	  /// <param name="y1"> Y-coordinate of original point of the intersecting segment. </param>
	  /// <param name="x2"> X-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="y2"> Y-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="newX1"> X-coordinate of center of source containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of source containing rectangle. </param>
	  /// <param name="newW"> Width of source containing rectangle. </param>
	  /// <param name="newH"> Height of source containing rectangle. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public override double xIntersection(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		checkState();
		// NaN serves as the "no crossing" marker for both the result and the running best, and
		// that is why IsNaN is used rather than ==.
		double nearestInt = double.NaN;
		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;
		geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		double ox = tx + pp.getX() * sx;
		double oy = ty + pp.getY() * sy;

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  pp = (geometry.TSConstPoint) iterator.next();
		  double x = tx + pp.getX() * sx;
		  double y = ty + pp.getY() * sy;

		  // Find intersect of segment.
		  double xInt = geometry.TSConstSegment.xIntersection(ox, oy, x, y, x1, y1, x2, y2);

		  if (!double.IsNaN(xInt))
		  {
			// Return intersection closest to destination.
			if (double.IsNaN(nearestInt))
			{
			  nearestInt = xInt;
			}
			else if (System.Math.Abs(x2 - xInt) < System.Math.Abs(x2 - nearestInt))
			{
			  nearestInt = xInt;
			}
		  }
		  ox = x;
		  oy = y;
		}
		return nearestInt;
	  }

	  /// <summary>
	  /// Returns, if any,  the y-coordinate of the intersection point between
	  /// the node of this polygon shape containing a specified source
	  /// rectangle, whose center coordinates and dimensions are specified
	  /// along with the center coordinates and dimensions of a specified target
	  /// rectangle, and the boundary of this shape.
	  /// </summary>
	  /// <param name="x1"> X-coordinate of original point of the intersecting segment. </param>
	  /// <param name="y1"> Y-coordinate of original point of the intersecting segment. </param>
	  /// <param name="x2"> X-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="y2"> Y-coordinate of destination point of the intersecting segment. </param>
	  /// <param name="newX1"> X-coordinate of center of source containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of source containing rectangle. </param>
	  /// <param name="newW"> Width of source containing rectangle. </param>
	  /// <param name="newH"> Height of source containing rectangle. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public override double yIntersection(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		checkState();
		double nearestInt = double.NaN;
		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;
		geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		double ox = tx + pp.getX() * sx;
		double oy = ty + pp.getY() * sy;

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  pp = (geometry.TSConstPoint) iterator.next();
		  double x = tx + pp.getX() * sx;
		  double y = ty + pp.getY() * sy;

		  // Find intersect of segment.
		  double yInt = geometry.TSConstSegment.yIntersection(ox, oy, x, y, x1, y1, x2, y2);

		  if (!double.IsNaN(yInt))
		  {
			// Return intersection closest to destination.
			if (double.IsNaN(nearestInt))
			{
			  nearestInt = yInt;
			}
			else if (System.Math.Abs(y2 - yInt) < System.Math.Abs(y2 - nearestInt))
			{
			  nearestInt = yInt;
			}
		  }
		  ox = x;
		  oy = y;
		}
		return nearestInt;
	  }

	  /// <summary>
	  /// Returns the distance of a specified rectangle from the node of this
	  /// polygon shape containing a specified rectangle.
	  /// </summary>
	  /// <param name="x1"> Left x-coordinate of selected rectangle. </param>
	  /// <param name="y1"> Bottom y-coordinate of selected rectangle. </param>
	  /// <param name="x2"> Right x-coordinate of selected rectangle. </param>
	  /// <param name="y2"> Top y-coordinate of selected rectangle. </param>
	  /// <param name="newX1"> X-coordinate of center of containing rectangle. </param>
	  /// <param name="newY1"> Y-coordinate of center of containing rectangle. </param>
	  /// <param name="newW"> Width of containing rectangle. </param>
	  /// <param name="newH"> Height of containing rectangle. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public override double distanceToRect(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		// Overlap short-circuits to zero before checkState runs, so this path does not check the
		// point count.
		if (intersects(x1, y1, x2, y2, newX1, newY1, newW, newH))
		{
		  return 0.0;
		}

		checkState();

		// This is positive infinity, which any finite distance replaces.
		double min = (1.0D / 0.0);
		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;
		geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		double ox = tx + pp.getX() * sx;
		double oy = ty + pp.getY() * sy;

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  pp = (geometry.TSConstPoint) iterator.next();
		  double x = tx + pp.getX() * sx;
		  double y = ty + pp.getY() * sy;

		  // Find distance to segment
		  double dist = geometry.TSConstRect.distanceToSegment(x1, y1, x2, y2, ox, oy, x, y);

		  min = System.Math.Min(dist, min);
		  ox = x;
		  oy = y;
		}
		return min;
	  }

	  /// <summary>
	  /// Returns the distance between a specified segment and that of a specified
	  /// node containing a polygon with this polygon shape.
	  /// </summary>
	  /// <param name="x1"> X-coordinate of original point of the selected segment. </param>
	  /// <param name="y1"> Y-coordinate of original point of the selected segment. </param>
	  /// <param name="x2"> X-coordinate of destination point of the selected segment. </param>
	  /// <param name="y2"> Y-coordinate of destination point of the selected segment. </param>
	  /// <param name="newX1"> X-coordinate of center of containing polygon. </param>
	  /// <param name="newY1"> Y-coordinate of center of containing polygon. </param>
	  /// <param name="newW"> Width of containing polygon. </param>
	  /// <param name="newH"> Height of containing polygon. </param>
	  /// <exception cref="IllegalStateException"> Thrown if the number
	  ///                                   of points in this polygon is less than 2. </exception>
	  /// <seealso cref= #checkState() </seealso>
	  public virtual double distanceToSegment(double x1, double y1, double x2, double y2, double newX1, double newY1, double newW, double newH)
	  {
		checkState();

		double min = (1.0D / 0.0);
		double sx = newW / 100;
		double sy = newH / 100;
		double tx = newX1 - newW / 2;
		double ty = newY1 - newH / 2;
		geometry.TSConstPoint pp = (geometry.TSConstPoint) points().get(points().size() - 1);
		double ox = tx + pp.getX() * sx;
		double oy = ty + pp.getY() * sy;

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  pp = (geometry.TSConstPoint) iterator.next();
		  double x = tx + pp.getX() * sx;
		  double y = ty + pp.getY() * sy;

		  double dist = geometry.TSConstSegment.distanceToSegment(ox, oy, x, y, x1, y1, x2, y2);

		  min = System.Math.Min(dist, min);
		  ox = x;
		  oy = y;
		}
		return min;
	  }

	  /// <summary>
	  /// Return a string representation of this polygon shape.
	  /// </summary>
	  /// <returns> a String representation of this polygon shape </returns>
	  /// <seealso cref= TSAbstractShape#toString() </seealso>
	  public override string toString()
	  {
		// The buffer size is only an initial capacity estimate; the buffer grows as needed.
		java.lang.StringBuffer sb = new java.lang.StringBuffer(8 * points().size());

		// The output uses the format buildPointList reads: the count first, then "(x, y)" pairs.
		sb.append("[ ");
		sb.append(points().size());
		sb.append(' ');

		java.util.Iterator iterator = points().iterator();

		while (iterator.hasNext())
		{
		  geometry.TSConstPoint p = (geometry.TSConstPoint) iterator.next();
		  sb.append(" (");
		  sb.append(p.getX());
		  sb.append(", ");
		  sb.append(p.getY());
		  sb.append(')');
		}

		sb.append(" ]");

		return sb.toString();
	  }

	  /// <summary>
	  /// Returns a hash code value for the object.  This method is
	  /// supported for the benefit of hashtables such as those provided by
	  /// <code>util.Hashtable</code>.
	  /// </summary>
	  /// <returns> a hash code value for this object </returns>
	  public override int hashCode()
	  {
		  double hash = 0;

		  java.util.Iterator iterator = points().iterator();

		  while (iterator.hasNext())
		  {
			geometry.TSConstPoint p = (geometry.TSConstPoint) iterator.next();
			// The hash uses a sum, which ignores point order. Outlines that equals matches as
			// rotations of each other get the same hash.
			hash += p.getX() + p.getY();
		  }
		  // The cast truncates, and for very large sums a double-to-int cast saturates rather than
		  // wraps.
		  return (int)(hash * points().size());
	  }

	  /// <summary>
	  /// Indicates whether some other object is "equal to" this one.
	  /// </summary>
	  /// <param name="obj"> the reference object with which to compare. </param>
	  /// <returns> <code>true</code> if this object is the same as the obj
	  /// argument; <code>false</code> otherwise. </returns>
	  /// <seealso cref= #hashCode() </seealso>
	  /// <seealso cref= util.Hashtable </seealso>
	  public override bool equals(object obj)
	  {
		if (obj == this)
		{
		  return true;
		}

		if (obj == null || !(obj is TSPolygonShape))
		{
		  return false;
		}

		TSPolygonShape s = (TSPolygonShape) obj;

		// Names must match exactly, and two null names count as equal.
		if ((s.getName() == null && this.getName() != null) || (s.getName() != null && this.getName() == null) || (s.getName() != null && this.getName() != null && !s.getName().Equals(this.getName())))
		{
		  return false;
		}

		if (s.points().size() != points().size())
		{
		  return false;
		}

		int numPoints = s.points().size();
		// Find the first point of s in our point list.
		int j = s.points().indexOf(points().get(0));

		// If this point doesn't exist, we aren't equal.
		if (j == -1)
		{
		  return false;
		}

		// Match every point of the two polygons.
		for (int i = 0; i < numPoints; i++)
		{
		  if (!java.lang.Object.instancehelper_equals(points().get(i), s.points().get(j)))
		  {
			return false;
		  }
			// The index wraps so the walk through s continues past its last point back to the
			// first.
			j = (j + 1) % numPoints;
		}
		return true;
	  }

	  /// <summary>
	  /// Gets the instance of the polygon shape, whose name is specified.
	  /// </summary>
	  /// <param name="str"> Name of instance. </param>
	  /// <returns> The polygon shape instance, or <code>null</code> if none found. </returns>
	  public static TSPolygonShape getInstance(string str)
	  {
		// The built-in shapes are loaded on first use, with no locking.
		if (ShapeCache == null)
		{
		  installPolygonShapes();
		}
		TSPolygonShape tsps = null;
		object o = ShapeCache.get(str);
		// An unknown name gives null.
		if (o is TSPolygonShape)
		{
		  tsps = (TSPolygonShape) o;
		}
		return tsps;
	  }

	  /// <summary>
	  /// Stores a specified instance of this class into its internal storage.
	  /// </summary>
	  /// <param name="tsps"> The instance to store. </param>
	  public static void addInstance(TSPolygonShape tsps)
	  {
		if (tsps != null)
		{
		  if (ShapeCache == null)
		  {
		 installPolygonShapes();
		  }
		  // The name is the key, so a shape with an existing name replaces the stored one,
		  // including built-ins.
		  ShapeCache.put(tsps.getName(), tsps);
		}
	  }
	}

}
