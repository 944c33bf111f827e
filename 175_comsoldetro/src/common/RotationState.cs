/*
 * Carries the angle of a rotation, in radians as GraphRotator uses it, and its center, alongside
 * the graph held by LayoutSettings2. Both constructors start at angle 0 about the origin, and the
 * graph constructor also stores the graph.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class RotationState : com.soldetro.common.LayoutSettings2
	{
		internal double angle;

		internal com.soldetro.drawing.geometry.TSConstPoint center;

		public RotationState(com.soldetro.drawing.TSDGraph tsdg) : base()
		{
			angle = 0;
			this.center = new com.soldetro.drawing.geometry.TSConstPoint(0.0, 0.0);
			this.Graph(tsdg);
		}

		public virtual void SetAngle(double d)
		{
			angle = d;
		}

		public virtual void SetCenter(com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			this.center = tscp;
		}

		public RotationState() : base()
		{
			angle = 0;
			this.center = new com.soldetro.drawing.geometry.TSConstPoint(0.0, 0.0);
		}

		public virtual double GetAngle()
		{
			return angle;
		}

		public virtual com.soldetro.drawing.geometry.TSConstPoint GetCenter()
		{
			return this.center;
		}
	}
}
