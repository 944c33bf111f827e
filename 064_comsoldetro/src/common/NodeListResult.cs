/*
 * Result holder whose node list is created empty at construction. GetNodeList hands out that same
 * list object, so callers add results straight into it, and GetDataName reports its size.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	using List = java.util.List;
	public class NodeListResult:DescribedBase
	{

		private TSDList nodeList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeListResult()
		{

			InitializeNodeList();

		}

		public virtual List GetNodeList() {
			return nodeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeNodeList()
		{

			nodeList = new TSDList();

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A null list counts as zero nodes.
			int count = 0;
			if (nodeList != null)
			{
				count = nodeList.size();
			}
			return (new java.lang.StringBuilder()).append("\tnode list has ").append(count).append(" nodes").toString();
		}
	}
}
