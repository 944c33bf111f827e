/*
 * For each item, counts the other items that lie on the opposite side of it in x than in y, that
 * is, the discordant pairs it belongs to. Items are ranked by x (ties by y) and by y (ties by x)
 * using TSQuickSort. Two sweeps over a segment tree of remaining items then add up, for each item,
 * the later items in one order that come earlier in the other.
 */
using System;

namespace com.soldetro.common
{
	public class InversionCounter : java.lang.Object
	{
		private int count;

		private double[] xValues;

		private double[] yValues;

		private int[] inversions;

		private int[] orderByX;

		private int[] orderByY;

		private int[] rankByX;

		private int[] rankByY;

		private int treeSize;

		private int leafStart;

		/// <summary>
		/// Counts of items not yet swept. Leaves start at leafStart, node n has children 2n and
		/// 2n+1, and slot 0 stays 0.
		/// </summary>
		private int[] tree;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public InversionCounter()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void CountInversions(int count, double[] xValues, double[] yValues, int[] inversions)
		{
			this.count = count;
			this.xValues = xValues;
			this.yValues = yValues;
			this.inversions = inversions;
			this.ComputeOrders();
			for (int item = 0; item < this.count; item++)
			{
				this.inversions[item] = 0;
			}
			// The first sweep counts items with a larger x rank and a smaller y rank; the second
			// counts items with a larger y rank and a smaller x rank. Each discordant pair
			// therefore adds one to both of its items.
			this.AccumulateInversions(this.orderByX, this.rankByY);
			this.AccumulateInversions(this.orderByY, this.rankByX);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeOrders()
		{
			com.soldetro.service.layout.TSQuickSort sorter = new com.soldetro.service.layout.TSQuickSort();
			this.orderByX = new int[this.count];
			// Sorting by y and then stably re-sorting by x gives x order with y as the tie-break.
			sorter.sort(this.count, this.yValues, this.orderByX);
			sorter.indexSort(this.count, this.orderByX, this.xValues);
			this.orderByY = new int[this.count];
			sorter.sort(this.count, this.xValues, this.orderByY);
			sorter.indexSort(this.count, this.orderByY, this.yValues);
			this.rankByX = new int[this.count];
			this.rankByY = new int[this.count];
			for (int position = 0; position < this.count; position++)
			{
				this.rankByX[this.orderByX[position]] = position;
				this.rankByY[this.orderByY[position]] = position;
			}
		}

		private int CountPrecedingAndRemove(int rank)
		{
			// Climbing from the leaf, each right child adds its left sibling's count, which gives
			// the number of remaining items with a lower rank. Every node on the path is
			// decremented to remove the item. At node 1 the sibling read is tree[0], which is kept
			// at 0.
			int preceding = 0;
			int node = this.leafStart + rank;
			while (node > 0)
			{
				if (node % 2 == 1)
				{
					preceding += this.tree[node - 1];
				}
				this.tree[node] = this.tree[node] - 1;
				node /= 2;
			}
			return preceding;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AccumulateInversions(int[] order, int[] ranks)
		{
			this.BuildTree();
			for (int position = 0; position < this.count; position++)
			{
				int item = order[position];
				this.inversions[item] = this.inversions[item] + this.CountPrecedingAndRemove(ranks[item]);
			}
		}

		private void BuildTree()
		{
			// Leaves are padded up to a power of two of at least count. Example: count 3 gives
			// leafStart 4, an 8-slot array, leaves 1,1,1,0 and root tree[1] = 3; count 0 or 1
			// gives a 2-slot array.
			this.treeSize = 1;
			while (this.treeSize < this.count)
			{
				this.treeSize *= 2;
			}
			this.leafStart = this.treeSize;
			this.treeSize *= 2;
			this.tree = new int[this.treeSize];
			for (int node = this.leafStart; node < this.leafStart + this.count; node++)
			{
				this.tree[node] = 1;
			}
			for (int node = this.leafStart + this.count; node < this.treeSize; node++)
			{
				this.tree[node] = 0;
			}
			for (int node = this.leafStart - 1; node > 0; node--)
			{
				this.tree[node] = this.tree[2 * node] + this.tree[2 * node + 1];
			}
			this.tree[0] = 0;
		}
	}
}
