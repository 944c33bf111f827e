/*
 * Sweep callback that refines how far each label lies from the obstacles near it. For each pair
 * handed over by TwoSetSweepBase, the first rectangle must be a ShapeBounds wrapping a LabelBox.
 * The second rectangle's kind selects which LabelPlacer2 measure routine is called with that label
 * box.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {
	internal class OwnerDistanceUpdater : global::com.soldetro.common.TwoSetSweepBase {
		internal global::com.soldetro.common.LabelPlacer2 ownerRouter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal OwnerDistanceUpdater(global::com.soldetro.common.LabelPlacer2 placer)
		{
			this.ownerRouter = placer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ProcessPair(global::com.soldetro.drawing.geometry.TSConstRect tSConstRect, global::com.soldetro.drawing.geometry.TSConstRect tSConstRect2)
		{
			global::com.soldetro.common.LabelBox labelBox = ((global::com.soldetro.common.ShapeBounds)(object)tSConstRect).GetShape();
			global::java.lang.Double distance = (global::java.lang.Double)(object)global::com.soldetro.common.LabelPlacer2.GetLabelDistances(this.ownerRouter).get((object)labelBox);
			// The label must carry a DISTANCE_TO_OWNER attribute holding a Double, because it is
			// read before any null check.
			double ownerDistance = (double)((global::java.lang.Double)(object)((global::com.soldetro.util.TSConcreteAttributedObject)labelBox.GetLabel()).getAttributeValue("DISTANCE_TO_OWNER")).doubleValue();
			// A distance is measured only when none is recorded yet or the recorded one exceeds
			// the owner distance by more than 5. With an owner distance of 10, a recorded 14 is
			// left alone, while a recorded 16 is measured again.
			if ((object)distance == null || distance.doubleValue() > ownerDistance + 5.0)
			{
				if ((object)tSConstRect2 is global::com.soldetro.common.ConnectorBounds)
				{
					global::com.soldetro.drawing.TSConnector connector = ((global::com.soldetro.common.ConnectorBounds)(object)tSConstRect2).GetConnector();
					global::com.soldetro.common.LabelPlacer2.MeasureConnectorDistance(this.ownerRouter, labelBox, connector);
				}
				else
				{
					if ((object)tSConstRect2 is global::com.soldetro.common.NodeRect)
					{
						global::com.soldetro.drawing.TSDNode node = ((global::com.soldetro.common.NodeRect)(object)tSConstRect2).GetDNode();
						global::com.soldetro.common.LabelPlacer2.MeasureNodeDistance(this.ownerRouter, labelBox, node);
						return;
					}
					// Any other kind of rectangle is ignored.
					if ((object)tSConstRect2 is global::com.soldetro.common.LabelPlacer2.PathEdgeBounds)
					{
						global::com.soldetro.drawing.TSPEdge pathEdge = global::com.soldetro.common.LabelPlacer2.PathEdgeBounds.GetPathEdge((global::com.soldetro.common.LabelPlacer2.PathEdgeBounds)(object)tSConstRect2);
						global::com.soldetro.common.LabelPlacer2.MeasureSegmentDistance(this.ownerRouter, labelBox, pathEdge);
					}
				}
			}
		}
	}
}
