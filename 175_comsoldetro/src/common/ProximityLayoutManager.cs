/*
 * Lays out a graph's clusters in two phases that run in order after SetGraph. BuildClusters splits
 * the graph with ComponentGraphBuilder and keeps the cluster list, a node map, a node set and a
 * bounding rectangle per cluster. ApplyLayout passes those rectangles with the configured gaps and
 * sizes to GridComponentLayout, then LayoutRestorer carries the results back through the node map.
 * MapNodes and MapObject read that map too, so they need BuildClusters first. The setters only
 * change fields, so they affect the next phase that reads them.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class ProximityLayoutManager : java.lang.Object
	{
		private com.soldetro.drawing.TSDGraph graph;
		
		private java.util.List clusters;
		
		private java.util.Map nodeMap;
		
		/// <summary>
		/// One rectangle per cluster, in the cluster list's iteration order.
		/// </summary>
		private TSRect[] clusterBounds;
		
		private bool keepOrientation;
		
		private double scaleFactor;
		
		private double spacing;
		
		private double margin;
		
		private double minSpacing;
		
		private double tolerance;
		
		private bool fitToBounds;
		
		private bool groupByTree;
		
		private bool allowOverlap;
		
		private java.util.Set excludedNodes;
		
		private java.util.Set clusterNodes;
		
		
		/// <summary>
		/// Overridable factory that BuildClusters calls on each run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual ComponentGraphBuilder CreateClusterBuilder()
		{
			return new ComponentGraphBuilder();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual LayoutOptions6 CreateLayoutBuilder(com.soldetro.drawing.TSDGraph tsdg)
		{
			return new LayoutOptions6(tsdg);
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProximityLayoutManager()
		{
			keepOrientation = true;
			scaleFactor = 1.0;
			spacing = 20;
			margin = 0.3;
			this.minSpacing = 20;
			this.tolerance = 0.1;
			this.fitToBounds = true;
			groupByTree = true;
			allowOverlap = false;
			this.excludedNodes = null;
			clusterNodes = null;
		}
		
		public virtual void  SetGraph(com.soldetro.drawing.TSDGraph tsdg)
		{
			graph = tsdg;
		}
		
		
		/// <summary>
		/// keepOrientation, groupByTree and excludedNodes are read here; a null excluded set is
		/// passed on as it is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  BuildClusters()
		{
			LayoutOptions6 options = CreateLayoutBuilder(graph);
			options.SetOrthogonal(keepOrientation);
			options.SetClipped(groupByTree);
			options.SetFixedNodes(this.excludedNodes);
			ComponentGraphBuilder builder = CreateClusterBuilder();
			builder.Initialize(options);
			builder.Run();
			LayoutCollections collections = (LayoutCollections) builder.GetOutput();
			clusters = collections.GetNodeList();
			nodeMap = collections.GetNodeMap();
			clusterNodes = collections.GetNodeSet();
			clusterBounds = new TSRect[clusters.size()];
			int index = 0;
			java.util.Iterator iterator = clusters.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph cluster = (com.soldetro.drawing.TSDGraph) iterator.next();
				// index keeps clusterBounds aligned with the order of clusters.
				clusterBounds[index] = new TSRect(cluster.getBounds());
				index++;
			}
		}
		
		public virtual java.util.List GetClusters()
		{
			return clusters;
		}
		
		public virtual java.util.Set GetClusterNodes()
		{
			return clusterNodes;
		}
		
		public virtual void  SetExcludedNodes(java.util.Set s)
		{
			this.excludedNodes = s;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  ApplyLayout()
		{
			PartitionOptions options = new PartitionOptions();
			options.SetGraph(graph);
			options.SetScale(0.0);
			// Scale is 1 / scaleFactor, so 2 gives 0.5; a scaleFactor of 0 leaves it at 0 instead
			// of dividing by zero.
			if (scaleFactor != 0)
			{
				options.SetScale(1 / scaleFactor);
			}
			// Field names differ from the option setters: groupByTree is passed as visible,
			// spacing and margin as horizontal and vertical gaps, allowOverlap as compact,
			// fitToBounds as fixed, and minSpacing and tolerance as minimum and maximum size.
			options.SetVisible(groupByTree);
			options.SetHorizontalGap(spacing);
			options.SetVerticalGap(margin);
			options.SetCompact(allowOverlap);
			options.SetFixed(this.fitToBounds);
			options.SetMinimumSize(this.minSpacing);
			options.SetMaximumSize(this.tolerance);
			options.SetRectangles(clusterBounds);
			options.SetNodeList(clusters);
			GridComponentLayout gridLayout = new GridComponentLayout();
			gridLayout.Initialize(options);
			gridLayout.Run();
			// LayoutRestorer works from the graph and the node map recorded by BuildClusters.
			AttributeMapHolder holder = new AttributeMapHolder();
			holder.SetGraph(graph);
			holder.SetAttributeMap(nodeMap);
			LayoutRestorer restorer = new LayoutRestorer();
			restorer.Initialize(holder);
			restorer.Run();
		}
		
		
		/// <summary>
		/// Translates each element through the node map, keeping order and dropping elements with
		/// no entry, so the result can be shorter than l.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List MapNodes(java.util.List l)
		{
			TSVector mapped = new TSVector(l.size());
			java.util.Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				object key = iterator.next();
				object value = nodeMap.get(key);
				if (value != null)
				{
					mapped.add(value);
				}
			}
			return mapped;
		}
		
		
		/// <summary>
		/// Returns null for an object with no entry in the map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.graph.PrinoVanObject MapObject(com.soldetro.graph.PrinoVanObject tsgo)
		{
			return (com.soldetro.graph.PrinoVanObject) nodeMap.get(tsgo);
		}
		
		public virtual void  SetKeepOrientation(bool b)
		{
			int flag = b?1:0;
			keepOrientation = flag != 0;
		}
		
		public virtual void  SetAllowOverlap(bool b)
		{
			int flag = b?1:0;
			allowOverlap = flag != 0;
		}
		
		public virtual void  SetFitToBounds(bool b)
		{
			int flag = b?1:0;
			this.fitToBounds = flag != 0;
		}
		
		public virtual void  SetGroupByTree(bool b)
		{
			int flag = b?1:0;
			groupByTree = flag != 0;
		}
		
		/// <summary>
		/// ApplyLayout uses the reciprocal of this value.
		/// </summary>
		public virtual void  SetScaleFactor(double d)
		{
			scaleFactor = (double) d;
		}
		
		public virtual void  SetMinSpacing(double d)
		{
			this.minSpacing = (double) d;
		}
		
		public virtual void  SetTolerance(double d)
		{
			this.tolerance = (double) d;
		}
		
		public virtual void  SetSpacing(double d)
		{
			spacing = (double) d;
		}
		
		public virtual void  SetMargin(double d)
		{
			margin = (double) d;
		}
		
		protected internal virtual com.soldetro.drawing.TSDGraph GetGraph()
		{
			return graph;
		}
		
		protected internal virtual java.util.Map GetNodeMap()
		{
			return nodeMap;
		}
	}
}
