/*
 * Adds an integer cost to a capacitated edge state and extends the inherited owner description
 * with a tab-indented "cost = " line.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	internal class EdgeCostLabel : CapacitatedEdgeState
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdgeCostLabel(TSEdge edge, GraphAlgorithmData data)
			: base(edge, data)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string text = base.DescribeOwner();
			java.lang.StringBuilder stringBuilder = (new java.lang.StringBuilder(text.Length + com.soldetro.util.TSSystem.eol.Length * 2 + 16));
			stringBuilder.append(text);
			stringBuilder.append(com.soldetro.util.TSSystem.eol);
			stringBuilder.append("\tcost = ");
			stringBuilder.append(cost);
			return stringBuilder.toString();
		}

		/// <summary>
		/// Internal field with no accessor; it starts at 0, and DescribeOwner prints its current
		/// value.
		/// </summary>
		internal int cost;
	}
}
