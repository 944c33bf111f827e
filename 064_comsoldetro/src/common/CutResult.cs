/*
 * Holds the result of a cut computation: an integer cost and the list of cut edges. The min-cut
 * algorithm's Prepare step resets both and its Finish step fills them. GetDataName renders both
 * for diagnostics.
 */
using com.soldetro.util;
using java.lang;
using java.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class CutResult : DescribedBase
	{
		private int cost;

		/// <summary>
		/// Set to an empty list by InitFields during construction, so callers can add to
		/// GetEdgeList right away.
		/// </summary>
		private TSDList edgeList;

		internal virtual void SetCost(int i)
		{
			cost = i;
		}

		public virtual List GetEdgeList()
		{
			return (List)edgeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitFields()
		{
			TSDList dList = new TSDList();
			edgeList = dList;
			cost = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CutResult()
		{
			InitFields();
		}

		public virtual int GetCost()
		{
			return cost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			int num;
			if (edgeList != null)
			{
				num = edgeList.size();
			}
			else
			{
				num = 0;
			}
			// Reports only how many edges the list holds, not the edges themselves; a null list
			// counts as zero.
			return new StringBuilder().append("\tcost = ").append(cost).append(TSSystem.eol).append("edge list has ").append(num)
				.append(" elements")
				.toString();
		}
	}
}
