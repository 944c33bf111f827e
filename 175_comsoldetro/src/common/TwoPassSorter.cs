/*
 * Assigns Rank to each NodeCoordinates item of the input in two passes. Items sorted by their
 * smaller coordinate get first-pass ranks, then, re-sorted with NodeOrderComparer, they get final
 * ranks. The second pass overwrites every Rank, so the first-pass values last only until that
 * happens.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	public sealed class TwoPassSorter : AlgorithmBase
	{
		private void AssignFirstPassRanks(NodeCoordinates[] coordinates)
		{
			// The side is First's flag when First < Second, else Second's; a flag of 0 on that
			// side gives -1, -2, ..., any other value 1, 2, ...
			int nextNegative = -1;
			int nextPositive = 1;
			for (int index = 0; index < coordinates.Length; index++)
			{
				NodeCoordinates current = coordinates[index];
				if (current.First < current.Second)
				{
					if (current.FirstFlag == 0)
					{
						current.Rank = nextNegative--;
					}
					else
					{
						current.Rank = nextPositive++;
					}
				}
				else if (current.SecondFlag == 0)
				{
					current.Rank = nextNegative--;
				}
				else
				{
					current.Rank = nextPositive++;
				}
			}
		}

		private void AssignSecondPassRanks(NodeCoordinates[] coordinates)
		{
			int count = coordinates.Length;
			// Four bands that cannot overlap, filled from the end of the array. With count 3: both
			// flags 0 get -4, -5, ...; only SecondFlag 0 gets -1 to -3; only FirstFlag 0 gets 1 to
			// 3; neither 0 gets 4, 5, ...
			int lowest = -1 - count;
			int low = -1;
			int high = 1;
			int highest = 1 + count;
			for (int index = count - 1; index >= 0; index--)
			{
				NodeCoordinates current = coordinates[index];
				if (current.SecondFlag == 0)
				{
					if (current.FirstFlag == 0)
					{
						current.Rank = lowest--;
					}
					else
					{
						current.Rank = low--;
					}
				}
				else if (current.FirstFlag == 0)
				{
					current.Rank = high++;
				}
				else
				{
					current.Rank = highest++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TwoPassSorter()
		{
			global::System.GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override void Execute()
		{
			ItemListHolder2 holder = (ItemListHolder2)GetInput();
			global::java.util.List items = holder.GetItems();
			int count = items.size();
			NodeCoordinates[] coordinates = new NodeCoordinates[count];
			coordinates = (NodeCoordinates[])items.toArray((object[])coordinates);
			TSSort.sort((object[])coordinates, (global::java.util.Comparator)new MinCoordinateComparer(this));
			AssignFirstPassRanks(coordinates);
			TSSort.sort((object[])coordinates, (global::java.util.Comparator)new NodeOrderComparer(this));
			AssignSecondPassRanks(coordinates);
		}
	}
}
