/*
 * Answers nearest-point and within-radius queries over points held in a tree of PointTreeNode
 * boxes. LoadPoints copies the collection into an array and passes it to BuildTree with Root; the
 * selection helpers reorder such an array around a median by x or y. A query stores its point and
 * a running bound in fields, then descends from Root, skipping any child whose box lies farther
 * than the bound. All distances are squared, and because this query state is shared, calls on one
 * instance must not overlap.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using java.util;
using java.lang;
namespace com.soldetro.common
{
	public partial class NearestPointFinder : java.lang.Object
	{
		internal PointTreeNode Root;

		protected internal int LeafCapacity;
		/// <summary>
		/// Squared distance bound: the best found so far in nearest searches, and radius squared in
		/// radius searches.
		/// </summary>
		private double bestDistance;
		private com.soldetro.drawing.geometry.TSConstPoint nearest;
		private double queryX;
		private double queryY;
		private java.util.List results;
		/// <summary>
		/// Compared by reference, so only that exact point object is skipped, not another point at
		/// the same coordinates.
		/// </summary>
		private com.soldetro.drawing.geometry.TSConstPoint excluded;

		private double Square(double value)
		{
			return value * value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindNearest(PointTreeNode node)
		{
			int index = 0;
			com.soldetro.drawing.geometry.TSConstPoint point;
			double distance;

			while (true)
			{
				if (index >= node.PointCount)
				{
					break;
				}

				point = node.Points[index];
				distance = Square(queryX - point.getX()) + Square(queryY - point.getY());

				if (distance < bestDistance && point != excluded)
				{
					bestDistance = distance;
					nearest = point;
				}

				index++;
			}

			// A node with a left child is read as having a right child too. The closer box is
			// searched first so its result can tighten bestDistance before the farther box is
			// tested, which can then be pruned.
			if (node.LeftChild != null)
			{
				double leftDistance = DistanceToBox(node.LeftChild);
				distance = DistanceToBox(node.RightChild);

				if (leftDistance < distance)
				{
					if (leftDistance < bestDistance)
					{
						FindNearest(node.LeftChild);

						if (distance < bestDistance)
						{
							FindNearest(node.RightChild);
						}
					}
				}
				else if (distance < bestDistance)
				{
					FindNearest(node.RightChild);

					if (leftDistance < bestDistance)
					{
						FindNearest(node.LeftChild);
					}
				}
			}
		}

		private static void Swap(com.soldetro.drawing.geometry.TSConstPoint[] points, int first, int second)
		{
			com.soldetro.drawing.geometry.TSConstPoint temp = points[first];
			points[first] = points[second];
			points[second] = temp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.geometry.TSConstPoint FindNearestFrom(double x, double y)
		{
			nearest = null;
			// Starts far above any real squared distance, so the first point that is not excluded
			// replaces it; with no points the result is null.
			bestDistance = 1e+100;
			queryX = x;
			queryY = y;
			FindNearest(Root);
			return nearest;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double DistanceToBox(PointTreeNode node)
		{
			double x = queryX;
			double y = queryY;

			// Clamps the query into the box and measures the gap, so a query inside the box gives
			// 0. For query (5,5) and a box with x 0..2 and y 4..8, the clamp gives (2,5) and the
			// result is 9.
			if (x < node.MinX)
			{
				x = node.MinX;
			}

			if (x > node.MaxX)
			{
				x = node.MaxX;
			}

			if (y < node.MinY)
			{
				y = node.MinY;
			}

			if (y > node.MaxY)
			{
				y = node.MaxY;
			}

			return Square(x - queryX) + Square(y - queryY);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int SelectByX(com.soldetro.drawing.geometry.TSConstPoint[] points, int low, int high)
		{
			// high arrives exclusive and becomes inclusive, and median is the middle index, so low
			// 0 and high 5 give median 2. The loop narrows low..high to the side holding median
			// until the point there has x no greater than the points after it and no smaller than
			// those before it.
			high--;
			int median = (low + high) / 2;

			while (true)
			{
				if (high <= low)
				{
					return median;
				}

				if (high == low + 1)
				{
					if (points[low].getX() > points[high].getX())
					{
						Swap(points, low, high);
					}

					return median;
				}

				int middle = (low + high) / 2;

				if (points[middle].getX() > points[high].getX())
				{
					Swap(points, middle, high);
				}

				if (points[low].getX() > points[high].getX())
				{
					Swap(points, low, high);
				}

				// After these three swaps, x at middle <= low <= high. The pivot sits at low, and
				// moving the smaller value to low+1 while the largest stays at high gives both
				// scans a value that stops them inside the range.
				if (points[middle].getX() > points[low].getX())
				{
					Swap(points, middle, low);
				}

				Swap(points, middle, low + 1);
				int left = low + 1;
				int right = high;

				while (true)
				{
					left++;

					if (!(points[low].getX() > points[left].getX()))
					{
						do
						{
							right--;
						} while (points[right].getX() > points[low].getX());

						if (right < left)
						{
							break;
						}

						Swap(points, left, right);
					}
				}

				// The pivot lands at right, its final position. When right equals median both
				// tests apply, high drops below low, and the next pass returns.
				Swap(points, low, right);

				if (right <= median)
				{
					low = left;
				}

				if (right >= median)
				{
					high = right - 1;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectWithin(PointTreeNode node)
		{
			int index = 0;
			com.soldetro.drawing.geometry.TSConstPoint point;
			double distance;

			while (true)
			{
				if (index >= node.PointCount)
				{
					break;
				}

				point = node.Points[index];
				distance = Square(queryX - point.getX()) + Square(queryY - point.getY());

				// The test is inclusive, so a point exactly radius away is returned: radius 2 and
				// offset (2,0) give 4 <= 4.
				if (distance <= bestDistance)
				{
					results.add(point);
				}

				index++;
			}

			double boxDistance;

			if (node.LeftChild != null)
			{
				boxDistance = DistanceToBox(node.LeftChild);

				if (boxDistance <= bestDistance)
				{
					CollectWithin(node.LeftChild);
				}
			}

			if (node.RightChild != null)
			{
				boxDistance = DistanceToBox(node.RightChild);

				if (boxDistance <= bestDistance)
				{
					CollectWithin(node.RightChild);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int SelectByY(com.soldetro.drawing.geometry.TSConstPoint[] points, int low, int high)
		{
			high--;
			int median = (low + high) / 2;

			while (true)
			{
				if (high <= low)
				{
					return median;
				}

				if (high == low + 1)
				{
					if (points[low].getY() > points[high].getY())
					{
						Swap(points, low, high);
					}

					return median;
				}

				int middle = (low + high) / 2;

				if (points[middle].getY() > points[high].getY())
				{
					Swap(points, middle, high);
				}

				if (points[low].getY() > points[high].getY())
				{
					Swap(points, low, high);
				}

				if (points[middle].getY() > points[low].getY())
				{
					Swap(points, middle, low);
				}

				Swap(points, middle, low + 1);
				int left = low + 1;
				int right = high;

				while (true)
				{
					left++;

					if (!(points[low].getY() > points[left].getY()))
					{
						do
						{
							right--;
						} while (points[right].getY() > points[low].getY());

						if (right < left)
						{
							break;
						}

						Swap(points, left, right);
					}
				}

				Swap(points, low, right);

				if (right <= median)
				{
					low = left;
				}

				if (right >= median)
				{
					high = right - 1;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NearestPointFinder()
		{
			LeafCapacity = 10;
			Root = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void LoadPoints(java.util.Collection points)
		{
			Root = new PointTreeNode();
			com.soldetro.drawing.geometry.TSConstPoint[] array = new com.soldetro.drawing.geometry.TSConstPoint[points.size()];
			points.toArray(array);
			int count = array.Length;

			// An empty collection leaves Root with no points and no children, so nearest queries
			// then return null.
			if (count > 0)
			{
				BuildTree(array, 0, count, Root);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint FindNearestPoint(double x, double y)
		{
			excluded = null;
			return FindNearestFrom(x, y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint FindNearestToPoint(com.soldetro.drawing.geometry.TSConstPoint point)
		{
			// The query point itself is excluded, so this finds its nearest other point.
			excluded = point;
			return FindNearestFrom(point.getX(), point.getY());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List FindPointsWithinRadius(double x, double y, double radius)
		{
			bestDistance = radius * radius;
			queryX = x;
			queryY = y;
			// The root's point count is used only as an initial capacity.
			results = new com.soldetro.util.TSArrayList(Root.PointCount);
			CollectWithin(Root);
			return results;
		}

		protected internal object RootNode
		{

			[IKVM.Attributes.HideFromJava]
			get
			{
				return Root;
			}

			[IKVM.Attributes.HideFromJava]
			set
			{
				Root = (PointTreeNode)value;
			}
		}
	}
}
