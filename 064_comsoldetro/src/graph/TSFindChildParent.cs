/*
 * Collects the nodes and edges reachable from a start node by following out-edges, in-edges or
 * both, either down to a given depth or without limit. The constructor fixes the direction, the
 * depth and the caller's result lists. run calls emptyInformation, initialize and algorithmBody in
 * that order. While it runs, the traversal sets visited on nodes and marked on edges on the graph
 * objects themselves, and algorithmBody clears those flags on the collected objects afterwards.
 * The start node is removed from the node result.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph
{
  [SourceFile(null)]
  public class TSFindChildParent : Object
  {
    protected internal bool findChildren;
    protected internal bool findEdges;
    protected internal bool findNodes;
    protected internal bool findParents;
    protected internal List newEdgeList;
    protected internal List newNodeList;
    /// <summary>
    /// Depth counts edge hops from the start node. FIND_DEPTH_ALL (-2) means no limit, and any
    /// other negative value collects nothing, because find returns before collecting.
    /// </summary>
    protected internal long origTraversalDepth;
    protected internal TSNode startNode;
    protected internal bool traverseIntergraph;
    public const int FIND_CHILDREN = 1;
    public const int FIND_PARENTS = 2;
    public const int FIND_NEIGHBORS = 3;
    public const int FIND_DEPTH_ALL = -2;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSFindChildParent(
      TSNode startNode,
      List newNodeList,
      List newEdgeList,
      long traversalDepth,
      int childOrParent,
      bool intergraph)
    {
      int num = intergraph ? 1 : 0;
      this.startNode = startNode;
      this.traverseIntergraph = num != 0;
      this.origTraversalDepth = traversalDepth;
      this.findNodes = newNodeList != null;
      this.findEdges = newEdgeList != null;
      if (newNodeList != null)
        this.newNodeList = newNodeList;
      else
        this.newNodeList = (List) null;
      if (newEdgeList != null)
        this.newEdgeList = newEdgeList;
      else
        this.newEdgeList = (List) null;
      // Any value other than 1, 2 or 3 turns off both directions, so only the start node is
      // collected, and algorithmBody then removes it, leaving an empty result.
      switch (childOrParent)
      {
        case 1:
          this.findChildren = true;
          this.findParents = false;
          break;
        case 2:
          this.findChildren = false;
          this.findParents = true;
          break;
        case 3:
          this.findChildren = true;
          this.findParents = true;
          break;
        default:
          this.findChildren = false;
          this.findParents = false;
          break;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void run()
    {
      this.emptyInformation();
      this.initialize();
      this.algorithmBody();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void algorithmBody()
    {
      this.find((TSEdge) null, this.startNode, this.origTraversalDepth);
      // The first find call always collects the start node, so it is taken out here; the result
      // then holds only nodes reached through edges.
      if (this.hasVisitedNode(this.startNode))
      {
        this.startNode.setVisited(false);
        this.newNodeList.remove((object) this.startNode);
      }
      // Clearing the visited flags lets a later traversal rely on them again.
      Iterator iterator = this.newNodeList.iterator();
      while (iterator.hasNext())
        ((TSNode) iterator.next()).setVisited(false);
      if (this.newEdgeList == null)
        return;
      Iterator iterator1 = this.newEdgeList.iterator();
      while (iterator1.hasNext())
        ((PrinoVanObject) iterator1.next()).setMarked(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void collectEdge(TSEdge newEdge)
    {
      if (this.newEdgeList == null || newEdge == null || newEdge.isMarked())
        return;
      this.newEdgeList.add((object) newEdge);
      newEdge.setMarked(true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void collectNode(TSNode newNode)
    {
      newNode.setVisited(true);
      this.newNodeList.add((object) newNode);
    }

    public virtual void emptyInformation()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void find(TSEdge e, TSNode n, long traversalDepth)
    {
      // Worked example with depth 1: the start node is collected and depth drops to 0. Each
      // neighbor is then entered with 0, collected, and its depth drops to -1, so the walk stops
      // there. The result is the start node plus its direct neighbors.
      if (traversalDepth >= 0L || traversalDepth == -2L)
      {
        if (!this.hasVisitedNode(n))
          this.collectNode(n);
        // This runs for every entry, including the first call, where e is null; collectEdge skips
        // null edges and edges that are already marked, so no edge is listed twice.
        this.collectEdge(e);
        if (traversalDepth != -2L)
          traversalDepth = traversalDepth - 1L;
      }
      if (traversalDepth < 0L && traversalDepth != -2L)
        return;
      if (this.findChildren)
      {
        Iterator iterator = n.outEdges().iterator();
        while (iterator.hasNext())
          this.followEdgeIfNecessary((TSEdge) iterator.next(), true, traversalDepth);
      }
      if (this.findParents)
      {
        Iterator iterator = n.inEdges().iterator();
        while (iterator.hasNext())
          this.followEdgeIfNecessary((TSEdge) iterator.next(), false, traversalDepth);
      }
      if (!this.traverseIntergraph)
        return;
      // Intergraph edges come from the start node's manager, not from n's. Every such edge is
      // scanned on each call, and only those whose matching end is n are followed.
      PrinoVanManager ownerGraphManager = this.startNode.getOwnerGraphManager();
      if (ownerGraphManager == null)
        return;
      if (ownerGraphManager.queryIntergraph() == null)
        return;
      Iterator iterator1 = ownerGraphManager.intergraphEdges().iterator();
      while (iterator1.hasNext())
      {
        TSEdge edge = (TSEdge) iterator1.next();
        if (this.findChildren && edge.getSourceNode() == n)
          this.followEdgeIfNecessary(edge, true, traversalDepth);
        if (this.findParents && edge.getTargetNode() == n)
          this.followEdgeIfNecessary(edge, false, traversalDepth);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void followEdgeIfNecessary(
      TSEdge e,
      bool childEdge,
      long traversalDepth)
    {
      int num = childEdge ? 1 : 0;
      TSNode o;
      if (num != 0)
        o = e.getTargetNode();
      else
        o = e.getSourceNode();
      // An edge that is not viewable is followed only when it belongs to the same graph as the
      // node it leads to.
      if (!e.isViewable() && e.getOwnerGraph() != o.getOwnerGraph())
        return;
      // In unlimited mode a visited node is not entered again, which stops cycles. With a finite
      // depth the node is re-entered, because the shrinking depth ends the recursion and a larger
      // remaining depth can reach further nodes; hasVisitedNode in find still prevents collecting
      // it twice.
      if (this.hasVisitedNode(o) && traversalDepth == -2L)
        this.collectEdge(e);
      else
        this.find(e, o, traversalDepth);
    }

    /// <summary>
    /// A null node counts as not visited.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual bool hasVisitedNode(TSNode n) => n != null && n.isVisited();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void initialize()
    {
      if (!this.findNodes)
        this.newNodeList = (List) new TSDList();
      // Lists passed by the caller are cleared as well, so their earlier contents are lost.
      // Without a caller's list, a fresh TSDList is created and the results are read through the
      // fields.
      this.newNodeList.clear();
      if (!this.findEdges)
        this.newEdgeList = (List) new TSDList();
      this.newEdgeList.clear();
    }
  }
}
