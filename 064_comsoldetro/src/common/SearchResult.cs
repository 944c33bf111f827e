/*
 * Holds the outcome of a search: a found flag and node and edge lists, with GetDataName giving a
 * short text summary. The node list is exposed publicly, the edge list only internally, and the
 * flag is set internally.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class SearchResult : DescribedBase
	{
		internal virtual void SetFound(bool b)
		{
			this.found = b;
		}

		public virtual java.util.List GetNodeList()
		{
			return this.nodeList;
		}

		internal virtual TSDList GetEdgeList()
		{
			return this.edgeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields()
		{
			// A fresh result has empty lists and found false, so it reports as unsuccessful until
			// filled.
			this.nodeList = new TSDList();
			this.found = false;
			this.edgeList = new TSDList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchResult()
		{
			this.InitializeFields();
		}

		public virtual bool IsFound()
		{
			return this.found;
		}

		protected internal override string GetDataName()
		{
			if (this.found)
			{
				return "\tSearch successful";
			}
			return "\tSearch not successful";
		}

		private bool found;

		private TSDList nodeList;

		private TSDList edgeList;
	}
}
