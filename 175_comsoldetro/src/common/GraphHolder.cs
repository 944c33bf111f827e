/*
 * Holds one CollectionGraph reference, which starts null; GetGraph returns null until SetGraph is
 * called.
 */
using System;

namespace com.soldetro.common
{
	public class GraphHolder : global::com.soldetro.common.GraphObjectBase
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GraphHolder() : base() {
			graph = null;
			System.GC.KeepAlive(this);
		}
		
		public virtual global::com.soldetro.common.CollectionGraph GetGraph() {
			return graph;
		}
		
		public virtual void SetGraph(global::com.soldetro.common.CollectionGraph collectionGraph) {
			graph = collectionGraph;
		}
		
		private global::com.soldetro.common.CollectionGraph graph;
	}
}
