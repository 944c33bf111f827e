/*
 * Computes the convex hull of the points in an ItemListHolder by a Graham scan and publishes it as
 * a HullResult output. Points are copied into an array, sorted around the leftmost point by
 * ClockwiseComparer, and then pushed through a stack of indices.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class ConvexHullAlgorithm : com.soldetro.common.AlgorithmBase
	{
		public ConvexHullAlgorithm() : base()
		{
		}

		private bool IsCounterClockwise(com.soldetro.drawing.geometry.TSConstPoint origin, com.soldetro.drawing.geometry.TSConstPoint first, com.soldetro.drawing.geometry.TSConstPoint second)
		{
			// Cross product of origin-to-first and origin-to-second. For origin (0,0), first (1,0)
			// and second (0,1) it is 1, so the turn counts; collinear points give 0 and do not
			// count.
			return (first.getX() - origin.getX()) * (second.getY() - origin.getY()) - (first.getY() - origin.getY()) * (second.getX() - origin.getX()) > 0;
		}

		protected internal override void Execute()
		{
			com.soldetro.common.ItemListHolder input = (com.soldetro.common.ItemListHolder)this.GetInput();
			com.soldetro.common.HullResult result = new com.soldetro.common.HullResult();
			this.SetOutput((com.soldetro.common.GraphObjectBase)result);
			com.soldetro.drawing.geometry.TSConstPoint[] points = new com.soldetro.drawing.geometry.TSConstPoint[input.GetItems().size()];
			int count = 0;
			for (global::java.util.Iterator it = input.GetItems().iterator(); it.hasNext(); )
			{
				points[count] = (com.soldetro.drawing.geometry.TSConstPoint)it.next();
				count++;
			}
			com.soldetro.drawing.geometry.TSConstPoint lowest = new com.soldetro.drawing.geometry.TSConstPoint(double.MaxValue, double.MaxValue);
			for (int i = 0; i < count; i++)
			{
				com.soldetro.drawing.geometry.TSConstPoint point = points[i];
				// Smallest X wins, with ties broken by smaller Y; the MaxValue start lets the
				// first point replace it.
				if (point.getX() < lowest.getX() || point.getX() == lowest.getX() && point.getY() < lowest.getY())
				{
					lowest = point;
				}
			}
			com.soldetro.drawing.geometry.TSConstPoint pivot = lowest;
			com.soldetro.util.TSSort.sort((object[])points, (global::java.util.Comparator)new com.soldetro.common.ClockwiseComparer(this, pivot));
			int top = 0;
			int[] stack = new int[count + 1];
			com.soldetro.common.NodeList hull = new com.soldetro.common.NodeList();
			// The loop runs one step past the last point, where i % count wraps back to the first
			// point so the hull closes.
			for (int i = 0; i <= count; i++)
			{
				while (top >= 2)
				{
					com.soldetro.drawing.geometry.TSConstPoint first = points[stack[top - 2]];
					com.soldetro.drawing.geometry.TSConstPoint second = points[stack[top - 1]];
					// The top is popped while the three points make a counterclockwise or straight
					// turn, which keeps only clockwise, strictly convex turns.
					if (this.IsCounterClockwise(first, points[i % count], second))
					{
						break;
					}
					top--;
				}
				stack[top] = i;
				top++;
			}
			// The last stack entry is the wrap-around index count, which repeats the first point,
			// so it is left out.
			for (int i = 0; i < top - 1; i++)
			{
				((global::java.util.List)hull).add(points[stack[i]]);
			}
			result.SetPoints(hull);
		}
	}
}
