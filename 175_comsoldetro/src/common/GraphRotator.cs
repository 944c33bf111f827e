/*
 * Rotates every node center and every edge path node of a drawing about a center point by an angle
 * in radians, both read from a RotationState input, using the standard rotation formula.
 * ComputeAngle separately gives the direction between two points as an angle from 0 up to but not
 * including 2·PI.
 */
#pragma warning disable 1591

namespace com.soldetro.common
{
	public class GraphRotator : com.soldetro.common.OrthogonalConnectorRouter
	{
		public GraphRotator() : base()
		{
		}

		protected internal override void Execute()
		{
			com.soldetro.common.RotationState state = (com.soldetro.common.RotationState)this.GetInput();
			com.soldetro.drawing.TSDGraph graph = state.Graph();
			double angle = state.GetAngle();
			double cos = global::java.lang.StrictMath.cos(angle);
			double sin = global::java.lang.StrictMath.sin(angle);
			com.soldetro.drawing.geometry.TSConstPoint center = state.GetCenter();
			for (global::java.util.Iterator nodeIt = graph.nodes().iterator(); nodeIt.hasNext(); )
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)nodeIt.next();
				// For center (0,0), angle PI/2 and a node at (1,0), cos is 0 and sin is 1, so the
				// node moves to (0,1).
				double dx = node.getLocalCenterX() - center.getX();
				double dy = node.getLocalCenterY() - center.getY();
				node.setCenter(center.getX() + dx * cos - dy * sin, center.getY() + dx * sin + dy * cos);
			}
			for (global::java.util.Iterator edgeIt = graph.edges().iterator(); edgeIt.hasNext(); )
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIt.next();
				for (global::java.util.Iterator pathIt = edge.pathNodes().iterator(); pathIt.hasNext(); )
				{
					com.soldetro.drawing.TSPNode pathNode = (com.soldetro.drawing.TSPNode)pathIt.next();
					double dx = pathNode.getLocalCenterX() - center.getX();
					double dy = pathNode.getLocalCenterY() - center.getY();
					pathNode.setCenter(center.getX() + dx * cos - dy * sin, center.getY() + dx * sin + dy * cos);
				}
			}
		}

		public static double ComputeAngle(com.soldetro.drawing.geometry.TSConstPoint tscp1, com.soldetro.drawing.geometry.TSConstPoint tscp2)
		{
			// Differences are rounded to whole numbers first, so a horizontal offset under 0.5
			// counts as zero and yields PI/2, or 3·PI/2 when dy is negative.
			double dx = global::java.lang.Math.round(tscp1.getX() - tscp2.getX());
			double dy = global::java.lang.Math.round(tscp1.getY() - tscp2.getY());
			double angle;
			if (dx == 0)
			{
				angle = global::java.lang.Math.PI / 2.0;
			}
			else
			{
				angle = global::java.lang.StrictMath.atan(global::java.lang.Math.abs(dy / dx));
			}
			// Quadrants follow the signs: dx -3 and dy 4 give atan(4/3), about 0.927, and then PI
			// minus that, about 2.214.
			if (dx >= 0)
			{
				if (dy < 0)
				{
					angle = 2.0 * global::java.lang.Math.PI - angle;
				}
			}
			else
			{
				if (dy < 0)
				{
					angle = angle + global::java.lang.Math.PI;
				}
				else
				{
					angle = global::java.lang.Math.PI - angle;
				}
			}
			return angle;
		}
	}
}
