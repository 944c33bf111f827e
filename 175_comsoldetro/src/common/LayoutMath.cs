using System;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Small numeric and geometric helpers shared by the layout and routing code. Directions are
	/// the Direction ordinals, clockwise: 0 Up, 1 Right, 2 Down, 3 Left. Turning a point into the
	/// frame of direction d rotates it counter-clockwise by d quarter turns (as
	/// Direction.RotateVector does); turning it back rotates it clockwise.
	/// </summary>
	public static class LayoutMath
	{
		public static double Clamp(double value, double low, double high)
		{
			if (value < low)
			{
				return low;
			}
			return value > high ? high : value;
		}

		/// <summary>
		/// Clamp for a range whose ends may come in either order.
		/// </summary>
		public static double ClampToRange(double value, double end1, double end2)
		{
			return Clamp(value, Math.Min(end1, end2), Math.Max(end1, end2));
		}

		/// <summary>
		/// Swaps the two low bits, so end index 1 becomes 2 and 2 becomes 1 (0 and 3 stay).
		/// </summary>
		public static int SwapBits(int value)
		{
			return (value & ~3) | ((value & 1) << 1) | ((value & 2) >> 1);
		}

		public static bool IsFinite(double value)
		{
			return !double.IsNaN(value) && !double.IsInfinity(value);
		}

		/// <summary>
		/// -1 marks an unset value: the current value stays unless it is unset.
		/// </summary>
		public static double ValueOrDefault(double value, double fallback)
		{
			return value == -1.0 ? fallback : value;
		}

		/// <summary>
		/// The next double above the value (Java's Math.nextUp).
		/// </summary>
		public static double NextUp(double value)
		{
			if (double.IsNaN(value) || double.IsPositiveInfinity(value))
			{
				return value;
			}
			if (value == 0.0)
			{
				return double.Epsilon;
			}
			long bits = BitConverter.DoubleToInt64Bits(value);
			return BitConverter.Int64BitsToDouble(value > 0.0 ? bits + 1 : bits - 1);
		}

		/// <summary>
		/// The next double below the value (Java's Math.nextDown).
		/// </summary>
		public static double NextDown(double value)
		{
			return -NextUp(-value);
		}

		/// <summary>
		/// Turns a point given in the frame of the direction back into drawing coordinates.
		/// </summary>
		public static void RotatePointBy(int direction, TSPoint point)
		{
			double x = point.getX();
			double y = point.getY();
			switch (direction)
			{
			case 1:
				point.setX(y);
				point.setY(-x);
				break;
			case 2:
				point.setX(-x);
				point.setY(-y);
				break;
			case 3:
				point.setX(-y);
				point.setY(x);
				break;
			}
		}

		/// <summary>
		/// Turns a point in drawing coordinates into the frame of the direction.
		/// </summary>
		public static void RotatePoint(int direction, TSPoint point)
		{
			RotatePointBy((4 - direction) % 4, point);
		}

		public static void ClampPointToRect(TSPoint point, TSConstRect rect)
		{
			point.setX(Clamp(point.getX(), rect.getLeft(), rect.getRight()));
			point.setY(Clamp(point.getY(), rect.getBottom(), rect.getTop()));
		}

		public static bool IsPointInsideRect(TSConstRect rect, TSConstPoint point, double tolerance)
		{
			return point.getX() >= rect.getLeft() - tolerance && point.getX() <= rect.getRight() + tolerance && point.getY() >= rect.getBottom() - tolerance && point.getY() <= rect.getTop() + tolerance;
		}

		public static int NextDirection(int direction)
		{
			return (direction + 1) % 4;
		}

		public static int PreviousDirection(int direction)
		{
			return (direction + 3) % 4;
		}

		public static int OppositeDirection(int direction)
		{
			return (direction + 2) % 4;
		}

		/// <summary>
		/// The number of clockwise quarter turns from the second direction to the first.
		/// </summary>
		public static int SubtractDirection(int direction, int other)
		{
			return (direction - other + 4) % 4;
		}

		public static bool IsVerticalAxis(int direction)
		{
			return direction % 2 == 0;
		}

		/// <summary>
		/// The axis (0 horizontal, 1 vertical) across the direction's own axis.
		/// </summary>
		public static int ToggleAxis(int direction)
		{
			return direction % 2;
		}

		/// <summary>
		/// The coordinate along the given side in that side's frame.
		/// </summary>
		public static double GetRotatedSideValue(int side, double x, double y)
		{
			TSPoint point = new TSPoint(x, y);
			RotatePoint(side, point);
			return point.getX();
		}

		/// <summary>
		/// The coordinate outward across the given side in that side's frame.
		/// </summary>
		public static double GetRotatedOppositeSideValue(int side, double x, double y)
		{
			TSPoint point = new TSPoint(x, y);
			RotatePoint(side, point);
			return point.getY();
		}

		/// <summary>
		/// The segment running in the direction at the given cross coordinate, from the previous
		/// segment's coordinate to the next one's.
		/// </summary>
		public static EditableSegment MakeOrientedSegment(Direction direction, double previous, double coordinate, double next)
		{
			if (direction.IsVertical())
			{
				return new EditableSegment(new TSConstPoint(coordinate, previous), new TSConstPoint(coordinate, next), direction);
			}
			return new EditableSegment(new TSConstPoint(previous, coordinate), new TSConstPoint(next, coordinate), direction);
		}

		public static void OffsetPointAlongSide(TSPoint point, Direction direction, double distance)
		{
			if (direction.IsVertical())
			{
				point.setY(point.getY() + (direction.IsPositive() ? distance : -distance));
			}
			else
			{
				point.setX(point.getX() + (direction.IsPositive() ? distance : -distance));
			}
		}

		/// <summary>
		/// The move that brings the inner rectangle inside the outer one (zero when it fits).
		/// </summary>
		public static TSPoint ComputeOverhang(TSConstRect outer, TSConstRect inner)
		{
			double dx = 0.0;
			double dy = 0.0;
			if (inner.getLeft() < outer.getLeft())
			{
				dx = outer.getLeft() - inner.getLeft();
			}
			else if (inner.getRight() > outer.getRight())
			{
				dx = outer.getRight() - inner.getRight();
			}
			if (inner.getBottom() < outer.getBottom())
			{
				dy = outer.getBottom() - inner.getBottom();
			}
			else if (inner.getTop() > outer.getTop())
			{
				dy = outer.getTop() - inner.getTop();
			}
			return new TSPoint(dx, dy);
		}

		/// <summary>
		/// Reports two rectangles differing by more than the tolerance: throws when fatal,
		/// otherwise prints the message.
		/// </summary>
		public static void ReportRectDifference(TSConstRect expected, TSConstRect actual, double tolerance, string message, bool fatal)
		{
			if (Math.Abs(expected.getLeft() - actual.getLeft()) > tolerance || Math.Abs(expected.getRight() - actual.getRight()) > tolerance || Math.Abs(expected.getBottom() - actual.getBottom()) > tolerance || Math.Abs(expected.getTop() - actual.getTop()) > tolerance)
			{
				if (fatal)
				{
					throw new CommonException(message);
				}
				TSSystem.println(message, 2);
			}
		}

		/// <summary>
		/// Updates the graph's bounds and reports a change beyond the tolerance.
		/// </summary>
		public static void UpdateBoundsWithLog(TSDGraph graph, string message, double tolerance, bool fatal)
		{
			TSConstRect before = new TSConstRect(graph.getBounds());
			graph.updateBounds();
			ReportRectDifference(before, graph.getBounds(), tolerance, message, fatal);
		}
	}
}
