/*
 * Stores intervals in a balanced tree built from the distinct midpoints of a fixed list. Each
 * interval sits at the first node on the root path whose value it contains, in two collections
 * scanned by ascending minimum and by descending maximum. Queries walk from the root and stop
 * those scans early.
 */
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public class IntervalTree : Object
	{
		private ScanNode root;

		/// <summary>
		/// An empty list yields a null root, so inserts and removes return false and queries return
		/// empty lists.
		/// </summary>
		public IntervalTree(List list)
		{
			double[] midpoints = ComputeMidpoints(list);
			root = BuildTree(midpoints, 0, midpoints.Length - 1);
		}

		/// <summary>
		/// Returns true only if both collections change, and the second add is skipped if the first
		/// fails. An interval that contains no node value is not stored.
		/// </summary>
		public virtual bool Insert(Interval2 interval)
		{
			ScanNode node = FindNode(interval);
			int result = 0;
			if (node != null)
			{
				result = (node.GetByValue().add(interval) && node.GetByKey().add(interval) ? 1 : 0);
			}
			return result != 0;
		}

		public virtual bool Remove(Interval2 interval)
		{
			ScanNode node = FindNode(interval);
			int result = 0;
			if (node != null)
			{
				result = (node.GetByValue().remove(interval) && node.GetByKey().remove(interval) ? 1 : 0);
			}
			return result != 0;
		}

		/// <summary>
		/// Descends while the query lies wholly on one side of a node, collecting only those
		/// intervals at each node that reach toward it. Once a node's value falls inside the query,
		/// all its intervals overlap, and the two loops below cover its subtrees.
		/// </summary>
		public virtual List FindOverlapping(Interval2 interval)
		{
			List list = new NodeList();
			ScanNode node = root;
			while (true)
			{
				if (node == null || !(interval.GetMaximum() < node.GetValue()) && !(interval.GetMinimum() > node.GetValue()))
				{
					break;
				}
				if (interval.GetMaximum() < node.GetValue())
				{
					AddByMinimum(node, interval.GetMaximum(), list);
					node = node.GetLeft();
				}
				else
				{
					AddByMaximum(node, interval.GetMinimum(), list);
					node = node.GetRight();
				}
			}
			if (node != null)
			{
				AddNode(node, list);
				ScanNode left = node.GetLeft();
				while (true)
				{
					if (left == null)
					{
						break;
					}
					// A left node whose value is at least the query minimum lies inside the query,
					// as does every value in its right subtree, so both are added whole before
					// moving left.
					if (!(interval.GetMinimum() <= left.GetValue()))
					{
						AddByMaximum(left, interval.GetMinimum(), list);
						left = left.GetRight();
						continue;
					}
					AddNode(left, list);
					AddSubtree(left.GetRight(), list);
					left = left.GetLeft();
				}
				ScanNode right = node.GetRight();
				while (true)
				{
					if (right == null)
					{
						break;
					}
					if (!(interval.GetMaximum() >= right.GetValue()))
					{
						AddByMinimum(right, interval.GetMaximum(), list);
						right = right.GetLeft();
						continue;
					}
					AddNode(right, list);
					AddSubtree(right.GetLeft(), list);
					right = right.GetRight();
				}
			}
			return list;
		}

		private void AddByMinimum(ScanNode node, double d, List list)
		{
			Iterator iterator = node.GetByValue().iterator();
			int done = 0;
			while (true)
			{
				if (!iterator.hasNext() || done != 0)
				{
					break;
				}
				Interval2 interval = (Interval2)iterator.next();
				// Stops at the first interval starting after d, so this assumes ascending minimum
				// order; AddByMaximum mirrors it using maxima.
				if (interval.GetMinimum() > d)
				{
					done = 1;
				}
				else
				{
					list.add(interval);
				}
			}
		}

		private void AddNode(ScanNode node, List list)
		{
			if (node != null)
			{
				list.addAll(node.GetByValue());
			}
		}

		private double[] ComputeMidpoints(List intervals)
		{
			double[] midpoints = new double[intervals.size()];
			Iterator iterator = intervals.iterator();
			int i = 0;
			Interval2 interval;
			while (true)
			{
				if (i >= midpoints.Length)
				{
					break;
				}
				interval = (Interval2)iterator.next();
				// Example: intervals [0,4], [1,3] and [2,6] give midpoints 2, 2 and 4; after
				// sorting, the passes below count and keep the distinct values [2, 4].
				midpoints[i] = (interval.GetMinimum() + interval.GetMaximum()) / 2.0;
				i++;
			}
			Arrays.sort(midpoints);
			i = 0;
			int index = 0;
			while (true)
			{
				if (index >= midpoints.Length)
				{
					break;
				}
				if (index == 0 || midpoints[index - 1] != midpoints[index])
				{
					i++;
				}
				index++;
			}
			double[] distinct = new double[i];
			int next = 0;
			int j = 0;
			while (true)
			{
				if (j >= midpoints.Length)
				{
					break;
				}
				if (j == 0 || midpoints[j - 1] != midpoints[j])
				{
					distinct[next] = midpoints[j];
					next++;
				}
				j++;
			}
			return distinct;
		}

		private ScanNode BuildTree(double[] ds, int i, int i2)
		{
			ScanNode result = null;
			if (i <= i2)
			{
				// Taking the middle index as root keeps the tree balanced; for [2, 4, 7] the root
				// is 4, with children 2 and 7.
				int middle = (i + i2) / 2;
				result = new ScanNode(ds[middle], BuildTree(ds, i, middle - 1), BuildTree(ds, middle + 1, i2));
			}
			return result;
		}

		private void AddByMaximum(ScanNode node, double d, List list)
		{
			Iterator iterator = node.GetByKey().iterator();
			int done = 0;
			while (true)
			{
				if (!iterator.hasNext() || done != 0)
				{
					break;
				}
				Interval2 interval = (Interval2)iterator.next();
				if (interval.GetMaximum() < d)
				{
					done = 1;
				}
				else
				{
					list.add(interval);
				}
			}
		}

		private void AddSubtree(ScanNode node, List list)
		{
			if (node != null)
			{
				AddNode(node, list);
				AddSubtree(node.GetLeft(), list);
				AddSubtree(node.GetRight(), list);
			}
		}

		private ScanNode FindNode(Interval2 interval)
		{
			ScanNode node = root;
			while (true)
			{
				if (node == null || !(interval.GetMaximum() < node.GetValue()) && !(interval.GetMinimum() > node.GetValue()))
				{
					break;
				}
				if (interval.GetMaximum() < node.GetValue())
				{
					node = node.GetLeft();
					continue;
				}
				node = node.GetRight();
			}
			return node;
		}

		public virtual List QueryPoint(double d)
		{
			List list = new NodeList();
			ScanNode node = root;
			while (true)
			{
				if (node == null)
				{
					break;
				}
				// When d is at most the node's value, every interval here already reaches past d
				// on the right, so it contains d exactly when its minimum is at most d; the else
				// branch is the mirror case.
				if (d <= node.GetValue())
				{
					AddByMinimum(node, d, list);
					node = node.GetLeft();
				}
				else
				{
					AddByMaximum(node, d, list);
					node = node.GetRight();
				}
			}
			return list;
		}
	}
}
