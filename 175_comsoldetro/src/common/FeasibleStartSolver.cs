/*
 * Finds a starting position for a SpacingModel's variables that nearly meets its separation and
 * equality constraints, then hands the model to BaselineAdjuster. ComputeFeasibleStart turns the
 * model into a constraint graph with one node per position and edges per constraint. It lets
 * SlackBalancer adjust node and edge values and copies them back into the positions array and the
 * separation pairs. It then measures the largest remaining violation, throws a TSServiceException
 * when it exceeds the model's vertical gap, and otherwise passes a slightly enlarged violation to
 * ApplyStepSize; Run calls it before marking the model converged and running the adjuster.
 */
using System;
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile("(TSMinSeparationFunctionSolver.java:1)")]
	public class FeasibleStartSolver : global::com.soldetro.common.AlgorithmBase
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FeasibleStartSolver()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeFeasibleStart()
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::com.soldetro.common.SpacingModel model = (global::com.soldetro.common.SpacingModel)this.GetInput();
			global::com.soldetro.graph.PrinoVan prinoVan = new global::com.soldetro.graph.PrinoVan();
			global::com.soldetro.common.SweepValueStore store = new global::com.soldetro.common.SweepValueStore();
			((global::com.soldetro.common.GraphHolder2)store).SetGraph(prinoVan);
			int size = model.GetSize();
			store.AllocateNodeValues(size);
			global::com.soldetro.graph.TSNode[] nodes = new global::com.soldetro.graph.TSNode[size];
			double[] positions = model.GetPositions();
			for (int k = 0; k < size; k++)
			{
				nodes[k] = prinoVan.addNode();
				// Each graph node starts at the model's current position for the same index, so
				// node k stands for variable k.
				store.SetNodeValue(nodes[k], positions[k]);
			}
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.List separations = model.GetSeparations();
			global::java.util.List equalities = model.GetEqualities();
			store.AllocateEdgeValues(separations.size() + equalities.size());
			global::java.util.Iterator iterator = separations.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.common.WeightedPair2 pair = (global::com.soldetro.common.WeightedPair2)iterator.next();
				// A separation becomes one edge from Low to High, carrying its pair as user object
				// so the balanced weight can be written back later; the left value is the pair's
				// weight and the right value the model's length for it.
				global::com.soldetro.graph.TSEdge edge = prinoVan.addEdge(nodes[pair.Low], nodes[pair.High]);
				((global::com.soldetro.graph.PrinoVanObject)edge).setUserObject(pair);
				store.SetLeftEdgeValue(edge, pair.Weight);
				store.SetRightEdgeValue(edge, model.GetLength(pair));
			}
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			global::java.util.Iterator equalityIterator = equalities.iterator();
			while (equalityIterator.hasNext())
			{
				global::com.soldetro.common.WeightedPair2 equality = (global::com.soldetro.common.WeightedPair2)equalityIterator.next();
				// An equality becomes two opposite edges valued +weight and -weight; they carry no
				// user object, so the write-back loop below skips them.
				global::com.soldetro.graph.TSEdge forwardEdge = prinoVan.addEdge(nodes[equality.Low], nodes[equality.High]);
				store.SetLeftEdgeValue(forwardEdge, equality.Weight);
				store.SetRightEdgeValue(forwardEdge, equality.Weight);
				global::com.soldetro.graph.TSEdge backwardEdge = prinoVan.addEdge(nodes[equality.High], nodes[equality.Low]);
				store.SetLeftEdgeValue(backwardEdge, -equality.Weight);
				store.SetRightEdgeValue(backwardEdge, -equality.Weight);
			}
			global::com.soldetro.common.SlackBalancer balancer = new global::com.soldetro.common.SlackBalancer();
			((global::com.soldetro.common.AlgorithmBase)balancer).Initialize((global::com.soldetro.common.GraphObjectBase)store);
			balancer.RunStep();
			global::com.soldetro.common.EdgeNodeValues values = (global::com.soldetro.common.EdgeNodeValues)balancer.GetOutput();
			for (int j = 0; j < size; j++)
			{
				// Writes the balanced node values into the array returned by GetPositions, which
				// the violation checks below read.
				positions[j] = values.GetNodeValue(nodes[j]);
			}
			global::java.util.Iterator edgeIterator = prinoVan.edges().iterator();
			while (edgeIterator.hasNext())
			{
				global::com.soldetro.graph.TSEdge edge = (global::com.soldetro.graph.TSEdge)edgeIterator.next();
				global::com.soldetro.common.WeightedPair2 pair = (global::com.soldetro.common.WeightedPair2)((global::com.soldetro.graph.PrinoVanObject)edge).getUserObject();
				if (pair != null)
				{
					// Only separation edges have a pair attached, so only separation weights are
					// replaced, and the checks below use those updated weights.
					pair.Weight = values.GetEdgeValue(edge);
				}
			}
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			// The violation starts at the model's horizontal gap, so smaller shortfalls never
			// lower it.
			double violation = model.GetHorizontalGap();
			global::java.util.Iterator iterator4 = separations.iterator();
			while (iterator4.hasNext())
			{
				global::com.soldetro.common.WeightedPair2 pair4 = (global::com.soldetro.common.WeightedPair2)iterator4.next();
				// High minus Low must be at least Weight, and a shortfall counts only when it
				// exceeds the current violation. Example: weight 10, Low at 0, High at 7,
				// violation 1 gives 7 < 9, so the violation becomes 3.
				if (-positions[pair4.Low] + positions[pair4.High] < pair4.Weight - violation)
				{
					double gap = (double)pair4.Weight - (-positions[pair4.Low] + positions[pair4.High]);
					violation = global::java.lang.Math.max(violation, gap);
				}
			}
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			iterator4 = equalities.iterator();
			while (iterator4.hasNext())
			{
				global::com.soldetro.common.WeightedPair2 pair5 = (global::com.soldetro.common.WeightedPair2)iterator4.next();
				// An equality holds when position Low plus Weight equals position High; the
				// absolute deviation is what it contributes.
				if (global::java.lang.Math.abs(positions[pair5.Low] - positions[pair5.High] + pair5.Weight) > violation)
				{
					double gap2 = global::java.lang.Math.abs(positions[pair5.Low] - positions[pair5.High] + pair5.Weight);
					violation = global::java.lang.Math.max(violation, gap2);
				}
			}
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			// The vertical gap is the largest violation allowed before giving up.
			if (violation > model.GetVerticalGap())
			{
				string message = new global::java.lang.StringBuilder().append("FunctionSolver: there is no feasible starting position ").append(violation).toString();
				throw new global::com.soldetro.service.TSServiceException(message);
			}
			// The step size is set just above the measured violation, so 2 becomes 2.00002.
			model.ApplyStepSize(violation * 1.00001);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Run()
		{
			global::com.soldetro.common.SpacingModel model = (global::com.soldetro.common.SpacingModel)this.GetInput();
			this.ComputeFeasibleStart();
			global::com.soldetro.common.BaselineAdjuster adjuster = new global::com.soldetro.common.BaselineAdjuster();
			((global::com.soldetro.common.ConstraintSolver4)model).SetConverged(true);
			((global::com.soldetro.common.AlgorithmBase)adjuster).Initialize((global::com.soldetro.common.GraphObjectBase)model);
			adjuster.RunStep();
			this.SetOutput(adjuster.GetOutput());
		}
	}
}
