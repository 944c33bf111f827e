/*
 * For each pair from the two-set sweep, treats the first rectangle as a label box and the second
 * as path-edge bounds. It then measures the label's clearance from that edge.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
    internal class PathEdgeRectHandler : TwoSetSweepBase
    {
		internal LabelPlacer2 owner;

		internal PathEdgeRectHandler(LabelPlacer2 placer)
		{
			owner = placer;
		}

		protected internal override void ProcessPair(TSConstRect r, TSConstRect r2)
		{
			LabelBox box = (LabelBox)r;
			TSPEdge pathEdge = LabelPlacer2.PathEdgeBounds.GetPathEdge((LabelPlacer2.PathEdgeBounds)r2);
			LabelPlacer2.MeasureEdgeClearance(owner, box, pathEdge);
		}
	}
}
