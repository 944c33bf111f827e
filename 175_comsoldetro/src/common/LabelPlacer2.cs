#pragma warning disable 109


namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal class LabelPlacer2 : GraphBoundElement
	{
		internal java.util.Map SegmentEdges;

		private LabelListMap labelMap;

		private EdgeList labelBoxes;

		private java.util.List nodes;

		private java.util.List pathEdges;

		private java.util.List otherLabels;

		private java.util.List connectors;

		private java.util.Map ownerDistances;

		private const double AlignmentWeight = 10.416666666666668;

		private const double RightPreferenceWeight = 0.008333333333333335;

		private const double DirectionWeight = 10.0;

		private const string DistanceToOwnerKey = "DISTANCE_TO_OWNER";

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LabelPlacer2()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static void MeasureEdgeClearance(LabelPlacer2 placer, LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			placer.AddEdgeCrossingEnergy(box, edge);
		}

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

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreNodeLabel(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			if (this.labelMap.GetNodeLabelKind(tSNodeLabel) == 0)
			{
				this.AddHorizontalInsideEnergy(box);
				this.AddVerticalInsideEnergy(box);
			}
			else
			{
				this.AddSideEnergy(box);
				this.AddAlignmentEnergy(box);
				int num = ((LabelStore)this.labelMap).GetNodeLabelSide(tSNodeLabel);
				int num2 = ((LabelStore)this.labelMap).GetNodeLabelMode(tSNodeLabel);
				// Side 4 with mode 1 costs 5/6, side 4 with mode 3 costs 2.5, and side 4 or mode 3
				// alone costs 5/3.
				if (num == 4 && num2 == 1)
				{
					box.SetRatio(box.GetRatio() + 5.0 / 6.0);
				}
				else if (num == 4 && num2 == 3)
				{
					box.SetRatio(box.GetRatio() + 2.5);
				}
				else if (num == 4 || num2 == 3)
				{
					box.SetRatio(box.GetRatio() + 5.0 / 3.0);
				}
			}
			// Preference energy is added only when labelMap is not enabled, the opposite of
			// displacement energy.
			if (!this.labelMap.IsEnabled())
			{
				this.AddPreferenceEnergy(box);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddCenterOffsetEnergy(LabelBox box, double weight)
		{
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)box.GetLabel().getOwner();
			double num = (double)global::java.lang.Math.abs(tSDNode.getCenterX() - box.getCenterX());
			double num2 = (double)global::java.lang.Math.abs(tSDNode.getCenterY() - box.getCenterY());
			double num3 = (double)global::java.lang.Math.min(num, num2);
			// Divides by the smaller half-extent sum; a zero-size node and box would divide by
			// zero.
			double num4 = (double)global::java.lang.Math.min(global::java.lang.Math.abs((tSDNode.getWidth() + box.getWidth()) / 2.0), global::java.lang.Math.abs((tSDNode.getHeight() + box.getHeight()) / 2.0));
			box.SetRatio(box.GetRatio() + num3 / num4 * weight);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateConnectorDistance(LabelBox box, com.soldetro.drawing.TSConnector connector)
		{
			// Objects belonging to the label itself are not obstacles; only foreign ones lower the
			// stored nearest distance.
			if ((object)box.GetLabel().getOwner() != (object)connector)
			{
				double num = (double)box.distanceToRect(connector.getLeft(), connector.getBottom(), connector.getRight(), connector.getTop());
				// Keeps the minimum over all obstacles; the first one seen always sets the entry.
				if (this.ownerDistances.get(box) == null || num < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(num));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateNodeDistance(LabelBox box, com.soldetro.drawing.TSDNode node)
		{
			// Skips the label's owner and the owner's owner, so a connector label ignores the node
			// that holds its connector.
			if (!((object)node == (object)box.GetLabel().getOwner()) && !((object)node == (object)box.GetLabel().getOwner().getOwner()))
			{
				double num = (double)box.distanceToRect(node.getLeft(), node.getBottom(), node.getRight(), node.getTop());
				if (this.ownerDistances.get(box) == null || num < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(num));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeCrossingEnergy(LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			com.soldetro.drawing.geometry.TSConstPoint sourcePoint = edge.getSourcePoint();
			com.soldetro.drawing.geometry.TSConstPoint targetPoint = edge.getTargetPoint();
			com.soldetro.drawing.geometry.TSRect tSRect = new com.soldetro.drawing.geometry.TSRect((com.soldetro.drawing.geometry.TSConstRect)box);
			// Edge segments of the label's own edge are tested against a box shrunk to 14/15 and
			// penalised at half weight.
			if ((object)box.GetLabel().getOwner() == (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
			{
				tSRect.setWidth(tSRect.getWidth() * 0.9333333333333333);
				tSRect.setHeight(tSRect.getHeight() * 0.9333333333333333);
			}
			double num = 0.0;
			if (tSRect.contains(sourcePoint))
			{
				if (tSRect.contains(targetPoint))
				{
					num = (double)sourcePoint.distance(targetPoint);
				}
				else
				{
					num = (double)sourcePoint.distance(tSRect.intersection(sourcePoint.getX(), sourcePoint.getY(), targetPoint.getX(), targetPoint.getY()));
				}
			}
			else if (tSRect.contains(targetPoint))
			{
				num = (double)targetPoint.distance(tSRect.intersection(targetPoint.getX(), targetPoint.getY(), sourcePoint.getX(), sourcePoint.getY()));
			}
			else
			{
				com.soldetro.drawing.geometry.TSConstPoint tSConstPoint = tSRect.intersection(sourcePoint.getX(), sourcePoint.getY(), targetPoint.getX(), targetPoint.getY());
				// A segment passing entirely by the rect has no intersection and adds nothing.
				if (tSConstPoint != null)
				{
					com.soldetro.drawing.geometry.TSConstPoint tSConstPoint2 = tSRect.intersection(targetPoint.getX(), targetPoint.getY(), sourcePoint.getX(), sourcePoint.getY());
					if (tSConstPoint2 != null)
					{
						num = (double)tSConstPoint2.distance(tSConstPoint);
					}
				}
			}
			// The crossing length is scaled by the box diagonal; a zero-size box adds nothing,
			// avoiding division by zero.
			double num2 = (double)global::java.lang.Math.sqrt(box.getWidth() * box.getWidth() + box.getHeight() * box.getHeight());
			if (num2 > 0.0)
			{
				double num3;
				if (box.GetLabel() is com.soldetro.drawing.TSConnectorLabel)
				{
					num3 = 5.0 / 3.0;
				}
				else
				{
					// Example: a segment crossing a 30 by 40 box for 25 units adds 25 / 50 * 50 =
					// 25 to the ratio; for the label's own edge 12.5.
					num3 = 50.0;
					if ((object)box.GetLabel().getOwner() == (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
					{
						num3 = 25.0;
					}
				}
				box.SetRatio(box.GetRatio() + num / num2 * num3);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List GetConnectorDirections(com.soldetro.drawing.TSConnector connector)
		{
			NodeList directions = new NodeList();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)connector.getOwner();
			double localCenterX = (double)connector.getLocalCenterX();
			double localCenterY = (double)connector.getLocalCenterY();
			double val = (double)global::java.lang.Math.abs(localCenterX - tSDNode.getLocalRight());
			if ((double)global::java.lang.Math.abs(localCenterX - tSDNode.getLocalLeft()) < val)
			{
				val = (double)global::java.lang.Math.abs(localCenterX - tSDNode.getLocalLeft());
			}
			if ((double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalTop()) < val)
			{
				val = (double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalTop());
			}
			if ((double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalBottom()) < val)
			{
				val = (double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalBottom());
			}
			// The threshold grows by half the smallest side distance plus a twentieth of the node
			// size, so a connector near a corner gets two directions.
			double val2 = (double)(val * 1.5 + (double)tSDNode.getLocalWidth() / 20.0 + 1.0);
			double val3 = (double)(val * 1.5 + (double)tSDNode.getLocalHeight() / 20.0 + 1.0);
			// A connector near the left side yields (1,0), pointing inward; directions point from
			// the side into the node.
			if ((double)global::java.lang.Math.abs(localCenterX - tSDNode.getLocalLeft()) < val2)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(1.0, 0.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterX - tSDNode.getLocalRight()) < val2)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(-1.0, 0.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalTop()) < val3)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(0.0, -1.0));
			}
			if ((double)global::java.lang.Math.abs(localCenterY - tSDNode.getLocalBottom()) < val3)
			{
				((java.util.List)directions).add(new com.soldetro.drawing.geometry.TSConstPoint(0.0, 1.0));
			}
			return directions;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreEdgeLabel(LabelBox box)
		{
			com.soldetro.drawing.TSEdgeLabel tSEdgeLabel = (com.soldetro.drawing.TSEdgeLabel)box.GetLabel();
			PolyEdgeLabel polyLabel = (PolyEdgeLabel)box;
			com.soldetro.drawing.TSDEdge tSDEdge = (com.soldetro.drawing.TSDEdge)tSEdgeLabel.getOwner();
			double num = (double)tSDEdge.length();
			// A zero-length edge skips the position term to avoid dividing by zero; the side term
			// below still applies.
			if (num != 0.0)
			{
				double num2;
				switch (this.labelMap.GetEdgeLabelKind(tSEdgeLabel))
				{
					case 0:
						num2 = 0.0;
						break;
					case 2:
						num2 = num;
						break;
					case 1:
						num2 = num / 2.0;
						break;
					default:
						if (this.labelMap.IsEnabled())
						{
							num2 = (double)polyLabel.GetWeight();
						}
						else
						{
							num2 = num / 2.0;
						}
						break;
				}
				// Example: length 100, target 50, weight 80 gives |50 - 80| / 100 * 5/6 = 0.25.
				box.SetRatio(box.GetRatio() + global::java.lang.Math.abs(num2 - (double)polyLabel.GetWeight()) / num * (5.0 / 6.0));
			}
			com.soldetro.drawing.TSPEdge tSPEdge = polyLabel.GetEdge();
			int num3 = 0;
			int num4 = 0;
			if (tSPEdge.getSourceX() == tSPEdge.getTargetX())
			{
				num3 = 1;
			}
			if (tSPEdge.getSourceY() == tSPEdge.getTargetY())
			{
				num4 = 1;
			}
			// Sides 2 and 3 are penalised on horizontal segments and sides 0 and 1 on vertical
			// ones, at 20.83 each.
			if (this.labelMap.GetEdgeLabelKind(tSEdgeLabel) == 1 || this.labelMap.GetEdgeLabelKind(tSEdgeLabel) == 3)
			{
				int num5 = ((LabelStore)this.labelMap).GetEdgeLabelSide(tSEdgeLabel);
				if (num5 == 2 || num5 == 3)
				{
					if (num4 == 1)
					{
						box.SetRatio(box.GetRatio() + 20.833333333333336);
					}
				}
				if (num5 == 0 || num5 == 1)
				{
					if (num3 == 1)
					{
						box.SetRatio(box.GetRatio() + 20.833333333333336);
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateSegmentDistance(LabelBox box, com.soldetro.drawing.TSPEdge edge)
		{
			if ((object)box.GetLabel().getOwner() != (object)((global::com.soldetro.graph.PrinoVanObject)edge).getOwner())
			{
				double num = (double)box.distanceToSegment(edge.getSourceX(), edge.getSourceY(), edge.getTargetX(), edge.getTargetY());
				if (this.ownerDistances.get(box) == null || num < ((java.lang.Double)this.ownerDistances.get(box)).doubleValue())
				{
					this.ownerDistances.put(box, new java.lang.Double(num));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ScoreConnectorLabel(LabelBox box)
		{
			com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
			com.soldetro.drawing.TSConnector tSConnector = (com.soldetro.drawing.TSConnector)connectorLabel.getOwner();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)tSConnector.getOwner();
			double num = (double)(global::java.lang.Math.abs(tSConnector.getCenterX() - box.getCenterX()) + global::java.lang.Math.abs(tSConnector.getCenterY() - box.getCenterY()));
			// The 0.1 floor keeps a zero-size label from dividing by zero.
			double val = (double)global::java.lang.Math.max(connectorLabel.getWidth() + connectorLabel.getHeight(), 0.1);
			box.SetRatio(box.GetRatio() + 2.0 * num / val * (5.0 / 6.0));
			int num2 = ((LabelStore)this.labelMap).GetConnectorLabelSide(connectorLabel);
			int num3 = this.labelMap.GetConnectorLabelKind(connectorLabel);
			if (num2 == 0 || num2 == 2 && num3 == 5)
			{
				// Inside the node the box is scored by how well it points inward; outside it costs
				// a flat 5.
				if (tSDNode.getBounds().contains((com.soldetro.drawing.geometry.TSConstRect)box))
				{
					java.util.List list = this.GetConnectorDirections(tSConnector);
					double num4 = 0.0;
					java.util.Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.geometry.TSConstPoint tSConstPoint = (com.soldetro.drawing.geometry.TSConstPoint)iterator.next();
						double num5 = (double)(box.getCenterX() - tSConnector.getCenterX());
						double num6 = (double)(box.getCenterY() - tSConnector.getCenterY());
						double num7 = num5 * tSConstPoint.getX() + num6 * tSConstPoint.getY();
						double num8 = (double)global::java.lang.Math.sqrt(num5 * num5 + num6 * num6);
						// Directions are normalised to a cosine; a box almost on the connector
						// center keeps the raw dot product.
						if (num8 > 0.001)
						{
							num7 /= num8;
						}
						// Alignments below cosine 0.5 count as none, so a box more than 60 degrees
						// off every direction costs the full 10.
						if (num7 < 0.5)
						{
							num7 = 0.0;
						}
						num4 = (double)global::java.lang.Math.max(num7, num4);
					}
					box.SetRatio(box.GetRatio() + (1.0 - num4) * DirectionWeight);
				}
				else
				{
					box.SetRatio(box.GetRatio() + 5.0);
				}
			}
			else if (num2 == 1 && num3 == 5)
			{
				this.AddConnectorSideEnergy(box);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddConnectorSideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSConnectorLabel connectorLabel = (com.soldetro.drawing.TSConnectorLabel)box.GetLabel();
			com.soldetro.drawing.TSConnector tSConnector = (com.soldetro.drawing.TSConnector)connectorLabel.getOwner();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)tSConnector.getOwner();
			com.soldetro.drawing.geometry.TSConstRect bounds = tSDNode.getBounds();
			int val;
			int val2;
			// val is 1 when the connector lies wholly inside the node, val2 is 1 when wholly
			// outside; an outside connector adds nothing.
			if (bounds.contains(tSConnector.getBounds()))
			{
				val = 1;
				val2 = 0;
			}
			else if (bounds.intersects(tSConnector.getBounds()))
			{
				val = 0;
				val2 = 0;
			}
			else
			{
				val = 0;
				val2 = 1;
			}
			if (val2 == 0)
			{
				double num = (double)(tSConnector.getLeft() - bounds.getLeft());
				double num2 = (double)(bounds.getRight() - tSConnector.getRight());
				double num3 = (double)(bounds.getTop() - tSConnector.getTop());
				double num4 = (double)(tSConnector.getBottom() - bounds.getBottom());
				if (val == 0)
				{
					// For a connector straddling the border, negative margins are clamped to 0 so
					// the crossed side counts as nearest.
					num = (double)global::java.lang.Math.max(num, 0.0);
					num2 = (double)global::java.lang.Math.max(num2, 0.0);
					num3 = (double)global::java.lang.Math.max(num3, 0.0);
					num4 = (double)global::java.lang.Math.max(num4, 0.0);
				}
				double num5 = (double)global::java.lang.StrictMath.min(num, num2);
				double num6 = (double)global::java.lang.StrictMath.min(num4, num3);
				// The nearer horizontal or vertical side decides which pair of terms applies; on a
				// tie the horizontal side wins.
				if (num5 <= num6)
				{
					double num7;
					if (num < num2)
					{
						num7 = (double)global::java.lang.StrictMath.abs(box.getRight() - bounds.getLeft());
					}
					else
					{
						num7 = (double)global::java.lang.StrictMath.abs(bounds.getRight() - box.getLeft());
					}
					box.SetRatio(box.GetRatio() + num7 / (double)connectorLabel.getWidth() * (5.0 / 6.0));
					box.SetRatio(box.GetRatio() + (global::java.lang.Math.abs(tSConnector.getCenterY() - box.getCenterY()) - (double)connectorLabel.getWidth() / 2.0) / (double)connectorLabel.getHeight() * (5.0 / 6.0));
				}
				if (num6 < num5)
				{
					double num8;
					if (num3 < num4)
					{
						num8 = (double)global::java.lang.StrictMath.abs(bounds.getTop() - box.getBottom());
					}
					else
					{
						num8 = (double)global::java.lang.StrictMath.abs(box.getTop() - bounds.getBottom());
					}
					box.SetRatio(box.GetRatio() + num8 / (double)connectorLabel.getHeight() * (5.0 / 6.0));
					box.SetRatio(box.GetRatio() + (global::java.lang.Math.abs(tSConnector.getCenterX() - box.getCenterX()) - (double)connectorLabel.getHeight() / 2.0) / (double)connectorLabel.getWidth() * (5.0 / 6.0));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddSideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)tSNodeLabel.getOwner();
			int num = ((LabelStore)this.labelMap).GetNodeLabelSide(tSNodeLabel);
			double val = 0.0;
			double val2 = -1.0;
			if (num == 2)
			{
				val = (double)(box.getCenterX() - (tSDNode.getLeft() - tSNodeLabel.getWidth() / 2.0));
				val2 = tSDNode.getWidth() + tSNodeLabel.getWidth();
			}
			else if (num == 3)
			{
				val = (double)(tSDNode.getRight() + tSNodeLabel.getWidth() / 2.0 - box.getCenterX());
				val2 = tSDNode.getWidth() + tSNodeLabel.getWidth();
			}
			else if (num == 1)
			{
				val = (double)(box.getCenterY() - (tSDNode.getBottom() - tSNodeLabel.getHeight() / 2.0));
				val2 = tSDNode.getHeight() + tSNodeLabel.getHeight();
			}
			else if (num == 0)
			{
				val = (double)(tSDNode.getTop() + tSNodeLabel.getHeight() / 2.0 - box.getCenterY());
				val2 = tSDNode.getHeight() + tSNodeLabel.getHeight();
			}
			// Differences under 0.1, including any negative value, count as 0, so only boxes away
			// from the preferred side pay.
			if (val < 0.1)
			{
				val = 0.0;
			}
			// Sides other than 0 to 3 leave val at 0, so the -1 divisor then adds nothing.
			box.SetRatio(box.GetRatio() + val / val2 * 20.833333333333336);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddAlignmentEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)tSNodeLabel.getOwner();
			int num = ((LabelStore)this.labelMap).GetNodeLabelSide(tSNodeLabel);
			int num2 = ((LabelStore)this.labelMap).GetNodeLabelMode(tSNodeLabel);
			double num3 = 0.0;
			double val;
			if (num2 == 4)
			{
				num3 = (double)(box.getCenterX() - (tSDNode.getLeft() - tSNodeLabel.getWidth() / 2.0));
			}
			else if (num2 == 5)
			{
				num3 = (double)(tSDNode.getRight() + tSNodeLabel.getWidth() / 2.0 - box.getCenterX());
			}
			else if (num2 == 2)
			{
				num3 = (double)(box.getCenterY() - (tSDNode.getBottom() - tSNodeLabel.getHeight() / 2.0));
			}
			else if (num2 == 0)
			{
				num3 = (double)(tSDNode.getTop() + tSNodeLabel.getHeight() / 2.0 - box.getCenterY());
			}
			else if (num2 == 1)
			{
				val = (double)global::java.lang.Math.abs(tSDNode.getCenterX() - box.getCenterX());
				double val2 = (double)global::java.lang.Math.abs(tSDNode.getCenterY() - box.getCenterY());
				if (num == 2 || num == 3)
				{
					num3 = val2;
				}
				else if (num == 1 || num == 0)
				{
					num3 = val;
				}
				else
				{
					num3 = (double)global::java.lang.Math.min(val, val2);
				}
			}
			// Normalised by the larger of the combined widths and heights, so the term stays at
			// most about AlignmentWeight for candidates next to the node.
			val = (double)global::java.lang.Math.max(tSDNode.getWidth() + tSNodeLabel.getWidth(), tSDNode.getHeight() + tSNodeLabel.getHeight());
			box.SetRatio(box.GetRatio() + num3 / val * AlignmentWeight);
		}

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

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddHorizontalInsideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.geometry.TSConstRect labelRect = NodeLabelBounds.GetLabelRect(tSNodeLabel);
			double val = 0.0;
			switch (((LabelStore)this.labelMap).GetNodeLabelSide(tSNodeLabel))
			{
				case 2:
					val = (double)(box.getCenterX() - labelRect.getLeft());
					break;
				case 3:
					val = (double)(labelRect.getRight() - box.getCenterX());
					break;
				case 5:
					val = (double)global::java.lang.Math.abs(box.getCenterX() - labelRect.getCenterX());
					break;
			}
			// Zero-width label rects add nothing, avoiding division by zero.
			if (labelRect.getWidth() > 0.0)
			{
				box.SetRatio(box.GetRatio() + val / labelRect.getWidth() * (5.0 / 6.0));
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CollectGraphObjects()
		{
			NodeList graphs = new NodeList();
			com.soldetro.drawing.complexity.TSNestingManager.buildAllNestedGraphList(this.GetGraph(), graphs, false);
			((java.util.List)graphs).add(this.GetGraph());
			this.nodes = new NodeList();
			NodeList edges = new NodeList();
			this.otherLabels = new NodeList();
			NodeSet mappedLabels = new NodeSet((java.util.Collection)this.labelMap.Items());
			java.util.Iterator iterator = ((java.util.List)graphs).iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph tSDGraph = (com.soldetro.drawing.TSDGraph)iterator.next();
				this.nodes.addAll((java.util.Collection)tSDGraph.buildNodes(4096));
				((java.util.List)edges).addAll((java.util.Collection)tSDGraph.buildEdges(4096));
				java.util.List labels = tSDGraph.buildNodeLabels(4096);
				labels.addAll((java.util.Collection)tSDGraph.buildEdgeLabels(4096));
				labels.addAll((java.util.Collection)tSDGraph.buildConnectorLabels(4096));
				java.util.Iterator iterator2 = labels.iterator();
				while (iterator2.hasNext())
				{
					com.soldetro.drawing.TSLabel tSLabel = (com.soldetro.drawing.TSLabel)iterator2.next();
					// Labels not being placed become fixed obstacles for overlap scoring.
					if (!((java.util.Set)mappedLabels).contains(tSLabel))
					{
						this.otherLabels.add(tSLabel);
					}
				}
			}
			this.connectors = new NodeList();
			iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)iterator.next();
				java.util.Iterator iterator3 = tSDNode.connectors().iterator();
				while (iterator3.hasNext())
				{
					com.soldetro.drawing.TSConnector tSConnector = (com.soldetro.drawing.TSConnector)iterator3.next();
					this.connectors.add(tSConnector);
				}
			}
			NodeSet nodeSet = new NodeSet((java.util.Collection)this.nodes);
			java.util.Iterator iterator4 = ((com.soldetro.drawing.TSDGraphManager)this.GetGraph().getOwnerGraphManager()).buildIntergraphEdgesUnderAnchorGraph().iterator();
			while (iterator4.hasNext())
			{
				com.soldetro.drawing.TSDEdge tSDEdge = (com.soldetro.drawing.TSDEdge)iterator4.next();
				// Intergraph edges count only when both ends are among the collected nodes.
				if (((java.util.Set)nodeSet).contains(tSDEdge.getSourceNode()) && ((java.util.Set)nodeSet).contains(tSDEdge.getTargetNode()))
				{
					((java.util.List)edges).add(tSDEdge);
					java.util.Iterator iterator5 = tSDEdge.labels().iterator();
					while (iterator5.hasNext())
					{
						com.soldetro.drawing.TSEdgeLabel tSEdgeLabel = (com.soldetro.drawing.TSEdgeLabel)iterator5.next();
						if (!((java.util.Set)mappedLabels).contains(tSEdgeLabel))
						{
							this.otherLabels.add(tSEdgeLabel);
						}
					}
				}
			}
			this.pathEdges = new NodeList();
			iterator = ((java.util.List)edges).iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tSDEdge = (com.soldetro.drawing.TSDEdge)iterator.next();
				this.pathEdges.addAll((java.util.Collection)tSDEdge.pathEdges());
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddVerticalInsideEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.geometry.TSConstRect labelRect = NodeLabelBounds.GetLabelRect(tSNodeLabel);
			double val = 0.0;
			switch (((LabelStore)this.labelMap).GetNodeLabelMode(tSNodeLabel))
			{
				case 2:
					val = (double)(box.getCenterY() - labelRect.getBottom());
					break;
				case 0:
					val = (double)(labelRect.getTop() - box.getCenterY());
					break;
				case 1:
					val = (double)global::java.lang.Math.abs(box.getCenterY() - labelRect.getCenterY());
					break;
			}
			// Zero-height label rects add nothing, avoiding division by zero.
			if (labelRect.getHeight() > 0.0)
			{
				box.SetRatio(box.GetRatio() + val / labelRect.getHeight() * (5.0 / 6.0));
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveBlockedBoxes()
		{
			// A box is dropped when the label rects sweep finds it overlapping, or when its anchor
			// point alone overlaps them; both collectors add to the same set.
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

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddPreferenceEnergy(LabelBox box)
		{
			com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
			com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)tSNodeLabel.getOwner();
			if (this.labelMap.GetNodeLabelKind(tSNodeLabel) == 1)
			{
				int num = ((LabelStore)this.labelMap).GetNodeLabelSide(tSNodeLabel);
				int num2 = ((LabelStore)this.labelMap).GetNodeLabelMode(tSNodeLabel);
				// Center offset applies to mode 3, or side 4 with any mode but 1.
				if (num2 == 3 || (num == 4 && num2 != 1))
				{
					this.AddCenterOffsetEnergy(box, 1.0 / 12.0);
				}
				if (num == 4 && (num2 == 3 || num2 == 1))
				{
					double num3 = (double)(tSDNode.getRight() + box.getWidth() / 2.0 - box.getCenterX());
					// Example: node width 100, box width 20 centered at the right node edge gives
					// 10 / 120 * RightPreferenceWeight.
					box.SetRatio(box.GetRatio() + num3 / (tSDNode.getWidth() + box.getWidth()) * RightPreferenceWeight);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void a()
		{
			this.labelMap = (LabelListMap)this.e();
			this.CollectLabelBoxes();
			this.ownerDistances = new com.soldetro.util.TSHashMap();
			int num = this.labelMap.GetScale();
			// Scales other than 1 and 2 skip filtering and scoring, so PlaceLabels then orders
			// boxes by whatever ratio they already hold.
			if (num == 1 || num == 2)
			{
				this.RemoveBlockedBoxes();
				this.ComputeEnergies();
			}
			this.PlaceLabels();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeEnergies()
		{
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				((LabelBox)iterator.next()).SetRatio(0.0);
			}
			// Must run before the overlap steps, which read nodes, connectors, otherLabels and
			// pathEdges filled here.
			this.CollectGraphObjects();
			if (this.labelMap.GetScale() == 2)
			{
				// Runs before the overlap sums; it reads ownerDistances, which the sweep fills,
				// and adds 1 per box that comes near a foreign object.
				this.AddOwnerDistanceEnergy();
			}
			// When Verbose is set, all overlap penalties are skipped and only placement and
			// displacement terms score the boxes.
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
				// Displacement is normalised by the largest move, so the farthest box gets 1/12
				// and a box at its label's current center gets 0.
				this.AddDisplacementEnergy();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddNodeOverlapEnergy()
		{
			NodeList rects = new NodeList();
			NodeSet nestedViews = new NodeSet();
			java.util.Iterator iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)iterator.next();
				((java.util.List)rects).add(tSDNode.getBounds());
				// Expanded nodes also add their nested view rect; NestedViewRepeller subtracts
				// overlap with it, so labels are drawn into the nested area rather than kept out.
				if (tSDNode.isExpanded())
				{
					com.soldetro.drawing.TSDGraph nestedGraph = com.soldetro.drawing.complexity.TSNestingManager.getNestedGraph(tSDNode);
					com.soldetro.drawing.PrinoVanTailor tailor = nestedGraph.getTailor();
					com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
					com.soldetro.drawing.geometry.TSConstRect nestedView = new com.soldetro.drawing.geometry.TSConstRect(tSDNode.getLeft() + tailor.getLeftNestedViewSpacing(), tSDNode.getBottom() + tailor.getBottomNestedViewSpacing(), tSDNode.getRight() - tailor.getRightNestedViewSpacing(), tSDNode.getTop() - tailor.getTopNestedViewSpacing());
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
					// Negative weight: overlap with the connector's own node lowers the cost,
					// offsetting part of the general node overlap penalty.
					box.SetRatio(box.GetRatio() + box.CalculateOverlap(owningNode.getBounds()) * -50.0);
				}
				else if (box.GetLabel() is com.soldetro.drawing.TSNodeLabel)
				{
					com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)box.GetLabel();
					if (this.labelMap.GetNodeLabelKind(tSNodeLabel) == 0)
					{
						com.soldetro.drawing.TSDNode owningNode = (com.soldetro.drawing.TSDNode)tSNodeLabel.getOwner();
						// Kind 0 node labels lie inside their node; subtracting 100 per unit of
						// overlap cancels the +100 the sweep added for their own node.
						box.SetRatio(box.GetRatio() - box.CalculateOverlap(owningNode.getBounds()) * 100.0);
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddConnectorOverlapEnergy()
		{
			NodeList rects = new NodeList();
			java.util.Iterator iterator = this.connectors.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSConnector tSConnector = (com.soldetro.drawing.TSConnector)iterator.next();
				((java.util.List)rects).add(tSConnector.getBounds());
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
					// Overlap with the label's own connector is rewarded at 75 per unit, pulling
					// connector labels onto their connector.
					box.SetRatio(box.GetRatio() + box.CalculateOverlap(relatedConnector.getBounds()) * -75.0);
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddLabelOverlapEnergy()
		{
			NodeList rects = new NodeList();
			java.util.Iterator iterator = this.otherLabels.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel tSLabel = (com.soldetro.drawing.TSLabel)iterator.next();
				((java.util.List)rects).add(tSLabel.getBounds());
			}
			RectAdjuster adjuster = new RectAdjuster(this);
			adjuster.SweepPair((java.util.List)this.labelBoxes, (java.util.List)rects);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeOverlapEnergy()
		{
			NodeList edgeRects = new NodeList();
			NodeList segments = new NodeList();
			// Sized to the path edge count; segments map back to their TSPEdge for the segment
			// collector.
			this.SegmentEdges = new global::com.soldetro.util.TSHashMap(this.pathEdges.size());
			java.util.Iterator iterator = this.pathEdges.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSPEdge tSPEdge = (com.soldetro.drawing.TSPEdge)iterator.next();
				PathEdgeBounds.EnsureInitialized();
				((java.util.List)edgeRects).add(new PathEdgeBounds(this, tSPEdge.getBounds(), tSPEdge));
				global::com.soldetro.drawing.geometry.TSSegment segment;
				// Segments run left to right; for equal x the target comes first.
				if (tSPEdge.getSourcePoint().getX() < tSPEdge.getTargetPoint().getX())
				{
					segment = new com.soldetro.drawing.geometry.TSSegment(tSPEdge.getSourcePoint(), tSPEdge.getTargetPoint());
				}
				else
				{
					segment = new com.soldetro.drawing.geometry.TSSegment(tSPEdge.getTargetPoint(), tSPEdge.getSourcePoint());
				}
				((java.util.List)segments).add(segment);
				this.SegmentEdges.put(segment, tSPEdge);
			}
			// When not visible, each edge's bounding rect is swept; otherwise the segments
			// themselves are swept, which is finer for diagonal edges.
			if (!this.labelMap.IsVisible())
			{
				PathEdgeRectHandler handler = new PathEdgeRectHandler(this);
				handler.SweepPair((java.util.List)this.labelBoxes, (java.util.List)edgeRects);
				return;
			}
			PEdgeSegmentCollector collector = new PEdgeSegmentCollector(this);
			collector.SweepRects((java.util.List)segments, (java.util.List)this.labelBoxes);
		}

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

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddDisplacementEnergy()
		{
			double num = 0.0;
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				double num2 = (double)box.getCenter().distance(box.GetLabel().getCenter());
				if (num2 > num)
				{
					num = num2;
				}
			}
			// If every box sits on its label's center the largest distance is 0 and the division
			// is skipped.
			if (num > 0.0)
			{
				iterator = this.labelBoxes.iterator();
				while (iterator.hasNext())
				{
					LabelBox box = (LabelBox)iterator.next();
					double num2 = (double)box.getCenter().distance(box.GetLabel().getCenter());
					box.SetRatio(box.GetRatio() + num2 / num * (1.0 / 12.0));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddOwnerDistanceEnergy()
		{
			NodeList boxRects = new NodeList();
			java.util.Iterator iterator = this.labelBoxes.iterator();
			while (iterator.hasNext())
			{
				double num = 0.0;
				LabelBox box = (LabelBox)iterator.next();
				com.soldetro.drawing.geometry.TSConstRect.RunStaticInit();
				// num is always 0 here, so the rect equals the box and the stored
				// DISTANCE_TO_OWNER is 0; a box is penalised when anything foreign lies within 5
				// units.
				com.soldetro.drawing.geometry.TSConstRect rect = new com.soldetro.drawing.geometry.TSConstRect(box.getLeft() - num, box.getBottom() - num, box.getRight() + num, box.getTop() + num);
				((com.soldetro.util.TSConcreteAttributedObject)box.GetLabel()).setAttribute(DistanceToOwnerKey, new java.lang.Double(num));
				((EdgeList)boxRects).add(new ShapeBounds(rect, box));
			}
			NodeList obstacles = new NodeList();
			NodeList connectorRects = new NodeList();
			java.util.Iterator iterator2 = this.connectors.iterator();
			while (iterator2.hasNext())
			{
				com.soldetro.drawing.TSConnector tSConnector = (com.soldetro.drawing.TSConnector)iterator2.next();
				ConnectorBounds.ResetStatics();
				((java.util.List)connectorRects).add(new ConnectorBounds(tSConnector.getBounds(), tSConnector));
			}
			NodeList nodeRects = new NodeList();
			java.util.Iterator iterator3 = this.nodes.iterator();
			while (iterator3.hasNext())
			{
				com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)iterator3.next();
				NodeRect.InitializeType();
				((java.util.List)nodeRects).add(new NodeRect(tSDNode.getBounds(), tSDNode));
			}
			NodeList edgeRects = new NodeList();
			java.util.Iterator iterator4 = this.pathEdges.iterator();
			while (iterator4.hasNext())
			{
				com.soldetro.drawing.TSPEdge tSPEdge = (com.soldetro.drawing.TSPEdge)iterator4.next();
				PathEdgeBounds.EnsureInitialized();
				((java.util.List)edgeRects).add(new PathEdgeBounds(this, tSPEdge.getBounds(), tSPEdge));
			}
			((java.util.List)obstacles).addAll((java.util.Collection)connectorRects);
			((java.util.List)obstacles).addAll((java.util.Collection)nodeRects);
			((java.util.List)obstacles).addAll((java.util.Collection)edgeRects);
			OwnerDistanceUpdater updater = new OwnerDistanceUpdater(this);
			updater.SweepPair((java.util.List)boxRects, (java.util.List)obstacles);
			// Boxes with nothing foreign near enough to be swept never get an entry here and
			// receive no penalty.
			iterator = this.ownerDistances.keySet().iterator();
			while (iterator.hasNext())
			{
				LabelBox box2 = (LabelBox)iterator.next();
				double num2 = ((java.lang.Double)this.ownerDistances.get(box2)).doubleValue();
				double num3 = ((java.lang.Double)((com.soldetro.util.TSConcreteAttributedObject)box2.GetLabel()).getAttributeValue(DistanceToOwnerKey)).doubleValue();
				// Example: a box 3 units from a foreign node gives 3 < 0 + 5, adding 1.0 to its
				// ratio.
				if (num2 < num3 + 5.0)
				{
					box2.SetRatio(box2.GetRatio() + 1.0);
				}
			}
			// Removes the temporary attribute from every mapped label, including those whose boxes
			// were all removed as blocked.
			iterator = this.labelMap.Items().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel tSLabel = (com.soldetro.drawing.TSLabel)iterator.next();
				((com.soldetro.util.TSConcreteAttributedObject)tSLabel).removeAttribute(DistanceToOwnerKey);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceLabels()
		{
			// The queue is ordered by ActOrderComparator, and the loop always takes first(), so
			// labels are placed greedily in the order this comparator gives, cheapest first as
			// described by the ratio.
			global::com.soldetro.util.TSTreeSet tSTreeSet = new global::com.soldetro.util.TSTreeSet(new ActOrderComparator(this));
			RectGrid grid = new RectGrid(this.labelBoxes);
			tSTreeSet.addAll((java.util.Collection)this.labelBoxes);
			grid.InsertAll((java.util.List)this.labelBoxes);
			LabelData labelData = new LabelData();
			this.b(labelData);
			NodeList placedLabels = new NodeList();
			while (!tSTreeSet.isEmpty())
			{
				LabelBox box = (LabelBox)tSTreeSet.first();
				global::com.soldetro.drawing.TSLabel label = box.GetLabel();
				java.util.List list = this.labelMap.Get(label);
				// Only applies the candidate's position when this flag holds; otherwise the label
				// keeps its current center and the choice is recorded in labelData alone.
				if (this.labelMap.Enabled())
				{
					label.setCenter(box.getCenter());
				}
				((java.util.List)placedLabels).add(label);
				// All candidates of the placed label leave the queue and grid together, so a label
				// is placed at most once and none of its own candidates gets the overlap penalty
				// below.
				tSTreeSet.removeAll((java.util.Collection)list);
				grid.RemoveAll(list);
				java.util.List list2 = grid.Query(box);
				java.util.Iterator iterator = list2.iterator();
				while (iterator.hasNext())
				{
					LabelBox box2 = (LabelBox)iterator.next();
					// A sorted set orders by ratio, so a box must be removed before its ratio
					// changes and re-added after; changing it in place would leave the tree
					// misordered.
					tSTreeSet.remove(box2);
					// Overlap with the placed box costs 100 per unit, so later labels are pushed
					// off spots already taken; a box with zero overlap is re-added unchanged.
					box2.SetRatio(box2.GetRatio() + box2.CalculateOverlap((com.soldetro.drawing.geometry.TSConstRect)box) * 100.0);
					tSTreeSet.add(box2);
				}
				labelData.MapLabelToPosition(label, box.GetAnchor());
				labelData.MapLabelToIndex(label, box.GetAnchorSide());
				if (label is com.soldetro.drawing.TSEdgeLabel)
				{
					com.soldetro.drawing.TSEdgeLabel edgeLabel = (com.soldetro.drawing.TSEdgeLabel)label;
					// Every edge label candidate is a PolyEdgeLabel, as ScoreEdgeLabel also
					// assumes.
					PolyEdgeLabel polyLabel = (PolyEdgeLabel)box;
					labelData.MapEdgeLabelToEdge(edgeLabel, polyLabel.GetEdge());
				}
				if (label is com.soldetro.drawing.TSNodeLabel)
				{
					com.soldetro.drawing.TSNodeLabel tSNodeLabel = (com.soldetro.drawing.TSNodeLabel)label;
					// Only kind 1 node label boxes are RankedLabel; the cast would fail for other
					// kinds.
					if (this.labelMap.GetNodeLabelKind(tSNodeLabel) == 1)
					{
						RankedLabel rankedLabel = (RankedLabel)box;
						labelData.MapNodeLabelToIndex(tSNodeLabel, rankedLabel.GetIndex2());
					}
				}
			}
			labelData.SetEdgeList((java.util.List)placedLabels);
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		[global::IKVM.Attributes.SourceFile(null)]
		[global::System.Serializable]
		internal class PathEdgeBounds : com.soldetro.drawing.geometry.TSConstRect
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal LabelPlacer2 Owner;

			private com.soldetro.drawing.TSPEdge pathEdge;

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
				// Adds the candidate box the anchor rect stands for, not the rect itself.
				blockedBoxes.add(LabelRect.GetLabel((LabelRect)first));
			}
		}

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

		[global::IKVM.Attributes.SourceFile(null)]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private)]
		[global::System.Serializable]
		internal class LabelRect : com.soldetro.drawing.geometry.TSConstRect
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal LabelPlacer2 Owner;

			private LabelBox box;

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
				double num = (double)(box.CalculateOverlap(second) * 100.0);
				// Overlap with a nested view lowers the ratio, other node rects raise it, each at
				// 100 per unit.
				if (nestedViews.contains(second))
				{
					box.SetRatio(box.GetRatio() - num);
				}
				else
				{
					box.SetRatio(box.GetRatio() + num);
				}
			}
		}
	}
}
