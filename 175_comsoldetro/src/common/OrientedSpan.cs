/*
 * Maps a box's four side values into a horizontal span (start x, end x, and one shared y) for one
 * of four orientations, and converts span endpoints back to rotated points. A span is filled
 * either from a TBox through Initialize or from a segment through Load. It can then be read as
 * plain local points or as points rotated by the stored orientation. Flip mirrors the span in
 * place.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class OrientedSpan : global::java.lang.Object
	{
		/// <summary>
		/// Coordinate shared by both endpoints; the start and end points differ only in x.
		/// </summary>
		public double y2;

		/// <summary>
		/// Expected to be 0 to 3. Initialize switches on it and Flip keeps it in that range with
		/// modulo 4.
		/// </summary>
		public int orientation;

		public double startX;

		public double endX;

		/// <summary>
		/// Picks which box side becomes start, end and y for the given orientation, negating values
		/// where needed. For case 0, the first side becomes startX, the third becomes endX and the
		/// second becomes y2. A packDir outside 0 to 3 stores the orientation but leaves the
		/// coordinates unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Initialize(TBox box, int packDir)
		{
			orientation = packDir;
			switch (orientation)
			{
			case 0:
				startX = box.GetFirstSideValue();
				endX = box.GetThirdSideValue();
				y2 = box.GetSecondSideValue();
				break;
			case 1:
				startX = -box.GetSecondSideValue();
				endX = -box.GetFourthSideValue();
				y2 = box.GetThirdSideValue();
				break;
			case 2:
				startX = -box.GetThirdSideValue();
				endX = -box.GetFirstSideValue();
				y2 = -box.GetFourthSideValue();
				break;
			case 3:
				startX = box.GetFourthSideValue();
				endX = box.GetSecondSideValue();
				y2 = -box.GetFirstSideValue();
				break;
			}
		}

		/// <summary>
		/// Writes the span's local start point (startX, y2) into a caller-supplied point, so no new
		/// point is allocated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteStartPoint(TSPoint point)
		{
			point.setX(startX);
			point.setY(y2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteEndPoint(TSPoint point)
		{
			point.setX(endX);
			point.setY(y2);
		}

		/// <summary>
		/// Writes the local start point and then rotates it in place by the stored orientation.
		/// OrientedStartPoint allocates a new point and fills it through this method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteOrientedStartPoint(TSPoint point)
		{
			WriteStartPoint(point);
			LayoutMath.RotatePointBy(orientation, point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteOrientedEndPoint(TSPoint point)
		{
			WriteEndPoint(point);
			LayoutMath.RotatePointBy(orientation, point);
		}

		/// <summary>
		/// Uses LayoutMath.RotatePoint, not the RotatePointBy used by the WriteOriented methods.
		/// Load relies on this method to turn a segment's points into span coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OrientPoint(TSPoint point)
		{
			LayoutMath.RotatePoint(orientation, point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrientedSpan()
			: base()
		{
		}

		/// <summary>
		/// Sets the orientation to the direction before the segment's own orientation. It then
		/// orients the segment's start point to get startX and y2, and its end point to get endX.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void Load(EditableSegment siteMark)
		{
			orientation = LayoutMath.PreviousDirection(siteMark.GetOrientation().GetOrdinal());
			TSPoint tSPoint = new TSPoint();
			((OrientedSegment)siteMark).SetStartPoint(tSPoint);
			OrientPoint(tSPoint);
			startX = tSPoint.getX();
			y2 = tSPoint.getY();
			((OrientedSegment)siteMark).SetEndPoint(tSPoint);
			OrientPoint(tSPoint);
			// One TSPoint is reused for both ends. Only the end point's x is kept, so y2 always
			// comes from the start point.
			endX = tSPoint.getX();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OrientedSpan(TBox box, int packDir)
		{
			Initialize(box, packDir);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint StartPoint()
		{
			TSPoint tSPoint = new TSPoint();
			WriteStartPoint(tSPoint);
			return tSPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint EndPoint()
		{
			TSPoint tSPoint = new TSPoint();
			WriteEndPoint(tSPoint);
			return tSPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint OrientedStartPoint()
		{
			TSPoint tSPoint = new TSPoint();
			WriteOrientedStartPoint(tSPoint);
			return tSPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSPoint OrientedEndPoint()
		{
			TSPoint tSPoint = new TSPoint();
			WriteOrientedEndPoint(tSPoint);
			return tSPoint;
		}

		public virtual double Width()
		{
			// Plain difference with no absolute value, so the sign follows the order of startX and
			// endX.
			return endX - startX;
		}

		/// <summary>
		/// Mirrors the span and turns the orientation half a turn. For example, startX=1, endX=4,
		/// y2=2 at orientation 1 becomes startX=-4, endX=-1, y2=-2 at orientation 3, and Width
		/// stays 3. The old startX must be saved first because startX is overwritten before endX is
		/// computed.
		/// </summary>
		public virtual void Flip()
		{
			double num = startX;
			startX = -endX;
			endX = -num;
			y2 = -y2;
			orientation = (orientation + 2) % 4;
		}
	}
}
