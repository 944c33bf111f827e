/*
 * Three shared instances, built in the static constructor, stand for horizontal, vertical and
 * undefined. Every check compares them by reference, and the private constructor keeps other code
 * from making more. The point tests call a pair horizontal or vertical only when exactly one
 * coordinate differs, so equal points are neither. Perpendicular and rotation swap horizontal and
 * vertical and leave Undefined as it is.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class Orientation : java.lang.Object
	{
		public static Orientation Horizontal;

		public static Orientation Vertical;

		public static Orientation Undefined;

		private int value;

		private Orientation(int value)
		{
			this.value = value;
		}

		public bool IsDefined()
		{
			return (object)this != (object)Undefined;
		}

		public static bool IsVertical(TSConstPoint point1, TSConstPoint point2)
		{
			return (object)point1 != null && (object)point2 != null && point1.getX() == point2.getX() && point1.getY() != point2.getY();
		}

		public static bool IsHorizontal(TSConstPoint point1, TSConstPoint point2)
		{
			return (object)point1 != null && (object)point2 != null && point1.getX() != point2.getX() && point1.getY() == point2.getY();
		}

		public Orientation GetPerpendicular()
		{
			Orientation result = Undefined;
			if ((object)this != (object)Undefined)
			{
				if ((object)this == (object)Vertical)
				{
					result = Horizontal;
				}
				else
				{
					result = Vertical;
				}
			}
			return result;
		}

		public bool IsAligned(TSConstPoint point1, TSConstPoint point2)
		{
			// Does not depend on this instance: true for any axis-aligned pair of distinct points.
			return IsVertical(point1, point2) || IsHorizontal(point1, point2);
		}

		public int GetValue()
		{
			return value;
		}

		/// <summary>
		/// Only a remainder of exactly 1 rotates, so a negative odd i such as −1, whose remainder
		/// is −1, returns this unchanged.
		/// </summary>
		public Orientation RotateBy(int i)
		{
			Orientation result = this;
			if (i % 2 == 1)
			{
				result = GetPerpendicular();
			}
			return result;
		}

		public virtual void Print(bool b, int i)
		{
			TSSystem.print("Orien ", i);
			// Undefined prints only the prefix; a trailing line break follows when b is true.
			if (IsDefined())
			{
				if ((object)this == (object)Horizontal)
				{
					TSSystem.print("H", i);
				}
				else if ((object)this == (object)Vertical)
				{
					TSSystem.print("V", i);
				}
				else if ((object)this == (object)Undefined)
				{
					TSSystem.print("UNDEF", i);
				}
				else
				{
					TSSystem.print("NOT VALID", i);
				}
			}
			if (b)
			{
				TSSystem.println((object)"", i);
			}
		}

		public override string toString()
		{
			// Any instance other than Horizontal or Vertical reads as "Undefined".
			string result = "Undefined";
			if ((object)this == (object)Horizontal)
			{
				result = "Horizontal";
			}
			else if ((object)this == (object)Vertical)
			{
				result = "Vertical";
			}
			return result;
		}

		static Orientation()
		{
			Undefined = new Orientation(-1);
			Horizontal = new Orientation(0);
			Vertical = new Orientation(1);
		}
	}
}
