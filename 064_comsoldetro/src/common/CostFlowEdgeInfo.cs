/*
 * Adds two integer costs, cost and realCost, to the flow data of an edge record, and appends both
 * to the base description as tab-indented lines separated by the platform line ending.
 */
using System.Runtime.CompilerServices;
using System.Text;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class CostFlowEdgeInfo : FlowEdgeInfo
	{
		internal int cost;

		internal int realCost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CostFlowEdgeInfo(TSEdge tse, DisconnectedGraphData pathsAnalyzer)
			: base(tse, pathsAnalyzer)
		{
			Initialize();
		}

		private void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string text = base.DescribeOwner();
			// Pre-sizes the builder for the base text, two line endings and 32 more characters for
			// labels and numbers; a longer result just makes the builder grow.
			int num = text.Length + 2 * TSSystem.eol.Length + 32;
			StringBuilder stringBuilder = new StringBuilder(num);
			stringBuilder.Append(text);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\tcost = ");
			stringBuilder.Append(cost);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\treal cost = ");
			stringBuilder.Append(realCost);
			return stringBuilder.ToString();
		}
	}
}
