/*
 * Links two Chain objects and records, in four counters, how the orientations of their last
 * segments relate; PartitionForest creates, re-ends and merges these edges. The constructor
 * decides which chain is EndG and which is EndH and counts the new edge exactly once.
 * PartitionForest.MergeEdges later adds in the counters of other edges joining the same chains.
 */
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class ClusterEdge : object
	{
		internal int LeftOnlyCount;
		internal int BothCount;
		internal int EmptyCount;
		internal int FirstOnlyCount;
		internal int MinimumG;
		internal int MinimumH;
		internal Chain EndG;
		internal Chain EndH;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ClusterEdge(Chain first, Chain second)
		{
			// A chain reporting a terminal end becomes EndG; otherwise first becomes EndH.
			if (first.HasTerminalEnd())
			{
				this.EndH = second;
				this.EndG = first;
			}
			else
			{
				this.EndG = second;
				this.EndH = first;
			}
			this.LeftOnlyCount = 0;
			this.EmptyCount = 0;
			this.BothCount = 0;
			this.FirstOnlyCount = 0;
			this.MinimumG = 0;
			this.MinimumH = 0;
			OrientedSegment lastH = this.EndH.GetLastNode();
			OrientedSegment lastG = this.EndG.GetLastNode();
			int flagH = lastH.GetOrientation().IsPositive() ? 1 : 0;
			int flagG = lastG.GetOrientation().IsPositive() ? 1 : 0;
			// If one last segment is followed directly by the other, that side's flag is inverted;
			// the else-if lets only one side flip.
			if (lastH.GetNextSegment() == lastG)
			{
				flagH = ((flagH == 0) ? 1 : 0);
			}
			else if (lastG.GetNextSegment() == lastH)
			{
				flagG = ((flagG == 0) ? 1 : 0);
			}
			if (flagH != 0 && flagG != 0)
			{
				this.BothCount++;
			}
			else if (flagH != 0 && flagG == 0)
			{
				this.FirstOnlyCount++;
			}
			else if (flagG != 0)
			{
				this.LeftOnlyCount++;
			}
			else
			{
				this.EmptyCount++;
			}
		}
		public virtual Chain OtherEnd(Chain chain)
		{
			Chain result = null;
			if (chain == this.EndH)
			{
				result = this.EndG;
			}
			else if (chain == this.EndG)
			{
				result = this.EndH;
			}
			return result;
		}
		/// <summary>
		/// Either end gets the same value, LeftOnly + FirstOnly - Both - Empty, and a chain on
		/// neither end gets 0; a new edge with both flags set gives -1.
		/// </summary>
		public virtual int SideValue(Chain chain)
		{
			int result = 0;
			if (chain == this.EndG)
			{
				result = this.LeftOnlyCount + this.FirstOnlyCount - this.BothCount - this.EmptyCount;
			}
			else if (chain == this.EndH)
			{
				result = -this.BothCount - this.EmptyCount + this.LeftOnlyCount + this.FirstOnlyCount;
			}
			return result;
		}
	}
}
