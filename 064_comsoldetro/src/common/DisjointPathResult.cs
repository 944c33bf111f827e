/*
 * Holds a list of paths and a disjoint-path count, which start empty and zero. GetPathList returns
 * the list object itself, so callers fill it in place, while the count is set on its own by code
 * in the same assembly.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class DisjointPathResult : DescribedBase
	{
		private TSDList pathList;

		private int disjointPathCount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisjointPathResult()
		{
			this.pathList = new TSDList();
			this.disjointPathCount = 0;
		}

		/// <summary>
		/// Additions made through the returned list change the component count that GetDataName
		/// reports.
		/// </summary>
		public virtual List GetPathList()
		{
			return this.pathList;
		}

		public virtual int GetDisjointPathCount()
		{
			return this.disjointPathCount;
		}

		internal virtual void SetDisjointPathCount(int count)
		{
			this.disjointPathCount = count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A null list is reported as zero components instead of throwing.
			int size = 0;
			if (this.pathList != null)
			{
				size = this.pathList.size();
			}
			return new java.lang.StringBuilder().append("\tpath list has ").append(size).append(" components").append(TSSystem.eol).append("\tnumberOfDisjointPaths = ").append(this.disjointPathCount).toString();
		}
	}
}
