/*
 * Minimizes a quadratic objective over node values, with per-node square and linear terms and
 * pairwise product terms, subject to constraints value[target] >= value[source] + spacing, and
 * also packs ordered items on a line or ring as close as possible to wanted positions. Each
 * instance solve copies its inputs into fields, can push values into feasibility, and then repeats
 * rounds. In each round, nodes joined by active constraints form components that move as rigid
 * shifts, and components are relaxed one by one against their slack constraints, merging into
 * whichever one blocks them. After each round, active constraints whose ends the flow network
 * colors differently are released. Rounds stop when no constraint is released, or after
 * nodeCount+1 rounds, and the result is written back to the caller's values. Every solve
 * reallocates the per-solve state in the instance fields.
 */
namespace com.soldetro.common
{
	using TSServiceException = com.soldetro.service.TSServiceException;
	using TSServiceInterruptHelper = com.soldetro.util.TSServiceInterruptHelper;
	using TSSystem = com.soldetro.util.TSSystem;

	public class ConstraintSolver5 : java.lang.Object
	{
		/// <summary>
		/// Marks components that are waiting in the circular queue of RunIteration, so that each
		/// one is queued at most once.
		/// </summary>
		internal bool[] inQueue;
		/// <summary>
		/// Holds one flag per constraint. Nonzero means the constraint is held tight and ties its
		/// ends into one component. AssignComponents sets the flag to 3 and BuildComponent clears
		/// one bit per direction it walks.
		/// </summary>
		internal byte[] activeFlags;
		/// <summary>
		/// Scratch sums per neighbour component for CombineParallelArcs. It is zero again after
		/// every call.
		/// </summary>
		internal double[] residuals;
		/// <summary>
		/// Negative derivative of the objective at each node, computed in SplitConstraints.
		/// </summary>
		internal double[] gradient;
		internal byte[] colors;
		/// <summary>
		/// Merge forest built by RelaxComponent. A value of -1 marks a root, and all entries are
		/// reset to -1 at the end of every RunIteration.
		/// </summary>
		internal int[] parents;
		/// <summary>
		/// A merged component's shift relative to its parent, taken at merge time.
		/// </summary>
		internal double[] offsets;
		internal FlowNetwork2 matrix;
		/// <summary>
		/// Arc 2k runs from the source of constraint k to its target, and arc 2k+1 runs back. Code
		/// selects direction with edge&amp;1 and finds the constraint with edge&gt;&gt;1.
		/// </summary>
		internal AdjacencyLists constraintEdges;
		/// <summary>
		/// Arcs between components for constraints that cross them. Arc pair k is always constraint
		/// k.
		/// </summary>
		internal AdjacencyLists slackEdges;
		/// <summary>
		/// Coupling arcs between components from pair terms. The arc-pair index selects the entry
		/// in multipliers.
		/// </summary>
		internal AdjacencyLists flowEdges;
		internal int nodeCount;
		internal int constraintCount;
		internal int pairCount;
		internal double[] values;
		internal int[] sourceNodes;
		internal int[] targetNodes;
		internal double[] spacings;
		internal int componentCount;
		internal int[] componentOf;
		/// <summary>
		/// Shared scratch of nodeCount+1 entries. It is used as a topological queue, a DFS stack, a
		/// circular queue and a merge-path stack.
		/// </summary>
		internal int[] order;
		internal int[] pairFirst;
		internal int[] pairSecond;
		internal double[] pairWeights;
		internal double[] nodeWeights;
		internal double[] nodeLinear;
		internal double[] multipliers;
		/// <summary>
		/// Per component, the objective in its shift d is curvature*d^2 + linearTerms*d, plus
		/// multiplier*d*d_other for each flow arc.
		/// </summary>
		internal double[] curvature;
		internal double[] linearTerms;
		/// <summary>
		/// Current shift of each component, which is added to its nodes' values at the end of a
		/// round.
		/// </summary>
		internal double[] positions;
		/// <summary>
		/// For a crossing constraint, the target component's shift must be at least the source's
		/// shift plus this amount, which is spacing + v[source] - v[target].
		/// </summary>
		internal double[] edgeSlacks;
		internal double tolerance;
		internal double feasibilityTolerance;
		internal double zeroThreshold;

		// Places the items of a ring in order, each at least its width after the previous one,
		// as close as possible to the wanted positions. The weights are changed in place.
		public static void SolveCyclicPropagation(int count, double[] widths, double[] targets, double[] result, double[] weights)
		{
			if (count != 0)
			{
				// Blocks form a doubly linked ring and are named by their first item.
				int[] next = new int[count];
				int[] previous = new int[count];
				double[] blockWidths = new double[count];
				double[] weightedTargets = new double[count];
				for (int index = 0; index < count; index++)
				{
					// result starts at the wanted position, and weightedTargets holds
					// weight*target.
					weightedTargets[index] = targets[index];
					blockWidths[index] = widths[index];
					result[index] = weightedTargets[index];
					weightedTargets[index] *= weights[index];
					next[index] = index + 1;
					previous[index] = index - 1;
				}
				// Closes the ring, so the last item is followed by the first.
				next[count - 1] = 0;
				previous[0] = count - 1;
				int block = 0;
				int stablePasses = 0;
				int following, afterFollowing;
				// Ends after count+1 steps in a row without a merge, which is a full turn finding
				// no overlapping neighbours.
				while (stablePasses <= count)
				{
					following = next[block];
					// following == block means a single block spans the whole ring, so no merge is
					// tried.
					if (following != block && result[block] + blockWidths[block] > result[following])
					{
						weights[block] += weights[following];
						// The next block's items sit blockWidths[block] further on, so their
						// wanted start for the joined block is target minus that width, and the
						// new start is the weighted mean. With widths 2,2, targets 0,1 and weights
						// 1,1, the weight becomes 2, the weighted sum 0+1-2=-1, and the start
						// -0.5.
						weightedTargets[block] += weightedTargets[following] - weights[following] * blockWidths[block];
						result[block] = weightedTargets[block] / weights[block];
						blockWidths[block] += blockWidths[following];
						afterFollowing = next[following];
						next[block] = afterFollowing;
						previous[afterFollowing] = block;
						// Steps back, because the grown block may now overlap its predecessor.
						block = previous[block];
						stablePasses = 0;
					}
					else
					{
						block = following;
						stablePasses++;
					}
				}
				// Lays out each block from its first item, wrapping indices modulo count. Values
				// keep increasing across the wrap instead of restarting.
				int start = block;
				while (true)
				{
					afterFollowing = next[block];
					int member = block;
					while (true)
					{
						int before = member;
						member++;
						if (member >= count)
						{
							member -= count;
						}
						if (member == afterFollowing)
						{
							break;
						}
						result[member] = result[before] + widths[before];
					}
					if (afterFollowing == start)
					{
						break;
					}
					block = afterFollowing;
				}
			}
		}

		public static void SolveWithUnitWeights(int count, double[] widths, double[] targets, double[] result)
		{
			// Uses its own weight array, because the propagation adds weights into it in place.
			double[] weights = new double[count];
			for (int index = 0; index < count; index++)
			{
				weights[index] = 1.0;
			}
			SolveLinearPropagation(count, widths, targets, result, weights);
		}

		public ConstraintSolver5() : base()
		{
		}

		public virtual void SolveWarmStart(int nodeCount, double[] values, int pairCount, int[] pairFirst, int[] pairSecond, double[] pairWeights, double[] nodeWeights, double[] nodeLinear, int constraintCount, int[] sourceNodes, int[] targetNodes, double[] spacings, double feasibilityTolerance, double tolerance)
		{
			// Passes makeFeasible true, so values are pushed to satisfy the constraints before and
			// after optimizing.
			this.SolveInternal(nodeCount, values, pairCount, pairFirst, pairSecond, pairWeights, nodeWeights, nodeLinear, constraintCount, sourceNodes, targetNodes, spacings, feasibilityTolerance, tolerance, true);
		}

		// Nodes with a non-negative entry in representatives are solved as part of that node
		// and receive its value afterwards.
		public virtual void SolveWithNodeRemap(int nodeCount, double[] values, int pairCount, int[] pairFirst, int[] pairSecond, double[] pairWeights, double[] nodeWeights, double[] nodeLinear, int constraintCount, int[] sourceNodes, int[] targetNodes, double[] spacings, double feasibilityTolerance, double tolerance, bool makeFeasible, int[] representatives)
		{
			int representative;
			// The caller's nodeWeights, nodeLinear, pair endpoints and constraint arrays are
			// rewritten in place.
			if (representatives != null)
			{
				for (int node = 0; node < nodeCount; node++)
				{
					if ((representative = representatives[node]) >= 0)
					{
						// A folded node's weights move onto its representative and become zero, so
						// the node itself adds nothing to the objective.
						nodeWeights[representative] += nodeWeights[node];
						nodeLinear[representative] += nodeLinear[node];
						nodeWeights[node] = 0.0;
						nodeLinear[node] = 0.0;
					}
				}
				for (int pair = 0; pair < pairCount; pair++)
				{
					if ((representative = representatives[pairFirst[pair]]) >= 0)
					{
						pairFirst[pair] = representative;
					}
					if ((representative = representatives[pairSecond[pair]]) >= 0)
					{
						pairSecond[pair] = representative;
					}
				}
				// Compacts constraints to the front and drops those whose two ends map to the same
				// node, since they would be self-loops.
				int kept = 0;
				for (int constraint = 0; constraint < constraintCount; constraint++)
				{
					int source = sourceNodes[constraint];
					int target = targetNodes[constraint];
					if ((representative = representatives[sourceNodes[constraint]]) >= 0)
					{
						source = representative;
					}
					if ((representative = representatives[targetNodes[constraint]]) >= 0)
					{
						target = representative;
					}
					if (source != target)
					{
						sourceNodes[kept] = source;
						targetNodes[kept] = target;
						spacings[kept] = spacings[constraint];
						kept++;
					}
				}
				constraintCount = kept;
			}
			this.SolveInternal(nodeCount, values, pairCount, pairFirst, pairSecond, pairWeights, nodeWeights, nodeLinear, constraintCount, sourceNodes, targetNodes, spacings, feasibilityTolerance, tolerance, makeFeasible);
			// Each folded node takes its representative's solved value.
			if (representatives != null)
			{
				for (int node = 0; node < nodeCount; node++)
				{
					if ((representative = representatives[node]) >= 0)
					{
						values[node] = values[representative];
					}
				}
			}
		}

		// Moves the values along the constraint graph in topological order so that
		// the separation constraints hold.
		private void MakeFeasible()
		{
			// The first pass counts how often each node is a source and starts from nodes that are
			// the source of no constraint, working from targets back to sources.
			int[] inDegree = new int[nodeCount];
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				inDegree[sourceNodes[constraint]]++;
			}
			int head = 0;
			int tail = 0;
			for (int node = 0; node < nodeCount; node++)
			{
				if (inDegree[node] == 0)
				{
					order[tail++] = node;
				}
			}
			while (head < tail)
			{
				int node = order[head++];
				for (int edge = constraintEdges.Heads[node]; edge >= 0; edge = constraintEdges.NextEdges[edge])
				{
					// Odd arcs lead from a target to its source.
					if ((edge & 1) == 1)
					{
						int other = constraintEdges.Targets[edge];
						if (--inDegree[other] == 0)
						{
							order[tail++] = other;
						}
						// Lowers the source to at least half the spacing below the target, and
						// skips negative spacings. For a target at 10, spacing 4 and source at 9,
						// the source becomes 8.
						double halfSpacing = spacings[edge >> 1] / 2.0;
						if (halfSpacing >= 0 && values[other] > values[node] - halfSpacing)
						{
							values[other] = values[node] - halfSpacing;
						}
					}
				}
			}
			// Counts stay nonzero only for nodes on a cycle. A message is printed and the method
			// goes on.
			for (int node = 0; node < nodeCount; node++)
			{
				if (inDegree[node] != 0)
				{
					TSSystem.println("Function: constraint graph not acyclic", 2);
				}
			}
			// The second pass starts from the counts the first pass left, which are all zero when
			// the graph is acyclic. It raises each target to source + spacing, so in the example
			// the target becomes 12.
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				inDegree[targetNodes[constraint]]++;
			}
			head = 0;
			tail = 0;
			for (int node = 0; node < nodeCount; node++)
			{
				if (inDegree[node] == 0)
				{
					order[tail++] = node;
				}
			}
			while (head < tail)
			{
				int node = order[head++];
				for (int edge = constraintEdges.Heads[node]; edge >= 0; edge = constraintEdges.NextEdges[edge])
				{
					if ((edge & 1) == 0)
					{
						int other = constraintEdges.Targets[edge];
						if (--inDegree[other] == 0)
						{
							order[tail++] = other;
						}
						double spacing = spacings[edge >> 1];
						if (values[other] < values[node] + spacing)
						{
							values[other] = values[node] + spacing;
						}
					}
				}
			}
		}

		// Gives every node reachable from root over active constraints the current component number.
		private void BuildComponent(int root)
		{
			// Uses order as a DFS stack.
			int top = 1;
			order[0] = root;
			componentOf[root] = this.componentCount;
			while (top > 0)
			{
				int node = order[--top];
				for (int edge = constraintEdges.Heads[node]; edge >= 0; edge = constraintEdges.NextEdges[edge])
				{
					int other = constraintEdges.Targets[edge];
					if (activeFlags[edge >> 1] != 0)
					{
						if (componentOf[other] < 0)
						{
							componentOf[other] = this.componentCount;
							order[top++] = other;
						}
						else
						{
							// A tree constraint is walked once forward, keeping 3, and once back,
							// keeping one bit. Any other active constraint is masked from both
							// ends and ends at 0, so active constraints form a spanning forest.
							activeFlags[edge >> 1] = (byte)(activeFlags[edge >> 1] & (1 << (edge & 1)));
						}
					}
				}
			}
		}

		private void MergeIntoParent(int node, int parent)
		{
			// From now on the node's shift is the parent's shift plus this amount.
			double shift = positions[node] - positions[parent];
			offsets[node] = shift;
			parents[node] = parent;
			curvature[parent] += curvature[node];
			// Rewrites the node's terms in the parent's variable: curv*(d+s)^2 gives curv*d^2 +
			// 2*s*curv*d plus a constant.
			linearTerms[parent] += linearTerms[node] + 2.0 * shift * curvature[node];
			int edge = flowEdges.Heads[parent];
			int previousEdge = -1;
			int other, current;
			// Removes the parent's arcs to the node. The coupling p*d_node*d_parent becomes p*d^2
			// + p*s*d on the parent.
			while (edge >= 0)
			{
				other = flowEdges.Targets[edge];
				current = edge;
				edge = flowEdges.NextEdges[edge];
				if (other == node)
				{
					double multiplier = multipliers[current >> 1];
					curvature[parent] += multiplier;
					linearTerms[parent] += multiplier * shift;
					if (previousEdge >= 0)
					{
						flowEdges.NextEdges[previousEdge] = edge;
					}
					else
					{
						flowEdges.Heads[parent] = edge;
					}
				}
				else
				{
					previousEdge = current;
				}
			}
			// Moves the node's other arcs to the parent and retargets their reverse arcs. The far
			// end gains p*s as a linear term. The node's arcs to the parent are dropped when its
			// head is reset.
			edge = flowEdges.Heads[node];
			while (edge >= 0)
			{
				other = flowEdges.Targets[edge];
				current = flowEdges.NextEdges[edge];
				if (other != parent)
				{
					flowEdges.NextEdges[edge] = flowEdges.Heads[parent];
					flowEdges.Heads[parent] = edge;
					flowEdges.Targets[edge ^ 1] = parent;
					linearTerms[other] += multipliers[edge >> 1] * shift;
				}
				edge = current;
			}
			flowEdges.Heads[node] = -1;
			// Slack arcs between node and parent now lie inside one component, so they are
			// unlinked.
			edge = slackEdges.Heads[parent];
			previousEdge = -1;
			while (edge >= 0)
			{
				other = slackEdges.Targets[edge];
				current = edge;
				edge = slackEdges.NextEdges[edge];
				if (other == node)
				{
					if (previousEdge >= 0)
					{
						slackEdges.NextEdges[previousEdge] = edge;
					}
					else
					{
						slackEdges.Heads[parent] = edge;
					}
				}
				else
				{
					previousEdge = current;
				}
			}
			edge = slackEdges.Heads[node];
			while (edge >= 0)
			{
				other = slackEdges.Targets[edge];
				current = slackEdges.NextEdges[edge];
				if (other != parent)
				{
					slackEdges.NextEdges[edge] = slackEdges.Heads[parent];
					slackEdges.Heads[parent] = edge;
					slackEdges.Targets[edge ^ 1] = parent;
					// On an odd arc the node is the constraint's target, so the parent's required
					// lead shrinks by the shift. On an even arc the node is the source, so the
					// lead grows.
					if ((edge & 1) == 1)
					{
						edgeSlacks[edge >> 1] -= shift;
					}
					else
					{
						edgeSlacks[edge >> 1] += shift;
					}
				}
				edge = current;
			}
			slackEdges.Heads[node] = -1;
		}

		private void SolveInternal(int nodeCount, double[] values, int pairCount, int[] pairFirst, int[] pairSecond, double[] pairWeights, double[] nodeWeights, double[] nodeLinear, int constraintCount, int[] sourceNodes, int[] targetNodes, double[] spacings, double feasibilityTolerance, double tolerance, bool makeFeasible)
		{
			// With no nodes nothing is touched, and values stay unchanged.
			if (nodeCount > 0)
			{
				this.tolerance = tolerance;
				this.feasibilityTolerance = feasibilityTolerance;
				zeroThreshold = 0.0001;
				this.constraintCount = constraintCount;
				this.nodeCount = nodeCount;
				this.pairCount = pairCount;
				constraintEdges = new AdjacencyLists(nodeCount, this.constraintCount * 2);
				slackEdges = new AdjacencyLists(nodeCount, this.constraintCount * 2);
				flowEdges = new AdjacencyLists(nodeCount, this.pairCount * 2);
				for (int constraint = 0; constraint < this.constraintCount; constraint++)
				{
					constraintEdges.AddUndirectedEdge(sourceNodes[constraint], targetNodes[constraint]);
				}
				multipliers = new double[this.pairCount];
				curvature = new double[this.nodeCount];
				linearTerms = new double[this.nodeCount];
				edgeSlacks = new double[this.constraintCount];
				positions = new double[this.nodeCount];
				inQueue = new bool[this.nodeCount];
				activeFlags = new byte[this.constraintCount];
				gradient = new double[this.nodeCount];
				colors = new byte[this.nodeCount];
				residuals = new double[this.nodeCount];
				// One extra entry lets the circular queue in RunIteration hold every component
				// without tail catching head.
				order = new int[this.nodeCount + 1];
				parents = new int[this.nodeCount];
				for (int node = 0; node < this.nodeCount; node++)
				{
					parents[node] = -1;
				}
				offsets = new double[this.nodeCount];
				this.sourceNodes = sourceNodes;
				this.targetNodes = targetNodes;
				this.spacings = spacings;
				// Works on a copy, which is written back only at the end.
				this.values = new double[this.nodeCount];
				for (int node = 0; node < this.nodeCount; node++)
				{
					this.values[node] = values[node];
				}
				matrix = new FlowNetwork2(this.nodeCount, this.nodeCount);
				this.pairFirst = pairFirst;
				this.pairSecond = pairSecond;
				this.pairWeights = pairWeights;
				this.nodeWeights = nodeWeights;
				this.nodeLinear = nodeLinear;
				if (makeFeasible)
				{
					this.MakeFeasible();
				}
				// Checks only at debug level 3, and throws TSServiceException on a violation.
				this.VerifySolution("input");
				componentOf = new int[this.nodeCount];
				// The starting active set is every constraint whose gap is within
				// feasibilityTolerance of its spacing, including violated ones.
				MarkTightConstraints();
				int iteration = 0;
				do
				{
					this.RunIteration();
					iteration++;
					TSServiceInterruptHelper.isInterrupted();
					// Caps the solve at nodeCount+1 rounds.
					if (iteration > this.nodeCount)
					{
						break;
					}
				} while (this.SplitConstraints());
				if (makeFeasible)
				{
					// Pushes values back into feasibility after optimizing.
					this.MakeFeasible();
				}
				for (int node = 0; node < this.nodeCount; node++)
				{
					values[node] = this.values[node];
				}
			}
		}

		// Places the items of a line in order, each at least its width after the previous one,
		// as close as possible to the wanted positions. The weights are changed in place.
		public static void SolveLinearPropagation(int count, double[] widths, double[] targets, double[] result, double[] weights)
		{
			if (count != 0)
			{
				int[] next = new int[count];
				int[] previous = new int[count];
				double[] blockWidths = new double[count];
				double[] weightedTargets = new double[count];
				for (int index = 0; index < count; index++)
				{
					weightedTargets[index] = targets[index];
					blockWidths[index] = widths[index];
					result[index] = weightedTargets[index];
					weightedTargets[index] *= weights[index];
					next[index] = index + 1;
					previous[index] = index - 1;
				}
				// -1 ends the chain, so the last block has no successor.
				next[count - 1] = -1;
				int block = 0;
				int following, afterFollowing;
				while (next[block] >= 0)
				{
					following = next[block];
					if (result[block] + blockWidths[block] > result[following])
					{
						weights[block] += weights[following];
						weightedTargets[block] += weightedTargets[following] - weights[following] * blockWidths[block];
						result[block] = weightedTargets[block] / weights[block];
						blockWidths[block] += blockWidths[following];
						afterFollowing = next[following];
						next[block] = afterFollowing;
						if (afterFollowing >= 0)
						{
							previous[afterFollowing] = block;
						}
						// The first block has no predecessor, so the walk stays on it.
						if (previous[block] >= 0)
						{
							block = previous[block];
						}
					}
					else
					{
						block = following;
					}
				}
				// Lays out each block's items from its start, each item one width after the
				// previous.
				block = 0;
				while (block >= 0)
				{
					int end = next[block];
					if (end < 0)
					{
						end = count;
					}
					for (int member = block + 1; member < end; member++)
					{
						result[member] = result[member - 1] + widths[member - 1];
					}
					block = next[block];
				}
			}
		}

		private void VerifySolution(string stage)
		{
			if (TSSystem.isDebugLevelOn(3))
			{
				for (int constraint = 0; constraint < constraintCount; constraint++)
				{
					int source = sourceNodes[constraint];
					int target = targetNodes[constraint];
					// Only a shortfall larger than feasibilityTolerance counts as a violation.
					if (values[target] < values[source] + spacings[constraint] - feasibilityTolerance)
					{
						double violation = values[source] + spacings[constraint] - values[target];
						string message = "Not correct " + stage + " " + java.lang.Double.toString(violation);
						throw new TSServiceException(message);
					}
				}
				for (int node = 0; node < nodeCount; node++)
				{
					// Node weights below -zeroThreshold are rejected.
					if (nodeWeights[node] < -zeroThreshold)
					{
						string message = "Not correct " + stage + "precision";
						throw new TSServiceException(message);
					}
				}
			}
		}

		private void AssignComponents()
		{
			this.componentCount = 0;
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				if (activeFlags[constraint] != 0)
				{
					// Gives each active constraint both bits, so BuildComponent can clear one bit
					// per walked direction.
					activeFlags[constraint] = 3;
				}
			}
			for (int node = 0; node < nodeCount; node++)
			{
				componentOf[node] = -1;
			}
			for (int node = 0; node < nodeCount; node++)
			{
				if (componentOf[node] < 0)
				{
					this.BuildComponent(node);
					this.componentCount++;
				}
			}
		}

		// Sums parallel arcs of a component into one and drops arcs whose sum is negligible.
		private void CombineParallelArcs(int component)
		{
			// Sums every arc weight per neighbour into residuals.
			for (int edge = flowEdges.Heads[component]; edge >= 0; edge = flowEdges.NextEdges[edge])
			{
				residuals[flowEdges.Targets[edge]] += multipliers[edge >> 1];
			}
			int current = flowEdges.Heads[component];
			int lastKept = -1;
			while (current >= 0)
			{
				int other = flowEdges.Targets[current];
				int edge = current;
				current = flowEdges.NextEdges[current];
				// The first arc to each neighbour takes the full sum. Later arcs find the residual
				// already zeroed, so they are unlinked and their multiplier set to 0. Arcs
				// weighted 0.3 and 0.5 to the same neighbour become one arc of 0.8.
				if (java.lang.Math.abs(residuals[other]) >= zeroThreshold)
				{
					multipliers[edge >> 1] = residuals[other];
					lastKept = edge;
				}
				else
				{
					if (lastKept >= 0)
					{
						flowEdges.NextEdges[lastKept] = current;
					}
					else
					{
						flowEdges.Heads[component] = current;
					}
					multipliers[edge >> 1] = 0.0;
				}
				residuals[other] = 0.0;
			}
		}

		private void RunIteration()
		{
			// Components are rebuilt from the active flags every round.
			this.AssignComponents();
			for (int component = 0; component < this.componentCount; component++)
			{
				curvature[component] = 0.0;
				linearTerms[component] = 0.0;
				positions[component] = 0.0;
			}
			for (int node = 0; node < nodeCount; node++)
			{
				curvature[componentOf[node]] += nodeWeights[node];
				// w*(v+d)^2 + c*(v+d) gives w*d^2 + (c+2*w*v)*d. With w=1, v=3 and c=-2, the
				// linear term is 4.
				linearTerms[componentOf[node]] += nodeLinear[node] + 2.0 * values[node] * nodeWeights[node];
			}
			TSServiceInterruptHelper.isInterrupted();
			flowEdges.Clear();
			for (int pair = 0; pair < pairCount; pair++)
			{
				this.AddPairTerm(pair);
			}
			TSServiceInterruptHelper.isInterrupted();
			for (int component = 0; component < this.componentCount; component++)
			{
				this.CombineParallelArcs(component);
			}
			slackEdges.Clear();
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				// Adds an arc for every constraint, even inside a component, so arc pair k stays
				// constraint k.
				AddSlackEdge(constraint);
			}
			TSServiceInterruptHelper.isInterrupted();
			// Each component is queued at most once, so at most nodeCount entries are pending and
			// capacity nodeCount+1 never fills.
			int capacity = nodeCount + 1;
			int tail = 0;
			int head = 0;
			for (int component = 0; component < this.componentCount; component++)
			{
				order[tail++] = component;
				inQueue[component] = true;
			}
			TSServiceInterruptHelper.isInterrupted();
			while (tail != head)
			{
				int component = order[head++];
				inQueue[component] = false;
				if (head >= capacity)
				{
					head = 0;
				}
				// A moved or merged-into component is queued again along with its flow neighbours,
				// because their optimum depends on its shift.
				component = this.RelaxComponent(component);
				if (component >= 0)
				{
					if (!inQueue[component])
					{
						order[tail++] = component;
						if (tail >= capacity)
						{
							tail = 0;
						}
						inQueue[component] = true;
					}
					for (int edge = flowEdges.Heads[component]; edge >= 0; edge = flowEdges.NextEdges[edge])
					{
						int neighbor = flowEdges.Targets[edge];
						if (!inQueue[neighbor])
						{
							order[tail++] = neighbor;
							if (tail >= capacity)
							{
								tail = 0;
							}
							inQueue[neighbor] = true;
						}
					}
				}
			}
			TSServiceInterruptHelper.isInterrupted();
			// Collects the merge path to the root, then walks down adding offsets and storing
			// absolute positions, and clears parents so later nodes stop there. With root position
			// 4, offsets -1 and then 2, the deepest member gets 5.
			for (int node = 0; node < nodeCount; node++)
			{
				int component = componentOf[node];
				int depth = 0;
				while (parents[component] >= 0)
				{
					order[depth++] = component;
					component = parents[component];
				}
				double position = positions[component];
				while (depth > 0)
				{
					int member = order[--depth];
					position += offsets[member];
					positions[member] = position;
					parents[member] = -1;
				}
				values[node] += position;
			}
			TSServiceInterruptHelper.isInterrupted();
		}

		private void AddPairTerm(int pair)
		{
			int first = pairFirst[pair];
			int second = pairSecond[pair];
			int firstComponent = componentOf[first];
			int secondComponent = componentOf[second];
			double weight = pairWeights[pair];
			// p*(v_a+d_A)*(v_b+d_B) gives p*v_b*d_A + p*v_a*d_B, plus p*d^2 when A and B are the
			// same component, or p*d_A*d_B otherwise.
			linearTerms[firstComponent] += weight * values[second];
			linearTerms[secondComponent] += weight * values[first];
			if (firstComponent == secondComponent)
			{
				curvature[firstComponent] += weight;
			}
			else
			{
				// Stores the weight at the arc-pair index before the arc is added.
				multipliers[flowEdges.EdgeCount >> 1] = weight;
				flowEdges.AddUndirectedEdge(firstComponent, secondComponent);
			}
		}

		private void MarkTightConstraints()
		{
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				activeFlags[constraint] = 0;
				// Activates a constraint when its gap is at most spacing + feasibilityTolerance.
				if (values[targetNodes[constraint]] - values[sourceNodes[constraint]] <= spacings[constraint] + feasibilityTolerance)
				{
					activeFlags[constraint] = 1;
				}
			}
		}

		private void AddSlackEdge(int constraint)
		{
			int source = sourceNodes[constraint];
			int target = targetNodes[constraint];
			int sourceComponent = componentOf[source];
			int targetComponent = componentOf[target];
			if (sourceComponent == targetComponent)
			{
				// Skips the arc but advances the count by two, so constraint indices stay aligned
				// for activeFlags[blockingEdge >> 1].
				slackEdges.EdgeCount += 2;
			}
			else
			{
				// After shifts, the constraint holds if the target's shift is at least the
				// source's shift plus this amount.
				double slack = spacings[constraint] + values[source] - values[target];
				edgeSlacks[slackEdges.EdgeCount >> 1] = slack;
				slackEdges.AddUndirectedEdge(sourceComponent, targetComponent);
			}
		}

		// Releases active constraints that the flow network splits; returns whether any was released.
		private bool SplitConstraints()
		{
			for (int node = 0; node < nodeCount; node++)
			{
				// This is the negative derivative of w*v^2 + c*v plus the pair products, taken per
				// node.
				gradient[node] = -2.0 * nodeWeights[node] * values[node] - nodeLinear[node];
			}
			for (int pair = 0; pair < pairCount; pair++)
			{
				int first = pairFirst[pair];
				int second = pairSecond[pair];
				gradient[first] -= pairWeights[pair] * values[second];
				gradient[second] -= pairWeights[pair] * values[first];
			}
			matrix.ClearAdjacency();
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				if (activeFlags[constraint] != 0)
				{
					matrix.AddArcPair(sourceNodes[constraint], targetNodes[constraint]);
				}
			}
			matrix.SetNodeValues(gradient);
			matrix.ExportAssignment(colors);
			bool changed = false;
			for (int constraint = 0; constraint < constraintCount; constraint++)
			{
				// Releases every active constraint whose ends received different colors from
				// matrix.
				if (activeFlags[constraint] != 0 && colors[sourceNodes[constraint]] != colors[targetNodes[constraint]])
				{
					activeFlags[constraint] = 0;
					changed = true;
				}
			}
			return changed;
		}

		// Moves a component to its optimal position within its slack constraints. Returns the
		// component it was merged into, the component itself if it moved, or -1.
		private int RelaxComponent(int component)
		{
			// Adds the coupling from neighbours at their current shifts.
			double coupling = 0.0;
			for (int edge = flowEdges.Heads[component]; edge >= 0; edge = flowEdges.NextEdges[edge])
			{
				coupling += multipliers[edge >> 1] * positions[flowEdges.Targets[edge]];
			}
			double target;
			// With flat curvature the component heads 1e20 in the downhill direction, and only
			// slack constraints can stop it. A near-zero slope means no move.
			if (curvature[component] < zeroThreshold)
			{
				double slope = linearTerms[component] + coupling;
				if (java.lang.Math.abs(slope) < zeroThreshold)
				{
					return -1;
				}
				if (slope < 0.0)
				{
					target = 1e+20;
				}
				else
				{
					target = -1e+20;
				}
			}
			else
			{
				// This is the minimizer of curvature*d^2 + (linearTerms+coupling)*d.
				target = -(linearTerms[component] + coupling) / (curvature[component] * 2.0);
			}
			double previous = positions[component];
			int blocking = -1;
			int blockingEdge = 0;
			// Clamps the target to every slack constraint and remembers the last one that cut it.
			// On an odd arc the component is the target and must stay at or above other + slack.
			for (int edge = slackEdges.Heads[component]; edge >= 0; edge = slackEdges.NextEdges[edge])
			{
				int other = slackEdges.Targets[edge];
				double slack = edgeSlacks[edge >> 1];
				if ((edge & 1) == 1)
				{
					if (positions[other] > target - slack + feasibilityTolerance)
					{
						target = positions[other] + slack;
						blocking = other;
						blockingEdge = edge;
					}
				}
				else if (positions[other] < target + slack - feasibilityTolerance)
				{
					target = positions[other] - slack;
					blocking = other;
					blockingEdge = edge;
				}
			}
			// A flat move that no constraint stopped keeps the previous shift.
			if (java.lang.Math.abs(target) > 1e+18)
			{
				target = previous;
			}
			positions[component] = target;
			if (blocking >= 0)
			{
				// The blocking constraint becomes active and the component joins the blocker.
				activeFlags[blockingEdge >> 1] = 1;
				this.MergeIntoParent(component, blocking);
				return blocking;
			}
			// Nothing is requeued when the component has no coupling arcs or moved by no more than
			// tolerance.
			if (flowEdges.Heads[component] < 0 || java.lang.Math.abs(previous - target) <= tolerance)
			{
				return -1;
			}
			return component;
		}

		public virtual void SolveColdStart(int nodeCount, double[] values, int pairCount, int[] pairFirst, int[] pairSecond, double[] pairWeights, double[] nodeWeights, double[] nodeLinear, int constraintCount, int[] sourceNodes, int[] targetNodes, double[] spacings, double feasibilityTolerance, double tolerance)
		{
			// Uses the values as given, without a feasibility pass. At debug level 3 a violating
			// input throws in VerifySolution.
			this.SolveInternal(nodeCount, values, pairCount, pairFirst, pairSecond, pairWeights, nodeWeights, nodeLinear, constraintCount, sourceNodes, targetNodes, spacings, feasibilityTolerance, tolerance, false);
		}

		public static void SolveCyclicWithUnitWeights(int count, double[] widths, double[] targets, double[] result)
		{
			// Uses its own weight array, because the ring propagation adds weights into it in
			// place.
			double[] weights = new double[count];
			for (int index = 0; index < count; index++)
			{
				weights[index] = 1.0;
			}
			SolveCyclicPropagation(count, widths, targets, result, weights);
		}
	}
}
