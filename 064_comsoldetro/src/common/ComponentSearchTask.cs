/*
 * Splits a graph into numbered node groups with two depth-first passes, then gathers for each
 * group the edges that stay inside it. Prepare empties the group lists kept by the ComponentGroups
 * parent owner and sets every node's group index to 0. Compute runs a plain DepthFirstSearch to
 * get a finish-order node list, then runs the nested collector over a copy of that list with the
 * marked flag set, so it follows edges into each node. Finish walks the recorded groups and builds
 * the matching edge lists. The owner must be a DefaultGraphState and the parent owner a
 * ComponentGroups, because both are cast without checks.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using IKVM.Attributes;

namespace com.soldetro.common {
	[SourceFile(null)]
	public class ComponentSearchTask : GraphProcessor {

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComponentSearchTask() {
		}
		
		/// <summary>
		/// Returns 1 when there is no owner, 3 when there is an owner but no parent owner, and 0
		/// when both are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			int i;
			if (owner == null) {
				i = 1;
			} else if (parentOwner == null) {
				i = 3;
			} else {
				i = 0;
			}
			return i;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			// Group index 0 marks a node the collector has not reached, because the collector
			// numbers groups from 1.
			ComponentGroups groups = (ComponentGroups) GetParentOwner();
			PrinoVan prinoVan = groups.GetGraph();
			groups.GetComponents().clear();
			groups.GetEdgeComponents().clear();
			if (prinoVan != null) {
				global::java.util.Iterator iterator = prinoVan.nodes().iterator();
				while (true) {
					if (!iterator.hasNext()) {
						break;
					}
					groups.SetComponentIndex((TSNode) iterator.next(), 0);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			DefaultGraphState state = (DefaultGraphState) GetOwner();
			ComponentGroups groups = (ComponentGroups) GetParentOwner();
			DepthFirstSearch search = new DepthFirstSearch();
			SearchContext context = new SearchContext(state.GetGraph());
			// A fresh label map sized to the node and edge counts. The first search fills its
			// finish-order list, read through GetEdgeList, which holds nodes here. The same map is
			// then handed to the collector.
			GraphLabelMap labels = new GraphLabelMap(state.GetGraph().numberOfNodes(), state.GetGraph().numberOfEdges());
			search.SetOwner(context);
			search.SetParentOwner(labels);
			search.Run();
			global::java.util.List list = CollectionUtil.CopyList(labels.GetEdgeList());
			ComponentSearchTask.ComponentCollector collector = new ComponentSearchTask.ComponentCollector(this, groups);
			// Marked makes the collector follow an edge from the node it targets. The path makes
			// it start new trees in the order of the copied finish list rather than in graph
			// order.
			context.SetMarked(true);
			context.SetPath(list);
			collector.SetOwner(context);
			collector.SetParentOwner(labels);
			collector.Run();
			return 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			ComponentGroups groups = (ComponentGroups) GetParentOwner();
			global::java.util.Iterator iterator = groups.GetComponents().iterator();
			while (true) {
				if (iterator.hasNext()) {
					global::java.util.List list = (global::java.util.List) iterator.next();
					ObjectLinkedList edges = new ObjectLinkedList();
					global::java.util.Iterator iterator2 = list.iterator();
					while (true) {
						if (!iterator2.hasNext()) {
							break;
						}
						com.soldetro.graph.TSNode tSNode = (com.soldetro.graph.TSNode) iterator2.next();
						global::java.util.Iterator iterator3 = tSNode.outEdges().iterator();
						while (true) {
							if (!iterator3.hasNext()) {
								break;
							}
							com.soldetro.graph.TSEdge tSEdge = (com.soldetro.graph.TSEdge) iterator3.next();
							// An out-edge is kept only when both of its ends carry the same group
							// index. Edge lists are added in the same order as the node groups, so
							// position i in both lists describes one group.
							if (groups.GetComponentIndex(tSNode) == groups.GetComponentIndex(tSEdge.getTargetNode())) {
								((global::java.util.List) edges).add(tSEdge);
							}
						}
					}
					groups.GetEdgeComponents().add(edges);
					continue;
				}
				break;
			}
		}
		[SourceFile(null)]
		[InnerClass(null, Modifiers.Private)]
		internal class ComponentCollector : DepthFirstSearch {

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal readonly ComponentSearchTask Owner;
			private int componentCount;
			private global::java.util.List currentComponent;
			private ComponentGroups groups;
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ComponentCollector(ComponentSearchTask task, ComponentGroups componentGroups) {
				Owner = task;
				componentCount = 0;
				groups = componentGroups;
			}
			
			/// <summary>
			/// The base call comes first so the node gets its preorder index. A node with no tree
			/// parent is a root and opens a new group: the first root gets index 1, the second 2,
			/// and so on. Each later node joins the group opened last, because a tree is finished
			/// before the next root is taken.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void OnPreVisit(com.soldetro.graph.TSNode node) {
				base.OnPreVisit(node);
				if (this.GetParentNode(node) == null) {
					componentCount++;
					currentComponent = new ObjectLinkedList();
					groups.GetComponents().add(currentComponent);
				}
				currentComponent.add(node);
				groups.SetComponentIndex(node, componentCount);
			}
		}
	}
}
