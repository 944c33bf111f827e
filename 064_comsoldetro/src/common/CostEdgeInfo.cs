using com.soldetro.util;
namespace com.soldetro.common{
using System.Runtime.CompilerServices;
	/// <summary>
	/// Holds an edge together with its cost.
	/// </summary>
	internal class CostEdgeInfo : EdgeHolderBase
	{
		/// <summary>
		/// Not set by the constructor, so a new record has a cost of zero.
		/// </summary>
		internal int Cost;

		/// <summary>
		/// Constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CostEdgeInfo(com.soldetro.graph.TSEdge edge, GraphAlgorithmData tree) : base(edge, tree)
		{
		}

		/// <summary>
		/// Returns a description of this object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string s = base.DescribeOwner();
			// Room for the base text, one line break and the label with an int value; exceeding it
			// only makes the builder grow.
			java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder(s.Length + TSSystem.eol.Length * 1 + 32);
			stringbuilder.append(s);
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tcost = ");
			stringbuilder.append(this.Cost);
			return stringbuilder.toString();
		}
	}
}
