/*
 * Builds and solves a constraint graph over the oriented segments of the input chains. Execute
 * first creates one BinaryNode per chain child, records it in nodeMap and links each node to its
 * chain neighbours. It then cuts the sorted nodes into ConstraintLayout2 components that carry
 * pair constraints and node groups. The components are solved, their multi-item edge groups are
 * expanded, and positions are handed out component by component before some connector segments are
 * flipped. nodeMap is null until CreateConstraintNodes runs, so every later step depends on that
 * call coming first.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public sealed class ConstraintGraphBuilder2 : AlgorithmBase
	{
		/// <summary>
		/// Maps each input segment to the BinaryNode made for it; filled by CreateNodes and read by
		/// GetConstraintNode, BuildComponents and ApplyNodeGroups.
		/// </summary>
		private java.util.Map nodeMap;

		/// <summary>
		/// Orders the endpoint pairs in BuildComponents so they can be walked in step with the
		/// sorted nodes; set once in the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.util.Comparator pairComparator;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintGraphBuilder2()
		{
			this.nodeMap = null;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Adds the parent groups of both ends of the edge to the list, skipping null groups,
		/// groups with a single item and groups already present, so no group is listed twice by
		/// this method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectGroupsOfEdge(BinaryNode constraintEdge, java.util.List constGraphNodeList)
		{
			EdgeGroup leftGroup = constraintEdge.GetLeft().FindParentGraph();
			if (leftGroup != null && leftGroup.GetItems().size() > 1 && !constGraphNodeList.contains(leftGroup))
			{
				constGraphNodeList.add(leftGroup);
			}
			EdgeGroup rightGroup = constraintEdge.GetRight().FindParentGraph();
			if (rightGroup != null && rightGroup.GetItems().size() > 1 && !constGraphNodeList.contains(rightGroup))
			{
				constGraphNodeList.add(rightGroup);
			}
		}

		/// <summary>
		/// Walks a node recursively: a BinaryNode contributes its endpoint groups, while composite
		/// nodes and edge groups recurse into their segments or items; any other node kind adds
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectGroups(LayoutNode3 node, java.util.List constGraphNodeList)
		{
			if (node is BinaryNode)
			{
				this.CollectGroupsOfEdge((BinaryNode)node, constGraphNodeList);
				return;
			}
			if (node is CompositeNode)
			{
				java.util.Iterator iterator = ((CompositeNode)node).GetSegments().iterator();
				for (;;)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					this.CollectGroups((LayoutNode3)(object)(BinaryNode)iterator.next(), constGraphNodeList);
				}
			}
			else if (node is EdgeGroup)
			{
				java.util.Iterator iterator = ((EdgeGroup)node).GetItems().iterator();
				for (;;)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					this.CollectGroups((LayoutNode3)(object)(LinkedEdge)iterator.next(), constGraphNodeList);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BinaryNode GetConstraintNode(OrientedSegment originalNode)
		{
			return (BinaryNode)this.nodeMap.get(originalNode);
		}

		/// <summary>
		/// Connects the nodes of consecutive children of one chain, then closes the ends: a
		/// RectangularShape links its last node back to its first, while any other shape is cast to
		/// RoutedPath and its end nodes are linked to the nodes of its start and end ports.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LinkNodes(ShapeElement edge)
		{
			OrientedSegment sourceExtremityNode = null;
			BinaryNode previousNode = null;
			java.util.Iterator iterator = edge.GetChildren().iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				OrientedSegment current = (OrientedSegment)iterator.next();
				BinaryNode currentNode = this.GetConstraintNode(current);
				if (sourceExtremityNode != null)
				{
					// A reversed previous segment puts its outgoing link in the left slot,
					// otherwise the right; the current segment mirrors this for its incoming link.
					// Example: forward segments A then B give A.right = B and B.left = A.
					if (sourceExtremityNode.IsReversedDirection())
					{
						previousNode.SetLeft(currentNode);
					}
					else
					{
						previousNode.SetRight(currentNode);
					}
					if (current.IsReversedDirection())
					{
						currentNode.SetRight(previousNode);
					}
					else
					{
						currentNode.SetLeft(previousNode);
					}
				}
				previousNode = currentNode;
				sourceExtremityNode = current;
			}
			BinaryNode originalSourceExtremityGraphNode = this.GetConstraintNode((OrientedSegment)edge.GetFirstChild());
			BinaryNode originalTargetExtremityGraphNode = this.GetConstraintNode((OrientedSegment)edge.GetLastChild());
			// For a closed shape the ends wrap around, so the last node points to the first and
			// the first back to the last, each slot chosen by that end segment's reversed flag.
			if (edge is RectangularShape)
			{
				if (edge.GetLastChild().IsReversedDirection())
				{
					originalTargetExtremityGraphNode.SetLeft(originalSourceExtremityGraphNode);
				}
				else
				{
					originalTargetExtremityGraphNode.SetRight(originalSourceExtremityGraphNode);
				}
				if (edge.GetFirstChild().IsReversedDirection())
				{
					originalSourceExtremityGraphNode.SetRight(originalTargetExtremityGraphNode);
					return;
				}
				originalSourceExtremityGraphNode.SetLeft(originalTargetExtremityGraphNode);
				return;
			}
			else
			{
				RoutedPath originalEdge = (RoutedPath)edge;
				if (edge.GetFirstChild().IsReversedDirection())
				{
					originalSourceExtremityGraphNode.SetRight(this.GetConstraintNode(originalEdge.GetStartPort()));
				}
				else
				{
					originalSourceExtremityGraphNode.SetLeft(this.GetConstraintNode(originalEdge.GetStartPort()));
				}
				if (edge.GetLastChild().IsReversedDirection())
				{
					originalTargetExtremityGraphNode.SetLeft(this.GetConstraintNode(originalEdge.GetEndPort()));
					return;
				}
				originalTargetExtremityGraphNode.SetRight(this.GetConstraintNode(originalEdge.GetEndPort()));
				return;
			}
		}

		/// <summary>
		/// Splits the sorted nodes into ConstraintLayout2 components and gives each the endpoint
		/// pairs that fall inside it. Pairs come from the input plus those derived from connector
		/// chains. Nodes are sorted by BinaryNode.orderComparer and pairs by pairComparator, and
		/// both lists are then walked forward together, so a pair is only considered while it lines
		/// up with the current component.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List BuildComponents(java.util.List constraintEdgeList)
		{
			ConstraintGraphData graphData = (ConstraintGraphData)this.GetInput();
			TSArrayList arrayList = new TSArrayList(graphData.Pairs());
			java.util.Iterator iterator = graphData.Chains().iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ShapeElement shape = (ShapeElement)iterator.next();
				// Connectors with three or more children are scanned with a window of three
				// segments; when the outer two share a cross coordinate they form a pair ordered
				// by the middle segment's direction. Example: cross coordinates 10, 40, 10 with a
				// positive middle give the pair (first, third).
				if (shape.IsConnector() && ((java.util.List)shape.GetChildren()).size() >= 3)
				{
					java.util.Iterator iterator2 = ((java.util.List)shape.GetChildren()).iterator();
					OrientedSegment node = (OrientedSegment)iterator2.next();
					OrientedSegment middleNode = (OrientedSegment)iterator2.next();
					for (;;)
					{
						if (!iterator2.hasNext())
						{
							break;
						}
						OrientedSegment nextNode = (OrientedSegment)iterator2.next();
						if (node.GetCrossCoord() == nextNode.GetCrossCoord())
						{
							if (middleNode.GetOrientation().IsPositive())
							{
								((java.util.List)arrayList).add(new EndpointPair(node, nextNode));
							}
							else
							{
								((java.util.List)arrayList).add(new EndpointPair(nextNode, node));
							}
						}
						node = middleNode;
						middleNode = nextNode;
					}
				}
			}
			TSSort.sort(constraintEdgeList, BinaryNode.orderComparer);
			TSSort.sort((java.util.List)arrayList, ConstraintGraphBuilder2.pairComparator);
			NodeList components = new NodeList();
			// Each new component takes the next depth, numbering components in creation order from
			// 0.
			int depth = 0;
			iterator = constraintEdgeList.iterator();
			java.util.Iterator pairIterator = ((java.util.List)arrayList).iterator();
			BinaryNode edgeNode = null;
			EndpointPair3 pair = null;
			BinaryNode sourceNode = null;
			BinaryNode targetNode = null;
			if (iterator.hasNext())
			{
				edgeNode = (BinaryNode)iterator.next();
			}
			if (pairIterator.hasNext())
			{
				pair = (EndpointPair3)pairIterator.next();
			}
			// Each pass opens one component with the current node and absorbs following nodes
			// while they match its weight and owner; the first node that does not match starts the
			// next component.
			while (edgeNode != null)
			{
				ConstraintLayout2.EnsureLoaded();
				ConstraintLayout2 layout = new ConstraintLayout2(edgeNode.GetGroup(), edgeNode.GetWeight());
				((HierarchyNode)layout).SetDepth(depth);
				depth++;
				layout.AddNode(edgeNode);
				if (iterator.hasNext())
				{
					edgeNode = (BinaryNode)iterator.next();
				}
				else
				{
					edgeNode = null;
				}
				while (edgeNode != null && layout.MatchesWeightAndOwner(edgeNode))
				{
					layout.AddNode(edgeNode);
					if (iterator.hasNext())
					{
						edgeNode = (BinaryNode)iterator.next();
					}
					else
					{
						edgeNode = null;
					}
				}
				// Resolves the current pair to nodes, since a pair left over from the previous
				// component is carried into this one.
				if (pair != null)
				{
					sourceNode = (BinaryNode)this.nodeMap.get(pair.GetSource());
					targetNode = (BinaryNode)this.nodeMap.get(pair.GetTarget());
				}
				// Pairs are consumed while both ends lie inside this component or its sides
				// differ; only the first case adds a constraint, the second just skips the pair.
				// The first pair that fits neither case is kept for the next component.
				while (pair != null && (layout.BothInside(sourceNode, targetNode) || layout.SidesDiffer(sourceNode, targetNode)))
				{
					if (layout.BothInside(sourceNode, targetNode))
					{
						layout.AddConstraint(sourceNode, targetNode);
					}
					if (pairIterator.hasNext())
					{
						pair = (EndpointPair3)pairIterator.next();
						sourceNode = (BinaryNode)this.nodeMap.get(pair.GetSource());
						targetNode = (BinaryNode)this.nodeMap.get(pair.GetTarget());
					}
					else
					{
						pair = null;
					}
				}
				((java.util.List)components).add(layout);
			}
			// Groups are applied after every component exists, because ApplyNodeGroups finds each
			// node's component along its parent path.
			this.ApplyNodeGroups();
			return components;
		}

		/// <summary>
		/// Creates one BinaryNode per segment, registers it in nodeMap and appends it to the shared
		/// node list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateNodes(java.util.List constConstraintEdgeList, java.util.List originalConstraintEdgeList)
		{
			java.util.Iterator iterator = originalConstraintEdgeList.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				EditableSegment segment = (EditableSegment)iterator.next();
				BinaryNode node = new BinaryNode(segment);
				this.nodeMap.put(segment, node);
				constConstraintEdgeList.add(node);
			}
		}

		/// <summary>
		/// Runs Prepare on every component before any Solve, so all components are prepared when
		/// the first one is solved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SolveComponents(java.util.List ccList)
		{
			java.util.Iterator iterator = ccList.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				((ConstraintLayout2)iterator.next()).Prepare();
			}
			iterator = ccList.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				((ConstraintLayout2)iterator.next()).Solve();
			}
		}

		/// <summary>
		/// Hands out positions across components in list order, starting from 0, with each
		/// component receiving the value returned by the previous one. Afterwards each connector
		/// segment whose start neighbour's order exceeds its end neighbour's has its orientation
		/// flipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssignPositions(java.util.List ccList, java.util.List originalConstraintEdgeList)
		{
			if (ccList.size() > 0)
			{
				int position = 0;
				java.util.Iterator iterator = ccList.iterator();
				for (;;)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					ConstraintLayout2 layout = (ConstraintLayout2)iterator.next();
					position = layout.AssignPositions(position);
				}
			}
			java.util.Iterator originalConstraintEdgeListIterator = originalConstraintEdgeList.iterator();
			for (;;)
			{
				if (!originalConstraintEdgeListIterator.hasNext())
				{
					break;
				}
				BinaryNode node = (BinaryNode)originalConstraintEdgeListIterator.next();
				EditableSegment segment = node.GetSource();
				if (segment.GetEndpointPair().IsConnector() && segment.GetStartNeighbor().GetOrder() > segment.GetEndNeighbor().GetOrder())
				{
					segment.FlipOrientation();
				}
			}
		}

		/// <summary>
		/// Works through a queue of groups gathered from all components: the first group is
		/// expanded in its parent component, and the nodes that expansion returns are scanned for
		/// more groups, which join the queue. The loop ends once the queue is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExpandGroups(java.util.List ccList)
		{
			TSNoDuplicateList groups = new TSNoDuplicateList();
			java.util.Iterator iterator = ccList.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ConstraintLayout2 layout = (ConstraintLayout2)iterator.next();
				layout.CollectGroups((java.util.List)groups);
			}
			while (groups.size() > 0)
			{
				java.util.Iterator listIterator;
				EdgeGroup originalNode = (EdgeGroup)groups.getFirst();
				ConstraintLayout2 layout = (ConstraintLayout2)originalNode.GetParent();
				java.util.List list = layout.ExpandGroup(originalNode, false);
				groups.removeFirst();
				if (list != null)
				{
					listIterator = list.iterator();
					for (;;)
					{
						if (!listIterator.hasNext())
						{
							break;
						}
						LayoutNode3 node = (LayoutNode3)listIterator.next();
						this.CollectGroups(node, (java.util.List)groups);
					}
				}
			}
		}

		/// <summary>
		/// Collects the groups still held by the components after ExpandGroups and expands each
		/// with the flag set to true, without scanning the results for further groups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExpandRemainingGroups(java.util.List ccList)
		{
			NodeList groups = new NodeList();
			java.util.Iterator iterator = ccList.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ConstraintLayout2 layout = (ConstraintLayout2)iterator.next();
				layout.CollectGroups((java.util.List)groups);
			}
			java.util.Iterator groupIterator = ((EdgeList)groups).iterator();
			for (;;)
			{
				if (!groupIterator.hasNext())
				{
					break;
				}
				EdgeGroup group = (EdgeGroup)groupIterator.next();
				ConstraintLayout2 layout2 = (ConstraintLayout2)group.GetParent();
				layout2.ExpandGroup(group, true);
			}
		}

		/// <summary>
		/// Sums the child counts of all chains, which equals the number of nodes CreateNodes will
		/// make; the sum sizes the node list and nodeMap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountNodes()
		{
			int count = 0;
			java.util.List list = ((ConstraintGraphData)this.GetInput()).Chains();
			for (java.util.Iterator iterator = list.iterator(); iterator.hasNext();)
			{
				ShapeElement shape = (ShapeElement)iterator.next();
				count += ((java.util.List)shape.GetChildren()).size();
			}
			return count;
		}

		/// <summary>
		/// Every node is created before any is linked, because LinkNodes looks up neighbour and
		/// port nodes in nodeMap that may belong to other chains; nodes are reset after linking and
		/// returned in chain order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List CreateConstraintNodes()
		{
			ConstraintGraphData graphData = (ConstraintGraphData)this.GetInput();
			java.util.List list = graphData.Chains();
			int capacity = this.CountNodes();
			TSArrayList arrayList = new TSArrayList(capacity);
			this.nodeMap = new TSHashMap(capacity);
			java.util.Iterator iterator = list.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ShapeElement shape = (ShapeElement)iterator.next();
				this.CreateNodes((java.util.List)arrayList, shape.GetChildren());
			}
			iterator = list.iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ShapeElement shape = (ShapeElement)iterator.next();
				this.LinkNodes(shape);
			}
			iterator = ((java.util.List)arrayList).iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				BinaryNode node = (BinaryNode)iterator.next();
				node.Reset();
			}
			return arrayList;
		}

		/// <summary>
		/// For each non-empty input group, buckets the group's nodes by the component found along
		/// each node's parent path, using that component's Tag as a temporary list, and then clears
		/// the Tag so the next group starts fresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyNodeGroups()
		{
			ConstraintGraphData graphData = (ConstraintGraphData)this.GetInput();
			java.util.Iterator iterator = graphData.Groups().iterator();
			for (;;)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				SortedGroup group = (SortedGroup)iterator.next();
				if (group.GetItems().size() > 0)
				{
					TSNoDuplicateList tSNoDuplicateList = new TSNoDuplicateList();
					java.util.Iterator iterator2 = group.GetItems().iterator();
					for (;;)
					{
						if (!iterator2.hasNext())
						{
							break;
						}
						OrientedSegment segment = (OrientedSegment)iterator2.next();
						BinaryNode node = this.GetConstraintNode(segment);
						ConstraintLayout2 layout = (ConstraintLayout2)((HierarchyNode)node).FindNextAlongPath(null);
						java.util.List groupNodes;
						if (tSNoDuplicateList.contains(layout))
						{
							groupNodes = (java.util.List)((HierarchyNode)layout).Tag;
						}
						else
						{
							groupNodes = new NodeList();
							((HierarchyNode)layout).Tag = groupNodes;
							tSNoDuplicateList.add(layout);
						}
						groupNodes.add(node);
					}
					iterator2 = tSNoDuplicateList.iterator();
					for (;;)
					{
						if (!iterator2.hasNext())
						{
							break;
						}
						ConstraintLayout2 layout = (ConstraintLayout2)iterator2.next();
						java.util.List list = (java.util.List)((HierarchyNode)layout).Tag;
						((HierarchyNode)layout).Tag = null;
						// A component holding just one of the group's nodes gets no group.
						// Example: three segments split two and one across components add a single
						// group of two.
						if (list.size() > 1)
						{
							layout.AddGroup(list, group.GetGroup());
						}
					}
				}
			}
		}

		/// <summary>
		/// The order matters: nodes and links exist before components are built, components are
		/// solved before their groups are expanded, and positions come last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override void Execute()
		{
			java.util.List list = this.CreateConstraintNodes();
			java.util.List components = this.BuildComponents(list);
			this.SolveComponents(components);
			this.ExpandGroups(components);
			this.ExpandRemainingGroups(components);
			this.AssignPositions(components, list);
		}

		static ConstraintGraphBuilder2()
		{
			ConstraintGraphBuilder2.pairComparator = new BoundsOrderComparer();
		}
	}
}
