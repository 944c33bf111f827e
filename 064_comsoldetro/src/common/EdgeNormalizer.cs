/*
 * Simplifies the owner's graph for a layout step and restores it afterwards. By default a reverse
 * edge is first added for each non-loop edge, then self-loops are removed, parallel edges are
 * merged into a representative, and edgeless nodes are detached. What is removed is remembered in
 * a DisconnectedGraphData context: self-loops per node, merged edges under their representative,
 * isolated nodes in a list, and added edges by their selected flag. The context exists only from
 * Begin to Cleanup; in Run's order, Apply simplifies, Commit restores and Cleanup drops the
 * context. CreateContext returns null here, so subclasses must override it.
 */
using System;
using com.soldetro.graph;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.common

{
	[SourceFile(null)]
	public abstract class EdgeNormalizer : GraphProcessor
	{
		/// <summary>
		/// When true, Begin does not call CopyGraph; it is read through IsSuppressed and IsFlagSet.
		/// </summary>
		internal bool suppressed;

		/// <summary>
		/// Per-run state, created by CreateContext in Begin and reset to null in Cleanup; every
		/// method that calls GetContext needs a run to be in progress.
		/// </summary>
		private DisconnectedGraphData context;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal EdgeNormalizer()
		{
		    this.SetSuppressed(false);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetOwner(AlgorithmData pEdgeLayout)
		{
		    base.SetOwner(pEdgeLayout);
		    if (pEdgeLayout is GraphAlgorithmData)
		    {
		        ((GraphAlgorithmData)pEdgeLayout).Attach(this);
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void SetParentOwner(AlgorithmData pNodeLayout)
		{
		    base.SetParentOwner(pNodeLayout);
		    if (pNodeLayout is GraphAlgorithmData)
		    {
		        ((GraphAlgorithmData)pNodeLayout).Attach(this);
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void OnEdgeRemoved(TSEdge edge)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual TSEdge CollectParallelEdges(TSEdge edge, bool outEdgesOnly)
		{
		    DisconnectedGraphData graphData = this.GetContext();
		    TSEdge representative = null;
		    if ((!graphData.IsEdgeVisited(edge)) && (graphData.GetEdgeList(edge).isEmpty()))
		    {
		        representative = this.ResolveEdge(edge);
		        com.soldetro.util.TSDList group = graphData.GetEdgeList(representative);
		        TSNode source = edge.getSourceNode();
		        TSNode target = edge.getTargetNode();
		        java.util.Iterator iterator = source.outEdges().iterator();
		        while (iterator.hasNext())
		        {
		            TSEdge other = (TSEdge)iterator.next();
		            // The representative is skipped rather than edge, so when ResolveEdge picks a
		            // different edge, edge itself can land in the group.
		            if (other != representative)
		            {
		                if (other.getTargetNode() == target)
		                {
		                    graphData.SetEdgeVisited(other, true);
		                    group.add(other);
		                }
		            }
		        }

		        // Unless outEdgesOnly is set, edges running from the target back to the source
		        // join too. With e1 and e2 from a to b and e3 from b to a, a call on e1 groups
		        // [e2] when outEdgesOnly is true and [e2, e3] when it is false; after that, calls
		        // on the grouped edges return null.
		        if (!outEdgesOnly)
		        {
		            iterator = source.inEdges().iterator();
		            while (iterator.hasNext())
		            {
		                TSEdge other = (TSEdge)iterator.next();
		                if (other != representative)
		                {
		                    if (other.getSourceNode() == target)
		                    {
		                        graphData.SetEdgeVisited(other, true);
		                        group.add(other);
		                    }
		                }
		            }
		        }
		    }

		    return representative;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveNodes(com.soldetro.util.TSDList nodes)
		{
		    PrinoVan graph = this.GetGraph();
		    java.util.Iterator iterator = nodes.iterator();
		    while (iterator.hasNext())
		    {
		        graph.remove((TSNode)iterator.next());
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveEdges(java.util.List edges)
		{
		    PrinoVan graph = this.GetGraph();
		    java.util.Iterator iterator = edges.iterator();
		    while (iterator.hasNext())
		    {
		        graph.remove((TSEdge)iterator.next());
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void OnEdgesCollected(TSEdge edge, java.util.List parallelEdges)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void MergeEdge(TSEdge edge1, TSEdge edge2)
		{
		    DisconnectedGraphData graphData = this.GetContext();
		    graphData.SetEdgeSelected(edge1, true);
		    graphData.SetEdgeAlternate(edge1, graphData.GetEdgeAlternate(edge2));
		    graphData.SetEdgeMarked(edge1, false);
		}

		public virtual void SetSuppressed(bool back)
		{
		    suppressed = back;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void ApplyProcessing()
		{
		    this.ProcessEdges();
		}

		internal virtual TSEdge ResolveEdge(TSEdge edge)
		{
		    return edge;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void ApplyResult()
		{
		    this.RestoreGraph();
		}

		/// <summary>
		/// Returns null here, yet Begin immediately casts and uses the result, so a subclass must
		/// return a real context.
		/// </summary>
		internal virtual DisconnectedGraphData CreateContext()
		{
		    return null;
		}

		internal virtual bool IsSuppressed()
		{
		    return suppressed;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void CopyGraph()
		{
		    DisconnectedGraphData graphData = this.GetContext();
		    PrinoVan ownerTreeGraph = ((AbstractGraphObject)GetOwner()).GetGraph();
		    PrinoVan graphCopy = new PrinoVan();
		    graphData.GetEntries().add(ownerTreeGraph);
		    java.util.Iterator iterator = ownerTreeGraph.nodes().iterator();
		    // Node names are copied only when debug level 3 is on; otherwise the copied nodes are
		    // unnamed.
		    int copyNames = com.soldetro.util.TSSystem.isDebugLevelOn(3) ? 1 : 0;
		    while (iterator.hasNext())
		    {
		        TSNode original = (TSNode)iterator.next();
		        TSNode copy = graphCopy.addNode();
		        if (copyNames != 0)
		        {
		            copy.setName(original.getName());
		        }

		        graphData.SetNodeAlternate(copy, original);
		        graphData.SetNodeReference(original, copy);
		    }

		    iterator = ownerTreeGraph.edges().iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge originalEdge = (TSEdge)iterator.next();
		        TSNode source = originalEdge.getSourceNode();
		        TSNode target = originalEdge.getTargetNode();
		        TSEdge copyEdge = graphCopy.addEdge(graphData.GetNodeReference(source), graphData.GetNodeReference(target));
		        graphData.SetEdgeAlternate(copyEdge, originalEdge);
		        graphData.SetEdgeReference(originalEdge, copyEdge);
		    }

		    graphData.SetGraph(ownerTreeGraph);
		    ((GraphAlgorithmData)graphData).Initialize(graphCopy);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
		    com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
		    base.Begin();
		    this.context = this.CreateContext();
		    ((GraphAlgorithmData)this.GetContext()).Attach(this);
		    ((GraphAlgorithmData)this.GetContext()).Initialize(((GraphAlgorithmData)this.GetOwner()).GetGraph());
		    this.GetContext().SetGraph(this.GetContext().GetGraph());
		    if (!this.IsFlagSet())
		    {
		        this.CopyGraph();
		    }
		}

		/// <summary>
		/// Default true. It decides whether AddReverseEdges runs and is also the outEdgesOnly flag
		/// that MergeParallelEdges passes, so when reverse edges are added, only same-direction
		/// edges are grouped.
		/// </summary>
		internal virtual bool ShouldReverse()
		{
		    return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual PrinoVan GetGraph()
		{
		    return this.GetContext().GetGraph();
		}

		internal virtual DisconnectedGraphData GetContext()
		{
		    return context;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual bool IsFlagSet()
		{
		    return IsSuppressed();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void ProcessEdges()
		{
		    if (ShouldReverse())
		    {
		        AddReverseEdges();
		    }

		    this.RemoveSelfLoops();
		    this.MergeParallelEdges();
		    this.RemoveIsolatedNodes();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void AddReverseEdges()
		{
		    DisconnectedGraphData graphData = this.GetContext();
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    // A snapshot is iterated because edges are added inside the loop, so the reverse edges
		    // made here are not visited again.
		    com.soldetro.util.TSArrayList snapshot = new com.soldetro.util.TSArrayList((java.util.Collection)(this.GetGraph().edges()));
		    java.util.Iterator iterator = ((java.util.List)snapshot).iterator();
		    while (true)
		    {
		        if (!(iterator.hasNext()))
		        {
		            break;
		        }

		        TSEdge edge = (TSEdge)iterator.next();
		        if (edge.getSourceNode() != edge.getTargetNode())
		        {
		            if (!(graphData.IsEdgeMarked(edge)))
		            {
		                TSEdge reverse = this.GetGraph().addEdge(edge.getTargetNode(), edge.getSourceNode());
		                this.MergeEdge(reverse, edge);
		            }
		        }
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RemoveSelfLoops()
		{
		    PrinoVan graph = this.GetGraph();
		    DisconnectedGraphData graphData = this.GetContext();
		    java.util.Iterator iterator = graph.edges().iterator();
		    com.soldetro.util.TSDList selfLoops = new com.soldetro.util.TSDList();
		    while (iterator.hasNext())
		    {
		        TSEdge edge = (TSEdge)iterator.next();
		        if (edge.getSourceNode() == edge.getTargetNode())
		        {
		            com.soldetro.util.TSDList nodeLoops = graphData.GetNodeList(edge.getSourceNode());
		            nodeLoops.add(edge);
		            selfLoops.add(edge);
		        }
		    }

		    this.RemoveEdges((java.util.List)selfLoops);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void MergeParallelEdges()
		{
		    PrinoVan graph = GetGraph();
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    com.soldetro.util.TSArrayList snapshot = new com.soldetro.util.TSArrayList((java.util.Collection)(graph.edges()));
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    com.soldetro.util.TSArrayList merged = new com.soldetro.util.TSArrayList(snapshot.size());
		    java.util.Iterator iterator = snapshot.iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge edge = (TSEdge)iterator.next();
		        TSEdge representative = this.CollectParallelEdges(edge, ShouldReverse());
		        if (representative != null)
		        {
		            com.soldetro.util.TSDList group = GetContext().GetEdgeList(representative);
		            OnEdgesCollected(representative, (java.util.List)group);
		            merged.addAll((java.util.Collection)group);
		        }
		    }

		    this.RemoveEdges((java.util.List)merged);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RemoveIsolatedNodes()
		{
		    PrinoVan graph = this.GetGraph();
		    DisconnectedGraphData graphData = this.GetContext();
		    java.util.Iterator iterator = graph.nodes().iterator();
		    com.soldetro.util.TSDList isolated = graphData.GetDisconnectedNodes();
		    while (iterator.hasNext())
		    {
		        TSNode node = (TSNode)iterator.next();
		        if (node.degree() == 0)
		        {
		            isolated.add(node);
		        }
		    }

		    this.RemoveNodes(isolated);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RestoreGraph()
		{
		    PrinoVan graph = GetGraph();
		    DisconnectedGraphData graphData = GetContext();
		    java.util.Iterator iterator = graphData.GetDisconnectedNodes().iterator();
		    while (iterator.hasNext())
		    {
		        graph.insert((TSNode)iterator.next());
		    }

		    iterator = graph.nodes().iterator();
		    while (iterator.hasNext())
		    {
		        TSNode node = (TSNode)iterator.next();
		        java.util.Iterator iterator2 = graphData.GetNodeList(node).iterator();
		        while (iterator2.hasNext())
		        {
		            graph.insert((TSEdge)iterator2.next());
		        }
		    }

		    ObjectLinkedList parallelEdges = new ObjectLinkedList();
		    // The groups are gathered into a separate list first so that inserting edges does not
		    // change the edge collection under iteration.
		    iterator = graph.edges().iterator();
		    while (iterator.hasNext())
		    {
		        ((java.util.List)parallelEdges).addAll((java.util.Collection)graphData.GetEdgeList((TSEdge)iterator.next()));
		    }

		    iterator = ((java.util.List)parallelEdges).iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge edge = (TSEdge)iterator.next();
		        this.OnEdgeRemoved(edge);
		        graph.insert(edge);
		    }

		    com.soldetro.util.TSArrayList.InitializeStatics();
		    com.soldetro.util.TSArrayList snapshot = new com.soldetro.util.TSArrayList((java.util.Collection)(graph.edges()));
		    iterator = ((java.util.List)snapshot).iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge edge = (TSEdge)iterator.next();
		        if (graphData.IsEdgeSelected(edge))
		        {
		            graph.remove(edge);
		        }
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static TSEdge FindEdge(TSNode firstNode, TSNode secondNode)
		{
		    TSEdge found = null;
		    java.util.Iterator iterator = firstNode.outEdges().iterator();
		    while ((found == null) && (iterator.hasNext()))
		    {
		        TSEdge candidate = (TSEdge)iterator.next();
		        if (candidate.getTargetNode() == secondNode)
		        {
		            found = candidate;
		        }
		    }

		    return found;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Commit()
		{
		    this.ApplyResult();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Cleanup()
		{
		    try
		    {
		        ((GraphAlgorithmData)this.GetContext()).Initialize(this.GetContext().GetGraph2());
		        this.GetContext().Clear();
		        context = null;
		    }
		    catch (System.Exception ex)
		    {
		        ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.Unused);
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Apply()
		{
			this.ApplyProcessing();
		}
	}
}
