/*
 * Adds flow data to an edge record: the flow value, the capacity and two references to other
 * edges. DescribeOwner appends all four to the base description as tab-indented lines, printing a
 * missing edge reference as empty text.
 */
using System.Runtime.CompilerServices;
using System.Text;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class FlowEdgeInfo : MultiEdgeRecord
	{
		internal int flowValue;

		internal TSEdge flowOriginalEdge;

		internal TSEdge originalEdge;

		internal int capacity;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowEdgeInfo(TSEdge tse, DisconnectedGraphData pathsAnalyzer)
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
			string flowOriginalEdgeText = (flowOriginalEdge != null ? flowOriginalEdge.getText() : "");
			string originalEdgeText = (originalEdge != null ? originalEdge.getText() : "");
			string ret = base.DescribeOwner();
			// Pre-sizes the builder for the base text, four line endings and 30 more characters;
			// appending more just makes it grow.
			int num = ret.Length + 4 * TSSystem.eol.Length + 30;
			StringBuilder stringBuilder = new StringBuilder(num);
			stringBuilder.Append(ret);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\tflowValue = ");
			stringBuilder.Append(flowValue);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\tflowOriginalEdge = ");
			stringBuilder.Append(flowOriginalEdgeText);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\toriginalEdge = ");
			stringBuilder.Append(originalEdgeText);
			stringBuilder.Append(TSSystem.eol);
			stringBuilder.Append("\tcapacity = ");
			stringBuilder.Append(capacity);
			return stringBuilder.ToString();
		}
	}
}
