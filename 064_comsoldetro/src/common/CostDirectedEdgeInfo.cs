/*
 * Stores an integer cost and a directed flag for one graph edge, on top of EdgeHolderBase, and
 * adds both values to the base description. Directed starts true, while Cost stays zero until set.
 */
using com.soldetro.util;
namespace com.soldetro.common{
using System.Runtime.CompilerServices;
	/// <summary>
	/// Holds an edge together with its cost and whether it is directed.
	/// </summary>
	internal class CostDirectedEdgeInfo : EdgeHolderBase
	{
		internal int Cost;

		internal bool Directed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CostDirectedEdgeInfo(com.soldetro.graph.TSEdge edge, GraphAlgorithmData tree) : base(edge, tree)
		{
			ResetFields();
		}

		private void ResetFields()
		{
			this.Directed = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string s = base.DescribeOwner();
			// The capacity covers the base text, two line breaks and 32 characters for labels and
			// values. The builder grows if that is short.
			java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder(s.Length + TSSystem.eol.Length * 2 + 32);
			stringbuilder.append(s);
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tcost = ");
			stringbuilder.append(this.Cost);
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tdirected = ");
			stringbuilder.append(this.Directed);
			return stringbuilder.toString();
		}
	}
}
