/*
 * Raises a label box's ratio by 100 times its overlap with each rectangle the sweep pairs it with.
 * For example, an overlap of 0.25 adds 25.
 */
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
    internal class WeightedRectAdjuster : TwoSetSweepBase
    {
		internal LabelPlacer2 owner;

		internal WeightedRectAdjuster(LabelPlacer2 placer)
		{
			owner = placer;
		}

		protected internal override void ProcessPair(TSConstRect r, TSConstRect r2)
		{
			LabelBox obj = (LabelBox)r;
			obj.SetRatio(obj.GetRatio() + obj.CalculateOverlap(r2) * 100.0);
		}
	}
}
