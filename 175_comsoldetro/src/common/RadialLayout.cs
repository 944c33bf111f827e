/*
 * Lays out a graph radially: nodes are grouped into clusters, each cluster becomes a circle, some
 * members sit on its rim (the ring) and the rest inside it, and ring order is then tuned to cut
 * edge crossings. Execute drives the whole run: it reads margins and padding, sets contact nodes
 * aside, builds groups (seeded or not), packs all-isolated groups into placeholder nodes, makes
 * one NodeLayoutInfo per group, places the clusters as big nodes, then runs RunLayout or
 * RunIncrementalLayout and a final constraint layout. A NodeLayoutInfo's X/Y is the ring centre,
 * its Height the ring radius and its Weight an upper cap used by SizeRing. The fields clusters,
 * ringNodes and clusterOfNode are shared by every phase. FindChainEdges writes edgeComponents,
 * which TraceChain reads, and FindNextStart sets attachAtEnd, which ReorderSegment reads straight
 * after the call.
 */
namespace com.soldetro.common
{
	/// <summary>
	/// Relies on GetInput, GetGraph, GetObstacles and SetOutput from its base class. Execute is the
	/// entry point, and Initialize must run first so that clusterOfNode and ringNodes exist.
	/// </summary>
	public class RadialLayout : OrthogonalConnectorRouter
	{
		// Methods
		public RadialLayout()
		{
			// These defaults are replaced in Execute: nodeMargin becomes half the node spacing,
			// clusterMargin half the level spacing, and padding the parameters' padding.
			this.nodeMargin = 10d;
			this.clusterMargin = 25d;
			this.padding = 0d;
		}

		/// <summary>
		/// Runs SnapClusterNodes, with leaves included, on every cluster. It returns true only when
		/// ringNodes gained a member. tolerance is a fraction of the ring radius: 0.2 in the early
		/// passes and 0.01 in the late ones, so late passes pull in only nodes already close to the
		/// rim.
		/// </summary>
		private bool SnapNodesToRings(double tolerance)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			bool changed = false;
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				// The non-short-circuit |= still visits every cluster after one of them has
				// reported a change.
				changed |= this.SnapClusterNodes(cluster, tolerance, true);
			}

			return changed;
		}

		/// <summary>
		/// A node of circumscribed radius r centred on a ring of radius R covers a half-angle of
		/// asin(r/R) as seen from the centre. ComputeRingRadius compares this sum with π, since the
		/// full angles must add up to at most 2π. Example: four nodes of radius 10 on R = 20 give
		/// 4·π/6 ≈ 2.09, below π, so they fit.
		/// </summary>
		private double SumHalfAngles(double radius, java.util.List nodes)
		{
			double total = 0d;
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				double nodeRadius = this.NodeRadius(node);
				total += java.lang.StrictMath.asin(nodeRadius / radius);
			}

			return total;
		}

		/// <summary>
		/// Sets the ring radius from two estimates, the smallest ring that holds the ring members
		/// and a disc large enough for the inner members, and takes the larger one. The result is
		/// capped by the cluster's Weight, and the ring members are then re-spaced on the new
		/// radius with no spreading and no pull from neighbours.
		/// </summary>
		private void SizeRing(NodeLayoutInfo cluster)
		{
			com.soldetro.util.TSArrayList ringMembers = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
			ringMembers.retainAll(this.ringNodes);
			double radius = this.ComputeRingRadius(ringMembers);
			double innerArea = 0d;
			java.util.Iterator memberIter = cluster.GetItems().iterator();
			while (memberIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
				if (!this.ringNodes.contains(node))
				{
					double nodeRadius = this.NodeRadius(node);
					innerArea += nodeRadius * nodeRadius;
				}
			}

			// Twice the sum of the inner radii squared gives a rough packing area. Example: two
			// inner nodes of radius 10 give 2·200 = 400, sqrt = 20, and then the largest ring-node
			// radius is added so that ring nodes do not cover the inner disc.
			innerArea *= 2d;
			double innerRadius = java.lang.Math.sqrt(innerArea) + this.MaxNodeRadius(ringMembers);
			radius = java.lang.Math.max(radius, innerRadius);
			// Execute sets Weight to the radius at which every group member would fit on the ring,
			// so this phase never makes a ring larger than that. ArrangeRings and SnapClusterNodes
			// may still grow Height later.
			radius = java.lang.Math.min(radius, cluster.GetWeight());
			cluster.SetHeight(radius);
			this.DistributeOnRing(ringMembers, cluster, false, false);
		}

		/// <summary>
		/// Promotes cluster members to ring membership in three passes. Members lying far enough
		/// from the centre are projected onto the ring when their angular slot is free. Non-ring
		/// members that overlap a ring member are then pushed onto the ring. When includeLeaves is
		/// set, nodes whose edges all go to one neighbour also join the ring. Afterwards the radius
		/// is grown if the ring is too crowded, and the ring members are re-spaced.
		/// </summary>
		private bool SnapClusterNodes(NodeLayoutInfo cluster, double tolerance, bool includeLeaves)
		{
			com.soldetro.util.TSArrayList members = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
			bool changed = false;
			// Members are handled in DistanceToCenterComparer order, so whichever node claims an
			// angular interval first wins it in FindFreeAngle.
			com.soldetro.util.TSSort.sort(members, new DistanceToCenterComparer(this, cluster));
			NodeList occupied = new NodeList();
			double radius = cluster.GetHeight();
			java.util.Iterator memberIter = members.iterator();
			while (memberIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
				double dx = node.getLocalCenterX() - cluster.GetX();
				double dy = node.getLocalCenterY() - cluster.GetY();
				double distanceSquared = dx * dx + dy * dy;
				// A node qualifies when its squared distance exceeds (R·(1−tolerance))². Example:
				// R = 100 and tolerance 0.2 give 6400, so only nodes more than 80 from the centre
				// qualify.
				double threshold = radius * radius * (1d - tolerance) * (1d - tolerance);
				if (includeLeaves && node.degree() == 1)
				{
					// Degree-one nodes get a fifth of that threshold. With the numbers above, such
					// a node qualifies beyond 80/√5 ≈ 35.8.
					threshold = threshold / 5d;
				}

				if (distanceSquared > threshold)
				{
					double nodeRadius = this.NodeRadius(node);
					// This half-width is measured at the ring radius and is used only to test
					// whether the slot is free. The interval stored below uses the node's current
					// distance instead.
					double halfWidth = java.lang.StrictMath.asin(nodeRadius / radius);
					double angle = java.lang.StrictMath.atan2(dy, dx);
					// Returns the node's own angle when no stored interval overlaps it, and the
					// marker value 1000 when one does.
					double freeAngle = this.FindFreeAngle(occupied, angle, halfWidth);
					halfWidth = java.lang.StrictMath.asin(nodeRadius / java.lang.Math.sqrt(distanceSquared));
					// When the slot is blocked the interval is centred on 1000, far outside the
					// atan2 range of −π..π, so it can never block a later node.
					com.soldetro.util.TSPair interval = new com.soldetro.util.TSPair(new java.lang.Double(freeAngle - halfWidth), new java.lang.Double(freeAngle + halfWidth));
					occupied.add(interval);
					if (freeAngle != 1000d)
					{
						// Only unblocked nodes move. Set.add returns true only for a node that is
						// new to the ring, so changed reports real growth only.
						this.ProjectOntoRing(node, cluster);
						changed |= this.ringNodes.add(node);
					}
				}
			}

			// Second pass. A non-ring member whose circle touches a ring member is projected onto
			// the ring too. Nodes added here count as ring members for the later outer iterations,
			// so such pushes can cascade through the sorted list.
			memberIter = members.iterator();
			while (memberIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
				if (this.ringNodes.contains(node))
				{
					java.util.Iterator otherIter = members.iterator();
					while (otherIter.hasNext())
					{
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) otherIter.next();
						if (!this.ringNodes.contains(other) && this.Overlap(node, other))
						{
							this.ProjectOntoRing(other, cluster);
							this.ringNodes.add(other);
							changed = true;
						}
					}
				}
			}

			// Third pass. HasSingleNeighbor is true when every incident edge leads to the same
			// other node, parallel edges included.
			if (includeLeaves)
			{
				memberIter = members.iterator();
				while (memberIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
					if (!this.ringNodes.contains(node) && this.HasSingleNeighbor(node))
					{
						// Any incident edge will do, because all of them reach the same neighbour.
						com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) node.outAndInEdgeIterator().next();
						com.soldetro.drawing.TSDNode neighbor = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
						if (neighbor == node)
						{
							neighbor = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
						}

						this.ringNodes.add(node);
						changed = true;
						// The leaf is put on its neighbour's centre, so its angle around the
						// cluster centre becomes the neighbour's angle. The DistributeOnRing call
						// below then moves it onto the ring near that angle.
						node.setLocalCenter(neighbor.getLocalCenter());
					}
				}
			}

			com.soldetro.util.TSArrayList ringMembers = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
			ringMembers.retainAll(this.ringNodes);
			double ringRadius = this.ComputeRingRadius(ringMembers);
			// Here the radius only grows, never shrinks, so a crowded ring widens and Weight plays
			// no part.
			if (ringRadius > cluster.GetHeight())
			{
				cluster.SetHeight(ringRadius);
			}

			this.DistributeOnRing(ringMembers, cluster, false, false);
			return changed;
		}

		/// <summary>
		/// Lays out a cluster's inner members in a separate, throwaway graph. Every member is
		/// copied there inside a circular region of the ring radius. Ring copies are fixed, and so
		/// is any copy that has an edge to a node outside the cluster. A spring engine runs once,
		/// and only the moved inner positions are copied back to the real nodes.
		/// </summary>
		private void LayoutInnerNodes(NodeLayoutInfo cluster, com.soldetro.drawing.TSDGraph graph)
		{
			com.soldetro.drawing.TSDGraphManager manager = new com.soldetro.drawing.TSDGraphManager();
			com.soldetro.drawing.TSDGraph innerGraph = (com.soldetro.drawing.TSDGraph) manager.addGraph();
			((com.soldetro.util.events.TSBaseEventManager) manager.getEventManager()).setFireEvents(false);
			manager.setBoundsUpdatingEnabled(false);
			innerGraph.setGeometryChangeNotified(false);
			com.soldetro.util.TSHashMap copies = new com.soldetro.util.TSHashMap();
			com.soldetro.service.layout.SynoFenConstraintManager constraintManager = new com.soldetro.service.layout.SynoFenConstraintManager();
			com.soldetro.service.layout.TSCircleFixedRegionConstraint region = new com.soldetro.service.layout.TSCircleFixedRegionConstraint();
			constraintManager.addConstraint(region);
			region.setX(cluster.GetX());
			region.setY(cluster.GetY());
			region.setRadius(cluster.GetHeight());
			LayoutConstraintSettings settings = new LayoutConstraintSettings();
			settings.Graph(innerGraph);
			// The seeded run with node scale 0 and zero passes matches the incremental, unseeded
			// branch of LayoutWithCircleConstraints.
			settings.SetFactor(0.3d);
			settings.SetNodeScale(0d);
			settings.UseSeed(true);
			settings.PassCount(0);
			settings.ConstraintManager(constraintManager);
			SpringLayoutEngine engine = new SpringLayoutEngine();
			engine.Initialize(settings);
			bool hasInnerNodes = false;
			java.util.Iterator iter = cluster.GetItems().iterator();
			while (iter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iter.next();
				com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) innerGraph.addNode();
				copy.setLocalCenter(node.getLocalCenter());
				copy.setLocalSize(node.getSize());
				copies.put(node, copy);
				region.addNode(copy);
				if (this.ringNodes.contains(node))
				{
					// Ring members stay where they are so that the inner layout fits around the
					// already placed rim.
					settings.SetFixedNode(copy, true);
				}
				else
				{
					hasInnerNodes = true;
				}
			}

			// When every member is on the ring there is nothing to move, so the edge copying and
			// the engine run are skipped.
			if (hasInnerNodes)
			{
				// All graph edges are scanned. An edge with both ends in the cluster is copied. An
				// edge with only one end inside pins that member, so an inner node that links out
				// of the cluster keeps its position.
				iter = graph.edges().iterator();
				while (iter.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iter.next();
					com.soldetro.drawing.TSDNode sourceCopy = (com.soldetro.drawing.TSDNode) copies.get(edge.getSourceNode());
					com.soldetro.drawing.TSDNode targetCopy = (com.soldetro.drawing.TSDNode) copies.get(edge.getTargetNode());
					if (sourceCopy != null && targetCopy != null)
					{
						innerGraph.addEdge(sourceCopy, targetCopy);
					}
					else if (sourceCopy != null)
					{
						settings.SetFixedNode(sourceCopy, true);
					}
					else if (targetCopy != null)
					{
						settings.SetFixedNode(targetCopy, true);
					}
				}

				engine.RunStep();
				iter = cluster.GetItems().iterator();
				while (iter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iter.next();
					if (!this.ringNodes.contains(node))
					{
						com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) copies.get(node);
						node.setLocalCenter(copy.getLocalCenter());
					}
				}
			}
		}

		/// <summary>
		/// Exchanges the ring places of two adjacent ring nodes. Nodes of nearly equal size, with
		/// radii within 0.1 of each other, simply trade centres. Otherwise both angles are shifted
		/// by the difference of their half-widths and each node takes the other's shifted angle on
		/// the rim. Example: R = 100, r1 = 20 (asin 0.2 ≈ 0.201) and r2 = 10 (asin 0.1 ≈ 0.100)
		/// give a shift of about 0.101 rad.
		/// </summary>
		private void SwapRingNodes(NodeLayoutInfo cluster, com.soldetro.drawing.TSDNode first, com.soldetro.drawing.TSDNode second)
		{
			double firstRadius = this.NodeRadius(first);
			double secondRadius = this.NodeRadius(second);
			if (java.lang.Math.abs(firstRadius - secondRadius) < 0.1d)
			{
				com.soldetro.drawing.geometry.TSConstPoint firstCenter = first.getLocalCenter();
				first.setLocalCenter(second.getLocalCenter());
				second.setLocalCenter(firstCenter);
			}
			else
			{
				double radius = cluster.GetHeight();
				double centerX = cluster.GetX();
				double centerY = cluster.GetY();
				double firstAngle = java.lang.StrictMath.atan2(first.getLocalCenterY() - centerY, first.getLocalCenterX() - centerX);
				double secondAngle = java.lang.StrictMath.atan2(second.getLocalCenterY() - centerY, second.getLocalCenterX() - centerX);
				double firstHalfWidth = java.lang.StrictMath.asin(firstRadius / radius);
				double secondHalfWidth = java.lang.StrictMath.asin(secondRadius / radius);
				double shift = firstHalfWidth - secondHalfWidth;
				firstAngle = firstAngle - shift;
				secondAngle = secondAngle - shift;
				first.setLocalCenter(centerX + java.lang.StrictMath.cos(secondAngle) * radius, centerY + java.lang.StrictMath.sin(secondAngle) * radius);
				second.setLocalCenter(centerX + java.lang.StrictMath.cos(firstAngle) * radius, centerY + java.lang.StrictMath.sin(firstAngle) * radius);
			}
		}

		/// <summary>
		/// Full, non-seeded pipeline. Each snap depends on the positions left by the spring pass
		/// before it, and SizeRings needs the ring set chosen by the first snap. ReduceCrossings
		/// runs after ArrangeRings because it swaps neighbours by their angle order.
		/// SnapUntilStable ends the run by snapping and re-arranging until no node joins a ring.
		/// </summary>
		protected internal virtual void RunLayout(com.soldetro.drawing.TSDGraph graph)
		{
			this.SpreadClusters();
			this.LayoutWithCircleConstraints(false);
			this.SnapNodesToRings(0.2d);
			this.SizeRings();
			this.LayoutWithCircleConstraints(true);
			this.UpdateInnerBounds();
			this.SnapNodesToRings(0.2d);
			this.ArrangeRings();
			this.ReduceCrossings();
			this.LayoutAllInnerNodes(graph);
			this.UpdateInnerBounds();
			this.SnapNodesToRings(0.01d);
			this.ReduceCrossings();
			this.SnapUntilStable();
		}

		/// <summary>
		/// Adds a bare node to the given graph with the same original size and local bounds as the
		/// source node. No edges or connectors are copied.
		/// </summary>
		private com.soldetro.drawing.TSDNode CopyNode(com.soldetro.drawing.TSDGraph graph, com.soldetro.drawing.TSDNode node)
		{
			com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) graph.addNode();
			copy.setLocalOriginalSize(node.getLocalOriginalSize());
			copy.setLocalBoundsInternal(node.getLocalBounds());
			return copy;
		}

		/// <summary>
		/// Returns true when any open, closed or separate group constraint in the parameters lists
		/// the node. The !found loop test stops at the first match, so a later non-matching
		/// constraint cannot reset the result.
		/// </summary>
		private bool IsInGroupConstraint(com.soldetro.drawing.TSDNode node)
		{
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			bool found = false;
			if (parameters.ConstraintManager() != null)
			{
				java.util.List constraints = parameters.ConstraintManager().getConstraints();
				java.util.Iterator constraintIter = constraints.iterator();
				while (!found && constraintIter.hasNext())
				{
					com.soldetro.service.layout.SynoFenConstraint constraint = (com.soldetro.service.layout.SynoFenConstraint) constraintIter.next();
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint || constraint is com.soldetro.service.layout.TSSeparateGroupConstraint)
					{
						found = ((com.soldetro.service.layout.TSNodeListConstraint) constraint).containsNode(node);
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Moves the node along the ray from the cluster centre so that it lies exactly on the ring
		/// of radius Height. A node within R/100 of the centre (distance squared at most R²/10000)
		/// is left alone, because its direction is undefined. Example: with R = 100, nodes within
		/// distance 1 stay put.
		/// </summary>
		private void ProjectOntoRing(com.soldetro.drawing.TSDNode node, NodeLayoutInfo cluster)
		{
			double centerX = cluster.GetX();
			double centerY = cluster.GetY();
			double radius = cluster.GetHeight();
			double dx = node.getLocalCenterX() - centerX;
			double dy = node.getLocalCenterY() - centerY;
			double distanceSquared = dx * dx + dy * dy;
			if (distanceSquared > radius * radius / 10000d)
			{
				double scale = radius / java.lang.Math.sqrt(distanceSquared);
				node.setLocalCenterX(centerX + dx * scale);
				node.setLocalCenterY(centerY + dy * scale);
			}
		}

		/// <summary>
		/// Two nodes overlap when their circumscribed circles, from NodeRadius, touch or intersect.
		/// Exact contact counts as overlap.
		/// </summary>
		private bool Overlap(com.soldetro.drawing.TSDNode first, com.soldetro.drawing.TSDNode second)
		{
			double dx = first.getLocalCenterX() - second.getLocalCenterX();
			double dy = first.getLocalCenterY() - second.getLocalCenterY();
			double reach = this.NodeRadius(first) + this.NodeRadius(second);
			return dx * dx + dy * dy <= reach * reach;
		}

		/// <summary>
		/// Packs the members of an all-isolated group, stored under the placeholder, with
		/// RectangleOverlapRemover. The members are then recentred on the origin and the
		/// placeholder is sized to their extent. Member positions are therefore offsets from the
		/// placeholder, and Execute adds the placeholder's final centre back after the constraint
		/// layout.
		/// </summary>
		private void PackComponent(com.soldetro.drawing.TSDNode placeholder, java.util.Map packedMembers, int clusterCount)
		{
			java.util.List nodes = (java.util.List) packedMembers.get(placeholder);
			com.soldetro.util.TSVector rectangles = new com.soldetro.util.TSVector(nodes.size());
			com.soldetro.util.TSHashMap boundsByNode = new com.soldetro.util.TSHashMap(nodes.size());
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				// The rectangles handed to the remover are these bounds objects, so after RunStep
				// the map gives back each node's packed rectangle.
				com.soldetro.drawing.geometry.TSConstRect bounds = node.getLocalBounds(2);
				boundsByNode.put(node, bounds);
				rectangles.add(bounds);
			}

			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			ExtendedSpreadOptions options = new ExtendedSpreadOptions();
			// padding > 0 gives a gap of 1/padding, otherwise 1. CheckConnectorOffsets may already
			// have set padding to 0.
			double gap = 1d;
			if (this.padding > 0d)
			{
				gap = 1d / this.padding;
			}

			// The padding-based gap applies only to a group holding over half of all nodes and
			// over 1.3 times the average group size, or when there is just one group. && binds
			// tighter than ||. Example: 100 nodes, 4 groups and a 60-node group give 0.6 > 0.5 and
			// 60 > 32.5, so the gap is used.
			if ((double) nodes.size() / (double) this.nodeCount > 0.5d && nodes.size() > 1.3d * this.nodeCount / clusterCount || clusterCount == 1)
			{
				options.SetHorizontalGap(gap);
			}
			else
			{
				options.SetHorizontalGap(1d);
			}

			options.SetScale(parameters.MaxDistance());
			options.SetVerticalGap(parameters.MinDistance());
			options.SetRectangles(rectangles);
			RectangleOverlapRemover remover = new RectangleOverlapRemover();
			remover.Initialize(options);
			remover.RunStep();
			nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.drawing.geometry.TSConstRect bounds = (com.soldetro.drawing.geometry.TSConstRect) boundsByNode.get(node);
				com.soldetro.drawing.geometry.TSConstPoint center = node.getCenter();
				com.soldetro.drawing.geometry.TSConstPoint boundsCenter = node.getBounds(2).getCenter();
				com.soldetro.drawing.geometry.TSConstPoint.NoOp();
				// The node is moved so that its bounds centre lands on the packed rectangle's
				// centre, keeping the existing offset between node centre and bounds centre.
				com.soldetro.drawing.geometry.TSConstPoint offset = new com.soldetro.drawing.geometry.TSConstPoint(center.getX() - boundsCenter.getX(), center.getY() - boundsCenter.getY());
				node.setCenter(bounds.getCenter().getX() + offset.getX(), bounds.getCenter().getY() + offset.getY());
			}

			double left = double.MaxValue;
			double right = double.MinValue;
			double bottom = double.MaxValue;
			double top = double.MinValue;
			java.util.Iterator boundsIter = nodes.iterator();
			while (boundsIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) boundsIter.next();
				left = java.lang.Math.min(left, node.getLocalLeft());
				right = java.lang.Math.max(right, node.getLocalRight());
				bottom = java.lang.Math.min(bottom, node.getLocalBottom());
				top = java.lang.Math.max(top, node.getLocalTop());
			}

			// Every member is shifted by the centre of the joint extent, so the packed group is
			// centred on the origin.
			double middleX = (left + right) / 2d;
			double middleY = (bottom + top) / 2d;
			java.util.Iterator moveIter = nodes.iterator();
			while (moveIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) moveIter.next();
				node.setLocalCenterX(node.getLocalCenterX() - middleX);
				node.setLocalCenterY(node.getLocalCenterY() - middleY);
			}

			// The placeholder takes the group's total extent, so cluster sizing and the later
			// layouts reserve the right space.
			placeholder.setLocalSize(right - left, top - bottom);
		}

		/// <summary>
		/// Iterative depth-first walk from start over the nodes in allowed, ignoring edges in
		/// excludedEdges. It returns the nodes in first-visit order and adds them to the shared
		/// visited set. Each node remembers the component id of the edge it was reached by (−1 for
		/// start). Neighbours reached through edges of that same component are pushed first and the
		/// others after them, so the stack pops the other-component neighbours first. A node may be
		/// pushed more than once; the visited check pops the extra copies.
		/// </summary>
		private java.util.List TraceChain(com.soldetro.drawing.TSDNode start, java.util.Set allowed, java.util.Set visited, java.util.Set excludedEdges, java.util.Map edgeComponentMap)
		{
			NodeList stack = new NodeList();
			NodeList chain = new NodeList();
			com.soldetro.util.TSHashMap arrivalComponent = new com.soldetro.util.TSHashMap();
			arrivalComponent.put(start, new java.lang.Integer(-1));
			stack.add(start);
			while (!stack.isEmpty())
			{
				// The node is only read here, not popped. It is removed later, either as a visited
				// duplicate or when it has no neighbour left to push.
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) stack.get(stack.size() - 1);
				java.lang.Integer component = (java.lang.Integer) arrivalComponent.get(node);
				if (visited.contains(node))
				{
					stack.remove(stack.size() - 1);
				}
				else
				{
					visited.add(node);
					chain.add(node);
					bool pushed = false;
					java.util.Iterator edgeIter = node.outAndInEdgeIterator();
					while (edgeIter.hasNext())
					{
						com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getOtherNode(node);
						if (!visited.contains(other) && allowed.contains(other) && !excludedEdges.contains(edge))
						{
							java.lang.Integer edgeComponent = (java.lang.Integer) edgeComponentMap.get(edge);
							if (edgeComponent.equals(component))
							{
								arrivalComponent.put(other, edgeComponent);
								stack.add(other);
								pushed = true;
							}
						}
					}

					edgeIter = node.outAndInEdgeIterator();
					while (edgeIter.hasNext())
					{
						com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getOtherNode(node);
						if (!visited.contains(other) && allowed.contains(other) && !excludedEdges.contains(edge))
						{
							java.lang.Integer edgeComponent = (java.lang.Integer) edgeComponentMap.get(edge);
							if (!edgeComponent.equals(component))
							{
								arrivalComponent.put(other, edgeComponent);
								stack.add(other);
								pushed = true;
							}
						}
					}

					if (!pushed)
					{
						stack.remove(stack.size() - 1);
					}
				}
			}

			return chain;
		}

		private bool SegmentsCross(com.soldetro.drawing.geometry.TSConstPoint firstStart, com.soldetro.drawing.geometry.TSConstPoint firstEnd, com.soldetro.drawing.geometry.TSConstPoint secondStart, com.soldetro.drawing.geometry.TSConstPoint secondEnd)
		{
			double firstDx = firstEnd.getX() - firstStart.getX();
			double firstDy = firstEnd.getY() - firstStart.getY();
			double secondDx = secondEnd.getX() - secondStart.getX();
			double secondDy = secondEnd.getY() - secondStart.getY();
			double determinant = secondDx * firstDy - secondDy * firstDx;
			bool crosses;
			// Near-parallel segments, with |determinant| < 1e-10, are counted as not crossing,
			// collinear overlaps included.
			if (java.lang.Math.abs(determinant) < 1e-10)
			{
				crosses = false;
			}
			else
			{
				double offsetY = secondStart.getY() - firstStart.getY();
				double offsetX = secondStart.getX() - firstStart.getX();
				double firstParameter = offsetY * firstDx - offsetX * firstDy;
				double secondParameter = offsetY * secondDx - offsetX * secondDy;
				// Shrinking the determinant moves the accepted range of each parameter to [0,
				// 0.999) of the segment. A touch at a start point still counts, while one in the
				// last 0.1 % does not.
				determinant *= 0.999d;
				if (determinant > 0d)
				{
					crosses = firstParameter >= 0d && firstParameter < determinant && secondParameter >= 0d && secondParameter < determinant;
				}
				else
				{
					crosses = firstParameter <= 0d && firstParameter > determinant && secondParameter <= 0d && secondParameter > determinant;
				}
			}

			return crosses;
		}

		/// <summary>
		/// Converts open, closed and separate group constraints into a ConstraintGroup with mode 1,
		/// 3 or 2, keeping the node list and priority. Any other constraint returns null, which
		/// BuildClusters skips.
		/// </summary>
		private com.soldetro.service.TSConstraint ToClusterConstraint(com.soldetro.service.TSConstraint constraint)
		{
			ConstraintGroup group = null;
			if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint || constraint is com.soldetro.service.layout.TSSeparateGroupConstraint)
			{
				com.soldetro.service.layout.TSNodeListConstraint nodeListConstraint = (com.soldetro.service.layout.TSNodeListConstraint) constraint;
				group = new ConstraintGroup();
				group.SetNodes(nodeListConstraint.getNodeList());
				group.setPriority(nodeListConstraint.getPriority());
				if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint)
				{
					group.SetMode(1);
				}
				else if (constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
				{
					group.SetMode(3);
				}
				else if (constraint is com.soldetro.service.layout.TSSeparateGroupConstraint)
				{
					group.SetMode(2);
				}
			}

			return group;
		}

		/// <summary>
		/// Copies each node from the iterator into graph with CopyNode, recording the original→copy
		/// pair in copyByNode and appending the copy to copies.
		/// </summary>
		private void CopyNodes(java.util.Iterator nodeIter, java.util.List copies, com.soldetro.drawing.TSDGraph graph, java.util.Map copyByNode)
		{
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.drawing.TSDNode copy = this.CopyNode(graph, node);
				copyByNode.put(node, copy);
				copies.add(copy);
			}
		}

		/// <summary>
		/// Bisects for the smallest ring radius whose half-angle sum is at most π. The search runs
		/// between the largest node radius and the sum of all radii, and returns the upper bound,
		/// which always fits, once the bracket is narrower than 0.1. An empty list gives 0 and a
		/// single node gives its own radius. Example: four nodes of radius 10 bracket 10..40 and
		/// converge near 10/sin(π/4) ≈ 14.14.
		/// </summary>
		private double ComputeRingRadius(java.util.List nodes)
		{
			double lower = 0d;
			double upper = 0d;
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				double nodeRadius = this.NodeRadius(node);
				if (nodeRadius > lower)
				{
					lower = nodeRadius;
				}

				upper += nodeRadius;
			}

			while (upper - lower > 0.1d)
			{
				double middle = (upper + lower) / 2d;
				double angle = this.SumHalfAngles(middle, nodes);
				if (angle > System.Math.PI)
				{
					lower = middle;
				}
				else
				{
					upper = middle;
				}
			}

			return upper;
		}

		/// <summary>
		/// Returns angle when [angle − halfWidth, angle + halfWidth] overlaps none of the stored
		/// intervals, and 1000 otherwise. Intervals are compared as raw atan2 values, and touching
		/// end points count as an overlap.
		/// </summary>
		private double FindFreeAngle(java.util.List intervals, double angle, double halfWidth)
		{
			bool blocked = false;
			java.util.Iterator intervalIter = intervals.iterator();
			while (intervalIter.hasNext() && !blocked)
			{
				com.soldetro.util.TSPair interval = (com.soldetro.util.TSPair) intervalIter.next();
				double start = ((java.lang.Double) interval.getFirstObject()).doubleValue();
				double end = ((java.lang.Double) interval.getSecondObject()).doubleValue();
				if (!(end < angle - halfWidth) && !(start > angle + halfWidth))
				{
					blocked = true;
				}
			}

			double result = angle;
			if (blocked)
			{
				result = 1000d;
			}

			return result;
		}

		/// <summary>
		/// Sorts in place by ascending atan2 angle around the cluster centre, so the order starts
		/// just above −π and runs counter-clockwise in standard axes.
		/// </summary>
		private void SortByAngle(java.util.List nodes, NodeLayoutInfo cluster)
		{
			double centerX = cluster.GetX();
			double centerY = cluster.GetY();
			com.soldetro.util.TSSort.sort(nodes, new RadialLayout.NodeAngleComparer(this, centerX, centerY));
		}

		/// <summary>
		/// Spaces nodes around the ring so they do not overlap while staying near a target angle.
		/// Each node's angular width is 2·asin(r/R), with the ratio capped at 1. The target is its
		/// current angle, or with useNeighbors the weighted mean angle of its neighbours outside
		/// this cluster. With spread, the leftover part of the circle is shared out.
		/// ConstraintSolver5 then solves the cyclic placement, and each node is set at the middle
		/// of its slot. Fewer than two nodes are left unchanged.
		/// </summary>
		private void DistributeOnRing(java.util.List nodes, NodeLayoutInfo cluster, bool spread, bool useNeighbors)
		{
			int count = nodes.size();
			if (count > 1)
			{
				com.soldetro.util.TSArrayList sorted = new com.soldetro.util.TSArrayList((java.util.Collection) nodes);
				double centerX = cluster.GetX();
				double centerY = cluster.GetY();
				double radius = cluster.GetHeight();
				this.SortByAngle(sorted, cluster);
				double[] widths = new double[count];
				double[] targets = new double[count];
				double[] positions = new double[count];
				double[] weights = new double[count];
				int index = 0;
				double totalWidth = 0d;
				java.util.Iterator nodeIter = sorted.iterator();
				while (nodeIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
					double ratio = this.NodeRadius(node) / radius;
					if (ratio > 1d)
					{
						ratio = 1d;
					}

					widths[index] = java.lang.StrictMath.asin(ratio) * 2d;
					totalWidth += widths[index];
					double dx = node.getLocalCenterX() - centerX;
					double dy = node.getLocalCenterY() - centerY;
					double angle = java.lang.StrictMath.atan2(dy, dx);
					double weight = 1d;
					if (useNeighbors)
					{
						double angleSum = 0d;
						double weightSum = 0d;
						java.util.Iterator neighborIter = node.adjacentNodeIterator();
						while (neighborIter.hasNext())
						{
							com.soldetro.drawing.TSDNode neighbor = (com.soldetro.drawing.TSDNode) neighborIter.next();
							// Reference comparison against this cluster: neighbours in other
							// clusters and neighbours outside every cluster both take part.
							if (this.clusterOfNode.get(neighbor) != (object) cluster)
							{
								double neighborDx = neighbor.getLocalCenterX() - centerX;
								double neighborDy = neighbor.getLocalCenterY() - centerY;
								double neighborAngle = java.lang.StrictMath.atan2(neighborDy, neighborDx);
								// The neighbour's angle is unwrapped to lie within π of the node's
								// angle so that the average does not jump across ±π. Example: node
								// at 3.0 and neighbour at −3.0 turns into 3.283, not an average
								// near 0.
								if (neighborAngle > angle + System.Math.PI)
								{
									neighborAngle -= 2d * System.Math.PI;
								}

								if (neighborAngle < angle - System.Math.PI)
								{
									neighborAngle += 2d * System.Math.PI;
								}

								// Neighbours with no cluster count a fifth as much as those in
								// another cluster.
								if (this.clusterOfNode.get(neighbor) == null)
								{
									angleSum += neighborAngle * 0.2d;
									weightSum += 0.2d;
								}
								else
								{
									angleSum += neighborAngle;
									weightSum += 1d;
								}
							}
						}

						if (weightSum > 0d)
						{
							angle = angleSum / weightSum;
						}
						else
						{
							// A node with no outside neighbour keeps its own angle but with weight
							// 0.01, so the solver moves it before moving nodes anchored by
							// neighbours.
							weight = 0.01d;
						}
					}

					targets[index] = angle;
					weights[index] = weight;
					index++;
				}

				if (spread)
				{
					// The free arc is divided by 1.01 and shared equally. Example: four nodes with
					// a total width of π get (2π − π)/1.01/4 ≈ 0.778 rad each. When the nodes
					// already fill the circle, nothing is added.
					double slack = (2d * System.Math.PI - totalWidth) / 1.01d;
					slack = slack / count;
					if (slack > 0d)
					{
						for (int i = 0; i < count; i++)
						{
							widths[i] += slack;
						}
					}
				}

				for (int i = 0; i < count; i++)
				{
					// Targets now mark the start of each slot rather than its centre, matching the
					// widths passed to the solver.
					targets[i] -= widths[i] / 2d;
				}

				double lastWidth = widths[count - 1];
				// The last width is lowered by a full turn only for the cyclic solve and restored
				// straight after, so the placement loop below uses the real width.
				widths[count - 1] -= 2d * System.Math.PI;
				ConstraintSolver5.SolveCyclicPropagation(count, widths, targets, positions, weights);
				widths[count - 1] = lastWidth;
				index = 0;
				nodeIter = sorted.iterator();
				while (nodeIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
					double angle = positions[index] + widths[index] / 2d;
					node.setLocalCenterX(centerX + radius * java.lang.StrictMath.cos(angle));
					node.setLocalCenterY(centerY + radius * java.lang.StrictMath.sin(angle));
					index++;
				}
			}
		}

		/// <summary>
		/// Chooses the next chain start for ReorderSegment: the unvisited node with an edge to a
		/// node outside the segment lying closest to either the next free front slot or the next
		/// free back slot. attachAtEnd records whether the back slot won, and on equal distances
		/// the front wins. With no such node, the last unvisited node in the list is used with
		/// attachAtEnd false. When every node is visited the result is null.
		/// </summary>
		private com.soldetro.drawing.TSDNode FindNextStart(java.util.List nodes, java.util.Set visited, java.util.Set segmentNodes, com.soldetro.drawing.geometry.TSPoint frontPoint, com.soldetro.drawing.geometry.TSPoint backPoint)
		{
			double bestDistance = 1E+100;
			bool atEnd = false;
			com.soldetro.drawing.TSDNode best = null;
			com.soldetro.drawing.TSDNode fallback = null;
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				if (!visited.contains(node))
				{
					fallback = node;
					java.util.Iterator edgeIter = node.outAndInEdgeIterator();
					while (edgeIter.hasNext())
					{
						com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getOtherNode(node);
						if (!segmentNodes.contains(other))
						{
							double frontDistance = frontPoint.distanceSquared(other.getLocalCenter());
							double backDistance = backPoint.distanceSquared(other.getLocalCenter());
							if (frontDistance < bestDistance)
							{
								bestDistance = frontDistance;
								atEnd = false;
								best = node;
							}

							if (backDistance < bestDistance)
							{
								bestDistance = backDistance;
								atEnd = true;
								best = node;
							}
						}
					}
				}
			}

			if (best == null)
			{
				best = fallback;
			}

			this.attachAtEnd = atEnd;
			return best;
		}

		/// <summary>
		/// Places whole clusters. Each cluster becomes one oval node in a throwaway graph, contact
		/// nodes are copied next to them, and edges collapse onto cluster nodes. One layout runs,
		/// overlaps are removed, and the new cluster centres are written back. When incremental is
		/// set, members move by the same delta as their centre. Contact nodes always take their
		/// copies' positions.
		/// </summary>
		private void LayoutClusters(bool incremental)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = parameters.Graph();
			com.soldetro.drawing.TSDGraphManager manager = new com.soldetro.drawing.TSDGraphManager();
			((com.soldetro.util.events.TSBaseEventManager) manager.getEventManager()).setFireEvents(false);
			manager.setBoundsUpdatingEnabled(false);
			com.soldetro.drawing.TSDGraph clusterGraph = (com.soldetro.drawing.TSDGraph) manager.addGraph();
			clusterGraph.setGeometryChangeNotified(false);
			int contactCount = parameters.NodeGroupA().size() + parameters.NodeGroupB().size() + parameters.NodeGroupD().size() + parameters.NodeGroupC().size();
			// contactCount is used only as the initial map capacity. The map later also holds
			// cluster→node entries.
			com.soldetro.util.TSHashMap copies = new com.soldetro.util.TSHashMap(contactCount);
			com.soldetro.util.TSArrayList groupA = new com.soldetro.util.TSArrayList(parameters.NodeGroupA().size());
			com.soldetro.util.TSArrayList groupB = new com.soldetro.util.TSArrayList(parameters.NodeGroupB().size());
			com.soldetro.util.TSArrayList groupD = new com.soldetro.util.TSArrayList(parameters.NodeGroupD().size());
			com.soldetro.util.TSArrayList groupC = new com.soldetro.util.TSArrayList(parameters.NodeGroupC().size());
			this.CopyNodes(parameters.NodeGroupA().iterator(), groupA, clusterGraph, copies);
			this.CopyNodes(parameters.NodeGroupB().iterator(), groupB, clusterGraph, copies);
			this.CopyNodes(parameters.NodeGroupD().iterator(), groupD, clusterGraph, copies);
			this.CopyNodes(parameters.NodeGroupC().iterator(), groupC, clusterGraph, copies);
			java.util.Iterator iter = this.clusters.iterator();
			while (iter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) iter.next();
				com.soldetro.drawing.TSDNode clusterNode = (com.soldetro.drawing.TSDNode) clusterGraph.addNode();
				copies.put(cluster, clusterNode);
				((com.soldetro.graph.PrinoVanObject) clusterNode).setUserObject(new java.lang.Object());
				clusterNode.setShape(new com.soldetro.drawing.TSOvalShape());
				bool hasPlainMember = false;
				java.util.Iterator memberIter = cluster.GetItems().iterator();
				while (!hasPlainMember && memberIter.hasNext())
				{
					hasPlainMember = ((com.soldetro.graph.PrinoVanObject) memberIter.next()).getUserObject() == null;
				}

				com.soldetro.drawing.TSDNode firstMember = (com.soldetro.drawing.TSDNode) cluster.GetItems().get(0);
				double size = java.lang.Math.max(firstMember.getWidth(), firstMember.getHeight());
				// A lone plain node gets its larger side plus twice the larger margin. A lone
				// marked node keeps its width. A bigger cluster gets twice (ring radius + largest
				// node radius, + clusterMargin if any member is plain). Example: Height 50,
				// largest radius 15 and clusterMargin 25 give (50 + 15 + 25)·2 = 180.
				if (cluster.GetItems().size() == 1 && ((com.soldetro.graph.PrinoVanObject) firstMember).getUserObject() == null)
				{
					size = size + 2d * java.lang.Math.max(this.nodeMargin, this.clusterMargin);
				}
				else if (cluster.GetItems().size() == 1)
				{
					size = firstMember.getWidth();
				}
				else
				{
					size = cluster.GetHeight() + this.MaxNodeRadius(cluster.GetItems());
					if (hasPlainMember)
					{
						size = size + this.clusterMargin;
					}

					size = size * 2d;
				}

				clusterNode.setLocalSize(size, size);
				clusterNode.setLocalCenter(cluster.GetX(), cluster.GetY());
			}

			iter = graph.edges().iterator();
			while (iter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iter.next();
				com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
				com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
				object sourceCluster = this.clusterOfNode.get(source);
				object targetCluster = this.clusterOfNode.get(target);
				com.soldetro.drawing.TSDNode sourceCopy;
				if (sourceCluster != null)
				{
					sourceCopy = (com.soldetro.drawing.TSDNode) copies.get(sourceCluster);
				}
				else
				{
					sourceCopy = (com.soldetro.drawing.TSDNode) copies.get(source);
				}

				com.soldetro.drawing.TSDNode targetCopy;
				if (targetCluster != null)
				{
					targetCopy = (com.soldetro.drawing.TSDNode) copies.get(targetCluster);
				}
				else
				{
					targetCopy = (com.soldetro.drawing.TSDNode) copies.get(target);
				}

				// Edges inside one cluster collapse to a self-loop and are dropped, as are edges
				// with an end that has no copy. Parallel cluster edges are all kept.
				if (sourceCopy != targetCopy && sourceCopy != null && targetCopy != null)
				{
					com.soldetro.drawing.TSDEdge copyEdge = (com.soldetro.drawing.TSDEdge) clusterGraph.addEdge(sourceCopy, targetCopy);
					// A connector at the ring node's real position lets the layout see where on
					// the cluster's rim the edge leaves.
					if (this.ringNodes.contains(source))
					{
						com.soldetro.drawing.TSConnector sourceConnector = sourceCopy.addConnector();
						sourceConnector.setLocalCenter(source.getLocalCenter());
						copyEdge.setSourceConnector(sourceConnector);
					}

					if (this.ringNodes.contains(target))
					{
						com.soldetro.drawing.TSConnector targetConnector = targetCopy.addConnector();
						targetConnector.setLocalCenter(target.getLocalCenter());
						copyEdge.setTargetConnector(targetConnector);
					}
				}
			}

			// The layout runs directly on small graphs (at most four nodes), when sizes matter, or
			// when there are as many cluster nodes as real nodes. Otherwise a nested layout runs
			// on the cluster graph.
			if (clusterGraph.numberOfNodes() <= 4 || !parameters.IsIgnoringSizes() || clusterGraph.numberOfNodes() == graph.numberOfNodes())
			{
				LayoutConstraintSettings settings = new LayoutConstraintSettings();
				settings.Graph(clusterGraph);
				settings.Rotated(parameters.Rotated());
				settings.Balanced(false);
				settings.EdgeSpacing(parameters.EdgeSpacing());
				settings.NodeSpacing(parameters.NodeSpacing());
				settings.SetNodeSpacing(parameters.GetLevelSpacing());
				settings.Padding(parameters.Padding());
				settings.ConstraintManager(new com.soldetro.service.layout.SynoFenConstraintManager());
				com.soldetro.service.layout.TSCommonGraphLayoutHelper.addConstraintsForContactNodes(clusterGraph, settings.ConstraintManager(), groupA, groupB, groupC, groupD, parameters.LeftWeight(), parameters.RightWeight(), parameters.BottomWeight(), parameters.TopWeight(), null, null, null);
				double factor = 1d;
				if (clusterGraph.numberOfEdges() > 0)
				{
					// factor = 5·nodes/edges. Example: 10 nodes and 20 edges give 2.5. With no
					// edges it stays 1.
					factor = (double) clusterGraph.numberOfEdges() / (double) clusterGraph.numberOfNodes();
					factor = 5d / factor;
				}

				settings.SetFactor(factor);
				ClusterLayoutPass traversal = new ClusterLayoutPass();
				GraphWrapper input = new GraphWrapper(clusterGraph);
				CollectorStage collector = new CollectorStage();
				traversal.SetSource(input);
				traversal.SetSink(collector);
				traversal.Run();
				java.util.List components = collector.GetComponents();
				// SpringLayoutEngine is chosen only for a connected cluster graph with no user
				// constraints. Anything else uses ContactNodeLayout.
				bool connected = components.size() == 1;
				OrthogonalConnectorRouter layout;
				if (connected && (parameters.ConstraintManager() == null || parameters.ConstraintManager().getConstraints().isEmpty()))
				{
					layout = new SpringLayoutEngine();
				}
				else
				{
					layout = new ContactNodeLayout();
				}

				if (incremental)
				{
					settings.UseSeed(true);
					if (!parameters.UseSeed())
					{
						settings.SetNodeScale(0d);
					}
					else
					{
						settings.SetNodeScale(0.1d);
					}
				}

				layout.Initialize(settings);
				layout.RunStep();
			}
			else if (!incremental || parameters.UseSeed())
			{
				LayoutParameters nestedParameters = new LayoutParameters();
				nestedParameters.NodeGroupA(groupA);
				nestedParameters.NodeGroupB(groupB);
				nestedParameters.NodeGroupD(groupD);
				nestedParameters.NodeGroupC(groupC);
				nestedParameters.UseSeed(parameters.UseSeed());
				nestedParameters.Graph(clusterGraph);
				nestedParameters.SetNodeSpacing(0d);
				OrthogonalConnectorRouter layout;
				if (parameters.ConstraintManager() == null || parameters.ConstraintManager().getConstraints().isEmpty())
				{
					// Recurses into a RadialLayout over the cluster graph, with sizes ignored,
					// when there are no user constraints.
					layout = new RadialLayout();
				}
				else
				{
					layout = new StraightEdgeLayout();
				}

				nestedParameters.PassCount(parameters.PassCount());
				nestedParameters.SetWeightScale(parameters.GetWeightScale());
				nestedParameters.SetBalanceScale(parameters.GetBalanceScale());
				nestedParameters.SetIgnoringSizes(true);
				layout.Initialize(nestedParameters);
				layout.RunStep();
			}

			// Overlaps are removed before positions are read back, so the deltas below include
			// that shift.
			this.RemoveClusterOverlaps(clusterGraph);
			iter = this.clusters.iterator();
			while (iter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) iter.next();
				com.soldetro.drawing.TSDNode clusterNode = (com.soldetro.drawing.TSDNode) copies.get(cluster);
				// The delta is taken before SetX and SetY replace the old centre.
				double dx = clusterNode.getLocalCenterX() - cluster.GetX();
				double dy = clusterNode.getLocalCenterY() - cluster.GetY();
				cluster.SetX(clusterNode.getLocalCenterX());
				cluster.SetY(clusterNode.getLocalCenterY());
				if (incremental)
				{
					java.util.Iterator memberIter = cluster.GetItems().iterator();
					while (memberIter.hasNext())
					{
						com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) memberIter.next();
						member.moveByLocal(dx, dy);
					}
				}
			}

			iter = this.contactNodes.iterator();
			while (iter.hasNext())
			{
				com.soldetro.drawing.TSDNode contactNode = (com.soldetro.drawing.TSDNode) iter.next();
				com.soldetro.drawing.TSDNode copy = (com.soldetro.drawing.TSDNode) copies.get(contactNode);
				contactNode.setLocalCenter(copy.getLocalCenter());
			}
		}

		private void OrderRing(NodeLayoutInfo cluster)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			com.soldetro.util.TSArrayList ringMembers = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
			ringMembers.retainAll(this.ringNodes);
			this.SortByAngle(ringMembers, cluster);
			NodeSet internalNodes = new NodeSet();
			int startIndex = 0;
			int index = 0;
			java.util.Iterator memberIter = ringMembers.iterator();
			while (memberIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
				bool hasExternalLink = false;
				java.util.Iterator edgeIter = node.outAndInEdgeIterator();
				while (edgeIter.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
					com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getOtherNode(node);
					NodeLayoutInfo otherCluster = (NodeLayoutInfo) this.clusterOfNode.get(other);
					if (otherCluster != cluster || !this.ringNodes.contains(other))
					{
						hasExternalLink = true;
						break;
					}
				}

				if (!hasExternalLink)
				{
					internalNodes.add(node);
				}
				else
				{
					startIndex = index;
				}

				index++;
			}

			int count = ringMembers.size();
			int visitedCount = 0;
			int position = startIndex;
			NodeList segment = new NodeList();
			while (visitedCount < count)
			{
				segment.add(ringMembers.get(position));
				position = (position + 1) % count;
				visitedCount++;
				while (visitedCount < count && internalNodes.contains(ringMembers.get(position)))
				{
					segment.add(ringMembers.get(position));
					position = (position + 1) % count;
					visitedCount++;
				}

				this.ReorderSegment(segment);
				segment = new NodeList();
			}

			// The segment left after the loop is always empty here, and ReorderSegment ignores
			// lists shorter than two.
			this.ReorderSegment(segment);
		}

		/// <summary>
		/// Seeded pipeline. It skips SpreadClusters, the first non-incremental spring pass and
		/// ReduceCrossings, and sizes rings only after the second snap.
		/// </summary>
		protected internal virtual void RunIncrementalLayout(com.soldetro.drawing.TSDGraph graph)
		{
			this.SnapNodesToRings(0.2d);
			this.LayoutWithCircleConstraints(true);
			this.UpdateInnerBounds();
			this.SnapNodesToRings(0.2d);
			this.SizeRings();
			this.ArrangeRings();
			this.LayoutAllInnerNodes(graph);
			this.UpdateInnerBounds();
			this.SnapUntilStable();
		}

		/// <summary>
		/// True when the node has at least one edge and all its edges lead to one and the same
		/// other node. False for a node with no edges.
		/// </summary>
		private bool HasSingleNeighbor(com.soldetro.drawing.TSDNode node)
		{
			bool single = true;
			java.util.List incidentEdges = node.getAllIncidentEdges();
			if (incidentEdges.size() > 0)
			{
				com.soldetro.graph.TSNode neighbor = ((com.soldetro.drawing.TSDEdge) incidentEdges.get(0)).getOtherNode(node);
				java.util.Iterator edgeIter = incidentEdges.iterator();
				while (edgeIter.hasNext() && single)
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
					if (edge.getOtherNode(node) != neighbor)
					{
						single = false;
					}
				}
			}
			else
			{
				single = false;
			}

			return single;
		}

		/// <summary>
		/// Weighted count of crossings between the edges of two nodes, tested as straight segments
		/// between end centres. When the product of the degrees exceeds 100, a flat cost of 100 is
		/// returned without testing. An edge pair scores weight·otherWeight: 1 for ends in first's
		/// cluster and 3 outside it. When the second edge's far end lies in yet another cluster
		/// than the first edge's, both weights become 5. Example: edges to two different foreign
		/// clusters cost 25, edges to one foreign cluster 9.
		/// </summary>
		private double CountCrossings(com.soldetro.drawing.TSDNode first, com.soldetro.drawing.TSDNode second)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			double cost = 0d;
			if (first.degree() * second.degree() > 100)
			{
				cost = 100d;
			}
			else
			{
				object firstCluster = this.clusterOfNode.get(first);
				java.util.Iterator firstEdges = first.outAndInEdgeIterator();
				while (firstEdges.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) firstEdges.next();
					com.soldetro.drawing.TSDNode neighbor = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
					if (neighbor == first)
					{
						neighbor = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
					}

					object neighborCluster = this.clusterOfNode.get(neighbor);
					com.soldetro.drawing.geometry.TSConstPoint start = edge.getLocalSourceCenter();
					com.soldetro.drawing.geometry.TSConstPoint end = edge.getLocalTargetCenter();
					double weight = 1d;
					if (neighborCluster != firstCluster)
					{
						weight = 3d;
					}

					java.util.Iterator secondEdges = second.outAndInEdgeIterator();
					while (secondEdges.hasNext())
					{
						com.soldetro.drawing.TSDEdge otherEdge = (com.soldetro.drawing.TSDEdge) secondEdges.next();
						com.soldetro.drawing.TSDNode otherNeighbor = (com.soldetro.drawing.TSDNode) otherEdge.getSourceNode();
						if (otherNeighbor == second)
						{
							otherNeighbor = (com.soldetro.drawing.TSDNode) otherEdge.getTargetNode();
						}

						com.soldetro.drawing.geometry.TSConstPoint otherStart = otherEdge.getLocalSourceCenter();
						com.soldetro.drawing.geometry.TSConstPoint otherEnd = otherEdge.getLocalTargetCenter();
						if (this.SegmentsCross(start, end, otherStart, otherEnd))
						{
							double otherWeight = 1d;
							object otherCluster = this.clusterOfNode.get(otherNeighbor);
							if (otherCluster != firstCluster)
							{
								otherWeight = 3d;
								if (otherCluster != neighborCluster)
								{
									// weight stays 5 for the rest of this first edge's inner loop.
									weight = 5d;
									otherWeight = 5d;
								}
							}

							cost += weight * otherWeight;
						}
					}
				}
			}

			return cost;
		}

		/// <summary>
		/// Largest NodeRadius in the list, or 0 for an empty list.
		/// </summary>
		private double MaxNodeRadius(java.util.List nodes)
		{
			double maximum = 0d;
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				double nodeRadius = this.NodeRadius(node);
				if (nodeRadius > maximum)
				{
					maximum = nodeRadius;
				}
			}

			return maximum;
		}

		/// <summary>
		/// One constrained spring pass over the whole graph. For each cluster, ring members are
		/// bound to a circle and inner members to a disc, both at the cluster centre with the
		/// current Height. Empty constraints are not added. Contact-node constraints come from the
		/// shared helper. Edges whose ends map to the same cluster, and all contact-node edges, get
		/// weight 5.
		/// </summary>
		private void LayoutWithCircleConstraints(bool incremental)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = parameters.Graph();
			com.soldetro.service.layout.SynoFenConstraintManager constraintManager = new com.soldetro.service.layout.SynoFenConstraintManager();
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				com.soldetro.service.layout.TSCircleFixedRegionConstraint region = new com.soldetro.service.layout.TSCircleFixedRegionConstraint();
				com.soldetro.service.layout.TSOnCircleConstraint ring = new com.soldetro.service.layout.TSOnCircleConstraint();
				region.setX(cluster.GetX());
				region.setY(cluster.GetY());
				region.setRadius(cluster.GetHeight());
				ring.setX(cluster.GetX());
				ring.setY(cluster.GetY());
				ring.setRadius(cluster.GetHeight());
				java.util.Iterator memberIter = cluster.GetItems().iterator();
				while (memberIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
					if (this.ringNodes.contains(node))
					{
						ring.addNode(node);
					}
					else
					{
						region.addNode(node);
					}
				}

				if (region.getNodeList().size() > 0)
				{
					constraintManager.addConstraint(region);
				}

				if (ring.getNodeList().size() > 0)
				{
					constraintManager.addConstraint(ring);
				}
			}

			LayoutConstraintSettings settings = new LayoutConstraintSettings();
			settings.Graph(parameters.Graph());
			settings.ConstraintManager(constraintManager);
			settings.SetContactAlignment(false);
			settings.PassCount(parameters.PassCount());
			if (incremental)
			{
				settings.UseSeed(true);
				// An incremental but unseeded run keeps node scale 0 and zero passes, and so gets
				// the same settings LayoutInnerNodes uses.
				if (!parameters.UseSeed())
				{
					settings.SetNodeScale(0d);
					settings.PassCount(0);
				}
			}

			com.soldetro.service.layout.TSCommonGraphLayoutHelper.addConstraintsForContactNodes(graph, constraintManager, parameters.NodeGroupA(), parameters.NodeGroupB(), parameters.NodeGroupC(), parameters.NodeGroupD(), parameters.LeftWeight(), parameters.RightWeight(), parameters.BottomWeight(), parameters.TopWeight(), null, null, null);
			SpringLayoutEngine engine = new SpringLayoutEngine();
			// Edge weights are set on the settings after Initialize and before RunStep.
			engine.Initialize(settings);
			java.util.Iterator edgeIter = graph.edges().iterator();
			while (edgeIter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
				object sourceCluster = this.clusterOfNode.get(edge.getSourceNode());
				object targetCluster = this.clusterOfNode.get(edge.getTargetNode());
				// Both ends having no cluster also counts as equal here, so edges between two
				// unclustered nodes get weight 5 too.
				if (sourceCluster == targetCluster)
				{
					settings.SetEdgeWeight(edge, 5d);
				}
			}

			java.util.Iterator contactIter = this.contactNodes.iterator();
			while (contactIter.hasNext())
			{
				com.soldetro.drawing.TSDNode contactNode = (com.soldetro.drawing.TSDNode) contactIter.next();
				java.util.Iterator incidentIter = contactNode.outAndInEdgeIterator();
				while (incidentIter.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) incidentIter.next();
					settings.SetEdgeWeight(edge, 5d);
				}
			}

			engine.RunStep();
		}

		/// <summary>
		/// Treats every node of the given graph as a circle of radius width/√2, which encloses a
		/// square of side width as used for cluster nodes, and runs CircleLayoutAlgorithm to
		/// separate them. Centres are read back by walking the circle list and graph.nodes()
		/// together, so both must keep the same order.
		/// </summary>
		private void RemoveClusterOverlaps(com.soldetro.drawing.TSDGraph graph)
		{
			CircleLayoutAlgorithm algorithm = new CircleLayoutAlgorithm();
			ListSource source = new ListSource();
			com.soldetro.util.TSArrayList circles = new com.soldetro.util.TSArrayList(graph.numberOfNodes());
			double squareRootOfTwo = java.lang.Math.sqrt(2d);
			java.util.Iterator nodeIter = graph.nodes().iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				double width = node.getLocalWidth();
				com.soldetro.drawing.geometry.TSCircle circle = new com.soldetro.drawing.geometry.TSCircle(node.getLocalCenter(), width / squareRootOfTwo);
				circles.add(circle);
			}

			source.SetEntries(circles);
			algorithm.Initialize(source);
			algorithm.RunStep();
			java.util.Iterator circleIter = circles.iterator();
			nodeIter = graph.nodes().iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.drawing.geometry.TSCircle circle = (com.soldetro.drawing.geometry.TSCircle) circleIter.next();
				node.setLocalCenter(circle.getX(), circle.getY());
			}
		}

		/// <summary>
		/// Radius of the circle that encloses the node plus nodeMargin on every side: half the
		/// diagonal, or half the larger side for oval shapes. Example: 40×30 with margin 5 gives
		/// 50×40, so 0.5·√(2500 + 1600) ≈ 32.0, or 25 for an oval.
		/// </summary>
		private double NodeRadius(com.soldetro.drawing.TSDNode node)
		{
			double width = node.getLocalWidth() + 2d * this.nodeMargin;
			double height = node.getLocalHeight() + 2d * this.nodeMargin;
			double radius = 0.5d * java.lang.Math.sqrt(width * width + height * height);
			if (node.getShape() is com.soldetro.drawing.TSOvalShape)
			{
				radius = java.lang.Math.max(width, height) / 2d;
			}

			return radius;
		}

		/// <summary>
		/// Keeps the segment's set of positions but changes which node sits where, so that
		/// connected nodes become neighbours. Positions are saved in list order. Chains come from
		/// TraceChain starting with the first node, usually the segment's external one. Later
		/// chains start at nodes chosen by FindNextStart and go on the front or the back. Finally
		/// node i of front + reversed back gets saved position i.
		/// </summary>
		private void ReorderSegment(java.util.List nodes)
		{
			if (nodes.size() > 1)
			{
				NodeSet segmentNodes = new NodeSet((java.util.Collection) nodes);
				// This call also rebuilds the shared edgeComponents map that the TraceChain calls
				// below read, so it must come first.
				java.util.Set excludedEdges = this.FindChainEdges(nodes);
				double[] xs = new double[nodes.size()];
				double[] ys = new double[nodes.size()];
				NodeSet visited = new NodeSet();
				int count = 0;
				java.util.Iterator nodeIter = nodes.iterator();
				while (nodeIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
					xs[count] = node.getLocalCenterX();
					ys[count] = node.getLocalCenterY();
					count++;
				}

				java.util.List firstChain = this.TraceChain((com.soldetro.drawing.TSDNode) nodes.get(0), segmentNodes, visited, excludedEdges, this.edgeComponents);
				NodeList front = new NodeList((java.util.Collection) firstChain);
				NodeList back = new NodeList();
				bool done = false;
				while (!done)
				{
					// frontIndex is the next free position from the start and backIndex the next
					// from the end. The loop ends when they run out or when every node has been
					// visited.
					int frontIndex = front.size();
					int backIndex = count - back.size() - 1;
					if (frontIndex >= count || backIndex < 0)
					{
						done = true;
					}
					else
					{
						com.soldetro.drawing.geometry.TSPoint.RunStaticInit();
						com.soldetro.drawing.geometry.TSPoint frontPoint = new com.soldetro.drawing.geometry.TSPoint(xs[frontIndex], ys[frontIndex]);
						com.soldetro.drawing.geometry.TSPoint.RunStaticInit();
						com.soldetro.drawing.geometry.TSPoint backPoint = new com.soldetro.drawing.geometry.TSPoint(xs[backIndex], ys[backIndex]);
						com.soldetro.drawing.TSDNode start = this.FindNextStart(nodes, visited, segmentNodes, frontPoint, backPoint);
						if (start == null)
						{
							done = true;
						}
						else
						{
							java.util.List chain = this.TraceChain(start, segmentNodes, visited, excludedEdges, this.edgeComponents);
							if (this.attachAtEnd)
							{
								back.addAll((java.util.Collection) chain);
							}
							else
							{
								front.addAll((java.util.Collection) chain);
							}
						}
					}
				}

				count = 0;
				// Back chains were gathered from the end inward, so they are reversed before being
				// appended.
				java.util.Collections.reverse(back);
				front.addAll(back);
				java.util.Iterator orderedIter = front.iterator();
				while (orderedIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) orderedIter.next();
					node.setLocalCenter(xs[count], ys[count]);
					count++;
				}
			}
		}

		private void LayoutAllInnerNodes(com.soldetro.drawing.TSDGraph graph)
		{
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				this.LayoutInnerNodes(cluster, graph);
			}
		}

		/// <summary>
		/// Sum of squared edge lengths around the node. Edges to nodes outside its cluster are
		/// scaled by 0.5/(2·clusterMargin + R), so they count far less. Example: clusterMargin 25
		/// and R = 100 give a factor of about 0.0033.
		/// </summary>
		private double EdgeLengthCost(com.soldetro.drawing.TSDNode node)
		{
			double cost = 0d;
			NodeLayoutInfo cluster = (NodeLayoutInfo) this.clusterOfNode.get(node);
			double externalScale = 0.5d / (2d * this.clusterMargin + cluster.GetHeight());
			java.util.Iterator edgeIter = node.outAndInEdgeIterator();
			while (edgeIter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
				com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
				if (other == node)
				{
					other = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
				}

				com.soldetro.drawing.geometry.TSConstPoint start = edge.getLocalSourceCenter();
				com.soldetro.drawing.geometry.TSConstPoint end = edge.getLocalTargetCenter();
				double dx = start.getX() - end.getX();
				double dy = start.getY() - end.getY();
				double lengthSquared = dx * dx + dy * dy;
				if (this.clusterOfNode.get(other) == (object) cluster)
				{
					cost += lengthSquared;
				}
				else
				{
					cost += lengthSquared * externalScale;
				}
			}

			return cost;
		}

		/// <summary>
		/// Builds a helper graph holding only the segment's nodes and the edges among them, and
		/// runs ChainFinder over it. For each component the collector returns, the edges found by
		/// CollectChordEdges are added to the result, which callers use as the edges to ignore. As
		/// a side effect edgeComponents is rebuilt, mapping each original edge listed in the
		/// filtered components to its 0-based component index.
		/// </summary>
		private java.util.Set FindChainEdges(java.util.List nodes)
		{
			NodeSet result = new NodeSet();
			com.soldetro.graph.PrinoVan helperGraph = new com.soldetro.graph.PrinoVan();
			// One map serves three lookups: node→copy, copy→node and copy edge→original edge.
			com.soldetro.util.TSHashMap mapping = new com.soldetro.util.TSHashMap(nodes.size() * 2);
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.graph.TSNode copy = helperGraph.addNode();
				mapping.put(node, copy);
				mapping.put(copy, node);
			}

			nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.graph.TSNode copy = (com.soldetro.graph.TSNode) mapping.get(node);
				java.util.Iterator edgeIter = node.outEdges().iterator();
				while (edgeIter.hasNext())
				{
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge) edgeIter.next();
					com.soldetro.graph.TSNode target = edge.getTargetNode();
					com.soldetro.graph.TSNode targetCopy = (com.soldetro.graph.TSNode) mapping.get(target);
					// Edges leading out of the segment have no copy target and are skipped.
					if (targetCopy != null)
					{
						com.soldetro.graph.TSEdge copyEdge = helperGraph.addEdge(copy, targetCopy);
						mapping.put(copyEdge, edge);
					}
				}
			}

			ChainFinder finder = new ChainFinder();
			GraphAdapter input = new GraphAdapter(helperGraph);
			ResultCollector collector = new ResultCollector();
			finder.SetSource(input);
			finder.SetSink(collector);
			finder.Run();
			java.util.List chains = collector.GetComponents();
			java.util.Iterator chainIter = chains.iterator();
			while (chainIter.hasNext())
			{
				java.util.List chain = (java.util.List) chainIter.next();
				NodeList chainNodes = new NodeList();
				java.util.Iterator copyIter = chain.iterator();
				while (copyIter.hasNext())
				{
					chainNodes.add(mapping.get(copyIter.next()));
				}

				result.addAll(this.CollectChordEdges(chainNodes));
			}

			com.soldetro.util.TSPair components = collector.BuildFilteredPair();
			java.util.List componentList = (java.util.List) components.getFirstObject();
			java.lang.Integer componentCount = (java.lang.Integer) components.getSecondObject();
			this.edgeComponents = new com.soldetro.util.TSHashMap(componentCount.intValue());
			int componentIndex = 0;
			java.util.Iterator componentIter = componentList.iterator();
			while (componentIter.hasNext())
			{
				java.util.List component = (java.util.List) componentIter.next();
				java.lang.Integer componentId = new java.lang.Integer(componentIndex);
				java.util.Iterator edgeIter = component.iterator();
				while (edgeIter.hasNext())
				{
					com.soldetro.graph.TSEdge copyEdge = (com.soldetro.graph.TSEdge) edgeIter.next();
					com.soldetro.graph.TSEdge originalEdge = (com.soldetro.graph.TSEdge) mapping.get(copyEdge);
					this.edgeComponents.put(originalEdge, componentId);
				}

				componentIndex++;
			}

			return result;
		}

		/// <summary>
		/// True when every neighbour outside the node's cluster lies on the far side from the
		/// cluster centre. The angle between the direction to the neighbour and the direction to
		/// the centre must have a cosine of at most −0.15, that is about 98.6° or more. Example: a
		/// neighbour straight opposite the centre passes, and one at a right angle fails. A node
		/// with no outside neighbour is outward.
		/// </summary>
		private bool FacesOutward(com.soldetro.drawing.TSDNode node)
		{
			NodeLayoutInfo cluster = (NodeLayoutInfo) this.clusterOfNode.get(node);
			com.soldetro.drawing.geometry.TSConstPoint center = node.getLocalCenter();
			bool outward = true;
			java.util.Iterator neighborIter = node.adjacentNodeIterator();
			while (neighborIter.hasNext() && outward)
			{
				com.soldetro.drawing.TSDNode neighbor = (com.soldetro.drawing.TSDNode) neighborIter.next();
				object neighborCluster = this.clusterOfNode.get(neighbor);
				if (neighborCluster != (object) cluster)
				{
					com.soldetro.drawing.geometry.TSConstPoint neighborCenter = neighbor.getLocalCenter();
					double dot = (neighborCenter.getX() - center.getX()) * (cluster.GetX() - center.getX()) + (neighborCenter.getY() - center.getY()) * (cluster.GetY() - center.getY());
					if (dot > 0d)
					{
						outward = false;
					}
					else
					{
						double neighborDistance = (neighborCenter.getX() - center.getX()) * (neighborCenter.getX() - center.getX()) + (neighborCenter.getY() - center.getY()) * (neighborCenter.getY() - center.getY());
						double centerDistance = (cluster.GetX() - center.getX()) * (cluster.GetX() - center.getX()) + (cluster.GetY() - center.getY()) * (cluster.GetY() - center.getY());
						// Reached only when dot ≤ 0. dividing by the product of lengths turns this
						// into the test cos > −0.15.
						if (dot > -0.15d * java.lang.Math.sqrt(neighborDistance * centerDistance))
						{
							outward = false;
						}
					}
				}
			}

			return outward;
		}

		/// <summary>
		/// Finds chord edges in the given nodes' subgraph. Parallel edges are merged into one
		/// helper edge, with the extras remembered, and self-loops are dropped. Degree-two nodes
		/// are then reduced one at a time. If a node's two neighbours are directly linked, that
		/// link and its parallels go into the result and the link is removed. If either neighbour
		/// is then of degree two, the node is replaced by a direct edge. Example: cycle a-b-c-d
		/// with chord a-c yields {a-c} and stops at three nodes.
		/// </summary>
		private java.util.Set CollectChordEdges(java.util.List nodes)
		{
			NodeSet result = new NodeSet();
			com.soldetro.graph.PrinoVan helperGraph = new com.soldetro.graph.PrinoVan();
			com.soldetro.util.TSHashMap mapping = new com.soldetro.util.TSHashMap(nodes.size() * 3);
			com.soldetro.util.TSHashMap parallelEdges = new com.soldetro.util.TSHashMap();
			java.util.Iterator nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.graph.TSNode copy = helperGraph.addNode();
				mapping.put(node, copy);
				mapping.put(copy, node);
			}

			nodeIter = nodes.iterator();
			while (nodeIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
				com.soldetro.graph.TSNode copy = (com.soldetro.graph.TSNode) mapping.get(node);
				java.util.Iterator edgeIter = node.outEdges().iterator();
				while (edgeIter.hasNext())
				{
					com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge) edgeIter.next();
					com.soldetro.graph.TSNode target = edge.getTargetNode();
					com.soldetro.graph.TSNode targetCopy = (com.soldetro.graph.TSNode) mapping.get(target);
					if (targetCopy != null && targetCopy != copy)
					{
						com.soldetro.graph.TSEdge existing = helperGraph.getUndirectedEdge(targetCopy, copy);
						if (existing != null)
						{
							java.util.List parallel = (java.util.List) parallelEdges.get(existing);
							if (parallel == null)
							{
								parallel = new NodeList();
								parallelEdges.put(existing, parallel);
							}

							parallel.add(edge);
						}
						else
						{
							com.soldetro.graph.TSEdge copyEdge = helperGraph.addEdge(copy, targetCopy);
							mapping.put(edge, copyEdge);
							mapping.put(copyEdge, edge);
						}
					}
				}
			}

			com.soldetro.util.TSArrayList queue = new com.soldetro.util.TSArrayList();
			NodeSet queued = new NodeSet();
			int remaining = helperGraph.numberOfNodes();
			java.util.Iterator copyIter = helperGraph.nodes().iterator();
			while (copyIter.hasNext())
			{
				com.soldetro.graph.TSNode copy = (com.soldetro.graph.TSNode) copyIter.next();
				if (copy.degree() == 2)
				{
					queue.add(copy);
					queued.add(copy);
				}
			}

			while (remaining > 3 && !queue.isEmpty())
			{
				// The queue is used as a stack, and queued prevents a node from being waiting
				// twice at once.
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode) queue.remove(queue.size() - 1);
				queued.remove(node);
				if (node.degree() == 2)
				{
					java.util.Iterator incidentIter = node.outAndInEdgeIterator();
					com.soldetro.graph.TSEdge firstEdge = (com.soldetro.graph.TSEdge) incidentIter.next();
					com.soldetro.graph.TSEdge secondEdge = (com.soldetro.graph.TSEdge) incidentIter.next();
					com.soldetro.graph.TSNode firstNeighbor = firstEdge.getOtherNode(node);
					com.soldetro.graph.TSNode secondNeighbor = secondEdge.getOtherNode(node);
					if (firstNeighbor != secondNeighbor)
					{
						com.soldetro.graph.TSEdge chord = helperGraph.getUndirectedEdge(firstNeighbor, secondNeighbor);
						if (chord != null)
						{
							com.soldetro.graph.TSEdge originalChord = (com.soldetro.graph.TSEdge) mapping.get(chord);
							if (originalChord == null)
							{
								throw new java.lang.RuntimeException("err");
							}

							result.add(originalChord);
							java.util.List parallel = (java.util.List) parallelEdges.get(chord);
							if (parallel != null)
							{
								java.util.Iterator parallelIter = parallel.iterator();
								while (parallelIter.hasNext())
								{
									com.soldetro.graph.TSEdge parallelEdge = (com.soldetro.graph.TSEdge) parallelIter.next();
									result.add(parallelEdge);
								}
							}

							helperGraph.discard(chord);
						}

						if (firstNeighbor.degree() == 2 || secondNeighbor.degree() == 2)
						{
							helperGraph.discard(node);
							helperGraph.addEdge(firstNeighbor, secondNeighbor);
							remaining--;
						}

						if (firstNeighbor.degree() == 2 && !queued.contains(firstNeighbor))
						{
							queue.add(firstNeighbor);
							queued.add(firstNeighbor);
						}

						if (secondNeighbor.degree() == 2 && !queued.contains(secondNeighbor))
						{
							queue.add(secondNeighbor);
							queued.add(secondNeighbor);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// When the parameters allow rotation and carry options, runs LabelCollector on this
		/// layout's graph and returns true. The options' graph is swapped in for the run and
		/// restored afterwards, so the caller's options object is left as it was.
		/// </summary>
		protected internal virtual bool TryLayoutNestedGraph()
		{
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			if (parameters.AllowsRotation() && parameters.Options() != null)
			{
				LabelCollector collector = new LabelCollector();
				LabelOptions options = parameters.Options();
				com.soldetro.drawing.TSDGraph previousGraph = options.Graph();
				options.SetGraph(this.GetGraph());
				collector.Initialize(options);
				collector.RunStep();
				options.SetGraph(previousGraph);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Fills contactNodes from the four node groups in A, B, D, C order. A node listed in two
		/// groups appears twice.
		/// </summary>
		protected internal virtual void CollectNodes()
		{
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			int count = parameters.NodeGroupA().size() + parameters.NodeGroupB().size() + parameters.NodeGroupD().size() + parameters.NodeGroupC().size();
			this.contactNodes = new com.soldetro.util.TSArrayList(count);
			if (count > 0)
			{
				this.contactNodes.addAll((java.util.Collection) parameters.NodeGroupA());
				this.contactNodes.addAll((java.util.Collection) parameters.NodeGroupB());
				this.contactNodes.addAll((java.util.Collection) parameters.NodeGroupD());
				this.contactNodes.addAll((java.util.Collection) parameters.NodeGroupC());
			}
		}

		/// <summary>
		/// Ends because changed is true only when ringNodes gains a node, and in this class
		/// ringNodes only grows during a run.
		/// </summary>
		private void SnapUntilStable()
		{
			bool changed = true;
			while (changed)
			{
				changed = this.SnapNodesToRings(0.01d);
				this.ArrangeRings();
			}
		}

		/// <summary>
		/// Takes contact nodes out of the graph. Every call is paired with InsertContactNodes, and
		/// the steps in between run without them.
		/// </summary>
		private void RemoveContactNodes()
		{
			com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			java.util.Iterator contactIter = this.contactNodes.iterator();
			while (contactIter.hasNext())
			{
				graph.remove((com.soldetro.graph.TSNode) contactIter.next());
			}
		}

		private void InsertContactNodes()
		{
			com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			java.util.Iterator contactIter = this.contactNodes.iterator();
			while (contactIter.hasNext())
			{
				graph.insert((com.soldetro.graph.TSNode) contactIter.next());
			}
		}

		/// <summary>
		/// Counts non-obstacle connectors whose proportional offset exceeds 0.125 on either axis,
		/// self-loops skipped. If the count is over 5 % of the edge count, padding is set to 0,
		/// which turns off SpreadClusters and the padding gap in PackComponent. Example: 100 edges
		/// tolerate 5 such connectors and the sixth one resets it.
		/// </summary>
		private void CheckConnectorOffsets()
		{
			int offCenterCount = 0;
			java.util.Iterator edgeIter = this.GetGraph().edges().iterator();
			while (edgeIter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edgeIter.next();
				if (edge.getSourceNode() != edge.getTargetNode())
				{
					com.soldetro.drawing.TSConnector sourceConnector = edge.getSourceConnector();
					com.soldetro.drawing.TSConnector targetConnector = edge.getTargetConnector();
					if (sourceConnector != null && !this.GetObstacles().contains(sourceConnector))
					{
						if (java.lang.Math.abs(sourceConnector.getProportionalXOffset()) > 0.125d || java.lang.Math.abs(sourceConnector.getProportionalYOffset()) > 0.125d)
						{
							offCenterCount++;
						}
					}

					if (targetConnector != null && !this.GetObstacles().contains(targetConnector))
					{
						if (java.lang.Math.abs(targetConnector.getProportionalXOffset()) > 0.125d || java.lang.Math.abs(targetConnector.getProportionalYOffset()) > 0.125d)
						{
							offCenterCount++;
						}
					}
				}
			}

			if (offCenterCount > 0.05d * this.GetGraph().edges().size())
			{
				this.padding = 0d;
			}
		}

		/// <summary>
		/// With non-zero padding, each cluster centre is wrapped as an OffsetNode weighted by its
		/// radius and run through OrientationOptimizer with the padding as tolerance. The adjusted
		/// centres are copied back to the clusters.
		/// </summary>
		private void SpreadClusters()
		{
			if (this.padding != 0d)
			{
				AdjustmentOptions options = new AdjustmentOptions();
				OrientationOptimizer optimizer = new OrientationOptimizer();
				NodeList offsets = new NodeList();
				com.soldetro.util.TSHashMap clusterByOffset = new com.soldetro.util.TSHashMap(this.clusters.size());
				java.util.Iterator clusterIter = this.clusters.iterator();
				while (clusterIter.hasNext())
				{
					NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
					OffsetNode offset = new OffsetNode();
					offset.SetOffsetX(cluster.GetX());
					offset.SetOffsetY(cluster.GetY());
					offset.SetWeight(cluster.GetHeight());
					offsets.add(offset);
					clusterByOffset.put(offset, cluster);
				}

				options.SetTolerance(this.padding);
				options.SetTargetItems(offsets);
				options.SetEnabled(false);
				optimizer.Initialize(options);
				optimizer.RunStep();
				java.util.Iterator offsetIter = offsets.iterator();
				while (offsetIter.hasNext())
				{
					OffsetNode offset = (OffsetNode) offsetIter.next();
					NodeLayoutInfo cluster = (NodeLayoutInfo) clusterByOffset.get(offset);
					cluster.SetX(offset.GetOffsetX());
					cluster.SetY(offset.GetOffsetY());
				}
			}
		}

		/// <summary>
		/// Non-seeded grouping. Fills ClusterOptions from the parameters, including level limits,
		/// converted group constraints, non-negative node and edge weights, and a default value for
		/// pass counts 0 and 2. It then runs ClusterBuilder, throws on a non-zero status, marks
		/// each converted constraint as fulfilled or not, and returns the groups as lists of nodes.
		/// </summary>
		private java.util.List BuildClusters()
		{
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = parameters.Graph();
			ClusterBuilder builder = new ClusterBuilder();
			ClusterOptions options = new ClusterOptions(graph);
			if (parameters.GetMaxLevel() >= parameters.GetStartLevel())
			{
				options.SetLimit(parameters.GetMaxLevel());
				options.SetLevel2(parameters.GetStartLevel());
			}

			options.SetEnabled(parameters.Balanced());
			options.SetWeight(parameters.GetWeightScale());
			options.SetScale(parameters.GetBalanceScale());
			com.soldetro.util.TSHashMap convertedConstraints;
			if (parameters.ConstraintManager() != null)
			{
				java.util.List constraints = parameters.ConstraintManager().getConstraints();
				convertedConstraints = new com.soldetro.util.TSHashMap(constraints.size());
				com.soldetro.util.TSArrayList clusterConstraints = new com.soldetro.util.TSArrayList(constraints.size());
				java.util.Iterator constraintIter = constraints.iterator();
				while (constraintIter.hasNext())
				{
					com.soldetro.service.layout.SynoFenConstraint constraint = (com.soldetro.service.layout.SynoFenConstraint) constraintIter.next();
					com.soldetro.service.TSConstraint clusterConstraint = this.ToClusterConstraint(constraint);
					if (clusterConstraint != null)
					{
						clusterConstraints.add(clusterConstraint);
						convertedConstraints.put(constraint, clusterConstraint);
					}
				}

				options.SetItems(clusterConstraints);
			}
			else
			{
				convertedConstraints = new com.soldetro.util.TSHashMap();
			}

			java.util.Iterator keyIter = parameters.nodeWeights.keySet().iterator();
			while (keyIter.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) keyIter.next();
				int weight = parameters.GetNodeWeight(node);
				if (weight >= 0)
				{
					((ClusterRecorder) options).SetNodeRank(node, weight);
				}
			}

			keyIter = parameters.edgeWeights.keySet().iterator();
			while (keyIter.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) keyIter.next();
				int weight = parameters.GetEdgeWeight2(edge);
				if (weight >= 0)
				{
					((ClusterRecorder) options).SetEdgeValue(edge, weight);
				}
			}

			int passCount = parameters.PassCount();
			if (passCount == 0)
			{
				((ClusterRecorder) options).SetDefaultValue(0);
			}
			else if (passCount == 2)
			{
				((ClusterRecorder) options).SetDefaultValue(2);
			}

			ClusterResult result = new ClusterResult();
			((ClusterPipeline) builder).SetSource(options);
			((ClusterPipeline) builder).SetSink(result);
			int status = ((LayoutPipeline) builder).Run();
			if (status != 0)
			{
				string message = "Clustering eror " + status;
				throw new com.soldetro.service.TSServiceException(message);
			}

			// The result is read back through the builder, replacing the object handed in as the
			// sink.
			result = (ClusterResult) ((LayoutPipeline) builder).GetParentOwner();
			if (parameters.ConstraintManager() != null)
			{
				java.util.List constraints = parameters.ConstraintManager().getConstraints();
				java.util.Iterator constraintIter = constraints.iterator();
				while (constraintIter.hasNext())
				{
					com.soldetro.service.layout.SynoFenConstraint constraint = (com.soldetro.service.layout.SynoFenConstraint) constraintIter.next();
					ConstraintGroup group = (ConstraintGroup) convertedConstraints.get(constraint);
					if (group != null)
					{
						constraint.setFulfilled(result.IsConstraintFulfilled(group));
					}
				}
			}

			return result.GetGroups();
		}

		/// <summary>
		/// Seeded grouping. Stores NodeClusterLayout's output in groupIndex, which Execute later
		/// asks, by 1-based cluster index, for each cluster's point and ring length.
		/// </summary>
		private java.util.List BuildGroupClusters()
		{
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = parameters.Graph();
			NodeClusterLayout layout = new NodeClusterLayout();
			GraphLayoutSettings settings = new GraphLayoutSettings(graph);
			settings.SetMaximum(parameters.GetMaxLevel());
			settings.SetMinimum(parameters.GetStartLevel());
			settings.SetEnabled(parameters.Balanced());
			if (parameters.ConstraintManager() != null)
			{
				java.util.List constraints = parameters.ConstraintManager().getConstraints();
				settings.SetNodeList(constraints);
			}

			layout.Initialize(settings);
			layout.RunStep();
			this.groupIndex = (NodeGroupIndex) layout.GetOutput();
			return this.groupIndex.GetEdgeLists();
		}

		/// <summary>
		/// Runs NodeBoundsUpdater with nodeMargin spacing over each cluster's inner, non-ring
		/// members.
		/// </summary>
		private void UpdateInnerBounds()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				com.soldetro.util.TSArrayList innerNodes = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
				innerNodes.removeAll(this.ringNodes);
				LayoutSettings5 settings = new LayoutSettings5();
				settings.SetSpacing(this.nodeMargin);
				settings.SetNodes(innerNodes);
				NodeBoundsUpdater updater = new NodeBoundsUpdater();
				updater.Initialize(settings);
				updater.RunStep();
			}
		}

		/// <summary>
		/// For each cluster, grows the ring when its members no longer fit, then re-spaces them
		/// with spreading and with each node pulled towards its outside neighbours.
		/// </summary>
		private void ArrangeRings()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				com.soldetro.util.TSArrayList ringMembers = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
				ringMembers.retainAll(this.ringNodes);
				double radius = this.ComputeRingRadius(ringMembers);
				if (radius > cluster.GetHeight())
				{
					cluster.SetHeight(radius);
				}

				this.DistributeOnRing(ringMembers, cluster, true, true);
			}
		}

		private void SizeRings()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				this.SizeRing(cluster);
			}
		}

		/// <summary>
		/// Contact nodes are out of the graph the whole time and are put back at the end. For each
		/// cluster the ring is first reordered by segments, then adjacent ring pairs are tried as
		/// swaps for at most 11 passes. A swap is kept only if both nodes still face outward and
		/// the crossing cost drops, or stays equal while the length cost drops. Otherwise both
		/// positions are restored.
		/// </summary>
		private void ReduceCrossings()
		{
			this.RemoveContactNodes();
			java.util.Iterator clusterIter = this.clusters.iterator();
			while (clusterIter.hasNext())
			{
				NodeLayoutInfo cluster = (NodeLayoutInfo) clusterIter.next();
				this.OrderRing(cluster);
				com.soldetro.util.TSArrayList ringMembers = new com.soldetro.util.TSArrayList((java.util.Collection) cluster.GetItems());
				ringMembers.retainAll(this.ringNodes);
				bool improved = true;
				int iteration = 0;
				if (ringMembers.size() > 1)
				{
					bool exhausted = false;
					do
					{
						int currentIteration = iteration;
						iteration++;
						if (currentIteration > 10)
						{
							exhausted = true;
						}
						else
						{
							improved = false;
							this.SortByAngle(ringMembers, cluster);
							// Pairs are taken cyclically, starting with the last and first nodes
							// in angle order.
							com.soldetro.drawing.TSDNode previous = (com.soldetro.drawing.TSDNode) ringMembers.get(ringMembers.size() - 1);
							java.util.Iterator memberIter = ringMembers.iterator();
							while (memberIter.hasNext())
							{
								com.soldetro.drawing.TSDNode current = (com.soldetro.drawing.TSDNode) memberIter.next();
								double crossingsBefore = this.CountCrossings(previous, current);
								double lengthBefore = this.EdgeLengthCost(previous) + this.EdgeLengthCost(current);
								double currentX = current.getLocalCenterX();
								double currentY = current.getLocalCenterY();
								double previousX = previous.getLocalCenterX();
								double previousY = previous.getLocalCenterY();
								this.SwapRingNodes(cluster, previous, current);
								double crossingsAfter = this.CountCrossings(previous, current);
								double lengthAfter = this.EdgeLengthCost(previous) + this.EdgeLengthCost(current);
								if (this.FacesOutward(current) && this.FacesOutward(previous) && (crossingsAfter < crossingsBefore || crossingsAfter == crossingsBefore && lengthAfter < lengthBefore))
								{
									improved = true;
								}
								else
								{
									current.setLocalCenterX(currentX);
									current.setLocalCenterY(currentY);
									previous.setLocalCenterX(previousX);
									previous.setLocalCenterY(previousY);
									// previous moves on only after a rejected swap. After an
									// accepted swap the same node, now in the later slot, is
									// tested against the next one, so it can carry on forward in
									// the same pass.
									previous = current;
								}
							}
						}
					}
					while (improved && !exhausted);
				}
			}

			this.InsertContactNodes();
		}

		/// <summary>
		/// Sizes clusterOfNode and ringNodes to the graph when there is one. Without a graph,
		/// existing maps are kept and only missing ones are created.
		/// </summary>
		public override void Initialize(GraphObjectBase settings)
		{
			base.Initialize(settings);
			com.soldetro.drawing.TSDGraph graph = this.GetGraph();
			if (graph != null)
			{
				this.clusterOfNode = new com.soldetro.util.TSHashMap(graph.numberOfNodes());
				this.ringNodes = new NodeSet(graph.numberOfNodes());
			}
			else
			{
				if (this.clusterOfNode == null)
				{
					this.clusterOfNode = new com.soldetro.util.TSHashMap();
				}

				if (this.ringNodes == null)
				{
					this.ringNodes = new NodeSet();
				}
			}
		}

		protected internal override void Execute()
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			LayoutParameters parameters = (LayoutParameters) this.GetInput();
			// Margins come from the parameters, replacing the constructor defaults.
			this.nodeMargin = parameters.GetNodeSpacing() / 2d;
			this.clusterMargin = parameters.GetLevelSpacing() / 2d;
			com.soldetro.drawing.TSDGraph graph = parameters.Graph();
			// Taken before placeholders replace isolated groups. PackComponent compares group
			// sizes against this count.
			this.nodeCount = graph.numberOfNodes();
			this.CollectNodes();
			this.padding = parameters.Padding();
			if (this.padding > 0d)
			{
				this.CheckConnectorOffsets();
			}

			// Contact nodes stay out through grouping and cluster creation and are reinserted just
			// before LayoutClusters.
			this.RemoveContactNodes();
			java.util.List groups;
			if (parameters.UseSeed())
			{
				// With source nodes given, every other node is pinned with a point constraint
				// before ContactNodeLayout runs. Afterwards the pinned nodes are set back to their
				// saved centres, so only the source nodes really move.
				if (parameters.SourceNodes().size() > 0)
				{
					com.soldetro.util.TSHashMap savedCenters = new com.soldetro.util.TSHashMap(graph.nodes().size());
					ContactNodeLayout contactLayout = new ContactNodeLayout();
					com.soldetro.service.layout.SynoFenConstraintManager constraintManager = new com.soldetro.service.layout.SynoFenConstraintManager();
					constraintManager.setGraphManager((com.soldetro.drawing.TSDGraphManager) graph.getOwnerGraphManager());
					java.util.HashSet movableNodes = new java.util.HashSet((java.util.Collection) parameters.SourceNodes());
					java.util.Iterator nodeIter = graph.nodes().iterator();
					while (nodeIter.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
						if (!movableNodes.contains(node))
						{
							com.soldetro.service.layout.TSPointFixedRegionConstraint fixedPoint = new com.soldetro.service.layout.TSPointFixedRegionConstraint();
							fixedPoint.setNode(node);
							fixedPoint.setCenter(node.getLocalCenterX(), node.getLocalCenterY());
							constraintManager.addConstraint(fixedPoint);
							com.soldetro.drawing.geometry.TSConstPoint.NoOp();
							savedCenters.put(node, new com.soldetro.drawing.geometry.TSConstPoint(node.getLocalCenter()));
						}
					}

					LayoutConstraintSettings contactSettings = new LayoutConstraintSettings(graph, constraintManager);
					contactLayout.Initialize(contactSettings);
					contactLayout.RunStep();
					nodeIter = graph.nodes().iterator();
					while (nodeIter.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIter.next();
						if (!movableNodes.contains(node))
						{
							node.setLocalCenter((com.soldetro.drawing.geometry.TSConstPoint) savedCenters.get(node));
						}
					}
				}

				groups = this.BuildGroupClusters();
			}
			else
			{
				groups = this.BuildClusters();
			}

			com.soldetro.util.TSArrayList placeholders = new com.soldetro.util.TSArrayList(groups.size());
			com.soldetro.util.TSHashMap packedMembers = new com.soldetro.util.TSHashMap(groups.size() * 2);
			java.util.Iterator groupIter = groups.iterator();
			while (groupIter.hasNext())
			{
				java.util.List group = (java.util.List) groupIter.next();
				// A group is isolated only when every member has no edges and belongs to no group
				// constraint.
				bool isolated = true;
				java.util.Iterator memberIter = group.iterator();
				while (isolated && memberIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
					isolated = node.degree() == 0 && !this.IsInGroupConstraint(node);
				}

				if (isolated)
				{
					memberIter = group.iterator();
					while (memberIter.hasNext())
					{
						// Isolated members leave the graph and are replaced by one placeholder
						// that becomes the group's only member. PackComponent gets the group count
						// as clusterCount.
						graph.remove((com.soldetro.graph.TSNode) memberIter.next());
					}

					com.soldetro.drawing.TSDNode placeholder = (com.soldetro.drawing.TSDNode) graph.addNode();
					packedMembers.put(placeholder, new com.soldetro.util.TSArrayList((java.util.Collection) group));
					group.clear();
					group.add(placeholder);
					placeholders.add(placeholder);
					this.PackComponent(placeholder, packedMembers, groups.size());
				}
			}

			// The output maps each node to a 1-based cluster index. Packed members get the index
			// of their placeholder's cluster, since the placeholder itself is in the group.
			NodeValueTable clusterIndexTable = new NodeValueTable(graph.numberOfNodes());
			this.SetOutput(clusterIndexTable);
			this.clusters = new com.soldetro.util.TSArrayList(groups.size());
			int clusterIndex = 1;
			groupIter = groups.iterator();
			while (groupIter.hasNext())
			{
				java.util.List group = (java.util.List) groupIter.next();
				NodeLayoutInfo cluster = new NodeLayoutInfo();
				cluster.SetItems(group);
				// The initial ring radius is the one that would fit every member on the ring. It
				// is also kept as Weight, the cap used by SizeRing.
				cluster.SetHeight(this.ComputeRingRadius(group));
				if (parameters.UseSeed())
				{
					// Seeded runs take centres from groupIndex, which BuildGroupClusters set on
					// this same path.
					cluster.SetPosition(this.groupIndex.GetPoint(clusterIndex));
				}

				this.clusters.add(cluster);
				java.util.Iterator memberIter = cluster.GetItems().iterator();
				while (memberIter.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) memberIter.next();
					java.util.List packed = (java.util.List) packedMembers.get(node);
					if (packed == null)
					{
						clusterIndexTable.SetNodeValue(node, clusterIndex);
					}
					else
					{
						java.util.Iterator packedIter = packed.iterator();
						while (packedIter.hasNext())
						{
							clusterIndexTable.SetNodeValue((com.soldetro.graph.TSNode) packedIter.next(), clusterIndex);
						}
					}

					// Placeholders, not the packed nodes, are entered in clusterOfNode.
					this.clusterOfNode.put(node, cluster);
				}

				cluster.SetWeight(cluster.GetHeight());
				clusterIndex++;
			}

			this.InsertContactNodes();
			// Contact nodes are back in the graph, so LayoutClusters can copy them and move them.
			this.LayoutClusters(parameters.UseSeed());
			if (parameters.UseSeed())
			{
				clusterIndex = 1;
				groupIter = groups.iterator();
				while (groupIter.hasNext())
				{
					groupIter.next();
					NodeLayoutInfo cluster = (NodeLayoutInfo) this.clusters.get(clusterIndex - 1);
					// In seeded runs the ring radius is replaced with groupIndex's length only
					// after cluster placement, which used the computed radius for sizing.
					cluster.SetHeight(this.groupIndex.GetLength(clusterIndex));
					clusterIndex++;
				}
			}

			if (!parameters.UseSeed())
			{
				this.RunLayout(graph);
			}
			else
			{
				this.RunIncrementalLayout(graph);
			}

			// The anchor layout becomes the secondary layout of a constraint layout that holds
			// each group together through a closed group constraint.
			ConstraintAnchorLayout anchorLayout = new ConstraintAnchorLayout();
			LayoutOptions2 anchorOptions = new LayoutOptions2();
			anchorLayout.Initialize(anchorOptions);
			anchorOptions.UseSeed(parameters.UseSeed());
			anchorOptions.SetEnabled(parameters.Smoothing());
			anchorOptions.Rotated(true);
			anchorOptions.Balanced(false);
			anchorOptions.Padding(this.padding);
			if (parameters.Rotated())
			{
				anchorOptions.EdgeSpacing(java.lang.Math.max(parameters.EdgeSpacing(), parameters.GetLevelSpacing()));
				anchorOptions.NodeSpacing(parameters.NodeSpacing());
			}
			else
			{
				anchorOptions.EdgeSpacing(parameters.GetLevelSpacing());
				anchorOptions.NodeSpacing(0d);
			}

			com.soldetro.service.layout.SynoFenConstraintManager groupConstraints = new com.soldetro.service.layout.SynoFenConstraintManager();
			java.util.Iterator constraintGroupIter = groups.iterator();
			while (constraintGroupIter.hasNext())
			{
				java.util.List group = (java.util.List) constraintGroupIter.next();
				com.soldetro.service.layout.TSClosedGroupConstraint closedGroup = new com.soldetro.service.layout.TSClosedGroupConstraint();
				closedGroup.addAll(group);
				groupConstraints.addConstraint(closedGroup);
			}

			ConstraintLayout constraintLayout = new ConstraintLayout();
			ConstraintLayoutOptions constraintOptions = new ConstraintLayoutOptions(graph, groupConstraints);
			constraintOptions.UseSeed(parameters.UseSeed());
			constraintOptions.SetPrimaryLayout(null);
			constraintOptions.SetSecondaryLayout(anchorLayout);
			constraintOptions.Rotated(true);
			constraintLayout.Initialize(constraintOptions);
			constraintLayout.RunStep();
			// Placeholders have their final positions only after the constraint layout, so packed
			// members are reinserted here at placeholder centre plus stored offset, and the
			// placeholder is removed.
			java.util.Iterator placeholderIter = placeholders.iterator();
			while (placeholderIter.hasNext())
			{
				com.soldetro.drawing.TSDNode placeholder = (com.soldetro.drawing.TSDNode) placeholderIter.next();
				java.util.Iterator memberIter = ((java.util.List) packedMembers.get(placeholder)).iterator();
				while (memberIter.hasNext())
				{
					com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) memberIter.next();
					graph.insert((com.soldetro.graph.TSNode) member);
					member.setLocalCenterX(placeholder.getLocalCenterX() + member.getLocalCenterX());
					member.setLocalCenterY(placeholder.getLocalCenterY() + member.getLocalCenterY());
				}

				graph.remove((com.soldetro.graph.TSNode) placeholder);
			}

			// Obstacles and the parameters' extra nodes are left out of connector removal and edge
			// straightening.
			NodeSet skippedObjects = new NodeSet((java.util.Collection) this.GetObstacles());
			skippedObjects.addAll((java.util.Collection) parameters.ExtraNodes());
			com.soldetro.service.layout.TSCommonGraphLayoutHelper.discardEdgeConnectors(this.GetGraph(), skippedObjects);
			com.soldetro.service.layout.TSCommonGraphLayoutHelper.makeStraightEdges(this.GetGraph(), 5d, skippedObjects, false);
			this.TryLayoutNestedGraph();
			this.GetGraph().updateBounds();
		}

		/// <summary>
		/// Empties the per-run collections before the base reset. clusters and groupIndex are
		/// replaced on the next Execute.
		/// </summary>
		protected internal override void Reset()
		{
			if (this.contactNodes != null)
			{
				this.contactNodes.clear();
			}

			if (this.ringNodes != null)
			{
				this.ringNodes.clear();
			}

			if (this.clusterOfNode != null)
			{
				this.clusterOfNode.clear();
			}

			if (this.edgeComponents != null)
			{
				this.edgeComponents.clear();
			}

			base.Reset();
		}

		// Nested Types
		internal class NodeAngleComparer : java.lang.Object, java.util.Comparator
		{
			// Constructors
			public NodeAngleComparer(RadialLayout owner, double centerX, double centerY)
			{
				// centerX and centerY are the pivot for every comparison. owner is stored as
				// given.
				this.owner = owner;
				this.centerX = centerX;
				this.centerY = centerY;
			}

			// Methods
			public virtual int compare(object first, object second)
			{
				// Orders nodes by ascending atan2 angle around the pivot. Equal angles, including
				// nodes exactly at the pivot, compare as 0.
				com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode) first;
				com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode) second;
				double firstDx = firstNode.getLocalCenterX() - this.centerX;
				double firstDy = firstNode.getLocalCenterY() - this.centerY;
				double secondDx = secondNode.getLocalCenterX() - this.centerX;
				double secondDy = secondNode.getLocalCenterY() - this.centerY;
				double firstAngle = java.lang.StrictMath.atan2(firstDy, firstDx);
				double secondAngle = java.lang.StrictMath.atan2(secondDy, secondDx);
				int result = 0;
				if (firstAngle < secondAngle)
				{
					result = -1;
				}
				else if (firstAngle > secondAngle)
				{
					result = 1;
				}

				return result;
			}

			bool java.util.Comparator.equals(object other)
			{
				return java.lang.Object.instancehelper_equals(this, other);
			}

			// Fields
			internal RadialLayout owner;

			private double centerX;

			private double centerY;
		}

		// Fields
		private double nodeMargin;

		private double clusterMargin;

		private double padding;

		/// <summary>
		/// NodeLayoutInfo objects in group order. Entry i has 1-based cluster index i + 1 in the
		/// output table and in groupIndex.
		/// </summary>
		private java.util.List clusters;

		/// <summary>
		/// Nodes bound to their cluster's rim. The snapping passes add to this set and nothing in
		/// this class removes from it before Reset.
		/// </summary>
		private java.util.Set ringNodes;

		/// <summary>
		/// Node to NodeLayoutInfo, compared by reference. Nodes outside every cluster give null,
		/// which the weighting code treats as a separate case.
		/// </summary>
		private java.util.Map clusterOfNode;

		private NodeGroupIndex groupIndex;

		private java.util.List contactNodes;

		private int nodeCount;

		/// <summary>
		/// Edge to component index, rebuilt by FindChainEdges for each segment and read by
		/// TraceChain.
		/// </summary>
		private java.util.Map edgeComponents;

		/// <summary>
		/// Set by FindNextStart and read at once by ReorderSegment: true means the chain goes on
		/// the back.
		/// </summary>
		private bool attachAtEnd;
	}
}
