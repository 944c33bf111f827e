/*
 * Keeps linear constraints between variables as edges of a DifferenceGraph, where an edge from a
 * to b with weight w demands b ≥ a + w, and answers feasibility and slack questions by trial
 * insertion. Each method opens a graph checkpoint and adds edges. It rolls the edges back when the
 * graph reports a positive cycle, then closes the checkpoint so that accepted edges merge into the
 * enclosing one. Positions are read relative to a shared source node, and the Try methods return
 * true when the constraint was rejected.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class ConstraintSolver3 : java.lang.Object
	{
		/// <summary>
		/// One map holds both directions: each object maps to its variable, and each variable maps
		/// back to its object.
		/// </summary>
		private Map nodeMap;

		private DifferenceGraph graph;

		public virtual DifferenceGraph GetGraph()
		{
			return graph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddUpperBound(ValueWrapper variable, double bound)
		{
			graph.BeginCheckpoint();
			// Imposes position ≥ bound relative to the source node; true means the edge was
			// rejected and undone.
			bool result = AddEdgeFromSource(variable, bound) ? true : false;
			if (result)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddOrdering(ValueWrapper first, ValueWrapper second)
		{
			return TryAddBoundedGap(first, second, 0.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddSeparation(ValueWrapper first, ValueWrapper second, double gap)
		{
			graph.BeginCheckpoint();
			// Requires second ≥ first + gap; true means rejected.
			bool result = (graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), gap) != null) ? false : true;
			if (result)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double ComputeMaxGap(ValueWrapper first, ValueWrapper middle, ValueWrapper last)
		{
			double result;
			if (first == last)
			{
				result = -1.0;
			}
			else
			{
				// Starts from half the slack between first and last; for example, a slack of 40
				// gives 20, so middle may sit gap from each end. ComputeSlack leaves its own
				// first/last constraints in place when it succeeds.
				double gap = ComputeSlack(first, last) / 2.0;
				bool conflict = true;
				int iteration = 0;
				// Each rejected try lowers gap by the cycle gap the graph reported and undoes that
				// try, while an accepted try keeps both edges. The loop stops after 1000 tries or
				// once gap is negative, and -1 then signals failure.
				while (conflict && gap >= 0.0)
				{
					int current = iteration;
					iteration++;
					if (current >= 1000)
					{
						break;
					}
					graph.BeginCheckpoint();
					conflict = ((graph.AddConstraintEdge(first.GetWrapped(), middle.GetWrapped(), gap) != null) ? false : true);
					if (!conflict)
					{
						conflict = ((graph.AddConstraintEdge(middle.GetWrapped(), last.GetWrapped(), gap) != null) ? false : true);
					}
					if (conflict)
					{
						gap -= graph.GetCycleGap();
						graph.Rollback();
					}
					graph.EndCheckpoint();
				}
				if (conflict || gap < 0.0)
				{
					gap = -1.0;
				}
				result = gap;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AddEdgeFromSource(ValueWrapper variable, double weight)
		{
			return ((graph.AddConstraintEdge(graph.GetOrCreateSource(), variable.GetWrapped(), weight) != null) ? false : true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AddEdgeToSource(ValueWrapper variable, double weight)
		{
			return ((graph.AddConstraintEdge(variable.GetWrapped(), graph.GetOrCreateSource(), -weight) != null) ? false : true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ValueWrapper GetOrCreateVariable(object obj)
		{
			// A miss creates a graph node, and addNode applies whatever graph-wide bounds are set
			// at that moment.
			ValueWrapper variable = (ValueWrapper)nodeMap.get(obj);
			if (variable == null)
			{
				ValuedNode node = (ValuedNode)graph.addNode();
				variable = new ValueWrapper(node);
				nodeMap.put(obj, variable);
				nodeMap.put(variable, obj);
			}
			return variable;
		}

		public virtual void SetNodeMap(Map map)
		{
			nodeMap = map;
		}

		public virtual Map GetNodeMap()
		{
			return nodeMap;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetPosition(ValueWrapper variable)
		{
			// Measured from the source node, which is created at value 0 if it does not exist yet.
			return variable.GetWrapped().GetValue() - graph.GetOrCreateSource().GetValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double ComputeMinGap(ValueWrapper first, ValueWrapper second)
		{
			double result = -1.0;
			graph.BeginCheckpoint();
			// The forward probe is rolled back at once, so when forward wins it is recomputed to
			// reinstate its edges. The result is the slack alone and does not say which direction
			// was kept.
			double forward = ComputeSlack(first, second);
			graph.Rollback();
			graph.EndCheckpoint();
			graph.BeginCheckpoint();
			double backward = ComputeSlack(second, first);
			// Only backward fits, so its edges are kept, still in the open checkpoint.
			if (forward < 0.0 && backward >= 0.0)
			{
				graph.EndCheckpoint();
				result = backward;
			}
			else
			{
				if (backward < 0.0 && forward >= 0.0)
				{
					graph.Rollback();
					graph.EndCheckpoint();
					return ComputeSlack(first, second);
				}
				// Ties go to the forward direction.
				if (forward <= backward)
				{
					graph.Rollback();
					graph.EndCheckpoint();
					result = ComputeSlack(first, second);
				}
				else if (backward < forward)
				{
					graph.EndCheckpoint();
					result = backward;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddBoundedGap(ValueWrapper first, ValueWrapper second, double gap)
		{
			graph.BeginCheckpoint();
			// With both edges, second = first + gap exactly; for example, gap 5 with first at 10
			// pins second to 15. TryAddOrdering passes gap 0, which makes the positions equal.
			bool conflict = (graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), gap) != null) ? false : true;
			if (!conflict)
			{
				conflict = ((graph.AddConstraintEdge(second.GetWrapped(), first.GetWrapped(), -gap) != null) ? false : true);
			}
			if (conflict)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return conflict;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddFixedBound(ValueWrapper variable, double bound)
		{
			graph.BeginCheckpoint();
			// Adds position ≥ bound and position ≤ bound, which fixes the position at bound.
			bool conflict = AddEdgeFromSource(variable, bound) ? true : false;
			if (!conflict)
			{
				conflict = (AddEdgeToSource(variable, bound) ? true : false);
			}
			if (conflict)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return conflict;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double ComputeMaxShiftRight(ValueWrapper variable, double bound)
		{
			// First imposes position ≥ bound, then searches upward from bound for the smallest
			// ceiling the graph accepts for position ≤ value. Each rejected try raises the ceiling
			// by the reported cycle gap, for up to 100 tries. A negative bound skips the loop and
			// yields -1. Accepted constraints stay in the graph.
			double value = bound;
			graph.BeginCheckpoint();
			bool conflict = TryAddUpperBound(variable, bound) ? true : false;
			if (conflict)
			{
				graph.Rollback();
			}
			else
			{
				int maxIterations = 100;
				int iteration = 0;
				conflict = true;
				while (conflict && value >= 0.0)
				{
					int current = iteration;
					iteration++;
					if (current >= maxIterations)
					{
						break;
					}
					graph.BeginCheckpoint();
					conflict = (TryAddLowerBound(variable, value) ? true : false);
					if (conflict)
					{
						graph.Rollback();
						value += graph.GetCycleGap();
					}
					graph.EndCheckpoint();
				}
			}
			if (conflict || value < 0.0)
			{
				value = -1.0;
			}
			graph.EndCheckpoint();
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double ComputeMaxShiftLeft(ValueWrapper variable, double bound)
		{
			// Mirror of ComputeMaxShiftRight: imposes position ≤ bound, then searches downward for
			// the largest floor accepted for position ≥ value, lowering it by each cycle gap.
			// Dropping below 0 yields -1.
			double value = bound;
			graph.BeginCheckpoint();
			bool conflict = (TryAddLowerBound(variable, bound) ? true : false);
			if (conflict)
			{
				graph.Rollback();
			}
			else
			{
				int maxIterations = 100;
				int iteration = 0;
				conflict = true;
				while (conflict && value >= 0.0)
				{
					int current = iteration;
					iteration++;
					if (current >= maxIterations)
					{
						break;
					}
					graph.BeginCheckpoint();
					conflict = (TryAddUpperBound(variable, value) ? true : false);
					if (conflict)
					{
						graph.Rollback();
						value -= graph.GetCycleGap();
					}
					graph.EndCheckpoint();
				}
			}
			if (conflict || value < 0.0)
			{
				value = -1.0;
			}
			graph.EndCheckpoint();
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintSolver3(int capacity)
		{
			// Opens the base checkpoint that later EndCheckpoint calls merge into; without it
			// GetCheckpoint would find no entry.
			graph = new DifferenceGraph();
			graph.BeginCheckpoint();
			nodeMap = new TSHashMap(capacity);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintSolver3() : this(32)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetTolerance(double tolerance)
		{
			graph.SetTolerance(tolerance);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ValueWrapper GetVariable(object obj)
		{
			return (ValueWrapper)nodeMap.get(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object GetMappedObject(ValueWrapper variable)
		{
			return nodeMap.get(variable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddLowerBound(ValueWrapper variable, double bound)
		{
			graph.BeginCheckpoint();
			// Imposes position ≤ bound via a variable→source edge of weight -bound; true means
			// rejected.
			bool result = AddEdgeToSource(variable, bound) ? true : false;
			if (result)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double ComputeSlack(ValueWrapper first, ValueWrapper second)
		{
			// Requires second ≥ first, then finds the smallest slack, stepping up from 0 by each
			// reported cycle gap, for which second ≤ first + slack is also accepted. For example,
			// a reported gap of 30 on the first try makes the next try use 30. On success both
			// constraints remain; on failure or after 100 tries everything is rolled back and -1
			// is returned.
			double slack = 0.0;
			graph.BeginCheckpoint();
			bool conflict = (graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), 0.0) != null) ? false : true;
			if (!conflict)
			{
				int maxIterations = 100;
				int iteration = 0;
				conflict = true;
				while (conflict && slack >= 0.0)
				{
					int current = iteration;
					iteration++;
					if (current >= maxIterations)
					{
						break;
					}
					graph.BeginCheckpoint();
					conflict = (TryAddSeparation(second, first, -slack) ? true : false);
					if (conflict)
					{
						graph.Rollback();
						slack += graph.GetCycleGap();
					}
					graph.EndCheckpoint();
				}
			}
			if (conflict || slack < 0.0)
			{
				slack = -1.0;
			}
			if (conflict)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return slack;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddOrderedSeparation(ValueWrapper first, ValueWrapper second, double gap)
		{
			graph.BeginCheckpoint();
			bool forwardConflict = (graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), gap) != null) ? false : true;
			// Distance between the two node values after the forward edge; it is used to prefer
			// the direction that leaves them closer together.
			double forwardDistance = (double)java.lang.Math.abs(first.GetWrapped().GetValue() - second.GetWrapped().GetValue());
			graph.Rollback();
			bool backwardConflict = (graph.AddConstraintEdge(second.GetWrapped(), first.GetWrapped(), gap) != null) ? false : true;
			double backwardDistance = (double)java.lang.Math.abs(first.GetWrapped().GetValue() - second.GetWrapped().GetValue());
			// Forward is kept when it alone fits, or when it fits with no larger distance.
			// Otherwise the backward edges still open are kept, or everything is rolled back if
			// both fail. Returns true only when neither direction fits.
			if ((!forwardConflict && backwardConflict) || (!forwardConflict && forwardDistance <= backwardDistance))
			{
				graph.Rollback();
				graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), gap);
			}
			else if (backwardConflict)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return forwardConflict && backwardConflict;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TryAddEquality(ValueWrapper first, ValueWrapper second, double gap)
		{
			graph.BeginCheckpoint();
			// Edges of weight -gap in both directions give second ≥ first - gap and first ≥ second
			// - gap, so the two positions differ by at most gap.
			bool conflict = (graph.AddConstraintEdge(first.GetWrapped(), second.GetWrapped(), -gap) != null) ? false : true;
			if (!conflict)
			{
				conflict = ((graph.AddConstraintEdge(second.GetWrapped(), first.GetWrapped(), -gap) != null) ? false : true);
			}
			if (conflict)
			{
				graph.Rollback();
			}
			graph.EndCheckpoint();
			return conflict;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetLowerBound(double bound)
		{
			// Bounds are read by addNode, so they affect only variables created afterwards.
			graph.SetLowerBound(bound);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetUpperBound(double bound)
		{
			graph.SetUpperBound(bound);
		}
	}
}
