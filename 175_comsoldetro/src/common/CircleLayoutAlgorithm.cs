using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Packs circles along x, then along y by swapping axes, so that overlapping circles end up
	/// separated by solving difference constraints.
	/// </summary>
	public class CircleLayoutAlgorithm : AlgorithmBase
	{
		/// <summary>
		/// Returns the x gap needed so the two circles just touch, given their y offset. Example:
		/// radii 3 and 2, dy 3 gives sqrt(25 - 9) = 4. Unless fullSeparation, a pair already closer
		/// in x keeps its direction, scaled to the summed radii.
		/// </summary>
		private double ComputeSeparation(TSCircle first, TSCircle second, bool fullSeparation)
		{
			int num = (fullSeparation ? 1 : 0);
			double num2 = unchecked((double)(first.getRadius() + second.getRadius()));
			double num3 = unchecked((double)(second.getY() - first.getY()));
			double num4 = unchecked((double)(second.getX() - first.getX()));
			double num5 = (double)Math.sqrt(num2 * num2 - num3 * num3);
			double result = num5;
			if (num4 < num5 && num == 0)
			{
				double num6 = (double)Math.sqrt(num4 * num4 + num3 * num3);
				// Coincident centres have no direction, so the touching distance is used.
				if (num6 != 0.0)
				{
					result = (double)(num4 * num2 / num6);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps each circle near its current x and adds a minimum separation for each overlapping
		/// pair, then writes the solved x back.
		/// </summary>
		private void PackHorizontally(bool fullSeparation)
		{
			int num = (fullSeparation ? 1 : 0);
			CollectionGraph overlapGraph = this.BuildOverlapGraph();
			DifferenceConstraintSolver solver = new DifferenceConstraintSolver();
			// Runs before the solver instance is built.
			ConstraintSolver4.InitializeClass();
			ConstraintSolver4 constraints = new ConstraintSolver4(this.circles.size());
			Iterator iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle tSCircle = (TSCircle)iterator.next();
				constraints.AddSquaredTerm(tSCircle, tSCircle.getX(), 1.0);
			}
			iterator = overlapGraph.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tSEdge = (TSEdge)iterator.next();
				DataNode sourceNode = (DataNode)tSEdge.getSourceNode();
				DataNode targetNode = (DataNode)tSEdge.getTargetNode();
				TSCircle sourceCircle = (TSCircle)sourceNode.GetValue();
				TSCircle targetCircle = (TSCircle)targetNode.GetValue();
				constraints.AddSeparation(sourceCircle, targetCircle, this.ComputeSeparation(sourceCircle, targetCircle, num != 0));
			}
			constraints.SetConverged(false);
			constraints.SetStepSize(0.01);
			((AlgorithmBase)solver).a((GraphObjectBase)constraints);
			solver.c();
			EdgeValueLookup positions = (EdgeValueLookup)solver.d();
			iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle tSCircle2 = (TSCircle)iterator.next();
				tSCircle2.setX(positions.GetValue(tSCircle2));
			}
		}

		/// <summary>
		/// Finds overlapping circle pairs by sweeping the circles in x order; each edge holds two
		/// circles as node values.
		/// </summary>
		private CollectionGraph BuildOverlapGraph()
		{
			SortingTask task = new SortingTask();
			SortedPipeline pipeline = new SortedPipeline();
			pipeline.SetComparator(new CircleXComparator(this));
			((ItemGroup)pipeline).SetTarget((IWeightProvider)new CircleBoundsAdapter(this));
			((ItemGroup)pipeline).SetEnabled(true);
			((ItemGroup)pipeline).SetItems((java.util.Collection)this.circles);
			task.a((GraphObjectBase)pipeline);
			task.c();
			GraphHolder holder = (GraphHolder)task.d();
			return holder.GetGraph();
		}

		private void SwapCoordinates()
		{
			Iterator iterator = this.circles.iterator();
			while (iterator.hasNext())
			{
				TSCircle tSCircle = (TSCircle)iterator.next();
				double x = unchecked((double)tSCircle.getX());
				tSCircle.setX(tSCircle.getY());
				tSCircle.setY(x);
			}
		}

		/// <summary>
		/// First pass packs along x with direction-preserving gaps; the second runs on swapped axes
		/// with full separation. The final swap restores the original axes.
		/// </summary>
		protected internal override void Execute()
		{
			ListSource source = (ListSource)this.e();
			this.circles = source.GetEntries();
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
