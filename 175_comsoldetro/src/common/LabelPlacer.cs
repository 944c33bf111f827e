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
	[SourceFile("ek.java")]
	internal class LabelPlacer : GraphBoundElement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LabelPlacer()
		{
			global::System.GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTopRight(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 3 && side != 5 && side != 1 && side != 2) : CanPlaceRight(edge, side)) : CanPlaceAbove(edge, side)) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateConnectorCandidates(TSConnectorLabel label)
		{
			TSConnector tSConnector = (TSConnector)label.getOwner();
			TSDNode tSDNode = (TSDNode)tSConnector.getOwner();
			List list = new NodeList();
			int labelRotation = options.GetConnectorLabelKind(label);
			int num = ((LabelStore)options).GetConnectorLabelSide(label);
			if (num == 0)
			{
				((List)list).addAll(CreateCandidatesAroundConnector(label, 1.0));
			}
			else
			{
				if (num == 1)
				{
					TSConstRect bounds = tSDNode.getBounds();
					// If the connector reaches outside its node, its own bounds are used, so
					// candidates still surround it.
					if (bounds.getRight() < tSConnector.getRight() || bounds.getLeft() > tSConnector.getLeft() || bounds.getTop() < tSConnector.getTop() || bounds.getBottom() > tSConnector.getBottom())
					{
						bounds = tSConnector.getBounds();
					}
					((List)list).addAll(CreateCandidatesAlongRect(label, bounds));
				}
				else if (num == 2)
				{
					if (labelRotation == 4)
					{
						LabelBox.EnsureLoaded();
						((List)list).@add(new LabelBox(tSConnector.getCenterX(), tSConnector.getCenterY(), label));
						((List)list).addAll(CreateCandidatesAroundConnector(label, 4.0));
					}
					else
					{
						((List)list).addAll(CreateCandidatesAlongRect(label, tSConnector.getBounds()));
					}
				}
			}
			return (List)list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateCandidatesAroundConnector(TSConnectorLabel label, double divisor)
		{
			TSConnector tSConnector = (TSConnector)label.getOwner();
			TSDNode tSDNode = (TSDNode)tSConnector.getOwner();
			List list = new NodeList();
			double num = tSConnector.getCenterX();
			double num2 = tSConnector.getCenterY();
			double num3 = (double)((tSConnector.getWidth() + PaddedWidth(label)) / 2.0);
			double num4 = (double)((tSConnector.getHeight() + PaddedHeight(label)) / 2.0);
			// The divisor pulls the sample ring inward: 1 puts it just outside the connector, and
			// 4 puts it a quarter of that distance from the center.
			num3 /= divisor;
			num4 /= divisor;
			TSConstRect tSConstRect = tSDNode.getBounds();
			TSConstSegment tSConstSegment = new TSConstSegment(num - num3, num2 - num4, num + num3, num2 - num4);
			((List)list).addAll(SampleSegment((TSConstSegment)tSConstSegment, 2, (TSLabel)label));
			TSConstSegment tSConstSegment2 = new TSConstSegment(num - num3, num2 + num4, num + num3, num2 + num4);
			((List)list).addAll(SampleSegment((TSConstSegment)tSConstSegment2, 2, (TSLabel)label));
			TSConstSegment tSConstSegment3 = new TSConstSegment(num - num3, num2 - num4, num - num3, num2 + num4);
			((List)list).addAll(SampleSegment((TSConstSegment)tSConstSegment3, 2, (TSLabel)label));
			TSConstSegment tSConstSegment4 = new TSConstSegment(num + num3, num2 - num4, num + num3, num2 + num4);
			((List)list).addAll(SampleSegment((TSConstSegment)tSConstSegment4, 2, (TSLabel)label));
			Iterator iterator = ((List)list).iterator();
			while (iterator.hasNext())
			{
				LabelBox box = (LabelBox)iterator.next();
				// Candidates must keep their whole box inside the node. If none fit, the connector
				// center is used as the only candidate.
				if (!tSConstRect.contains(box.getBounds()))
				{
					iterator.@remove();
				}
			}
			if (((List)list).isEmpty())
			{
				((List)list).@add(new LabelBox(num, num2, label));
			}
			return (List)list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateCandidatesAlongRect(TSConnectorLabel label, TSConstRect rect)
		{
			TSConnector tSConnector = (TSConnector)label.getOwner();
			List list = new NodeList();
			TSConstPoint center = tSConnector.getCenter();
			double num = rect.getCenterX();
			double num2 = rect.getCenterY();
			double num3 = PaddedWidth(label);
			double num4 = PaddedHeight(label);
			double num5 = (double)((rect.getWidth() + num3) / 2.0);
			double num6 = (double)((rect.getHeight() + num4) / 2.0);
			int num7 = options.GetConnectorLabelKind(label);
			// Kind 4 is treated as 5, which samples all four sides.
			if (num7 == 4)
			{
				num7 = 5;
			}
			double num8 = double.MaxValue;
			TSSegment tSSegment = null;
			if (num7 == 0 || num7 == 5)
			{
				TSSegment tSSegment2 = new TSSegment(num - num5, num2 + num6, num + num5, num2 + num6);
				((List)list).addAll(SampleSegment((TSConstSegment)tSSegment2, 2, (TSLabel)label, center));
				double num9;
				if ((num9 = (double)Math.abs(num2 + num6 - tSConnector.getCenterY())) < num8)
				{
					tSSegment = tSSegment2;
					num8 = num9;
				}
			}
			if (num7 == 1 || num7 == 5)
			{
				TSSegment tSSegment3 = new TSSegment(num - num5, num2 - num6, num + num5, num2 - num6);
				((List)list).addAll(SampleSegment((TSConstSegment)tSSegment3, 2, (TSLabel)label, center));
				double num9;
				if ((num9 = (double)Math.abs(num2 - num6 - tSConnector.getCenterY())) < num8)
				{
					tSSegment = tSSegment3;
					num8 = num9;
				}
			}
			if (num7 == 2 || num7 == 5)
			{
				TSSegment tSSegment4 = new TSSegment(num - num5, num2 - num6, num - num5, num2 + num6);
				((List)list).addAll(SampleSegment((TSConstSegment)tSSegment4, 2, (TSLabel)label, center));
				double num9;
				if ((num9 = (double)Math.abs(num - num5 - tSConnector.getCenterX())) < num8)
				{
					tSSegment = tSSegment4;
					num8 = num9;
				}
			}
			if (num7 == 3 || num7 == 5)
			{
				TSSegment tSSegment5 = new TSSegment(num + num5, num2 - num6, num + num5, num2 + num6);
				((List)list).addAll(SampleSegment((TSConstSegment)tSSegment5, 2, (TSLabel)label, center));
				double num9;
				if ((num9 = (double)Math.abs(num + num5 - tSConnector.getCenterX())) < num8)
				{
					tSSegment = tSSegment5;
				}
			}
			// This rectangle is the region around the connector center, one padded label size in
			// each direction. The nearest side is clipped to it, and if it still has length, extra
			// samples are taken near the connector.
			TSConstRect.RunStaticInit();
			TSConstRect tSConstRect = new TSConstRect(tSConnector.getCenterX() - num3, tSConnector.getCenterY() - num4, tSConnector.getCenterX() + num3, tSConnector.getCenterY() + num4);
			ClipSegment(tSSegment, tSConstRect);
			if (tSSegment.length() > 1.0)
			{
				((List)list).addAll(SampleSegment((TSConstSegment)tSSegment, 4, (TSLabel)label, center));
			}
			return (List)list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateEdgeCandidates(TSDEdge edge, List labels)
		{
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel tSEdgeLabel = (TSEdgeLabel)iterator.next();
				// Every label gets an empty list first, so AddCandidatesAt and the later passes
				// can always append to it.
				candidateCache.Put((TSLabel)tSEdgeLabel, new NodeList());
			}
			// A zero-length edge gets a single centered candidate at its source point.
			if (edge.length() > 0f)
			{
				DistributeEdgeLabels(edge, labels);
				if (UseNearestCandidate())
				{
					iterator = labels.iterator();
					while (iterator.hasNext())
					{
						TSEdgeLabel tSEdgeLabel2 = (TSEdgeLabel)iterator.next();
						if (options.GetEdgeLabelKind(tSEdgeLabel2) == 3)
						{
							((List)candidateCache.Get((TSLabel)tSEdgeLabel2)).@add(CreateNearestCandidate(tSEdgeLabel2));
						}
					}
				}
				return;
			}
			iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel tSEdgeLabel3 = (TSEdgeLabel)iterator.next();
				List list = candidateCache.Get((TSLabel)tSEdgeLabel3);
				PolyEdgeLabel.ClassInitializer();
				((List)list).@add(new PolyEdgeLabel(edge.getSourcePoint(), (TSLabel)tSEdgeLabel3, edge.getSourcePoint(), 8, 0f, edge.getSourceEdge()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SampleEdgeRange(TSDEdge edge, List labels, double start, double end, int placement)
		{
			int num = 2000;
			int num2 = edgeLabelCount;
			int num3;
			if (num2 == -1)
			{
				num3 = -num;
			}
			else
			{
				// EdgeSampleBudget is shared across all edge labels: 2000 over 400 labels gives 5
				// per label. The result is then held between 3 and 10 per label.
				num3 = num / num2;
			}
			int num4;
			if ((num4 = num3 * labels.size()) > 10 * labels.size())
			{
				num4 = 10 * labels.size();
			}
			if (num4 < 3 * labels.size())
			{
				num4 = 3 * labels.size();
			}
			// At scale 0, each label gets exactly one sample, which overrides the clamp above.
			if (options.GetScale() == 0)
			{
				num4 = labels.size();
			}
			// The range is split into num4 + 1 steps so that, with placement -1, the samples stop
			// one step short of end. Example: range 0..100 with 4 samples gives a step of 20 and
			// samples at 20, 40, 60 and 80.
			double num5 = (double)(((double)end - (double)start) / (num4 + 1));
			double num6;
			switch (placement)
			{
			case -1:
				num6 = (double)start;
				break;
			case 0:
				num6 = (double)((double)start + num5 / 2.0);
				break;
			case 1:
				num6 = (double)((double)start + num5);
				break;
			default:
				num6 = (double)start;
				break;
			}
			LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
			Iterator iterator = labels.iterator();
			// Labels are visited round-robin, so each label gets about num4 / labels.size()
			// samples spread along the range, not all in one spot.
			for (int i = 0; i < num4; i++)
			{
				num6 += num5;
				// The cursor only moves forward, so the sample distances must rise. num6 grows on
				// every pass, which keeps that order.
				cursor.EdgeAt(num6);
				if (!iterator.hasNext())
				{
					iterator = labels.iterator();
				}
				TSEdgeLabel label = (TSEdgeLabel)iterator.next();
				AddCandidatesAt(label, cursor, num6);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceAtEdgeEnd(TSDEdge edge, List labels, bool atTarget)
		{
			int num = (atTarget ? 1 : 0);
			double num2 = ((num != 0) ? (double)edge.length() : 0f);
			LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
			cursor.EdgeAt(num2);
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel tSEdgeLabel = (TSEdgeLabel)iterator.next();
				int num3 = options.GetEdgeLabelKind(tSEdgeLabel);
				if (num == 0 && num3 == 0)
				{
					AddCandidatesAt(tSEdgeLabel, cursor, num2);
				}
				if (num != 0 && num3 == 2)
				{
					AddCandidatesAt(tSEdgeLabel, cursor, num2);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LabelBox CreateNearestCandidate(TSEdgeLabel label)
		{
			TSDEdge tSDEdge = (TSDEdge)label.getOwner();
			int labelAlignment = ((LabelStore)options).GetEdgeLabelSide(label);
			double num = double.MaxValue;
			TSConstPoint tSConstPoint = null;
			double num2 = 0f;
			TSConstPoint tSConstPoint2 = null;
			int posType = 8;
			TSPEdge tSPEdge = null;
			TSConstPoint center = label.getCenter();
			double num3 = 0f;
			Iterator iterator = tSDEdge.pathIterator();
			while (iterator.hasNext())
			{
				TSPEdge tSPEdge2 = (TSPEdge)iterator.next();
				TSConstPoint sourcePoint = tSPEdge2.getSourcePoint();
				TSConstPoint targetPoint = tSPEdge2.getTargetPoint();
				int num4 = GetOrientation(sourcePoint, targetPoint);
				if (AllowsTopRight(num4, labelAlignment, tSPEdge2))
				{
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint3 = new TSConstPoint(sourcePoint.getX() + (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint4 = new TSConstPoint(targetPoint.getX() + (double)(PaddedWidth(label) / 2.0), targetPoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint tSConstPoint5 = ClosestPointOnSegment(tSConstPoint3, tSConstPoint4, center);
					if ((double)tSConstPoint5.distanceSquared(center) < num)
					{
						tSConstPoint = tSConstPoint5;
						num = tSConstPoint5.distanceSquared(center);
						// The distance is the length of the earlier segments plus the offset along
						// this one, measured from its shifted start.
						num2 = num3 + tSConstPoint5.distance(tSConstPoint3);
						TSConstPoint.NoOp();
						// The anchor is the closest point moved back by the same offset, so it
						// lies on the path itself.
						tSConstPoint2 = new TSConstPoint(tSConstPoint.getX() - tSConstPoint3.getX() + sourcePoint.getX(), tSConstPoint.getY() - tSConstPoint3.getY() + sourcePoint.getY());
						posType = 0;
						tSPEdge = tSPEdge2;
					}
				}
				if (AllowsBottomRight(num4, labelAlignment, tSPEdge2))
				{
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint6 = new TSConstPoint(sourcePoint.getX() + (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint7 = new TSConstPoint(targetPoint.getX() + (double)(PaddedWidth(label) / 2.0), targetPoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint tSConstPoint8 = ClosestPointOnSegment(tSConstPoint6, tSConstPoint7, center);
					if ((double)tSConstPoint8.distanceSquared(center) < num)
					{
						tSConstPoint = tSConstPoint8;
						num = tSConstPoint8.distanceSquared(center);
						num2 = num3 + tSConstPoint8.distance(tSConstPoint6);
						TSConstPoint.NoOp();
						tSConstPoint2 = new TSConstPoint(tSConstPoint.getX() - tSConstPoint6.getX() + sourcePoint.getX(), tSConstPoint.getY() - tSConstPoint6.getY() + sourcePoint.getY());
						posType = 2;
						tSPEdge = tSPEdge2;
					}
				}
				if (AllowsBottomLeft(num4, labelAlignment, tSPEdge2))
				{
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint9 = new TSConstPoint(sourcePoint.getX() - (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint10 = new TSConstPoint(targetPoint.getX() - (double)(PaddedWidth(label) / 2.0), targetPoint.getY() - (double)(PaddedHeight(label) / 2.0));
					TSConstPoint tSConstPoint11 = ClosestPointOnSegment(tSConstPoint9, tSConstPoint10, center);
					if ((double)tSConstPoint11.distanceSquared(center) < num)
					{
						tSConstPoint = tSConstPoint11;
						num = tSConstPoint11.distanceSquared(center);
						num2 = num3 + tSConstPoint11.distance(tSConstPoint9);
						TSConstPoint.NoOp();
						tSConstPoint2 = new TSConstPoint(tSConstPoint.getX() - tSConstPoint9.getX() + sourcePoint.getX(), tSConstPoint.getY() - tSConstPoint9.getY() + sourcePoint.getY());
						posType = 3;
						tSPEdge = tSPEdge2;
					}
				}
				if (AllowsTopLeft(num4, labelAlignment, tSPEdge2))
				{
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint12 = new TSConstPoint(sourcePoint.getX() - (double)(PaddedWidth(label) / 2.0), sourcePoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint.NoOp();
					TSConstPoint tSConstPoint13 = new TSConstPoint(targetPoint.getX() - (double)(PaddedWidth(label) / 2.0), targetPoint.getY() + (double)(PaddedHeight(label) / 2.0));
					TSConstPoint tSConstPoint14 = ClosestPointOnSegment(tSConstPoint12, tSConstPoint13, center);
					if ((double)tSConstPoint14.distanceSquared(center) < num)
					{
						tSConstPoint = tSConstPoint14;
						num = tSConstPoint14.distanceSquared(center);
						num2 = num3 + tSConstPoint14.distance(tSConstPoint12);
						TSConstPoint.NoOp();
						tSConstPoint2 = new TSConstPoint(tSConstPoint.getX() - tSConstPoint12.getX() + sourcePoint.getX(), tSConstPoint.getY() - tSConstPoint12.getY() + sourcePoint.getY());
						posType = 1;
						tSPEdge = tSPEdge2;
					}
				}
				if (labelAlignment == 5)
				{
					TSConstPoint tSConstPoint15 = ClosestPointOnSegment(sourcePoint, targetPoint, center);
					if ((double)tSConstPoint15.distanceSquared(center) < num)
					{
						tSConstPoint = tSConstPoint15;
						num = tSConstPoint15.distanceSquared(center);
						num2 = num3 + tSConstPoint15.distance(sourcePoint);
						tSConstPoint2 = tSConstPoint;
						posType = 8;
						tSPEdge = tSPEdge2;
					}
				}
				num3 += tSPEdge2.length();
			}
			// If no segment allows any position, a null point is passed here.
			return new PolyEdgeLabel(tSConstPoint, label, tSConstPoint2, posType, num2, tSPEdge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddCandidatesAt(TSEdgeLabel label, PathCursor cursor, double distance)
		{
			global::java.util.List candidates = candidateCache.Get(label);
			TSConstPoint tSConstPoint = cursor.PointAt(distance);
			int num = GetOrientation(cursor.GetSourcePoint(), cursor.GetTargetPoint());
			TSPEdge edge = cursor.GetCurrentEdge();
			int num2 = ((LabelStore)options).GetEdgeLabelSide(label);
			// At scale 0, the first allowed position stops the chain, so each sample point adds
			// one candidate. Otherwise, every allowed position adds one.
			int num3 = ((options.GetScale() != 0) ? 0 : 1);
			int i = 0;
			// In this mode, side 4 is mapped to 2 for vertical segments and to 0 otherwise, before
			// any position is tested.
			if (num2 == 4 && options.Verbose())
			{
				if (num == 1)
				{
					num2 = 2;
				}
				else
				{
					num2 = 0;
				}
			}
			if (i == 0 && AllowsTopRight(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint2 = new TSConstPoint(tSConstPoint.getX() + (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double num4 = distance;
				// In this mode the stored distance is measured from the candidate's own center,
				// not from the sample point.
				if (options.Enabled())
				{
					num4 = cursor.DistanceAlong(tSConstPoint2);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint2, label, tSConstPoint, 0, num4, edge));
				i = num3;
			}
			if (i == 0 && AllowsBottomRight(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint3 = new TSConstPoint(tSConstPoint.getX() + (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double num5 = distance;
				if (options.Enabled())
				{
					num5 = cursor.DistanceAlong(tSConstPoint3);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint3, label, tSConstPoint, 2, num5, edge));
				i = num3;
			}
			if (i == 0 && AllowsBottomLeft(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint4 = new TSConstPoint(tSConstPoint.getX() - (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double num6 = distance;
				if (options.Enabled())
				{
					num6 = cursor.DistanceAlong(tSConstPoint4);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint4, label, tSConstPoint, 3, num6, edge));
				i = num3;
			}
			if (i == 0 && AllowsTopLeft(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint5 = new TSConstPoint(tSConstPoint.getX() - (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double num7 = distance;
				if (options.Enabled())
				{
					num7 = cursor.DistanceAlong(tSConstPoint5);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint5, label, tSConstPoint, 1, num7, edge));
				i = num3;
			}
			if (i == 0 && AllowsRight(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint6 = new TSConstPoint(tSConstPoint.getX() + (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY());
				double num8 = distance;
				if (options.Enabled())
				{
					num8 = cursor.DistanceAlong(tSConstPoint6);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint6, label, tSConstPoint, 4, num8, edge));
				i = num3;
			}
			if (i == 0 && AllowsLeft(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint7 = new TSConstPoint(tSConstPoint.getX() - (double)(PaddedWidth(label) / 2.0), tSConstPoint.getY());
				double num9 = distance;
				if (options.Enabled())
				{
					num9 = cursor.DistanceAlong(tSConstPoint7);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint7, label, tSConstPoint, 5, num9, edge));
				i = num3;
			}
			if (i == 0 && AllowsTop(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint8 = new TSConstPoint(tSConstPoint.getX(), tSConstPoint.getY() + (double)(PaddedHeight(label) / 2.0));
				double num10 = distance;
				if (options.Enabled())
				{
					num10 = cursor.DistanceAlong(tSConstPoint8);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint8, label, tSConstPoint, 7, num10, edge));
				i = num3;
			}
			if (i == 0 && AllowsBottom(num, num2, edge))
			{
				TSConstPoint.NoOp();
				TSConstPoint tSConstPoint9 = new TSConstPoint(tSConstPoint.getX(), tSConstPoint.getY() - (double)(PaddedHeight(label) / 2.0));
				double num11 = distance;
				if (options.Enabled())
				{
					num11 = cursor.DistanceAlong(tSConstPoint9);
				}
				candidates.@add(new PolyEdgeLabel(tSConstPoint9, label, tSConstPoint, 6, num11, edge));
				i = num3;
			}
			// Centered placement on the path is used for side 5 only, or for side 4 when the mode
			// is on and no other position applied.
			if (i == 0 && (num2 == 5 || (num2 == 4 && options.Enabled())))
			{
				candidates.@add(new PolyEdgeLabel(tSConstPoint, label, tSConstPoint, 8, distance, edge));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double PaddedHeight(TSLabel label)
		{
			return (double)(label.getHeight() + 2.0 * margin);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LabelBox CreateNodeSideCandidate(TSLabel label, TSConstSegment segment, TSConstPoint point)
		{
			TSGeometricObject tSGeometricObject = (TSGeometricObject)label.getOwner();
			TSConstRect rectangle = tSGeometricObject.getBounds();
			double num = (double)(point.getX() - (double)(PaddedWidth(label) / 2.0));
			double num2 = (double)(point.getX() + (double)(PaddedWidth(label) / 2.0));
			double num3 = (double)(point.getY() - (double)(PaddedHeight(label) / 2.0));
			double num4 = (double)(point.getY() + (double)(PaddedHeight(label) / 2.0));
			// A horizontal segment lies above or below the node. The anchor is placed on the
			// node's top or bottom edge under the label's center, left edge or right edge,
			// whichever falls within the node's width.
			if (segment.getY1() == (double)segment.getY2())
			{
				int num5 = ((point.getY() < rectangle.getCenterY()) ? 1 : 0);
				TSConstPoint anchor;
				int posType;
				if (rectangle.withinXRange(point.getX()))
				{
					if (num5 != 0)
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
				else if (rectangle.withinXRange(num))
				{
					if (num5 != 0)
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(num, rectangle.getBottom());
						posType = 2;
					}
					else
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(num, rectangle.getTop());
						posType = 0;
					}
				}
				else if (rectangle.withinXRange(num2))
				{
					if (num5 != 0)
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(num2, rectangle.getBottom());
						posType = 3;
					}
					else
					{
						TSConstPoint.NoOp();
						anchor = new TSConstPoint(num2, rectangle.getTop());
						posType = 1;
					}
				}
				else
				{
					anchor = ClampToSegment(segment, point);
					posType = ((num5 != 0) ? 6 : 7);
				}
				int angleType;
				if (num5 != 0)
				{
					angleType = 2;
				}
				else
				{
					angleType = 3;
				}
				return new RankedLabel(point, label, anchor, posType, angleType);
			}
			int num6 = ((point.getX() < rectangle.getCenterX()) ? 1 : 0);
			TSConstPoint anchor2;
			int posType2;
			if (rectangle.withinYRange(point.getY()))
			{
				if (num6 != 0)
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
			else if (rectangle.withinYRange(num3))
			{
				if (num6 != 0)
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getLeft(), num3);
					posType2 = 1;
				}
				else
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(rectangle.getRight(), num3);
					posType2 = 0;
				}
			}
			else if (rectangle.withinYRange(num4))
			{
				if (num6 != 0)
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(tSGeometricObject.getLeft(), num4);
					posType2 = 3;
				}
				else
				{
					TSConstPoint.NoOp();
					anchor2 = new TSConstPoint(tSGeometricObject.getRight(), num4);
					posType2 = 2;
				}
			}
			else
			{
				anchor2 = ClampToSegment(segment, point);
				posType2 = ((num6 != 0) ? 5 : 4);
			}
			int angleType2;
			if (num6 != 0)
			{
				angleType2 = 0;
			}
			else
			{
				angleType2 = 1;
			}
			return new RankedLabel(point, label, anchor2, posType2, angleType2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateNodeCandidates(TSNodeLabel label)
		{
			if (options.GetNodeLabelKind(label) == 0)
			{
				return CreateInteriorCandidates(label);
			}
			return CreateExteriorCandidates(label);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSRect GetAnchorRect(TSNodeLabel label, TSConstRect bounds)
		{
			TSRect tSRect = new TSRect(bounds);
			// The rectangle is collapsed to an edge or center line along each axis, following the
			// preferred side and mode.
			switch (((LabelStore)options).GetNodeLabelSide(label))
			{
			case 2:
				tSRect.setRight(tSRect.getLeft());
				break;
			case 3:
				tSRect.setLeft(tSRect.getRight());
				break;
			case 5:
				tSRect.setWidth(0f);
				break;
			}
			switch (options.GetNodeLabelMode(label))
			{
			case 2:
				tSRect.setTop(tSRect.getBottom());
				break;
			case 0:
				tSRect.setBottom(tSRect.getTop());
				break;
			case 1:
				tSRect.setHeight(0f);
				break;
			}
			return tSRect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int LeftTurn(TSPEdge edge)
		{
			// This compares this segment's bottom with the far y of the segment before or after
			// it, to tell whether the path turns up (1), down (-1) or not at all (0).
			TSDEdge tSDEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double num = (double)edge.getLocalBottom();
			double num2 = num;
			if (edge.getLocalSourceX() < edge.getLocalTargetX())
			{
				if (edge != (TSPEdge)tSDEdge.getSourceEdge())
				{
					num2 = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceY();
				}
			}
			else if (edge != (TSPEdge)tSDEdge.getTargetEdge())
			{
				num2 = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetY();
			}
			int result = 0;
			if (num2 < num)
			{
				result = -1;
			}
			else if (num2 > num)
			{
				result = 1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceAbove(TSPEdge edge, int side)
		{
			int num = 1;
			if (side == 5 || side == 1)
			{
				num = 0;
			}
			else if (side == 2)
			{
				// For sides 2 and 3, a spot above is refused only when the path turns up on that
				// side and not on the other.
				num = ((RightTurn(edge) != 1 && LeftTurn(edge) == 1) ? 0 : 1);
			}
			else if (side == 3)
			{
				num = ((LeftTurn(edge) != 1 && RightTurn(edge) == 1) ? 0 : 1);
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetOrientation(TSConstPoint from, TSConstPoint to)
		{
			int result;
			if (from.getX() == to.getX())
			{
				result = 1;
			}
			else if (from.getY() == to.getY())
			{
				result = 0;
			}
			else if ((from.getX() < to.getX() && from.getY() < to.getY()) || (to.getX() < from.getX() && to.getY() < from.getY()))
			{
				result = 2;
			}
			else
			{
				result = 3;
			}
			// When the mode is off, a diagonal segment counts as vertical or horizontal, depending
			// on which axis changes more.
			if (!options.Enabled() && result != 0 && result != 1)
			{
				if (Math.abs(from.getX() - to.getX()) < Math.abs(from.getY() - to.getY()))
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClosestPointOnSegment(TSConstPoint start, TSConstPoint end, TSConstPoint point)
		{
			// A segment whose ends are the same point has no direction, so start is returned
			// without dividing by zero.
			if (start.getX() != end.getX() || start.getY() != end.getY())
			{
				double num = (double)start.distanceSquared(end);
				double num2 = (double)start.distanceSquared(point);
				double num3 = (double)end.distanceSquared(point);
				double num4 = (double)Math.sqrt(num);
				// This is the projection of point onto start->end from the law of cosines: (|sp|²
				// - |ep|² + |se|²) / (2|se|). Results outside 0..length are clamped to the ends.
				double num5 = (double)((num2 - num3 + num) / (2.0 * num4));
				TSConstPoint result;
				if (num5 < 0.0)
				{
					result = start;
				}
				else if (num5 > num4)
				{
					result = end;
				}
				else
				{
					TSConstPoint.NoOp();
					result = new TSConstPoint(start.getX() + (end.getX() - start.getX()) * num5 / num4, start.getY() + (end.getY() - start.getY()) * num5 / num4);
				}
				return result;
			}
			return start;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClampToRect(TSConstRect rect, TSConstPoint point)
		{
			double num = (double)point.getX();
			double num2 = (double)point.getY();
			if (num < rect.getLeft())
			{
				num = (double)rect.getLeft();
			}
			else if (num > rect.getRight())
			{
				num = (double)rect.getRight();
			}
			if (num2 < rect.getBottom())
			{
				num2 = (double)rect.getBottom();
			}
			else if (num2 > rect.getTop())
			{
				num2 = (double)rect.getTop();
			}
			return new TSConstPoint(num, num2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List SampleSegment(TSConstSegment segment, int count, TSLabel label)
		{
			// Beyond the random samples, this holds up to four extra points: the nearest point,
			// both ends and the midpoint.
			TSArrayList tSArrayList = new TSArrayList(count + 4);
			for (int i = 0; i < count; i++)
			{
				double num = (double)(segment.getX1() + (segment.getX2() - segment.getX1()) * random.nextDouble());
				double num2 = (double)(segment.getY1() + (segment.getY2() - segment.getY1()) * random.nextDouble());
				((List)tSArrayList).@add(new LabelBox(num, num2, label));
			}
			if (UseNearestCandidate())
			{
				// The clamped label center is added so that, when enabled, the current position
				// stays a candidate.
				TSConstPoint tSConstPoint = ClampToSegment(segment, label.getCenter());
				TSArrayList tSArrayList2 = tSArrayList;
				LabelBox.EnsureLoaded();
				((List)tSArrayList2).@add(new LabelBox(tSConstPoint.getX(), tSConstPoint.getY(), label));
			}
			TSArrayList tSArrayList3 = tSArrayList;
			LabelBox.EnsureLoaded();
			((List)tSArrayList3).@add(new LabelBox(segment.getX1(), segment.getY1(), label));
			TSArrayList tSArrayList4 = tSArrayList;
			LabelBox.EnsureLoaded();
			((List)tSArrayList4).@add(new LabelBox(segment.getX2(), segment.getY2(), label));
			TSArrayList tSArrayList5 = tSArrayList;
			LabelBox.EnsureLoaded();
			((List)tSArrayList5).@add(new LabelBox((segment.getX1() + segment.getX2()) / 2.0, (segment.getY1() + segment.getY2()) / 2.0, label));
			return tSArrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List SampleSegment(TSConstSegment segment, int count, TSLabel label, TSConstPoint target)
		{
			List list = SampleSegment(segment, count, label);
			TSConstPoint tSConstPoint = ClampToSegment(segment, target);
			List list2 = list;
			LabelBox.EnsureLoaded();
			list2.@add(new LabelBox(tSConstPoint.getX(), tSConstPoint.getY(), label));
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstPoint ClampToSegment(TSConstSegment segment, TSConstPoint point)
		{
			double num = (double)point.getX();
			double num2 = (double)point.getY();
			// Each coordinate is clamped to the range between the segment's two ends. This only
			// works when x1 <= x2 and y1 <= y2, which holds for the segments built in this class.
			if (num < segment.getX1())
			{
				num = (double)segment.getX1();
			}
			else if (num > segment.getX2())
			{
				num = (double)segment.getX2();
			}
			if (num2 < segment.getY1())
			{
				num2 = (double)segment.getY1();
			}
			else if (num2 > segment.getY2())
			{
				num2 = (double)segment.getY2();
			}
			return new TSConstPoint(num, num2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ClipSegment(TSSegment segment, TSConstRect rect)
		{
			double num = (double)segment.getX1();
			double num2 = (double)segment.getY1();
			double num3 = (double)segment.getX2();
			double num4 = (double)segment.getY2();
			if (num < rect.getLeft())
			{
				num = (double)rect.getLeft();
			}
			if (num3 < rect.getLeft())
			{
				num3 = (double)rect.getLeft();
			}
			if (num > rect.getRight())
			{
				num = (double)rect.getRight();
			}
			if (num3 > rect.getRight())
			{
				num3 = (double)rect.getRight();
			}
			if (num2 < rect.getBottom())
			{
				num2 = (double)rect.getBottom();
			}
			if (num4 < rect.getBottom())
			{
				num4 = (double)rect.getBottom();
			}
			if (num2 > rect.getTop())
			{
				num2 = (double)rect.getTop();
			}
			if (num4 > rect.getTop())
			{
				num4 = (double)rect.getTop();
			}
			// If clamping leaves an end off the segment, the segment shrinks to a single point.
			// The caller then sees a length of 0 and skips sampling.
			if (!segment.contains(num, num2) || !segment.contains(num3, num4))
			{
				num3 = num;
				num4 = num2;
			}
			segment.setLine(num, num2, num3, num4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsBottomRight(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 2 && side != 5 && side != 0 && side != 2) : CanPlaceRight(edge, side)) : CanPlaceBelow(edge, side)) ? true : false;
		}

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
				TSEdgeLabel tSEdgeLabel = (TSEdgeLabel)iterator.next();
				int num = options.GetEdgeLabelKind(tSEdgeLabel);
				if (num == 0)
				{
					((List)sourceLabels).@add(tSEdgeLabel);
				}
				else if (num == 2)
				{
					((List)targetLabels).@add(tSEdgeLabel);
				}
				else if (num == 1)
				{
					((List)centerLabels).@add(tSEdgeLabel);
				}
				else
				{
					((List)freeLabels).@add(tSEdgeLabel);
				}
			}
			PlaceAtEdgeEnd(edge, sourceLabels, false);
			PlaceAtEdgeEnd(edge, targetLabels, true);
			if (((List)centerLabels).isEmpty())
			{
				double num2 = (double)edge.length();
				// The edge length is split in proportion to label counts. Example: length 300 with
				// 1 source, 1 target and 1 free label gives 100 to each end and 100..200 to the
				// free labels.
				double num3 = (double)(num2 / labels.size() * ((List)sourceLabels).size());
				double num4 = (double)(num2 / labels.size() * ((List)targetLabels).size());
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, sourceLabels, 0f, num3, -1);
				}
				SampleEdgeRange(edge, freeLabels, num3, num2 - num4, 0);
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, targetLabels, num2 - num4, num2, 1);
				}
			}
			else
			{
				TSArrayList arrayList = new TSArrayList();
				NodeList targetSideLabels = new NodeList();
				iterator = ((List)freeLabels).iterator();
				while (iterator.hasNext())
				{
					TSEdgeLabel freeLabel = (TSEdgeLabel)iterator.next();
					// Free labels go to whichever end currently has fewer labels, which keeps the
					// two halves balanced.
					if (((List)sourceLabels).size() + ((List)arrayList).size() < ((List)targetLabels).size() + ((List)targetSideLabels).size())
					{
						((List)arrayList).@add(freeLabel);
					}
					else
					{
						((List)targetSideLabels).@add(freeLabel);
					}
				}
				// Half of the center labels count toward the source half. num5 is what is left,
				// and it is never zero here, since centerLabels is not empty in this branch.
				int num = ((List)sourceLabels).size() + ((List)arrayList).size() + ((List)centerLabels).size() / 2;
				int num5 = labels.size() - num;
				double num4 = (double)edge.length();
				double num6 = 0f;
				double num7 = 0f;
				if (num != 0)
				{
					// Each half of the edge is shared among the labels assigned to it. The guard
					// is only for the source half, which can have no labels.
					num6 = num4 / 2.0 / num * ((List)sourceLabels).size();
					num7 = num4 / 2.0 / num * ((List)arrayList).size();
				}
				double num8 = num4 / 2.0 / num5 * ((List)targetLabels).size();
				double num9 = num4 / 2.0 / num5 * ((List)targetSideLabels).size();
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, sourceLabels, 0f, num6, -1);
				}
				SampleEdgeRange(edge, arrayList, num6, num6 + num7, -1);
				SampleEdgeRange(edge, centerLabels, num6 + num7, num4 - num8 - num9, 0);
				SampleEdgeRange(edge, targetSideLabels, num4 - num8 - num9, num4 - num8, 1);
				if (!options.Verbose())
				{
					SampleEdgeRange(edge, targetLabels, num4 - num8, num4, 1);
				}
			}
			// Free and center labels also get a candidate at the midpoint of every path segment,
			// on top of the sampled ones.
			NodeList spreadLabels = new NodeList();
			((List)spreadLabels).addAll((Collection)freeLabels);
			((List)spreadLabels).addAll((Collection)centerLabels);
			Iterator iterator2 = ((List)spreadLabels).iterator();
			while (iterator2.hasNext())
			{
				TSEdgeLabel spreadLabel = (TSEdgeLabel)iterator2.next();
				double num10 = 0f;
				// A new cursor is made for each label because the cursor cannot move backward.
				LabelPlacer.PathCursor cursor = new LabelPlacer.PathCursor(this, edge);
				Iterator iterator3 = edge.pathIterator();
				while (iterator3.hasNext())
				{
					TSPEdge pathEdge = (TSPEdge)iterator3.next();
					cursor.EdgeAt(num10 + (double)pathEdge.length() / 2.0);
					AddCandidatesAt(spreadLabel, cursor, num10 + (double)pathEdge.length() / 2.0);
					num10 += (double)pathEdge.length();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double PaddedWidth(TSLabel label)
		{
			return (double)(label.getWidth() + 2.0 * margin);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateInteriorCandidates(TSNodeLabel label)
		{
			List list = new NodeList();
			TSConstRect tSConstRect = NodeLabelBounds.GetLabelRect(label);
			TSRect rectangle = GetAnchorRect(label, tSConstRect);
			for (int i = 0; i < 8; i++)
			{
				double num = (double)(tSConstRect.getLeft() + tSConstRect.getWidth() * random.nextDouble());
				double num2 = (double)(tSConstRect.getBottom() + tSConstRect.getHeight() * random.nextDouble());
				((List)list).@add(new LabelBox(num, num2, label));
			}
			int num3 = ((LabelStore)options).GetNodeLabelSide(label);
			int num4 = options.GetNodeLabelMode(label);
			// Side 4 skips the extra samples on the x-axis, and mode 3 skips them on the y-axis.
			if (num3 != 4)
			{
				for (int j = 0; j < 2; j++)
				{
					double num2 = (double)tSConstRect.getCenterX();
					double num = (double)(tSConstRect.getBottom() + tSConstRect.getHeight() * random.nextDouble());
					switch (num3)
					{
					case 2:
						num2 = (double)tSConstRect.getLeft();
						break;
					case 3:
						num2 = (double)tSConstRect.getRight();
						break;
					}
					((List)list).@add(new LabelBox(num2, num, label));
				}
			}
			if (num4 != 3)
			{
				for (int j = 0; j < 2; j++)
				{
					double num = (double)(tSConstRect.getLeft() + tSConstRect.getWidth() * random.nextDouble());
					double num2 = (double)tSConstRect.getCenterY();
					switch (num4)
					{
					case 0:
						num2 = (double)tSConstRect.getTop();
						break;
					case 2:
						num2 = (double)tSConstRect.getBottom();
						break;
					}
					((List)list).@add(new LabelBox(num, num2, label));
				}
			}
			if (num3 != 4 && num4 != 3)
			{
				double num = (double)rectangle.getLeft();
				double num2 = (double)rectangle.getBottom();
				((List)list).@add(new LabelBox(num, num2, label));
			}
			if (UseNearestCandidate())
			{
				// The current center, clamped into the anchor rectangle, is kept as one candidate.
				TSConstPoint tSConstPoint = ClampToRect(rectangle, label.getCenter());
				((List)list).@add(new LabelBox(tSConstPoint, label));
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RightTurn(TSPEdge edge)
		{
			TSDEdge tSDEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double num = (double)edge.getLocalBottom();
			double num2 = num;
			if (edge.getLocalSourceX() < edge.getLocalTargetX())
			{
				if (edge != (TSPEdge)tSDEdge.getTargetEdge())
				{
					num2 = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetY();
				}
			}
			else if (edge != (TSPEdge)tSDEdge.getSourceEdge())
			{
				num2 = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceY();
			}
			int result = 0;
			if (num2 < num)
			{
				result = -1;
			}
			else if (num2 > num)
			{
				result = 1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceBelow(TSPEdge edge, int side)
		{
			int num = 1;
			if (side == 5 || side == 0)
			{
				num = 0;
			}
			else if (side == 2)
			{
				num = ((RightTurn(edge) != -1 && LeftTurn(edge) == -1) ? 0 : 1);
			}
			else if (side == 3)
			{
				num = ((LeftTurn(edge) != -1 && RightTurn(edge) == -1) ? 0 : 1);
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsBottomLeft(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 3 && side != 5 && side != 0 && side != 3) : CanPlaceLeft(edge, side)) : CanPlaceBelow(edge, side)) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List CreateExteriorCandidates(TSNodeLabel label)
		{
			NodeList list = new NodeList();
			List list2 = GetExteriorSegments(label);
			int num = 2000;
			int num2 = nodeLabelCount;
			int num3;
			if (num2 == -1)
			{
				num3 = -num;
			}
			else
			{
				num3 = num / num2;
			}
			int num4 = num3;
			int num5 = 2;
			int num6 = num4;
			int size = list2.size();
			int num7;
			if (size == -1)
			{
				num7 = -num6;
			}
			else
			{
				num7 = num6 / size;
			}
			// Each segment gets 2 plus its share of the node budget, at most 10. Example: 100 node
			// labels with 4 segments gives 2 + 20/4 = 7.
			int num8 = Math.min(num5 + num7, 10);
			Iterator iterator = list2.iterator();
			while (iterator.hasNext())
			{
				TSConstSegment tSConstSegment = (TSConstSegment)iterator.next();
				for (int i = 0; i < num8; i++)
				{
					double num9 = (double)(tSConstSegment.getX1() + (tSConstSegment.getX2() - tSConstSegment.getX1()) * random.nextDouble());
					double num10 = (double)(tSConstSegment.getY1() + (tSConstSegment.getY2() - tSConstSegment.getY1()) * random.nextDouble());
					((List)list).@add(CreateNodeSideCandidate(label, tSConstSegment, new TSConstPoint(num9, num10)));
				}
				if (UseNearestCandidate())
				{
					TSConstPoint tSConstPoint = ClampToSegment(tSConstSegment, label.getCenter());
					((List)list).@add(CreateNodeSideCandidate(label, tSConstSegment, tSConstPoint));
				}
				NodeList resultList1 = list;
				TSNodeLabel label1 = label;
				TSConstSegment segment1 = tSConstSegment;
				TSConstPoint.NoOp();
				((List)resultList1).@add(CreateNodeSideCandidate(label1, segment1, new TSConstPoint(tSConstSegment.getX1(), tSConstSegment.getY1())));
				NodeList resultList2 = list;
				TSNodeLabel label2 = label;
				TSConstSegment segment2 = tSConstSegment;
				TSConstPoint.NoOp();
				((List)resultList2).@add(CreateNodeSideCandidate(label2, segment2, new TSConstPoint(tSConstSegment.getX2(), tSConstSegment.getY2())));
				NodeList resultList3 = list;
				TSNodeLabel label3 = label;
				TSConstSegment segment3 = tSConstSegment;
				TSConstPoint.NoOp();
				((List)resultList3).@add(CreateNodeSideCandidate(label3, segment3, new TSConstPoint((tSConstSegment.getX1() + tSConstSegment.getX2()) / 2.0, (tSConstSegment.getY1() + tSConstSegment.getY2()) / 2.0)));
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int BottomTurn(TSPEdge edge)
		{
			TSDEdge tSDEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double num = (double)edge.getLocalLeft();
			double num2 = num;
			if (edge.getLocalSourceY() < edge.getLocalTargetY())
			{
				if (edge != (TSPEdge)tSDEdge.getSourceEdge())
				{
					num2 = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceX();
				}
			}
			else if (edge != (TSPEdge)tSDEdge.getTargetEdge())
			{
				num2 = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetX();
			}
			if (num2 < num)
			{
				return -1;
			}
			if (num2 > num)
			{
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceLeft(TSPEdge edge, int side)
		{
			int num = 1;
			if (side == 5 || side == 3)
			{
				num = 0;
			}
			else if (side == 0)
			{
				num = ((this.BottomTurn(edge) != -1 && this.TopTurn(edge) == -1) ? 0 : 1);
			}
			else if (side == 1)
			{
				num = ((this.TopTurn(edge) != -1 && this.BottomTurn(edge) == -1) ? 0 : 1);
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTopLeft(int orientation, int side, TSPEdge edge)
		{
			return ((orientation != 0) ? ((orientation != 1) ? (orientation == 2 && side != 5 && side != 1 && side != 3) : this.CanPlaceLeft(edge, side)) : CanPlaceAbove(edge, side)) ? true : false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List GetExteriorSegments(TSNodeLabel label)
		{
			List list = new NodeList();
			TSDNode tSDNode = (TSDNode)label.getOwner();
			int num = ((LabelStore)options).GetNodeLabelSide(label);
			int num2 = options.GetNodeLabelMode(label);
			// A segment is added when the mode is on, when the side asks for it, or when side 4's
			// mode doesn't rule it out. Each segment sits half a padded label size outside the
			// node.
			if (options.Enabled() || num == 2 || (num == 4 && num2 != 2 && num2 != 0 && num2 != 5))
			{
				((List)list).@add(new TSConstSegment(tSDNode.getLeft() - (double)(PaddedWidth(label) / 2.0), tSDNode.getBottom() - (double)(PaddedHeight(label) / 2.0), tSDNode.getLeft() - (double)(PaddedWidth(label) / 2.0), tSDNode.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || num == 3 || (num == 4 && num2 != 2 && num2 != 0 && num2 != 4))
			{
				((List)list).@add(new TSConstSegment(tSDNode.getRight() + (double)(PaddedWidth(label) / 2.0), tSDNode.getBottom() - (double)(PaddedHeight(label) / 2.0), tSDNode.getRight() + (double)(PaddedWidth(label) / 2.0), tSDNode.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || num == 1 || (num == 4 && num2 != 4 && num2 != 5 && num2 != 0))
			{
				((List)list).@add(new TSConstSegment(tSDNode.getLeft() - (double)(PaddedWidth(label) / 2.0), tSDNode.getBottom() - (double)(PaddedHeight(label) / 2.0), tSDNode.getRight() + (double)(PaddedWidth(label) / 2.0), tSDNode.getBottom() - (double)(PaddedHeight(label) / 2.0)));
			}
			if (options.Enabled() || num == 0 || (num == 4 && num2 != 4 && num2 != 5 && num2 != 2))
			{
				((List)list).@add(new TSConstSegment(tSDNode.getLeft() - (double)(PaddedWidth(label) / 2.0), tSDNode.getTop() + (double)(PaddedHeight(label) / 2.0), tSDNode.getRight() + (double)(PaddedWidth(label) / 2.0), tSDNode.getTop() + (double)(PaddedHeight(label) / 2.0)));
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int TopTurn(TSPEdge edge)
		{
			TSDEdge tSDEdge = (TSDEdge)((PrinoVanObject)edge).getOwner();
			double num = (double)edge.getLocalLeft();
			double num2 = num;
			if (edge.getLocalSourceY() < edge.getLocalTargetY())
			{
				if (edge != (TSPEdge)tSDEdge.getTargetEdge())
				{
					num2 = (double)((TSPEdge)edge.getTargetNode().outEdge()).getLocalTargetX();
				}
			}
			else if (edge != (TSPEdge)tSDEdge.getSourceEdge())
			{
				num2 = (double)((TSPEdge)edge.getSourceNode().inEdge()).getLocalSourceX();
			}
			if (num2 < num)
			{
				return -1;
			}
			if (num2 > num)
			{
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanPlaceRight(TSPEdge edge, int side)
		{
			int num = 1;
			if (side == 5 || side == 2)
			{
				num = 0;
			}
			else if (side == 0)
			{
				num = ((this.BottomTurn(edge) != 1 && this.TopTurn(edge) == 1) ? 0 : 1);
			}
			else if (side == 1)
			{
				num = ((this.TopTurn(edge) != 1 && this.BottomTurn(edge) == 1) ? 0 : 1);
			}
			return num != 0;
		}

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateAllEdgeCandidates()
		{
			GroupEdgeLabels();
			Iterator iterator = labeledEdges.iterator();
			while (iterator.hasNext())
			{
				TSDEdge tSDEdge = (TSDEdge)iterator.next();
				List list = (List)labelsByEdge.@get(tSDEdge);
				CreateEdgeCandidates(tSDEdge, list);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AllowsTop(int orientation, int side, TSPEdge edge)
		{
			if (orientation == 0)
			{
				return CanPlaceAbove(edge, side);
			}
			return side != 5 && (side == 4 || (orientation == 1 && side != 2 && side != 3)) && options.Enabled();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GroupEdgeLabels()
		{
			labeledEdges = new NodeList();
			labelsByEdge = new TSHashMap();
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel tSLabel = (TSLabel)iterator.next();
				if (!(tSLabel is TSEdgeLabel))
				{
					continue;
				}
				TSEdgeLabel tSEdgeLabel = (TSEdgeLabel)tSLabel;
				TSDEdge tSDEdge = (TSDEdge)tSEdgeLabel.getOwner();
				List list = (List)labelsByEdge.@get(tSDEdge);
				if (list == null)
				{
					labeledEdges.@add(tSDEdge);
					list = new NodeList();
					labelsByEdge.put(tSDEdge, list);
				}
				list.@add(tSEdgeLabel);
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CountLabels()
		{
			edgeLabelCount = 0;
			nodeLabelCount = 0;
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel tSLabel = (TSLabel)iterator.next();
				if (tSLabel is TSEdgeLabel)
				{
					edgeLabelCount++;
				}
				else if (tSLabel is TSNodeLabel)
				{
					nodeLabelCount++;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool UseNearestCandidate()
		{
			return options.IsEnabled();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputeMargin()
		{
			List list = options.Items();
			double num = 0f;
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSLabel tSLabel = (TSLabel)iterator.next();
				num += tSLabel.getWidth() + tSLabel.getHeight();
			}
			double num2 = (double)(num / (2 * list.size()));
			// The margin is the mean of each label's half-perimeter (width plus height over two)
			// times MarginFactor, capped at 4. Example: labels 40x16 and 20x8 give (56 + 28) / 4 =
			// 21, and 21 * 0.105 is about 2.2. An empty label list divides zero by zero here,
			// which gives NaN.
			margin = Math.min(num2 * 0.10526315789473684, 4.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeepWithinBounds()
		{
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel tSLabel = (TSLabel)iterator.next();
				TSConstRect tSConstRect = options.GetLabelBounds(tSLabel);
				if (tSConstRect == null)
				{
					continue;
				}
				Iterator iterator2 = candidateCache.Get(tSLabel).iterator();
				while (iterator2.hasNext())
				{
					LabelBox box = (LabelBox)iterator2.next();
					double num = 0f;
					double num2 = 0f;
					// Each axis gets a single shift. If a box is wider than its bounds, it is
					// aligned to the left or bottom edge and still overflows on the other side.
					if (box.getLeft() < tSConstRect.getLeft())
					{
						num = (double)(tSConstRect.getLeft() - box.getLeft());
					}
					else if (box.getRight() > tSConstRect.getRight())
					{
						num = (double)(tSConstRect.getRight() - box.getRight());
					}
					if (box.getBottom() < tSConstRect.getBottom())
					{
						num2 = (double)(tSConstRect.getBottom() - box.getBottom());
					}
					else if (box.getTop() > tSConstRect.getTop())
					{
						num2 = (double)(tSConstRect.getTop() - box.getTop());
					}
					box.moveBy(num, num2);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			options = (LayoutOptions5)e();
			candidateCache = new LabelListCache();
			// The fixed seed makes every run sample the same candidates for the same input, so
			// layouts can be reproduced.
			random = new Random(0L);
			// The margin must be computed before any candidate is built, because PaddedWidth and
			// PaddedHeight read it.
			ComputeMargin();
			// The label counts must be set before edge and node sampling, which divide the sample
			// budget by them.
			CountLabels();
			CreateAllEdgeCandidates();
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				object item = iterator.next();
				if (item is TSConnectorLabel)
				{
					candidateCache.Put((TSLabel)(TSConnectorLabel)item, CreateConnectorCandidates((TSConnectorLabel)item));
				}
				else if (item is TSNodeLabel)
				{
					candidateCache.Put((TSLabel)(TSNodeLabel)item, CreateNodeCandidates((TSNodeLabel)item));
				}
			}
			// This runs after every list is filled, so each candidate of a label with bounds is
			// shifted inside them. The candidates are moved, never dropped.
			KeepWithinBounds();
			b((GraphObjectBase)candidateCache);
		}

		private Random random;

		private int nodeLabelCount;

		private int edgeLabelCount;

		private List labeledEdges;

		private Map labelsByEdge;

		private LayoutOptions5 options;

		private LabelListCache candidateCache;

		private double margin;

		private const int OrientationHorizontal = 0;

		private const int OrientationVertical = 1;

		private const int OrientationRising = 2;

		private const int OrientationFalling = 3;

		private const int MinSegmentSamples = 2;

		private const int MaxSegmentSamples = 10;

		private const int SideSamples = 2;

		private const int InteriorSamples = 8;

		private const int NodeSampleBudget = 2000;

		private const int MaxEdgeSamplesPerLabel = 10;

		private const int EdgeSampleBudget = 2000;

		private const double MarginFactor = 0.10526315789473684;

		private const int PlaceBefore = -1;

		private const int PlaceCentered = 0;

		private const int PlaceAfter = 1;

		[InnerClass(null, Modifiers.Private)]
		[SourceFile("ek.java")]
		internal class PathCursor : Object
		{
			internal TSDEdge Owner;

			internal double TotalLength;

			internal TSPEdge CurrentEdge;

			internal TSPEdge NextEdge;

			internal TSPEdge PreviousEdge;

			internal double SegmentLength;

			internal double PreviousSegmentLength;

			internal double NextSegmentLength;

			internal double StartOffset;

			internal TSConstPoint PreviousPoint;

			internal TSConstPoint NextPoint;

			internal TSConstPoint SourcePoint;

			internal TSConstPoint TargetPoint;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal LabelPlacer Placer;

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
				// Zero-length segments at the start are skipped, so PointAt has a real direction
				// to work with.
				while (NextEdge != null && SegmentLength == 0f)
				{
					Advance();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public TSPEdge EdgeAt(double distance)
			{
				// The cursor moves on only while the distance is past the current segment.
				// Distances past the total length stay on the last segment.
				while (NextEdge != null && (double)distance > StartOffset + (double)SegmentLength)
				{
					Advance();
				}
				return CurrentEdge;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public double DistanceAlong(TSConstPoint point)
			{
				double num;
				if ((double)SegmentLength > 0.0)
				{
					num = (double)ProjectedDistance(SourcePoint, TargetPoint, point);
				}
				else
				{
					num = 0f;
				}
				double num2;
				if (num < 0.0)
				{
					// A point before the segment is measured against the previous segment and
					// given a negative offset. If it also falls before that one, it is set to 0.
					if (PreviousEdge != null && PreviousSegmentLength != 0.0)
					{
						num2 = (double)ProjectedDistance(SourcePoint, PreviousPoint, point);
						if (num2 < 0.0)
						{
							num = 0f;
						}
						else
						{
							num = 0f - num2;
						}
					}
					else
					{
						num = 0f;
					}
				}
				else if (num > (double)SegmentLength)
				{
					if (NextEdge != null && NextSegmentLength != 0.0)
					{
						num2 = (double)ProjectedDistance(TargetPoint, NextPoint, point);
						if (num2 < 0.0)
						{
							num = (double)SegmentLength;
						}
						else
						{
							num = (double)(SegmentLength + num2);
						}
					}
					else
					{
						num = (double)SegmentLength;
					}
				}
				return StartOffset + num;
			}

			public TSPEdge GetCurrentEdge()
			{
				return CurrentEdge;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public TSConstPoint PointAt(double distance)
			{
				if ((double)SegmentLength > 0.0)
				{
					// The fraction is not clamped, so distances past the segment extrapolate along
					// its line.
					double num = (double)(((double)distance - (double)StartOffset) / (double)SegmentLength);
					TSPoint.RunStaticInit();
					return new TSPoint(SourcePoint.getX() + (TargetPoint.getX() - SourcePoint.getX()) * num, SourcePoint.getY() + (TargetPoint.getY() - SourcePoint.getY()) * num);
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			private TSPEdge FollowingEdge(TSPEdge edge)
			{
				TSPEdge result = null;
				// The owner's target edge is the last one, so null here ends the path.
				if (edge != (TSPEdge)Owner.getTargetEdge())
				{
					result = (TSPEdge)((TSPNode)edge.getTargetNode()).getOutEdge();
				}
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private double ProjectedDistance(TSConstPoint start, TSConstPoint end, TSConstPoint point)
			{
				double num = (double)start.distanceSquared(end);
				double num2 = (double)start.distanceSquared(point);
				double num3 = (double)end.distanceSquared(point);
				double num4 = (double)Math.sqrt(num);
				// This is the signed distance of the point's projection along start->end. It is
				// negative before start and larger than the length past end. The caller must make
				// sure the segment is not zero-length.
				return (num2 - num3 + num) / (2.0 * num4);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void Advance()
			{
				PreviousEdge = CurrentEdge;
				CurrentEdge = NextEdge;
				NextEdge = FollowingEdge(CurrentEdge);
				// The offset must grow before SegmentLength is replaced, so that it still adds the
				// length of the segment being left.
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
