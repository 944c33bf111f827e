/*
 * Iterative depth-first search over a graph that records, in a GraphLabelMap, each node's preorder
 * number, finish number and tree parent, and tags each followed edge with a small code for where
 * it led. Begin caches the SearchContext owner and the label-map parent owner and resets both
 * counters to 1, so 0 in the map means a node is not yet reached or not yet finished. Compute
 * picks the start nodes and calls Search for each one still unnumbered. Subclasses hook in through
 * OnPreVisit, OnPostVisit and OnEdge. The context's marked, undirected and edge-flag settings
 * decide which edges are followed.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	public class DepthFirstSearch : GraphProcessor {

		private SearchContext context;
		private GraphLabelMap labels;
		private com.soldetro.graph.PrinoVan graph;
		private int preorderCounter;
		private int postorderCounter;
		private IDeque stack;
		/// <summary>
		/// Holds a saved edge iterator per node, so a node left on the stack resumes from its next
		/// edge when it returns to the top.
		/// </summary>
		private global::java.util.Map edgeIterators;
		/// <summary>
		/// Hook for an edge that reaches a node already started but not finished; it does nothing
		/// here.
		/// </summary>
		protected internal virtual void OnEdge(com.soldetro.graph.TSEdge tse, com.soldetro.graph.TSNode tsn) {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void OnPreVisit(com.soldetro.graph.TSNode tsn) {
			labels.GetNodeList().add(tsn);
			labels.SetNodeIndex(tsn, preorderCounter);
			preorderCounter++;
		}
		
		/// <summary>
		/// Reached only for edges not yet coded. Code 1 means the far node is unnumbered, so it
		/// gets this node as parent and is pushed; the next loop turn pre-visits it at once, so no
		/// node is pushed twice. Code 3 means the far node is numbered but not finished. Code 2
		/// means it is finished and has a larger preorder number than this node. Code 4 means it is
		/// finished and has a smaller or equal one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VisitEdge(com.soldetro.graph.TSEdge edge, TSNode node) {
			TSNode tsNode = edge.getOtherNode(node);
			if (labels.GetNodeIndex(tsNode) == 0) {
				labels.SetEdgeWeight(edge, 1);
				labels.SetNodeParent(tsNode, node);
				this.stack.addLast(tsNode);
			} else if (labels.GetNodeOrder(tsNode) == 0) {
				labels.SetEdgeWeight(edge, 3);
				this.OnEdge(edge, node);
			} else if (labels.GetNodeIndex(node) < labels.GetNodeIndex(tsNode)) {
				labels.SetEdgeWeight(edge, 2);
			} else {
				labels.SetEdgeWeight(edge, 4);
			}
		}
		
		/// <summary>
		/// Finished nodes are appended to the map's edge list, which holds nodes here, so that list
		/// is in finish order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void OnPostVisit(com.soldetro.graph.TSNode tsn) {
			labels.GetEdgeList().add(tsn);
			labels.SetNodeOrder(tsn, postorderCounter);
			postorderCounter++;
		}
		
		/// <summary>
		/// Only the top of the stack moves forward, by one edge per loop turn. A node met without a
		/// saved iterator is pre-visited and gets an iterator over both its out-edges and its
		/// in-edges. Once its edges run out it is finished and popped. The stack and the iterator
		/// map are cleared first, so each call builds one tree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Search(com.soldetro.graph.TSNode start) {
			((global::java.util.List) this.stack).clear();
			this.edgeIterators.clear();
			this.stack.addLast(start);

			while (!((global::java.util.List) this.stack).isEmpty()) {
				TSNode tsNode = (TSNode) this.stack.getLast();
				global::java.util.Iterator iterator = (global::java.util.Iterator) this.edgeIterators.get(tsNode);
				if (iterator == null) {
					this.OnPreVisit(tsNode);
					iterator = tsNode.outAndInEdgeIterator();
					this.edgeIterators.put(tsNode, iterator);
				}
				if (iterator.hasNext()) {
					com.soldetro.graph.TSEdge tSEdge = (TSEdge) iterator.next();
					// An edge is followed from its source when unmarked, from its target when
					// marked, or either way when the context is undirected or the edge's flag is
					// set. Because in-edges and out-edges are both listed, the weight-0 check
					// keeps an edge from being coded twice.
					if (tSEdge.getSourceNode() == tsNode && !this.context.IsMarked() || (tSEdge.getTargetNode() == tsNode && this.context.IsMarked() || (this.context.IsUndirected() || this.context.GetEdgeFlag(tSEdge)))) {
						if (this.labels.GetEdgeWeight(tSEdge) == 0) {
							this.VisitEdge(tSEdge, tsNode);
						}
					}
				} else {
					this.OnPostVisit(tsNode);
					this.stack.removeLast();
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DepthFirstSearch()
		{
			this.stack = new ObjectLinkedList();
		}
		
		/// <summary>
		/// Returns 1 without an owner and 3 without a parent owner. Returns 5 when a start node is
		/// set but belongs to another graph or is not owned, and 0 otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int i = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			if (owner == null) {
				i = 1;
			} else if (parentOwner == null) {
				i = 3;
			} else {
				com.soldetro.graph.TSNode tSNode = ((SearchContext) owner).GetStartNode();
				if (tSNode != null && (tSNode.getOwnerGraph() != ((SearchContext) owner).GetGraph() || !tSNode.isOwned())) {
					i = 5;
				}
			}
			return i;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			GraphLabelMap labelMap = (GraphLabelMap) GetParentOwner();
			labelMap.Clear2();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
			this.context = (SearchContext) GetOwner();
			this.labels = (GraphLabelMap) GetParentOwner();
			this.graph = this.context.GetGraph();
			this.edgeIterators = new com.soldetro.util.TSHashMap(this.graph.numberOfNodes());
			this.preorderCounter = 1;
			this.postorderCounter = 1;
		}
		
		/// <summary>
		/// Roots come from the start node alone if one is set, else from the context path, else
		/// from all nodes. A root already numbered by an earlier tree is skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			global::java.util.List list = this.graph.nodes();
			if (this.context.GetStartNode() != null) {
				list = CollectionUtil.CreateSingletonList(this.context.GetStartNode());
			} else if (this.context.GetPath() != null) {
				list = this.context.GetPath();
			}
			global::java.util.Iterator iterator = list.iterator();
			while (true) {
				if (!iterator.hasNext()) {
					break;
				}
				TSNode tsNode = (TSNode) iterator.next();
				if (this.labels.GetNodeIndex(tsNode) == 0) {
					this.Search(tsNode);
				}
			}
			return 0;
		}

		protected internal override void Finish() {
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int GetPreorderNumber(com.soldetro.graph.TSNode tsn)
		{
			return this.labels.GetNodeIndex(tsn);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSNode GetParentNode(TSNode tsn) {
			return this.labels.GetNodeParent(tsn);
		}
		
		/// <summary>
		/// Drops the saved iterators before the base validation runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		protected internal override void Validate()
		{
			if (this.edgeIterators != null) {
				this.edgeIterators.clear();
			}
			base.Validate();
		}
	}
}
