/*
 * Builds candidate positions for every edge, connector and node label in the layout options and
 * stores them, per label, in a cache that becomes this step's output. Run reads the options, sets
 * a padding margin and the per-kind label counts, fills candidates for edge labels, then for
 * connector and node labels, and finally shifts each candidate into its label's allowed bounds.
 * Edge candidates come from sampling distances along the edge's polyline with a forward-only
 * PathCursor. At each sample, the segment's orientation and the label's side setting decide which
 * offsets are allowed. Node and connector candidates are sampled on lines or inside rectangles
 * around the owner. All of these use one Random seeded with zero, so the same input yields the
 * same candidates.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using global::java.io;
using global::java.lang;
using global::java.util;
using global::com.soldetro.drawing;
using global::com.soldetro.drawing.geometry;
using global::com.soldetro.graph;
using global::com.soldetro.util;
namespace com.soldetro.common
{
	/// <summary>
	/// The private methods rely on the options, candidateCache, margin, label counts and edge
	/// grouping that Run sets. They are only called from Run, after those fields are filled.
	/// </summary>
	[SourceFile("ek.java")]
	internal class LabelPlacer : GraphBoundElement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LabelPlacer()
		{
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Decides whether the candidate center may go at plus half the padded width and plus half
		/// the padded height from a sample point. A horizontal segment (orientation 0) defers to
		/// CanPlaceAbove and a vertical one (1) defers to CanPlaceRight. A falling diagonal (3) is
		/// allowed unless side is 5, 1 or 2, and a rising diagonal never is. AllowsBottomRight,
		/// AllowsBottomLeft and AllowsTopLeft follow the same pattern with their own checks and
		/// diagonal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTopRight(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 3 && side != 5 && side != 1 && side != 2) : CanPlaceRight(edge, side)) : CanPlaceAbove(edge, side)) ? true : false;
		}

		/// <summary>
		/// Chooses the sampling for a connector label from its side setting. Side 0 rings the
		/// connector at full size and side 1 walks around the node's bounds. Side 2 either adds the
		/// connector center plus a ring shrunk to a quarter (label kind 4) or walks the connector's
		/// own bounds. Any other side value returns an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateConnectorCandidates(TSConnectorLabel label)
		{
			TSConnector connector = (TSConnector)label.getOwner();
			TSDNode node = (TSDNode)connector.getOwner();
			List candidates = new NodeList();
			int labelRotation = options.GetConnectorLabelKind(label);
			int labelSide = ((LabelStore)options).GetConnectorLabelSide(label);
			if (labelSide == 0)
			{
				((List)candidates).addAll(CreateCandidatesAroundConnector(label, 1.0));
			}
			else
			{
				if (labelSide == 1)
				{
					TSConstRect bounds = node.getBounds();
					// The node's bounds are kept only when they fully enclose the connector. If
					// the connector sticks out on any side, its own bounds are used, so the
					// candidates still surround the whole connector.
					if (bounds.getRight() < connector.getRight() || bounds.getLeft() > connector.getLeft() || bounds.getTop() < connector.getTop() || bounds.getBottom() > connector.getBottom())
					{
						bounds = connector.getBounds();
					}
					((List)candidates).addAll(CreateCandidatesAlongRect(label, bounds));
				}
				else if (labelSide == 2)
				{
					if (labelRotation == 4)
					{
						// With kind 4 the exact connector center is the first entry, ahead of the
						// shrunk ring.
						LabelBox.EnsureLoaded();
						((List)candidates).@add(new LabelBox(connector.getCenterX(), connector.getCenterY(), label));
						((List)candidates).addAll(CreateCandidatesAroundConnector(label, 4.0));
					}
					else
					{
						((List)candidates).addAll(CreateCandidatesAlongRect(label, connector.getBounds()));
					}
				}
			}
			return (List)candidates;
		}

		/// <summary>
		/// Samples the four sides of a rectangle centered on the connector. Its half-extents are
		/// half the sum of connector size and padded label size, divided by divisor. Example: a 10
		/// by 10 connector and a label padded to 20 by 10 give half-extents 15 and 10 with divisor
		/// 1, or 3.75 and 2.5 with divisor 4. Candidates whose box is not inside the owning node's
		/// bounds are dropped. If none survive, one candidate at the connector center is returned,
		/// so the result is never empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateCandidatesAroundConnector(TSConnectorLabel label, double divisor)
		{
			TSConnector connector = (TSConnector)label.getOwner();
			TSDNode node = (TSDNode)connector.getOwner();
			List candidates = new NodeList();
			double centerX = connector.getCenterX();
			double centerY = connector.getCenterY();
			double halfWidth = (double)((connector.getWidth() + PaddedWidth(label)) / 2.0);
			double halfHeight = (double)((connector.getHeight() + PaddedHeight(label)) / 2.0);
			halfWidth /= divisor;
			halfHeight /= divisor;
			TSConstRect nodeBounds = node.getBounds();
			TSConstSegment bottomSide = new TSConstSegment(centerX - halfWidth, centerY - halfHeight, centerX + halfWidth, centerY - halfHeight);
			((List)candidates).addAll(SampleSegment((TSConstSegment)bottomSide, 2, (TSLabel)label));
			TSConstSegment topSide = new TSConstSegment(centerX - halfWidth, centerY + halfHeight, centerX + halfWidth, centerY + halfHeight);
			((List)candidates).addAll(SampleSegment((TSConstSegment)topSide, 2, (TSLabel)label));
			TSConstSegment leftSide = new TSConstSegment(centerX - halfWidth, centerY - halfHeight, centerX - halfWidth, centerY + halfHeight);
			((List)candidates).addAll(SampleSegment((TSConstSegment)leftSide, 2, (TSLabel)label));
			TSConstSegment rightSide = new TSConstSegment(centerX + halfWidth, centerY - halfHeight, centerX + halfWidth, centerY + halfHeight);
			((List)candidates).addAll(SampleSegment((TSConstSegment)rightSide, 2, (TSLabel)label));
			// Removal goes through the iterator, so the list can shrink while it is being walked.
			Iterator iterator = ((List)candidates).iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				if (!nodeBounds.contains(box.getBounds()))
				{
					iterator.@remove();
				}
			}
			if (((List)candidates).isEmpty())
			{
				((List)candidates).@add(new LabelBox(centerX, centerY, label));
			}
			return (List)candidates;
		}

		/// <summary>
		/// Places candidates on the sides of rect grown by half the padded label size, so a box
		/// centered on a side just touches rect. Label kind 0 uses only the top side, 1 the bottom,
		/// 2 the left, 3 the right, and 5 all four; kind 4 is treated as 5. Each chosen side is
		/// sampled by SampleSegment, plus the point on it nearest the connector center. The chosen
		/// side nearest that center then gets four more random samples close to the connector.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateCandidatesAlongRect(TSConnectorLabel label, TSConstRect rect)
		{
			TSConnector connector = (TSConnector)label.getOwner();
			List candidates = new NodeList();
			TSConstPoint center = connector.getCenter();
			double centerX = rect.getCenterX();
			double centerY = rect.getCenterY();
			double paddedWidth = PaddedWidth(label);
			double paddedHeight = PaddedHeight(label);
			double halfWidth = (double)((rect.getWidth() + paddedWidth) / 2.0);
			double halfHeight = (double)((rect.getHeight() + paddedHeight) / 2.0);
			int labelKind = options.GetConnectorLabelKind(label);
			if (labelKind == 4)
			{
				labelKind = 5;
			}
			// nearestSide becomes the used side closest to the connector center, measured only
			// across the side: the vertical gap for top and bottom, the horizontal gap for left
			// and right. Comparisons are strict, so ties keep the earlier side.
			double nearestDistance = double.MaxValue;
			TSSegment nearestSide = null;
			if (labelKind == 0 || labelKind == 5)
			{
				TSSegment topSide = new TSSegment(centerX - halfWidth, centerY + halfHeight, centerX + halfWidth, centerY + halfHeight);
				((List)candidates).addAll(SampleSegment((TSConstSegment)topSide, 2, (TSLabel)label, center));
				double distance;
				if ((distance = (double)Math.abs(centerY + halfHeight - connector.getCenterY())) < nearestDistance)
				{
					nearestSide = topSide;
					nearestDistance = distance;
				}
			}
			if (labelKind == 1 || labelKind == 5)
			{
				TSSegment bottomSide = new TSSegment(centerX - halfWidth, centerY - halfHeight, centerX + halfWidth, centerY - halfHeight);
				((List)candidates).addAll(SampleSegment((TSConstSegment)bottomSide, 2, (TSLabel)label, center));
				double distance;
				if ((distance = (double)Math.abs(centerY - halfHeight - connector.getCenterY())) < nearestDistance)
				{
					nearestSide = bottomSide;
					nearestDistance = distance;
				}
			}
			if (labelKind == 2 || labelKind == 5)
			{
				TSSegment leftSide = new TSSegment(centerX - halfWidth, centerY - halfHeight, centerX - halfWidth, centerY + halfHeight);
				((List)candidates).addAll(SampleSegment((TSConstSegment)leftSide, 2, (TSLabel)label, center));
				double distance;
				if ((distance = (double)Math.abs(centerX - halfWidth - connector.getCenterX())) < nearestDistance)
				{
					nearestSide = leftSide;
					nearestDistance = distance;
				}
			}
			if (labelKind == 3 || labelKind == 5)
			{
				TSSegment rightSide = new TSSegment(centerX + halfWidth, centerY - halfHeight, centerX + halfWidth, centerY + halfHeight);
				((List)candidates).addAll(SampleSegment((TSConstSegment)rightSide, 2, (TSLabel)label, center));
				double distance;
				if ((distance = (double)Math.abs(centerX + halfWidth - connector.getCenterX())) < nearestDistance)
				{
					nearestSide = rightSide;
				}
			}
			TSConstRect.RunStaticInit();
			// nearRegion reaches one full padded label size each way from the connector center.
			// Example: center (50,50) with a label padded to 20 by 10 gives x 30..70 and y 40..60.
			// Clipping the nearest side to it keeps only the part close to the connector.
			TSConstRect nearRegion = new TSConstRect(connector.getCenterX() - paddedWidth, connector.getCenterY() - paddedHeight, connector.getCenterX() + paddedWidth, connector.getCenterY() + paddedHeight);
			ClipSegment(nearestSide, nearRegion);
			// ClipSegment collapses a side that misses the region to a single point, so this
			// length test skips the extra samples then. A clipped side of length 1 or less also
			// gets none.
			if (nearestSide.length() > 1.0)
			{
				((List)candidates).addAll(SampleSegment((TSConstSegment)nearestSide, 4, (TSLabel)label, center));
			}
			return (List)candidates;
		}

		/// <summary>
		/// Fills the candidate lists of all labels on one edge. A zero-length edge has nothing to
		/// sample, so each label gets one on-line candidate (position code 8) at the source point
		/// with distance 0. Otherwise DistributeEdgeLabels does the sampling. When nearest
		/// candidates are on, labels of kind 3 also get the single position closest to their
		/// current center.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateEdgeCandidates(TSDEdge edge, List labels)
		{
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				// Every label gets an empty candidates first, so AddCandidatesAt and the later passes
				// can always append to it.
				candidateCache.Put((TSLabel)label, new NodeList());
			}
			if (edge.length() > 0f)
			{
				DistributeEdgeLabels(edge, labels);
				if (UseNearestCandidate())
				{
					iterator = labels.iterator();
					while (iterator.hasNext())
					{
						TSEdgeLabel nearestLabel = (TSEdgeLabel)iterator.next();
						if (options.GetEdgeLabelKind(nearestLabel) == 3)
						{
							((List)candidateCache.Get((TSLabel)nearestLabel)).@add(CreateNearestCandidate(nearestLabel));
						}
					}
				}
				return;
			}
			iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel endLabel = (TSEdgeLabel)iterator.next();
				List candidates = candidateCache.Get((TSLabel)endLabel);
				PolyEdgeLabel.ClassInitializer();
				((List)candidates).@add(new PolyEdgeLabel(edge.getSourcePoint(), (TSLabel)endLabel, edge.getSourcePoint(), 8, 0f, edge.getSourceEdge()));
			}
		}

		/// <summary>
		/// Adds sampled candidates for labels between path distances start and end. The count is
		/// EdgeSampleBudget divided by the total edge label count, times the labels here, then
		/// capped at 10 and floored at 3 per label. Example: 400 edge labels in all and 2 here give
		/// 5 each, so 10 samples. With 100 in all, each gets 20, 40 in total, capped to 20. Scale 0
		/// cuts the count to one sample per label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SampleEdgeRange(TSDEdge edge, List labels, double start, double end, int placement)
		{
			int budget = EdgeSampleBudget;
			int labelCount = edgeLabelCount;
			int perLabel;
			if (labelCount == -1)
			{
				perLabel = -budget;
			}
			else
			{
				perLabel = budget / labelCount;
			}
			int sampleCount;
			if ((sampleCount = perLabel * labels.size()) > MaxEdgeSamplesPerLabel * labels.size())
			{
				sampleCount = MaxEdgeSamplesPerLabel * labels.size();
			}
			if (sampleCount < 3 * labels.size())
			{
				sampleCount = 3 * labels.size();
			}
			if (options.GetScale() == 0)
			{
				sampleCount = labels.size();
			}
			// The range is split into sampleCount + 1 steps so that, with placement -1, the samples stop
			// one step short of end. Example: range 0..100 with 4 samples gives a step of 20 and
			// samples at 20, 40, 60 and 80.
			double step = (double)(((double)end - (double)start) / (sampleCount + 1));
			// placement fixes the offset before the loop's first step. With range 0..100 and 4
			// samples (step 20), PlaceCentered gives 30, 50, 70 and 90, and PlaceAfter gives 40,
			// 60, 80 and 100, ending exactly at end.
			double distance;
			switch (placement)
			{
			case PlaceBefore:
				distance = (double)start;
				break;
			case PlaceCentered:
				distance = (double)((double)start + step / 2.0);
				break;
			case PlaceAfter:
				distance = (double)((double)start + step);
				break;
			default:
				distance = (double)start;
				break;
			}
			// A fresh cursor is needed for each call: EdgeAt only moves forward, and start may lie
			// before where an earlier cursor stopped.
			LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
			Iterator iterator = labels.iterator();
			// Labels are visited round-robin, so each label gets about sampleCount / labels.size()
			// samples spread along the range, not all in one spot.
			for (int i = 0; i < sampleCount; i++)
			{
				distance += step;
				// The cursor only moves forward, so the sample distances must rise. distance grows on
				// every pass, which keeps that order.
				cursor.EdgeAt(distance);
				if (!iterator.hasNext())
				{
					iterator = labels.iterator();
				}
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				AddCandidatesAt(label, cursor, distance);
			}
		}

		/// <summary>
		/// Adds candidates at the very start of the edge (atTarget false) or at its end (true).
		/// Only labels of kind 0 are placed at the source and kind 2 at the target; any other label
		/// in the list is skipped. These end candidates are added even when Verbose skips the range
		/// sampling near the ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceAtEdgeEnd(TSDEdge edge, List labels, bool atTarget)
		{
			int atTargetFlag = (atTarget ? 1 : 0);
			double distance = ((atTargetFlag != 0) ? (double)edge.length() : 0f);
			LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
			cursor.EdgeAt(distance);
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				int labelKind = options.GetEdgeLabelKind(label);
				if (atTargetFlag == 0 && labelKind == 0)
				{
					AddCandidatesAt(label, cursor, distance);
				}
				if (atTargetFlag != 0 && labelKind == 2)
				{
					AddCandidatesAt(label, cursor, distance);
				}
			}
		}

		/// <summary>
		/// Finds the single position closest to the label's current center. For each path segment
		/// and each corner that passes the same Allows tests as AddCandidatesAt, it shifts the
		/// segment by half the padded size toward that corner. It then takes the point on the
		/// shifted segment nearest the center. A side value of 5 also tries the unshifted segment,
		/// with code 8. The best point over all segments wins, and because comparisons are strict,
		/// earlier tests keep ties.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LabelBox CreateNearestCandidate(TSEdgeLabel label)
		{
			TSDEdge edge = (TSDEdge)label.getOwner();
			int labelAlignment = ((LabelStore)options).GetEdgeLabelSide(label);
			double bestDistanceSquared = double.MaxValue;
			TSConstPoint bestCenter = null;
			double bestDistance = 0f;
			TSConstPoint bestAnchor = null;
			int posType = 8;
			TSPEdge bestSegment = null;
			TSConstPoint center = label.getCenter();
			// travelled is the path length before the current segment, which makes bestDistance a
			// distance from the edge's source.
			double travelled = 0f;
			Iterator iterator = edge.pathIterator();
			while (iterator.hasNext())
			{
				TSPEdge segment = (TSPEdge)iterator.next();
				TSConstPoint sourcePoint = segment.getSourcePoint();
				TSConstPoint targetPoint = segment.getTargetPoint();
				int orientation = GetOrientation(sourcePoint, targetPoint);
				if (AllowsTopRight(orientation, labelAlignment, segment))
				{
					TSConstPoint.NoOp();
					TSConstPoint shiftedSource = new TSConstPoint(sourcePoint.getX() + (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint shiftedTarget = new TSConstPoint(targetPoint.getX() + (double)(PaddedWidth(label) / 2.0), targetPoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint closest = ClosestPointOnSegment(shiftedSource, shiftedTarget, center);
					if ((double)closest.distanceSquared(center) < bestDistanceSquared)
					{
						bestCenter = closest;
						bestDistanceSquared = closest.distanceSquared(center);
						bestDistance = travelled + closest.distance(shiftedSource);
						TSConstPoint.NoOp();
						// The anchor undoes the shift: it is the matching point on the unshifted
						// segment, so the label center sits half a padded box away from the edge
						// at its anchor.
						bestAnchor = new TSConstPoint(bestCenter.getX() - shiftedSource.getX() + sourcePoint.getX(), bestCenter.getY() - shiftedSource.getY() + sourcePoint.getY());
						posType = 0;
						bestSegment = segment;
					}
				}
				if (AllowsBottomRight(orientation, labelAlignment, segment))
				{
					TSConstPoint.NoOp();
					TSConstPoint shiftedSource = new TSConstPoint(sourcePoint.getX() + (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint shiftedTarget = new TSConstPoint(targetPoint.getX() + (double)(PaddedWidth(label) / 2.0), targetPoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint closest = ClosestPointOnSegment(shiftedSource, shiftedTarget, center);
					if ((double)closest.distanceSquared(center) < bestDistanceSquared)
					{
						bestCenter = closest;
						bestDistanceSquared = closest.distanceSquared(center);
						bestDistance = travelled + closest.distance(shiftedSource);
						TSConstPoint.NoOp();
						bestAnchor = new TSConstPoint(bestCenter.getX() - shiftedSource.getX() + sourcePoint.getX(), bestCenter.getY() - shiftedSource.getY() + sourcePoint.getY());
						posType = 2;
						bestSegment = segment;
					}
				}
				if (AllowsBottomLeft(orientation, labelAlignment, segment))
				{
					TSConstPoint.NoOp();
					TSConstPoint shiftedSource = new TSConstPoint(sourcePoint.getX() - (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint shiftedTarget = new TSConstPoint(targetPoint.getX() - (double)(PaddedWidth(label) / 2.0), targetPoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint closest = ClosestPointOnSegment(shiftedSource, shiftedTarget, center);
					if ((double)closest.distanceSquared(center) < bestDistanceSquared)
					{
						bestCenter = closest;
						bestDistanceSquared = closest.distanceSquared(center);
						bestDistance = travelled + closest.distance(shiftedSource);
						TSConstPoint.NoOp();
						bestAnchor = new TSConstPoint(bestCenter.getX() - shiftedSource.getX() + sourcePoint.getX(), bestCenter.getY() - shiftedSource.getY() + sourcePoint.getY());
						posType = 3;
						bestSegment = segment;
					}
				}
				if (AllowsTopLeft(orientation, labelAlignment, segment))
				{
					TSConstPoint.NoOp();
					TSConstPoint shiftedSource = new TSConstPoint(sourcePoint.getX() - (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint shiftedTarget = new TSConstPoint(targetPoint.getX() - (double)(PaddedWidth(label) / 2.0), targetPoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint closest = ClosestPointOnSegment(shiftedSource, shiftedTarget, center);
					if ((double)closest.distanceSquared(center) < bestDistanceSquared)
					{
						bestCenter = closest;
						bestDistanceSquared = closest.distanceSquared(center);
						bestDistance = travelled + closest.distance(shiftedSource);
						TSConstPoint.NoOp();
						bestAnchor = new TSConstPoint(bestCenter.getX() - shiftedSource.getX() + sourcePoint.getX(), bestCenter.getY() - shiftedSource.getY() + sourcePoint.getY());
						posType = 1;
						bestSegment = segment;
					}
				}
				// Side 5 competes with the on-line point itself, so the anchor equals the center.
				if (labelAlignment == 5)
				{
					TSConstPoint closest = ClosestPointOnSegment(sourcePoint, targetPoint, center);
					if ((double)closest.distanceSquared(center) < bestDistanceSquared)
					{
						bestCenter = closest;
						bestDistanceSquared = closest.distanceSquared(center);
						bestDistance = travelled + closest.distance(sourcePoint);
						bestAnchor = bestCenter;
						posType = 8;
						bestSegment = segment;
					}
				}
				travelled += segment.length();
			}
			return new PolyEdgeLabel(bestCenter, label, bestAnchor, posType, bestDistance, bestSegment);
		}

		/// <summary>
		/// Adds candidates for one label at one path distance. The sample point is offset by half
		/// the padded label size in each direction the Allows tests permit. The position codes
		/// follow the offset: 0 right and up, 2 right and down, 3 left and down, 1 left and up, 4
		/// right, 5 left, 7 up, 6 down, and 8 on the line itself. The cursor must already be on the
		/// segment holding distance; every caller runs EdgeAt just before.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddCandidatesAt(TSEdgeLabel label, PathCursor cursor, double distance)
		{
			global::java.util.List candidates = candidateCache.Get(label);
			TSConstPoint samplePoint = cursor.PointAt(distance);
			int orientation = GetOrientation(cursor.GetSourcePoint(), cursor.GetTargetPoint());
			TSPEdge edge = cursor.GetCurrentEdge();
			int side = ((LabelStore)options).GetEdgeLabelSide(label);
			// With scale 0, placed becomes nonzero after the first allowed position, so only the
			// first passing test below adds a candidate. Otherwise placed stays 0 and every
			// allowed position is added.
			int stopAfterFirst = ((options.GetScale() != 0) ? 0 : 1);
			int placed = 0;
			// Under Verbose, side 4 is narrowed to 2 on vertical segments and to 0 on all others
			// before any test runs.
			if (side == 4 && options.Verbose())
			{
				if (orientation == 1)
				{
					side = 2;
				}
				else
				{
					side = 0;
				}
			}
			if (placed == 0 && AllowsTopRight(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() + (double)(PaddedWidth(label) / 2.0), samplePoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				// When Enabled, the stored distance is re-measured by projecting the shifted
				// center onto the path, so it can differ from the sample distance. Otherwise the
				// sample distance is kept.
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 0, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsBottomRight(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() + (double)(PaddedWidth(label) / 2.0), samplePoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 2, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsBottomLeft(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() - (double)(PaddedWidth(label) / 2.0), samplePoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 3, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsTopLeft(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() - (double)(PaddedWidth(label) / 2.0), samplePoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 1, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsRight(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() + (double)(PaddedWidth(label) / 2.0), samplePoint.getY());
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 4, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsLeft(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX() - (double)(PaddedWidth(label) / 2.0), samplePoint.getY());
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 5, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsTop(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX(), samplePoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 7, storedDistance, edge));
				placed = stopAfterFirst;
			}
			if (placed == 0 && AllowsBottom(orientation, side, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint candidateCenter = new TSConstPoint(samplePoint.getX(), samplePoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double storedDistance = distance;
				if (options.Enabled())
				{
					storedDistance = cursor.DistanceAlong(candidateCenter);
				}
				candidates.@add(new PolyEdgeLabel(candidateCenter, label, samplePoint, 6, storedDistance, edge));
				placed = stopAfterFirst;
			}
			// The on-line candidate needs side 5, or side 4 with Enabled. With scale 0 it is added
			// only if no offset position passed.
			if (placed == 0 && (side == 5 || (side == 4 && options.Enabled())))
			{
				candidates.@add(new PolyEdgeLabel(samplePoint, label, samplePoint, 8, distance, edge));
			}
		}

		/// <summary>
		/// Label height plus margin on both sides. margin is set by ComputeMargin, so this must not
		/// run before it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double PaddedHeight(TSLabel label)
		{
			return (double)(label.getHeight() + 2.0 * margin);
		}

		/// <summary>
		/// Builds one candidate centered at point on an exterior line of the node and picks its
		/// anchor on the node. For a horizontal line, the anchor is directly below or above the
		/// point when the point lies in the node's x range, with code 6 or 7. If only the box's
		/// left edge is in range, the anchor is at that x with code 2 or 0, so the label hangs
		/// right of it. If only the right edge is in range, codes 3 or 1 are used. Otherwise the
		/// anchor is the point clamped to the line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private LabelBox CreateNodeSideCandidate(TSLabel label, TSConstSegment segment, TSConstPoint point)
		{
			TSGeometricObject owner = (TSGeometricObject)label.getOwner();
			TSConstRect rectangle = owner.getBounds();
			double left = (double)(point.getX() - (double)(PaddedWidth(label) / 2.0));
			double right = (double)(point.getX() + (double)(PaddedWidth(label) / 2.0));
			double bottom = (double)(point.getY() - (double)(PaddedHeight(label) / 2.0));
			double top = (double)(point.getY() + (double)(PaddedHeight(label) / 2.0));
			if (segment.getY1() == (double)segment.getY2())
			{
				// below is judged against the node's center, so a point on the lower line counts
				// as below and gets the node's bottom as anchor height.
				int below = ((point.getY() < rectangle.getCenterY()) ? 1 : 0);
				TSConstPoint anchor;
				int posType;
				if (rectangle.withinXRange(point.getX()))
				{
					if (below != 0)
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(point.getX(), rectangle.getBottom());
						posType = 6;
					}
					else
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(point.getX(), rectangle.getTop());
						posType = 7;
					}
				}
				else if (rectangle.withinXRange(left))
				{
					if (below != 0)
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(left, rectangle.getBottom());
						posType = 2;
					}
					else
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(left, rectangle.getTop());
						posType = 0;
					}
				}
				else if (rectangle.withinXRange(right))
				{
					if (below != 0)
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(right, rectangle.getBottom());
						posType = 3;
					}
					else
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(right, rectangle.getTop());
						posType = 1;
					}
				}
				else
				{
					anchor = ClampToSegment(segment, point);
					posType = ((below != 0) ? 6 : 7);
				}
				// The angle code records the side: 2 below and 3 above here, 0 left and 1 right
				// for vertical lines.
				int angleType;
				if (below != 0)
				{
					angleType = 2;
				}
				else
				{
					angleType = 3;
				}
				return new RankedLabel(point, label, anchor, posType, angleType);
			}
			// Vertical lines mirror the horizontal case with y ranges. The anchor goes on the
			// node's left or right edge by whether point is left of the node's center.
			int leftOfCenter = ((point.getX() < rectangle.getCenterX()) ? 1 : 0);
			TSConstPoint anchor2;
			int posType2;
			if (rectangle.withinYRange(point.getY()))
			{
				if (leftOfCenter != 0)
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getLeft(), point.getY());
					posType2 = 5;
				}
				else
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getRight(), point.getY());
					posType2 = 4;
				}
			}
			else if (rectangle.withinYRange(bottom))
			{
				if (leftOfCenter != 0)
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getLeft(), bottom);
					posType2 = 1;
				}
				else
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getRight(), bottom);
					posType2 = 0;
				}
			}
			else if (rectangle.withinYRange(top))
			{
				if (leftOfCenter != 0)
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(owner.getLeft(), top);
					posType2 = 3;
				}
				else
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(owner.getRight(), top);
					posType2 = 2;
				}
			}
			else
			{
				anchor2 = ClampToSegment(segment, point);
				posType2 = ((leftOfCenter != 0) ? 5 : 4);
			}
			int angleType2;
			if (leftOfCenter != 0)
			{
				angleType2 = 0;
			}
			else
			{
				angleType2 = 1;
			}
			return new RankedLabel(point, label, anchor2, posType2, angleType2);
		}

		/// <summary>
		/// Node label kind 0 samples inside the node's label area; any other kind samples the lines
		/// around the node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateNodeCandidates(TSNodeLabel label)
		{
			if (options.GetNodeLabelKind(label) == 0)
			{
				return CreateInteriorCandidates(label);
			}
			return CreateExteriorCandidates(label);
		}

		/// <summary>
		/// Narrows bounds to the edge or line a node label is anchored to, working on a new TSRect
		/// built from bounds. Side 2 shrinks it to its left edge and side 3 to its right edge; side
		/// 5 sets its width to zero. Mode 0 shrinks it to its top edge and mode 2 to its bottom
		/// edge; mode 1 sets its height to zero. Other values leave that axis as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSRect GetAnchorRect(TSNodeLabel label, TSConstRect bounds)
		{
			TSRect anchorRect = new TSRect(bounds);
			switch (((LabelStore)options).GetNodeLabelSide(label))
			{
			case 2:
				anchorRect.setRight(anchorRect.getLeft());
				break;
			case 3:
				anchorRect.setLeft(anchorRect.getRight());
				break;
			case 5:
				anchorRect.setWidth(0f);
				break;
			}
			switch (options.GetNodeLabelMode(label))
			{
			case 2:
				anchorRect.setTop(anchorRect.getBottom());
				break;
			case 0:
				anchorRect.setBottom(anchorRect.getTop());
				break;
			case 1:
				anchorRect.setHeight(0f);
				break;
			}
			return anchorRect;
		}

		/// <summary>
		/// Tells which way the path goes at the left end (smaller x) of a horizontal segment. It
		/// returns -1 if the neighbouring segment's far end lies below the segment's bottom, 1 if
		/// above, and 0 if level or there is no neighbour on that end. For a segment drawn left to
		/// right that neighbour is the incoming one; otherwise it is the outgoing one. RightTurn
		/// mirrors this for the right end. BottomTurn and TopTurn do the same for the lower and
		/// upper ends of vertical segments, comparing x.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int LeftTurn(TSPEdge edge)
		{
			TSDEdge ownerEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double bottom = (double)edge.getLocalBottom();
			double neighbourY = bottom;
			if (edge.getLocalSourceX() < edge.getLocalTargetX())
			{
				if (edge != (TSPEdge)ownerEdge.getSourceEdge())
				{
					neighbourY = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceY();
				}
			}
			else if (edge != (TSPEdge)ownerEdge.getTargetEdge())
			{
				neighbourY = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetY();
			}
			int result = 0;
			if (neighbourY < bottom)
			{
				result = -1;
			}
			else if (neighbourY > bottom)
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Allows a position above a horizontal segment unless side is 5 or 1. Side 2 refuses it
		/// when the path turns up at the left end but not at the right end, and side 3 refuses the
		/// mirror case. Example: side 2 with LeftTurn 1 and RightTurn 0 gives false. CanPlaceBelow,
		/// CanPlaceLeft and CanPlaceRight apply the same pattern with their own sides and turn
		/// directions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceAbove(TSPEdge edge, int side)
		{
			int allowed = 1;
			if (side == 5 || side == 1)
			{
				allowed = 0;
			}
			else if (side == 2)
			{
				allowed = ((RightTurn(edge) != 1 && LeftTurn(edge) == 1) ? 0 : 1);
			}
			else if (side == 3)
			{
				allowed = ((LeftTurn(edge) != 1 && RightTurn(edge) == 1) ? 0 : 1);
			}
			return allowed != 0;
		}

		/// <summary>
		/// Classifies a segment as horizontal (0), vertical (1), rising (2, x and y grow together)
		/// or falling (3). Equal x is tested first, so a zero-length segment counts as vertical.
		/// With Enabled off, diagonals snap to their dominant axis. Example: (0,0) to (3,10) is
		/// rising, but becomes vertical since 3 &lt; 10.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetOrientation(TSConstPoint from, TSConstPoint to)
		{
			int result;
			if (from.getX() == to.getX())
			{
				result = OrientationVertical;
			}
			else if (from.getY() == to.getY())
			{
				result = OrientationHorizontal;
			}
			else if ((from.getX() < to.getX() && from.getY() < to.getY()) || (to.getX() < from.getX() && to.getY() < from.getY()))
			{
				result = OrientationRising;
			}
			else
			{
				result = OrientationFalling;
			}
			if (!options.Enabled() && result != OrientationHorizontal && result != OrientationVertical)
			{
				if (Math.abs(from.getX() - to.getX()) < Math.abs(from.getY() - to.getY()))
				{
					result = OrientationVertical;
				}
				else
				{
					result = OrientationHorizontal;
				}
			}
			return result;
		}

		/// <summary>
		/// Projects point onto the line through start and end with the law of cosines, clamping to
		/// the ends. Example: start (0,0), end (10,0), point (4,3) gives (25 - 45 + 100) / 20 = 4,
		/// so the result is (4,0). A point projecting before start returns start, and one past end
		/// returns end. A zero-length segment returns start, avoiding a division by zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClosestPointOnSegment(TSConstPoint start, TSConstPoint end, TSConstPoint point)
		{
			if (start.getX() != end.getX() || start.getY() != end.getY())
			{
				double lengthSquared = (double)start.distanceSquared(end);
				double startDistanceSquared = (double)start.distanceSquared(point);
				double endDistanceSquared = (double)end.distanceSquared(point);
				double length = (double)Math.sqrt(lengthSquared);
				double projection = (double)((startDistanceSquared - endDistanceSquared + lengthSquared) / (2.0 * length));
				TSConstPoint result;
				if (projection < 0.0)
				{
					result = start;
				}
				else if (projection > length)
				{
					result = end;
				}
				else
				{
					TSConstPoint.NoOp();
					result = new TSConstPoint(start.getX() + (end.getX() - start.getX()) * projection / length, start.getY() + (end.getY() - start.getY()) * projection / length);
				}
				return result;
			}
			return start;
		}

		/// <summary>
		/// Moves point to the nearest point of rect, one axis at a time. A point already inside
		/// comes back as a new point with the same coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClampToRect(TSConstRect rect, TSConstPoint point)
		{
			double x = (double)point.getX();
			double y = (double)point.getY();
			if (x < rect.getLeft())
			{
				x = (double)rect.getLeft();
			}
			else if (x > rect.getRight())
			{
				x = (double)rect.getRight();
			}
			if (y < rect.getBottom())
			{
				y = (double)rect.getBottom();
			}
			else if (y > rect.getTop())
			{
				y = (double)rect.getTop();
			}
			return new TSConstPoint(x, y);
		}

		/// <summary>
		/// Returns count random points on the segment. When nearest candidates are on, it adds the
		/// point nearest the label's current center. It then adds both endpoints and the midpoint,
		/// which is what the capacity of count + 4 allows for. Each coordinate gets its own random
		/// draw. On the axis-aligned segments passed here, one of the two spans is zero, so each
		/// point lies on the segment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List SampleSegment(TSConstSegment segment, int count, TSLabel label)
		{
			TSArrayList samples = new TSArrayList(count + 4);
			for (int i = 0; i < count; i++)
			{
				double x = (double)(segment.getX1() + (segment.getX2() - segment.getX1()) * random.nextDouble());
				double y = (double)(segment.getY1() + (segment.getY2() - segment.getY1()) * random.nextDouble());
				((List)samples).@add(new LabelBox(x, y, label));
			}
			if (UseNearestCandidate())
			{
				TSConstPoint nearest = ClampToSegment(segment, label.getCenter());
				LabelBox.EnsureLoaded();
				((List)samples).@add(new LabelBox(nearest.getX(), nearest.getY(), label));
			}
			LabelBox.EnsureLoaded();
			((List)samples).@add(new LabelBox(segment.getX1(), segment.getY1(), label));
			LabelBox.EnsureLoaded();
			((List)samples).@add(new LabelBox(segment.getX2(), segment.getY2(), label));
			LabelBox.EnsureLoaded();
			((List)samples).@add(new LabelBox((segment.getX1() + segment.getX2()) / 2.0, (segment.getY1() + segment.getY2()) / 2.0, label));
			return samples;
		}

		/// <summary>
		/// Same as the other overload, plus one more candidate at the point of the segment nearest
		/// target.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List SampleSegment(TSConstSegment segment, int count, TSLabel label, TSConstPoint target)
		{
			List samples = SampleSegment(segment, count, label);
			TSConstPoint nearest = ClampToSegment(segment, target);
			LabelBox.EnsureLoaded();
			samples.@add(new LabelBox(nearest.getX(), nearest.getY(), label));
			return samples;
		}

		/// <summary>
		/// Clamps each coordinate into the segment's range, relying on X1 &lt;= X2 and Y1 &lt;= Y2,
		/// as every segment built in this class has. For such an axis-aligned segment the result is
		/// its nearest point. Example: segment (0,5)-(10,5) and point (12,1) give (10,5).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClampToSegment(TSConstSegment segment, TSConstPoint point)
		{
			double x = (double)point.getX();
			double y = (double)point.getY();
			if (x < segment.getX1())
			{
				x = (double)segment.getX1();
			}
			else if (x > segment.getX2())
			{
				x = (double)segment.getX2();
			}
			if (y < segment.getY1())
			{
				y = (double)segment.getY1();
			}
			else if (y > segment.getY2())
			{
				y = (double)segment.getY2();
			}
			return new TSConstPoint(x, y);
		}

		/// <summary>
		/// Clamps both endpoints into rect and rewrites segment in place. If a clamped endpoint no
		/// longer lies on the original segment, as when the segment misses rect, the segment
		/// collapses to the first clamped point and its length becomes zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClipSegment(TSSegment segment, TSConstRect rect)
		{
			double x1 = (double)segment.getX1();
			double y1 = (double)segment.getY1();
			double x2 = (double)segment.getX2();
			double y2 = (double)segment.getY2();
			if (x1 < rect.getLeft())
			{
				x1 = (double)rect.getLeft();
			}
			if (x2 < rect.getLeft())
			{
				x2 = (double)rect.getLeft();
			}
			if (x1 > rect.getRight())
			{
				x1 = (double)rect.getRight();
			}
			if (x2 > rect.getRight())
			{
				x2 = (double)rect.getRight();
			}
			if (y1 < rect.getBottom())
			{
				y1 = (double)rect.getBottom();
			}
			if (y2 < rect.getBottom())
			{
				y2 = (double)rect.getBottom();
			}
			if (y1 > rect.getTop())
			{
				y1 = (double)rect.getTop();
			}
			if (y2 > rect.getTop())
			{
				y2 = (double)rect.getTop();
			}
			if (!segment.contains(x1, y1) || !segment.contains(x2, y2))
			{
				x2 = x1;
				y2 = y1;
			}
			segment.setLine(x1, y1, x2, y2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsBottomRight(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 2 && side != 5 && side != 0 && side != 2) : CanPlaceRight(edge, side)) : CanPlaceBelow(edge, side)) ? true : false;
		}

		/// <summary>
		/// Splits the edge's labels by kind: 0 at the source, 2 at the target, 1 at the center, and
		/// the rest free. It places end candidates, then samples each group over its own slice of
		/// the edge length. Without center labels, the length is shared in proportion to group
		/// sizes. Example: length 120 with one source, one free and one target label gives slices
		/// 0..40, 40..80 and 80..120. Verbose skips sampling the source and target slices.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DistributeEdgeLabels(TSDEdge edge, List labels)
		{
			NodeList sourceLabels = new NodeList();
			NodeList targetLabels = new NodeList();
			NodeList centerLabels = new NodeList();
			NodeList freeLabels = new NodeList();
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				int labelKind = options.GetEdgeLabelKind(label);
				if (labelKind == 0)
				{
					((List)sourceLabels).@add(label);
				}
				else if (labelKind == 2)
				{
					((List)targetLabels).@add(label);
				}
				else if (labelKind == 1)
				{
					((List)centerLabels).@add(label);
				}
				else
				{
					((List)freeLabels).@add(label);
				}
			}
			PlaceAtEdgeEnd(edge, sourceLabels, false);
			PlaceAtEdgeEnd(edge, targetLabels, true);
			if (((List)centerLabels).isEmpty())
			{
				double length = (double)edge.length();
				double sourceShare = (double)(length / labels.size() * ((List)sourceLabels).size());
				double targetShare = (double)(length / labels.size() * ((List)targetLabels).size());
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, sourceLabels, 0f, sourceShare, PlaceBefore);
				}
				SampleEdgeRange(edge, freeLabels, sourceShare, length - targetShare, PlaceCentered);
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, targetLabels, length - targetShare, length, PlaceAfter);
				}
			}
			else
			{
				// Each free label joins whichever end currently has fewer labels, with ties going
				// to the target end. Each half of the edge is then shared among its labels.
				// Example: length 100 with one source, two center and one free label sends the
				// free label to the target side. Both half counts are 2, so the source slice is
				// 0..25, the center slice 25..75 and the target-side slice 75..100.
				TSArrayList sourceSideLabels = new TSArrayList();
				NodeList targetSideLabels = new NodeList();
				iterator = ((List)freeLabels).iterator();
				while (iterator.hasNext())
				{
					TSEdgeLabel freeLabel = (TSEdgeLabel)iterator.next();
					if (((List)sourceLabels).size() + ((List)sourceSideLabels).size() < ((List)targetLabels).size() + ((List)targetSideLabels).size())
					{
						((List)sourceSideLabels).@add(freeLabel);
					}
					else
					{
						((List)targetSideLabels).@add(freeLabel);
					}
				}
				// Half of the center labels count toward the source half. targetHalfCount is what is left,
				// and it is never zero here, since centerLabels is not empty in this branch.
				int sourceHalfCount = ((List)sourceLabels).size() + ((List)sourceSideLabels).size() + ((List)centerLabels).size() / 2;
				int targetHalfCount = labels.size() - sourceHalfCount;
				double length = (double)edge.length();
				double sourceShare = 0f;
				double sourceSideShare = 0f;
				// sourceHalfCount is zero when there are no source or source-side labels and only
				// one center label; the shares then stay 0 rather than dividing by zero.
				if (sourceHalfCount != 0)
				{
					sourceShare = length / 2.0 / sourceHalfCount * ((List)sourceLabels).size();
					sourceSideShare = length / 2.0 / sourceHalfCount * ((List)sourceSideLabels).size();
				}
				double targetShare = length / 2.0 / targetHalfCount * ((List)targetLabels).size();
				double targetSideShare = length / 2.0 / targetHalfCount * ((List)targetSideLabels).size();
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, sourceLabels, 0f, sourceShare, PlaceBefore);
				}
				SampleEdgeRange(edge, sourceSideLabels, sourceShare, sourceShare + sourceSideShare, PlaceBefore);
				SampleEdgeRange(edge, centerLabels, sourceShare + sourceSideShare, length - targetShare - targetSideShare, PlaceCentered);
				SampleEdgeRange(edge, targetSideLabels, length - targetShare - targetSideShare, length - targetShare, PlaceAfter);
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, targetLabels, length - targetShare, length, PlaceAfter);
				}
			}
			// Free and center labels also get candidates at the midpoint of each path segment.
			// Each label uses a fresh cursor because a cursor that already reached the end cannot
			// go back.
			NodeList spreadLabels = new NodeList();
			((List)spreadLabels).addAll((Collection)freeLabels);
			((List)spreadLabels).addAll((Collection)centerLabels);
			Iterator spreadIterator = ((List)spreadLabels).iterator();
			while (spreadIterator.hasNext())
			{
				TSEdgeLabel spreadLabel = (TSEdgeLabel)spreadIterator.next();
				double travelled = 0f;
				LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
				Iterator pathIterator = edge.pathIterator();
				while (pathIterator.hasNext())
				{
					TSPEdge pathEdge = (TSPEdge)pathIterator.next();
					cursor.EdgeAt(travelled + (double)pathEdge.length() / 2.0);
					AddCandidatesAt(spreadLabel, cursor, travelled + (double)pathEdge.length() / 2.0);
					travelled += (double)pathEdge.length();
				}
			}
		}

		/// <summary>
		/// Label width plus margin on both sides; like PaddedHeight, it depends on ComputeMargin
		/// having run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double PaddedWidth(TSLabel label)
		{
			return (double)(label.getWidth() + 2.0 * margin);
		}

		/// <summary>
		/// Samples a node label inside the node's label area. It makes eight random points in the
		/// area. Unless side is 4, two points go on a vertical line: the area's center x, or its
		/// left or right edge for side 2 or 3. Unless mode is 3, two points go on a horizontal
		/// line: the center y, or the top or bottom for mode 0 or 2. When both constrain, the
		/// anchor rectangle's lower-left corner is added too.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateInteriorCandidates(TSNodeLabel label)
		{
			List candidates = new NodeList();
			TSConstRect labelRect = NodeLabelBounds.GetLabelRect(label);
			TSRect rectangle = GetAnchorRect(label, labelRect);
			for (int i = 0; i < InteriorSamples; i++)
			{
				double x = (double)(labelRect.getLeft() + labelRect.getWidth() * random.nextDouble());
				double y = (double)(labelRect.getBottom() + labelRect.getHeight() * random.nextDouble());
				((List)candidates).@add(new LabelBox(x, y, label));
			}
			int side = ((LabelStore)options).GetNodeLabelSide(label);
			int mode = options.GetNodeLabelMode(label);
			if (side != 4)
			{
				for (int j = 0; j < SideSamples; j++)
				{
					double x = (double)labelRect.getCenterX();
					double y = (double)(labelRect.getBottom() + labelRect.getHeight() * random.nextDouble());
					switch (side)
					{
					case 2:
						x = (double)labelRect.getLeft();
						break;
					case 3:
						x = (double)labelRect.getRight();
						break;
					}
					((List)candidates).@add(new LabelBox(x, y, label));
				}
			}
			if (mode != 3)
			{
				for (int j = 0; j < SideSamples; j++)
				{
					double x = (double)(labelRect.getLeft() + labelRect.getWidth() * random.nextDouble());
					double y = (double)labelRect.getCenterY();
					switch (mode)
					{
					case 0:
						y = (double)labelRect.getTop();
						break;
					case 2:
						y = (double)labelRect.getBottom();
						break;
					}
					((List)candidates).@add(new LabelBox(x, y, label));
				}
			}
			if (side != 4 && mode != 3)
			{
				double x = (double)rectangle.getLeft();
				double y = (double)rectangle.getBottom();
				((List)candidates).@add(new LabelBox(x, y, label));
			}
			// The nearest candidate is the label's current center clamped into the anchor
			// rectangle, not into the whole label area.
			if (UseNearestCandidate())
			{
				TSConstPoint nearest = ClampToRect(rectangle, label.getCenter());
				((List)candidates).@add(new LabelBox(nearest, label));
			}
			return candidates;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RightTurn(TSPEdge edge)
		{
			TSDEdge ownerEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double bottom = (double)edge.getLocalBottom();
			double neighbourY = bottom;
			if (edge.getLocalSourceX() < edge.getLocalTargetX())
			{
				if (edge != (TSPEdge)ownerEdge.getTargetEdge())
				{
					neighbourY = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetY();
				}
			}
			else if (edge != (TSPEdge)ownerEdge.getSourceEdge())
			{
				neighbourY = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceY();
			}
			int result = 0;
			if (neighbourY < bottom)
			{
				result = -1;
			}
			else if (neighbourY > bottom)
			{
				result = 1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceBelow(TSPEdge edge, int side)
		{
			int allowed = 1;
			if (side == 5 || side == 0)
			{
				allowed = 0;
			}
			else if (side == 2)
			{
				allowed = ((RightTurn(edge) != -1 && LeftTurn(edge) == -1) ? 0 : 1);
			}
			else if (side == 3)
			{
				allowed = ((LeftTurn(edge) != -1 && RightTurn(edge) == -1) ? 0 : 1);
			}
			return allowed != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsBottomLeft(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 3 && side != 5 && side != 0 && side != 3) : CanPlaceLeft(edge, side)) : CanPlaceBelow(edge, side)) ? true : false;
		}

		/// <summary>
		/// Samples a node label on the lines around the node returned by GetExteriorSegments. The
		/// samples per line are NodeSampleBudget over the node label count, split across the lines,
		/// plus 2, capped at 10. Example: 100 node labels and 4 lines give 20, then 5, then 7
		/// random samples per line. With 10 labels it is 200, then 50, capped to 10. Each line also
		/// gets its two endpoints, its midpoint and, when enabled, the point nearest the label.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateExteriorCandidates(TSNodeLabel label)
		{
			NodeList candidates = new NodeList();
			List segments = GetExteriorSegments(label);
			int budget = NodeSampleBudget;
			int labelCount = nodeLabelCount;
			int perLabel;
			if (labelCount == -1)
			{
				perLabel = -budget;
			}
			else
			{
				perLabel = budget / labelCount;
			}
			int labelBudget = perLabel;
			int minimumPerSegment = MinSegmentSamples;
			int budgetToShare = labelBudget;
			int size = segments.size();
			int perSegment;
			if (size == -1)
			{
				perSegment = -budgetToShare;
			}
			else
			{
				perSegment = budgetToShare / size;
			}
			int samplesPerSegment = Math.min(minimumPerSegment + perSegment, MaxSegmentSamples);
			Iterator iterator = segments.iterator();
			while (iterator.hasNext())
			{
				TSConstSegment segment = (TSConstSegment)iterator.next();
				for (int i = 0; i < samplesPerSegment; i++)
				{
					double x = (double)(segment.getX1() + (segment.getX2() - segment.getX1()) * random.nextDouble());
					double y = (double)(segment.getY1() + (segment.getY2() - segment.getY1()) * random.nextDouble());
					((List)candidates).@add(CreateNodeSideCandidate(label, segment, new TSConstPoint(x, y)));
				}
				if (UseNearestCandidate())
				{
					TSConstPoint nearest = ClampToSegment(segment, label.getCenter());
					((List)candidates).@add(CreateNodeSideCandidate(label, segment, nearest));
				}
				TSConstPoint.NoOp();
				((List)candidates).@add(CreateNodeSideCandidate(label, segment, new TSConstPoint(segment.getX1(), segment.getY1())));
				TSConstPoint.NoOp();
				((List)candidates).@add(CreateNodeSideCandidate(label, segment, new TSConstPoint(segment.getX2(), segment.getY2())));
				TSConstPoint.NoOp();
				((List)candidates).@add(CreateNodeSideCandidate(label, segment, new TSConstPoint((segment.getX1() + segment.getX2()) / 2.0, (segment.getY1() + segment.getY2()) / 2.0)));
			}
			return candidates;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int BottomTurn(TSPEdge edge)
		{
			TSDEdge ownerEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double left = (double)edge.getLocalLeft();
			double neighbourX = left;
			if (edge.getLocalSourceY() < edge.getLocalTargetY())
			{
				if (edge != (TSPEdge)ownerEdge.getSourceEdge())
				{
					neighbourX = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceX();
				}
			}
			else if (edge != (TSPEdge)ownerEdge.getTargetEdge())
			{
				neighbourX = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetX();
			}
			if (neighbourX < left)
			{
				return -1;
			}
			if (neighbourX > left)
			{
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceLeft(TSPEdge edge, int side)
		{
			int allowed = 1;
			if (side == 5 || side == 3)
			{
				allowed = 0;
			}
			else if (side == 0)
			{
				allowed = ((this.BottomTurn(edge) != -1 && this.TopTurn(edge) == -1) ? 0 : 1);
			}
			else if (side == 1)
			{
				allowed = ((this.TopTurn(edge) != -1 && this.BottomTurn(edge) == -1) ? 0 : 1);
			}
			return allowed != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTopLeft(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 2 && side != 5 && side != 1 && side != 3) : this.CanPlaceLeft(edge, side)) : CanPlaceAbove(edge, side)) ? true : false;
		}

		/// <summary>
		/// Returns lines offset outward from the node by half the padded label size, each stretched
		/// past the corners by the same amount, so a label centered on one just touches the node.
		/// With Enabled all four are returned. Otherwise side 2 keeps the left line, 3 the right, 1
		/// the bottom and 0 the top. Side 4 picks by mode: for example, mode 4 keeps only the left
		/// line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetExteriorSegments(TSNodeLabel label)
		{
			List segments = new NodeList();
			TSDNode node = (TSDNode)label.getOwner();
			int side = ((LabelStore)options).GetNodeLabelSide(label);
			int mode = options.GetNodeLabelMode(label);
			if (options.Enabled() || side == 2 || (side == 4 && mode != 2 && mode != 0 && mode != 5))
			{
				((List)segments).@add(new TSConstSegment(node.getLeft() - (double)(PaddedWidth(label) / 2.0), node.getBottom() - (double)(PaddedHeight(label) / 2.0), node.getLeft() - (double)(PaddedWidth(label) / 2.0), node.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || side == 3 || (side == 4 && mode != 2 && mode != 0 && mode != 4))
			{
				((List)segments).@add(new TSConstSegment(node.getRight() + (double)(PaddedWidth(label) / 2.0), node.getBottom() - (double)(PaddedHeight(label) / 2.0), node.getRight() + (double)(PaddedWidth(label) / 2.0), node.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || side == 1 || (side == 4 && mode != 4 && mode != 5 && mode != 0))
			{
				((List)segments).@add(new TSConstSegment(node.getLeft() - (double)(PaddedWidth(label) / 2.0), node.getBottom() - (double)(PaddedHeight(label) / 2.0), node.getRight() + (double)(PaddedWidth(label) / 2.0), node.getBottom() - (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || side == 0 || (side == 4 && mode != 4 && mode != 5 && mode != 2))
			{
				((List)segments).@add(new TSConstSegment(node.getLeft() - (double)(PaddedWidth(label) / 2.0), node.getTop() + (double)(PaddedHeight(label) / 2.0), node.getRight() + (double)(PaddedWidth(label) / 2.0), node.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			return segments;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int TopTurn(TSPEdge edge)
		{
			TSDEdge ownerEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double left = (double)edge.getLocalLeft();
			double neighbourX = left;
			if (edge.getLocalSourceY() < edge.getLocalTargetY())
			{
				if (edge != (TSPEdge)ownerEdge.getTargetEdge())
				{
					neighbourX = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetX();
				}
			}
			else if (edge != (TSPEdge)ownerEdge.getSourceEdge())
			{
				neighbourX = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceX();
			}
			if (neighbourX < left)
			{
				return -1;
			}
			if (neighbourX > left)
			{
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceRight(TSPEdge edge, int side)
		{
			int allowed = 1;
			if (side == 5 || side == 2)
			{
				allowed = 0;
			}
			else if (side == 0)
			{
				allowed = ((this.BottomTurn(edge) != 1 && this.TopTurn(edge) == 1) ? 0 : 1);
			}
			else if (side == 1)
			{
				allowed = ((this.TopTurn(edge) != 1 && this.BottomTurn(edge) == 1) ? 0 : 1);
			}
			return allowed != 0;
		}

		/// <summary>
		/// Vertical segments defer to CanPlaceRight. Other orientations need Enabled and a side
		/// other than 5, plus either side 4 or a horizontal segment with side other than 0 and 1.
		/// With Enabled off, only vertical segments can get a right position here. AllowsLeft
		/// mirrors this with CanPlaceLeft.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsRight(int orientation, int side, TSPEdge edge)
		{
			if (orientation == 1)
			{
				return CanPlaceRight(edge, side);
			}
			return side != 5 && (side == 4 || (orientation == 0 && side != 1 && side != 0)) && options.Enabled();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsLeft(int orientation, int side, TSPEdge edge)
		{
			if (orientation == 1)
			{
				return CanPlaceLeft(edge, side);
			}
			return side != 5 && (side == 4 || (orientation == 0 && side != 1 && side != 0)) && options.Enabled();
		}

		/// <summary>
		/// Builds edge candidates one edge at a time, in the order each edge was first met. All
		/// labels sharing an edge are sampled together and split its length between them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateAllEdgeCandidates()
		{
			GroupEdgeLabels();
			Iterator iterator = labeledEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge edge = (TSDEdge)iterator.next();
				List edgeLabels = (List)labelsByEdge.@get(edge);
				CreateEdgeCandidates(edge, edgeLabels);
			}
		}

		/// <summary>
		/// Horizontal segments defer to CanPlaceAbove. Other orientations need Enabled and a side
		/// other than 5, plus either side 4 or a vertical segment with side other than 2 and 3.
		/// AllowsBottom mirrors this with CanPlaceBelow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTop(int orientation, int side, TSPEdge edge)
		{
			if (orientation == 0)
			{
				return CanPlaceAbove(edge, side);
			}
			return side != 5 && (side == 4 || (orientation == 1 && side != 2 && side != 3)) && options.Enabled();
		}

		/// <summary>
		/// Rebuilds labeledEdges and labelsByEdge from the option items, skipping non-edge labels.
		/// An edge is added to labeledEdges only when its list is first created, so it appears
		/// once, and labels keep their item order within the list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GroupEdgeLabels()
		{
			labeledEdges = new NodeList();
			labelsByEdge = new TSHashMap();
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				if (!(label is TSEdgeLabel))
				{
					continue;
				}
				TSEdgeLabel edgeLabel = (TSEdgeLabel)label;
				TSDEdge edge = (TSDEdge)edgeLabel.getOwner();
				List edgeLabels = (List)labelsByEdge.@get(edge);
				if (edgeLabels == null)
				{
					labeledEdges.@add(edge);
					edgeLabels = new NodeList();
					labelsByEdge.put(edge, edgeLabels);
				}
				edgeLabels.@add(edgeLabel);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsBottom(int orientation, int side, TSPEdge edge)
		{
			if (orientation == 0)
			{
				return CanPlaceBelow(edge, side);
			}
			return side != 5 && (side == 4 || (orientation == 1 && side != 2 && side != 3)) && options.Enabled();
		}

		/// <summary>
		/// The counts divide the sample budgets in SampleEdgeRange and CreateExteriorCandidates, so
		/// this must run before any sampling.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountLabels()
		{
			edgeLabelCount = 0;
			nodeLabelCount = 0;
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				if (label is TSEdgeLabel)
				{
					edgeLabelCount++;
				}
				else if (label is TSNodeLabel)
				{
					nodeLabelCount++;
				}
			}
		}

		/// <summary>
		/// Decides whether samplers add a candidate nearest the label's current position.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool UseNearestCandidate()
		{
			return options.IsEnabled();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeMargin()
		{
			List labels = options.Items();
			double perimeterSum = 0f;
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				perimeterSum += label.getWidth() + label.getHeight();
			}
			double meanHalfPerimeter = (double)(perimeterSum / (2 * labels.size()));
			// The margin is the mean of each label's half-perimeter (width plus height over two)
			// times MarginFactor, capped at 4. Example: labels 40x16 and 20x8 give (56 + 28) / 4 =
			// 21, and 21 * 0.105 is about 2.2. An empty label labels divides zero by zero here,
			// which gives NaN.
			margin = Math.min(meanHalfPerimeter * MarginFactor, 4.0);
		}

		/// <summary>
		/// Shifts each candidate box the least amount that moves it inside its label's bounds, one
		/// axis at a time; labels with no bounds are left alone. Example: bounds 0..100 on x and a
		/// box spanning 90..110 give dx = -10. If a box is wider than the bounds, the left or
		/// bottom edge is the one aligned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeepWithinBounds()
		{
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				TSConstRect bounds = options.GetLabelBounds(label);
				if (bounds == null)
				{
					continue;
				}
				Iterator boxIterator = candidateCache.Get(label).iterator();
				while (boxIterator.hasNext())
				{
					LabelBox box = (LabelBox)boxIterator.next();
					double dx = 0f;
					double dy = 0f;
					if (box.getLeft() < bounds.getLeft())
					{
						dx = (double)(bounds.getLeft() - box.getLeft());
					}
					else if (box.getRight() > bounds.getRight())
					{
						dx = (double)(bounds.getRight() - box.getRight());
					}
					if (box.getBottom() < bounds.getBottom())
					{
						dy = (double)(bounds.getBottom() - box.getBottom());
					}
					else if (box.getTop() > bounds.getTop())
					{
						dy = (double)(bounds.getTop() - box.getTop());
					}
					box.moveBy(dx, dy);
				}
			}
		}

		/// <summary>
		/// Order matters here. The margin comes first because every padded size uses it, and the
		/// counts come before the budgets that divide by them. Edge labels are done first, then
		/// connector and node labels, and the bounds shift runs last over all finished lists. The
		/// random source is reseeded with 0 on each run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			options = (LayoutOptions5)GetInput();
			candidateCache = new LabelListCache();
			random = new Random(0L);
			ComputeMargin();
			CountLabels();
			CreateAllEdgeCandidates();
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (item is TSConnectorLabel)
				{
					// The connector test comes before the node test, so any item passing both is
					// handled as a connector label.
					candidateCache.Put((TSLabel)(TSConnectorLabel)item, CreateConnectorCandidates((TSConnectorLabel)item));
				}
				else if (item is TSNodeLabel)
				{
					candidateCache.Put((TSLabel)(TSNodeLabel)item, CreateNodeCandidates((TSNodeLabel)item));
				}
			}
			KeepWithinBounds();
			SetOutput((GraphObjectBase)candidateCache);
		}

		/// <summary>
		/// Seeded with 0 in Run, so positions repeat across runs. The order of calls that draw from
		/// it decides which values each sampler gets.
		/// </summary>
		private Random random;

		/// <summary>
		/// Set by CountLabels; divides NodeSampleBudget in CreateExteriorCandidates.
		/// </summary>
		private int nodeLabelCount;

		/// <summary>
		/// Set by CountLabels; divides EdgeSampleBudget in SampleEdgeRange.
		/// </summary>
		private int edgeLabelCount;

		/// <summary>
		/// Edges carrying at least one label, in first-seen order, filled by GroupEdgeLabels.
		/// </summary>
		private List labeledEdges;

		/// <summary>
		/// Maps each labeled edge to the list of its edge labels.
		/// </summary>
		private Map labelsByEdge;

		/// <summary>
		/// Input read in Run; it supplies the items and every per-label kind, side and mode.
		/// </summary>
		private LayoutOptions5 options;

		/// <summary>
		/// Per-label candidate lists, which are the step's output. CreateEdgeCandidates first gives
		/// each edge label an empty list.
		/// </summary>
		private LabelListCache candidateCache;

		/// <summary>
		/// Padding added on each side of a label's width and height; ComputeMargin caps it at 4.
		/// </summary>
		private double margin;

		/// <summary>
		/// Codes returned by GetOrientation. The Allows tests compare orientation with the literals
		/// 0 to 3, which are these same values.
		/// </summary>
		private const int OrientationHorizontal = 0;

		private const int OrientationVertical = 1;

		private const int OrientationRising = 2;

		private const int OrientationFalling = 3;

		/// <summary>
		/// Lower bound added to each exterior line's share of random samples.
		/// </summary>
		private const int MinSegmentSamples = 2;

		/// <summary>
		/// Upper bound on random samples per exterior line.
		/// </summary>
		private const int MaxSegmentSamples = 10;

		/// <summary>
		/// Random samples on each constrained line in CreateInteriorCandidates.
		/// </summary>
		private const int SideSamples = 2;

		/// <summary>
		/// Random samples drawn anywhere in a node label's area.
		/// </summary>
		private const int InteriorSamples = 8;

		/// <summary>
		/// Total random samples shared among all node labels.
		/// </summary>
		private const int NodeSampleBudget = 2000;

		/// <summary>
		/// Cap on samples per label in SampleEdgeRange.
		/// </summary>
		private const int MaxEdgeSamplesPerLabel = 10;

		/// <summary>
		/// Total samples shared among all edge labels.
		/// </summary>
		private const int EdgeSampleBudget = 2000;

		/// <summary>
		/// Multiplies the mean label half-perimeter in ComputeMargin.
		/// </summary>
		private const double MarginFactor = 0.10526315789473684;

		/// <summary>
		/// Start modes for SampleEdgeRange: the first sample lands one, one and a half, or two
		/// steps past start.
		/// </summary>
		private const int PlaceBefore = -1;

		private const int PlaceCentered = 0;

		private const int PlaceAfter = 1;

		/// <summary>
		/// Walks the segments of one edge's path from its source. It keeps the previous, current
		/// and next segment with their end points and lengths, plus the path distance where the
		/// current segment starts. It can only move toward the target.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		[SourceFile("ek.java")]
		internal class PathCursor : Object
		{
			internal TSDEdge Owner;

			/// <summary>
			/// Whole path length, read once from the edge.
			/// </summary>
			internal double TotalLength;

			/// <summary>
			/// The segment the cursor is on; SourcePoint, TargetPoint and SegmentLength describe
			/// it.
			/// </summary>
			internal TSPEdge CurrentEdge;

			internal TSPEdge NextEdge;

			internal TSPEdge PreviousEdge;

			internal double SegmentLength;

			internal double PreviousSegmentLength;

			internal double NextSegmentLength;

			/// <summary>
			/// Path distance from the edge's source to the start of CurrentEdge. Adding an offset
			/// within the segment gives a distance along the whole edge.
			/// </summary>
			internal double StartOffset;

			/// <summary>
			/// Source point of the previous segment, used by DistanceAlong to project backwards.
			/// </summary>
			internal TSConstPoint PreviousPoint;

			/// <summary>
			/// Target point of the next segment, used by DistanceAlong to project past the current
			/// end.
			/// </summary>
			internal TSConstPoint NextPoint;

			internal TSConstPoint SourcePoint;

			internal TSConstPoint TargetPoint;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal LabelPlacer Placer;

			/// <summary>
			/// Starts on the edge's first segment. Zero-length segments at the start are stepped
			/// over while a later one exists, so PointAt can interpolate. If every segment has zero
			/// length, the cursor ends on the last one.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PathCursor(LabelPlacer placer, TSDEdge edge)
			{
				Placer = placer;
				Owner = edge;
				TotalLength = (double)edge.length();
				PreviousEdge = null;
				CurrentEdge = edge.getSourceEdge();
				NextEdge = FollowingEdge(CurrentEdge);
				PreviousPoint = null;
				SourcePoint = CurrentEdge.getSourcePoint();
				TargetPoint = CurrentEdge.getTargetPoint();
				SegmentLength = (double)SourcePoint.distance(TargetPoint);
				if (NextEdge != null)
				{
					NextPoint = NextEdge.getTargetPoint();
					NextSegmentLength = (double)TargetPoint.distance(NextPoint);
				}
				StartOffset = 0f;
				while (NextEdge != null && SegmentLength == 0f)
				{
					Advance();
				}
			}

			/// <summary>
			/// Advances until distance lies within the current segment or the last segment is
			/// reached. A distance exactly at a segment's end stays on that segment. It never moves
			/// back, so distances must come in non-decreasing order.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TSPEdge EdgeAt(double distance)
			{
				while (NextEdge != null && (double)distance > StartOffset + (double)SegmentLength)
				{
					Advance();
				}
				return CurrentEdge;
			}

			/// <summary>
			/// Maps a point to a distance along the whole path by projecting it onto the current
			/// segment. Projections before the start are tried on the previous segment and come out
			/// negative. Projections past the end are tried on the next segment. Example:
			/// StartOffset 50, segment length 30, a point projecting to 40 and 5 along the next
			/// segment gives 50 + 30 + 5 = 85. The length checks guard ProjectedDistance against
			/// dividing by zero.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public double DistanceAlong(TSConstPoint point)
			{
				double offset;
				if ((double)SegmentLength > 0.0)
				{
					offset = (double)ProjectedDistance(SourcePoint, TargetPoint, point);
				}
				else
				{
					offset = 0f;
				}
				double neighbourOffset;
				if (offset < 0.0)
				{
					if (PreviousEdge != null && PreviousSegmentLength != 0.0)
					{
						neighbourOffset = (double)ProjectedDistance(SourcePoint, PreviousPoint, point);
						if (neighbourOffset < 0.0)
						{
							offset = 0f;
						}
						else
						{
							offset = 0f - neighbourOffset;
						}
					}
					else
					{
						offset = 0f;
					}
				}
				else if (offset > (double)SegmentLength)
				{
					if (NextEdge != null && NextSegmentLength != 0.0)
					{
						neighbourOffset = (double)ProjectedDistance(TargetPoint, NextPoint, point);
						if (neighbourOffset < 0.0)
						{
							offset = (double)SegmentLength;
						}
						else
						{
							offset = (double)(SegmentLength + neighbourOffset);
						}
					}
					else
					{
						offset = (double)SegmentLength;
					}
				}
				return StartOffset + offset;
			}

			public TSPEdge GetCurrentEdge()
			{
				return CurrentEdge;
			}

			/// <summary>
			/// Interpolates linearly on the current segment. Example: StartOffset 50 and segment
			/// (0,0)-(30,0) give fraction 0.4 at distance 62, so the result is (12,0). A distance
			/// outside the segment extrapolates along its line. A zero-length segment returns its
			/// source point.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TSConstPoint PointAt(double distance)
			{
				if ((double)SegmentLength > 0.0)
				{
					double fraction = (double)(((double)distance - (double)StartOffset) / (double)SegmentLength);
					TSPoint.RunStaticInit();
					return new TSPoint(SourcePoint.getX() + (TargetPoint.getX() - SourcePoint.getX()) * fraction, SourcePoint.getY() + (TargetPoint.getY() - SourcePoint.getY()) * fraction);
				}
				return SourcePoint;
			}

			public TSConstPoint GetSourcePoint()
			{
				return SourcePoint;
			}

			public TSConstPoint GetTargetPoint()
			{
				return TargetPoint;
			}

			/// <summary>
			/// Returns the segment leaving this one's target node, or null once the edge's last
			/// segment is reached.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private TSPEdge FollowingEdge(TSPEdge edge)
			{
				TSPEdge result = null;
				if (edge != (TSPEdge)Owner.getTargetEdge())
				{
					result = (TSPEdge)((TSPNode)edge.getTargetNode()).getOutEdge();
				}
				return result;
			}

			/// <summary>
			/// Signed distance from start to point's projection onto the line start-end, using the
			/// law of cosines. Callers must pass distinct start and end points, because length is
			/// the divisor.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private double ProjectedDistance(TSConstPoint start, TSConstPoint end, TSConstPoint point)
			{
				double lengthSquared = (double)start.distanceSquared(end);
				double startDistanceSquared = (double)start.distanceSquared(point);
				double endDistanceSquared = (double)end.distanceSquared(point);
				double length = (double)Math.sqrt(lengthSquared);
				return (startDistanceSquared - endDistanceSquared + lengthSquared) / (2.0 * length);
			}

			/// <summary>
			/// Shifts the window one segment toward the target and adds the old segment's length to
			/// StartOffset. The next-point data is refreshed only while a following segment exists.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void Advance()
			{
				PreviousEdge = CurrentEdge;
				CurrentEdge = NextEdge;
				NextEdge = FollowingEdge(CurrentEdge);
				StartOffset += (double)SegmentLength;
				PreviousSegmentLength = (double)SegmentLength;
				SegmentLength = (double)NextSegmentLength;
				PreviousPoint = SourcePoint;
				SourcePoint = TargetPoint;
				TargetPoint = NextPoint;
				if (NextEdge != null)
				{
					NextPoint = NextEdge.getTargetPoint();
					NextSegmentLength = (double)TargetPoint.distance(NextPoint);
				}
			}

			public TSDEdge GetOwner()
			{
				return Owner;
			}
		}
	}
}
