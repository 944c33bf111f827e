using com.soldetro.util;
namespace com.soldetro.common{
using System.Runtime.CompilerServices;
	/// <summary>
	/// Holds an edge together with whether it is directed.
	/// </summary>
	internal class DirectedEdgeInfo : EdgeHolderBase
	{
		/// <summary>
		/// Set to true by the constructor, so an edge counts as directed until told otherwise.
		/// </summary>
		internal bool Directed;

		/// <summary>
		/// Constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DirectedEdgeInfo(com.soldetro.graph.TSEdge edge, GraphAlgorithmData tree) : base(edge, tree)
		{
			// Runs after the base constructor, so any value the base set for Directed is
			// overwritten with true.
			ResetFields();
		}

		private void ResetFields()
		{
			this.Directed = true;
		}

		/// <summary>
		/// Returns a description of this object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string s = base.DescribeOwner();
			// The capacity covers the base text, one line break and the label with the value; a
			// longer result only makes the builder grow.
			java.lang.StringBuilder stringbuilder = new java.lang.StringBuilder(s.Length + TSSystem.eol.Length * 1 + 16);
			stringbuilder.append(s);
			stringbuilder.append(TSSystem.eol);
			stringbuilder.append("\tdirected = ");
			stringbuilder.append(this.Directed);
			return stringbuilder.toString();
		}
	}
}
