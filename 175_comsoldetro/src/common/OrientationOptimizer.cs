/*
 * Rotates a set of offset nodes about a common center to the angle whose bounding box scores best.
 * Each node is treated as a disc of radius GetWeight, approximated by 60 points, and the convex
 * hull of all those points is the shape that gets measured. With the option enabled, a sweep steps
 * through the rotations at which the hull's extreme support edges change and scores each one;
 * otherwise FindBestAngle tries whole-degree steps. Both paths score a box of width w and height h
 * as min(100·tolerance/w, 100/h). RotateNodes then applies the winning angle to every node's
 * offsets.
 */
using System;
using java.util;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class OrientationOptimizer : AlgorithmBase
	{
		public OrientationOptimizer()
		{
			this.circlePoints = new NodeList();
			// One hull index for each of four reference directions, filled by FindExtremeIndices
			// and advanced by ComputeCandidates.
			this.extremeIndices = new int[4];
		}

		/// <summary>
		/// Exposes the center set by ComputeCenter; it is null until Optimize has run.
		/// </summary>
		internal static TSPoint GetCenter(OrientationOptimizer optimizer)
		{
			return optimizer.center;
		}

		private double NormalizeAngle(double angle, double reference)
		{
			// Wraps angle − reference into [0, 2π). For angle −π/2 and reference 0, the first loop
			// adds 2π once and the method returns 3π/2.
			double result = angle - reference;
			while (result < 0.0)
			{
				result += 6.283185307179586;
			}
			while (result >= 6.283185307179586)
			{
				result -= 6.283185307179586;
			}
			return result;
		}

		private double FindBestAngle(TSPoint origin)
		{
			// With 360 steps, each step is 2π/360, which is one degree.
			int steps = 360;
			double step = 6.283185307179586 / (double)steps;
			TSPoint[] relative = new TSPoint[this.hullSize];
			int count = this.hullSize;
			for (int i = 0; i < count; i++)
			{
				relative[i] = new TSPoint(this.hullPoints[i].getX() - origin.getX(), this.hullPoints[i].getY() - origin.getY());
			}
			double bestScore = 0.0;
			double bestStep = 0.0;
			int stepIndex = 1;
			while (stepIndex <= steps)
			{
				int k = 0;
				while (k < this.hullSize)
				{
					// Each pass turns the stored points one more step about origin, so pass k
					// measures them after k cumulative steps rather than turning them from their
					// starting values.
					relative[k].setLocation(this.Rotate(origin, relative[k], step));
					k++;
				}
				double minX = double.MaxValue;
				double maxX = double.MinValue;
				double minY = double.MaxValue;
				double maxY = double.MinValue;
				int j = 0;
				while (j < this.hullSize)
				{
					minX = (double)Math.Min(minX, relative[j].getX());
					maxX = (double)Math.Max(maxX, relative[j].getX());
					minY = (double)Math.Min(minY, relative[j].getY());
					maxY = (double)Math.Max(maxY, relative[j].getY());
					j++;
				}
				double width = maxX - minX;
				double height = maxY - minY;
				// Tolerance weights the width term. With width 50, height 20 and tolerance 1, the
				// two scores are 2 and 5, so the box scores 2.
				double xScore = 100.0 * this.tolerance / width;
				double yScore = 100.0 / height;
				double score = (double)Math.Min(xScore, yScore);
				// The strict comparison keeps the earliest step among equal scores. The result is
				// step·bestStep, for example π/2 when step 90 wins, or 0 when no score exceeds 0.
				if (score > bestScore)
				{
					bestScore = score;
					bestStep = (double)stepIndex;
				}
				stepIndex++;
			}
			return step * bestStep;
		}

		private void RotateNodes(TSPoint center, double angle)
		{
			Iterator iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				OffsetNode node = (OffsetNode)iterator.next();
				TSPoint position = new TSPoint(node.GetOffsetX(), node.GetOffsetY());
				TSPoint rotated = this.Rotate(center, position, angle);
				node.SetOffsetX(rotated.getX());
				node.SetOffsetY(rotated.getY());
			}
		}

		private TSPoint Rotate(TSPoint center, TSPoint point, double angle)
		{
			TSPoint result = new TSPoint();
			// Turns point about center by angle, in the direction that maps center+(1, 0) to
			// center+(0, −1) when angle is π/2.
			result.setX(Math.Cos(angle) * (point.getX() - center.getX()) + Math.Sin(angle) * (point.getY() - center.getY()) + center.getX());
			result.setY(Math.Cos(angle) * (point.getY() - center.getY()) - Math.Sin(angle) * (point.getX() - center.getX()) + center.getY());
			return result;
		}

		private void ReadOptions()
		{
			AdjustmentOptions options = (AdjustmentOptions)this.GetInput();
			this.tolerance = (double)options.GetTolerance();
			this.nodes = options.GetTargetItems();
			this.useCalipers = options.IsEnabled();
		}

		private void BuildHull()
		{
			int segments = 60;
			double[] sines = new double[segments];
			double[] cosines = new double[segments];
			int i = 0;
			while (i < segments)
			{
				sines[i] = Math.Sin((double)i * 2.0 * 3.141592653589793 / (double)segments);
				cosines[i] = Math.Cos((double)i * 2.0 * 3.141592653589793 / (double)segments);
				i++;
			}
			Iterator iterator = this.nodes.iterator();
			while (iterator.hasNext())
			{
				OffsetNode node = (OffsetNode)iterator.next();
				int j = 0;
				while (j < segments)
				{
					// Each node contributes 60 points at distance GetWeight from its offset
					// position. These points accumulate in circlePoints until ClearState empties
					// it.
					this.circlePoints.add(new TSPoint(node.GetOffsetX() + node.GetWeight() * sines[j], node.GetOffsetY() + node.GetWeight() * cosines[j]));
					j++;
				}
			}
			ItemListHolder holder = new ItemListHolder();
			holder.SetItems(this.circlePoints);
			ConvexHullAlgorithm hullAlgorithm = new ConvexHullAlgorithm();
			hullAlgorithm.Initialize((GraphObjectBase)holder);
			hullAlgorithm.RunStep();
			HullResult hull = (HullResult)hullAlgorithm.GetOutput();
			this.hullSize = hull.GetPoints().size();
			this.hullPoints = new TSPoint[this.hullSize];
			int index = 0;
			Iterator hullIterator = hull.GetPoints().iterator();
			while (hullIterator.hasNext())
			{
				this.hullPoints[index] = (TSPoint)hullIterator.next();
				index++;
			}
		}

		private void ComputeCenter()
		{
			this.center = new TSPoint();
			int i = 0;
			// The center is the plain average of the hull vertices, not the area centroid of the
			// hull.
			while (i < this.hullSize)
			{
				this.center.setX(this.center.getX() + this.hullPoints[i].getX());
				this.center.setY(this.center.getY() + this.hullPoints[i].getY());
				i++;
			}
			this.center.setX(this.center.getX() / (double)this.hullSize);
			this.center.setY(this.center.getY() / (double)this.hullSize);
		}

		private void ComputeEdgeProjections()
		{
			this.projections = new TSPoint[this.hullSize];
			if (this.projectionTargets == null)
			{
				this.projectionTargets = new TSHashMap(this.hullSize);
			}
			int i = 0;
			while (i < this.hullSize)
			{
				TSPoint current = this.hullPoints[i];
				TSPoint next = this.hullPoints[(i + 1) % this.hullSize];
				// a, b and c describe the line ax + by + c = 0 through the edge's two endpoints.
				// The expression below is the foot of the perpendicular dropped from the center
				// onto that line.
				double a = current.getY() - next.getY();
				double b = next.getX() - current.getX();
				double c = current.getX() * next.getY() - current.getY() * next.getX();
				double d = a * this.center.getY() - b * this.center.getX();
				TSPoint foot = new TSPoint((-a * c - b * d) / (a * a + b * b), (a * d - b * c) / (a * a + b * b));
				// The map links each foot back to the edge's end vertex. It is keyed by the same
				// objects placed in projections, so the link survives the sort that reorders that
				// array.
				this.projectionTargets.put(foot, next);
				this.projections[i] = foot;
				i++;
			}
			TSSort.sort(this.projections, new AngleComparator(this));
		}

		private void FindExtremeIndices()
		{
			int i = 0;
			while (i < 4)
			{
				this.extremeIndices[i] = -1;
				i++;
			}
			i = 0;
			int count = this.hullSize;
			while (i < count)
			{
				// Each reference direction has its own slot: index 2 for 0, 1 for π/2, 3 for −π/2
				// and 0 for −π. For each slot, the code keeps the projection whose angle has the
				// smallest wrapped difference from that direction.
				if (this.extremeIndices[2] == -1 || this.NormalizeAngle(this.angles[this.extremeIndices[2]], 0.0) > this.NormalizeAngle(this.angles[i], 0.0))
				{
					this.extremeIndices[2] = i;
				}
				if (this.extremeIndices[1] == -1 || this.NormalizeAngle(this.angles[this.extremeIndices[1]], 1.5707963267948966) > this.NormalizeAngle(this.angles[i], 1.5707963267948966))
				{
					this.extremeIndices[1] = i;
				}
				if (this.extremeIndices[3] == -1 || this.NormalizeAngle(this.angles[this.extremeIndices[3]], -1.5707963267948966) > this.NormalizeAngle(this.angles[i], -1.5707963267948966))
				{
					this.extremeIndices[3] = i;
				}
				if (this.extremeIndices[0] == -1 || this.NormalizeAngle(this.angles[this.extremeIndices[0]], -3.141592653589793) > this.NormalizeAngle(this.angles[i], -3.141592653589793))
				{
					this.extremeIndices[0] = i;
				}
				i++;
			}
		}

		private void ComputeCandidates()
		{
			double rotation = 0.0;
			this.candidates = new TSPair[4 * this.hullSize];
			int i = 0;
			while (i < 4 * this.hullSize)
			{
				double minDelta = 4.0;
				int minSide = 0;
				for (int side = 0; side < 4; side++)
				{
					double delta = 0.0;
					// The next projection's angle plus the rotation so far is brought down to at
					// most π. Delta is then how far that angle still is from this side's reference
					// direction.
					double nextAngle = this.angles[(this.extremeIndices[side] + 1) % this.hullSize] + rotation;
					while (nextAngle > 3.141592653589793)
					{
						nextAngle -= 6.283185307179586;
					}
					if (side == 0)
					{
						delta = 3.141592653589793 - nextAngle;
					}
					else if (side == 1)
					{
						delta = 1.5707963267948966 - nextAngle;
					}
					else if (side == 2)
					{
						delta = -nextAngle;
					}
					else if (side == 3)
					{
						delta = -1.5707963267948966 - nextAngle;
					}
					// The side with the smallest delta advances next. minDelta starts at 4.0, and
					// on ties the lower side index wins.
					if (delta < minDelta)
					{
						minDelta = delta;
						minSide = side;
					}
				}
				rotation += minDelta;
				// The end vertices tied to the four extreme projections are turned back by the
				// accumulated rotation. Their x and y spreads give the width and height that get
				// scored.
				TSPoint left = this.Rotate(this.center, (TSPoint)this.projectionTargets.get(this.projections[this.extremeIndices[0]]), -rotation);
				TSPoint top = this.Rotate(this.center, (TSPoint)this.projectionTargets.get(this.projections[this.extremeIndices[1]]), -rotation);
				TSPoint right = this.Rotate(this.center, (TSPoint)this.projectionTargets.get(this.projections[this.extremeIndices[2]]), -rotation);
				TSPoint bottom = this.Rotate(this.center, (TSPoint)this.projectionTargets.get(this.projections[this.extremeIndices[3]]), -rotation);
				double xScore = 100.0 * this.tolerance / (right.getX() - left.getX());
				double yScore = 100.0 / (top.getY() - bottom.getY());
				double score = (double)Math.Min(xScore, yScore);
				// The candidate stores the negated rotation together with its score. The side that
				// moved then advances its extreme index by one, wrapping around the hull.
				this.candidates[i] = new TSPair(new java.lang.Double(-rotation), new java.lang.Double(score));
				this.extremeIndices[minSide] = (this.extremeIndices[minSide] + 1) % this.hullSize;
				i++;
			}
		}

		private double SelectBestAngle()
		{
			// Picks the first candidate with the highest positive score, then folds its angle into
			// (−π/2, π/2], since a half-turn leaves the box's width and height unchanged. For
			// −2.0, adding π gives about 1.14, which is kept; for −0.5, adding π gives about 2.64,
			// which is nearer π than 0, so π is subtracted back to −0.5.
			double bestScore = 0.0;
			double bestAngle = 0.0;
			for (int i = 0; i < 4 * this.hullSize; i++)
			{
				if (((java.lang.Double)this.candidates[i].getSecondObject()).doubleValue() > bestScore)
				{
					bestAngle = ((java.lang.Double)this.candidates[i].getFirstObject()).doubleValue();
					bestScore = ((java.lang.Double)this.candidates[i].getSecondObject()).doubleValue();
				}
			}
			while (bestAngle <= 0.0)
			{
				bestAngle += 3.141592653589793;
			}
			if (bestAngle > Math.Abs(bestAngle - 3.141592653589793))
			{
				bestAngle -= 3.141592653589793;
			}
			return bestAngle;
		}

		protected internal override void Optimize()
		{
			this.ReadOptions();
			this.BuildHull();
			this.ComputeCenter();
			if (this.useCalipers)
			{
				this.ComputeEdgeProjections();
				// Angles are computed after the sort, so angles[i] always matches projections[i].
				this.angles = new double[this.hullSize];
				for (int i = 0; i < this.hullSize; i++)
				{
					this.angles[i] = Math.Atan2(this.projections[i].getY() - this.center.getY(), this.projections[i].getX() - this.center.getX());
				}
				this.FindExtremeIndices();
				this.ComputeCandidates();
				this.RotateNodes(this.center, this.SelectBestAngle());
				return;
			}
			double angle = (double)this.FindBestAngle(this.center);
			this.RotateNodes(this.center, angle);
		}

		protected internal override void ClearState()
		{
			// Both collections are reused across runs rather than recreated, so they are emptied
			// here.
			if (this.projectionTargets != null)
			{
				this.projectionTargets.clear();
			}
			if (this.circlePoints != null)
			{
				this.circlePoints.clear();
			}
			base.ClearState();
		}

		private double tolerance;

		private java.util.List nodes;

		private java.util.List circlePoints;

		private bool useCalipers;

		private TSPoint[] hullPoints;

		private int hullSize;

		private TSPoint center;

		private double[] angles;

		private TSPoint[] projections;

		private int[] extremeIndices;

		private TSPair[] candidates;

		private java.util.Map projectionTargets;
	}
}
