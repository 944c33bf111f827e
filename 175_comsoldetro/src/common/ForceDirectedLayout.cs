/*
 * Repositions the nodes of a drawing graph by solving a weighted quadratic problem over their X
 * centers under separation constraints. ApplyLayout runs two rounds, and each round calls
 * ApplyForcePass with direction 0 and then direction 1, with TransposeAll calls on all graph nodes
 * in between. When the constraint manager holds constraints, an extra pair of passes runs first
 * with the layout-pass constraints added last. ApplyForcePass gathers constraints from several
 * sources, copies them into a ConstraintSolver4 model, adds edge-attraction and anchor terms,
 * solves, and writes the results back. The anchorWeight field is the only state carried between
 * calls, and it is set before each pass.
 */
namespace com.soldetro.common
{
	public class ForceDirectedLayout:OrthogonalConnectorRouter
	{
		
		/// <summary>
		/// Weight of the squared term that pulls each node toward its current X center when the
		/// input does not use a seed; ApplyLayout sets it to 1, 0.5 or 0 before each pass.
		/// </summary>
		private double anchorWeight;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ForceDirectedLayout():base()
		{
			this.anchorWeight = 0f;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual void ApplyForcePass(double primarySpacing, double secondarySpacing, int direction, bool layoutPassFirst)
		{
			// The input must be a NodeSizeSettings, and the graph and the constraint manager are
			// both read from it.
			NodeSizeSettings settings = (NodeSizeSettings) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = settings.Graph();
			ConstraintSolver3 constraints = new ConstraintSolver3(graph.numberOfNodes());
			constraints.SetTolerance(0.00005);
			// layoutPassFirst decides whether the ApplyLayoutPass constraints go in before or
			// after the constraint-manager and node-gap constraints. The secondary spacing is
			// scaled to 66 percent either way, so 30 becomes 19.8.
			if (layoutPassFirst)
			{
				LayoutConstraintHelper.ApplyLayoutPass(constraints, graph.nodes(), (double) primarySpacing, (double) secondarySpacing * 0.66);
			}
			LayoutConstraintHelper.EnforceConstraints(constraints, settings.ConstraintManager(), direction);
			if (settings.GetUseDefaultSize())
			{
				this.AddNodeGapConstraints(constraints);
			}
			if (!layoutPassFirst)
			{
				LayoutConstraintHelper.ApplyLayoutPass(constraints, graph.nodes(), (double) primarySpacing, (double) secondarySpacing * 0.66);
			}
			this.AddEdgeOrderConstraints(constraints, (double) primarySpacing);
			// Every graph node gets a solver variable even if no constraint mentioned it, so each
			// node appears in the model built next.
			java.util.Iterator nodeIterator = graph.nodes().iterator();
			com.soldetro.drawing.TSDNode node;
			while (true)
			{
				if (!nodeIterator.hasNext())
					break;
				node = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				constraints.GetOrCreateVariable(node);
			}
			// The model takes each weighted edge of the constraint graph as a separation and
			// starts every variable at its current value.
			DifferenceConstraintSolver solver = new DifferenceConstraintSolver();
			ConstraintSolver4.InitializeClass();
			ConstraintSolver4 model = new ConstraintSolver4(constraints.GetGraph().numberOfNodes());
			java.util.Iterator iterator = constraints.GetGraph().edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				WeightedEdge weightedEdge = (WeightedEdge) iterator.next();
				model.AddSeparation(weightedEdge.getSourceNode(), weightedEdge.getTargetNode(), weightedEdge.GetWeight());
			}
			iterator = constraints.GetGraph().nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				ValuedNode valuedNode = (ValuedNode) iterator.next();
				model.SetPosition(valuedNode, valuedNode.GetValue());
			}
			// With a seed, the weight is fixed at 1 and no edge attraction is added. Otherwise
			// anchorWeight is used, and each edge adds a pull toward equal X for its two
			// attachment points.
			double weight = this.anchorWeight;
			if (settings.UseSeed())
			{
				weight = 1f;
			}
			else
			{
				iterator = graph.edges().iterator();
				while (true)
				{
					if (!iterator.hasNext())
						break;
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iterator.next();
					double offset = ((com.soldetro.drawing.TSDNode) edge.getSourceNode()).getLocalCenterX() - ((com.soldetro.drawing.TSDNode) edge.getTargetNode()).getLocalCenterX();
					double distance = System.Math.Abs(offset);
					// Closer endpoints get a stronger pull: a horizontal distance of 0 gives
					// 10/0.1 = 100 and 9.9 gives 1. Any distance above 999.9 falls below 0.01 and
					// is raised to 0.01.
					double edgeWeight = 10 / (distance + 0.1);
					if (edgeWeight > 300)
					{
						edgeWeight = 300;
					}
					if (edgeWeight < 0.01)
					{
						edgeWeight = 0.01;
					}
					// Attachment offsets are measured from each node's center, so the attraction
					// acts on node variables while aiming at the actual edge endpoints.
					double sourceOffset = edge.getLocalSourceCenter().getX() - ((com.soldetro.drawing.TSDNode) edge.getSourceNode()).getLocalCenterX();
					double targetOffset = edge.getLocalTargetCenter().getX() - ((com.soldetro.drawing.TSDNode) edge.getTargetNode()).getLocalCenterX();
					this.AddEdgeAttraction(model, constraints.GetOrCreateVariable(edge.getSourceNode()).GetWrapped(), sourceOffset, constraints.GetOrCreateVariable(edge.getTargetNode()).GetWrapped(), targetOffset, edgeWeight);
				}
			}
			// Each node also gets a squared term centered on its present X center, weighted 1 when
			// seeding and anchorWeight otherwise.
			iterator = graph.nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDNode graphNode = (com.soldetro.drawing.TSDNode) iterator.next();
				model.AddSquaredTerm(constraints.GetOrCreateVariable(graphNode).GetWrapped(), graphNode.getLocalCenterX(), weight);
			}
			model.SetConverged(true);
			model.SetStepSize(0.01);
			solver.Initialize(model);
			solver.RunStep();
			EdgeValueLookup values = (EdgeValueLookup) solver.GetOutput();
			// The solved values go back onto the constraint graph's ValuedNodes before
			// AlignNodeCentersX is called with the constraint set and the graph nodes.
			java.util.Iterator resultIterator = constraints.GetGraph().nodes().iterator();
			while (true)
			{
				if (!resultIterator.hasNext())
					break;
				ValuedNode resultNode = (ValuedNode) resultIterator.next();
				resultNode.SetValue(values.GetValue(resultNode));
			}
			LayoutConstraintHelper.AlignNodeCentersX(constraints, graph.nodes());
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddNodeGapConstraints(ConstraintSolver3 constraints)
		{
			// Each pair from NodeGapFinder becomes a separation of 0.02 plus half the width of
			// each member that is a node. Widths 10 and 4 give 7.02, and a non-node member adds
			// nothing.
			double minimumGap = 0.02;
			NodeSizeSettings settings = (NodeSizeSettings) this.GetInput();
			NodeGapFinder finder = new NodeGapFinder();
			LayoutContext3 context = new LayoutContext3();
			context.Graph(settings.Graph());
			context.SetEnabled(true);
			finder.Initialize(context);
			finder.RunStep();
			ExtendedListHolder result = (ExtendedListHolder) finder.GetOutput();
			java.util.List pairs = result.GetItems();
			java.util.Iterator iterator = pairs.iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.util.TSPair pair = (com.soldetro.util.TSPair) iterator.next();
				double gap = minimumGap;
				if ((pair.getFirstObject() is com.soldetro.drawing.TSDNode))
				{
					gap = gap + ((com.soldetro.drawing.TSDNode) pair.getFirstObject()).getLocalWidth() / 2;
				}
				if ((pair.getSecondObject() is com.soldetro.drawing.TSDNode))
				{
					gap = gap + ((com.soldetro.drawing.TSDNode) pair.getSecondObject()).getLocalWidth() / 2;
				}
				constraints.TryAddSeparation(constraints.GetOrCreateVariable(pair.getFirstObject()), constraints.GetOrCreateVariable(pair.getSecondObject()), gap);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeOrderConstraints(ConstraintSolver3 constraints, double spacing)
		{
			double minimumGap = 0.02;
			NodeSizeSettings settings = (NodeSizeSettings) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = settings.Graph();
			java.util.Iterator iterator = graph.edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
					break;
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iterator.next();
				com.soldetro.drawing.TSDNode source = (com.soldetro.drawing.TSDNode) edge.getSourceNode();
				com.soldetro.drawing.TSDNode target = (com.soldetro.drawing.TSDNode) edge.getTargetNode();
				double sourceOffset = edge.getLocalSourceCenter().getX();
				sourceOffset = sourceOffset - source.getLocalCenterX();
				double targetOffset = edge.getLocalTargetCenter().getX();
				targetOffset = targetOffset - target.getLocalCenterX();
				double offsetDifference = sourceOffset - targetOffset;
				// Each offset divided by its node's width lies in -0.5..0.5 when the endpoint is
				// inside the node, and doubling the difference maps it into -2..2. Only edges
				// whose relative attachment positions differ by at least 0.5 are considered.
				double relativeDifference = (sourceOffset / source.getLocalWidth() - targetOffset / target.getLocalWidth()) * 2;
				double separation = (source.getLocalWidth() + target.getLocalWidth()) / 2;
				if ((System.Math.Abs(relativeDifference) >= 0.5))
				{
					// Example: widths 10 and 10, offsets 4 and -4 and spacing 5 give
					// relativeDifference (0.4+0.4)*2 = 1.6 and separation 10+10+0.02 = 20.02.
					separation = separation + ((double) spacing * 2 + minimumGap);
					double centerDifference = source.getLocalCenterX() - target.getLocalCenterX();
					// A constraint is added only when the source attaches further right of its
					// center than the target yet already lies at least the separation to its left,
					// or the mirror case. With the source at 0 and the target at 30,
					// offsetDifference 8 and centerDifference -30 pass the test, and the source is
					// passed first.
					if (offsetDifference > 0 && centerDifference <= - separation)
					{
						constraints.TryAddSeparation(constraints.GetOrCreateVariable(source), constraints.GetOrCreateVariable(target), separation);
					}
                    else if (offsetDifference < 0 && centerDifference >= separation)
					{
						constraints.TryAddSeparation(constraints.GetOrCreateVariable(target), constraints.GetOrCreateVariable(source), separation);
					}
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEdgeAttraction(ConstraintSolver4 model, object source, double sourceOffset, object target, double targetOffset, double weight)
		{
			// The two offsets are the linear coefficients, ±2w(so−to), from expanding
			// w·((xs+so)−(xt+to))² in xs and xt. With w 1, so 3 and to -1, the source gets +8 and
			// the target -8.
			model.AddPairWeight(source, target, weight);
			double offset = 2 * weight * (sourceOffset - targetOffset);
			model.AddOffset(source, offset);
			model.AddOffset(target, - offset);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			NodeSizeSettings settings = (NodeSizeSettings) this.GetInput();
			com.soldetro.drawing.TSDGraph graph = settings.Graph();
			double width = (double) settings.GetDefaultWidth();
			double height = (double) settings.GetDefaultHeight();
			graph.updateBounds();
			// Two rounds run. The first direction-0 pass of the main pair gets anchorWeight 1 in
			// round one and 0 in round two, while every direction-1 pass of the main pair uses 0.
			int pass = 0;
			while (true)
			{
				if (pass >= 2)
					break;
				NodeTransposer transposer = new NodeTransposer(graph.nodes());
				// When the constraint manager holds constraints, an extra pair of passes runs
				// first with anchor weights 1 and then 0.5. setFulfilled(true) is called before
				// that pair and again before the main pair.
				if (settings.ConstraintManager() != null && settings.ConstraintManager().numberOfConstraints() > 0)
				{
					settings.ConstraintManager().setFulfilled(true);
					transposer.TransposeAll();
					this.anchorWeight = 1f;
					this.ApplyForcePass(height, width, 0, false);
					transposer.TransposeAll();
					this.anchorWeight = 0.5;
					this.ApplyForcePass(width, height, 1, false);
				}
				if (settings.ConstraintManager() != null)
				{
					settings.ConstraintManager().setFulfilled(true);
				}
				// Within a round, every direction-0 pass follows an odd number of TransposeAll
				// calls and every direction-1 pass an even number, and the width and height
				// arguments swap places between them.
				transposer.TransposeAll();
				if (pass > 0)
				{
					this.anchorWeight = 0f;
				}
				else
				{
					this.anchorWeight = 1f;
				}
				this.ApplyForcePass(height, width, 0, true);
				transposer.TransposeAll();
				this.anchorWeight = 0f;
				this.ApplyForcePass(width, height, 1, true);
				pass++;
			}
			// When the router is not enabled, ArrangeNodesAroundBounds is called with 5 for all
			// six arguments before the final bounds update.
			if (!this.IsEnabled())
			{
				this.ArrangeNodesAroundBounds(5, 5, 5, 5, 5, 5);
			}
			graph.updateBounds();
		}
	}
}
