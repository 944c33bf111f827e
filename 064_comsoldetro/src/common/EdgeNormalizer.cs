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
	/// <summary>
	/// Works on a copy of the owner's graph: adds reverse edges, removes self-loops, merges
	/// parallel edges and drops isolated nodes, then Commit restores them.
	/// </summary>
	[SourceFile(null)]
	public abstract class EdgeNormalizer : GraphProcessor
	{
		internal bool suppressed;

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
		    // Owners of any other kind are stored but not attached.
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
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    TSEdge tSEdge = null;
		    // An edge already visited, or one that already carries a list, has been handled as
		    // part of an earlier group.
		    if ((!tNodeProperties.IsEdgeVisited(edge)) && (tNodeProperties.GetEdgeList(edge).isEmpty()))
		    {
		        tSEdge = this.ResolveEdge(edge);
		        com.soldetro.util.TSDList tSDList = tNodeProperties.GetEdgeList(tSEdge);
		        TSNode tSNode = edge.getSourceNode();
		        TSNode tSNode2 = edge.getTargetNode();
		        java.util.Iterator iterator = tSNode.outEdges().iterator();
		        while (iterator.hasNext())
		        {
		            TSEdge tSEdge2 = (TSEdge)iterator.next();
		            if (tSEdge2 != tSEdge)
		            {
		                if (tSEdge2.getTargetNode() == tSNode2)
		                {
		                    tNodeProperties.SetEdgeVisited(tSEdge2, true);
		                    tSDList.add(tSEdge2);
		                }
		            }
		        }

		        // When both directions count, edges running the other way between the same nodes
		        // join the group too.
		        if (!outEdgesOnly)
		        {
		            iterator = tSNode.inEdges().iterator();
		            while (iterator.hasNext())
		            {
		                TSEdge tSEdge2 = (TSEdge)iterator.next();
		                if (tSEdge2 != tSEdge)
		                {
		                    if (tSEdge2.getSourceNode() == tSNode2)
		                    {
		                        tNodeProperties.SetEdgeVisited(tSEdge2, true);
		                        tSDList.add(tSEdge2);
		                    }
		                }
		            }
		        }
		    }

		    return tSEdge;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveNodes(com.soldetro.util.TSDList nodes)
		{
		    PrinoVan prinoVan = this.GetGraph();
		    java.util.Iterator iterator = nodes.iterator();
		    while (iterator.hasNext())
		    {
		        prinoVan.remove((TSNode)iterator.next());
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveEdges(java.util.List edges)
		{
		    PrinoVan prinoVan = this.GetGraph();
		    java.util.Iterator iterator = edges.iterator();
		    while (iterator.hasNext())
		    {
		        prinoVan.remove((TSEdge)iterator.next());
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void OnEdgesCollected(TSEdge edge, java.util.List parallelEdges)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void MergeEdge(TSEdge edge1, TSEdge edge2)
		{
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    tNodeProperties.SetEdgeSelected(edge1, true);
		    tNodeProperties.SetEdgeAlternate(edge1, tNodeProperties.GetEdgeAlternate(edge2));
		    tNodeProperties.SetEdgeMarked(edge1, false);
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
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    // Fails with an invalid cast unless the owner is an AbstractGraphObject.
		    PrinoVan ownerTreeGraph = ((AbstractGraphObject)GetOwner()).GetGraph();
		    PrinoVan prinoVan = new PrinoVan();
		    tNodeProperties.GetEntries().add(ownerTreeGraph);
		    java.util.Iterator iterator = ownerTreeGraph.nodes().iterator();
		    // Node names are copied only at debug level 3, to make the copy readable when
		    // debugging.
		    int copyNames = com.soldetro.util.TSSystem.isDebugLevelOn(3) ? 1 : 0;
		    while (iterator.hasNext())
		    {
		        TSNode tSNode = (TSNode)iterator.next();
		        TSNode tSNode2 = prinoVan.addNode();
		        if (copyNames != 0)
		        {
		            tSNode2.setName(tSNode.getName());
		        }

		        // Two-way mapping: copy to original through the alternate, and original to copy
		        // through the reference.
		        tNodeProperties.SetNodeAlternate(tSNode2, tSNode);
		        tNodeProperties.SetNodeReference(tSNode, tSNode2);
		    }

		    iterator = ownerTreeGraph.edges().iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge tSEdge = (TSEdge)iterator.next();
		        TSNode tSNode = tSEdge.getSourceNode();
		        TSNode tSNode2 = tSEdge.getTargetNode();
		        // Edges are copied after all nodes so every endpoint already has a reference.
		        TSEdge edge = prinoVan.addEdge(tNodeProperties.GetNodeReference(tSNode), tNodeProperties.GetNodeReference(tSNode2));
		        tNodeProperties.SetEdgeAlternate(edge, tSEdge);
		        tNodeProperties.SetEdgeReference(tSEdge, edge);
		    }

		    tNodeProperties.SetGraph(ownerTreeGraph);
		    ((GraphAlgorithmData)tNodeProperties).Initialize(prinoVan);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
		    com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
		    base.Begin();
		    this.context = this.CreateContext();
		    ((GraphAlgorithmData)this.GetContext()).Attach(this);
		    ((GraphAlgorithmData)this.GetContext()).Initialize(((GraphAlgorithmData)this.GetOwner()).GetGraph());
		    // Initialize runs first so the context holds the owner's graph; CopyGraph then
		    // replaces it with the copy.
		    this.GetContext().SetGraph(this.GetContext().GetGraph());
		    // When suppressed, the owner's graph is used directly and is modified in place.
		    if (!this.IsFlagSet())
		    {
		        this.CopyGraph();
		    }
		}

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
		    // Reverse edges are added before merging so that each pair of connected nodes ends up
		    // as one undirected group.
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
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    // A snapshot is needed because new edges are added while iterating.
		    com.soldetro.util.TSArrayList tSArrayList = new com.soldetro.util.TSArrayList((java.util.Collection)(this.GetGraph().edges()));
		    java.util.Iterator iterator = ((java.util.List)tSArrayList).iterator();
		    while (true)
		    {
		        if (!(iterator.hasNext()))
		        {
		            break;
		        }

		        TSEdge tSEdge = (TSEdge)iterator.next();
		        // Self-loops get no reverse; marked edges are skipped.
		        if (tSEdge.getSourceNode() != tSEdge.getTargetNode())
		        {
		            if (!(tNodeProperties.IsEdgeMarked(tSEdge)))
		            {
		                TSEdge tSEdge2 = this.GetGraph().addEdge(tSEdge.getTargetNode(), tSEdge.getSourceNode());
		                this.MergeEdge(tSEdge2, tSEdge);
		            }
		        }
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RemoveSelfLoops()
		{
		    PrinoVan prinoVan = this.GetGraph();
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    java.util.Iterator iterator = prinoVan.edges().iterator();
		    // Each self-loop is stored on its node so RestoreGraph can reinsert it.
		    com.soldetro.util.TSDList tSDList = new com.soldetro.util.TSDList();
		    while (iterator.hasNext())
		    {
		        TSEdge tSEdge = (TSEdge)iterator.next();
		        if (tSEdge.getSourceNode() == tSEdge.getTargetNode())
		        {
		            com.soldetro.util.TSDList tSDList2 = tNodeProperties.GetNodeList(tSEdge.getSourceNode());
		            tSDList2.add(tSEdge);
		            tSDList.add(tSEdge);
		        }
		    }

		    // Removal runs after the scan so the edge list is not changed while it is iterated.
		    this.RemoveEdges((java.util.List)tSDList);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void MergeParallelEdges()
		{
		    PrinoVan prinoVan = GetGraph();
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    com.soldetro.util.TSArrayList tSArrayList = new com.soldetro.util.TSArrayList((java.util.Collection)(prinoVan.edges()));
		    com.soldetro.util.TSArrayList.InitializeStatics();
		    com.soldetro.util.TSArrayList tSArrayList2 = new com.soldetro.util.TSArrayList(tSArrayList.size());
		    java.util.Iterator iterator = tSArrayList.iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge tSEdge = (TSEdge)iterator.next();
		        // With reversing on, only out-edges count; otherwise in-edges from the target are
		        // gathered too.
		        TSEdge tSEdge2 = this.CollectParallelEdges(tSEdge, ShouldReverse());
		        if (tSEdge2 != null)
		        {
		            com.soldetro.util.TSDList tSDList = GetContext().GetEdgeList(tSEdge2);
		            OnEdgesCollected(tSEdge2, (java.util.List)tSDList);
		            tSArrayList2.addAll((java.util.Collection)tSDList);
		        }
		    }

		    this.RemoveEdges((java.util.List)tSArrayList2);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RemoveIsolatedNodes()
		{
		    PrinoVan prinoVan = this.GetGraph();
		    DisconnectedGraphData tNodeProperties = this.GetContext();
		    java.util.Iterator iterator = prinoVan.nodes().iterator();
		    // Stored in the context so RestoreGraph can reinsert them.
		    com.soldetro.util.TSDList tSDList = tNodeProperties.GetDisconnectedNodes();
		    while (iterator.hasNext())
		    {
		        TSNode tSNode = (TSNode)iterator.next();
		        // Checked after self-loops and parallel edges are gone, so a node whose only edge
		        // was a self-loop counts as isolated.
		        if (tSNode.degree() == 0)
		        {
		            tSDList.add(tSNode);
		        }
		    }

		    this.RemoveNodes(tSDList);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void RestoreGraph()
		{
		    PrinoVan prinoVan = GetGraph();
		    DisconnectedGraphData tNodeProperties = GetContext();
		    // Restore runs in reverse order: nodes first, so self-loops and parallel edges have
		    // endpoints to attach to.
		    java.util.Iterator iterator = tNodeProperties.GetDisconnectedNodes().iterator();
		    while (iterator.hasNext())
		    {
		        prinoVan.insert((TSNode)iterator.next());
		    }

		    iterator = prinoVan.nodes().iterator();
		    while (iterator.hasNext())
		    {
		        TSNode tSNode = (TSNode)iterator.next();
		        java.util.Iterator iterator2 = tNodeProperties.GetNodeList(tSNode).iterator();
		        while (iterator2.hasNext())
		        {
		            prinoVan.insert((TSEdge)iterator2.next());
		        }
		    }

		    // Parallel edges are gathered into a separate list first because inserting them while
		    // iterating the graph's edges would alter that iteration.
		    ObjectLinkedList parallelEdges = new ObjectLinkedList();
		    iterator = prinoVan.edges().iterator();
		    while (iterator.hasNext())
		    {
		        ((java.util.List)parallelEdges).addAll((java.util.Collection)tNodeProperties.GetEdgeList((TSEdge)iterator.next()));
		    }

		    iterator = ((java.util.List)parallelEdges).iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge tSEdge = (TSEdge)iterator.next();
		        this.OnEdgeRemoved(tSEdge);
		        prinoVan.insert(tSEdge);
		    }

		    com.soldetro.util.TSArrayList.InitializeStatics();
		    // Last, the helper reverse edges marked selected are removed, using a snapshot since
		    // edges are removed during the loop.
		    com.soldetro.util.TSArrayList tSArrayList = new com.soldetro.util.TSArrayList((java.util.Collection)(prinoVan.edges()));
		    iterator = ((java.util.List)tSArrayList).iterator();
		    while (iterator.hasNext())
		    {
		        TSEdge tSEdge = (TSEdge)iterator.next();
		        if (tNodeProperties.IsEdgeSelected(tSEdge))
		        {
		            prinoVan.remove(tSEdge);
		        }
		    }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static TSEdge FindEdge(TSNode firstNode, TSNode secondNode)
		{
		    TSEdge tSEdge = null;
		    java.util.Iterator iterator = firstNode.outEdges().iterator();
		    while ((tSEdge == null) && (iterator.hasNext()))
		    {
		        TSEdge tSEdge2 = (TSEdge)iterator.next();
		        if (tSEdge2.getTargetNode() == secondNode)
		        {
		            tSEdge = tSEdge2;
		        }
		    }

		    return tSEdge;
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
		    // Puts the context back on its second graph and clears it; any failure here is
		    // swallowed so cleanup never aborts Run.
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
