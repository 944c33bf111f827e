/*
 * Moves circles apart in two passes: first along x, then along the original y by swapping each
 * circle's coordinates, packing horizontally again, and swapping back. Each pass links circles
 * through a graph built by a pipeline sorted on x. It adds one squared term per circle, anchored
 * at its current x, and one separation constraint per graph edge. A difference-constraint solver
 * then returns the new x values. Execute must set the shared circles field before either pass
 * runs.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public class CircleLayoutAlgorithm : AlgorithmBase
	{
		/// <summary>
		/// Returns the horizontal gap at which two circles touch given their vertical offset. For
		/// example, radii 3 and 2 give radiusSum 5, and dy 3 gives touchingGap 4. When dx 2 is
		/// below that and fullSeparation is false, distance is about 3.606, so the result is
		/// 2*5/3.606, about 2.77.
		/// </summary>
		private double ComputeSeparation(TSCircle first, TSCircle second, bool fullSeparation)
		{
			double radiusSum = unchecked((double)(first.getRadius() + second.getRadius()));
			double dy = unchecked((double)(second.getY() - first.getY()));
			double dx = unchecked((double)(second.getX() - first.getX()));
			double touchingGap = (double)Math.sqrt(radiusSum * radiusSum - dy * dy);
			double result = touchingGap;
			if (dx < touchingGap && !fullSeparation)
			{
				double distance = (double)Math.sqrt(dx * dx + dy * dy);
				// Coincident centres skip the division and keep touchingGap.
				if (distance != 0.0)
				{
					result = (double)(dx * radiusSum / distance);
				}
			}
			return result;
		}

		private void PackHorizontally(bool fullSeparation)
		{
			CollectionGraph overlapGraph = this.BuildOverlapGraph();
			DifferenceConstraintSolver solver = new DifferenceConstraintSolver();
			// Class setup has to run before the instance is built.
			ConstraintSolver4.InitializeClass();
			ConstraintSolver4 constraints = new ConstraintSolver4(this.circles.size());
			Iterator iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle circle = (TSCircle)iterator.next();
				constraints.AddSquaredTerm(circle, circle.getX(), 1.0);
			}
			iterator = overlapGraph.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				DataNode sourceNode = (DataNode)edge.getSourceNode();
				DataNode targetNode = (DataNode)edge.getTargetNode();
				TSCircle sourceCircle = (TSCircle)sourceNode.GetValue();
				TSCircle targetCircle = (TSCircle)targetNode.GetValue();
				constraints.AddSeparation(sourceCircle, targetCircle, this.ComputeSeparation(sourceCircle, targetCircle, fullSeparation));
			}
			constraints.SetConverged(false);
			constraints.SetStepSize(0.01);
			((AlgorithmBase)solver).Initialize((GraphObjectBase)constraints);
			solver.RunStep();
			EdgeValueLookup positions = (EdgeValueLookup)solver.GetOutput();
			iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle circle = (TSCircle)iterator.next();
				circle.setX(positions.GetValue(circle));
			}
		}

		private CollectionGraph BuildOverlapGraph()
		{
			SortingTask task = new SortingTask();
			SortedPipeline pipeline = new SortedPipeline();
			pipeline.SetComparator(new CircleXComparator(this));
			((ItemGroup)pipeline).SetTarget((IWeightProvider)new CircleBoundsAdapter(this));
			((ItemGroup)pipeline).SetEnabled(true);
			((ItemGroup)pipeline).SetItems((java.util.Collection)this.circles);
			task.Initialize((GraphObjectBase)pipeline);
			task.RunStep();
			GraphHolder holder = (GraphHolder)task.GetOutput();
			return holder.GetGraph();
		}

		private void SwapCoordinates()
		{
			Iterator iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle circle = (TSCircle)iterator.next();
				double x = unchecked((double)circle.getX());
				circle.setX(circle.getY());
				circle.setY(x);
			}
		}

		protected internal override void Execute()
		{
			ListSource source = (ListSource)this.GetInput();
			this.circles = source.GetEntries();
			// The first pass allows the partial, centre-line gap, and the second pass on y demands
			// the full touching gap.
			this.PackHorizontally(false);
			this.SwapCoordinates();
			this.PackHorizontally(true);
			this.SwapCoordinates();
		}

		private List circles;

		public CircleLayoutAlgorithm()
		{
		}
	}
}
