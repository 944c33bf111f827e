/*
 * Finds point pairs from parallel x and y arrays in which the second point comes later in x order
 * and has a higher y rank than the first, and writes their original indices into two caller
 * arrays. CountCrossings stores its inputs in fields and then runs three steps that must stay in
 * this order: SortByCoordinates builds the orderings, LinkNeighbours builds next-higher and
 * next-lower links over them, and CollectPairs walks those links. All working arrays are fields
 * that each call replaces, so one instance serves one call at a time.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::com.soldetro.service.layout;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class CrossingPairFinder : global::java.lang.Object
	{
		private int count;

		private double[] xValues;

		private double[] yValues;

		private int pairCount;

		private int[] firstResults;

		private int[] secondResults;

		private int[] yRanks;

		private int[] yOrder;

		private int[] xOrder;

		private int[] ranksByX;

		private int[] nextHigher;

		private int[] nextLower;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public CrossingPairFinder()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int CountCrossings(int count, double[] xValues, double[] yValues, int[] firstResults, int[] secondResults)
		{
			this.count = count;
			this.xValues = xValues;
			this.yValues = yValues;
			this.firstResults = firstResults;
			this.secondResults = secondResults;
			this.SortByCoordinates();
			this.LinkNeighbours();
			this.CollectPairs();
			return this.pairCount;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void SortByCoordinates()
		{
			TSQuickSort sorter = new TSQuickSort();
			this.yOrder = new int[this.count];
			sorter.sort(this.count, this.yValues, this.yOrder);
			sorter.indexSort(this.count, this.yOrder, this.xValues);
			this.yRanks = new int[this.count];
			int index = 0;
			while (true)
			{
				if (index < this.count)
				{
					this.yRanks[this.yOrder[index]] = index;
					index++;
					continue;
				}
				break;
			}
			this.xOrder = new int[this.count];
			sorter.sort(this.count, this.xValues, this.xOrder);
			sorter.indexSort(this.count, this.xOrder, this.yValues);
			this.ranksByX = new int[this.count];
			index = 0;
			while (true)
			{
				if (index < this.count)
				{
					this.ranksByX[index] = this.yRanks[this.xOrder[index]];
					index++;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Over positions in x order, nextHigher[p] becomes the first later position with a greater
		/// y rank and nextLower[p] the first later one with a smaller rank, and -1 means there is
		/// none. Each position is pushed once on both stacks and popped at most once, so the work
		/// is linear. Ranks come from a permutation, so they never tie.
		/// </summary>
		private void LinkNeighbours()
		{
			this.nextHigher = new int[this.count];
			this.nextLower = new int[this.count];
			int index = 0;
			while (true)
			{
				if (index < this.count)
				{
					this.nextHigher[index] = -1;
					this.nextLower[index] = -1;
					index++;
					continue;
				}
				break;
			}
			int[] risingStack = new int[this.count];
			int[] fallingStack = new int[this.count];
			int risingSize = 0;
			int fallingSize = 0;
			int current = 0;
			while (true)
			{
				if (current < this.count)
				{
					int done = 0;
					while (true)
					{
						if (risingSize <= 0 || done != 0)
						{
							break;
						}
						if (this.ranksByX[risingStack[risingSize - 1]] < this.ranksByX[current])
						{
							this.nextHigher[risingStack[risingSize - 1]] = current;
							risingSize += -1;
							continue;
						}
						done = 1;
					}
					done = 0;
					while (true)
					{
						if (fallingSize > 0 && done == 0)
						{
							if (this.ranksByX[fallingStack[fallingSize - 1]] > this.ranksByX[current])
							{
								this.nextLower[fallingStack[fallingSize - 1]] = current;
								fallingSize += -1;
								continue;
							}
							done = 1;
							continue;
						}
						break;
					}
					risingStack[risingSize] = current;
					risingSize++;
					fallingStack[fallingSize] = current;
					fallingSize++;
					current++;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// For each start position the walk begins at its next higher neighbour and then follows
		/// nextLower links. It skips past any position ranked below the start through nextHigher,
		/// and records a partner only when that partner's rank is below every partner already
		/// recorded for this start (limit). For ranksByX [1,0,2], start 0 reaches position 2 and
		/// records it, start 1 also records position 2, and start 2 has no link, so there are two
		/// pairs.
		/// </summary>
		private void CollectPairs()
		{
			this.pairCount = 0;
			int overflow = 0;
			int index = 0;
			while (true)
			{
				if (index >= this.count || overflow != 0)
				{
					break;
				}
				int limit = int.MaxValue;
				int next = this.nextHigher[index];
				while (true)
				{
					if (next != -1 && overflow == 0)
					{
						if (this.ranksByX[next] < this.ranksByX[index])
						{
							next = this.nextHigher[next];
							continue;
						}
						if (this.ranksByX[next] < limit)
						{
							if (this.pairCount == this.firstResults.Length)
							{
								// Overflow ends both loops and leaves -1 as the result. Pairs
								// written before it stay in the arrays.
								this.pairCount = -1;
								overflow = 1;
							}
							else
							{
								// yOrder[ranksByX[p]] maps an x position back to the point's
								// original index, so the results use the caller's numbering.
								this.firstResults[this.pairCount] = this.yOrder[this.ranksByX[index]];
								this.secondResults[this.pairCount] = this.yOrder[this.ranksByX[next]];
								this.pairCount++;
							}
							limit = this.ranksByX[next];
						}
						next = this.nextLower[next];
						continue;
					}
					break;
				}
				index++;
			}
		}
	}
}
