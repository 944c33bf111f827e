/*
 * Pairs a PrinoVan graph with a single map used in both directions. Both getters look up their
 * argument as the key, so the map must hold entries keyed by point and by node.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing.geometry;
using com.soldetro.common;

namespace com.soldetro.common
{
	public class GraphNodeMap : GraphObjectBase
	{
		virtual public PrinoVan GetGraph()
		{
			return graph;
		}
		
		private PrinoVan graph;
		
		private java.util.Map mapping;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode GetNodeForPoint(TSConstPoint point)
		{
			return (TSNode) mapping.get(point);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GraphNodeMap()
		{
			GC.KeepAlive(this);
		}
		
		internal virtual void SetGraph(PrinoVan value)
		{
			graph = value;
		}
		
		internal virtual void SetNodeMap(java.util.Map value)
		{
			mapping = value;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstPoint GetPointForNode(TSNode node)
		{
			return (TSConstPoint) mapping.get(node);
		}
	}
}
