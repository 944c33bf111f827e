/*
 * Turns the settings' levels (lists of nodes) into two linked models of positional offsets. One is
 * a PathFinder that takes object pairs with distances; the other is a ConstraintGraph whose
 * weighted edges join each node's start and end sides to helper nodes. Execute reads the
 * LayoutSettings3 input, then runs Initialize, BuildLevels, ApplyConstraints and AlignLevels in
 * that order, because each step uses the maps, level objects and pathFinder state made by the ones
 * before it. Each user constraint is tried inside a BeginChanges/CommitChanges bracket and is
 * rolled back, and marked unfulfilled, when an offset is reported infeasible.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public class ConstraintLayoutEngine : global::com.soldetro.common.GraphBoundElement
	{
		/// <summary>
		/// Input taken from GetInput at the start of Execute. Every other method reads the
		/// orientation, mode, levels and constraints from it.
		/// </summary>
		private global::com.soldetro.common.LayoutSettings3 settings;

		/// <summary>
		/// Offset store shared by every step. Initialize creates it with the element count of the
		/// node lists.
		/// </summary>
		private global::com.soldetro.common.PathFinder pathFinder;

		/// <summary>
		/// One plain object per level, used as that level's centre key in the pathFinder. After
		/// BuildLevels it follows the settings' list order.
		/// </summary>
		private global::java.util.List levelObjects;

		/// <summary>
		/// Weighted edges between each drawing node's side nodes and the helper nodes: level
		/// centres, boundaries, anchors, dividers and regions.
		/// </summary>
		private global::com.soldetro.common.ConstraintGraph constraintGraph;

		/// <summary>
		/// ListContainer2 entries for mode-0 alignments, each holding the node list and the
		/// orientation (stored through SetCount). These alignments get no anchor node in the graph,
		/// so they are passed on through this list.
		/// </summary>
		private global::java.util.List alignedGroups;

		/// <summary>
		/// Maps each drawing node to its constraint-graph node for the side where it begins along
		/// the layout axis: bottom for vertical layouts, left otherwise.
		/// </summary>
		private global::java.util.Map startNodes;

		/// <summary>
		/// Counterpart of startNodes for the far side: top for vertical layouts, right otherwise.
		/// </summary>
		private global::java.util.Map endNodes;

		/// <summary>
		/// Set to true at the start of ApplyConstraints and cleared when any applied constraint
		/// fails. It reaches the result through SetDirty.
		/// </summary>
		private global::System.Boolean allFulfilled;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConstraintLayoutEngine()
			: base()
		{
			global::System.GC.KeepAlive(this);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::com.soldetro.common.ConstraintNode GetStartNode(global::com.soldetro.drawing.TSDNode node)
		{
			return (global::com.soldetro.common.ConstraintNode)this.startNodes.get(node);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyAlignment(global::com.soldetro.service.layout.TSAlignmentConstraint constraint)
		{
			// On failure, marks the constraint unfulfilled and clears allFulfilled. On success,
			// both flags are left as they were.
			if (!this.AddAlignment(constraint.getNodeList(), constraint.getOrientation(), constraint.getAlignment()))
			{
				constraint.setFulfilled(false);
				this.allFulfilled = false;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyBandFloatingRegion(global::com.soldetro.service.layout.TSBandFloatingRegionConstraint constraint)
		{
			this.pathFinder.BeginChanges();
			object region = new global::java.lang.Object();
			global::com.soldetro.common.ConstraintNode regionNode = this.constraintGraph.CreateNode();
			global::java.util.Iterator iterator = constraint.getNodeList().iterator();
			global::com.soldetro.drawing.TSDNode node;
			global::System.Double size;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				size = node.getLocalWidth();
				// Orientation 1 measures heights; any other value measures widths.
				if (constraint.getOrientation() == 1)
				{
					size = node.getLocalHeight();
				}
				// Results of this first pass are not checked; only the second pass decides
				// feasibility.
				this.pathFinder.IsFeasible(region, node, size / 2.0);
				this.constraintGraph.AddWeightedEdge(regionNode, this.GetStartNode(node), 0.0);
			}
			iterator = constraint.getNodeList().iterator();
			while (true)
			{
				// The loop also stops once a failure has cleared the constraint's fulfilled flag,
				// so at most one rollback happens. ApplyConstraints calls this method only while
				// the flag is set, so the loop starts.
				if (!iterator.hasNext() || !constraint.isFulfilled())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				size = node.getLocalWidth();
				if (constraint.getOrientation() == 1)
				{
					size = node.getLocalHeight();
				}
				if (!this.pathFinder.IsFeasible(node, region, (-constraint.getDistance()) + size / 2.0))
				{
					constraint.setFulfilled(false);
					this.allFulfilled = false;
					// The pathFinder and the graph are unwound separately: RollbackChanges for the
					// offsets, discard for the region node.
					this.pathFinder.RollbackChanges();
					this.constraintGraph.discard((global::com.soldetro.graph.TSNode)regionNode);
				}
				else
				{
					this.constraintGraph.AddWeightedEdge(this.GetEndNode(node), regionNode, -constraint.getDistance());
				}
			}
			// CommitChanges closes the bracket on both paths, after the rollback when there was
			// one.
			this.pathFinder.CommitChanges();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean IsDirectionMatching(global::com.soldetro.service.layout.TSHasDirectionConstraint constraint)
		{
			// Directions 1 and 3 count as vertical, as do layout orientations 1 and 3. Example: in
			// a layout with orientation 3, a direction-1 constraint is applied and a direction-0
			// constraint is skipped.
			return this.IsVerticalDirection(constraint) == this.IsVertical();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean IsOrientationCrossing(global::com.soldetro.service.layout.TSHasOrientationConstraint constraint)
		{
			// Orientation 0 crosses a vertical layout and orientation 1 crosses a horizontal one.
			// Any other orientation value never crosses, so this test never skips such a
			// constraint.
			return (constraint.getOrientation() == 0 && this.IsVertical()) || (constraint.getOrientation() == 1 && !this.IsVertical());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplySeparation(global::com.soldetro.service.layout.TSSeparationConstraint constraint)
		{
			// Same failure handling as ApplyAlignment, around AddSeparation.
			if (!this.AddSeparation(constraint.getFirstNodeList(), constraint.getSecondNodeList(), constraint.getDirection(), constraint.getSpacing()))
			{
				constraint.setFulfilled(false);
				this.allFulfilled = false;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplySequence(global::com.soldetro.service.layout.TSSequenceConstraint constraint)
		{
			// Same failure handling as ApplyAlignment, around AddSequence.
			if (!this.AddSequence(constraint.getNodeList(), constraint.getDirection(), constraint.getSpacing()))
			{
				constraint.setFulfilled(false);
				this.allFulfilled = false;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean AddSequence(global::java.util.List nodes, int direction, double spacing)
		{
			this.pathFinder.BeginChanges();
			int horizontal = 1;
			if (direction == 1 || direction == 3)
			{
				horizontal = 0;
			}
			global::com.soldetro.util.TSArrayList ordered = new global::com.soldetro.util.TSArrayList(nodes);
			if (direction == 2 || direction == 3)
			{
				global::java.util.Collections.reverse(ordered);
			}
			int feasible = 1;
			// Keeps every edge added so far so that a later failure can discard them from the
			// graph; RollbackChanges handles the pathFinder side.
			global::java.util.List addedEdges = new global::com.soldetro.common.NodeList();
			if (!ordered.isEmpty())
			{
				global::java.util.Iterator iterator = ordered.iterator();
				global::com.soldetro.drawing.TSDNode previous = (global::com.soldetro.drawing.TSDNode)iterator.next();
				while (true)
				{
					// Stops at the first infeasible pair; the pairs before it had already been
					// recorded and are undone below.
					if (!iterator.hasNext() || feasible == 0)
					{
						break;
					}
					global::com.soldetro.drawing.TSDNode current = (global::com.soldetro.drawing.TSDNode)iterator.next();
					global::System.Double previousSize = previous.getLocalWidth();
					global::System.Double currentSize = current.getLocalWidth();
					if (horizontal == 0)
					{
						previousSize = previous.getLocalHeight();
						currentSize = current.getLocalHeight();
					}
					if (!this.pathFinder.IsFeasible(previous, current, previousSize / 2.0 + currentSize / 2.0 + spacing))
					{
						feasible = 0;
						this.pathFinder.RollbackChanges();
						global::java.util.Iterator edgeIterator = addedEdges.iterator();
						while (true)
						{
							if (!edgeIterator.hasNext())
							{
								break;
							}
							this.constraintGraph.discard((global::com.soldetro.graph.TSEdge)edgeIterator.next());
						}
					}
					else
					{
						addedEdges.add(this.constraintGraph.AddWeightedEdge(this.GetEndNode(previous), this.GetStartNode(current), spacing));
					}
					previous = current;
				}
			}
			// Reached on both paths, after RollbackChanges when a pair failed.
			this.pathFinder.CommitChanges();
			return feasible != 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean AddAlignment(global::java.util.List nodes, int orientation, int alignment)
		{
			this.pathFinder.BeginChanges();
			// A fresh object used only as a pathFinder key for this constraint.
			object anchor = new global::java.lang.Object();
			global::com.soldetro.common.ConstraintNode anchorNode = null;
			// Alignment 0 needs no graph node; when it succeeds it is recorded in alignedGroups
			// instead.
			if (alignment != 0)
			{
				anchorNode = this.constraintGraph.CreateNode();
			}
			global::java.util.Iterator iterator = nodes.iterator();
			global::com.soldetro.drawing.TSDNode node;
			global::System.Double size;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				size = node.getLocalWidth();
				if (orientation == 1)
				{
					size = node.getLocalHeight();
				}
				if (alignment == 0)
				{
					this.pathFinder.IsFeasible(anchor, node, 0.0);
				}
				else if ((orientation == 0 && alignment == 1) || (orientation == 1 && alignment == 2))
				{
					this.pathFinder.IsFeasible(anchor, node, size / 2.0);
					this.constraintGraph.AddWeightedEdge(anchorNode, this.GetStartNode(node), 0.0);
				}
				else
				{
					this.pathFinder.IsFeasible(anchor, node, -size / 2.0);
					this.constraintGraph.AddWeightedEdge(anchorNode, this.GetEndNode(node), 0.0);
				}
			}
			// The check pass mirrors each first-pass offset in the opposite direction and stops at
			// the first infeasible node.
			int feasible = 1;
			global::java.util.Iterator checkIterator = nodes.iterator();
			while (true)
			{
				if (!checkIterator.hasNext() || feasible == 0)
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode current = (global::com.soldetro.drawing.TSDNode)checkIterator.next();
				global::System.Double currentSize = current.getLocalWidth();
				if (orientation == 1)
				{
					currentSize = current.getLocalHeight();
				}
				if (alignment == 0)
				{
					if (!this.pathFinder.IsFeasible(current, anchor, 0.0))
					{
						feasible = 0;
						this.pathFinder.RollbackChanges();
					}
				}
				else if ((orientation == 0 && alignment == 1) || (orientation == 1 && alignment == 2))
				{
					if (!this.pathFinder.IsFeasible(current, anchor, -currentSize / 2.0))
					{
						feasible = 0;
						this.pathFinder.RollbackChanges();
						this.constraintGraph.discard((global::com.soldetro.graph.TSNode)anchorNode);
					}
					else
					{
						this.constraintGraph.AddWeightedEdge(this.GetStartNode(current), anchorNode, 0.0);
					}
				}
				else if (!this.pathFinder.IsFeasible(current, anchor, currentSize / 2.0))
				{
					feasible = 0;
					this.pathFinder.RollbackChanges();
					this.constraintGraph.discard((global::com.soldetro.graph.TSNode)anchorNode);
				}
				else
				{
					this.constraintGraph.AddWeightedEdge(this.GetEndNode(current), anchorNode, 0.0);
				}
			}
			this.pathFinder.CommitChanges();
			// Only mode-0 alignments that passed are added, with the orientation stored through
			// SetCount.
			if (feasible != 0 && alignment == 0)
			{
				global::com.soldetro.common.ListContainer2 group = new global::com.soldetro.common.ListContainer2();
				group.SetItems(nodes);
				group.SetCount(orientation);
				this.alignedGroups.add(group);
			}
			return feasible != 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean AddSeparation(global::java.util.List firstNodes, global::java.util.List secondNodes, int direction, double spacing)
		{
			this.pathFinder.BeginChanges();
			int horizontal = 1;
			if (direction == 1 || direction == 3)
			{
				horizontal = 0;
			}
			global::java.util.List swap;
			if (direction == 2 || direction == 3)
			{
				swap = firstNodes;
				firstNodes = secondNodes;
				secondNodes = swap;
			}
			object divider = new global::java.lang.Object();
			global::com.soldetro.common.ConstraintNode dividerNode = this.constraintGraph.CreateNode();
			global::java.util.Iterator firstIterator = firstNodes.iterator();
			global::com.soldetro.drawing.TSDNode node;
			global::System.Double size;
			while (true)
			{
				if (!firstIterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)firstIterator.next();
				size = node.getLocalWidth();
				if (horizontal == 0)
				{
					size = node.getLocalHeight();
				}
				// First-list offsets are not checked, so a failure can only come from the second
				// list.
				this.pathFinder.IsFeasible(node, divider, size / 2.0);
				this.constraintGraph.AddWeightedEdge(this.GetEndNode(node), dividerNode, 0.0);
			}
			int feasible = 1;
			global::java.util.Iterator secondIterator = secondNodes.iterator();
			while (true)
			{
				if (!secondIterator.hasNext() || feasible == 0)
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode current = (global::com.soldetro.drawing.TSDNode)secondIterator.next();
				global::System.Double currentSize = current.getLocalWidth();
				if (horizontal == 0)
				{
					currentSize = current.getLocalHeight();
				}
				if (!this.pathFinder.IsFeasible(divider, current, currentSize / 2.0 + spacing))
				{
					feasible = 0;
					this.pathFinder.RollbackChanges();
					this.constraintGraph.discard((global::com.soldetro.graph.TSNode)dividerNode);
					break;
				}
				this.constraintGraph.AddWeightedEdge(dividerNode, this.GetStartNode(current), spacing);
			}
			this.pathFinder.CommitChanges();
			return feasible != 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::com.soldetro.common.ConstraintNode GetEndNode(global::com.soldetro.drawing.TSDNode node)
		{
			return (global::com.soldetro.common.ConstraintNode)this.endNodes.get(node);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean IsVerticalDirection(global::com.soldetro.service.layout.TSHasDirectionConstraint constraint)
		{
			return constraint.getDirection() == 1 || constraint.getDirection() == 3;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean AlignLevel(global::java.util.List nodes, int orientation, int alignment)
		{
			object anchor = new global::java.lang.Object();
			global::com.soldetro.common.ConstraintNode anchorNode = null;
			// An empty list is fine for centring; for other modes an empty level gets no anchor
			// node.
			if (alignment == 0)
			{
				global::com.soldetro.common.ListContainer2 group = new global::com.soldetro.common.ListContainer2();
				group.SetItems(nodes);
				group.SetCount(orientation);
				this.alignedGroups.add(group);
			}
			else if (!nodes.isEmpty())
			{
				anchorNode = this.constraintGraph.CreateNode();
				global::com.soldetro.drawing.TSDNode first = (global::com.soldetro.drawing.TSDNode)nodes.get(0);
				// The anchor node carries the level's first node and a code for the side being
				// aligned: 1 or 2 for orientation 0 with alignment 1 or 2, and 3 or 4 for
				// orientation 1. Any other alignment value leaves the second object unset.
				global::com.soldetro.util.TSPair pair = new global::com.soldetro.util.TSPair();
				pair.setFirstObject(first);
				if (orientation == 0)
				{
					if (alignment == 1)
					{
						pair.setSecondObject(new global::java.lang.Integer(1));
					}
					else if (alignment == 2)
					{
						pair.setSecondObject(new global::java.lang.Integer(2));
					}
				}
				else if (alignment == 1)
				{
					pair.setSecondObject(new global::java.lang.Integer(3));
				}
				else if (alignment == 2)
				{
					pair.setSecondObject(new global::java.lang.Integer(4));
				}
				anchorNode.setUserObject(pair);
			}
			global::java.util.Iterator iterator = nodes.iterator();
			global::com.soldetro.drawing.TSDNode node;
			global::System.Double size;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				size = node.getLocalWidth();
				if (orientation == 1)
				{
					size = node.getLocalHeight();
				}
				if (alignment == 0)
				{
					this.pathFinder.IsFeasible(anchor, node, 0.0);
				}
				else if ((orientation == 0 && alignment == 1) || (orientation == 1 && alignment == 2))
				{
					this.pathFinder.IsFeasible(anchor, node, size / 2.0);
					this.constraintGraph.AddWeightedEdge(anchorNode, this.GetStartNode(node), 0.0);
				}
				else
				{
					this.pathFinder.IsFeasible(anchor, node, -size / 2.0);
					this.constraintGraph.AddWeightedEdge(anchorNode, this.GetEndNode(node), 0.0);
				}
			}
			int aligned = 1;
			global::java.util.Iterator checkIterator = nodes.iterator();
			while (true)
			{
				// Unlike the constraint methods, this loop visits every node even after a
				// mismatch, so each node still gets its edge.
				if (!checkIterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode current = (global::com.soldetro.drawing.TSDNode)checkIterator.next();
				global::System.Double currentSize = current.getLocalWidth();
				if (orientation == 1)
				{
					currentSize = current.getLocalHeight();
				}
				if (alignment == 0)
				{
					// For alignment 0, any result other than 0 marks the level as not aligned, and
					// nothing is added to the graph.
					if (this.pathFinder.FindMaxFeasibleValue(current, anchor, 0.0) != 0f)
					{
						aligned = 0;
					}
				}
				else
				{
					global::System.Double offset;
					if ((orientation == 0 && alignment == 1) || (orientation == 1 && alignment == 2))
					{
						// Example: a node 30 high asks for −15. If −15 comes back, the edge weight
						// is 0 and alignment holds; if −10 comes back, the weight is 5 and the
						// level is reported as not aligned.
						offset = this.pathFinder.FindMaxFeasibleValue(current, anchor, -currentSize / 2.0);
						this.constraintGraph.AddWeightedEdge(this.GetStartNode(current), anchorNode, offset + currentSize / 2.0);
						if (offset != -currentSize / 2.0)
						{
							aligned = 0;
						}
					}
					else
					{
						// Mirror case: the node asks for +size/2, and the edge weight is the
						// returned value minus half the size, which is 0 when alignment holds.
						offset = this.pathFinder.FindMaxFeasibleValue(current, anchor, currentSize / 2.0);
						this.constraintGraph.AddWeightedEdge(this.GetEndNode(current), anchorNode, offset - currentSize / 2.0);
						if (offset != currentSize / 2.0)
						{
							aligned = 0;
						}
					}
				}
			}
			return aligned != 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			int levelCount = global::com.soldetro.common.CollectionUtil.CountElements(this.settings.GetNodeLists());
			this.levelObjects = new global::com.soldetro.util.TSArrayList(levelCount);
			this.pathFinder = new global::com.soldetro.common.PathFinder(levelCount);
			this.constraintGraph = new global::com.soldetro.common.ConstraintGraph(this.GetGraph().numberOfNodes());
			this.startNodes = new global::com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			this.endNodes = new global::com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			global::java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
				// Every node of GetGraph() gets an entry here, including nodes that are not in any
				// level.
				if (this.IsVertical())
				{
					this.startNodes.put(node, this.constraintGraph.GetBottomNode(node));
					this.endNodes.put(node, this.constraintGraph.GetTopNode(node));
				}
				else
				{
					this.startNodes.put(node, this.constraintGraph.GetLeftNode(node));
					this.endNodes.put(node, this.constraintGraph.GetRightNode(node));
				}
			}
			this.alignedGroups = new global::com.soldetro.common.NodeList();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildLevels()
		{
			global::java.util.List levels = this.GetOrderedLevels();
			object previousBoundary = null;
			global::System.Double previousMaxSize = 0.0;
			global::com.soldetro.common.ConstraintNode previousBoundaryNode = null;
			global::java.util.Iterator levelIterator = levels.iterator();
			while (true)
			{
				if (!levelIterator.hasNext())
				{
					break;
				}
				global::java.util.List level = (global::java.util.List)levelIterator.next();
				global::System.Double maxSize = 0.0;
				// For an empty level, min stays infinite and max stays 0, so the next level's
				// separation is computed from 0.
				global::System.Double minSize = global::System.Double.PositiveInfinity;
				global::java.util.Iterator sizeIterator = level.iterator();
				global::com.soldetro.drawing.TSDNode sizedNode;
				global::System.Double size;
				while (true)
				{
					if (!sizeIterator.hasNext())
					{
						break;
					}
					sizedNode = (global::com.soldetro.drawing.TSDNode)sizeIterator.next();
					size = sizedNode.getLocalHeight();
					if (!this.IsVertical())
					{
						size = sizedNode.getLocalWidth();
					}
					maxSize = global::java.lang.Math.max(maxSize, size);
					minSize = global::java.lang.Math.min(minSize, size);
				}
				global::System.Double levelSpacing = this.settings.GetGraph().GetVerticalSeparation(previousMaxSize, maxSize);
				if (!this.IsVertical())
				{
					levelSpacing = this.settings.GetGraph().GetHorizontalSeparation(previousMaxSize, maxSize);
				}
				object levelCenter = new global::java.lang.Object();
				this.levelObjects.add(levelCenter);
				global::com.soldetro.common.ConstraintNode centerNode = this.constraintGraph.CreateNode();
				object nextBoundary = new global::java.lang.Object();
				global::com.soldetro.common.ConstraintNode nextBoundaryNode = this.constraintGraph.CreateNode();
				global::java.util.Iterator nodeIterator = level.iterator();
				while (true)
				{
					if (!nodeIterator.hasNext())
					{
						break;
					}
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)nodeIterator.next();
					global::System.Double nodeSize = node.getLocalHeight();
					if (!this.IsVertical())
					{
						nodeSize = node.getLocalWidth();
					}
					// Both directions get the same offset. Example: a node 40 tall in a level
					// whose smallest node is 16 gives −20 + 2 = −18 each way.
					this.pathFinder.IsFeasible(node, levelCenter, (-nodeSize) / 2.0 + minSize / 8.0);
					this.pathFinder.IsFeasible(levelCenter, node, (-nodeSize) / 2.0 + minSize / 8.0);
					// Zero-weight edges start→centre and centre→end tie every member to the shared
					// centre node.
					this.constraintGraph.AddWeightedEdge(this.GetStartNode(node), centerNode, 0.0);
					this.constraintGraph.AddWeightedEdge(centerNode, this.GetEndNode(node), 0.0);
					if (previousBoundary != null)
					{
						this.pathFinder.IsFeasible(previousBoundary, node, nodeSize / 2.0 + levelSpacing);
						// Example: a node 40 tall with level spacing 30 gets an offset of 50 from
						// the boundary and an edge boundary→start of weight 30.
						this.constraintGraph.AddWeightedEdge(previousBoundaryNode, this.GetStartNode(node), levelSpacing);
					}
					// Only levels with a successor link to their next boundary.
					if (levelIterator.hasNext())
					{
						this.pathFinder.IsFeasible(node, nextBoundary, nodeSize / 2.0);
						this.constraintGraph.AddWeightedEdge(this.GetEndNode(node), nextBoundaryNode, 0.0);
					}
				}
				// An empty level has no members to carry the links, so its centre connects
				// straight to the neighbouring boundaries and the chain of levels stays unbroken.
				if (level.isEmpty())
				{
					if (previousBoundary != null)
					{
						this.pathFinder.IsFeasible(previousBoundary, levelCenter, levelSpacing);
						this.constraintGraph.AddWeightedEdge(previousBoundaryNode, centerNode, levelSpacing);
					}
					if (levelIterator.hasNext())
					{
						this.pathFinder.IsFeasible(levelCenter, nextBoundary, 0.0);
						this.constraintGraph.AddWeightedEdge(centerNode, nextBoundaryNode, 0.0);
					}
				}
				previousBoundary = nextBoundary;
				previousBoundaryNode = nextBoundaryNode;
				previousMaxSize = maxSize;
			}
			// The levels were walked in reverse for orientations 2 and 3; reversing the centre
			// list again brings it back to the settings' list order.
			if (this.settings.GetOrientation() == 3 || this.settings.GetOrientation() == 2)
			{
				global::java.util.Collections.reverse(this.levelObjects);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::java.util.List GetOrderedLevels()
		{
			global::com.soldetro.util.TSArrayList levels = new global::com.soldetro.util.TSArrayList(this.settings.GetNodeLists());
			// Orientations 2 and 3 process the levels in reverse list order.
			if (this.settings.GetOrientation() == 3 || this.settings.GetOrientation() == 2)
			{
				global::java.util.Collections.reverse(levels);
			}
			return levels;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AlignLevels()
		{
			int orientation = 0;
			if (this.IsVertical())
			{
				orientation = 1;
			}
			global::java.util.Iterator iterator = this.settings.GetNodeLists().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				this.AlignLevel((global::java.util.List)iterator.next(), orientation, this.settings.GetMode());
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyConstraints()
		{
			this.allFulfilled = true;
			global::java.util.Iterator iterator = this.settings.GetConstraints().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				global::com.soldetro.service.TSConstraint constraint = (global::com.soldetro.service.TSConstraint)iterator.next();
				if (constraint.isFulfilled())
				{
					if (constraint is global::com.soldetro.service.layout.TSAlignmentConstraint)
					{
						global::com.soldetro.service.layout.TSAlignmentConstraint alignment = (global::com.soldetro.service.layout.TSAlignmentConstraint)constraint;
						if (!this.IsOrientationCrossing(alignment))
						{
							this.ApplyAlignment(alignment);
						}
					}
					else if (constraint is global::com.soldetro.service.layout.TSSeparationConstraint)
					{
						global::com.soldetro.service.layout.TSSeparationConstraint separation = (global::com.soldetro.service.layout.TSSeparationConstraint)constraint;
						if (this.IsDirectionMatching(separation))
						{
							this.ApplySeparation(separation);
						}
					}
					else if (constraint is global::com.soldetro.service.layout.TSSequenceConstraint)
					{
						global::com.soldetro.service.layout.TSSequenceConstraint sequence = (global::com.soldetro.service.layout.TSSequenceConstraint)constraint;
						if (this.IsDirectionMatching(sequence))
						{
							this.ApplySequence(sequence);
						}
					}
					else if (constraint is global::com.soldetro.service.layout.TSBandFloatingRegionConstraint)
					{
						global::com.soldetro.service.layout.TSBandFloatingRegionConstraint region = (global::com.soldetro.service.layout.TSBandFloatingRegionConstraint)constraint;
						if (!this.IsOrientationCrossing(region))
						{
							this.ApplyBandFloatingRegion(region);
						}
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private global::System.Boolean IsVertical()
		{
			// Orientations 1 and 3 are vertical; 0, 2 and any other value are horizontal.
			return this.settings.GetOrientation() == 1 || this.settings.GetOrientation() == 3;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			this.settings = (global::com.soldetro.common.LayoutSettings3)this.GetInput();
			this.Initialize();
			this.BuildLevels();
			this.ApplyConstraints();
			this.AlignLevels();
			// Bundles the pathFinder, level centres, graph, mode-0 groups and fulfilment flag
			// under the setter names LayoutContext5 uses.
			global::com.soldetro.common.LayoutContext5 result = new global::com.soldetro.common.LayoutContext5();
			result.SetGraphVars(this.pathFinder);
			result.SetChains(this.levelObjects);
			result.SetSolver(this.constraintGraph);
			result.SetNodeList(this.alignedGroups);
			result.SetDirty(this.allFulfilled);
			this.SetOutput(result);
		}
	}
}
