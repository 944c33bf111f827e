/*
 * Per-edge record that adds an integer flow value, starting at 0, to the multi-edge record.
 * DescribeOwner appends that value on its own line after the base description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	internal class FlowEdgeAttributes : MultiEdgeRecord {

		internal int FlowValue;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields() {
			FlowValue = 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowEdgeAttributes(com.soldetro.graph.TSEdge edge, GraphAlgorithmData data) : base(edge, data) {
			InitializeFields();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner() {
			return new global::java.lang.StringBuilder().append(base.DescribeOwner()).append(com.soldetro.util.TSSystem.eol).append("\tflowValue = ").append(FlowValue).toString();
		}
	}
}
