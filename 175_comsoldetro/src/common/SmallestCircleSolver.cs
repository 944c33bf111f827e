/*
 * Finds the smallest circle that encloses a list of points, built up incrementally.
 * ComputeSmallestCircle walks the shuffled points, and whenever a point lies outside the current
 * circle it rebuilds the circle with that point on the boundary, using CircleWithPoint and
 * CircleWithTwoPoints. The current circle is held in the three shared point fields, and a circle
 * through two points is stored by repeating the second point as the third. IsInsideCircle and
 * ComputeCenter both read these fields, and the final center and radius go into a CircleResult.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing.geometry;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class SmallestCircleSolver : AlgorithmBase
	{
		/// <summary>
		/// Boundary points of the current circle; every helper reads and overwrites them.
		/// </summary>
		internal TSConstPoint firstPoint;
		
		internal TSConstPoint secondPoint;
		
		internal TSConstPoint thirdPoint;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SmallestCircleSolver()
		{
			GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsInsideCircle(TSConstPoint point)
		{
			double dx12 = (double) (firstPoint.getX() - secondPoint.getX());
			double dy12 = (double) (firstPoint.getY() - secondPoint.getY());
			double dx13 = (double) (firstPoint.getX() - this.thirdPoint.getX());
			double dy13 = (double) (firstPoint.getY() - this.thirdPoint.getY());
			double dx23 = (double) (secondPoint.getX() - this.thirdPoint.getX());
			double dy23 = (double) (secondPoint.getY() - this.thirdPoint.getY());
			double cross = (double) (dx12 * dy13 - dx13 * dy12);
			if (System.Math.Abs(cross) < 1e-07)
			{
				double centerX = 0.0d;
				double centerY = 0.0d;
				double radiusSquared = 0.0d;
				// When two points coincide, the circle is the one whose diameter joins the
				// remaining distinct pair. The two-point form, where the third point equals the
				// second, takes the last branch.
				if (dx12 * dx12 + dy12 * dy12 < 1e-07)
				{
					centerX = (double) ((firstPoint.getX() + this.thirdPoint.getX()) / 2.0d);
					centerY = (double) ((firstPoint.getY() + this.thirdPoint.getY()) / 2.0d);
					radiusSquared = (double) ((dx13 * dx13 + dy13 * dy13) / 4.0d);
				}
				else if (dx13 * dx13 + dy13 * dy13 < 1e-07)
				{
					centerX = (double) ((firstPoint.getX() + secondPoint.getX()) / 2.0d);
					centerY = (double) ((firstPoint.getY() + secondPoint.getY()) / 2.0d);
					radiusSquared = (double) ((dx12 * dx12 + dy12 * dy12) / 4.0d);
				}
				else if (dx23 * dx23 + dy23 * dy23 < 1e-07)
				{
					centerX = (double) ((firstPoint.getX() + secondPoint.getX()) / 2.0d);
					centerY = (double) ((firstPoint.getY() + secondPoint.getY()) / 2.0d);
					radiusSquared = (double) ((dx12 * dx12 + dy12 * dy12) / 4.0d);
				}
				// If all three coincide the radius is 0 and the circle encloses no point.
				if (radiusSquared > 0.0d || dx12 * dx12 + dy12 * dy12 + dx13 * dx13 + dy13 * dy13 < 1e-07)
				{
					double dx = (double) (point.getX() - centerX);
					double dy = (double) (point.getY() - centerY);
					return (bool) (dx * dx + dy * dy < radiusSquared);
				}
			}
			// Reached for non-collinear points and for three distinct collinear ones. Shifting the
			// coordinates by the tested point turns the in-circle test into a 3×3 determinant.
			double pointX = (double) point.getX();
			double pointY = (double) point.getY();
			double firstX = (double) (firstPoint.getX() - pointX);
			double secondX = (double) (secondPoint.getX() - pointX);
			double thirdX = (double) (this.thirdPoint.getX() - pointX);
			double firstY = (double) (firstPoint.getY() - pointY);
			double secondY = (double) (secondPoint.getY() - pointY);
			double thirdY = (double) (this.thirdPoint.getY() - pointY);
			double secondXThirdY = (double) (secondX * thirdY);
			double thirdXSecondY = (double) (thirdX * secondY);
			double firstSquared = (double) (firstX * firstX + firstY * firstY);
			double thirdXFirstY = (double) (thirdX * firstY);
			double firstXThirdY = (double) (firstX * thirdY);
			double secondSquared = (double) (secondX * secondX + secondY * secondY);
			double firstXSecondY = (double) (firstX * secondY);
			double secondXFirstY = (double) (secondX * firstY);
			double thirdSquared = (double) (thirdX * thirdX + thirdY * thirdY);
			double determinant = (double) (firstSquared * (secondXThirdY - thirdXSecondY) + secondSquared * (thirdXFirstY - firstXThirdY) + thirdSquared * (firstXSecondY - secondXFirstY));
			// The point counts as inside when the determinant's sign agrees with the triangle's
			// orientation, which covers both winding orders.
			int positiveOrientation = cross > 0.0d?1:0;
			int positiveDeterminant = determinant > 0.0d?1:0;
			return (bool) (positiveOrientation == positiveDeterminant);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CircleWithPoint(TSConstPoint[] points, int count, TSConstPoint fixedPoint)
		{
			// Rebuilds the circle over points[0..count) with fixedPoint on its boundary. It starts
			// from the circle through points[0] and fixedPoint and widens it whenever a point
			// falls outside.
			firstPoint = points[0];
			secondPoint = fixedPoint;
			this.thirdPoint = fixedPoint;
			int index = 1;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				TSConstPoint point = points[index];
				if (!(bool) IsInsideCircle(point))
				{
					CircleWithTwoPoints(points, index, fixedPoint, point);
				}
				index++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CircleWithTwoPoints(TSConstPoint[] points, int count, TSConstPoint fixedFirst, TSConstPoint fixedSecond)
		{
			// Starts from the circle whose diameter joins the two fixed points; each outside point
			// in points[0..count) becomes the third boundary point.
			firstPoint = fixedFirst;
			secondPoint = fixedSecond;
			this.thirdPoint = fixedSecond;
			int index = 0;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				TSConstPoint point = points[index];
				if (!(bool) IsInsideCircle(point))
				{
					this.thirdPoint = point;
				}
				index++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ComputeCenter()
		{
			// Intersects the perpendicular bisectors of p1-p2 and p2-p3. For (0,0), (2,0) and
			// (0,2), the denominator is -4, the factor is -0.5 and the center is (1,1).
			double x1 = (double) firstPoint.getX();
			double y1 = (double) firstPoint.getY();
			double x2 = (double) secondPoint.getX();
			double y2 = (double) secondPoint.getY();
			double x3 = (double) this.thirdPoint.getX();
			double y3 = (double) this.thirdPoint.getY();
			double dy12 = (double) (y2 - y1);
			double dx12 = (double) (x2 - x1);
			double dy23 = (double) (y3 - y2);
			double dx23 = (double) (x3 - x2);
			double midX12 = (double) ((x1 + x2) / 2.0d);
			double midY12 = (double) ((y1 + y2) / 2.0d);
			double midX23 = (double) ((x2 + x3) / 2.0d);
			double midY23 = (double) ((y2 + y3) / 2.0d);
			double denominator = (double) (dy12 * dx23 - dx12 * dy23);
			// Collinear or repeated points give no crossing, so the midpoint of the longer segment
			// is used instead. In a two-point circle the second segment has length 0, which yields
			// the midpoint of p1 and p2.
			if (System.Math.Abs(denominator) < 1e-07)
			{
				if (dx12 * dx12 + dy12 * dy12 > dx23 * dx23 + dy23 * dy23)
				{
					return new TSConstPoint(midX12, midY12);
				}
				else
				{
					return new TSConstPoint(midX23, midY23);
				}
			}
			double numerator = (double) (dx23 * (midX12 - midX23) + dy23 * (midY12 - midY23));
			double factor = (double) (- numerator / denominator);
			double centerX = (double) (midX12 + dy12 * factor);
			double centerY = (double) (midY12 - dx12 * factor);
			return new TSConstPoint(centerX, centerY);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ComputeSmallestCircle()
		{
			PathHolder input = (PathHolder) this.GetInput();
			java.util.List pointList = input.GetPath();
			TSConstPoint[] points = new TSConstPoint[pointList.size()];
			pointList.toArray((System.Object[]) points);
			int count = pointList.size();
			new RandomCoordinates().Shuffle(points, count);
			CircleResult result = new CircleResult();
			// The output is set before the early returns, so zero points yield a CircleResult with
			// a null center and radius 0.
			SetOutput(result);
			if (count == 0)
			{
				return ;
			}
			if (count == 1)
			{
				result.SetCenter(new TSConstPoint(points[0]));
				result.SetRadius(0.0d);
				return ;
			}
			firstPoint = points[0];
			secondPoint = points[1];
			this.thirdPoint = points[1];
			int index = 2;
			TSConstPoint point;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				point = points[index];
				if (!(bool) IsInsideCircle(point))
				{
					CircleWithPoint(points, index, point);
				}
				index++;
			}
			TSConstPoint center = ComputeCenter();
			result.SetCenter(center);
			// The radius is the distance from the center to the first boundary point; (0,0) and
			// (4,0) give center (2,0) and radius 2.
			double dx = (double) (center.getX() - firstPoint.getX());
			double dy = (double) (center.getY() - firstPoint.getY());
			double radius = (double) System.Math.Sqrt(dx * dx + dy * dy);
			result.SetRadius(radius);
		}
	}
}
