/*
 * Provides four fixed direction instances plus Undefined, each with an ordinal that is its index
 * in the clockwise array Up, Right, Down, Left. Turning is index arithmetic modulo four, and the
 * predicates compare by reference against the static instances. As a result Undefined, with
 * ordinal -1, is neither vertical nor horizontal, and every turn returns Undefined for it.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class Direction : java.lang.Object
	{
		public static Direction Right;

		public static Direction Down;

		public static Direction Up;

		public static Direction Left;

		public static Direction Undefined;

		internal int Ordinal;

		private static Direction[] ClockwiseOrder;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Direction Opposite()
		{
			if (this.IsDefined())
			{
				// Adding 2 skips half the circle: Right (1) gives index 3, Left.
				return ClockwiseOrder[(this.Ordinal + 2) % ClockwiseOrder.Length];
			}
			return Undefined;
		}

		public bool IsVertical()
		{
			return this == Up || this == Down;
		}

		public bool IsHorizontal()
		{
			return this == Right || this == Left;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Direction CounterClockwise()
		{
			if (this.IsDefined())
			{
				// Adding 3 turns back one step without producing a negative index: Up (0) gives 3,
				// Left.
				return ClockwiseOrder[(this.Ordinal + 3) % ClockwiseOrder.Length];
			}
			return Undefined;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Direction Clockwise()
		{
			if (this.IsDefined())
			{
				return ClockwiseOrder[(this.Ordinal + 1) % ClockwiseOrder.Length];
			}
			return Undefined;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsParallelTo(Direction other)
		{
			return (this.IsVertical() && other.IsVertical()) || (this.IsHorizontal() && other.IsHorizontal());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefined()
		{
			return this.IsVertical() || this.IsHorizontal();
		}

		public int GetOrdinal()
		{
			return this.Ordinal;
		}

		public bool IsPositive()
		{
			return this == Right || this == Up;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Direction DirectionBetween(TSConstPoint tscp1, TSConstPoint tscp2)
		{
			// A direction exists only when exactly one of the two axis tests holds; larger y
			// counts as Up and larger x as Right, and anything else is Undefined.
			if (Orientation.IsVertical(tscp1, tscp2) != Orientation.IsHorizontal(tscp1, tscp2))
			{
				if (Orientation.IsVertical(tscp1, tscp2))
				{
					if (tscp1.getY() < tscp2.getY())
					{
						return Up;
					}
					return Down;
				}
				else if (tscp1.getX() < tscp2.getX())
				{
					return Right;
				}
				return Left;
			}
			return Undefined;
		}

		public static Direction FromOrdinal(int i)
		{
			// Out-of-range ordinals, including -1, map to Undefined instead of throwing.
			if (i < 0 || i >= ClockwiseOrder.Length)
			{
				return Undefined;
			}
			return ClockwiseOrder[i];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Orientation GetAxis()
		{
			if (this.IsVertical())
			{
				return Orientation.Vertical;
			}
			if (!this.IsHorizontal())
			{
				return Orientation.Undefined;
			}
			return Orientation.Horizontal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PrintDebug(bool newLine, int indent)
		{
			TSSystem.print(this.toString(), indent);
			if (newLine)
			{
				TSSystem.println(indent);
			}
		}

		public bool IsNegative()
		{
			if (this != Left)
			{
				return this == Down;
			}
			return true;
		}

		public bool HasOrdinal(int i)
		{
			return this.Ordinal == i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Direction(int ordinal)
		{
			this.Ordinal = ordinal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSPoint RotateVector(double d1, double d2)
		{
			// Up is the identity and each clockwise step turns a quarter: Right maps (1, 0) to (0,
			// 1), Down negates both parts, and Undefined returns null.
			if (this == Up)
			{
				return new TSPoint(d1, d2);
			}
			if (this == Right)
			{
				return new TSPoint(-d2, d1);
			}
			if (this == Down)
			{
				return new TSPoint(-d1, -d2);
			}
			if (this == Left)
			{
				return new TSPoint(d2, -d1);
			}
			return null;
		}

		public override string toString()
		{
			if (this == Up)
			{
				return "Up";
			}
			if (this == Right)
			{
				return "Right";
			}
			if (this == Left)
			{
				return "Left";
			}
			if (this == Down)
			{
				return "Down";
			}
			return "Undefined";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSPoint RotatePoint(TSPoint tsp)
		{
			if (tsp != null)
			{
				return this.RotateVector(tsp.getX(), tsp.getY());
			}
			return null;
		}

		public override bool equals(object obj)
		{
			if (obj == this)
			{
				return true;
			}
			// Falls back to comparing ordinals when the references differ.
			return obj is Direction && ((Direction)obj).Ordinal == this.Ordinal;
		}

		static Direction()
		{
			Undefined = new Direction(-1);
			Up = new Direction(0);
			Right = new Direction(1);
			Down = new Direction(2);
			Left = new Direction(3);
			// The array order must match the ordinals assigned above, since the turning methods
			// and FromOrdinal index it by ordinal.
			ClockwiseOrder = new Direction[] { Up, Right, Down, Left };
		}
	}
}
