/*
 * Per-node record that adds an integer order number, starting at 0, to the reflexive-edge state.
 * DescribeOwner appends that value on its own line after the base description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	internal class OrderedNodeAttributes : ReflexiveEdgeState {

		internal int OrderNumber;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields() {
			OrderNumber = 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OrderedNodeAttributes(com.soldetro.graph.TSNode node, GraphAlgorithmData data) : base(node, data) {
			InitializeFields();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner() {
			return new global::java.lang.StringBuilder().append(base.DescribeOwner()).append(com.soldetro.util.TSSystem.eol).append("\torderNumber = ").append(OrderNumber).toString();
		}
	}
}
