/*
 * Pairs a segment with the y values its line takes at two given x positions, found by linear
 * interpolation. A sweep line builds one of these for each segment it receives, using its own
 * bounds.
 */
namespace com.soldetro.common
{
	public class SweepSegment : object
	{
		private double startY;
		
		private double endY;
		
		private global::com.soldetro.drawing.geometry.TSConstSegment segment;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SweepSegment(global::com.soldetro.drawing.geometry.TSConstSegment tscs, double d1, double d2)
			: base()
		{
			this.segment = tscs;
			// For example, segment (0,0)-(10,20) with x positions 2 and 5 gives startY 2/10*20 = 4
			// and endY 10.
			this.startY = (d1 - tscs.getX1()) / (tscs.getX2() - tscs.getX1()) * (tscs.getY2() - tscs.getY1()) + tscs.getY1();
			this.endY = (d2 - tscs.getX1()) / (tscs.getX2() - tscs.getX1()) * (tscs.getY2() - tscs.getY1()) + tscs.getY1();
		}
		
		public virtual double GetEndY()
		{
			return this.endY;
		}
		
		public virtual global::com.soldetro.drawing.geometry.TSConstSegment GetSegment()
		{
			return this.segment;
		}
		
		public virtual double GetStartY()
		{
			return this.startY;
		}
	}
}
