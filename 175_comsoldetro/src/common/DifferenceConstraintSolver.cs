/*
 * Prepares and runs a constrained solve over numbered variables from a ConstraintSolver4 input,
 * then publishes the positions as an EdgeValueLookup. Each equality x_High = x_Low + Weight is
 * collapsed first: a union-find with offsets maps every variable to a root, and weights, linear
 * coefficients, terms and separations are rewritten onto the roots. ConstraintSolver5 solves the
 * reduced system, and each collapsed variable is then set to its root's position plus its offset.
 * When the input is enabled, pairs of opposite separations become extra equalities before the
 * collapse.
 */
using System;

namespace com.soldetro.common
{
	public class DifferenceConstraintSolver : AlgorithmBase
	{
		protected internal int VariableCount;

		/// <summary>
		/// The positions array from the input; the restore step writes collapsed variables into it,
		/// and it becomes the output values.
		/// </summary>
		protected internal double[] Solution;

		/// <summary>
		/// -1 marks a root; otherwise the entry is another variable in the same group. After
		/// MergeEqualities it is the root itself.
		/// </summary>
		private int[] parent;

		/// <summary>
		/// Holds x_v = x_parent + parentOffset[v]. Roots keep 0, since the array starts zeroed and
		/// only non-roots are assigned.
		/// </summary>
		private double[] parentOffset;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DifferenceConstraintSolver()
		{
			System.GC.KeepAlive(this);
		}

		private int FindRoot(int variable)
		{
			// Follows parent links without shortening them.
			while (this.parent[variable] >= 0)
			{
				variable = this.parent[variable];
			}
			return variable;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MergeEqualities(java.util.List equalities)
		{
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			// Every variable starts as its own root.
			java.util.Arrays.fill(this.parent, -1);
			ConstraintSolver4 input = (ConstraintSolver4)this.GetInput();
			double tolerance = (double)input.GetStepSize();
			java.util.Iterator iterator = equalities.iterator();
			while (iterator.hasNext())
			{
				WeightedPair2 pair = (WeightedPair2)iterator.next();
				double highOffset = this.GetOffsetToRoot(pair.High);
				int highRoot = this.FindRoot(pair.High);
				int lowRoot = this.FindRoot(pair.Low);
				if (lowRoot == highRoot)
				{
					double lowOffset = this.GetOffsetToRoot(pair.Low);
					// Both ends are already in one group, so the implied difference highOffset -
					// lowOffset must match Weight within the step-size tolerance; otherwise the
					// solve fails with a TSServiceException.
					if (Math.Abs(pair.Weight + lowOffset - highOffset) > tolerance)
					{
						throw new com.soldetro.service.TSServiceException(new java.lang.StringBuilder().append("Funcmin: equalities cannot be satisfied ").append(Math.Abs(pair.Weight + lowOffset - highOffset)).toString());
					}
				}
				else
				{
					// Hanging High's root under Low with offset Weight - highOffset makes x_High =
					// x_Low + Weight. Example: Weight 4 and highOffset 1 give x_highRoot = x_Low +
					// 3, so x_High = x_Low + 4.
					this.parent[highRoot] = pair.Low;
					this.parentOffset[highRoot] = pair.Weight - highOffset;
				}
			}
			// Points every variable straight at its root. Solve reads parent and parentOffset as a
			// single hop, so this pass cannot be skipped.
			for (int variable = 0; variable < this.VariableCount; variable++)
			{
				this.GetOffsetToRoot(variable);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List MergeOppositeSeparations(java.util.List equalities, java.util.List separations)
		{
			// Returns a new list with the equalities plus one equality for each separation whose
			// reverse (variables swapped, weight negated) appeared earlier in the list. The two
			// separations bound the same difference from opposite sides, which fixes it at the
			// weight.
			NodeSet seen = new NodeSet(separations.size());
			com.soldetro.util.TSArrayList result = new com.soldetro.util.TSArrayList((java.util.Collection)equalities);
			java.util.Iterator iterator = separations.iterator();
			while (iterator.hasNext())
			{
				WeightedPair2 pair = (WeightedPair2)iterator.next();
				PointKey reverse = new PointKey(pair.High, pair.Low, -pair.Weight);
				if (((java.util.Set)seen).contains((object)reverse))
				{
					((java.util.List)result).add(new WeightedPair2(pair.Low, pair.High, pair.Weight));
				}
				((java.util.Set)seen).add(new PointKey(pair));
			}
			return result;
		}

		private double GetOffsetToRoot(int variable)
		{
			double offset = 0.0;
			int root = variable;
			// Sums offsets along the chain, then links the starting variable directly to the root;
			// nodes in between are left as they are. Example: a→b offset 2 and b→root offset 3
			// return 5 and relink a to the root with 5.
			while (this.parent[root] >= 0)
			{
				offset = offset + this.parentOffset[root];
				root = this.parent[root];
			}
			if (variable != root)
			{
				this.parent[variable] = root;
				this.parentOffset[variable] = offset;
			}
			return offset;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Solve()
		{
			ConstraintSolver4 input = (ConstraintSolver4)this.GetInput();
			this.VariableCount = input.GetSize();
			this.Solution = input.GetPositions();
			double[] weights = input.GetWeights();
			double[] linear = input.GetOffsets();
			java.util.List terms = input.GetTerms();
			int termCount = terms.size();
			// Terms go into parallel arrays so their endpoints can be redirected to roots below.
			int[] termFirst = new int[termCount];
			int[] termSecond = new int[termCount];
			double[] termWeight = new double[termCount];
			int index = 0;
			java.util.Iterator termIterator = terms.iterator();
			while (termIterator.hasNext())
			{
				WeightedPair2 term = (WeightedPair2)termIterator.next();
				termFirst[index] = term.Low;
				termSecond[index] = term.High;
				termWeight[index] = term.Weight;
				index++;
			}
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			java.util.List separations = input.GetSeparations();
			java.util.List equalities = input.GetEqualities();
			if (input.IsEnabled())
			{
				// The separations list is kept as it is; separations merged here are dropped later
				// because both of their ends then share a root.
				equalities = this.MergeOppositeSeparations(equalities, separations);
			}
			int separationCount = separations.size();
			int[] separationLow = new int[separationCount];
			int[] separationHigh = new int[separationCount];
			double[] separationGap = new double[separationCount];
			index = 0;
			java.util.Iterator separationIterator = separations.iterator();
			while (separationIterator.hasNext())
			{
				WeightedPair2 separation = (WeightedPair2)separationIterator.next();
				separationLow[index] = separation.Low;
				separationHigh[index] = separation.High;
				separationGap[index] = separation.Weight;
				index++;
			}
			com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			int equalityCount = equalities.size();
			if (equalityCount > 0)
			{
				// These arrays exist only when there are equalities, and every later use is
				// guarded by equalityCount > 0.
				this.parent = new int[this.VariableCount];
				this.parentOffset = new double[this.VariableCount];
				this.MergeEqualities(equalities);
				for (int variable = 0; variable < this.VariableCount; variable++)
				{
					int root = this.parent[variable];
					if (root >= 0)
					{
						// Substituting x_v = x_root + offset into weight·x_v² + linear·x_v adds
						// the weight to the root's weight and linear + 2·weight·offset to the
						// root's linear coefficient, plus a constant. The collapsed variable's own
						// coefficients are then zeroed.
						weights[root] = weights[root] + weights[variable];
						linear[root] = linear[root] + (linear[variable] + 2.0 * weights[variable] * this.parentOffset[variable]);
						weights[variable] = 0.0;
						linear[variable] = 0.0;
					}
				}
				com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
				for (int term = 0; term < termCount; term++)
				{
					int first = termFirst[term];
					int second = termSecond[term];
					double firstOffset = 0.0;
					double secondOffset = 0.0;
					// Endpoints move to their roots, and the offset parts go into the linear
					// coefficients, as in the expansion of termWeight·x_first·x_second under the
					// same substitution.
					if (this.parent[first] >= 0)
					{
						firstOffset = this.parentOffset[first];
						first = this.parent[first];
					}
					if (this.parent[second] >= 0)
					{
						secondOffset = this.parentOffset[second];
						second = this.parent[second];
					}
					termFirst[term] = first;
					termSecond[term] = second;
					linear[first] = linear[first] + termWeight[term] * secondOffset;
					linear[second] = linear[second] + termWeight[term] * firstOffset;
				}
				com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
				int kept = 0;
				for (int separation = 0; separation < separationCount; separation++)
				{
					int low = separationLow[separation];
					int high = separationHigh[separation];
					int root;
					if ((root = this.parent[separationLow[separation]]) >= 0)
					{
						low = root;
					}
					if ((root = this.parent[separationHigh[separation]]) >= 0)
					{
						high = root;
					}
					// Separations inside one group are dropped, and the rest are compacted in
					// place with gap + offset(low) - offset(high). Example: gap 5, low offset 2
					// and high offset 3 give 4 between the roots. Roots have offset 0, so reading
					// the offsets unconditionally is correct.
					if (low != high)
					{
						separationGap[kept] = separationGap[separation] + this.parentOffset[separationLow[separation]] - this.parentOffset[separationHigh[separation]];
						separationLow[kept] = low;
						separationHigh[kept] = high;
						kept++;
					}
				}
				separationCount = kept;
			}
			double tolerance = (double)input.GetStepSize();
			bool converged = input.IsConverged();
			ConstraintSolver5 solver = new ConstraintSolver5();
			// Receives the compacted separation count; collapsed variables keep their slots but
			// carry zero weight and zero linear coefficients.
			solver.SolveWithNodeRemap(this.VariableCount, this.Solution, termCount, termFirst, termSecond, termWeight, weights, linear, separationCount, separationLow, separationHigh, separationGap, tolerance, tolerance, !converged, (int[])null);
			if (equalityCount > 0)
			{
				for (int variable = 0; variable < this.VariableCount; variable++)
				{
					int root;
					if ((root = this.parent[variable]) >= 0)
					{
						// One hop is enough, because MergeEqualities left every non-root pointing
						// at its root.
						this.Solution[variable] = this.Solution[root] + this.parentOffset[variable];
					}
				}
			}
			EdgeValueLookup result = new EdgeValueLookup();
			result.SetValues(this.Solution);
			result.SetIndex(input.GetIndexMap());
			((AlgorithmBase)this).SetOutput((GraphObjectBase)result);
		}
	}
}
