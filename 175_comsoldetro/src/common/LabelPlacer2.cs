/*
 * Scores every candidate box of every label and then greedily commits one box per label.
 * PlaceLabelBoxes takes a LabelListMap as input and flattens its candidate lists into labelBoxes.
 * Only when GetScale() is 1 or 2 does it drop blocked boxes and run ComputeEnergies, which zeroes
 * each box's ratio and then adds terms for overlap with nodes, connectors, foreign labels and edge
 * pieces, for per-label-type placement rules, and optionally for closeness to foreign objects and
 * distance from the label's current centre. PlaceLabels then repeatedly takes the box its
 * comparator orders first, writes the choice into a LabelData output, withdraws the label's other
 * candidates and raises the ratio of remaining boxes that overlap the choice. State passes between
 * steps through fields: CollectGraphObjects fills the node, connector, path-piece and
 * foreign-label lists that the overlap steps read, and the Update methods fill ownerDistances for
 * the owner-distance step.
 */
#pragma warning disable 109


namespace com.soldetro.common
{
	/// <summary>
	/// Subclass of GraphBoundElement whose PlaceLabelBoxes override is the single entry point; the
	/// base supplies GetInput, GetGraph and SetOutput. Collection fields are replaced with new
	/// lists during a run rather than cleared, but nodes, pathEdges and the other graph collections
	/// are only refreshed when scoring runs.
	/// </summary>
	[global::IKVM.Attributes.SourceFile(null)]
	internal class LabelPlacer2 : GraphBoundElement
	{
		/// <summary>
		/// Maps each TSSegment built in AddEdgeOverlapEnergy to the path piece it was made from; it
		/// is replaced by a new map sized to pathEdges on each call of that method and is null
		/// until that method first runs.
		/// </summary>
		internal java.util.Map SegmentEdges;

		/// <summary>
		/// Input of the current run, which maps each label to its list of candidate boxes. Side and
		/// mode lookups cast it to LabelStore, which throws InvalidCastException unless the input
		/// object is also a LabelStore.
		/// </summary>
		private LabelListMap labelMap;

		/// <summary>
		/// Flat list of all candidate boxes across labels, in Items order; RemoveBlockedBoxes
		/// shrinks it, the scoring steps add to each entry's ratio, and PlaceLabels seeds its queue
		/// and grid from it.
		/// </summary>
		private EdgeList labelBoxes;

		/// <summary>
		/// Nodes of the bound graph and of every nested graph, read for node overlap, connector
		/// gathering, intergraph-edge filtering and owner distance.
		/// </summary>
		private java.util.List nodes;

		/// <summary>
		/// Straight pieces from pathEdges() of every collected edge, including intergraph edges
		/// whose two end nodes are both in nodes; used for edge overlap and owner distance.
		/// </summary>
		private java.util.List pathEdges;

		/// <summary>
		/// Labels found in the graphs that are not keys of labelMap, including unmapped labels of
		/// accepted intergraph edges; their current bounds are fixed obstacles in
		/// AddLabelOverlapEnergy.
		/// </summary>
		private java.util.List otherLabels;

		/// <summary>
		/// Every connector of every collected node, used for connector overlap and owner distance.
		/// </summary>
		private java.util.List connectors;

		/// <summary>
		/// For each LabelBox, the smallest distance seen so far to a foreign connector, node or
		/// path piece. The Update methods insert a value only when none is stored or the new one is
		/// smaller, so a box with no entry met no obstacle. Recreated at the start of every
		/// PlaceLabelBoxes call.
		/// </summary>
		private java.util.Map ownerDistances;

		/// <summary>
		/// Multiplier for the normalised offset in AddAlignmentEnergy: an offset of 12 against a
		/// larger combined extent of 120 adds 0.1 × 10.416666666666668 ≈ 1.04. The
		/// 20.833333333333336 used in AddSideEnergy and ScoreEdgeLabel is exactly twice this value.
		/// </summary>
		private const double AlignmentWeight = 10.416666666666668;

		/// <summary>
		/// Multiplier for the right-edge term in AddPreferenceEnergy; a normalised distance of 0.5
		/// adds about 0.0042.
		/// </summary>
		private const double RightPreferenceWeight = 0.008333333333333335;

		/// <summary>
		/// Added in full by ScoreConnectorLabel when no connector direction passes the alignment
		/// cut-off, and not at all when the box lies exactly along a direction.
		/// </summary>
		private const double DirectionWeight = 10.0;

		/// <summary>
		/// Attribute name under which AddOwnerDistanceEnergy stores a value on each candidate's
		/// label and reads it back; the same method removes it from every mapped label before
		/// returning.
		/// </summary>
		private const string DistanceToOwnerKey = "DISTANCE_TO_OWNER";

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LabelPlacer2()
		{
		}

		/// <summary>
		/// Each of the four static methods below hands a box and one obstacle to a private instance
		/// method of placer. MeasureEdgeClearance adds crossing score, and the three
		/// Measure…Distance methods update ownerDistances.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void MeasureEdgeClearance(LabelPlacer2 placer, LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			placer.AddEdgeCrossingEnergy(box, edge);
		}

		/// <summary>
		/// Returns the ownerDistances field itself, so changes made through the returned map are
		/// what AddOwnerDistanceEnergy later reads.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static java.util.Map GetLabelDistances(LabelPlacer2 placer)
		{
			return placer.ownerDistances;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void MeasureConnectorDistance(LabelPlacer2 placer, LabelBox box, com.soldetro.drawing.TSConnector connector)
		{
			placer.UpdateConnectorDistance(box, connector);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void MeasureNodeDistance(LabelPlacer2 placer, LabelBox box, com.soldetro.drawing.TSDNode node)
		{
			placer.UpdateNodeDistance(box, node);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void MeasureSegmentDistance(LabelPlacer2 placer, LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			placer.UpdateSegmentDistance(box, edge);
		}

		/// <summary>
		/// Placement score for node-label boxes. Kind 0 labels are scored only on how far the box
		/// centre sits from the reference rect from NodeLabelBounds, horizontally by side and
		/// vertically by mode. Every other kind gets the side and alignment terms plus a fixed
		/// surcharge picked by side and mode: side 4 with mode 1 adds 5/6 ≈ 0.833, side 4 with mode
		/// 3 adds 2.5, side 4 with any other mode or any other side with mode 3 adds 5/3 ≈ 1.667,
		/// and the rest add nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreNodeLabel(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			if (this.labelMap.GetNodeLabelKind(label) == 0)
			{
				this.AddHorizontalInsideEnergy(box);
				this.AddVerticalInsideEnergy(box);
			}
			else
			{
				this.AddSideEnergy(box);
				this.AddAlignmentEnergy(box);
				int side = ((LabelStore)this.labelMap).GetNodeLabelSide(label);
				int mode = ((LabelStore)this.labelMap).GetNodeLabelMode(label);
				// The two narrow tests must come before the broader side == 4 || mode == 3 test,
				// which would otherwise catch them.
				if (side == 4 && mode == 1)
				{
					box.SetRatio(box.GetRatio() + 5.0 / 6.0);
				}
				else if (side == 4 && mode == 3)
				{
					box.SetRatio(box.GetRatio() + 2.5);
				}
				else if (side == 4 || mode == 3)
				{
					box.SetRatio(box.GetRatio() + 5.0 / 3.0);
				}
			}
			// The preference term is tried for every kind whenever IsEnabled() is false, but
			// AddPreferenceEnergy itself acts only on kind 1.
			if (!this.labelMap.IsEnabled())
			{
				this.AddPreferenceEnergy(box);
			}
		}

		/// <summary>
		/// Adds weight × (the smaller of |dx| and |dy| between node and box centres) / (the smaller
		/// of half the combined width and half the combined height). A box level with the node
		/// centre on either axis adds 0. Example: node 40×20, box 10×10 and centre offsets dx 25,
		/// dy 5 give 5 / min(25, 15) = 1/3, so weight 1/12 adds about 0.028.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddCenterOffsetEnergy(LabelBox box, double weight)
		{
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)box.GetLabel().getOwner();
			double dx = (double)global::java.lang.Math.abs(node.getCenterX() - box.getCenterX());
			double dy = (double)global::java.lang.Math.abs(node.getCenterY() - box.getCenterY());
			double offset = (double)global::java.lang.Math.min(dx, dy);
			double halfExtent = (double)global::java.lang.Math.min(global::java.lang.Math.abs((node.getWidth() + box.getWidth()) / 2.0), global::java.lang.Math.abs((node.getHeight() + box.getHeight()) / 2.0));
			box.SetRatio(box.GetRatio() + offset / halfExtent * weight);
		}

		/// <summary>
		/// Records the box's distance to a connector's rectangle unless that connector owns the
		/// box's label, keeping only the smallest distance per box.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateConnectorDistance(LabelBox box, com.soldetro.drawing.TSConnector connector)
		{
			if ((object)box.GetLabel().getOwner() != (object)connector)
			{
				double distance = (double)box.distanceToRect(connector.getLeft(), connector.getBottom(), connector.getRight(), connector.getTop());
				if (this.ownerDistances.get(box) == null || distance < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(distance));
				}
			}
		}

		/// <summary>
		/// Same minimum-distance update for a node. It skips the label's owner and that owner's
		/// owner, so a connector label, for example, ignores the node that carries its connector.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateNodeDistance(LabelBox box, com.soldetro.drawing.TSDNode node)
		{
			if (!((object)node == (object)box.GetLabel().getOwner()) && !((object)node == (object)box.GetLabel().getOwner().getOwner()))
			{
				double distance = (double)box.distanceToRect(node.getLeft(), node.getBottom(), node.getRight(), node.getTop());
				if (this.ownerDistances.get(box) == null || distance < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(distance));
				}
			}
		}

		/// <summary>
		/// Adds score for the length of a path piece lying inside the box, scaled by the box
		/// diagonal. The test uses a TSRect built from the box, shrunk to 0.9333 of its width and
		/// height when the piece shares the label's owner. Weights are 5/3 for connector labels,
		/// and for other labels 50, or 25 when the piece shares the label's owner. Example: a 30×40
		/// box (diagonal 50) crossed for 10 units by an unrelated piece under a node label adds
		/// 10/50 × 50 = 10.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeCrossingEnergy(LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			com.soldetro.drawing.geometry.TSConstPoint sourcePoint = edge.getSourcePoint();
			com.soldetro.drawing.geometry.TSConstPoint targetPoint = edge.getTargetPoint();
			com.soldetro.drawing.geometry.TSRect testRect = new com.soldetro.drawing.geometry.TSRect((com.soldetro.drawing.geometry.TSConstRect)box);
			if ((object)box.GetLabel().getOwner() == (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
			{
				testRect.setWidth(testRect.getWidth() * 0.9333333333333333);
				testRect.setHeight(testRect.getHeight() * 0.9333333333333333);
			}
			double crossingLength = 0.0;
			// If both ends are inside, the whole piece counts. If one end is inside, the length
			// runs from that end to the point intersection returns when called with that end
			// first. If neither end is inside, the length is the distance between the two points
			// intersection returns from opposite directions.
			if (testRect.contains(sourcePoint))
			{
				if (testRect.contains(targetPoint))
				{
					crossingLength = (double)sourcePoint.distance(targetPoint);
				}
				else
				{
					crossingLength = (double)sourcePoint.distance(testRect.intersection(sourcePoint.getX(), sourcePoint.getY(), targetPoint.getX(), targetPoint.getY()));
				}
			}
			else if (testRect.contains(targetPoint))
			{
				crossingLength = (double)targetPoint.distance(testRect.intersection(targetPoint.getX(), targetPoint.getY(), sourcePoint.getX(), sourcePoint.getY()));
			}
			else
			{
				com.soldetro.drawing.geometry.TSConstPoint entry = testRect.intersection(sourcePoint.getX(), sourcePoint.getY(), targetPoint.getX(), targetPoint.getY());
				// A null from either intersection call leaves crossingLength at 0.
				if (entry != null)
				{
					com.soldetro.drawing.geometry.TSConstPoint exit = testRect.intersection(targetPoint.getX(), targetPoint.getY(), sourcePoint.getX(), sourcePoint.getY());
					if (exit != null)
					{
						crossingLength = (double)exit.distance(entry);
					}
				}
			}
			double diagonal = (double)global::java.lang.Math.sqrt(box.getWidth() * box.getWidth() + box.getHeight() * box.getHeight());
			// A zero-size box adds nothing, which also avoids dividing by a zero diagonal.
			if (diagonal > 0.0)
			{
				double weight;
				if (box.GetLabel() is com.soldetro.drawing.TSConnectorLabel)
				{
					weight = 5.0 / 3.0;
				}
				else
				{
					weight = 50.0;
					if ((object)box.GetLabel().getOwner() == (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
					{
						weight = 25.0;
					}
				}
				box.SetRatio(box.GetRatio() + crossingLength / diagonal * weight);
			}
		}

		/// <summary>
		/// Returns unit vectors for the node sides the connector sits near, in local coordinates.
		/// The centre's distance to the nearest side sets thresholds of 1.5 × that distance + 1/20
		/// of node width (left/right) or height (top/bottom) + 1. Each side nearer than its
		/// threshold adds a vector: left (1,0), right (-1,0), top (0,-1), bottom (0,1). Example:
		/// node 100×60, connector 2 from left and 30 from top and bottom gives thresholds 9 and 7,
		/// so only (1,0) returns. With non-negative sizes the nearest side always passes, so the
		/// list is not empty.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List GetConnectorDirections(com.soldetro.drawing.TSConnector connector)
		{
			NodeList directions = new NodeList();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)connector.getOwner();
			double localCenterX = (double)connector.getLocalCenterX();
			double localCenterY = (double)connector.getLocalCenterY();
			double nearestSide = (double)global::java.lang.Math.abs(localCenterX - node.getLocalRight());
			if ((double)global::java.lang.Math.abs(localCenterX - node.getLocalLeft()) < nearestSide)
			{
				nearestSide = (double)global::java.lang.Math.abs(localCenterX - node.getLocalLeft());
			}
			if ((double)global::java.lang.Math.abs(localCenterY - node.getLocalTop()) < nearestSide)
			{
				nearestSide = (double)global::java.lang.Math.abs(localCenterY - node.getLocalTop());
			}
			if ((double)global::java.lang.Math.abs(localCenterY - node.getLocalBottom()) < nearestSide)
			{
				nearestSide = (double)global::java.lang.Math.abs(localCenterY - node.getLocalBottom());
			}
			double xThreshold = (double)(nearestSide * 1.5 + (double)node.getLocalWidth() / 20.0 + 1.0);
			double yThreshold = (double)(nearestSide * 1.5 + (double)node.getLocalHeight() / 20.0 + 1.0);
			if ((double)global::java.lang.Math.abs(localCenterX - node.getLocalLeft()) < xThreshold)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(1.0, 0.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterX - node.getLocalRight()) < xThreshold)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(-1.0, 0.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterY - node.getLocalTop()) < yThreshold)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(0.0, -1.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterY - node.getLocalBottom()) < yThreshold)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(0.0, 1.0));
			}
			return directions;
		}

		/// <summary>
		/// Placement score for edge-label boxes. The first term compares GetWeight with a target of
		/// 0, the full length or half of it, chosen by kind, so the weight is read on the scale of
		/// edge.length(). It adds |target − weight| / length × 5/6: with length 200, kind 1 (target
		/// 100) and weight 150, it adds 50/200 × 5/6 ≈ 0.208. For other kinds with IsEnabled(), the
		/// target is the box's own weight and the term is 0. The second term adds
		/// 20.833333333333336 for kinds 1 and 3 when the box's piece is horizontal with side 2 or
		/// 3, or vertical with side 0 or 1.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreEdgeLabel(LabelBox box)
		{
			com.soldetro.drawing.TSEdgeLabel label = (com.soldetro.drawing.TSEdgeLabel)box.GetLabel();
			PolyEdgeLabel polyLabel = (PolyEdgeLabel)box;
			com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)label.getOwner();
			double length = (double)edge.length();
			// Zero-length edges skip the first term rather than divide by zero.
			if (length != 0.0)
			{
				double target;
				switch (this.labelMap.GetEdgeLabelKind(label))
				{
					case 0:
						target = 0.0;
						break;
					case 2:
						target = length;
						break;
					case 1:
						target = length / 2.0;
						break;
					default:
						if (this.labelMap.IsEnabled())
						{
							target = (double)polyLabel.GetWeight();
						}
						else
						{
							target = length / 2.0;
						}
						break;
				}
				box.SetRatio(box.GetRatio() + global::java.lang.Math.abs(target - (double)polyLabel.GetWeight()) / length * (5.0 / 6.0));
			}
			// The straight piece the box lies on, tested for exact equality of end coordinates; a
			// zero-length piece counts as both vertical and horizontal.
			com.soldetro.drawing.TSPEdge segment = polyLabel.GetEdge();
			int vertical = 0;
			int horizontal = 0;
			if (segment.getSourceX() == segment.getTargetX())
			{
				vertical = 1;
			}
			if (segment.getSourceY() == segment.getTargetY())
			{
				horizontal = 1;
			}
			if (this.labelMap.GetEdgeLabelKind(label) == 1 || this.labelMap.GetEdgeLabelKind(label) == 3)
			{
				int side = ((LabelStore)this.labelMap).GetEdgeLabelSide(label);
				if (side == 2 || side == 3)
				{
					if (horizontal == 1)
					{
						box.SetRatio(box.GetRatio() + 20.833333333333336);
					}
				}
				if (side == 0 || side == 1)
				{
					if (vertical == 1)
					{
						box.SetRatio(box.GetRatio() + 20.833333333333336);
					}
				}
			}
		}

		/// <summary>
		/// Minimum-distance update for a path piece. It skips pieces whose owner is the label's
		/// owner and measures to the segment between the piece's end points rather than to its
		/// bounds.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateSegmentDistance(LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			if ((object)box.GetLabel().getOwner() != (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
			{
				double distance = (double)box.distanceToSegment(edge.getSourceX(), edge.getSourceY(), edge.getTargetX(), edge.getTargetY());
				if (this.ownerDistances.get(box) == null || distance < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(distance));
				}
			}
		}

		/// <summary>
		/// Placement score for connector-label boxes. Every box pays 2 × (Manhattan distance
		/// between box and connector centres) / max(label width + height, 0.1) × 5/6: an offset of
		/// 12 with a 20×10 label adds 2 × 12/30 × 5/6 ≈ 0.667. Boxes with side 0, or side 2 and
		/// kind 5, then pay the direction term when they lie within the node's bounds and a flat 5
		/// otherwise. Side 1 with kind 5 goes to AddConnectorSideEnergy, and all other combinations
		/// stop after the first term.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreConnectorLabel(LabelBox box)
		{
			com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
			com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector)connectorLabel.getOwner();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)connector.getOwner();
			double offset = (double)(global::java.lang.Math.abs(connector.getCenterX() - box.getCenterX()) + global::java.lang.Math.abs(connector.getCenterY() - box.getCenterY()));
			double labelSize = (double)global::java.lang.Math.max(connectorLabel.getWidth() + connectorLabel.getHeight(), 0.1);
			box.SetRatio(box.GetRatio() + 2.0 * offset / labelSize * (5.0 / 6.0));
			int side = ((LabelStore)this.labelMap).GetConnectorLabelSide(connectorLabel);
			int kind = this.labelMap.GetConnectorLabelKind(connectorLabel);
			// && binds tighter than ||, so side 0 enters here for every kind but side 2 only with
			// kind 5.
			if (side == 0 || side == 2 && kind == 5)
			{
				if (node.getBounds().contains((com.soldetro.drawing.geometry.TSConstRect)box))
				{
					java.util.List directions = this.GetConnectorDirections(connector);
					double bestAlignment = 0.0;
					// For each direction, the alignment is the cosine between the connector-to-box
					// offset and the direction; the best is kept and (1 − best) × DirectionWeight
					// is added. Example: a box exactly along a direction adds 0, one at 45° has
					// cosine ≈ 0.707 and adds about 2.93, and one at 90° adds 10.
					java.util.Iterator iterator = directions.iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.geometry.TSConstPoint direction = (com.soldetro.drawing.geometry.TSConstPoint)iterator.next();
						double dx = (double)(box.getCenterX() - connector.getCenterX());
						double dy = (double)(box.getCenterY() - connector.getCenterY());
						double alignment = dx * direction.getX() + dy * direction.getY();
						double distance = (double)global::java.lang.Math.sqrt(dx * dx + dy * dy);
						// A box centre within 0.001 of the connector keeps the raw dot product,
						// which is then below 0.5 and zeroed, so such a box pays the full
						// DirectionWeight.
						if (distance > 0.001)
						{
							alignment /= distance;
						}
						// Cosines under 0.5, meaning more than 60° off the direction, count as no
						// alignment.
						if (alignment < 0.5)
						{
							alignment = 0.0;
						}
						bestAlignment = (double)global::java.lang.Math.max(alignment, bestAlignment);
					}
					box.SetRatio(box.GetRatio() + (1.0 - bestAlignment) * DirectionWeight);
				}
				else
				{
					box.SetRatio(box.GetRatio() + 5.0);
				}
			}
			else if (side == 1 && kind == 5)
			{
				this.AddConnectorSideEnergy(box);
			}
		}

		/// <summary>
		/// Score for connector labels with side 1 and kind 5. The smaller margin pair, left/right
		/// or top/bottom, picks whether the box is judged against a vertical or a horizontal node
		/// side. The box then pays the gap from its far edge (its right edge for the node's left
		/// side) to that node side, over the label width or height. It also pays its cross-axis
		/// offset from the connector centre less half a label dimension, over the other dimension.
		/// Each part is multiplied by 5/6.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddConnectorSideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
			com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector)connectorLabel.getOwner();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)connector.getOwner();
			com.soldetro.drawing.geometry.TSConstRect bounds = node.getBounds();
			int inside;
			int outside;
			// inside is 1 when the connector lies wholly inside the node, outside is 1 when wholly
			// outside; an outside connector adds nothing.
			if (bounds.contains(connector.getBounds()))
			{
				inside = 1;
				outside = 0;
			}
			else if (bounds.intersects(connector.getBounds()))
			{
				inside = 0;
				outside = 0;
			}
			else
			{
				inside = 0;
				outside = 1;
			}
			if (outside == 0)
			{
				double leftMargin = (double)(connector.getLeft() - bounds.getLeft());
				double rightMargin = (double)(bounds.getRight() - connector.getRight());
				double topMargin = (double)(bounds.getTop() - connector.getTop());
				double bottomMargin = (double)(connector.getBottom() - bounds.getBottom());
				// A straddling connector can stick out past a side, giving a negative margin;
				// clamping makes that side score 0 and so win the min below.
				if (inside == 0)
				{
					leftMargin = (double)global::java.lang.Math.max(leftMargin, 0.0);
					rightMargin = (double)global::java.lang.Math.max(rightMargin, 0.0);
					topMargin = (double)global::java.lang.Math.max(topMargin, 0.0);
					bottomMargin = (double)global::java.lang.Math.max(bottomMargin, 0.0);
				}
				double horizontalMargin = (double)global::java.lang.StrictMath.min(leftMargin, rightMargin);
				double verticalMargin = (double)global::java.lang.StrictMath.min(bottomMargin, topMargin);
				// The two tests are complementary, so exactly one branch adds, and a tie picks the
				// left/right branch. Example: node 0..100 by 0..60 with a connector spanning x
				// 2..8 and y 28..32 gives margins of 2 (left), 92 (right), 28 (top) and 28
				// (bottom), so the left branch runs.
				if (horizontalMargin <= verticalMargin)
				{
					double gap;
					// Equal left and right margins use the node's right edge.
					if (leftMargin < rightMargin)
					{
						gap = (double)global::java.lang.StrictMath.abs(box.getRight() - bounds.getLeft());
					}
					else
					{
						gap = (double)global::java.lang.StrictMath.abs(bounds.getRight() - box.getLeft());
					}
					box.SetRatio(box.GetRatio() + gap / (double)connectorLabel.getWidth() * (5.0 / 6.0));
					// The vertical centre offset less half the label width is divided by label
					// height, so a box closer than that half-width lowers the score.
					box.SetRatio(box.GetRatio() + (global::java.lang.Math.abs(connector.getCenterY() - box.getCenterY()) - (double)connectorLabel.getWidth() / 2.0) / (double)connectorLabel.getHeight() * (5.0 / 6.0));
				}
				if (verticalMargin < horizontalMargin)
				{
					double verticalGap;
					if (topMargin < bottomMargin)
					{
						verticalGap = (double)global::java.lang.StrictMath.abs(bounds.getTop() - box.getBottom());
					}
					else
					{
						verticalGap = (double)global::java.lang.StrictMath.abs(box.getTop() - bounds.getBottom());
					}
					box.SetRatio(box.GetRatio() + verticalGap / (double)connectorLabel.getHeight() * (5.0 / 6.0));
					box.SetRatio(box.GetRatio() + (global::java.lang.Math.abs(connector.getCenterX() - box.getCenterX()) - (double)connectorLabel.getHeight() / 2.0) / (double)connectorLabel.getWidth() * (5.0 / 6.0));
				}
			}
		}

		/// <summary>
		/// Side score for node labels of kind other than 0. For side 2, 3, 1 or 0, it takes the box
		/// centre's signed distance from the spot where a label of this size would just touch the
		/// node's left, right, bottom or top edge from outside, positive toward the node. It adds
		/// distance / span × 20.833333333333336, where span is the combined width or height.
		/// Example: side 2, node width 100, label width 20 and box centred on the node's left edge
		/// give 10/120 × 20.83 ≈ 1.74.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddSideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)label.getOwner();
			int side = ((LabelStore)this.labelMap).GetNodeLabelSide(label);
			double distance = 0.0;
			double span = -1.0;
			if (side == 2)
			{
				distance = (double)(box.getCenterX() - (node.getLeft() - label.getWidth() / 2.0));
				span = node.getWidth() + label.getWidth();
			}
			else if (side == 3)
			{
				distance = (double)(node.getRight() + label.getWidth() / 2.0 - box.getCenterX());
				span = node.getWidth() + label.getWidth();
			}
			else if (side == 1)
			{
				distance = (double)(box.getCenterY() - (node.getBottom() - label.getHeight() / 2.0));
				span = node.getHeight() + label.getHeight();
			}
			else if (side == 0)
			{
				distance = (double)(node.getTop() + label.getHeight() / 2.0 - box.getCenterY());
				span = node.getHeight() + label.getHeight();
			}
			// Negative distances, from boxes beyond the touching spot, and small ones under 0.1
			// both become 0.
			if (distance < 0.1)
			{
				distance = 0.0;
			}
			// Sides other than 0 to 3 leave distance at 0, so the -1 divisor then adds nothing.
			box.SetRatio(box.GetRatio() + distance / span * 20.833333333333336);
		}

		/// <summary>
		/// Alignment score for node labels of kind other than 0, keyed by mode. Modes 4, 5, 2 and 0
		/// use the touching-spot distances of AddSideEnergy (left, right, bottom, top) without
		/// clamping, so a negative value lowers the score. Mode 1 uses the offset across the side:
		/// |dy| for sides 2 and 3, |dx| for sides 1 and 0, otherwise the smaller of the two. The
		/// result over the larger of combined width and height is multiplied by AlignmentWeight,
		/// and other modes add 0. Example: mode 1, side 2, node 100×40, label 20×10 and box 6 above
		/// centre give 6/120 × 10.42 ≈ 0.52.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddAlignmentEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)label.getOwner();
			int side = ((LabelStore)this.labelMap).GetNodeLabelSide(label);
			int mode = ((LabelStore)this.labelMap).GetNodeLabelMode(label);
			double offset = 0.0;
			double val;
			if (mode == 4)
			{
				offset = (double)(box.getCenterX() - (node.getLeft() - label.getWidth() / 2.0));
			}
			else if (mode == 5)
			{
				offset = (double)(node.getRight() + label.getWidth() / 2.0 - box.getCenterX());
			}
			else if (mode == 2)
			{
				offset = (double)(box.getCenterY() - (node.getBottom() - label.getHeight() / 2.0));
			}
			else if (mode == 0)
			{
				offset = (double)(node.getTop() + label.getHeight() / 2.0 - box.getCenterY());
			}
			else if (mode == 1)
			{
				val = (double)global::java.lang.Math.abs(node.getCenterX() - box.getCenterX());
				double dy = (double)global::java.lang.Math.abs(node.getCenterY() - box.getCenterY());
				if (side == 2 || side == 3)
				{
					offset = dy;
				}
				else if (side == 1 || side == 0)
				{
					offset = val;
				}
				else
				{
					offset = (double)global::java.lang.Math.min(val, dy);
				}
			}
			// val held |dx| for mode 1 and is reused here as the divisor.
			val = (double)global::java.lang.Math.max(node.getWidth() + label.getWidth(), node.getHeight() + label.getHeight());
			box.SetRatio(box.GetRatio() + offset / val * AlignmentWeight);
		}

		/// <summary>
		/// Concatenates each mapped label's candidate list, in Items order, into a fresh
		/// labelBoxes.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CollectLabelBoxes()
		{
			this.labelBoxes = new NodeList();
			java.util.Iterator iterator = this.labelMap.Items().iterator();
			while (iterator.hasNext())
			{
				((java.util.List)this.labelBoxes).addAll((java.util.Collection)this.labelMap.Get((com.soldetro.drawing.TSLabel)iterator.next()));
			}
		}

		/// <summary>
		/// Horizontal score for kind 0 node labels against the reference rect that NodeLabelBounds
		/// gives. Side 2 uses the signed distance of the box centre from the rect's left edge, side
		/// 3 from its right edge, side 5 the absolute distance from its centre, and other sides 0.
		/// The result over the rect width × 5/6 is added: width 60, side 5 and centre 15 off add
		/// 15/60 × 5/6 ≈ 0.208. A zero-width rect adds nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddHorizontalInsideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.geometry.TSConstRect labelRect = NodeLabelBounds.GetLabelRect(label);
			double offset = 0.0;
			switch (((LabelStore)this.labelMap).GetNodeLabelSide(label))
			{
				case 2:
					offset = (double)(box.getCenterX() - labelRect.getLeft());
					break;
				case 3:
					offset = (double)(labelRect.getRight() - box.getCenterX());
					break;
				case 5:
					offset = (double)global::java.lang.Math.abs(box.getCenterX() - labelRect.getCenterX());
					break;
			}
			if (labelRect.getWidth() > 0.0)
			{
				box.SetRatio(box.GetRatio() + offset / labelRect.getWidth() * (5.0 / 6.0));
			}
		}

		/// <summary>
		/// Gathers the objects the scoring steps read. The graph list holds every nested graph from
		/// TSNestingManager and then the bound graph. From each graph it takes nodes, edges, and
		/// node, edge and connector labels, keeping only labels that are not keys of labelMap.
		/// Connectors come from every collected node. Intergraph edges under the anchor graph join
		/// only when both end nodes were collected, bringing their unmapped labels with them.
		/// Finally, each edge is broken into its path pieces.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CollectGraphObjects()
		{
			NodeList graphs = new NodeList();
			com.soldetro.drawing.complexity.TSNestingManager.buildAllNestedGraphList(this.GetGraph(), graphs, false);
			((java.util.List)graphs).add(this.GetGraph());
			this.nodes = new NodeList();
			NodeList edges = new NodeList();
			this.otherLabels = new NodeList();
			// Set of labelMap keys, used for the membership tests that sort labels into
			// otherLabels.
			NodeSet mappedLabels = new NodeSet((java.util.Collection)this.labelMap.Items());
			java.util.Iterator iterator = ((java.util.List)graphs).iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph member = (com.soldetro.drawing.TSDGraph)iterator.next();
				this.nodes.addAll((java.util.Collection)member.buildNodes(4096));
				((java.util.List)edges).addAll((java.util.Collection)member.buildEdges(4096));
				java.util.List labels = member.buildNodeLabels(4096);
				labels.addAll((java.util.Collection)member.buildEdgeLabels(4096));
				labels.addAll((java.util.Collection)member.buildConnectorLabels(4096));
				java.util.Iterator labelIterator = labels.iterator();
				while (labelIterator.hasNext())
				{
					com.soldetro.drawing.TSLabel label = (com.soldetro.drawing.TSLabel)labelIterator.next();
					if (!((java.util.Set)mappedLabels).contains(label))
					{
						this.otherLabels.add(label);
					}
				}
			}
			this.connectors = new NodeList();
			iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
				java.util.Iterator connectorIterator = node.connectors().iterator();
				while (connectorIterator.hasNext())
				{
					com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector)connectorIterator.next();
					this.connectors.add(connector);
				}
			}
			NodeSet nodeSet = new NodeSet((java.util.Collection)this.nodes);
			// An intergraph edge with an end node outside nodes is left out, together with all its
			// labels.
			java.util.Iterator intergraphIterator = ((com.soldetro.drawing.TSDGraphManager)this.GetGraph().getOwnerGraphManager()).buildIntergraphEdgesUnderAnchorGraph().iterator();
			while (intergraphIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)intergraphIterator.next();
				if (((java.util.Set)nodeSet).contains(edge.getSourceNode()) && ((java.util.Set)nodeSet).contains(edge.getTargetNode()))
				{
					((java.util.List)edges).add(edge);
					java.util.Iterator edgeLabelIterator = edge.labels().iterator();
					while (edgeLabelIterator.hasNext())
					{
						com.soldetro.drawing.TSEdgeLabel edgeLabel = (com.soldetro.drawing.TSEdgeLabel)edgeLabelIterator.next();
						if (!((java.util.Set)mappedLabels).contains(edgeLabel))
						{
							this.otherLabels.add(edgeLabel);
						}
					}
				}
			}
			this.pathEdges = new NodeList();
			iterator = ((java.util.List)edges).iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)iterator.next();
				this.pathEdges.addAll((java.util.Collection)edge.pathEdges());
			}
		}

		/// <summary>
		/// Vertical counterpart for kind 0 node labels, keyed by mode. Mode 2 measures from the
		/// reference rect's bottom, mode 0 from its top, mode 1 the absolute offset from its
		/// centre, and other modes 0. The result is divided by the rect height and multiplied by
		/// 5/6, and is skipped for zero height. Example: height 40, mode 1 and centre 8 off add
		/// 8/40 × 5/6 ≈ 0.167.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddVerticalInsideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.geometry.TSConstRect labelRect = NodeLabelBounds.GetLabelRect(label);
			double offset = 0.0;
			switch (((LabelStore)this.labelMap).GetNodeLabelMode(label))
			{
				case 2:
					offset = (double)(box.getCenterY() - labelRect.getBottom());
					break;
				case 0:
					offset = (double)(labelRect.getTop() - box.getCenterY());
					break;
				case 1:
					offset = (double)global::java.lang.Math.abs(box.getCenterY() - labelRect.getCenterY());
					break;
			}
			if (labelRect.getHeight() > 0.0)
			{
				box.SetRatio(box.GetRatio() + offset / labelRect.getHeight() * (5.0 / 6.0));
			}
		}

		/// <summary>
		/// Drops candidates that collide with labelMap.GetLabels(). The first sweep collects each
		/// box that TwoSetSweepBase pairs with an entry of GetLabels. The second builds a zero-size
		/// LabelRect at each box's anchor and collects the box behind every reported anchor rect.
		/// Both sweeps feed one set, which is removed from labelBoxes at the end; a null GetLabels
		/// skips both sweeps and removes nothing.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveBlockedBoxes()
		{
			NodeSet blockedBoxes = new NodeSet();
			LabelSetCollector boxCollector = new LabelSetCollector(blockedBoxes);
			if (this.labelMap.GetLabels() != null)
			{
				boxCollector.SweepPair((java.util.List)this.labelBoxes, this.labelMap.GetLabels());
			}
			NodeList anchorRects = new NodeList();
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				// Boxes without an anchor get no anchor rect and can be blocked only by the first
				// sweep.
				if (box.GetAnchor() != null)
				{
					LabelRect.EnsureInitialized();
					((java.util.List)anchorRects).add(new LabelRect(this, box.GetAnchor(), box.GetAnchor(), box));
				}
			}
			LabelCollector anchorCollector = new LabelCollector(this, blockedBoxes);
			if (this.labelMap.GetLabels() != null)
			{
				anchorCollector.SweepPair((java.util.List)anchorRects, this.labelMap.GetLabels());
			}
			((java.util.List)this.labelBoxes).removeAll((java.util.Collection)blockedBoxes);
		}

		/// <summary>
		/// Preference score, acting only on kind 1 node labels. Mode 3, or side 4 with any mode but
		/// 1, adds the centre-offset term at weight 1/12. Side 4 with mode 3 or 1 adds (node right
		/// + half box width − box centre x) / (node width + box width) × RightPreferenceWeight, so
		/// side 4 with mode 3 gets both terms. Example: a node 100 wide with a box 20 wide centred
		/// on it gives 60/120 × 0.00833 ≈ 0.0042, falling to 0 once the box sits just right of the
		/// node.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddPreferenceEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel label = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)label.getOwner();
			if (this.labelMap.GetNodeLabelKind(label) == 1)
			{
				int side = ((LabelStore)this.labelMap).GetNodeLabelSide(label);
				int mode = ((LabelStore)this.labelMap).GetNodeLabelMode(label);
				if (mode == 3 || (side == 4 && mode != 1))
				{
					this.AddCenterOffsetEnergy(box, 1.0 / 12.0);
				}
				if (side == 4 && (mode == 3 || mode == 1))
				{
					double distance = (double)(node.getRight() + box.getWidth() / 2.0 - box.getCenterX());
					box.SetRatio(box.GetRatio() + distance / (node.getWidth() + box.getWidth()) * RightPreferenceWeight);
				}
			}
		}

		/// <summary>
		/// Reads the input, flattens the candidates and resets ownerDistances. Blocked-box removal
		/// and scoring happen only for scale 1 or 2; for any other scale, every candidate goes to
		/// PlaceLabels with whatever ratio it already carries.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void PlaceLabelBoxes()
		{
			this.labelMap = (LabelListMap)this.GetInput();
			this.CollectLabelBoxes();
			// Reset before any sweep, so distances from an earlier run on this instance cannot
			// leak in.
			this.ownerDistances = new com.soldetro.util.TSHashMap();
			int scale = this.labelMap.GetScale();
			if (scale == 1 || scale == 2)
			{
				this.RemoveBlockedBoxes();
				this.ComputeEnergies();
			}
			this.PlaceLabels();
		}

		/// <summary>
		/// Ratios are zeroed first so terms accumulate only within this run, and
		/// CollectGraphObjects must precede every step that reads nodes, connectors, pathEdges or
		/// otherLabels. The owner-distance term runs only for scale 2 and the four overlap sweeps
		/// only when Verbose() is false. The placement term always runs, and the displacement term
		/// only when IsEnabled().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeEnergies()
		{
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				((LabelBox)iterator.next()).SetRatio(0.0);
			}
			this.CollectGraphObjects();
			if (this.labelMap.GetScale() == 2)
			{
				this.AddOwnerDistanceEnergy();
			}
			if (!this.labelMap.Verbose())
			{
				this.AddNodeOverlapEnergy();
				this.AddLabelOverlapEnergy();
				this.AddEdgeOverlapEnergy();
				this.AddConnectorOverlapEnergy();
			}
			this.AddPlacementEnergy();
			if (this.labelMap.IsEnabled())
			{
				this.AddDisplacementEnergy();
			}
		}

		/// <summary>
		/// Overlap score against nodes. The rect list holds each node's bounds and, for an expanded
		/// node, an inner rect inset by its nested graph's tailor spacings. NestedViewRepeller adds
		/// 100 × overlap for node rects and subtracts it for inner rects. Connector labels then get
		/// −50 × overlap with the node carrying their connector. Kind 0 node labels get −100 ×
		/// overlap with their own node, which equals what the sweep adds for that pair when it
		/// reports it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddNodeOverlapEnergy()
		{
			NodeList rects = new NodeList();
			NodeSet nestedViews = new NodeSet();
			java.util.Iterator iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
				((java.util.List)rects).add(node.getBounds());
				if (node.isExpanded())
				{
					com.soldetro.drawing.TSDGraph nestedGraph = com.soldetro.drawing.complexity.TSNestingManager.getNestedGraph(node);
					com.soldetro.drawing.PrinoVanTailor tailor = nestedGraph.getTailor();
					com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
					// Arguments run left, bottom, right, top, as in distanceToRect elsewhere, so
					// each side moves inward by its own spacing.
					com.soldetro.drawing.geometry.TSConstRect nestedView = new com.soldetro.drawing.geometry.TSConstRect(node.getLeft() + tailor.getLeftNestedViewSpacing(), node.getBottom() + tailor.getBottomNestedViewSpacing(), node.getRight() - tailor.getRightNestedViewSpacing(), node.getTop() - tailor.getTopNestedViewSpacing());
					((java.util.List)rects).add(nestedView);
					((java.util.Set)nestedViews).add(nestedView);
				}
			}
			NestedViewRepeller repeller = new NestedViewRepeller(nestedViews);
			repeller.SweepPair((java.util.List)this.labelBoxes, (java.util.List)rects);
			iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				if (box.GetLabel() is com.soldetro.drawing.TSConnectorLabel)
				{
					com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
					com.soldetro.drawing.TSDNode owningNode = (com.soldetro.drawing.TSDNode)connectorLabel.getOwner().getOwner();
					box.SetRatio(box.GetRatio() + box.CalculateOverlap(owningNode.getBounds()) * -50.0);
				}
				else if (box.GetLabel() is com.soldetro.drawing.TSNodeLabel)
				{
					com.soldetro.drawing.TSNodeLabel nodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
					if (this.labelMap.GetNodeLabelKind(nodeLabel) == 0)
					{
						com.soldetro.drawing.TSDNode owningNode = (com.soldetro.drawing.TSDNode)nodeLabel.getOwner();
						box.SetRatio(box.GetRatio() - box.CalculateOverlap(owningNode.getBounds()) * 100.0);
					}
				}
			}
		}

		/// <summary>
		/// Overlap score against connectors: every connector's bounds is swept against the boxes
		/// with WeightedRectAdjuster, then each connector label gets −75 × its overlap with its own
		/// connector.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddConnectorOverlapEnergy()
		{
			NodeList rects = new NodeList();
			java.util.Iterator iterator = this.connectors.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector)iterator.next();
				((java.util.List)rects).add(connector.getBounds());
			}
			WeightedRectAdjuster adjuster = new WeightedRectAdjuster(this);
			adjuster.SweepPair((java.util.List)this.labelBoxes, (java.util.List)rects);
			iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				if (box.GetLabel() is com.soldetro.drawing.TSConnectorLabel)
				{
					com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
					com.soldetro.drawing.TSConnector relatedConnector = (com.soldetro.drawing.TSConnector)connectorLabel.getOwner();
					box.SetRatio(box.GetRatio() + box.CalculateOverlap(relatedConnector.getBounds()) * -75.0);
				}
			}
		}

		/// <summary>
		/// Overlap score against labels not being placed. Mapped labels are not obstacles here;
		/// overlaps among candidates are handled in PlaceLabels.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddLabelOverlapEnergy()
		{
			NodeList rects = new NodeList();
			java.util.Iterator iterator = this.otherLabels.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label = (com.soldetro.drawing.TSLabel)iterator.next();
				((java.util.List)rects).add(label.getBounds());
			}
			RectAdjuster adjuster = new RectAdjuster(this);
			adjuster.SweepPair((java.util.List)this.labelBoxes, (java.util.List)rects);
		}

		/// <summary>
		/// Overlap score against path pieces. Each piece becomes a PathEdgeBounds rect and a
		/// TSSegment, and SegmentEdges maps the segment back to its piece. When IsVisible() is
		/// false, the boxes are swept against the bounds rects by PathEdgeRectHandler and the
		/// method returns; otherwise, the segments are swept against the boxes by
		/// PEdgeSegmentCollector through SweepRects.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeOverlapEnergy()
		{
			NodeList edgeRects = new NodeList();
			NodeList segments = new NodeList();
			this.SegmentEdges = new global::com.soldetro.util.TSHashMap(this.pathEdges.size());
			java.util.Iterator iterator = this.pathEdges.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSPEdge pathEdge = (com.soldetro.drawing.TSPEdge)iterator.next();
				PathEdgeBounds.EnsureInitialized();
				((java.util.List)edgeRects).add(new PathEdgeBounds(this, pathEdge.getBounds(), pathEdge));
				global::com.soldetro.drawing.geometry.TSSegment segment;
				// Segments start at the end with the smaller x; when x is equal, as in a vertical
				// piece, the segment starts at the target.
				if (pathEdge.getSourcePoint().getX() < pathEdge.getTargetPoint().getX())
				{
					segment = new com.soldetro.drawing.geometry.TSSegment(pathEdge.getSourcePoint(), pathEdge.getTargetPoint());
				}
				else
				{
					segment = new com.soldetro.drawing.geometry.TSSegment(pathEdge.getTargetPoint(), pathEdge.getSourcePoint());
				}
				((java.util.List)segments).add(segment);
				this.SegmentEdges.put(segment, pathEdge);
			}
			if (!this.labelMap.IsVisible())
			{
				PathEdgeRectHandler handler = new PathEdgeRectHandler(this);
				handler.SweepPair((java.util.List)this.labelBoxes, (java.util.List)edgeRects);
				return;
			}
			PEdgeSegmentCollector collector = new PEdgeSegmentCollector(this);
			collector.SweepRects((java.util.List)segments, (java.util.List)this.labelBoxes);
		}

		/// <summary>
		/// Dispatches each box by its label's type; boxes of any other label type get no placement
		/// term.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddPlacementEnergy()
		{
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				if (box.GetLabel() is com.soldetro.drawing.TSNodeLabel)
				{
					this.ScoreNodeLabel(box);
				}
				else if (box.GetLabel() is com.soldetro.drawing.TSEdgeLabel)
				{
					this.ScoreEdgeLabel(box);
				}
				else if (box.GetLabel() is com.soldetro.drawing.TSConnectorLabel)
				{
					this.ScoreConnectorLabel(box);
				}
			}
		}

		/// <summary>
		/// Adds (distance from box centre to its label's current centre) / (the largest such
		/// distance) × 1/12, so the farthest box adds 1/12 and one at the current position adds 0.
		/// Example: a largest distance of 120 and this box at 30 give 30/120/12 ≈ 0.021. When every
		/// distance is 0, nothing is added and no division by zero occurs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddDisplacementEnergy()
		{
			double maxDistance = 0.0;
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				double distance = (double)box.getCenter().distance(box.GetLabel().getCenter());
				if (distance > maxDistance)
				{
					maxDistance = distance;
				}
			}
			if (maxDistance > 0.0)
			{
				iterator = this.labelBoxes.iterator();
				while (iterator.hasNext())
				{
					LabelBox box = (LabelBox)iterator.next();
					double distance = (double)box.getCenter().distance(box.GetLabel().getCenter());
					box.SetRatio(box.GetRatio() + distance / maxDistance * (1.0 / 12.0));
				}
			}
		}

		/// <summary>
		/// Adds 1 to each box with a foreign connector, node or path piece close to it. Each box is
		/// wrapped as ShapeBounds and its label is tagged with DISTANCE_TO_OWNER. The obstacle
		/// rects of all connectors, nodes and path pieces are then swept by OwnerDistanceUpdater,
		/// and ownerDistances, which the Update methods write, is read afterwards. The tag is
		/// removed from every mapped label at the end.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddOwnerDistanceEnergy()
		{
			NodeList boxRects = new NodeList();
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				double padding = 0.0;
				LabelBox box = (LabelBox)iterator.next();
				com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
				// padding is always 0 here, so the rect equals the box and the stored
				// DISTANCE_TO_OWNER is 0; a box is penalised when anything foreign lies within 5
				// units.
				com.soldetro.drawing.geometry.TSConstRect rect = new com.soldetro.drawing.geometry.TSConstRect(box.getLeft() - padding, box.getBottom() - padding, box.getRight() + padding, box.getTop() + padding);
				((com.soldetro.util.TSConcreteAttributedObject)box.GetLabel()).setAttribute(DistanceToOwnerKey, new java.lang.Double(padding));
				((EdgeList)boxRects).add(new ShapeBounds(rect, box));
			}
			NodeList obstacles = new NodeList();
			NodeList connectorRects = new NodeList();
			java.util.Iterator connectorIterator = this.connectors.iterator();
			while (connectorIterator.hasNext())
			{
				com.soldetro.drawing.TSConnector connector = (com.soldetro.drawing.TSConnector)connectorIterator.next();
				ConnectorBounds.ResetStatics();
				((java.util.List)connectorRects).add(new ConnectorBounds(connector.getBounds(), connector));
			}
			NodeList nodeRects = new NodeList();
			java.util.Iterator nodeIterator = this.nodes.iterator();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIterator.next();
				NodeRect.InitializeType();
				((java.util.List)nodeRects).add(new NodeRect(node.getBounds(), node));
			}
			NodeList edgeRects = new NodeList();
			java.util.Iterator pathEdgeIterator = this.pathEdges.iterator();
			while (pathEdgeIterator.hasNext())
			{
				com.soldetro.drawing.TSPEdge pathEdge = (com.soldetro.drawing.TSPEdge)pathEdgeIterator.next();
				PathEdgeBounds.EnsureInitialized();
				((java.util.List)edgeRects).add(new PathEdgeBounds(this, pathEdge.getBounds(), pathEdge));
			}
			((java.util.List)obstacles).addAll((java.util.Collection)connectorRects);
			((java.util.List)obstacles).addAll((java.util.Collection)nodeRects);
			((java.util.List)obstacles).addAll((java.util.Collection)edgeRects);
			OwnerDistanceUpdater updater = new OwnerDistanceUpdater(this);
			updater.SweepPair((java.util.List)boxRects, (java.util.List)obstacles);
			// Only boxes that received an ownerDistances entry are visited; the others add
			// nothing.
			iterator = this.ownerDistances.keySet().iterator();
			while (iterator.hasNext())
			{
				LabelBox scoredBox = (LabelBox)iterator.next();
				double nearestDistance = ((java.lang.Double)this.ownerDistances.get(scoredBox)).doubleValue();
				double ownerDistance = ((java.lang.Double)((com.soldetro.util.TSConcreteAttributedObject)scoredBox.GetLabel()).getAttributeValue(DistanceToOwnerKey)).doubleValue();
				// With DISTANCE_TO_OWNER at 0, this adds a flat 1 when the nearest foreign object
				// is under 5 away, however close it is.
				if (nearestDistance < ownerDistance + 5.0)
				{
					scoredBox.SetRatio(scoredBox.GetRatio() + 1.0);
				}
			}
			// Cleanup goes by label, not by box, so every mapped label loses the tag even when it
			// had several boxes.
			iterator = this.labelMap.Items().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label = (com.soldetro.drawing.TSLabel)iterator.next();
				((com.soldetro.util.TSConcreteAttributedObject)label).removeAttribute(DistanceToOwnerKey);
			}
		}

		/// <summary>
		/// Greedy choice of one box per label. The queue orders all boxes by ActOrderComparator and
		/// the grid indexes them by area. Each round takes queue.first(), records it in labelData,
		/// and removes every candidate of that label from both structures. It then adds 100 ×
		/// overlap with the chosen box to each remaining box the grid finds, so later picks carry
		/// the cost of colliding with earlier ones. placedLabels ends in pick order and is handed
		/// to labelData.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceLabels()
		{
			global::com.soldetro.util.TSTreeSet queue = new global::com.soldetro.util.TSTreeSet(new ActOrderComparator(this));
			RectGrid grid = new RectGrid(this.labelBoxes);
			queue.addAll((java.util.Collection)this.labelBoxes);
			grid.InsertAll((java.util.List)this.labelBoxes);
			LabelData labelData = new LabelData();
			this.SetOutput(labelData);
			NodeList placedLabels = new NodeList();
			while (!queue.isEmpty())
			{
				LabelBox box = (LabelBox)queue.first();
				global::com.soldetro.drawing.TSLabel label = box.GetLabel();
				java.util.List candidates = this.labelMap.Get(label);
				// The label is moved only when Enabled() is true; its anchor is recorded in
				// labelData either way.
				if (this.labelMap.Enabled())
				{
					label.setCenter(box.getCenter());
				}
				((java.util.List)placedLabels).add(label);
				// Because the chosen box came from its label's candidate list, removing that list
				// shrinks the queue each round and keeps a label from being picked twice.
				queue.removeAll((java.util.Collection)candidates);
				// Grid removal comes before the query, so the label's own candidates do not show
				// up as neighbours.
				grid.RemoveAll(candidates);
				java.util.List overlapping = grid.Query(box);
				java.util.Iterator iterator = overlapping.iterator();
				while (iterator.hasNext())
				{
					LabelBox neighbour = (LabelBox)iterator.next();
					// The box leaves the sorted set before its ratio changes and re-enters after,
					// so the set's order stays consistent if the comparator reads the ratio.
					queue.remove(neighbour);
					neighbour.SetRatio(neighbour.GetRatio() + neighbour.CalculateOverlap((com.soldetro.drawing.geometry.TSConstRect)box) * 100.0);
					queue.add(neighbour);
				}
				// The chosen box's anchor and anchor side are stored per label; edge labels also
				// store their path piece, and kind 1 node labels store the index from RankedLabel.
				labelData.MapLabelToPosition(label, box.GetAnchor());
				labelData.MapLabelToIndex(label, box.GetAnchorSide());
				if (label is com.soldetro.drawing.TSEdgeLabel)
				{
					com.soldetro.drawing.TSEdgeLabel edgeLabel = (com.soldetro.drawing.TSEdgeLabel)label;
					PolyEdgeLabel polyLabel = (PolyEdgeLabel)box;
					labelData.MapEdgeLabelToEdge(edgeLabel, polyLabel.GetEdge());
				}
				if (label is com.soldetro.drawing.TSNodeLabel)
				{
					com.soldetro.drawing.TSNodeLabel nodeLabel = (com.soldetro.drawing.TSNodeLabel)label;
					// Kind 1 node-label boxes must be RankedLabel instances for this cast.
					if (this.labelMap.GetNodeLabelKind(nodeLabel) == 1)
					{
						RankedLabel rankedLabel = (RankedLabel)box;
						labelData.MapNodeLabelToIndex(nodeLabel, rankedLabel.GetIndex2());
					}
				}
			}
			labelData.SetEdgeList((java.util.List)placedLabels);
		}

		/// <summary>
		/// Rectangle holding a path piece's bounds together with the piece itself; GetPathEdge
		/// returns the piece.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		[global::IKVM.Attributes.SourceFile(null)]
		[global::System.Serializable]
		internal class PathEdgeBounds : com.soldetro.drawing.geometry.TSConstRect
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal LabelPlacer2 Owner;

			private com.soldetro.drawing.TSPEdge pathEdge;

			/// <summary>
			/// The body is empty, but calling it makes the runtime run the static constructor
			/// below, and with it TSConstRect.RunStaticInit, before PathEdgeBounds is first used.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void EnsureInitialized()
			{
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static com.soldetro.drawing.TSPEdge GetPathEdge(PathEdgeBounds bounds)
			{
				return bounds.pathEdge;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public PathEdgeBounds(LabelPlacer2 owner, com.soldetro.drawing.geometry.TSConstRect rect, com.soldetro.drawing.TSPEdge pathEdge)
				: base(rect)
			{
				Owner = owner;
				this.pathEdge = pathEdge;
			}

			[global::IKVM.Attributes.HideFromJava]
			static PathEdgeBounds()
			{
				com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
			}

			[global::IKVM.Attributes.HideFromJava]
			protected PathEdgeBounds(global::System.Runtime.Serialization.SerializationInfo objectInfo, global::System.Runtime.Serialization.StreamingContext context)
				: base(objectInfo, context)
			{
			}
		}

		/// <summary>
		/// Callback for the anchor sweep: each reported pair adds the box behind the first rect, a
		/// LabelRect, to the shared blocked set and ignores the second rect.
		/// </summary>
		[global::IKVM.Attributes.SourceFile(null)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		internal class LabelCollector : TwoSetSweepBase
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal LabelPlacer2 Owner;

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private java.util.Set blockedBoxes;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public LabelCollector(LabelPlacer2 owner, java.util.Set blockedBoxes)
			{
				Owner = owner;
				this.blockedBoxes = blockedBoxes;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(com.soldetro.drawing.geometry.TSConstRect first, com.soldetro.drawing.geometry.TSConstRect second)
			{
				blockedBoxes.add(LabelRect.GetLabel((LabelRect)first));
			}
		}

		/// <summary>
		/// Callback for the first blocking sweep: adds the first rect of each pair, cast to
		/// LabelBox, to the shared set, which holds a box reported against several labels only
		/// once.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		[global::IKVM.Attributes.SourceFile(null)]
		internal class LabelSetCollector : TwoSetSweepBase
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private java.util.Set boxes;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public LabelSetCollector(java.util.Set boxes)
			{
				this.boxes = boxes;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(com.soldetro.drawing.geometry.TSConstRect first, com.soldetro.drawing.geometry.TSConstRect second)
			{
				LabelBox item = (LabelBox)first;
				boxes.add(item);
			}
		}

		/// <summary>
		/// Rectangle between two corner points, tied to a LabelBox. RemoveBlockedBoxes passes the
		/// anchor as both corners, giving a zero-size rect at the anchor; GetLabel returns the box,
		/// not a label.
		/// </summary>
		[global::IKVM.Attributes.SourceFile(null)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		[global::System.Serializable]
		internal class LabelRect : com.soldetro.drawing.geometry.TSConstRect
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal LabelPlacer2 Owner;

			private LabelBox box;

			/// <summary>
			/// Same static-constructor trigger as PathEdgeBounds.EnsureInitialized.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void EnsureInitialized()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public LabelRect(LabelPlacer2 owner, com.soldetro.drawing.geometry.TSConstPoint corner1, com.soldetro.drawing.geometry.TSConstPoint corner2, LabelBox box)
				: base(corner1, corner2)
			{
				Owner = owner;
				this.box = box;
			}

			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal static LabelBox GetLabel(LabelRect rect)
			{
				return rect.box;
			}

			[global::IKVM.Attributes.HideFromJava]
			static LabelRect()
			{
				com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
			}

			[global::IKVM.Attributes.HideFromJava]
			protected LabelRect(global::System.Runtime.Serialization.SerializationInfo objectInfo, global::System.Runtime.Serialization.StreamingContext context)
				: base(objectInfo, context)
			{
			}
		}

		/// <summary>
		/// Callback for node overlap. The first rect is a LabelBox; 100 × its overlap with the
		/// second rect is subtracted when the second is one of the nested-view inner rects and
		/// added otherwise.
		/// </summary>
		[global::IKVM.Attributes.SourceFile(null)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class NestedViewRepeller : TwoSetSweepBase
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			private java.util.Set nestedViews;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NestedViewRepeller(java.util.Set nestedViews)
			{
				this.nestedViews = nestedViews;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected internal override void ProcessPair(com.soldetro.drawing.geometry.TSConstRect first, com.soldetro.drawing.geometry.TSConstRect second)
			{
				LabelBox box = (LabelBox)first;
				double overlap = (double)(box.CalculateOverlap(second) * 100.0);
				if (nestedViews.contains(second))
				{
					box.SetRatio(box.GetRatio() - overlap);
				}
				else
				{
					box.SetRatio(box.GetRatio() + overlap);
				}
			}
		}
	}
}
