/*
 * Normalizes a segment layout by solving spacing constraints in passes that alternate between the
 * horizontal and vertical axes. Supports is the entry point: it binds a ConstraintSystem, splits
 * its nodes and points by axis and, if there are nodes, runs RunPasses with a pass count and
 * alignment start chosen from mode. RunPasses builds shared state once (node groups, compactor,
 * bounds, group spacing constraints) and then runs RunPass on the start axis, switching axis
 * before each later pass. Each pass reuses spacing left by the previous pass, builds and solves a
 * constraint graph, realigns shapes, propagates coordinates, redistributes spacing, renumbers
 * segments and realigns nodes. The fields hold state shared by these steps and are only set once
 * Supports runs.
 */
using java.util;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public sealed class NormalizationStep : java.lang.Object, ILayoutOption
	{
		/// <summary>
		/// Set by Supports; null until then, so no private step may run before Supports.
		/// </summary>
		private ConstraintSystem constraintSystem;

		/// <summary>
		/// Splits the system's nodes by axis and tracks which axis the current pass works on.
		/// </summary>
		private AxisPartition partition;

		private bool applyGroupSpacing;

		private IRouteFilter routeFilter;

		/// <summary>
		/// Spacing constraints between neighbouring segments, built once per run and used by every
		/// pass only when applyGroupSpacing is true.
		/// </summary>
		private ConstraintSet groupSpacing;

		/// <summary>
		/// Created in Prepare; it decides which segments are locked or separated during moves and
		/// solving.
		/// </summary>
		private PageCompactor compactor;

		/// <summary>
		/// Chooses the pass schedule in Supports; 1 by default, and values other than 0, 1 or 2
		/// give three passes aligning from the first.
		/// </summary>
		private int mode;

		/// <summary>
		/// Bounds taken once in Prepare and passed as constraints to every solve.
		/// </summary>
		private List bounds;

		public NormalizationStep(bool applyGroupSpacing)
		{
			int apply = (applyGroupSpacing ? 1 : 0);
			this.mode = 1;
			constraintSystem = null;
			this.applyGroupSpacing = apply != 0;
		}

		public void SetMode(int mode)
		{
			this.mode = mode;
		}

		/// <summary>
		/// Pass 0 runs on the start axis and every later pass switches axis first, so with three
		/// passes the order is A, B, A. firstPass is true for passes 0 and 1, the first pass on
		/// each axis. A pass gets true for skipFixed once its index reaches alignFrom: with
		/// alignFrom 1 only pass 0 gets false.
		/// </summary>
		private void RunPasses(int alignFrom, int passCount)
		{
			this.Prepare();
			this.compactor.Compact(this.constraintSystem.AllInequalities());
			this.BuildSpacingConstraints();
			this.partition.SetCurrentAxis(this.GetStartAxis());
			int pass = 0;
			this.RunPass(true, pass >= alignFrom);
			pass = 1;
			while (true)
			{
				if (pass >= passCount)
				{
					break;
				}
				this.partition.SwitchAxis();
				this.RunPass(pass == 1, pass >= alignFrom);
				pass++;
			}
		}

		/// <summary>
		/// Reapplies spacing saved by DistributeSpacing on the previous pass: the segment's forward
		/// coordinate becomes its low coordinate minus the start neighbour's spaceX, and its
		/// reverse coordinate becomes its high coordinate plus the end neighbour's spaceY. Each is
		/// applied only when that neighbour shares the segment's endpoint pair and has the value
		/// set.
		/// </summary>
		private void ApplySpacing(EditableSegment segment)
		{
			OrientedSegment start = segment.GetStartNeighbor();
			OrientedSegment end = segment.GetEndNeighbor();
			if ((object)segment.GetEndpointPair() == (object)start.GetEndpointPair() && !start.IsSpaceXUnset())
			{
				segment.SetForwardCoord(segment.GetLowCoord() - start.GetSpaceX());
			}
			if ((object)segment.GetEndpointPair() == (object)end.GetEndpointPair() && !end.IsSpaceYUnset())
			{
				segment.SetReverseCoord(segment.GetHighCoord() + end.GetSpaceY());
			}
		}

		/// <summary>
		/// Moves the segment only in the requested direction: forward raises its cross coordinate,
		/// backward lowers it. A coordinate that needs no move leaves the segment unchanged and
		/// returns true; false means the compactor had it locked. After a move the previous and
		/// next segments, plus any level segments whose backward or forward neighbour is this one,
		/// take the new coordinate as their start or end so the connected ends stay joined.
		/// </summary>
		private bool TryMove(EditableSegment segment, double coordinate, bool forward)
		{
			bool moved = true;
			if (forward && coordinate > segment.GetCrossCoord() || !forward && coordinate < segment.GetCrossCoord())
			{
				moved = !this.compactor.IsLocked(segment);
				if (moved)
				{
					segment.SetCrossCoord(coordinate);
					if (segment.GetPreviousSegment() != null)
					{
						((EditableSegment)segment.GetPreviousSegment()).SetEndCoord(coordinate);
					}
					if (segment.GetNextSegment() != null)
					{
						((EditableSegment)segment.GetNextSegment()).SetStartCoord(coordinate);
					}
					List attached = this.constraintSystem.GetLevelSegments(segment);
					if (attached != null)
					{
						Iterator enumerator = attached.iterator();
						while (enumerator.hasNext())
						{
							EditableSegment other = (EditableSegment)enumerator.next();
							if ((object)other.GetBackwardNeighbor() == (object)segment)
							{
								other.SetStartCoord(segment.GetCrossCoord());
							}
							if ((object)other.GetForwardNeighbor() == (object)segment)
							{
								other.SetEndCoord(segment.GetCrossCoord());
							}
						}
					}
				}
			}
			return moved;
		}

		/// <summary>
		/// Splits the gap between two segments into the lower one's spaceY and the upper one's
		/// spaceX, starting each unset value at half the measured need. If the gap is too small,
		/// the usable part (distance minus tolerance) is shared in proportion: distance 8,
		/// tolerance 1, spaces 6 and 3 give 7*6/9 = 4.67 and 2.33. A zero side leaves the whole
		/// usable part to the other side, and a gap or need below tolerance sets both to zero.
		/// </summary>
		private void SpreadSpacing(EditableSegment first, EditableSegment second)
		{
			// Swapping first puts the lower cross coordinate first, so first's upper space and
			// second's lower space face each other.
			if (first.GetCrossCoord() > second.GetCrossCoord())
			{
				EditableSegment swap = first;
				first = second;
				second = swap;
			}
			double required = this.routeFilter.Measure(constraintSystem, first, second);
			double firstSpace = first.GetSpaceY();
			double secondSpace = second.GetSpaceX();
			double distance = java.lang.Math.abs(first.GetCrossCoord() - second.GetCrossCoord());
			double tolerance = constraintSystem.Tolerance();
			if (first.IsSpaceYUnset())
			{
				firstSpace = required / 2.0;
				first.SetSpaceY(firstSpace);
			}
			if (second.IsSpaceXUnset())
			{
				secondSpace = required / 2.0;
				second.SetSpaceX(secondSpace);
			}
			if (distance < firstSpace + secondSpace + tolerance)
			{
				if (distance < tolerance || required < tolerance)
				{
					firstSpace = 0;
					secondSpace = 0;
				}
				else
				{
					if (firstSpace > 0 && secondSpace > 0)
					{
						firstSpace = (distance - tolerance) * firstSpace / (secondSpace + firstSpace);
						secondSpace = (distance - tolerance) - firstSpace;
					}
					else if (firstSpace == 0)
					{
						secondSpace = (distance - tolerance);
					}
					else
					{
						firstSpace = (distance - tolerance);
					}
					if (firstSpace < -tolerance)
					{
						firstSpace = 0;
					}
					if (secondSpace < -tolerance)
					{
						secondSpace = 0;
					}
				}
				first.SetSpaceY(firstSpace);
				second.SetSpaceX(secondSpace);
			}
		}

		/// <summary>
		/// Each side spans between the cross coordinates of the two sides next to it: first and
		/// third run from fourth to second, fourth and second run from first to third.
		/// </summary>
		private void AlignSides(RectangularShape shape)
		{
			shape.GetFirstSide().SetForwardCoord(shape.GetFourthSide().GetCrossCoord());
			shape.GetFirstSide().SetReverseCoord(shape.GetSecondSide().GetCrossCoord());
			shape.GetThirdSide().SetForwardCoord(shape.GetFourthSide().GetCrossCoord());
			shape.GetThirdSide().SetReverseCoord(shape.GetSecondSide().GetCrossCoord());
			shape.GetFourthSide().SetForwardCoord(shape.GetFirstSide().GetCrossCoord());
			shape.GetFourthSide().SetReverseCoord(shape.GetThirdSide().GetCrossCoord());
			shape.GetSecondSide().SetForwardCoord(shape.GetFirstSide().GetCrossCoord());
			shape.GetSecondSide().SetReverseCoord(shape.GetThirdSide().GetCrossCoord());
		}

		/// <summary>
		/// Room along the segment's shape: the distance between the two opposite side coordinates
		/// when the compactor reports the two neighbours as separated, otherwise the shape's width
		/// for horizontal segments or its height for vertical ones.
		/// </summary>
		private double GetAvailableExtent(OrientedSegment segment)
		{
			RectangularShape shape = (RectangularShape)segment.GetEndpointPair();
			OrientedSegment start = segment.GetStartNeighbor();
			OrientedSegment end = segment.GetEndNeighbor();
			double result;
			if ((object)segment.GetOrientationNode() == (object)Orientation.Horizontal)
			{
				if (this.compactor.IsSeparated(start, end))
				{
					result = (double) (shape.GetThirdSideCoordinate() - shape.GetFirstSideCoordinate());
				}
				else
				{
					result = (double) shape.GetSize().getWidth();
				}
			}
			else
			{
				if (this.compactor.IsSeparated(start, end))
				{
					result = (double) (shape.GetSecondSideCoordinate() - shape.GetFourthSideCoordinate());
				}
				else
				{
					result = (double) shape.GetSize().getHeight();
				}
			}
			return result;
		}

		/// <summary>
		/// Never returns less than the system tolerance, even when the measured spacing is smaller.
		/// </summary>
		private double GetSpacing(OrientedSegment first, OrientedSegment second)
		{
			return java.lang.Math.max(this.constraintSystem.Tolerance(), this.routeFilter.Measure(this.constraintSystem, first, second));
		}

		/// <summary>
		/// Each child runs from the cross coordinate of the segment before it to that of the
		/// segment after it, with the start and end ports at the two ends. With children c1, c2,
		/// c3, c1 spans start port to c2, c2 spans c1 to c3, and c3 spans c2 to the end port. The
		/// path needs at least one child, since the first next() call comes before any hasNext
		/// check.
		/// </summary>
		private void AlignPath(RoutedPath path)
		{
			Iterator enumerator = path.GetChildren().iterator();
			EditableSegment current = (EditableSegment)path.GetStartPort();
			EditableSegment next = (EditableSegment)enumerator.next();
			while (enumerator.hasNext())
			{
				EditableSegment previous = current;
				current = next;
				next = (EditableSegment)enumerator.next();
				current.SetStartCoord(previous.GetCrossCoord());
				current.SetEndCoord(next.GetCrossCoord());
			}
			OrientedSegment endPort = path.GetEndPort();
			next.SetStartCoord(current.GetCrossCoord());
			next.SetEndCoord(endPort.GetCrossCoord());
		}

		/// <summary>
		/// Returns null when the edge has no source node.
		/// </summary>
		private EditableSegment GetSourceSegment(TSEdge edge)
		{
			EditableSegment result = null;
			DataNode node = (DataNode)edge.getSourceNode();
			if (node != null)
			{
				result = (EditableSegment)node.GetValue();
			}
			return result;
		}

		/// <summary>
		/// Every polygon is aligned in the first loop before any connector path is aligned in the
		/// second.
		/// </summary>
		private void AlignShapes(List shapes)
		{
			Iterator enumerator = shapes.iterator();
			while (enumerator.hasNext())
			{
				PathShape shape = (PathShape)enumerator.next();
				if (shape.IsPolygon())
				{
					this.AlignSides((RectangularShape)shape);
				}
			}
			enumerator = shapes.iterator();
			while (enumerator.hasNext())
			{
				PathShape shape = (PathShape)enumerator.next();
				if (shape.IsConnector())
				{
					this.AlignPath((RoutedPath)shape);
				}
			}
		}

		/// <summary>
		/// Rebuilding the level map afterwards keeps the GetLevelSegments results used by TryMove
		/// and BuildSpacingConstraints in step with the new alignment.
		/// </summary>
		private void AlignNodes(bool skipFixed)
		{
			NodeAligner aligner = new NodeAligner(this.partition, this.constraintSystem, this.compactor);
			aligner.SetSkipFixed(skipFixed);
			aligner.SetForceCost(false);
			aligner.SetCostEnabled(true);
			aligner.Align();
			this.constraintSystem.RebuildLevelMap();
		}

		/// <summary>
		/// Steps run in a fixed order: spacing from the previous pass is applied before solving,
		/// and DistributeSpacing reads the graph that BuildConstraintGraph stored on the current
		/// axis set.
		/// </summary>
		private void RunPass(bool firstPass, bool skipFixed)
		{
			TSServiceInterruptHelper.isInterrupted();
			this.ApplyAllSpacing();
			this.BuildConstraintGraph(firstPass);
			this.SolveConstraints();
			this.AlignAll();
			this.Propagate();
			this.DistributeSpacing();
			this.RenumberSegments();
			this.AlignNodes(skipFixed);
		}

		/// <summary>
		/// Returns null when the edge has no target node.
		/// </summary>
		private EditableSegment GetTargetSegment(TSEdge edge)
		{
			EditableSegment result = null;
			DataNode node = (DataNode)edge.getTargetNode();
			if (node != null)
			{
				result = (EditableSegment)node.GetValue();
			}
			return result;
		}

		/// <summary>
		/// Applies the ordering stored for each root node in the node groups built by Prepare, and
		/// stores the result graph on the current axis set for the solver, propagation and spacing
		/// steps.
		/// </summary>
		private void BuildConstraintGraph(bool firstPass)
		{
			TSServiceInterruptHelper.isInterrupted();
			ConstraintGraphBuilder builder = new ConstraintGraphBuilder(this.constraintSystem, this.routeFilter, this.partition.GetCurrentAxisSet(), firstPass);
			Map groups = this.partition.GetNodeGroups();
			Iterator enumerator = this.constraintSystem.RootNodes().iterator();
			while (enumerator.hasNext())
			{
				List ordering = (List)groups.get(enumerator.next());
				builder.ApplyOrdering(ordering);
			}
			this.partition.GetCurrentAxisSet().SetGraph(builder.GetResultGraph());
		}

		/// <summary>
		/// When nodes exist, each axis is selected once and the selection is then cleared, so no
		/// axis is current until RunPasses sets the start axis.
		/// </summary>
		private bool HasNodes()
		{
			TSServiceInterruptHelper.isInterrupted();
			bool hasNodes = this.partition.GetNodes().size() > 0;
			if (hasNodes)
			{
				this.partition.SetCurrentAxis(Orientation.Horizontal);
				this.partition.SetCurrentAxis(Orientation.Vertical);
				this.partition.SetCurrentAxis(null);
			}
			return hasNodes;
		}

		/// <summary>
		/// Runs once per Supports call, before any pass; groupSpacing is sized to the number of
		/// sorted groups.
		/// </summary>
		private void Prepare()
		{
			TSServiceInterruptHelper.isInterrupted();
			this.partition.nodeGroups = this.constraintSystem.BuildAdjacency();
			this.ResetShapeSpacing();
			List list = this.constraintSystem.SortedGroups();
			this.groupSpacing = new ConstraintSet(false, list.size());
			this.compactor = new PageCompactor(this.constraintSystem);
			this.bounds = this.constraintSystem.AllBounds();
		}

		/// <summary>
		/// For each segment that has level segments, chains its start neighbour, the level segments
		/// in list order and its end neighbour, and sums the spacing between each pair. The factor
		/// stretches every upper bound when the segment has more room than needed: available 30
		/// against spacings 5+5+5 gives factor 2 and bounds of 10. Less room gives factor 1. A
		/// first or last level segment with no previous and no next segment gets no edge to the
		/// neighbour if the segment at its other end has less room.
		/// </summary>
		private void BuildSpacingConstraints()
		{
			List list = this.constraintSystem.SortedGroups();
			this.groupSpacing.Clear();
			Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				EditableSegment segment = (EditableSegment)enumerator.next();
				List attached = this.constraintSystem.GetLevelSegments(segment);
				if (attached != null && !attached.isEmpty())
				{
					Iterator enumerator2 = attached.iterator();
					EditableSegment start = (EditableSegment)segment.GetStartNeighbor();
					EditableSegment end = (EditableSegment)segment.GetEndNeighbor();
					EditableSegment previous = start;
					EditableSegment current = (EditableSegment)enumerator2.next();
					double spacing = this.GetSpacing(previous, current);

					while (enumerator2.hasNext())
					{
						previous = current;
						current = (EditableSegment)enumerator2.next();
						spacing += this.GetSpacing(previous, current);
					}

					spacing += this.GetSpacing(current, end);
					double available = this.GetAvailableExtent(segment);
					// The factor never drops below 1, so the upper bounds are never smaller than
					// the measured spacing.
					double factor = java.lang.Math.max(1.0, available / spacing);
					enumerator2 = attached.iterator();
					previous = start;
					current = (EditableSegment)enumerator2.next();
					bool addFirst = true;
					if (current.GetPrevious() == null && current.GetNext() == null)
					{
						OrientedSegment other;
						if ((object)current.GetSCoon() == (object)segment)
						{
							other = current.GetTCoon();
						}
						else
						{
							other = current.GetSCoon();
						}

						double otherExtent = this.GetAvailableExtent(other);
						if (otherExtent < available)
						{
							addFirst = false;
						}
					}

					if (addFirst)
					{
						spacing = this.GetSpacing(previous, current);
						this.groupSpacing.AddOrMerge(new BoundedSpanEdge(previous, current, 0.0, spacing * factor));
					}
					while (enumerator2.hasNext())
					{
						previous = current;
						current = (EditableSegment)enumerator2.next();
						spacing = this.GetSpacing(previous, current);
						this.groupSpacing.AddOrMerge(new BoundedSpanEdge(previous, current, 0.0, spacing * factor));
					}

					bool addLast = true;
					// After the loop, current is the last attached segment, so this mirrors the
					// first-edge check for the end neighbour.
					if (current.GetPrevious() == null && current.GetNext() == null)
					{
						OrientedSegment other;
						if ((object)current.GetSCoon() == (object)segment)
						{
							other = current.GetTCoon();
						}
						else
						{
							other = current.GetSCoon();
						}

						double otherExtent = this.GetAvailableExtent(other);
						if (otherExtent < available)
						{
							addLast = false;
						}
					}

					if (addLast)
					{
						spacing = this.GetSpacing(current, end);
						this.groupSpacing.AddOrMerge(new BoundedSpanEdge(current, end, 0.0, spacing * factor));
					}
				}
			}
		}

		/// <summary>
		/// Collects spacing constraints, the bounds from Prepare, the axis set's own constraints
		/// and, if enabled, the group spacing, then solves for the current axis.
		/// </summary>
		private void SolveConstraints()
		{
			TSServiceInterruptHelper.isInterrupted();
			AxisGroup axisSet = this.partition.GetCurrentAxisSet();
			ConstraintSolver solver = new ConstraintSolver(axisSet, this.constraintSystem.Tolerance(), this.constraintSystem.Scale(), this.compactor);
			solver.AddSpacingConstraints(this.constraintSystem, this.routeFilter);
			solver.AddConstraints(this.bounds);
			solver.CollectGroupConstraints(axisSet.GetConstraints());
			if (this.applyGroupSpacing)
			{
				solver.CollectGroupConstraints(this.groupSpacing);
			}
			solver.Solve();
		}

		/// <summary>
		/// The backward sweep runs only when the forward sweep hit a locked segment; RunPass
		/// ignores the result.
		/// </summary>
		private bool Propagate()
		{
			TSServiceInterruptHelper.isInterrupted();
			bool moved = this.PropagateForward();
			if (!moved)
			{
				moved = this.PropagateBackward();
			}
			return moved;
		}

		/// <summary>
		/// Follows the axis set's order and raises each edge target to at least its source's
		/// coordinate. The non-short-circuit &amp;= still tries every edge after a failure.
		/// </summary>
		private bool PropagateForward()
		{
			bool moved = true;
			List list = this.partition.GetCurrentAxisSet().GetOrder();
			Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				DataNode node = (DataNode)enumerator.next();
				EditableSegment segment = (EditableSegment)node.GetValue();
				Iterator enumerator2 = node.outEdges().iterator();
				while (enumerator2.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator2.next();
					DataNode target = (DataNode)edge.getTargetNode();
					EditableSegment targetSegment = (EditableSegment)target.GetValue();
					moved &= this.TryMove(targetSegment, segment.GetCrossCoord(), true);
				}
			}
			return moved;
		}

		/// <summary>
		/// Walks the order in reverse and lowers each edge source to at most its target's
		/// coordinate.
		/// </summary>
		private bool PropagateBackward()
		{
			bool moved = true;
			List list = this.partition.GetCurrentAxisSet().GetOrder();
			for (int i = list.size() - 1; i >= 0; i--)
			{
				DataNode node = (DataNode)list.get(i);
				EditableSegment segment = (EditableSegment)node.GetValue();
				Iterator enumerator = node.inEdges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator.next();
					DataNode source = (DataNode)edge.getSourceNode();
					EditableSegment sourceSegment = (EditableSegment)source.GetValue();
					moved &= this.TryMove(sourceSegment, segment.GetCrossCoord(), false);
				}
			}
			return moved;
		}

		private void AlignAll()
		{
			this.AlignShapes(this.partition.GetNodes());
			this.AlignShapes(this.constraintSystem.AddedNodes());
		}

		/// <summary>
		/// Clears all spacing on the current axis before spreading it along each graph edge, so
		/// values from earlier passes do not build up; ApplySpacing uses the result in the next
		/// pass.
		/// </summary>
		private void DistributeSpacing()
		{
			Iterator enumerator = this.partition.GetCurrentNodes().iterator();
			while (enumerator.hasNext())
			{
				EditableSegment segment = (EditableSegment)enumerator.next();
				segment.ResetSpaceX();
				segment.ResetSpaceY();
			}
			CollectionGraph graph = this.partition.GetCurrentAxisSet().GetGraph();
			enumerator = graph.edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				this.SpreadSpacing(this.GetSourceSegment(edge), this.GetTargetSegment(edge));
			}
		}

		private void ApplyAllSpacing()
		{
			Iterator enumerator = this.partition.GetCurrentNodes().iterator();
			while (enumerator.hasNext())
			{
				this.ApplySpacing((EditableSegment)enumerator.next());
			}
		}

		/// <summary>
		/// Sorts the list returned by GetCurrentNodes with SortKeyComparator and then numbers the
		/// segments of that list from 0 in iteration order.
		/// </summary>
		private void RenumberSegments()
		{
			TSSort.sort(this.partition.GetCurrentNodes(), new SortKeyComparator());
			int order = 0;
			Iterator enumerator = this.partition.GetCurrentNodes().iterator();
			while (enumerator.hasNext())
			{
				EditableSegment segment = (EditableSegment)enumerator.next();
				segment.SetOrder(order);
				order++;
			}
		}

		/// <summary>
		/// Clears spacing on the child segments of every shape, across both axes.
		/// </summary>
		private void ResetShapeSpacing()
		{
			Iterator enumerator = this.partition.GetNodes().iterator();
			while (enumerator.hasNext())
			{
				PathShape shape = (PathShape)enumerator.next();
				Iterator enumerator2 = shape.GetChildren().iterator();
				while (enumerator2.hasNext())
				{
					EditableSegment segment = (EditableSegment)enumerator2.next();
					segment.ResetSpaceX();
					segment.ResetSpaceY();
				}
			}
		}

		/// <summary>
		/// Starts on the axis with fewer nodes, and on vertical when the counts tie: 4 horizontal
		/// against 7 vertical starts horizontal.
		/// </summary>
		private Orientation GetStartAxis()
		{
			int verticalCount = this.partition.GetAxisNodes(Orientation.Vertical).size();
			int horizontalCount = this.partition.GetAxisNodes(Orientation.Horizontal).size();
			Orientation result = Orientation.Vertical;
			if (horizontalCount < verticalCount)
			{
				result = Orientation.Horizontal;
			}
			return result;
		}

		public int GetMode() => mode;

		public string GetName() => "Normalization";

		/// <summary>
		/// Runs the whole normalization as well as answering the check. Mode 0 gives 2 passes
		/// aligning from pass 1, mode 1 gives 3 from pass 1, mode 2 gives 4 from pass 2. Returns
		/// false, and does no work beyond partitioning, when the system has no nodes.
		/// </summary>
		public bool Supports(ConstraintSystem system)
		{
			this.constraintSystem = system;
			this.routeFilter = system.Context();
			this.partition = new AxisPartition(this.constraintSystem.Nodes(), this.constraintSystem.Points());
			bool hasNodes = this.HasNodes();
			if (hasNodes)
			{
				int passCount = 3;
				int alignFrom = 0;
				switch (this.mode)
				{
				case 0:
					passCount = 2;
					alignFrom = 1;
					break;
				case 1:
					passCount = 3;
					alignFrom = 1;
					break;
				case 2:
					passCount = 4;
					alignFrom = 2;
					break;
				}
				this.RunPasses(alignFrom, passCount);
			}
			return hasNodes;
		}
	}
}
