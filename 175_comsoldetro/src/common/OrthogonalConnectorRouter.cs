/*
 * Reroutes edges whose end connectors are in a given set so that they leave and enter nodes by
 * orthogonal detours around node corners, and places four groups of nodes in bands around the rest
 * of the graph. RouteEdges chooses, for each such end, a start point on the node border and a
 * target corner. CreateBendPoints turns that pair into up to three bend points, stored per
 * connector in connectorBends. SpaceBendsAround then moves parallel segments on each node side
 * into separate lanes BendSpacing apart, and the bends are joined into each edge's path.
 * ArrangeNodesAroundBounds first spreads each group along its band with a spacing solver, then
 * moves the groups outside the bounds of the remaining nodes.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
    public abstract class OrthogonalConnectorRouter : AlgorithmBase
	{
		/// <summary>
		/// Maps each connector to its list of bend points, which starts at the node border and runs
		/// outward. ComputeEndBends fills it, SpaceBendsAround shifts the points, and RouteEdges
		/// reads it; RouteEdges clears it at the start of each pass.
		/// </summary>
		private Map connectorBends;

		/// <summary>
		/// Gap between a node side and the first lane, and between neighbouring parallel lanes.
		/// </summary>
		private const double BendSpacing = 12d;

		/// <summary>
		/// Returns the node side nearest the connector center: 0 left, 1 right, 2 bottom, 3 top.
		/// Returns -1 when even the nearest side is farther than the tolerance below.
		/// </summary>
		private int GetConnectorSide(TSConnector connector)
		{
			TSDNode owner = (TSDNode)connector.getOwner();
			double leftDistance = Math.abs(owner.getLocalLeft() - connector.getLocalCenterX());
			double rightDistance = Math.abs(owner.getLocalRight() - connector.getLocalCenterX());
			double bottomDistance = Math.abs(owner.getLocalBottom() - connector.getLocalCenterY());
			double topDistance = Math.abs(owner.getLocalTop() - connector.getLocalCenterY());
			// Comparisons are strict, so a tie keeps the earlier side in the order left, right,
			// bottom, top.
			int side = 0;
			double minDistance = leftDistance;
			if (rightDistance < minDistance)
			{
				minDistance = rightDistance;
				side = 1;
			}
			if (bottomDistance < minDistance)
			{
				minDistance = bottomDistance;
				side = 2;
			}
			if (topDistance < minDistance)
			{
				minDistance = topDistance;
				side = 3;
			}
			// The tolerance grows with node size; for a node 100 wide and 50 high it is 150/1000 =
			// 0.15.
			if (minDistance > (owner.getLocalWidth() + owner.getLocalHeight()) / 1000d)
			{
				side = -1;
			}
			return side;
		}

		/// <summary>
		/// Builds bend lists only for the ends flagged as routed. An unflagged end takes part only
		/// through its center point, is not filtered, and gets no list.
		/// </summary>
		private void ComputeEndBends(TSDEdge edge, bool atSource, bool atTarget)
		{
			TSDNode sourceNode = (TSDNode)edge.getSourceNode();
			TSDNode targetNode = (TSDNode)edge.getTargetNode();
			TSConstRect sourceBounds = sourceNode.getLocalBounds();
			TSConstRect targetBounds = targetNode.getLocalBounds();
			List sourceCandidates = new TSArrayList(5);
			List targetCandidates = new TSArrayList(5);
			TSPoint sourcePoint = new TSPoint(edge.getLocalSourceCenter());
			TSPoint targetPoint = new TSPoint(edge.getLocalTargetCenter());
			// LeavesInward and CreateBendPoints later compare these points to the bounds' sides by
			// exact equality.
			if (atSource)
			{
				sourcePoint.moveOnBounds(sourceBounds);
			}
			if (atTarget)
			{
				targetPoint.moveOnBounds(targetBounds);
			}
			sourceCandidates.@add(sourcePoint);
			targetCandidates.@add(targetPoint);
			// Each routed end may also start from one of the four corners of its node, giving up
			// to 5x5 pairs.
			if (atSource)
			{
				sourceCandidates.@add(new TSConstPoint(sourceBounds.getLeft(), sourceBounds.getBottom()));
				sourceCandidates.@add(new TSConstPoint(sourceBounds.getLeft(), sourceBounds.getTop()));
				sourceCandidates.@add(new TSConstPoint(sourceBounds.getRight(), sourceBounds.getBottom()));
				sourceCandidates.@add(new TSConstPoint(sourceBounds.getRight(), sourceBounds.getTop()));
			}
			if (atTarget)
			{
				targetCandidates.@add(new TSConstPoint(targetBounds.getLeft(), targetBounds.getBottom()));
				targetCandidates.@add(new TSConstPoint(targetBounds.getLeft(), targetBounds.getTop()));
				targetCandidates.@add(new TSConstPoint(targetBounds.getRight(), targetBounds.getBottom()));
				targetCandidates.@add(new TSConstPoint(targetBounds.getRight(), targetBounds.getTop()));
			}
			double bestCost = double.PositiveInfinity;
			TSConstPoint bestSource = null;
			TSConstPoint bestTarget = null;
			Iterator sourceIterator = sourceCandidates.iterator();
			while (sourceIterator.hasNext())
			{
				TSConstPoint sourceCandidate = (TSConstPoint)sourceIterator.next();
				Iterator targetIterator = targetCandidates.iterator();
				while (targetIterator.hasNext())
				{
					TSConstPoint targetCandidate = (TSConstPoint)targetIterator.next();
					// A pair is kept only if each routed candidate lies on a side of its node and
					// the opposite candidate is on or beyond that side's line.
					if (!atSource || !LeavesInward(sourceCandidate, targetCandidate, sourceBounds))
					{
						if (!atTarget || !LeavesInward(targetCandidate, sourceCandidate, targetBounds))
						{
							// Cost is the straight distance plus each candidate's Manhattan offset
							// from its start point. For example, a source at (100,25) on the right
							// side and a target at (300,25) cost 200 with no corner.
							double cost = sourceCandidate.distance(targetCandidate)
								+ Math.abs(sourceCandidate.getX() - sourcePoint.getX())
								+ Math.abs(sourceCandidate.getY() - sourcePoint.getY())
								+ Math.abs(targetCandidate.getX() - targetPoint.getX())
								+ Math.abs(targetCandidate.getY() - targetPoint.getY());
							if (cost < bestCost)
							{
								bestCost = cost;
								bestSource = sourceCandidate;
								bestTarget = targetCandidate;
							}
						}
					}
				}
			}
			// When the start point itself wins, CreateBendPoints returns an empty list for that
			// end.
			if (atSource)
			{
				connectorBends.put(edge.getSourceConnector(), CreateBendPoints(sourcePoint, bestSource, sourceBounds));
			}
			if (atTarget)
			{
				connectorBends.put(edge.getTargetConnector(), CreateBendPoints(targetPoint, bestTarget, targetBounds));
			}
		}

		/// <summary>
		/// Returns the center at the far end of the node's first outgoing edge, else its first
		/// incoming edge, else its first disconnected edge. The node is assumed to have at least
		/// one edge.
		/// </summary>
		private TSConstPoint GetOppositeCenter(TSDNode node)
		{
			TSConstPoint center;
			if (node.outDegree() > 0)
			{
				center = ((TSDEdge)node.outEdge()).getTargetCenter();
			}
			else if (node.inDegree() > 0)
			{
				center = ((TSDEdge)node.inEdge()).getSourceCenter();
			}
			else
			{
				TSDEdge edge = (TSDEdge)node.disconnectedEdges().@get(0);
				if (edge.getSourceNode() == node)
				{
					center = edge.getTargetCenter();
				}
				else
				{
					center = edge.getSourceCenter();
				}
			}
			return center;
		}

		/// <summary>
		/// Moves the first segments on one side of the node into lanes outside that side and
		/// returns the outermost lane coordinate. Segments whose points increase go into lanes in
		/// reverse sorted order; the other segments are placed forward from the first lane.
		/// Example: on a right side at x=100 with two increasing segments only, the later one goes
		/// to 112, the earlier to 124, and 124 is returned.
		/// </summary>
		private double SpreadFirstSegments(TSDNode node, List segments, int side)
		{
			bool vertical = side == 2 || side == 3;
			SortSegments(segments, vertical);
			double start = node.getLocalLeft();
			// Left and bottom lanes grow toward smaller coordinates and right and top lanes toward
			// larger ones; only the right and top branches flip the sign.
			double step = -BendSpacing;
			if (side == 1)
			{
				start = node.getLocalRight();
				step = BendSpacing;
			}
			else if (side == 2)
			{
				start = node.getLocalBottom();
			}
			else if (side == 3)
			{
				start = node.getLocalTop();
				step = BendSpacing;
			}
			// Walking backwards gives the last increasing segment in sorted order the lane nearest
			// the node.
			int increasingCount = 0;
			ListIterator backward = segments.listIterator(segments.size());
			while (backward.hasPrevious())
			{
				TSPair segment = (TSPair)backward.previous();
				if (IsIncreasing(segment))
				{
					increasingCount++;
					SetSegmentCoordinate(segment, start + increasingCount * step, vertical);
				}
			}
			// The default return value assumes the larger of the two groups decides how far out
			// the lanes reach.
			double outermost = start + Math.max(increasingCount, segments.size() - increasingCount) * step;
			int otherCount = 0;
			int remainingIncreasing = increasingCount;
			double position = start + step;
			Iterator forward = segments.iterator();
			while (forward.hasNext())
			{
				TSPair segment = (TSPair)forward.next();
				if (IsIncreasing(segment))
				{
					remainingIncreasing--;
				}
				else
				{
					otherCount++;
					// When the non-increasing count reaches one less than the increasing segments
					// still ahead, and some increasing segment has already been passed, the
					// position jumps one step beyond all increasing lanes. The return value
					// becomes the lane the last non-increasing segment will take.
					if (otherCount == remainingIncreasing - 1)
					{
						if (increasingCount > remainingIncreasing)
						{
							position = start + step * (increasingCount + 1);
						}
						int rest = segments.size() - increasingCount - otherCount;
						outermost = position + step * rest;
					}
					SetSegmentCoordinate(segment, position, vertical);
					position += step;
				}
			}
			return outermost;
		}

		/// <summary>
		/// Sorts segments into the four output lists, which are cleared first so SpaceBendsAround
		/// can reuse them for its second pass.
		/// </summary>
		private void SplitBySide(TSDNode node, List segments, List left, List right, List bottom, List top)
		{
			left.clear();
			right.clear();
			bottom.clear();
			top.clear();
			Iterator iterator = segments.iterator();
			while (iterator.hasNext())
			{
				TSPair segment = (TSPair)iterator.next();
				TSConstPoint first = (TSConstPoint)((TSConstPair)segment).getFirstObject();
				TSConstPoint second = (TSConstPoint)((TSConstPair)segment).getSecondObject();
				// A segment with equal x on both ends is vertical, so it goes left or right by the
				// node's center X; every other segment goes bottom or top by center Y.
				if (first.getX() == second.getX())
				{
					if (first.getX() < node.getLocalCenterX())
					{
						left.@add(segment);
					}
					else
					{
						right.@add(segment);
					}
				}
				else if (first.getY() < node.getLocalCenterY())
				{
					bottom.@add(segment);
				}
				else
				{
					top.@add(segment);
				}
			}
		}

		/// <summary>
		/// Returns the bends that lead from a border point to a corner of the same bounds while
		/// keeping BendSpacing away from the node. Returns two bends when both lie on one side and
		/// three when the path must turn around a corner.
		/// </summary>
		private List CreateBendPoints(TSConstPoint start, TSConstPoint corner, TSConstRect bounds)
		{
			List bends = new TSArrayList(3);
			if (!start.equals(corner))
			{
				double x;
				// Same side: step out by BendSpacing, then run parallel to that side. With bounds
				// 0..100 by 0..50, start (100,25) and corner (100,50) give (112,25) and (112,50).
				if (start.getX() == corner.getX() || start.getY() == corner.getY())
				{
					if (start.getX() == corner.getX())
					{
						x = start.getX() + BendSpacing;
						if (start.getX() == bounds.getLeft())
						{
							x = start.getX() - BendSpacing;
						}
						bends.@add(new TSPoint(x, start.getY()));
						bends.@add(new TSPoint(x, corner.getY()));
					}
					else
					{
						double y = start.getY() + BendSpacing;
						if (start.getY() == bounds.getBottom())
						{
							y = start.getY() - BendSpacing;
						}
						bends.@add(new TSPoint(start.getX(), y));
						bends.@add(new TSPoint(corner.getX(), y));
					}
				}
				else
				{
					// Different sides: step out from the start side, move to the lane beyond the
					// corner's side, then line up with the corner. Start (100,25) and corner
					// (0,50) give (112,25), (112,62) and (0,62).
					double y;
					if (start.getX() == bounds.getLeft() || start.getX() == bounds.getRight())
					{
						x = bounds.getLeft() - BendSpacing;
						if (start.getX() == bounds.getRight())
						{
							x = bounds.getRight() + BendSpacing;
						}
						y = bounds.getBottom() - BendSpacing;
						if (corner.getY() == bounds.getTop())
						{
							y = bounds.getTop() + BendSpacing;
						}
						bends.@add(new TSPoint(x, start.getY()));
						bends.@add(new TSPoint(x, y));
						bends.@add(new TSPoint(corner.getX(), y));
					}
					else
					{
						x = bounds.getLeft() - BendSpacing;
						if (corner.getX() == bounds.getRight())
						{
							x = bounds.getRight() + BendSpacing;
						}
						y = bounds.getBottom() - BendSpacing;
						if (start.getY() == bounds.getTop())
						{
							y = bounds.getTop() + BendSpacing;
						}
						bends.@add(new TSPoint(start.getX(), y));
						bends.@add(new TSPoint(x, y));
						bends.@add(new TSPoint(x, corner.getY()));
					}
				}
			}
			return bends;
		}

		/// <summary>
		/// Segments are axis-parallel, so this says whether the second point lies to the right of
		/// or above the first.
		/// </summary>
		private bool IsIncreasing(TSPair segment)
		{
			TSConstPoint first = (TSConstPoint)((TSConstPair)segment).getFirstObject();
			TSConstPoint second = (TSConstPoint)((TSConstPair)segment).getSecondObject();
			return first.getX() < second.getX() || first.getY() < second.getY();
		}

		/// <summary>
		/// Sets the same coordinate on both endpoints so the segment stays axis-parallel at its new
		/// lane; a true flag sets Y, a false flag sets X.
		/// </summary>
		private void SetSegmentCoordinate(TSPair segment, double value, bool vertical)
		{
			TSPoint first = (TSPoint)((TSConstPair)segment).getFirstObject();
			TSPoint second = (TSPoint)((TSConstPair)segment).getSecondObject();
			if (vertical)
			{
				first.setY(value);
				second.setY(value);
			}
			else
			{
				first.setX(value);
				second.setX(value);
			}
		}

		/// <summary>
		/// Returns the union of the objects' local bounds, or null for a null or empty list.
		/// </summary>
		private TSConstRect GetBounds(List objects)
		{
			if (objects == null || objects.isEmpty())
			{
				return null;
			}
			// Lists with random access are read by index; others are read with one iterator, whose
			// first element seeds the rectangle.
			if (objects is RandomAccess)
			{
				TSRect bounds = new TSRect(((TSGeometricObject)objects.@get(0)).getLocalBounds());
				int count = objects.size();
				for (int i = 1; i < count; i++)
				{
					bounds.merge(((TSGeometricObject)objects.@get(i)).getLocalBounds());
				}
				return bounds;
			}
			Iterator iterator = objects.iterator();
			TSRect result = new TSRect(((TSGeometricObject)iterator.next()).getLocalBounds());
			while (iterator.hasNext())
			{
				result.merge(((TSGeometricObject)iterator.next()).getLocalBounds());
			}
			return result;
		}

		/// <summary>
		/// Places second segments in lanes beyond start, where start is the outermost first-segment
		/// lane on that side. Non-increasing segments go in sorted order, then increasing ones in
		/// reverse order, all on one running position.
		/// </summary>
		private void SpreadSecondSegments(List segments, double start, double step, bool vertical)
		{
			SortSegments(segments, vertical);
			double position = start + step;
			Iterator forward = segments.iterator();
			TSPair segment;
			while (forward.hasNext())
			{
				segment = (TSPair)forward.next();
				if (!IsIncreasing(segment))
				{
					SetSegmentCoordinate(segment, position, vertical);
					position += step;
				}
			}
			ListIterator backward = segments.listIterator(segments.size());
			while (backward.hasPrevious())
			{
				segment = (TSPair)backward.previous();
				if (IsIncreasing(segment))
				{
					SetSegmentCoordinate(segment, position, vertical);
					position += step;
				}
			}
		}

		/// <summary>
		/// Orders segments with PointAxisComparer, passing the same axis flag used for placement.
		/// </summary>
		private void SortSegments(List segments, bool vertical)
		{
			TSSort.sort(segments, (Comparator)new PointAxisComparer(this, vertical));
		}

		/// <summary>
		/// Moves each node along one axis toward the far end of its edge, while keeping neighbours
		/// at least spacing apart. A true flag moves X; a false flag moves Y.
		/// </summary>
		private void AlignNodes(List nodes, bool horizontal, double spacing)
		{
			Map positions = new TSHashMap();
			Iterator iterator = nodes.iterator();
			TSDNode node;
			while (iterator.hasNext())
			{
				node = (TSDNode)iterator.next();
				TSPoint position = new TSPoint(GetOppositeCenter(node));
				TSConnector connector = GetOppositeConnector(node);
				// If the far connector sits on a side facing this axis, the goal becomes a point
				// spacing beyond that side of its owner. A side of -1 or an off-axis side keeps
				// the far center.
				if (connector != null)
				{
					int side = GetConnectorSide(connector);
					TSDNode owner = (TSDNode)connector.getOwner();
					if (horizontal && side == 0)
					{
						position.setX(owner.getLeft() - spacing);
					}
					else if (!horizontal && side == 2)
					{
						position.setY(owner.getBottom() - spacing);
					}
					else if (horizontal && side == 1)
					{
						position.setX(owner.getRight() + spacing);
					}
					else if (!horizontal && side == 3)
					{
						position.setY(owner.getTop() + spacing);
					}
				}
				if (horizontal)
				{
					positions.put(node, new Double(position.getX()));
				}
				else
				{
					positions.put(node, new Double(position.getY()));
				}
			}
			// Nodes are sorted by their goal values so the spacing terms below link only
			// neighbours in that order.
			List sortedNodes = new TSArrayList((Collection)nodes);
			TSSort.sort(sortedNodes, (Comparator)new MapValueComparer(this, positions));
			FeasibleStartSolver solver = new FeasibleStartSolver();
			// Each node gets a squared term pulling it to its goal with weight 1, and each
			// adjacent pair in sorted order gets a length term with spacing.
			SpacingModel model = new SpacingModel(nodes.size());
			TSDNode previous = null;
			Iterator sortedIterator = sortedNodes.iterator();
			while (sortedIterator.hasNext())
			{
				node = (TSDNode)sortedIterator.next();
				((AnchoredModel)model).AddSquaredTerm(node, ((Double)positions.@get(node)).doubleValue(), 1d);
				if (previous != null)
				{
					model.AddWeightedLength(previous, node, spacing, 0d);
				}
				previous = node;
			}
			((ConstraintSolver4)model).SetConverged(false);
			// The model, marked not converged just above, gets a small step size before the solver
			// runs.
			model.SetStepSize(0.001);
			solver.Initialize((GraphObjectBase)model);
			solver.Execute();
			// The output maps each node to its solved coordinate, which replaces the node's center
			// on the chosen axis.
			EdgeValueLookup result = (EdgeValueLookup)solver.GetOutput();
			Iterator nodeIterator = nodes.iterator();
			while (nodeIterator.hasNext())
			{
				TSDNode current = (TSDNode)nodeIterator.next();
				if (horizontal)
				{
					current.setCenterX(result.GetValue(current));
				}
				else
				{
					current.setCenterY(result.GetValue(current));
				}
			}
		}

		/// <summary>
		/// Same edge choice as GetOppositeCenter, but returns the connector at the far end, which
		/// may be null.
		/// </summary>
		private TSConnector GetOppositeConnector(TSDNode node)
		{
			TSConnector connector;
			if (node.outDegree() > 0)
			{
				connector = ((TSDEdge)node.outEdge()).getTargetConnector();
			}
			else if (node.inDegree() > 0)
			{
				connector = ((TSDEdge)node.inEdge()).getSourceConnector();
			}
			else
			{
				TSDEdge edge = (TSDEdge)node.disconnectedEdges().@get(0);
				if (edge.getSourceNode() == node)
				{
					connector = edge.getTargetConnector();
				}
				else
				{
					connector = edge.getSourceConnector();
				}
			}
			return connector;
		}

		/// <summary>
		/// Returns false when the point lies on a side of the bounds and other lies on or beyond
		/// that side's line. A corner passes if either of its two sides qualifies.
		/// </summary>
		private bool LeavesInward(TSConstPoint point, TSConstPoint other, TSConstRect bounds)
		{
			return !(point.getX() == bounds.getLeft() && other.getX() <= bounds.getLeft()
				|| point.getX() == bounds.getRight() && other.getX() >= bounds.getRight()
				|| point.getY() == bounds.getBottom() && other.getY() <= bounds.getBottom()
				|| point.getY() == bounds.getTop() && other.getY() >= bounds.getTop());
		}

		/// <summary>
		/// Collects, for each connector of the node with stored bends, the first segment (bends
		/// 0-1) and, for three bends, the second segment (bends 1-2). Both are spread into lanes
		/// per side.
		/// </summary>
		private void SpaceBendsAround(TSDNode node)
		{
			List firstSegments = new NodeList();
			List secondSegments = new NodeList();
			Iterator connectors = node.connectors().iterator();
			while (connectors.hasNext())
			{
				TSConnector connector = (TSConnector)connectors.next();
				List bends = (List)connectorBends.@get(connector);
				// Empty bend lists, from ends whose start point was already the best, take no
				// lanes.
				if (bends != null && bends.size() >= 2)
				{
					firstSegments.@add(new TSPair(bends.@get(0), bends.@get(1)));
					if (bends.size() == 3)
					{
						secondSegments.@add(new TSPair(bends.@get(1), bends.@get(2)));
					}
				}
			}
			List left = new NodeList();
			List right = new NodeList();
			List bottom = new NodeList();
			List top = new NodeList();
			SplitBySide(node, firstSegments, left, right, bottom, top);
			double leftOutermost = SpreadFirstSegments(node, left, 0);
			double rightOutermost = SpreadFirstSegments(node, right, 1);
			double bottomOutermost = SpreadFirstSegments(node, bottom, 2);
			double topOutermost = SpreadFirstSegments(node, top, 3);
			// Second segments start beyond the outermost first lane of the same side, so the two
			// sets of lanes do not share coordinates.
			SplitBySide(node, secondSegments, left, right, bottom, top);
			SpreadSecondSegments(left, leftOutermost, -BendSpacing, false);
			SpreadSecondSegments(right, rightOutermost, BendSpacing, false);
			SpreadSecondSegments(bottom, bottomOutermost, -BendSpacing, true);
			SpreadSecondSegments(top, topOutermost, BendSpacing, true);
		}

		/// <summary>
		/// Spreads the bends around every node of the graph; call it after all bends are computed
		/// and before they are read.
		/// </summary>
		private void SpaceAllBends()
		{
			Iterator nodes = this.GetGraph().nodes().iterator();
			while (nodes.hasNext())
			{
				TSDNode node = (TSDNode)nodes.next();
				this.SpaceBendsAround(node);
			}
		}

		public virtual TSDGraph GetGraph()
		{
			// Graph, constraint manager, flag and node set all come from the LayoutSettings2
			// input.
			return ((LayoutSettings2)this.GetInput()).Graph();
		}

		public OrthogonalConnectorRouter()
		{
			connectorBends = new TSHashMap();
		}

		public virtual TSConstraintManager GetConstraintManager()
		{
			return ((LayoutSettings2)this.GetInput()).ConstraintManager();
		}

		public virtual bool IsEnabled()
		{
			return ((LayoutSettings2)this.GetInput()).UseSeed();
		}

		public virtual Set GetObstacles()
		{
			return ((LayoutSettings2)this.GetInput()).FixedNodes();
		}

		/// <summary>
		/// Groups A and B are aligned on Y, then moved left or right of the other nodes; groups C
		/// and D are aligned on X, then moved below or above. Alignment runs first so the bounds
		/// taken afterwards reflect the new positions.
		/// </summary>
		protected internal virtual void ArrangeNodesAroundBounds(double horizontalSpacing, double verticalSpacing, double leftGap, double rightGap, double bottomGap, double topGap)
		{
			LayoutSettings2 settings = (LayoutSettings2)this.GetInput();
			AlignNodes(settings.NodeGroupA(), false, verticalSpacing);
			AlignNodes(settings.NodeGroupB(), false, verticalSpacing);
			AlignNodes(settings.NodeGroupC(), true, horizontalSpacing);
			AlignNodes(settings.NodeGroupD(), true, horizontalSpacing);
			List horizontalNodes = new TSArrayList(settings.NodeGroupC().size() + settings.NodeGroupD().size());
			horizontalNodes.addAll((Collection)settings.NodeGroupC());
			horizontalNodes.addAll((Collection)settings.NodeGroupD());
			List verticalNodes = new TSArrayList(settings.NodeGroupA().size() + settings.NodeGroupB().size());
			verticalNodes.addAll((Collection)settings.NodeGroupA());
			verticalNodes.addAll((Collection)settings.NodeGroupB());
			// Other nodes are all graph nodes in none of the four groups.
			List otherNodes = new TSArrayList((Collection)this.GetGraph().nodes());
			otherNodes.removeAll((Collection)new NodeSet((Collection)horizontalNodes));
			otherNodes.removeAll((Collection)new NodeSet((Collection)verticalNodes));
			TSConstRect otherBounds = GetBounds(otherNodes);
			TSConstRect horizontalBounds = GetBounds(horizontalNodes);
			TSConstRect verticalBounds = GetBounds(verticalNodes);
			// Infinite defaults make the min and max below fall back to the other nodes' bounds
			// when a group pair is empty.
			double horizontalLeft = double.PositiveInfinity;
			double horizontalRight = double.NegativeInfinity;
			double verticalBottom = double.PositiveInfinity;
			double verticalTop = double.NegativeInfinity;
			if (!horizontalNodes.isEmpty())
			{
				horizontalLeft = horizontalBounds.getLeft();
				horizontalRight = horizontalBounds.getRight();
			}
			if (!verticalNodes.isEmpty())
			{
				verticalBottom = verticalBounds.getBottom();
				verticalTop = verticalBounds.getTop();
			}
			Iterator iterator = settings.NodeGroupA().iterator();
			TSDNode node;
			while (iterator.hasNext())
			{
				node = (TSDNode)iterator.next();
				// Puts the node's right edge on the lower of the two limits. For example, other
				// left 0, leftGap 20 and horizontalLeft -10 give min(-20, -15) = -20; a node 40
				// wide is centered at -40.
				node.setLocalCenterX(Math.min(otherBounds.getLeft() - leftGap, horizontalLeft - 5d) - node.getLocalWidth() / 2d);
			}
			iterator = settings.NodeGroupB().iterator();
			while (iterator.hasNext())
			{
				node = (TSDNode)iterator.next();
				node.setLocalCenterX(Math.max(otherBounds.getRight() + rightGap, horizontalRight + 5d) + node.getLocalWidth() / 2d);
			}
			iterator = settings.NodeGroupC().iterator();
			while (iterator.hasNext())
			{
				node = (TSDNode)iterator.next();
				node.setLocalCenterY(Math.min(otherBounds.getBottom() - bottomGap, verticalBottom - 5d) - node.getLocalHeight() / 2d);
			}
			iterator = settings.NodeGroupD().iterator();
			while (iterator.hasNext())
			{
				node = (TSDNode)iterator.next();
				node.setLocalCenterY(Math.max(otherBounds.getTop() + topGap, verticalTop + 5d) + node.getLocalHeight() / 2d);
			}
		}

		/// <summary>
		/// Computes end bends for edges touching the connectors from ExcludedNodes, spreads them,
		/// and writes each edge's new path.
		/// </summary>
		protected internal virtual void RouteEdges()
		{
			LayoutSettings2 settings = (LayoutSettings2)this.GetInput();
			NodeSet routedConnectors = new NodeSet((Collection)settings.ExcludedNodes());
			// Clearing the map drops bends from an earlier run, so only this pass's ends are
			// routed.
			connectorBends.clear();
			Iterator edges = this.GetGraph().edges().iterator();
			TSDEdge edge;
			while (edges.hasNext())
			{
				edge = (TSDEdge)edges.next();
				TSDNode sourceNode = (TSDNode)edge.getSourceNode();
				TSDNode targetNode = (TSDNode)edge.getTargetNode();
				// Edges whose end nodes overlap are skipped.
				if (!sourceNode.getLocalBounds().intersects(targetNode.getLocalBounds()))
				{
					if (((Set)routedConnectors).contains(edge.getSourceConnector()) || ((Set)routedConnectors).contains(edge.getTargetConnector()))
					{
						ComputeEndBends(edge, ((Set)routedConnectors).contains(edge.getSourceConnector()), ((Set)routedConnectors).contains(edge.getTargetConnector()));
					}
				}
			}
			// Spacing must run after every end is computed, because lanes on a side depend on all
			// segments there.
			SpaceAllBends();
			edges = this.GetGraph().edges().iterator();
			while (edges.hasNext())
			{
				edge = (TSDEdge)edges.next();
				List sourceBends = (List)connectorBends.@get(edge.getSourceConnector());
				List targetBends = (List)connectorBends.@get(edge.getTargetConnector());
				List route = new TSArrayList(6);
				if (sourceBends != null)
				{
					route.addAll((Collection)sourceBends);
				}
				if (targetBends != null)
				{
					// Target bends run outward from the target, so reversing makes the path
					// approach it; the stored list is reversed in place.
					Collections.reverse(targetBends);
					route.addAll((Collection)targetBends);
				}
				// Edges with no stored bends keep their current path.
				if (!route.isEmpty())
				{
					edge.reroute(route, true);
				}
			}
		}
	}
}
