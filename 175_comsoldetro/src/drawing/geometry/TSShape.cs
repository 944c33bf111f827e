/*
 * A shape contract for geometry queries against points, rectangles and segments, plus a named
 * inner rectangle. Each overload taking a point, rectangle or segment also takes four doubles. The
 * all-double forms pass every value as a separate number instead.
 */
namespace com.soldetro.drawing.geometry
{
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSShape
	{
		/// <summary>
		/// Intersections come back either as a TSConstPoint or as a single double through
		/// xIntersection and yIntersection. Both double forms take the same eight-double list as
		/// this method.
		/// </summary>
		global::com.soldetro.drawing.geometry.TSConstPoint intersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		bool contains(global::com.soldetro.drawing.geometry.TSConstPoint tscp, double d1, double d2, double d3, double d4);

		bool contains(double d1, double d2, double d3, double d4, double d5, double d6);

		bool contains(global::com.soldetro.drawing.geometry.TSConstRect tscr, double d1, double d2, double d3, double d4);

		bool contains(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		bool intersects(global::com.soldetro.drawing.geometry.TSConstRect tscr, double d1, double d2, double d3, double d4);

		bool intersects(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		global::com.soldetro.drawing.geometry.TSConstPoint intersection(global::com.soldetro.drawing.geometry.TSConstSegment tscs, double d1, double d2, double d3, double d4);

		double xIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		double yIntersection(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		double distanceToRect(double d1, double d2, double d3, double d4, double d5, double d6, double d7, double d8);

		/// <summary>
		/// The inner rectangle has a getter and a setter and a four-double getCurrentInnerRect
		/// form. fitBoundingRectToInnerRect maps one rectangle to another.
		/// </summary>
		global::com.soldetro.drawing.geometry.TSConstRect getInnerRect();

		void setInnerRect(global::com.soldetro.drawing.geometry.TSConstRect tscr);

		global::com.soldetro.drawing.geometry.TSConstRect getCurrentInnerRect(double d1, double d2, double d3, double d4);

		global::com.soldetro.drawing.geometry.TSConstRect fitBoundingRectToInnerRect(global::com.soldetro.drawing.geometry.TSConstRect tscr);

		void setName(string str);

		string getName();
	}
}
