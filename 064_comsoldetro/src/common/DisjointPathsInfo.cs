/*
 * Keeps two node references per owner node for disjoint path work, Node and CopyNode2. Both are
 * cleared to null at construction, and the description lists two nodes after the base text.
 */
using com.soldetro.util;
using com.soldetro.graph;
namespace com.soldetro.common{
using System.Runtime.CompilerServices;
	internal class DisjointPathsInfo : ReflexiveEdgeState
	{
		internal TSNode Node;

		internal TSNode CopyNode2;

		private void ResetFields()
		{
			this.Node = null;
			this.CopyNode2 = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DisjointPathsInfo(TSNode noderef, DisconnectedGraphData tree) : base(noderef, tree)
		{
			ResetFields();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string s = "";
			string s2 = "";

			if (this.OriginalNode != null)
			{
				s = this.OriginalNode.getText();
			}

			if (this.CopyNode2 != null)
			{
				s2 = this.CopyNode2.getText();
			}

			// The disjointPathsNode entry is the text of the inherited OriginalNode. Either entry
			// is empty when its node is null.
			return new java.lang.StringBuilder().append(base.DescribeOwner()).append(TSSystem.eol).append("\tdisjointPathsNode = ").append(s).append(TSSystem.eol).append("\tdisjointPathsCopyNode = ").append(s2).toString();
		}
	}
}
