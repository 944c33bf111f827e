/*
 * Per-edge record that adds an integer weight, starting at 1 rather than 0, to the multi-edge
 * record. DescribeOwner appends that value on its own line after the base description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	internal class WeightedEdgeAttributes : MultiEdgeRecord {

		internal int Weight;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields() {
			Weight = 1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal WeightedEdgeAttributes(com.soldetro.graph.TSEdge edge, GraphAlgorithmData data) : base(edge, data) {
			InitializeFields();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner() {
			return new global::java.lang.StringBuilder().append(base.DescribeOwner()).append(com.soldetro.util.TSSystem.eol).append("\tweight = ").append(Weight).toString();
		}
	}
}
