/*
 * Takes each segment-and-rectangle hit from the sweep and looks up the path edge that owns the
 * segment. It then measures the label box's clearance from that edge once for each rectangle–edge
 * pair.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class PEdgeSegmentCollector : SegmentBoundsSweep
	{
		internal LabelPlacer2 owner;

		internal PEdgeSegmentCollector(LabelPlacer2 placer)
		{
			owner = placer;
		}

		protected internal override void ProcessSegmentRect(TSConstSegment segment, TSConstRect rectangle)
		{
			TSPEdge tspedge = (TSPEdge)owner.SegmentEdges.get(segment);
			TSPair tsPair = new TSPair(rectangle, tspedge);
			// One rectangle can hit several segments of the same edge, in both sweep passes, so
			// repeated pairs are skipped.
			if (!visitedPairs.contains(tsPair))
			{
				visitedPairs.add(tsPair);
				LabelPlacer2.MeasureEdgeClearance(owner, (LabelBox)rectangle, tspedge);
			}
		}
	}
}
