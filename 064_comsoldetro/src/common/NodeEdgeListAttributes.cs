/*
 * Graph data that wraps each node in a TouchTrackedNode to keep one boolean flag per node, and
 * also holds a TSDList of edges. CreateNodeWrapper decides the wrapper type. GetNodeFlag and
 * SetNodeFlag cast whatever GetWrapper returns to TouchTrackedNode, so they need wrappers built by
 * this class. GetDataName adds the edge list's size to the base description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	internal class NodeEdgeListAttributes : DisconnectedGraphData {

		private global::com.soldetro.util.TSDList edgeList;
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields() {
			edgeList = new global::com.soldetro.util.TSDList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeEdgeListAttributes() {
			InitializeFields();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(com.soldetro.graph.TSNode p) {
			return new TouchTrackedNode(p, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool GetNodeFlag(com.soldetro.graph.TSNode p) {
			return ((TouchTrackedNode) this.GetWrapper(p)).touched;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNodeFlag(com.soldetro.graph.TSNode p, bool q) {
			((TouchTrackedNode) this.GetWrapper(p)).touched = q;
		}
		
		internal virtual com.soldetro.util.TSDList EdgeList() {
			return edgeList;
		}
		
		/// <summary>
		/// A null edge list is reported as having 0 elements.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName() {
			int count;
			if (edgeList != null) {
				count = edgeList.size();
			} else {
				count = 0;
			}
			return new global::java.lang.StringBuilder().append(base.GetDataName()).append(com.soldetro.util.TSSystem.eol).append("\tedge list has ").append(count).append("  elements").toString();
		}
	}
}
