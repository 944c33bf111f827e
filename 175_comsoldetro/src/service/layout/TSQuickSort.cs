/*
 * Sorts doubles either in place or indirectly, by producing the permutation of positions that
 * orders the keys; int input is copied to doubles first. Both modes run a median-of-three
 * quicksort that leaves ranges of ten or fewer elements unsorted, then make one insertion-sort
 * pass over the whole array, which is cheap because every element is already within its short
 * range. Indirect sorting breaks value ties by position, so its result is fully determined and
 * stable, and indexSort relies on this to re-sort an existing order while keeping the old order
 * among ties. The count, values and indices fields hold the current call's arrays and are
 * overwritten by every sort.
 */
using System;

namespace com.soldetro.service.layout
{
	public class TSQuickSort : java.lang.Object
	{
		private int count;

		private double[] values;

		private int[] indices;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSQuickSort()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void indexSort(int count, int[] order, double[] keys)
		{
			// Keys are gathered in the current order, so the position tie-break keeps the incoming
			// order among equal keys. Example: order [2,0,1] and keys {5,3,5} give gathered keys
			// [5,5,3], permutation [2,0,1] and new order [1,2,0], with item 2 still before item 0.
			int[] permutation = new int[count];
			double[] orderedKeys = new double[count];
			int[] originalOrder = new int[count];
			for (int position = 0; position < count; position++)
			{
				orderedKeys[position] = keys[order[position]];
				originalOrder[position] = order[position];
			}
			this.sort(count, orderedKeys, permutation);
			for (int position = 0; position < count; position++)
			{
				order[position] = originalOrder[permutation[position]];
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void sort(int count, double[] keys, int[] order)
		{
			this.count = count;
			this.values = keys;
			this.indices = order;
			// Starts from the identity permutation; the keys are only read, never moved.
			for (int position = 0; position < this.count; position++)
			{
				this.indices[position] = position;
			}
			this.QuickSortIndices(0, this.count - 1);
			this.InsertionSortIndices();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void sort(int count, int[] items)
		{
			double[] keys = new double[count];
			for (int position = 0; position < count; position++)
			{
				keys[position] = items[position];
			}
			int[] order = new int[count];
			this.sort(count, keys, order);
			for (int position = 0; position < count; position++)
			{
				// Ints convert to double and back exactly, so the sorted values come back
				// unchanged.
				items[position] = IKVM.Runtime.ByteCodeHelper.d2i(keys[order[position]]);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InsertionSortIndices()
		{
			for (int position = 1; position < this.count; position++)
			{
				int current = this.indices[position];
				int slot = position;
				// Compare never returns 0 for two different indices, so the order is total and
				// equal values keep index order.
				while (slot >= 1 && this.Compare(this.indices[slot - 1], current) == 1)
				{
					this.indices[slot] = this.indices[slot - 1];
					slot--;
				}
				this.indices[slot] = current;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void QuickSortIndices(int low, int high)
		{
			// Ranges of ten or fewer elements are left for the final insertion-sort pass.
			if (low + 10 <= high)
			{
				// pivot is an item index rather than a position, and MedianOfThreeIndex has
				// already placed it at high - 1.
				int pivot = this.MedianOfThreeIndex(low, high);
				int left = low;
				int right = high - 1;
				bool done = false;
				while (!done)
				{
					// The scans need no bounds checks: the left scan stops at the pivot at high -
					// 1, where Compare gives 0, and the right scan stops at low at the latest,
					// since low holds an item ordered before the pivot.
					do
					{
						left++;
					}
					while (this.Compare(this.indices[left], pivot) == -1);
					do
					{
						right--;
					}
					while (this.Compare(this.indices[right], pivot) == 1);
					if (left < right)
					{
						this.SwapIndices(left, right);
					}
					else
					{
						done = true;
					}
				}
				// Moves the pivot to its final position, then sorts both sides without it.
				this.SwapIndices(left, high - 1);
				this.QuickSortIndices(low, left - 1);
				this.QuickSortIndices(left + 1, high);
			}
		}

		private void InsertionSortValues()
		{
			for (int position = 1; position < this.count; position++)
			{
				double current = this.values[position];
				int slot = position;
				while (slot >= 1 && this.values[slot - 1] > current)
				{
					this.values[slot] = this.values[slot - 1];
					slot--;
				}
				this.values[slot] = current;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int MedianOfThreeIndex(int low, int high)
		{
			// Puts low, middle and high in order, then parks the median at high - 1; low and high
			// then bound the partition scans.
			int middle = (low + high) / 2;
			if (this.Compare(this.indices[low], this.indices[middle]) == 1)
			{
				this.SwapIndices(low, middle);
			}
			if (this.Compare(this.indices[low], this.indices[high]) == 1)
			{
				this.SwapIndices(low, high);
			}
			if (this.Compare(this.indices[middle], this.indices[high]) == 1)
			{
				this.SwapIndices(middle, high);
			}
			this.SwapIndices(middle, high - 1);
			return this.indices[high - 1];
		}

		private int Compare(int first, int second)
		{
			int result;
			// Equal values fall back to comparing the indices, so only an index compared with
			// itself gives 0.
			if (this.values[first] < this.values[second])
			{
				result = -1;
			}
			else if (this.values[first] > this.values[second])
			{
				result = 1;
			}
			else if (first < second)
			{
				result = -1;
			}
			else if (first > second)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		private void SwapIndices(int first, int second)
		{
			int temp = this.indices[first];
			this.indices[first] = this.indices[second];
			this.indices[second] = temp;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void QuickSortValues(int low, int high)
		{
			if (low + 10 <= high)
			{
				// Same scheme applied to the values themselves. The strict < and > tests stop the
				// scans on values equal to the pivot, so the pivot copy at high - 1 and the
				// smaller value at low bound them.
				double pivot = this.MedianOfThreeValue(low, high);
				int left = low;
				int right = high - 1;
				bool done = false;
				while (!done)
				{
					do
					{
						left++;
					}
					while (this.values[left] < pivot);
					do
					{
						right--;
					}
					while (this.values[right] > pivot);
					if (left < right)
					{
						this.SwapValues(left, right);
					}
					else
					{
						done = true;
					}
				}
				this.SwapValues(left, high - 1);
				this.QuickSortValues(low, left - 1);
				this.QuickSortValues(left + 1, high);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double MedianOfThreeValue(int low, int high)
		{
			int middle = (low + high) / 2;
			if (this.values[low] > this.values[middle])
			{
				this.SwapValues(low, middle);
			}
			if (this.values[low] > this.values[high])
			{
				this.SwapValues(low, high);
			}
			if (this.values[middle] > this.values[high])
			{
				this.SwapValues(middle, high);
			}
			this.SwapValues(middle, high - 1);
			return this.values[high - 1];
		}

		private void SwapValues(int first, int second)
		{
			double temp = this.values[first];
			this.values[first] = this.values[second];
			this.values[second] = temp;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void sort(int count, double[] items)
		{
			this.count = count;
			this.values = items;
			// Sorts items in place, with no permutation kept.
			this.QuickSortValues(0, this.count - 1);
			this.InsertionSortValues();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void sort(int count, int[] keys, int[] order)
		{
			double[] doubleKeys = new double[count];
			for (int position = 0; position < count; position++)
			{
				doubleKeys[position] = keys[position];
			}
			this.sort(count, doubleKeys, order);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void indexSort(int count, int[] order, int[] keys)
		{
			// Converts the whole keys array rather than count entries, because order may hold
			// indices anywhere in keys.
			double[] doubleKeys = new double[keys.Length];
			for (int position = 0; position < keys.Length; position++)
			{
				doubleKeys[position] = keys[position];
			}
			this.indexSort(count, order, doubleKeys);
		}
	}
}
