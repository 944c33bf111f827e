/*
 * Sort key that pairs a TBox with two four-entry DistanceVector slots, Primary and Secondary.
 * compareTo puts zero-size boxes first, then orders by the sum of the first and third side values,
 * then by the sum of the second and fourth, then by box id. Last, it compares entry by entry over
 * the four indices, Primary before Secondary at each index.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class SortKey : java.lang.Object, java.lang.Comparable
	{
		public DistanceVector Primary;

		public DistanceVector Secondary;

		internal TBox Layout;

		public TBox GetLayout()
		{
			return this.Layout;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SortKey(TBox layout, DistanceVector primary, DistanceVector secondary)
		{
			this.Layout = layout;
			// Each given vector is wrapped in a new DistanceVector, and a null one becomes new
			// DistanceVector(4), so neither slot is null after construction.
			if (primary != null)
			{
				Primary = new DistanceVector(primary);
			}
			else
			{
				Primary = new DistanceVector(4);
			}
			if (secondary != null)
			{
				Secondary = new DistanceVector(secondary);
			}
			else
			{
				Secondary = new DistanceVector(4);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SortKey(SortKey other)
		{
			this.Layout = other.Layout;
			Primary = new DistanceVector(other.Primary);
			Secondary = new DistanceVector(other.Secondary);
		}

		internal void SwapSlots()
		{
			DistanceVector temp = Primary;
			Primary = Secondary;
			Secondary = temp;
		}

		/// <summary>
		/// Slot 1 selects Primary, and any other slot number, 0 or 2 alike, selects Secondary; the
		/// direction's ordinal picks the entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetSlotValue(int slot, Direction direction)
		{
			DistanceVector values = Secondary;
			if (slot == 1)
			{
				values = Primary;
			}
			return values.GetAt(direction.GetOrdinal());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compareTo(object obj)
		{
			int result = 0;
			SortKey other = (SortKey)obj;
			// When both boxes are zero-size, or neither is, the side sums decide.
			if (this.Layout.IsZeroSize() && !other.Layout.IsZeroSize())
			{
				result = -1;
			}
			else if (other.Layout.IsZeroSize() && !this.Layout.IsZeroSize())
			{
				result = 1;
			}
			else
			{
				// Example: sums of 5 and 7 give -1, and equal sums fall through to the second pair
				// of sides.
				double firstDiff = this.Layout.GetThirdSideValue() + this.Layout.GetFirstSideValue() - (other.Layout.GetThirdSideValue() + other.Layout.GetFirstSideValue());
				if (firstDiff < 0.0)
				{
					result = -1;
				}
				else if (firstDiff > 0.0)
				{
					result = 1;
				}
				else
				{
					double secondDiff = this.Layout.GetSecondSideValue() + this.Layout.GetFourthSideValue() - (other.Layout.GetSecondSideValue() + other.Layout.GetFourthSideValue());
					if (secondDiff < 0.0)
					{
						result = -1;
					}
					else if (secondDiff > 0.0)
					{
						result = 1;
					}
					else if (this.Layout.GetId() < other.Layout.GetId())
					{
						result = -1;
					}
					else if (this.Layout.GetId() > other.Layout.GetId())
					{
						result = 1;
					}
					else
					{
						bool decided = false;
						// Index 0 of both vectors is checked before index 1, so Primary[1] matters
						// only when Primary[0] and Secondary[0] tie; if all eight entries tie, the
						// result stays 0.
						for (int i = 0; i < 4; i++)
						{
							if (decided)
							{
								break;
							}
							if (Primary.GetAt(i) < other.Primary.GetAt(i))
							{
								result = -1;
								decided = true;
							}
							else if (Primary.GetAt(i) > other.Primary.GetAt(i))
							{
								result = 1;
								decided = true;
							}
							else if (Secondary.GetAt(i) < other.Secondary.GetAt(i))
							{
								result = -1;
								decided = true;
							}
							else if (Secondary.GetAt(i) > other.Secondary.GetAt(i))
							{
								result = 1;
								decided = true;
							}
						}
					}
				}
			}
			return result;
		}

		int System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}
}
