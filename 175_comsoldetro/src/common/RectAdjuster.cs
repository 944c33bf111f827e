/*
 * Raises a label box's ratio by its overlap with each rectangle the sweep pairs it with, times
 * 100. For example, an overlap of 0.5 adds 50.
 */
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
    internal class RectAdjuster : TwoSetSweepBase
    {
		internal LabelPlacer2 owner;

		internal RectAdjuster(LabelPlacer2 placer)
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
