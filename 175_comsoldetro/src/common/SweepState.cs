/*
 * Holds per-sweep bookkeeping: a distance, an index and an edge, plus the nearest Port found so
 * far, ranked by lowest Weight. Set and CopyFrom fill the distance, index and edge. Consider and
 * MergeFrom update the nearest port from a single candidate or from another state.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public sealed class SweepState : global::java.lang.Object
	{
		public int index;

		public double distance;

		public OrientedSegment edge;

		public bool isMerged;

		/// <summary>
		/// Best candidate so far, with the lowest Weight winning. It is null until Consider or
		/// MergeFrom supplies one.
		/// </summary>
		public Port nearest;

		public Port head;

		public Port tail;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SweepState()
			: base()
		{
			edge = null;
			head = null;
			tail = null;
			distance = 0.0;
			nearest = null;
			isMerged = false;
		}

		/// <summary>
		/// Returns the nearest port's y2, or positive infinity when there is no candidate, so
		/// comparisons treat an empty state as farthest.
		/// </summary>
		public double NearestDistance()
		{
			double result;
			if (nearest != null)
			{
				result = nearest.y2;
			}
			else
			{
				double positiveInfinity = double.PositiveInfinity;
				result = positiveInfinity;
			}
			return result;
		}

		/// <summary>
		/// Walks from head through Previous links. For each port it keeps calling SwapWithPrevious
		/// on that port until the call returns null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Advance()
		{
			for (Port port = head; port != null; port = port.Previous)
			{
				for (Port port2 = port; port2 != null; port2 = port.SwapWithPrevious())
				{
				}
			}
		}

		/// <summary>
		/// Copies only distance, index and edge. The nearest, head, tail and isMerged fields keep
		/// their current values.
		/// </summary>
		public void CopyFrom(SweepState edgeInfo)
		{
			distance = edgeInfo.distance;
			index = edgeInfo.index;
			edge = edgeInfo.edge;
		}

		public void Set(double opLength, int quadrant, OrientedSegment edge)
		{
			distance = opLength;
			index = quadrant;
			this.edge = edge;
		}

		/// <summary>
		/// Replaces the nearest port only on a strictly lower Weight, so on ties the earlier
		/// candidate is kept.
		/// </summary>
		public void Consider(Port sweepPt)
		{
			if (nearest == null || nearest.Weight > sweepPt.Weight)
			{
				nearest = sweepPt;
			}
		}

		/// <summary>
		/// Adopts the other state's nearest port and its isMerged flag when this state has none or
		/// the other's Weight is strictly lower. If both are null, isMerged is still copied.
		/// </summary>
		public void MergeFrom(SweepState edgeInfo)
		{
			if (nearest == null || (edgeInfo.nearest != null && nearest.Weight > edgeInfo.nearest.Weight))
			{
				nearest = edgeInfo.nearest;
				isMerged = edgeInfo.isMerged;
			}
		}
	}
}
