/*
 * Turns an unconstrained drawing about its own center to the angle whose width-to-height ratio
 * comes closest to the value read from Padding. It tries a series of angles with a GraphRotator
 * that shares one RotationState, undoes each trial before the next, and then applies the best
 * angle.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class AspectRatioRotator : com.soldetro.common.OrthogonalConnectorRouter
	{
		public AspectRatioRotator() : base()
		{
		}

		protected internal override void Execute()
		{
			com.soldetro.common.LayoutSettings2 settings = (com.soldetro.common.LayoutSettings2)this.GetInput();
			// Rotation runs only when there is no constraint manager or it holds zero constraints.
			if (settings.ConstraintManager() == null || settings.ConstraintManager().numberOfConstraints() == 0)
			{
				com.soldetro.drawing.TSDGraph graph = settings.Graph();
				com.soldetro.common.GraphRotator rotator = new com.soldetro.common.GraphRotator();
				com.soldetro.common.RotationState rotation = new com.soldetro.common.RotationState(graph);
				((com.soldetro.common.AlgorithmBase)rotator).Initialize((com.soldetro.common.GraphObjectBase)rotation);
				graph.updateBounds();
				com.soldetro.drawing.geometry.TSConstPoint center = graph.getLocalCenter();
				rotation.SetCenter(center);
				double targetRatio = settings.Padding();
				double bestAngle = 0;
				double ratio = graph.getLocalWidth() / graph.getLocalHeight();
				double bestDifference = global::java.lang.Math.abs(ratio - targetRatio);
				double angle = 0;
				// Angles step by about 0.3927 radians while below PI. Angle 0 is tried too, but
				// only a strictly smaller difference replaces the best, so ties keep the earlier
				// angle.
				while (angle < global::java.lang.Math.PI)
				{
					rotation.SetAngle(angle);
					rotator.RunStep();
					graph.updateBounds();
					ratio = graph.getLocalWidth() / graph.getLocalHeight();
					double difference = global::java.lang.Math.abs(ratio - targetRatio);
					if (difference < bestDifference)
					{
						bestAngle = angle;
						bestDifference = difference;
					}
					// Rotating back by the negated angle returns the nodes to where they were, so
					// each trial starts from the original layout.
					rotation.SetAngle(-angle);
					rotator.RunStep();
					angle = angle + 0.39269908169872414;
				}
				rotation.SetAngle(bestAngle);
				rotator.RunStep();
				graph.updateBounds();
			}
		}
	}
}
