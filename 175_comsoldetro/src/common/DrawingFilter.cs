/*
 * Decides which drawing objects take part in edge routing and which graphs the routing descends
 * into. An object passes Accepts when it is absent from the excluded set and its type's Show flag
 * is on, or when it is in the included set; nodes pass on the excluded check alone. BuildSubgraph
 * turns the included set into a GraphNestingCounter, and GetContext hands the shared
 * EdgeRouteCollector to GraphRouteBuilder.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class DrawingFilter : global::java.lang.Object
	{
		/// <summary>
		/// Neither constructor sets this, so it starts false and a graph passes Accepts only by
		/// being in the included set.
		/// </summary>
		public bool ShowGraphs;

		public bool ShowEdges;

		public bool ShowLabels;

		public bool ShowConnectors;

		private EdgeRouteCollector context;

		private global::java.util.Set included;

		private global::java.util.Set excluded;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsIncluded(object obj)
		{
			return included.contains(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsExcluded(object obj)
		{
			// True when obj is not in the excluded set, which is the sense every Accepts overload
			// uses; with the empty set from the one-argument constructor it is true for any
			// object.
			return !excluded.contains(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrawingFilter(EdgeRouteCollector context)
		{
			this.context = context;
			included = new NodeSet();
			this.excluded = new NodeSet();
			ShowEdges = true;
			ShowConnectors = true;
			this.ShowLabels = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DrawingFilter(EdgeRouteCollector context, global::java.util.Set included, global::java.util.Set excluded)
		{
			this.context = context;
			this.included = included;
			this.excluded = excluded;
			ShowEdges = true;
			ShowConnectors = true;
			this.ShowLabels = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual GraphNestingCounter BuildSubgraph()
		{
			GraphNestingCounter counter = new GraphNestingCounter(this.context);
			global::java.util.Iterator objects = included.iterator();
			while (objects.hasNext())
			{
				object obj = objects.next();
				// Graphs are visited directly, while nodes, connectors and labels visit their
				// owner graph. Edges are counted only when a trial ComputeRoute on a fresh
				// collector succeeds, and objects of any other type are skipped.
				if (obj is TSDGraph)
				{
					counter.VisitGraph((TSDGraph)obj);
				}
				else if (obj is TSDEdge)
				{
					TSDEdge edge = (TSDEdge)obj;
					if (GraphRouteBuilder.ComputeRoute(edge) != null)
					{
						counter.CountEdgeNesting(edge);
					}
				}
				else if (obj is TSDNode)
				{
					counter.VisitGraph((TSDGraph)((TSDNode)obj).getOwnerGraph());
				}
				else if (obj is TSConnector)
				{
					counter.VisitGraph((TSDGraph)((TSConnector)obj).getOwnerGraph());
				}
				else if (obj is TSLabel)
				{
					counter.VisitGraph((TSDGraph)((TSLabel)obj).getOwnerGraph());
				}
			}
			return counter;
		}

		public virtual EdgeRouteCollector GetContext()
		{
			return this.context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Accepts(TSDNode node)
		{
			return IsExcluded((object)node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Accepts(TSConnector connector)
		{
			// Example: a connector absent from excluded passes while ShowConnectors is true;
			// setting ShowConnectors false hides it unless it is in the included set.
			return (IsExcluded((object)connector) && ShowConnectors) || IsIncluded((object)connector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Accepts(TSDEdge edge)
		{
			return (IsExcluded((object)edge) && ShowEdges) || IsIncluded((object)edge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Accepts(TSLabel label)
		{
			return (IsExcluded((object)label) && this.ShowLabels) || IsIncluded((object)label);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Accepts(TSDGraph graph)
		{
			return (IsExcluded((object)graph) && ShowGraphs) || IsIncluded((object)graph);
		}
	}
}
