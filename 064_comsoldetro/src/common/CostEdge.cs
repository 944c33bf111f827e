/*
 * Attaches an integer cost to a graph edge wrapper, and adds that cost to the wrapper's text
 * description after whatever the base class reports.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	internal class CostEdge : EdgeHolderBase
	{
		/// <summary>
		/// Holds the edge value that CostEdgeGraph reads and writes. As an int field it starts at
		/// zero until it is set.
		/// </summary>
		internal int cost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CostEdge(com.soldetro.graph.TSEdge d, GraphAlgorithmData g)
			: base(d, g)
		{
			this.Initialize();
		}

		private void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string text = base.DescribeOwner();
			// Sizes the buffer for the base text, one line separator and 16 more characters for
			// the label and the number; the builder grows if the number needs more room.
			java.lang.StringBuilder builder = new java.lang.StringBuilder(java.lang.String.instancehelper_length(text) + java.lang.String.instancehelper_length(com.soldetro.util.TSSystem.eol) * 1 + 16);
			builder.append(text);
			builder.append(com.soldetro.util.TSSystem.eol);
			builder.append("\tcost = ");
			builder.append(this.cost);
			return builder.toString();
		}
	}
}
