/*
 * Adds setters to the oriented segment base so layout code can rewrite a segment's coordinates,
 * links, order and direction in place. The coordinate setters follow the direction: the forward
 * and reverse setters choose StartCoord or EndCoord by whether the direction is positive. The
 * point setters split a point into an along-axis value and a cross-axis value by whether the
 * segment is vertical or horizontal. UpdateOrientation and UpdateOrientationByOrder derive the
 * direction again from the coordinates or from the neighbours' orders, and CheckValid tests that
 * the coordinates agree with the direction.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
	public class EditableSegment : OrientedSegment
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeType2() { }

		public double MinSpan;

		public double MaxSpan;

		public void SetOrder(int i)
		{
			Order = i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditableSegment(TSConstPoint start, TSConstPoint end, Direction direction)
			: base(start, end, direction)
		{
		}

		public void SetNextSegment(OrientedSegment segment)
		{
			NextSegment = segment;
		}

		internal PathShape SetEndpoints(PathShape endpoints)
		{
			Endpoints = endpoints;
			return endpoints;
		}

		public void SetPreviousSegment(OrientedSegment segment)
		{
			PreviousSegment = segment;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetForwardCoord(double d)
		{
			// A positive direction stores the value as StartCoord; a negative or undefined one
			// stores it as EndCoord. SetReverseCoord makes the opposite choice.
			if ((IsForward()))
			{
				StartCoord = d;
			}
			else
			{
				EndCoord = d;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReverseCoord(double d)
		{
			if ((IsForward()))
			{
				EndCoord = d;
			}
			else
			{
				StartCoord = d;
			}
		}

		public double SetCrossCoord(double d)
		{
			CrossCoord = d;
			return d;
		}

		public void SetOrientation(Direction direction)
		{
			Orientation = direction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditableSegment()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FlipOrientation()
		{
			// Only the direction changes and the coordinates stay as they are, so a segment of
			// non-zero length fails CheckValid afterwards until its ends are swapped.
			Orientation = Orientation.Opposite();
		}

		public void SetStartCoord(double d)
		{
			StartCoord = d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStartFromPoint(TSConstPoint constPoint)
		{
			// A vertical segment runs along y, so y becomes the along-axis value and x the cross
			// value; a horizontal segment is the reverse. An undefined direction matches neither
			// branch and leaves both fields unchanged.
			if ((IsXDominant()))
			{
				StartCoord = constPoint.getY();
				CrossCoord = constPoint.getX();
			}
			else if ((IsFlipped()))
			{
				CrossCoord = constPoint.getY();
				StartCoord = constPoint.getX();
			}
		}

		public void SetEndCoord(double d)
		{
			EndCoord = d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEndFromPoint(TSConstPoint constPoint)
		{
			if ((IsXDominant()))
			{
				EndCoord = constPoint.getY();
				CrossCoord = constPoint.getX();
			}
			else if ((IsFlipped()))
			{
				CrossCoord = constPoint.getY();
				EndCoord = constPoint.getX();
			}
		}

		public void SetGroup(NodeGroup2 group)
		{
			Group = group;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SwapCoords()
		{
			// The direction and the two ends change together, so a positive segment from 2 to 5
			// becomes a segment from 5 to 2 with the opposite direction and still passes
			// CheckValid.
			double start = StartCoord;
			Orientation = Orientation.Opposite();
			StartCoord = EndCoord;
			EndCoord = start;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateOrientation()
		{
			bool changed = false;
			// A zero-length segment fits any direction and is left alone. Otherwise the direction
			// flips when its sign disagrees with the order of the ends: start 5, end 2 and a
			// positive direction flips it and returns true.
			if (StartCoord == EndCoord)
			{
				changed = false;
			}
			else if (Orientation.IsPositive() != (StartCoord <= EndCoord))
			{
				Orientation = Orientation.Opposite();
				changed = true;
			}
			return changed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool UpdateOrientationByOrder()
		{
			bool changed = false;
			// Both neighbours must exist, since their orders are read directly; the direction ends
			// up positive exactly when the previous order is below the next one.
			if (Orientation.IsPositive() != (GetPreviousOrder() < GetNextOrder()))
			{
				FlipOrientation();
				changed = true;
			}
			return changed;
		}

		public virtual void SetRoute(Port port)
		{
			Route = port;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CheckValid()
		{
			// The segment is valid when its length is zero or when start < end matches a positive
			// direction. On failure the segment and its endpoint shape are printed for debugging.
			bool valid = GetStartCoord() == GetEndCoord() || (GetStartCoord() < GetEndCoord()) == IsForward();
			if (!valid)
			{
				Print(true, 1);
				((ShapeElement) Endpoints).Dump(true, 1);
			}
			return valid;
		}
	}
}
