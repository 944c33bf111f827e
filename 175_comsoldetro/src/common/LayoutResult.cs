/*
 * Extends ListContainer with a node map and an edge map that GeneralLayoutTask fills: the node map
 * on the hierarchical path and the edge map on the circular path. The setters are internal, and
 * each getter returns null until its setter has run.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class LayoutResult : global::com.soldetro.common.ListContainer
	{
		private global::java.util.Map nodeMap;
		
		private global::java.util.Map edgeMap;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutResult()
		{
			global::System.GC.KeepAlive((object)this);
		}
		
		internal virtual void SetNodeMap(global::java.util.Map map)
		{
			this.nodeMap = map;
		}
		
		internal virtual void SetEdgeMap(global::java.util.Map map)
		{
			this.edgeMap = map;
		}
		
		public virtual global::java.util.Map GetNodeMap()
		{
			return this.nodeMap;
		}
		
		public virtual global::java.util.Map GetEdgeMap()
		{
			return this.edgeMap;
		}
	}
}
