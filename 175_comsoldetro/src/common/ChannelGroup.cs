/*
 * Holds a list of ChainWalker items, an optional primary endpoint index, and bounds computed from
 * the items' endpoints at that index. Items come in through Add and SortItems orders them with
 * FirstValueComparator. CollectValues and IsSetAt query the items by endpoint index. The bounds
 * are recomputed only in UpdateBounds, so call it after SetPrimaryIndex or after the items change.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	internal class ChannelGroup : global::java.lang.Object
	{
		private List items;

		/// <summary>
		/// -1 means there is no primary index, and UpdateBounds then leaves the bounds at their
		/// empty values.
		/// </summary>
		private int primaryIndex;

		/// <summary>
		/// Both bounds start at infinities of opposite sign, so the first value UpdateBounds folds
		/// in replaces each of them.
		/// </summary>
		private double maxValue;

		private double minValue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List CollectValues(int l)
		{
			TSArrayList values = new TSArrayList();
			Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				ChainWalker walker = (ChainWalker)iterator.next();
				values.add(walker.GetEndpoint(l));
			}
			return values;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ChainWalker GetFirst()
		{
			return (ChainWalker)items.@get(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ChannelGroup()
		{
			items = new TSArrayList();
			primaryIndex = -1;
			maxValue = double.NegativeInfinity;
			minValue = double.PositiveInfinity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SortItems()
		{
			TSSort.sort(items, new FirstValueComparator(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetFirstItemCount()
		{
			return GetFirst().GetLength();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsSetAt(int l)
		{
			return GetFirst().IsEndpointMarked(l);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Add(ChainWalker l)
		{
			items.add(l);
		}

		/// <summary>
		/// Returns the field itself, so changes made through the returned list change the group.
		/// </summary>
		public virtual List GetItems()
		{
			return items;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List Flatten()
		{
			TSArrayList labels = new TSArrayList();
			Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				ChainWalker walker = (ChainWalker)iterator.next();
				labels.addAll(walker.GetLabels());
			}
			return labels;
		}

		public virtual void SetPrimaryIndex(int l)
		{
			primaryIndex = l;
		}

		public virtual int GetPrimaryIndex()
		{
			return primaryIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateBounds()
		{
			// The bounds are reset first so that stale values never survive. With primaryIndex -1
			// the group reports an empty range.
			maxValue = double.NegativeInfinity;
			minValue = double.PositiveInfinity;
			if (primaryIndex == -1)
			{
				return;
			}
			Iterator iterator = CollectValues(primaryIndex).iterator();
			while (iterator.hasNext())
			{
				OrientedSegment segment = (OrientedSegment)iterator.next();
				// maxValue ends as the largest low coordinate and minValue as the smallest high
				// coordinate. Segments spanning 0..5 and 2..7 give 2 and 5, the span they share.
				maxValue = StrictMath.max(maxValue, segment.GetLowCoord());
				minValue = StrictMath.min(minValue, segment.GetHighCoord());
			}
		}

		public virtual double GetMaxValue()
		{
			return maxValue;
		}

		public virtual double GetMinValue()
		{
			return minValue;
		}
	}
}
