/*
 * Keeps a graph and a single map used in both directions: TSNode keys give GridCell values, and
 * GridCell keys give TSNode values. Both lookups cast the result, so a key mapped to the wrong
 * kind of object throws InvalidCastException. The map is stored by reference and is null until
 * SetNodeMap runs.
 */
using System;

namespace com.soldetro.common
{
	public class GraphNodeMapping : global::com.soldetro.common.GraphObjectBase
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GraphNodeMapping() : base() {
			System.GC.KeepAlive(this);
		}
		
		public virtual global::com.soldetro.graph.PrinoVan GetGraph() {
			return graph;
		}
		
		internal virtual void SetGraph(global::com.soldetro.graph.PrinoVan prinovan) {
			graph = prinovan;
		}
		
		public virtual global::java.util.Map GetNodeMap() {
			return nodeMap;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.GridCell GetMappedValue(global::com.soldetro.graph.TSNode tsnode) {
			// The same map serves GetMappedNode, so it must hold entries for both node keys and
			// cell keys.
			return (global::com.soldetro.common.GridCell) nodeMap.get(tsnode);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.graph.TSNode GetMappedNode(global::com.soldetro.common.GridCell cell) {
			return (global::com.soldetro.graph.TSNode) nodeMap.get(cell);
		}
		
		internal virtual void SetNodeMap(global::java.util.Map map) {
			nodeMap = map;
		}
		
		private global::com.soldetro.graph.PrinoVan graph;
		
		private global::java.util.Map nodeMap;
	}
}
