/*
 * Stores a segment or a rectangle side as a horizontal span, StartX to EndX at height Y, in a
 * frame chosen by Orientation. Coordinates are negated per orientation so that every case reads
 * the same way. The Load methods fill the fields and RotateQuarter turns the span round. The point
 * methods read the span's ends either as stored or rotated through LayoutMath by the stored
 * orientation.
 */
using System;
using System.Runtime.CompilerServices;

using TSPoint = com.soldetro.drawing.geometry.TSPoint;

namespace com.soldetro.common
{
    public sealed class OrientedPoint : java.lang.Object
    {
        public int Orientation;

        public double StartX;

        public double EndX;

        public double Y;

        /// <summary>
        /// Leaves all fields 0 until a Load method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal OrientedPoint()
        {
        }

        /// <summary>
        /// The orientation is the previous direction of the segment's own ordinal. Orientation 0
        /// keeps all three coordinates, 2 negates all of them, 1 negates only the span, and 3
        /// negates only Y. For example, start 5, end 12 and cross 3 under orientation 2 give StartX
        /// -5, EndX -12 and Y -3. Any other value leaves the fields unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadFromSegment(EditableSegment segment)
        {
            this.Orientation = LayoutMath.PreviousDirection(segment.GetOrientation().GetOrdinal());
            int num = this.Orientation;
            switch (num)
            {
                case 0:
                    {
                        this.StartX = (double)segment.GetStartCoord();
                        this.EndX = (double)segment.GetEndCoord();
                        this.Y = (double)segment.GetCrossCoord();
                        break;
                    }
                case 2:
                    {
                        this.StartX = -(double)segment.GetStartCoord();
                        this.EndX = -(double)segment.GetEndCoord();
                        this.Y = -(double)segment.GetCrossCoord();
                        break;
                    }
                case 1:
                    {
                        this.StartX = -(double)segment.GetStartCoord();
                        this.EndX = -(double)segment.GetEndCoord();
                        this.Y = (double)segment.GetCrossCoord();
                        break;
                    }
                case 3:
                    {
                        this.StartX = (double)segment.GetStartCoord();
                        this.EndX = (double)segment.GetEndCoord();
                        this.Y = -(double)segment.GetCrossCoord();
                        break;
                    }
            }
        }

        /// <summary>
        /// Uses the given orientation as is and picks which two sides bound the span and which side
        /// gives Y, with the same sign pattern per orientation as LoadFromSegment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadFromCorners(RectangularShape shape, int orientation)
        {
            this.Orientation = orientation;
            int num = this.Orientation;
            switch (num)
            {
                case 0:
                    {
                        this.StartX = (double)shape.GetFirstSideValue();
                        this.EndX = (double)shape.GetThirdSideValue();
                        this.Y = (double)shape.GetSecondSideValue();
                        break;
                    }
                case 1:
                    {
                        this.StartX = -(double)shape.GetSecondSideValue();
                        this.EndX = -(double)shape.GetFourthSideValue();
                        this.Y = (double)shape.GetThirdSideValue();
                        break;
                    }
                case 2:
                    {
                        this.StartX = -(double)shape.GetThirdSideValue();
                        this.EndX = -(double)shape.GetFirstSideValue();
                        this.Y = -(double)shape.GetFourthSideValue();
                        break;
                    }
                case 3:
                    {
                        this.StartX = (double)shape.GetFourthSideValue();
                        this.EndX = (double)shape.GetSecondSideValue();
                        this.Y = -(double)shape.GetFirstSideValue();
                        break;
                    }
            }
        }

        /// <summary>
        /// A side with index 1 gets the half turn from RotateQuarter on top of the segment's own
        /// frame; any other index keeps that frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadFromRoute(ContourSide side)
        {
            this.LoadFromSegment(side.Segment);
            if (side.Index == 1)
            {
                this.RotateQuarter();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToMinPoint(TSPoint point)
        {
            point.setX(this.StartX);
            point.setY(this.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToMaxPoint(TSPoint point)
        {
            point.setX(this.EndX);
            point.setY(this.Y);
        }

        /// <summary>
        /// Writes the min end and then rotates it by Orientation with RotatePointBy;
        /// ApplyOrientation uses RotatePoint instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToRotatedMin(TSPoint point)
        {
            this.ToMinPoint(point);
            LayoutMath.RotatePointBy(this.Orientation, point);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToRotatedMax(TSPoint point)
        {
            this.ToMaxPoint(point);
            LayoutMath.RotatePointBy(this.Orientation, point);
        }

        /// <summary>
        /// Negates both axes, which is a half turn, swapping the ends so their order is kept, and
        /// moves Orientation two steps round modulo 4. For example, StartX 2, EndX 8, Y 5 and
        /// Orientation 1 become -8, -2, -5 and 3.
        /// </summary>
        public void RotateQuarter()
        {
            double num = this.StartX;
            this.StartX = -this.EndX;
            this.EndX = -num;
            this.Y = -this.Y;
            this.Orientation = (this.Orientation + 2) % 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal OrientedPoint(ContourSide side)
        {
            this.LoadFromRoute(side);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal OrientedPoint(RectangularShape shape, int orientation)
        {
            this.LoadFromCorners(shape, orientation);
        }

        /// <summary>
        /// These four methods return a new TSPoint on each call; callers reusing one point should
        /// use the To methods instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPoint MinPoint()
        {
            TSPoint point = new TSPoint();
            this.ToMinPoint(point);
            return point;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPoint MaxPoint()
        {
            TSPoint point = new TSPoint();
            this.ToMaxPoint(point);
            return point;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPoint RotatedMinPoint()
        {
            TSPoint point = new TSPoint();
            this.ToRotatedMin(point);
            return point;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPoint RotatedMaxPoint()
        {
            TSPoint point = new TSPoint();
            this.ToRotatedMax(point);
            return point;
        }

        /// <summary>
        /// EndX minus StartX, taken as stored after any sign changes.
        /// </summary>
        public double Width()
        {
            return this.EndX - this.StartX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyOrientation(TSPoint point)
        {
            LayoutMath.RotatePoint(this.Orientation, point);
        }
    }
}
