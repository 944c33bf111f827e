/*
 * Lays out a graph with a spring model that is cooled step by step, and can also keep circle,
 * group and order constraints. Execute adds a zero-size reference node with spring edges for each
 * open or closed group, and builds a layout graph of DetailedNode copies. In that graph, parallel
 * edges are merged into one symmetric pair. Initialize sizes and seeds the nodes, then
 * RunSimulation repeats Iterate. Each iteration computes forces, solves a sparse system for
 * displacements, takes a damped step with random noise, and projects onto the constraints.
 * ApplyPositions writes the centres back and checks constraints, and Execute then removes the
 * reference nodes. Score, Threshold and Upper hold a node's x, y and third coordinate; Alpha, Beta
 * and Height hold its velocities.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;


namespace com.soldetro.common
{
	
	public class SpringLayoutEngine : OrthogonalConnectorRouter
	{
		/// <summary>
		/// Matrix produced by CreateSolver together with solver. UpdateRepulsion changes its
		/// diagonal and then refactors solver, so its rows must stay in the order of nodes.
		/// </summary>
		private SparseMatrix costMatrix;
		/// <summary>
		/// Three rows indexed like nodes: x force, y force and third-axis force, filled by
		/// ComputeForces from forceResult.
		/// </summary>
		private double[][] forces;
		/// <summary>
		/// Two rows indexed like nodes, holding the x and y displacements that solver returns for
		/// forces[0] and forces[1].
		/// </summary>
		private double[][] displacements;
		/// <summary>
		/// Built again on each AdjustOverlaps call, mapping each OffsetNode back to the
		/// DetailedNode whose position it carries.
		/// </summary>
		private java.util.Map offsetNodeMap;
		/// <summary>
		/// One BoundingBox per open or closed group constraint. Top holds the target radius from
		/// ComputeGroupRadius, Left and Right hold the members' centroid x and y, and Bottom holds
		/// the largest member distance from that centroid.
		/// </summary>
		private java.util.Map groupBounds;
		/// <summary>
		/// Closed group constraints collected in Execute. ComputeNodeForce pushes non-members away
		/// from each of them.
		/// </summary>
		private java.util.List closedGroups;
		/// <summary>
		/// Maps a DetailedNode to the list of group constraints that name it, so ComputeNodeForce
		/// can visit only that node's own groups.
		/// </summary>
		private java.util.Map nodeGroups;
		/// <summary>
		/// Holds a TSPair of node and constraint for each group membership, so membership can be
		/// tested with a new pair.
		/// </summary>
		private java.util.Set groupMembers;
		/// <summary>
		/// Edges that Execute adds from reference nodes to group members. BuildLayoutGraph gives
		/// their springs weight 0.1, and Execute discards them once the layout is done.
		/// </summary>
		private java.util.List groupEdges;
		/// <summary>
		/// TSDNode to TSPoint positions written by SavePositions and read back by RestorePositions.
		/// </summary>
		private java.util.Map savedPositions;
		/// <summary>
		/// Starting weight of each connector anchor. It is 200 from the constructor and 300 when
		/// the settings ask to centre nodes.
		/// </summary>
		private double connectorWeight;
		/// <summary>
		/// ComputeNodeForce rescales a node's summed anchor pull when either component exceeds 1 /
		/// connectorForceLimit.
		/// </summary>
		private double connectorForceLimit;
		/// <summary>
		/// Multiplies a connector's offset from its node centre to give the anchor's target offset.
		/// </summary>
		private double connectorOffsetScale;
		/// <summary>
		/// Number of breadth-first rings PropagateAnchor expands from a connector anchor. It is 8
		/// by default and the rounded-down diameter when centring.
		/// </summary>
		private int connectorDepth;
		/// <summary>
		/// Temperature at the previous ComputeForces call. A negative value means it is not set
		/// yet, so the first call uses a ratio of 1 when it rescales anchor weights.
		/// </summary>
		private double previousTemperature;
		/// <summary>
		/// EdgeBounds anchors, each stored together with its Reverse, so that both endpoints are
		/// pulled.
		/// </summary>
		private java.util.List connectorAnchors;
		/// <summary>
		/// Built in Execute from the settings' GetEdgeStyle value. It drives the shuffle, the
		/// starting positions, the anchor offsets along the third axis and all noise.
		/// </summary>
		internal RandomCoordinates randomSource;
		private DefaultGraph layoutGraph;
		private int nodeCount;
		private double nodeSpacing;
		/// <summary>
		/// Nodes in layoutGraph order. Index i here matches index i in forces, displacements and
		/// the rows of costMatrix.
		/// </summary>
		private DetailedNode[] nodes;
		/// <summary>
		/// The same nodes in a random order, handed to the repulsion solver.
		/// </summary>
		private DetailedNode[] shuffledNodes;
		/// <summary>
		/// Sets the noise amplitude in Step and ends RunSimulation once it falls to half of
		/// edgeLength.
		/// </summary>
		private double temperature;
		/// <summary>
		/// Scales the pull of Upper toward zero. It grows in the late cooling phase, which flattens
		/// the third axis.
		/// </summary>
		private double gravity;
		private double edgeLength;
		/// <summary>
		/// Comes from UseSeed. In this mode inactive nodes start at their drawing positions and are
		/// pulled back toward them.
		/// </summary>
		private bool incremental;
		private BarnesHutSolver repulsion;
		/// <summary>
		/// Scratch node. ComputeNodeForce leaves its x, y and third-axis results in Alpha, Beta and
		/// Height.
		/// </summary>
		private DetailedNode forceResult;
		/// <summary>
		/// Two-way map: TSDNode to DetailedNode, and DetailedNode back to TSDNode.
		/// </summary>
		private java.util.Map nodeMap;
		private double springFactor;
		private ConstraintSolver3 xConstraints;
		private ConstraintSolver3 yConstraints;
		/// <summary>
		/// True when at least one constraint is not a circle, closed group or open group
		/// constraint. This turns on the x and y difference-constraint solvers and the component
		/// search.
		/// </summary>
		private bool hasOrderConstraints;
		private DifferenceConstraintSolver xSolver;
		private DifferenceConstraintSolver ySolver;
		/// <summary>
		/// Scales how strongly inactive nodes are pulled back to their original centres in
		/// incremental mode.
		/// </summary>
		private double anchorStrength;
		/// <summary>
		/// DetailedNodes of reference nodes. PrepareNodes gives them Jitter 1 and leaves them out
		/// of neighbour sums.
		/// </summary>
		private java.util.Set closedNodes;
		/// <summary>
		/// Lists of TSDNodes, one per connected component. The list holds more than one entry only
		/// when there are order constraints and at least two components contain a non-reference
		/// node.
		/// </summary>
		private java.util.List components;
		/// <summary>
		/// Taken from MinDistance. Zero turns AdjustOverlaps off, and CheckConnectorOffsets may set
		/// it to zero.
		/// </summary>
		private double overlapTolerance;
		/// <summary>
		/// Factor applied to each velocity before the new step is added.
		/// </summary>
		private double damping;
		private double diameter;
		private SparseSolver solver;
		
		/// <summary>
		/// Runs only when the layout graph has nodes; with zero nodes every array stays null and no
		/// simulation runs. InitializeConstraints must run first, because FindComponents reads
		/// hasOrderConstraints and ComputeNodeForce reads groupBounds and nodeGroups.
		/// </summary>
		private void  Initialize()
		{
			if (this.nodeCount > 0)
			{
				this.nodes = new DetailedNode[this.nodeCount];
				this.shuffledNodes = new DetailedNode[this.nodeCount];
				// Fills nodes in layoutGraph's own order. All index-based arrays below follow that
				// order.
				this.layoutGraph.nodes().toArray((System.Object[]) this.nodes);
				java.lang.System.arraycopy(this.nodes, 0, this.shuffledNodes, 0, this.nodeCount);
				this.randomSource.Shuffle((System.Object[]) this.shuffledNodes, this.nodeCount);
				this.forces = new double[3][];
				this.forces[0] = new double[this.nodeCount];
				this.forces[1] = new double[this.nodeCount];
				this.forces[2] = new double[this.nodeCount];
				this.displacements = new double[2][];
				this.displacements[0] = new double[this.nodeCount];
				this.displacements[1] = new double[this.nodeCount];
				this.connectorAnchors = new TSArrayList(this.nodeCount);
				this.forceResult = new DetailedNode();
				this.InitializeConstraints();
				this.PrepareNodes();
				this.FindComponents();
				this.RunSimulation();
			}
		}
		
		/// <summary>
		/// Per node, the sum of the degrees of its non-closed neighbours is neighborDegrees, and its square root
		/// becomes Jitter, with a floor of 1. When that root exceeds 4, Value grows. For example,
		/// 25 neighbour degrees give a root of 5, which adds 0.25 of the smaller of Value and the
		/// mean neighbour Value.
		/// </summary>
		private void  PrepareNodes()
		{
			// The first pass sets Jitter and may enlarge Value. It reads only out-edges, which is
			// enough because BuildLayoutGraph adds each spring in both directions.
			java.util.Iterator iterator = this.layoutGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				DetailedNode node = (DetailedNode) iterator.next();
				if (!this.closedNodes.contains(node))
				{
					int neighborDegrees = 0;
					double neighborValues = 0;
					int neighborCount = 0;
					java.util.Iterator outEdges = node.outEdges().iterator();
					while (outEdges.hasNext())
					{
						WeightedEdge2 edge = (WeightedEdge2) outEdges.next();
						com.soldetro.graph.TSNode neighbor = edge.getTargetNode();
						if (!this.closedNodes.contains(neighbor))
						{
							neighborDegrees += neighbor.degree();
							neighborCount++;
							neighborValues += ((DetailedNode) neighbor).Value;
						}
					}
					double root = System.Math.Sqrt(neighborDegrees);
					node.Jitter = System.Math.Max(root, 1.0D);
					// A root above 4 means neighborDegrees is above 16, so at least one neighbour was counted
					// and the division by neighborCount cannot be by zero.
					if (root > 4.0D)
					{
						double smallerValue = System.Math.Min(node.Value, neighborValues / neighborCount);
						node.Value += (root - 4.0D) * smallerValue / 4.0D;
					}
				}
				else
				{
					node.Jitter = 1.0D;
				}
			}
			// edgeLength becomes the mean of (source Value + target Value) over all directed
			// edges, divided by 60. For one pair with Values 10 and 20, both edges give 30, so (60
			// / 2) / (2 × 30) = 0.5.
			this.edgeLength = 0.0D;
			iterator = this.layoutGraph.edges().iterator();
			while (iterator.hasNext())
			{
				WeightedEdge2 edge = (WeightedEdge2) iterator.next();
				DetailedNode source = (DetailedNode) edge.getSourceNode();
				DetailedNode target = (DetailedNode) edge.getTargetNode();
				double sizeSum = source.Value + target.Value;
				// Scales each spring by 30 over the summed sizes, so larger nodes get weaker
				// springs. A weight of 2 with sizeSum 60 and springFactor 1 becomes 1.
				edge.Weight *= 30.0D / sizeSum * this.springFactor;
				// Quality sums a node's out-edge weights. It later forms the third-axis pull and
				// Gain.
				source.Quality += edge.Weight;
				this.edgeLength += sizeSum;
				// Rest length of the spring. A sizeSum of 23 gives 20.
				edge.Slack = sizeSum / 1.15D;
			}
			this.edgeLength /= 2.0D;
			// With no edges this is 0 / 0 and gives NaN, so the check below replaces it with half
			// of nodeSpacing + 1.
			this.edgeLength /= (this.layoutGraph.edges().size() * 30);
			if (this.layoutGraph.edges().size() == 0)
			{
				this.edgeLength = (this.nodeSpacing + 1.0D) / 2.0D;
			}
			double centerX = 0.0D;
			double centerY = 0.0D;
			// In incremental mode, new random positions are centred on the mean original position
			// (Bias, Cost) of the inactive nodes. The centre stays at 0, 0 when every node is
			// active.
			if (this.incremental)
			{
				int inactiveCount = 0;
				int shuffledIndex = 0;
				while (shuffledIndex < this.nodeCount)
				{
					DetailedNode shuffled = this.shuffledNodes[shuffledIndex];
					if (!shuffled.Active)
					{
						centerX += shuffled.Bias;
						centerY += shuffled.Cost;
						inactiveCount++;
					}
					shuffledIndex++;
				}
				if (inactiveCount > 0)
				{
					centerX /= inactiveCount;
					centerY /= inactiveCount;
				}
			}
			GraphDiameter diameterEstimator = new GraphDiameter(this.layoutGraph);
			this.diameter = diameterEstimator.EstimateDiameter();
			// Starting spread of random positions, equal to the non-incremental starting
			// temperature. Diameter 5 and edgeLength 0.5 give 75.
			double scatter = this.diameter * this.edgeLength * 30.0D;
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			if (settings.IsCenterNodes())
			{
				// Resetting to -1 makes the first ComputeForces call take the current temperature
				// as its reference, so anchor weights are not rescaled on that call.
				this.previousTemperature = - (1.0D);
				this.connectorDepth = (int) (this.diameter);
				this.connectorWeight = 300.0D;
				this.connectorForceLimit = 0.15D;
				this.connectorOffsetScale = 2.0D;
				this.CreateConnectorAnchors();
			}
			int nodeIndex = 0;
			while (nodeIndex < this.nodeCount)
			{
				DetailedNode node = this.nodes[nodeIndex];
				// Nodes with Ready set never move, and in incremental mode inactive nodes keep the
				// position set in BuildLayoutGraph. All other nodes get a uniform random offset of
				// up to half of scatter in x and y.
				if (!node.Ready)
				{
					if (!this.incremental || node.Active)
					{
						node.Score = centerX + (this.randomSource.nextDouble() - 0.5D) * scatter;
						node.Threshold = centerY + (this.randomSource.nextDouble() - 0.5D) * scatter;
					}
				}
				// Every node, Ready ones included, gets a random third coordinate.
				node.Upper = this.randomSource.nextDouble();
				nodeIndex++;
			}
			this.InitializeAttraction();
		}
		
		/// <summary>
		/// Builds one anchor for each edge end that uses a connector on a node. The anchor holds
		/// the connector's scaled offset from the node centre and pulls the other endpoint toward
		/// that point. Each seed anchor is then spread to nearby nodes by PropagateAnchor.
		/// </summary>
		private void  CreateConnectorAnchors()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			java.util.Iterator nodeIterator = settings.Graph().nodes().iterator();
			NodeList seeds = new NodeList();
			while (nodeIterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIterator.next();
				double offsetScale = this.connectorOffsetScale;
				// Only nodes that own connectors can produce seed anchors. The connector used is
				// the one on this node's own end of the edge.
				if (node.connectors().size() > 0)
				{
					DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(node);
					java.util.Iterator edges = node.outAndInEdgeIterator();
					while (edges.hasNext())
					{
						com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edges.next();
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) edge.getOtherNode(node);
						DetailedNode otherLayoutNode = (DetailedNode) this.nodeMap.get(other);
						com.soldetro.drawing.TSConnector connector;
						if (edge.getSourceConnector() != null && edge.getSourceNode() == node)
						{
							connector = edge.getSourceConnector();
						}
						else if (edge.getTargetConnector() != null && edge.getTargetNode() == node)
						{
							connector = edge.getTargetConnector();
						}
						else
						{
							connector = null;
						}
						// A self-loop has no other node to pull, so it gets no anchor.
						if (node == other)
						{
							connector = null;
						}
						if (connector != null)
						{
							EdgeBounds anchor = new EdgeBounds(layoutNode, otherLayoutNode);
							// The anchor target is the connector's offset from the node centre
							// multiplied by offsetScale. A connector 10 units right of the centre
							// with scale 2 targets 20 units right.
							anchor.SetX((connector.getCenterX() - node.getCenterX()) * offsetScale);
							anchor.SetY((connector.getCenterY() - node.getCenterY()) * offsetScale);
							anchor.SetZ(this.randomSource.nextDouble());
							anchor.SetWeight(this.connectorWeight);
							this.connectorAnchors.add(anchor);
							// The reverse anchor makes the pull act in both directions between the
							// two nodes.
							this.connectorAnchors.add(anchor.Reverse());
							seeds.add(anchor);
						}
					}
				}
			}
			while (!seeds.isEmpty())
			{
				// seeds is consumed from the front. Each seed adds its propagated anchors to the
				// list that ComputeForces reads.
				this.connectorAnchors.addAll(this.PropagateAnchor((EdgeBounds) seeds.removeFirst()));
			}
		}
		
		/// <summary>
		/// Sets the base stiffness Hue, which is the same for every node. It is the mean over nodes
		/// of their average out-edge weight, with 0.01 for a node without out-edges, divided by
		/// (ln(nodeCount / diameter) + 1) × diameter + 10. For 100 nodes and diameter 10 the
		/// divisor is about 3.30 × 10 + 10 = 43.0.
		/// </summary>
		private void  InitializeAttraction()
		{
			double meanWeight = 0.0D;
			double logDensity = System.Math.Log(this.nodeCount / this.diameter) + 1.0D;
			int i = 0;
			while (i < this.nodeCount)
			{
				DetailedNode node = this.nodes[i];
				if (node.outDegree() == 0)
				{
					meanWeight += 0.01D;
				}
				else
				{
					meanWeight += node.Quality / node.outEdges().size();
				}
				i++;
			}
			meanWeight /= this.nodeCount;
			double unscaledMean = meanWeight;
			meanWeight /= (logDensity * this.diameter + 10.0D);
			int nodeIndex = 0;
			while (nodeIndex < this.nodeCount)
			{
				this.nodes[nodeIndex].Hue = meanWeight;
				nodeIndex++;
			}
			if (this.incremental)
			{
				nodeIndex = 0;
				while (nodeIndex < this.nodeCount)
				{
					DetailedNode node = this.nodes[nodeIndex];
					if (!node.Active)
					{
						// Inactive nodes get an anchoring scale of anchorStrength × Value × 0.002,
						// capped at 1. For example, 1 × 250 × 0.002 = 0.5. The scale is added to
						// Hue and is also used as the pull toward Bias and Cost in
						// ComputeNodeForce.
						node.Scale = (float) (this.anchorStrength * node.Value * 0.002D);
						if (node.Scale > 1f)
						{
							node.Scale = 1f;
						}
						node.Hue += node.Scale;
					}
					nodeIndex++;
				}
			}
			// unscaledMean is the mean weight before the diameter scaling. Constrained nodes get this larger
			// amount added to their stiffness.
			this.StrengthenConstrainedNodes(unscaledMean);
		}
		
		private void  ComputeForces()
		{
			// Repulsion runs over the shuffled order before the per-node forces are collected.
			this.repulsion.Solve((LayoutNode4[]) this.shuffledNodes, this.nodeCount);
			if (this.previousTemperature < 0f)
			{
				this.previousTemperature = this.temperature;
			}
			// Each anchor adds its weighted pull on its end node toward the start node's position
			// plus the stored offset. ComputeNodeForce later clamps that sum and resets it.
			java.util.Iterator anchors = this.connectorAnchors.iterator();
			while (anchors.hasNext())
			{
				EdgeBounds anchor = (EdgeBounds) anchors.next();
				DetailedNode end = anchor.GetEnd();
                end.Limit += (anchor.GetStart().Score + anchor.GetX() - end.Score)* anchor.GetWeight();
                end.Margin += (anchor.GetStart().Threshold + anchor.GetY() - end.Threshold)* anchor.GetWeight();
                end.Noise += (this.randomSource.nextDouble() - 0.5D);
                // Weights grow by the ratio of the old to the new temperature, so anchors stiffen
                // as the system cools. Within one level the ratio is 1; cooling from 190 to 99.5
                // multiplies each weight by about 1.91.
                anchor.SetWeight(anchor.GetWeight() * this.previousTemperature / this.temperature);
			}
			this.previousTemperature = this.temperature;
			int nodeIndex = 0;
			while (nodeIndex < this.nodeCount)
			{
				DetailedNode node = this.nodes[nodeIndex];
				// forceResult is overwritten for each node, so its values are copied into the
				// force rows before the next node is computed.
				this.ComputeNodeForce(node);
				this.forces[0][nodeIndex] = this.forceResult.Alpha;
				this.forces[1][nodeIndex] = this.forceResult.Beta;
				this.forces[2][nodeIndex] = this.forceResult.Height;
				nodeIndex++;
			}
		}
		
		private void  CreateSolver()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			LayoutSolver layoutSolver = new LayoutSolver();
			// The degree passed to the sparse factorisation is 4, or 4 + floor(ln nodeCount) when
			// the pass count is 2. For 100 nodes that is 4 + 4 = 8.
			if (settings.PassCount() == 2)
			{
				layoutSolver.SetDegree(4 + (int) (System.Math.Log(this.nodeCount)));
			}
			else
			{
				layoutSolver.SetDegree(4);
			}
			this.solver = layoutSolver.Solve(this.layoutGraph);
			// The matrix is kept so UpdateRepulsion can later change its diagonal and refactor
			// solver.
			this.costMatrix = layoutSolver.CostMatrix;
		}
		
		private void  SolveDisplacements()
		{
			// The same factorised system is solved for x and for y.
			this.solver.Solve(this.forces[0], this.displacements[0]);
			this.solver.Solve(this.forces[1], this.displacements[1]);
			int i = 0;
			while (i < this.nodeCount)
			{
				DetailedNode node = this.nodes[i];
				// The third axis is not solved through the matrix. Its displacement is force over
				// Gain, a per-node stiffness set in ComputeNodeForce.
				node.Factor = this.forces[2][i] / node.Gain;
				node.Delta = this.displacements[0][i];
				node.Energy = this.displacements[1][i];
				i++;
			}
		}
		
		/// <summary>
		/// Recomputes each open or closed group's centroid and spread from current positions. Every
		/// iteration does this before forces are computed, and CheckGroupConstraints does it before
		/// its test. The member lists include the reference node Execute added, so none is empty
		/// while the layout runs.
		/// </summary>
		private void  UpdateGroupBounds()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			if (settings.ConstraintManager() != null && settings.ConstraintManager().numberOfConstraints() != 0)
			{
				java.util.Iterator constraints = settings.ConstraintManager().getConstraints().iterator();
				while (constraints.hasNext())
				{
					com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint) constraints.next();
					double centerX = 0.0D;
					double centerY = 0.0D;
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
					{
						java.util.List members = ((com.soldetro.service.layout.TSNodeListConstraint) constraint).getNodeList();
						java.util.Iterator memberIterator = members.iterator();
						while (memberIterator.hasNext())
						{
							com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) memberIterator.next();
							DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(member);
							centerX += layoutNode.Score;
							centerY += layoutNode.Threshold;
						}
						centerX /= members.size();
						centerY /= members.size();
						double maxSquaredDistance = 0.0D;
						java.util.Iterator spreadIterator = members.iterator();
						while (spreadIterator.hasNext())
						{
							com.soldetro.drawing.TSDNode spreadMember = (com.soldetro.drawing.TSDNode) spreadIterator.next();
							DetailedNode spreadNode = (DetailedNode) this.nodeMap.get(spreadMember);
							double squaredDistance = (centerX - spreadNode.Score) * (centerX - spreadNode.Score) + (centerY - spreadNode.Threshold) * (centerY - spreadNode.Threshold);
							maxSquaredDistance = System.Math.Max(maxSquaredDistance, squaredDistance);
						}
						BoundingBox bounds = (BoundingBox) this.groupBounds.get(constraint);
						bounds.SetLeft(centerX);
						// Right is used to hold the centroid's y value, which is where
						// ComputeNodeForce and CheckGroupConstraints read it.
						bounds.SetRight(centerY);
						// Bottom holds the actual spread; Top, the target radius, is left
						// unchanged.
						bounds.SetBottom(System.Math.Sqrt(maxSquaredDistance));
						this.groupBounds.put(constraint, bounds);
					}
				}
			}
		}
		
		/// <summary>
		/// One damped step. The step length (stepLength) is the ratio of force times displacement to the
		/// quadratic energy of the displacement, capped at 1, like an exact line search on a
		/// quadratic. If the energy is 1E-100 or smaller, the full step is taken.
		/// </summary>
		private void  Step()
		{
			this.ComputeForces();
			this.SolveDisplacements();
			double work = 0.0D;
			int i = 0;
			while (i < this.nodeCount)
			{
				DetailedNode n = this.nodes[i];
				// work is the dot product of the displacement and the force over all three axes.
				// It is the numerator of the line search.
				work += n.Delta * this.forces[0][i] + n.Energy * this.forces[1][i] + n.Factor * this.forces[2][i];
				i++;
			}
			double energy = 0.0D;
			java.util.Iterator edges = this.layoutGraph.edges().iterator();
			while (edges.hasNext())
			{
				WeightedEdge2 edge = (WeightedEdge2) edges.next();
				DetailedNode source = (DetailedNode) edge.getSourceNode();
				DetailedNode target = (DetailedNode) edge.getTargetNode();
				double dx = source.Delta - target.Delta;
				double dy = source.Energy - target.Energy;
				// Each spring appears once in each direction, so the sum is halved below.
				energy += edge.Weight * (dx * dx + dy * dy);
			}
			energy /= 2.0D;
			int energyIndex = 0;
			while (energyIndex < this.nodeCount)
			{
				DetailedNode node = this.nodes[energyIndex];
				// Per-node stiffness (Hue + Interval) and the third-axis Gain complete the
				// quadratic energy of the proposed displacement.
				energy += (node.Hue + node.Interval) * (node.Delta * node.Delta + node.Energy * node.Energy);
				energy += node.Factor * node.Factor * node.Gain;
				energyIndex++;
			}
			double stepLength = 1.0D;
			if (energy > 1E-100)
			{
				// With work 5 and energy 10 the step is 0.5; a ratio above 1 is cut to 1.
				stepLength = work / energy * 1.0D;
			}
			if (stepLength > 1.0D)
			{
				stepLength = 1.0D;
			}
			int moveIndex = 0;
			while (moveIndex < this.nodeCount)
			{
				DetailedNode node = this.nodes[moveIndex];
				if (!node.Ready)
				{
					// The velocity is the damped old velocity plus the scaled displacement. Alpha
					// 2, damping 0.8, Delta 1 and step 0.5 give 2.1.
					node.Alpha = node.Alpha * this.damping + node.Delta * stepLength;
					node.Beta = node.Beta * this.damping + node.Energy * stepLength;
					node.Height = node.Height * this.damping + node.Factor * stepLength;
					node.Score += node.Alpha;
					node.Threshold += node.Beta;
					node.Upper += node.Height;
					// Noise is uniform within half the temperature either way on each axis. Noise
					// shrinks as the temperature drops.
					double noise = this.temperature;
					node.Score += (this.randomSource.nextDouble() - 0.5D) * noise;
					node.Threshold += (this.randomSource.nextDouble() - 0.5D) * noise;
					node.Upper += (this.randomSource.nextDouble() - 0.5D) * noise;
				}
				moveIndex++;
			}
		}
		
		private void  Iterate()
		{
            com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			// Group centroids are refreshed before Step because ComputeNodeForce reads them.
			// Circle projection comes after the move, followed by the x and then y order
			// constraints, so the constraints have the last word on each iteration's positions.
			this.UpdateGroupBounds();
			this.Step();
			this.EnforceCircleConstraints();
			this.ApplyXConstraints();
			this.ApplyYConstraints();
		}
		
		/// <summary>
		/// Simulated annealing. Each temperature level runs iterationsPerLevel iterations: 7, 10 or 25 depending on
		/// the quality setting, and 1.5 times that with constraints. The temperature is then
		/// divided by 1.9 and reduced by 0.5 until it falls to half the edge length.
		/// </summary>
		private void  RunSimulation()
		{
            com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			int iterationsPerLevel = 10;
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			if (settings.PassCount() == 0)
			{
				iterationsPerLevel = 7;
			}
			else if (settings.PassCount() == 1)
			{
			}
			else
			{
				iterationsPerLevel = 25;
			}
			// Incremental layouts start cooler, at edgeLength × 30, so nodes that keep their place
			// are not scattered. Otherwise the start is diameter × edgeLength × 30.
			if (this.incremental)
			{
				this.temperature = this.edgeLength * 30.0D;
			}
			else
			{
				this.temperature = this.diameter * this.edgeLength * 30.0D;
			}
			this.gravity = 0.1D;
			this.damping = 0.8D;
			// Any constraint raises the iterations per level by half, rounded down (10 becomes
			// 15), and lowers damping to 0.6.
			if (settings.ConstraintManager() != null && settings.ConstraintManager().numberOfConstraints() > 0)
			{
				iterationsPerLevel = (int) (iterationsPerLevel * 1.5);
				this.damping = 0.6D;
			}
			int iterationsLeft = iterationsPerLevel;
			// initialForceLimit keeps the initial force limit so UpdateRepulsion can measure how much the limit
			// has grown since the start.
			this.repulsion.ForceLimit = this.gravity * 2.0D;
			double initialForceLimit = this.repulsion.ForceLimit;
			this.CreateSolver();
			int overlapRemovalOn = 1;
			int finalOverlapPassOn = 1;
			while (this.temperature > this.edgeLength / 2.0D)
			{
                // The test comes before the decrement. The first level therefore runs
                // iterationsPerLevel iterations, and each later level runs one more, counting the
                // iteration right after cooling.
                if (iterationsLeft-- <= 0)
				{
					iterationsLeft = iterationsPerLevel;
					// Cooling from 300 gives 300 / 1.9 - 0.5 ≈ 157.4. The branches below pick a
					// phase from the new temperature compared with multiples of edgeLength.
					this.temperature = this.temperature / 1.9D - 0.5D;
					if (this.temperature < 20.0D * this.edgeLength)
					{
						this.damping = 0.5D;
						// In the coolest phase gravity grows on each cooling (0.1, 0.29, 0.651, …)
						// and the repulsion force limit rises by half. UpdateRepulsion then adds
						// the matching stiffness to the matrix.
						this.gravity = this.gravity * 1.9D + 0.1D;
						BarnesHutSolver repulsionSolver = this.repulsion;
						repulsionSolver.ForceLimit *= 1.5;
						this.UpdateRepulsion(initialForceLimit);
						if ((settings.ConstraintManager() == null || settings.ConstraintManager().numberOfConstraints() == 0) && overlapRemovalOn != 0)
						{
							this.RemoveOverlaps();
						}
					}
					else if (this.temperature < 160.0D * this.edgeLength)
					{
						this.damping = 0.6D;
						if ((settings.ConstraintManager() == null || settings.ConstraintManager().numberOfConstraints() == 0) && overlapRemovalOn != 0)
						{
							this.RemoveOverlaps();
						}
					}
					else if (overlapRemovalOn != 0)
					{
						this.RemoveOverlaps();
					}
					// Component alignment and the nested-graph sync run once per cooling level,
					// not on every iteration.
					this.AlignComponents();
					this.UpdateNestedGraphs();
				}
				this.Iterate();
				// May pull separate components back together when coordinates run far from the
				// origin.
				this.CheckDivergence();
			}
			// Without constraints, a last overlap pass runs with expansion turned off.
			if (settings.ConstraintManager() == null || settings.ConstraintManager().numberOfConstraints() == 0)
			{
				if (overlapRemovalOn == 0 || finalOverlapPassOn != 0)
				{
					this.AdjustOverlaps(false);
				}
			}
			this.AlignComponents();
		}
		
		/// <summary>
		/// Counts connector ends, on edges that are not self-loops and whose connector is not in
		/// GetObstacles, that sit more than 0.125 of the node size from the centre on either axis.
		/// When such ends exceed 5% of the edges, overlapTolerance becomes 0 and AdjustOverlaps
		/// does nothing. With 40 edges, a count of 3 is enough.
		/// </summary>
		private void  CheckConnectorOffsets()
		{
			int offsetCount = 0;
			java.util.Iterator edges = this.GetGraph().edges().iterator();
			while (edges.hasNext())
			{
				com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) edges.next();
				if (edge.getSourceNode() != edge.getTargetNode())
				{
					com.soldetro.drawing.TSConnector sourceConnector = edge.getSourceConnector();
					com.soldetro.drawing.TSConnector targetConnector = edge.getTargetConnector();
					if (sourceConnector != null && !this.GetObstacles().contains(sourceConnector))
					{
						if (System.Math.Abs(sourceConnector.getProportionalXOffset()) > 0.125 || System.Math.Abs(sourceConnector.getProportionalYOffset()) > 0.125)
						{
							offsetCount++;
						}
					}
					if (targetConnector != null && !this.GetObstacles().contains(targetConnector))
					{
						if (System.Math.Abs(targetConnector.getProportionalXOffset()) > 0.125 || System.Math.Abs(targetConnector.getProportionalYOffset()) > 0.125)
						{
							offsetCount++;
						}
					}
				}
			}
			if (offsetCount > 0.05 * this.GetGraph().edges().size())
			{
				this.overlapTolerance = 0.0D;
			}
		}
		
		private void  RemoveOverlaps()
		{
			this.AdjustOverlaps(true);
		}
		
		/// <summary>
		/// Runs only when several components exist. If the largest absolute coordinate exceeds ten
		/// times (sum of Values + nodeSpacing × nodeCount), AlignComponents compacts the components
		/// again. Values summing to 100 with spacing 10 over 5 nodes give a limit of 1500.
		/// </summary>
		private void  CheckDivergence()
		{
			if (this.components.size() > 1)
			{
				double maxCoord = 0.0D;
				double totalSize = 0.0D;
				java.util.Iterator iterator = this.layoutGraph.nodes().iterator();
				while (iterator.hasNext())
				{
					DetailedNode node = (DetailedNode) iterator.next();
					if (System.Math.Abs(node.Score) > maxCoord)
					{
						maxCoord = System.Math.Abs(node.Score);
					}
					if (System.Math.Abs(node.Threshold) > maxCoord)
					{
						maxCoord = System.Math.Abs(node.Threshold);
					}
					totalSize += node.Value;
				}
				totalSize += this.nodeSpacing * this.nodeCount;
				if (maxCoord > totalSize * 10.0D)
				{
					this.AlignComponents();
				}
			}
		}
		
		/// <summary>
		/// Zero counts as positive and gives 1, so ComputeNodeForce always pushes in some
		/// direction.
		/// </summary>
		internal virtual int SignOf(double value)
		{
			int sign;
			if (value < 0.0D)
			{
				sign = - 1;
			}
			else
			{
				sign = 1;
			}
			return sign;
		}
		
		/// <summary>
		/// Spreads one anchor outward breadth-first from its end node, up to connectorDepth rings.
		/// Each newly reached neighbour gets an anchor from the node that reached it, with the same
		/// offsets. Weight falls with ring depth: with depth 8 and weight 200, ring 0 gets 200 × 8
		/// / 9 ≈ 177.8 and ring 7 gets 200 / 9 ≈ 22.2. Both anchor ends start as visited, so the
		/// search never turns back.
		/// </summary>
		private java.util.List PropagateAnchor(EdgeBounds anchor)
		{
			NodeList anchors = new NodeList();
			NodeSet visited = new NodeSet(anchor.GetStart().getOwnerGraph().numberOfNodes());
			visited.add(anchor.GetStart());
			visited.add(anchor.GetEnd());
			NodeList ring = new NodeList();
			NodeList nextRing = new NodeList();
			nextRing.add(anchor.GetEnd());
			int depth = 0;
			while (depth < this.connectorDepth && !nextRing.isEmpty())
			{
				ring.clear();
				ring.addAll(nextRing);
				nextRing.clear();
				while (!ring.isEmpty())
				{
					DetailedNode node = (DetailedNode) ring.removeFirst();
					java.util.Iterator edges = node.outAndInEdgeIterator();
					while (edges.hasNext())
					{
						WeightedEdge2 edge = (WeightedEdge2) edges.next();
						DetailedNode neighbor = (DetailedNode) edge.getOtherNode(node);
						if (!visited.contains(neighbor))
						{
							EdgeBounds bounds = new EdgeBounds(node, neighbor);
							bounds.SetCoords(anchor.GetX(), anchor.GetY(), anchor.GetZ());
							bounds.SetWeight(anchor.GetWeight() * (this.connectorDepth - depth) / (this.connectorDepth + 1));
							// A neighbour that owns connectors still gets its anchor, but is not
							// expanded further, because its own connectors seed separate anchors.
							if (((com.soldetro.drawing.TSDNode) this.nodeMap.get(neighbor)).numberOfConnectors() == 0)
							{
								nextRing.add(neighbor);
							}
							anchors.add(bounds);
							anchors.add(bounds.Reverse());
							visited.add(neighbor);
						}
					}
				}
				depth++;
			}
			return anchors;
		}
		
		/// <summary>
		/// Adds up all non-repulsion forces on one node into forceResult and sets the node's Gain.
		/// It also consumes and resets the anchor sums in Limit, Margin and Noise.
		/// </summary>
		private void  ComputeNodeForce(DetailedNode n)
		{
			java.util.List outEdges = n.outEdges();
			double limit = this.connectorForceLimit;
			// If the anchor pull exceeds 1 / limit on either axis, both components are scaled so
			// the larger one equals 1 / limit and the direction is kept. With limit 0.15, Limit 20
			// and Margin 10, both are divided by 3, giving 6.67 and 3.33.
			if (System.Math.Abs(n.Limit) > 1f / limit || System.Math.Abs(n.Margin) > 1f / limit)
			{
				if (System.Math.Abs(n.Limit) > System.Math.Abs(n.Margin) && n.Limit != 0f)
				{
					n.Margin = (n.Margin/(limit * System.Math.Abs(n.Limit)));
					n.Limit = (n.Limit/(limit * System.Math.Abs(n.Limit)));
				}
				else if (n.Margin != 0f)
				{
					n.Limit = (n.Limit/(limit * System.Math.Abs(n.Margin)));
					n.Margin = (n.Margin/(limit * System.Math.Abs(n.Margin)));
				}
			}
			double forceX = n.Limit;
			double forceY = n.Margin;
			double forceZ = 0.0D;
			// The accumulators are cleared here so that the next ComputeForces call starts from
			// zero.
			n.Limit = 0f;
			n.Margin = 0f;
			n.Noise = 0f;
			int edgeIndex = 0;
			while (edgeIndex < outEdges.size())
			{
				WeightedEdge2 edge = (WeightedEdge2) outEdges.get(edgeIndex);
				DetailedNode target = (DetailedNode) edge.getTargetNode();
				// Flow and Capacity add the averaged connector offset, so each spring measures
				// between attachment points rather than centres.
				double dx = n.Score - target.Score + edge.Flow;
				double dy = n.Threshold - target.Threshold + edge.Capacity;
				double dz = n.Upper - target.Upper;
				double distance = System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
				// The distance is floored at 0.01 so that coincident nodes do not cause a division
				// by zero.
				if (distance < 0.01)
				{
					distance = 0.01;
				}
				// A positive stretch, when the spring is shorter than its Slack, pushes this node
				// away from the target. Slack 26, distance 13 and weight 1 give a stretch of 1, so
				// the force equals the offset vector.
				double stretch = (edge.Slack - distance) * edge.Weight / distance;
				forceX += stretch * dx;
				forceY += stretch * dy;
				forceZ += stretch * dz;
				edgeIndex++;
			}
			if (this.nodeGroups.get(n) != null)
			{
				java.util.List groups = (java.util.List) this.nodeGroups.get(n);
				java.util.Iterator groupIterator = groups.iterator();
				while (groupIterator.hasNext())
				{
					com.soldetro.service.TSConstraint group = (com.soldetro.service.TSConstraint) groupIterator.next();
					BoundingBox box = (BoundingBox) this.groupBounds.get(group);
					double groupDx = n.Score - box.GetLeft();
					double groupDy = n.Threshold - box.GetRight();
					double groupDistance = System.Math.Sqrt(groupDx * groupDx + groupDy * groupDy);
					if (groupDistance < 0.01)
					{
						groupDistance = 0.01;
					}
					double targetRadius = box.GetTop();
					// spreadRadius never exceeds groupDistance, and equals it when the spread is
					// within the target radius.
					double spreadRadius = groupDistance * targetRadius / System.Math.Max(box.GetBottom(), targetRadius);
					double groupFactor;
					// Inside 0.8 of the target radius the factor is 10 × (d − max(spread, target))
					// / target², a pull toward the centroid. With target 10, spread 10 and d 5 it
					// is −0.5. Farther out, a node with edges is pulled only when the spread
					// exceeds the target: with target 10, spread 20 and d 15 the factor is −1. A
					// node without edges gets a unit-length pull.
					if (groupDistance < 0.8 * targetRadius)
					{
						groupFactor = 10.0D * (groupDistance / targetRadius / targetRadius - groupDistance / spreadRadius / targetRadius);
					}
					else if (n.degree() == 0)
					{
						groupFactor = - 1.0D / groupDistance;
					}
					else
					{
						groupFactor = 20.0D * groupDistance / box.GetBottom() * (1.0D / groupDistance - 1.0D / spreadRadius);
					}
					// A group whose list holds a single node exerts no force.
					if (((com.soldetro.service.layout.TSNodeListConstraint) group).getNodeList().size() == 1)
					{
						groupFactor = 0.0D;
					}
					forceX += groupFactor * groupDx;
					forceY += groupFactor * groupDy;
				}
			}
			if (this.closedGroups.size() > 0)
			{
				java.util.Iterator closedIterator = this.closedGroups.iterator();
				while (closedIterator.hasNext())
				{
					com.soldetro.service.TSConstraint closedGroup = (com.soldetro.service.TSConstraint) closedIterator.next();
					BoundingBox closedBox = (BoundingBox) this.groupBounds.get(closedGroup);
					double closedDx = closedBox.GetLeft() - n.Score;
					double closedDy = closedBox.GetRight() - n.Threshold;
					double closedDistance = System.Math.Sqrt(closedDx * closedDx + closedDy * closedDy);
					double pushRadius = System.Math.Min(closedBox.GetTop(), closedBox.GetBottom());
					// Non-members within 1.5 × min(target radius, spread) of a closed group's
					// centroid are pushed away on each axis. Radius 10, distance 5 and closedDx 3
					// give a factor of 0.5 and an x push of 0.5 × (15 − 3) = 6. Nodes without
					// edges get a push of 1 on each axis.
					if (closedDistance < 1.5 * pushRadius && !this.groupMembers.contains(new TSPair(n, closedGroup)))
					{
						double pushFactor = (1.5 * pushRadius - closedDistance) / pushRadius * 0.5;
						if (n.degree() == 0)
						{
							forceX -= SignOf(closedDx);
							forceY -= SignOf(closedDy);
						}
						else
						{
							forceX -= pushFactor * SignOf(closedDx) * (1.5 * pushRadius - System.Math.Abs(closedDx));
							forceY -= pushFactor * SignOf(closedDy) * (1.5 * pushRadius - System.Math.Abs(closedDy));
						}
					}
				}
			}
			forceX += n.ExtentX * 15.0D;
			forceY += n.ExtentY * 15.0D;
			forceZ += n.Depth * 15.0D;
			// The third axis is pulled back toward zero. The pull is gravity × Jitter × the mean
			// out-edge weight, or 0.5 for a node with no out-edges.
			double thirdAxisPull = 0.5;
			if (n.outDegree() > 0)
			{
				thirdAxisPull = this.gravity * n.Jitter * n.Quality / n.outDegree();
			}
			forceZ -= n.Upper * thirdAxisPull;
			// Gain is the per-node stiffness by which SolveDisplacements divides the third-axis
			// force, and it also enters Step's energy.
			n.Gain = thirdAxisPull + n.Quality;
			// In incremental mode, inactive nodes are pulled toward their original centres with
			// strength Scale.
			if (this.incremental && !n.Active)
			{
				forceX += n.Scale * (n.Bias - n.Score);
				forceY += n.Scale * (n.Cost - n.Threshold);
			}
			this.forceResult.Alpha = forceX;
			this.forceResult.Beta = forceY;
			this.forceResult.Height = forceZ;
		}
		
		/// <summary>
		/// Copies the drawing graph into layoutGraph and fills nodeMap in both directions. Parallel
		/// edges between the same two nodes, in either direction, merge into one pair of opposite
		/// springs. Each pair gets the inverse of the mean edge weight and the mean offset between
		/// the edges' attachment points. Self-loops are dropped.
		/// </summary>
		private void  BuildLayoutGraph(com.soldetro.drawing.TSDGraph tsdgraph)
		{
            LayoutConstraintSettings tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
			nodeMap = new com.soldetro.util.TSHashMap(tsdgraph.numberOfNodes() * 2);
			layoutGraph = new DefaultGraph();
            java.util.Iterator enumeration = tsdgraph.nodes().iterator();
			while (enumeration.hasNext())
			{
                com.soldetro.drawing.TSDNode tsdnode = (com.soldetro.drawing.TSDNode)enumeration.next();
				DetailedNode nodeAdapter = (DetailedNode) layoutGraph.addNode();
				nodeMap.put(tsdnode, nodeAdapter);
				nodeMap.put(nodeAdapter, tsdnode);
				// Sizes are rounded to the nearest 1/1024 first. Value is half the diagonal plus
				// nodeSpacing, and never less than 1: a 30 × 40 node gives 25 + nodeSpacing.
				double width = (int) (tsdnode.getLocalWidth() * 1024.0D + 0.5D) / 1024.0D;
				double height = (int) (tsdnode.getLocalHeight() * 1024.0D + 0.5D) / 1024.0D;
				nodeAdapter.Value = System.Math.Sqrt(width * width + height * height) / 2.0D + nodeSpacing;
				if (nodeAdapter.Value < 1f)
				{
					nodeAdapter.Value = 1f;
				}
				// The start position is the drawing centre plus a small random offset, so
				// coincident nodes do not start exactly together. Bias and Cost keep the exact
				// original centre.
				nodeAdapter.Score = tsdnode.getLocalCenterX() + randomSource.nextDouble();
				nodeAdapter.Threshold = tsdnode.getLocalCenterY() + randomSource.nextDouble();
				nodeAdapter.Bias = tsdnode.getLocalCenterX();
				nodeAdapter.Cost = tsdnode.getLocalCenterY();
				// With UseSeed every node starts inactive; nodes listed in FixedNodes are set
				// active again just below.
				if (tsDGraphLayoutInfo.UseSeed())
				{
					nodeAdapter.Active = false;
				}
				else
				{
					nodeAdapter.Active = true;
				}
                nodeAdapter.Ready = tsDGraphLayoutInfo.IsFixedNode(tsdnode);
				if (tsDGraphLayoutInfo.IsReferenceNode(tsdnode))
				{
					closedNodes.add(nodeAdapter);
				}
			}
            enumeration = tsDGraphLayoutInfo.FixedNodes().iterator();
			while (enumeration.hasNext())
			{
                com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)enumeration.next();
				DetailedNode nodeAdapter = (DetailedNode) nodeMap.get(node);
				if (nodeAdapter != null)
				{
					nodeAdapter.Active = true;
				}
			}

			com.soldetro.util.TSHashMap duplicateEdgeMap = new com.soldetro.util.TSHashMap(tsdgraph.numberOfEdges());
            enumeration = tsdgraph.edges().iterator();
			while (enumeration.hasNext())
			{
                com.soldetro.drawing.TSDEdge tsdedge = (com.soldetro.drawing.TSDEdge)enumeration.next();
				DetailedNode nodeAdapter = (DetailedNode) nodeMap.get(tsdedge.getSourceNode());
				DetailedNode nodeAdapter2 = (DetailedNode) nodeMap.get(tsdedge.getTargetNode());

				// The NodePair lookup finds an existing pair whichever way round the edge runs.
				// Weights and offsets add up in the first stored pair.
				if (nodeAdapter != nodeAdapter2)
				{
					NodePair tsdedgeInfo = new NodePair(nodeAdapter, nodeAdapter2);
					NodePair tsdedgeInfo2 = (NodePair)duplicateEdgeMap.get(tsdedgeInfo);
					if (tsdedgeInfo2 == null)
					{
						duplicateEdgeMap.put(tsdedgeInfo, tsdedgeInfo);
						tsdedgeInfo2 = tsdedgeInfo;
					}
					tsdedgeInfo2.AddWeight(tsDGraphLayoutInfo.GetEdgeWeight3(tsdedge));
					double sourceOffsetX = tsdedge.getLocalSourceCenter().getX();
					sourceOffsetX -= ((com.soldetro.drawing.TSDNode) tsdedge.getSourceNode()).getLocalCenterX();
					double sourceOffsetY = tsdedge.getLocalSourceCenter().getY();
					sourceOffsetY -= ((com.soldetro.drawing.TSDNode) tsdedge.getSourceNode()).getLocalCenterY();
					double targetOffsetX = tsdedge.getLocalTargetCenter().getX();
					targetOffsetX -= ((com.soldetro.drawing.TSDNode) tsdedge.getTargetNode()).getLocalCenterX();
					double targetOffsetY = tsdedge.getLocalTargetCenter().getY();
					targetOffsetY -= ((com.soldetro.drawing.TSDNode) tsdedge.getTargetNode()).getLocalCenterY();
					double offsetDx = sourceOffsetX - targetOffsetX;
					double offsetDy = sourceOffsetY - targetOffsetY;
					// Offsets are stored relative to the pair's first node, so an edge running the
					// other way adds them negated.
					if (tsdedgeInfo2.FirstNode() == nodeAdapter)
					{
                        tsdedgeInfo2.AddSecondary(offsetDx);
                        tsdedgeInfo2.AddTertiary(offsetDy);
					}
					else
					{
                        tsdedgeInfo2.AddSecondary(- offsetDx);
                        tsdedgeInfo2.AddTertiary(- offsetDy);
					}
				}
			}

            enumeration = tsdgraph.edges().iterator();
			while (enumeration.hasNext())
			{
                com.soldetro.drawing.TSDEdge tsdedge = (com.soldetro.drawing.TSDEdge)enumeration.next();
				DetailedNode nodeAdapter = (DetailedNode) nodeMap.get(tsdedge.getSourceNode());
				DetailedNode nodeAdapter2 = (DetailedNode) nodeMap.get(tsdedge.getTargetNode());
				NodePair tsdedgeInfo = new NodePair(nodeAdapter, nodeAdapter2);
				NodePair tsdedgeInfo2 = (NodePair)duplicateEdgeMap.get(tsdedgeInfo);
				// The pair is removed once its two springs exist, so later duplicate edges find
				// nothing and add no second set.
				if (tsdedgeInfo2 != null)
				{
					com.soldetro.graph.TSNode sourceNode = tsdedgeInfo2.FirstNode();
					com.soldetro.graph.TSNode targetNode = tsdedgeInfo2.SecondNode();

					WeightedEdge2 edge = (WeightedEdge2)layoutGraph.addEdge(sourceNode, targetNode);
					WeightedEdge2 edge2 = (WeightedEdge2)layoutGraph.addEdge(targetNode, sourceNode);

					// The spring is the inverse of the mean edge weight, capped at 100: a mean of
					// 0.5 gives 2, and any mean of 0.01 or less gives 100. Group edges always get
					// 0.1, whatever their weight.
					double springWeight = tsdedgeInfo2.GetAverageWeight();

					if (springWeight > 0.01)
					{
						springWeight = 1.0/springWeight;
					}
					else
					{
						springWeight = 100.0;
					}
					if (springWeight > 100.0)
					{
						springWeight = 100.0;
					}
					if (this.groupEdges.contains(tsdedge))
					{
						springWeight = 0.1;
					}

					edge.Weight = springWeight;
					edge2.Weight = springWeight;

					double offsetX = tsdedgeInfo2.GetAverageSecondary();
					double offsetY = tsdedgeInfo2.GetAverageTertiary();

					// The reverse spring gets the negated offset, so both directions agree on the
					// same rest vector.
					edge.Flow = offsetX;
					edge.Capacity = offsetY;
					edge2.Flow = - offsetX;
					edge2.Capacity = - offsetY;

                    duplicateEdgeMap.remove(tsdedgeInfo2);
				}
			}
		}
		
		/// <summary>
		/// Target radius for a group: the square root of the summed areas of its members, each
		/// padded by nodeSpacing on every side. Two 10 × 10 nodes with spacing 5 give √800 ≈ 28.3.
		/// A zero-size reference node adds (2 × nodeSpacing)².
		/// </summary>
		private double ComputeGroupRadius(com.soldetro.service.TSConstraint tsglConstraint)
		{
			double area = 0;
			java.util.Iterator members = ((com.soldetro.service.layout.TSNodeListConstraint) tsglConstraint).getNodeList().iterator();
			while (members.hasNext())
			{
				com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) members.next();
				area += (member.getHeight() + 2 * this.nodeSpacing) * (member.getWidth() + 2 * this.nodeSpacing);
			}
			return 1.0 * System.Math.Sqrt(area);
		}
		
		private void  AdjustOverlaps(bool expand)
		{
			// Does nothing when overlapTolerance is zero or in incremental mode. Otherwise it
			// hands each node's position, weighted by Value, to the orientation optimizer for one
			// step and copies the results back into Score and Threshold.
			if (this.overlapTolerance != 0.0 && !this.incremental)
			{
				AdjustmentOptions options = new AdjustmentOptions();
				OrientationOptimizer optimizer = new OrientationOptimizer();
				TSArrayList offsetNodes = new TSArrayList(this.nodeCount);
				this.offsetNodeMap = new com.soldetro.util.TSHashMap(this.nodeCount);
				int nodeIndex = 0;
				while (nodeIndex < this.nodeCount)
				{
					DetailedNode node = this.nodes[nodeIndex];
					OffsetNode offsetNode = new OffsetNode();
					offsetNode.SetOffsetX(node.Score);
					offsetNode.SetOffsetY(node.Threshold);
					offsetNode.SetWeight(node.Value);
					offsetNodes.add(offsetNode);
					this.offsetNodeMap.put(offsetNode, node);
					nodeIndex++;
				}
				options.SetTolerance(this.overlapTolerance);
				options.SetTargetItems(offsetNodes);
				options.SetEnabled(expand);
				optimizer.Initialize(options);
				optimizer.RunStep();
				java.util.Iterator iterator = offsetNodes.iterator();
				while (iterator.hasNext())
				{
					OffsetNode offsetNode = (OffsetNode) iterator.next();
					DetailedNode node = (DetailedNode) this.offsetNodeMap.get(offsetNode);
					node.Score = offsetNode.GetOffsetX();
					node.Threshold = offsetNode.GetOffsetY();
				}
			}
		}
		
		/// <summary>
		/// Stiffens nodes named by constraints. A node with a fulfilled fixed-point region
		/// constraint has its Hue multiplied by 3000 first. Then every listing of a node in a node
		/// list or single-node constraint adds meanWeight once, so a node named twice gains twice.
		/// </summary>
		private void  StrengthenConstrainedNodes(double meanWeight)
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			if (settings.ConstraintManager() != null && settings.ConstraintManager().numberOfConstraints() != 0)
			{
				NodeList constrainedNodes = new NodeList();
				java.util.Iterator iterator = settings.ConstraintManager().getConstraints().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint) iterator.next();
					if (constraint is com.soldetro.service.TSHasNodeListConstraint)
					{
						constrainedNodes.addAll(((com.soldetro.service.TSHasNodeListConstraint) constraint).getNodeList());
					}
					if (constraint is com.soldetro.service.TSHasTwoNodeListsConstraint)
					{
						constrainedNodes.addAll(((com.soldetro.service.TSHasTwoNodeListsConstraint) constraint).getFirstNodeList());
						constrainedNodes.addAll(((com.soldetro.service.TSHasTwoNodeListsConstraint) constraint).getSecondNodeList());
					}
					if (constraint is com.soldetro.service.TSHasSingleNodeConstraint)
					{
						constrainedNodes.add(((com.soldetro.service.TSHasSingleNodeConstraint) constraint).getNode());
					}
					if (constraint is com.soldetro.service.layout.TSPointFixedRegionConstraint && constraint.isFulfilled())
					{
						com.soldetro.service.layout.TSPointFixedRegionConstraint fixedConstraint = (com.soldetro.service.layout.TSPointFixedRegionConstraint) constraint;
						DetailedNode node = (DetailedNode) this.nodeMap.get(fixedConstraint.getNode());
						node.Hue *= 3000.0D;
					}
				}
				iterator = constrainedNodes.iterator();
				while (iterator.hasNext())
				{
					DetailedNode constrainedNode = (DetailedNode) this.nodeMap.get(iterator.next());
					constrainedNode.Hue += meanWeight;
				}
			}
		}
		
		/// <summary>
		/// Writes final centres to the drawing and fails on NaN or coordinates above 1E+10; the
		/// centre is written before the check. Contact alignment runs only when no node is Ready: a
		/// bounds pass without order constraints, or the iterative constraint solver with them. The
		/// circle and group constraints are then marked fulfilled or not.
		/// </summary>
		private void  ApplyPositions(com.soldetro.drawing.TSDGraph tsdgraph)
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			int fixedFound = 0;
			double maxX = - 1.0E+10;
			double minX = 1.0E+10;
			double maxY = - 1.0E+10;
			double minY = 1.0E+10;
			java.util.Iterator iterator = tsdgraph.nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(node);
				maxX = System.Math.Max(maxX, layoutNode.Score);
				minX = System.Math.Min(minX, layoutNode.Score);
				maxY = System.Math.Max(maxY, layoutNode.Threshold);
				minY = System.Math.Min(minY, layoutNode.Threshold);
				node.setLocalCenter(layoutNode.Score, layoutNode.Threshold);
				if (System.Double.IsNaN(layoutNode.Threshold) || System.Double.IsNaN(layoutNode.Score) || System.Math.Abs(layoutNode.Threshold) > 1E+10 || System.Math.Abs(layoutNode.Score) > 1E+10)
				{
					throw new java.lang.RuntimeException("symmetric layout error");
				}
				if (layoutNode.Ready)
				{
					fixedFound = 1;
				}
			}
			if (fixedFound == 0 && settings.IsContactAlignment())
			{
				if (!this.hasOrderConstraints)
				{
					NodeBoundsUpdater boundsUpdater = new NodeBoundsUpdater();
					LayoutSettings5 boundsSettings = new LayoutSettings5();
					boundsSettings.SetSpacing(this.nodeSpacing);
					boundsSettings.SetGraph(tsdgraph);
					boundsUpdater.Initialize(boundsSettings);
					boundsUpdater.RunStep();
				}
				else
				{
					this.SolveConstraintsIteratively();
					this.CopyPositionsToGraph();
				}
			}
			this.CheckCircleConstraints();
			this.CheckGroupConstraints();
		}
		
		/// <summary>
		/// Turns the growth of the repulsion limit since the start into extra diagonal stiffness
		/// per node: growth × 20 / Value + growth × max(Jitter − 4, 0.5) / edgeLength. With growth
		/// 0.1, Value 20, Jitter 1 and edgeLength 1 that is 0.1 + 0.05 = 0.15. Only the change
		/// since the last call goes into the matrix, and solver is then refactored.
		/// </summary>
		private void  UpdateRepulsion(double initialForceLimit)
		{
			double growth = this.repulsion.ForceLimit - initialForceLimit;
			int i = 0;
			while (i < this.costMatrix.Size())
			{
				DetailedNode node = this.nodes[i];
				double oldInterval = node.Interval;
				// Interval is also read by Step's energy, so the line search sees the same
				// stiffness as the matrix.
				node.Interval = (growth * 20.0D / node.Value) + (growth * System.Math.Max(node.Jitter - 4.0D, 0.5) / this.edgeLength);
				double intervalChange = node.Interval - oldInterval;
				double diagonal = this.costMatrix.GetValue(i, i);
				this.costMatrix.AddEntry(i, i, diagonal + intervalChange);
				i++;
			}
			this.solver.Factor(this.nodeCount, this.costMatrix);
		}
		
		private void  UpdateNestedGraphs()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
			// Runs only when FixedNodeList has entries. Each entry is walked as a graph, in
			// reverse list order, and NodeValues maps its nodes to the drawing nodes held in
			// nodeMap.
			if (settings.FixedNodeList != null && settings.FixedNodeList.size() != 0)
			{
				NodeSet nestedGraphs = new NodeSet(settings.FixedNodeList);
				java.util.ListIterator graphIterator = settings.FixedNodeList.listIterator(settings.FixedNodeList.size());
				while (graphIterator.hasPrevious())
				{
					com.soldetro.drawing.TSDGraph graph = (com.soldetro.drawing.TSDGraph) graphIterator.previous();
					java.util.Iterator nodeIterator = graph.nodes().iterator();
					while (nodeIterator.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIterator.next();
						com.soldetro.drawing.TSDNode original = (com.soldetro.drawing.TSDNode) settings.NodeValues.get(node);
						DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(original);
						// Collapsed nodes take their layout position. Expanded nodes take it only
						// when their nested graph is empty or is not in the list, because a listed
						// nested graph will have its bounds recomputed.
						if (!node.isExpanded())
						{
							node.setLocalCenter(layoutNode.Score, layoutNode.Threshold);
						}
						else
						{
							com.soldetro.drawing.TSDGraph nestedGraph = com.soldetro.drawing.complexity.TSNestingManager.getNestedGraph(node);
							if (nestedGraph.numberOfNodes() == 0 || !nestedGraphs.contains(nestedGraph))
							{
								node.setLocalCenter(layoutNode.Score, layoutNode.Threshold);
							}
						}
					}
					graph.updateBounds();
				}
				// After the positions are pushed down, a bounds pass with spacing 12 runs for each
				// graph, again in reverse order. The resulting centres are then read back into the
				// layout nodes.
				graphIterator = settings.FixedNodeList.listIterator(settings.FixedNodeList.size());
				while (graphIterator.hasPrevious())
				{
					com.soldetro.drawing.TSDGraph boundsGraph = (com.soldetro.drawing.TSDGraph) graphIterator.previous();
					NodeBoundsUpdater boundsUpdater = new NodeBoundsUpdater();
					LayoutSettings5 boundsSettings = new LayoutSettings5();
					boundsSettings.SetGraph(boundsGraph);
					boundsSettings.SetSpacing(12.0D);
					boundsUpdater.Initialize(boundsSettings);
					boundsUpdater.RunStep();
				}
				graphIterator = settings.FixedNodeList.listIterator(settings.FixedNodeList.size());
				while (graphIterator.hasPrevious())
				{
					com.soldetro.drawing.TSDGraph readGraph = (com.soldetro.drawing.TSDGraph) graphIterator.previous();
					java.util.Iterator readIterator = readGraph.nodes().iterator();
					while (readIterator.hasNext())
					{
						com.soldetro.drawing.TSDNode readNode = (com.soldetro.drawing.TSDNode) readIterator.next();
						com.soldetro.drawing.TSDNode readOriginal = (com.soldetro.drawing.TSDNode) settings.NodeValues.get(readNode);
						DetailedNode readLayoutNode = (DetailedNode) this.nodeMap.get(readOriginal);
						readLayoutNode.Score = readNode.getLocalCenterX();
						readLayoutNode.Threshold = readNode.getLocalCenterY();
					}
				}
			}
		}
		
		/// <summary>
		/// A circle constraint is fulfilled when each member lies on the circle, within 0.1 on the
		/// squared distance, or inside it for the other kind, with the same 0.1 margin. The member
		/// scan stops at the first failure, and an empty member list counts as fulfilled.
		/// </summary>
		private void  CheckCircleConstraints()
		{
            var tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            if (tsDGraphLayoutInfo.ConstraintManager() != null && tsDGraphLayoutInfo.ConstraintManager().numberOfConstraints() != 0)
			{
                java.util.Iterator enumeration = tsDGraphLayoutInfo.ConstraintManager().getConstraints().iterator();
				while (enumeration.hasNext())
				{
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumeration.next();
					if (constraint is com.soldetro.service.layout.TSCircleFixedRegionConstraint)
					{
						com.soldetro.service.layout.TSCircleFixedRegionConstraint circle = (com.soldetro.service.layout.TSCircleFixedRegionConstraint) constraint;
						double centerX = circle.getX();
						double centerY = circle.getY();
						double radius = circle.getRadius();
						int fulfilled = 1;
						java.util.Iterator members = circle.getNodeList().iterator();
                        while (fulfilled != 0 && members.hasNext())
						{
                            com.soldetro.drawing.TSDNode n = (com.soldetro.drawing.TSDNode)members.next();
                            double dx = n.getLocalCenterX() - centerX;
                            double dy = n.getLocalCenterY() - centerY;
							double squaredDistance = dx * dx + dy * dy;
							if (constraint is com.soldetro.service.layout.TSOnCircleConstraint)
							{
                                fulfilled = System.Math.Abs(squaredDistance - radius * radius) < 0.1 ? 1 : 0;
							}
							else
							{
                                fulfilled = squaredDistance <= radius * radius + 0.1 ? 1 : 0;
							}
						}
						constraint.setFulfilled(fulfilled != 0);
					}
				}
			}
		}
		
		/// <summary>
		/// A group is fulfilled when its spread is below 1.5 × target radius + 0.1; a target of 10
		/// allows up to 15.1. A closed group also fails if any non-member lies within the spread of
		/// its centroid.
		/// </summary>
		private void  CheckGroupConstraints()
		{
			this.UpdateGroupBounds();
            LayoutConstraintSettings tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            if (tsDGraphLayoutInfo.ConstraintManager() != null && tsDGraphLayoutInfo.ConstraintManager().numberOfConstraints() != 0)
			{
                java.util.Iterator enumeration = tsDGraphLayoutInfo.ConstraintManager().getConstraints().iterator();
				while (enumeration.hasNext())
				{
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumeration.next();
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
					{
						com.soldetro.service.layout.TSNodeListConstraint group = (com.soldetro.service.layout.TSNodeListConstraint) constraint;
						BoundingBox bounds = (BoundingBox) this.groupBounds.get(group);
						double targetRadius = bounds.GetTop();
						double centerX = bounds.GetLeft();
						double centerY = bounds.GetRight();
						double spread = bounds.GetBottom();
						constraint.setFulfilled(true);
						if (1.5 * targetRadius + 0.1 > spread)
						{
							if (constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
							{
								int nodeIndex = 0;
								while (nodeIndex < this.nodeCount && constraint.isFulfilled())
								{
									DetailedNode node = this.nodes[nodeIndex];
									double distance = System.Math.Sqrt((node.Score - centerX) * (node.Score - centerX) + (node.Threshold - centerY) * (node.Threshold - centerY));
									if (distance < spread && !this.groupMembers.contains(new TSPair(node, constraint)))
									{
										constraint.setFulfilled(false);
									}
									nodeIndex++;
								}
							}
						}
						else
						{
							constraint.setFulfilled(false);
						}
					}
				}
			}
		}
		
		private void  CopyPositionsToGraph()
		{
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) iterator.next();
				DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(node);
				node.setLocalCenter(layoutNode.Score, layoutNode.Threshold);
			}
		}
		
		/// <summary>
		/// Projects members back onto their circle and zeroes their x and y velocity. For an inside
		/// constraint this happens only when a node is outside the circle. For an on-circle
		/// constraint it happens whenever the node is farther than radius / 100 from the centre, so
		/// a node nearer the centre than that stays put. With radius 50, a node at distance 30
		/// moves to 50 and one at 0.4 stays.
		/// </summary>
		private void  EnforceCircleConstraints()
		{
            var tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            if (tsDGraphLayoutInfo.ConstraintManager() != null && tsDGraphLayoutInfo.ConstraintManager().numberOfConstraints() != 0)
			{
                java.util.Iterator enumeration = tsDGraphLayoutInfo.ConstraintManager().getConstraints().iterator();
				while (enumeration.hasNext())
				{
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumeration.next();
					if (constraint is com.soldetro.service.layout.TSCircleFixedRegionConstraint)
					{
						com.soldetro.service.layout.TSCircleFixedRegionConstraint circle = (com.soldetro.service.layout.TSCircleFixedRegionConstraint) constraint;
						double centerX = circle.getX();
						double centerY = circle.getY();
						double radius = circle.getRadius();
						java.util.Iterator members = circle.getNodeList().iterator();
                        while (members.hasNext())
                        {
                            com.soldetro.drawing.TSDNode tsdnode = (com.soldetro.drawing.TSDNode)members.next();
                            DetailedNode tsdnodeInfo = (DetailedNode)nodeMap.get(tsdnode);
                            double dx = tsdnodeInfo.Score - centerX;
                            double dy = tsdnodeInfo.Threshold - centerY;
                            double squaredDistance = dx * dx + dy * dy;
							// The && binds tighter than ||, so the 1/10000 test applies only to
							// on-circle constraints.
							if (squaredDistance > radius * radius || constraint is com.soldetro.service.layout.TSOnCircleConstraint && squaredDistance > radius * radius / 10000.0D)
							{
								double scale = radius / System.Math.Sqrt(squaredDistance);
								double projectedX = centerX + dx * scale;
								double projectedY = centerY + dy * scale;
                                tsdnodeInfo.Alpha = 0f;
                                tsdnodeInfo.Beta = 0f;
                                tsdnodeInfo.Score = projectedX;
                                tsdnodeInfo.Threshold = projectedY;
							}
						}
					}
				}
			}
		}
		
		private void  SavePositions()
		{
            java.util.Iterator enumeration = this.GetGraph().nodes().iterator();
            while (enumeration.hasNext())
            {
                com.soldetro.drawing.TSDNode tsdnode = (com.soldetro.drawing.TSDNode)enumeration.next();
                DetailedNode tsdnodeInfo = (DetailedNode)nodeMap.get(tsdnode);
                savedPositions.put(tsdnode, new com.soldetro.drawing.geometry.TSPoint(tsdnodeInfo.Score, tsdnodeInfo.Threshold));
			}
		}
		
		private void  RestorePositions()
		{
            java.util.Iterator enumeration = this.GetGraph().nodes().iterator();
            while (enumeration.hasNext())
            {
                com.soldetro.drawing.TSDNode tsdnode = (com.soldetro.drawing.TSDNode)enumeration.next();
                DetailedNode tsdnodeInfo = (DetailedNode)nodeMap.get(tsdnode);
                com.soldetro.drawing.geometry.TSPoint point = (com.soldetro.drawing.geometry.TSPoint)savedPositions.get(tsdnode);
				if (point != null)
				{
					tsdnodeInfo.Score = point.getX();
					tsdnodeInfo.Threshold = point.getY();
				}
				else
				{
					tsdnodeInfo.Score = 0.0D;
					tsdnodeInfo.Threshold = 0.0D;
				}
			}
		}
		
		/// <summary>
		/// First places nodes once with fresh x and y passes and saves those positions. It then
		/// rebuilds both constraint solvers from scratch in each round, checking the constraints
		/// with CheckConstraints. While the y check reports a violation, positions are restored and
		/// the round repeats. Each y pass is built between two TransposeAll calls, so the graph's
		/// nodes are transposed only while the y separations are built.
		/// </summary>
		private void  SolveConstraintsIteratively()
		{
			double spacingMargin = 0.01;
            var tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            com.soldetro.drawing.TSDGraph tsdgraph = this.GetGraph();
			LayoutConstraintHelper.ApplyLayoutPass(this.xConstraints, tsdgraph.nodes(), this.nodeSpacing + spacingMargin, 0.0D);
			this.CreateXConstraintSolver();
			this.ApplyXConstraints();
			this.CopyPositionsToGraph();
			NodeTransposer transposer = new NodeTransposer(tsdgraph.nodes());
			transposer.TransposeAll();
			LayoutConstraintHelper.ApplyLayoutPass(this.yConstraints, tsdgraph.nodes(), this.nodeSpacing + spacingMargin, this.nodeSpacing);
			transposer.TransposeAll();
			this.CreateYConstraintSolver();
			this.ApplyYConstraints();
			this.CopyPositionsToGraph();
			this.SavePositions();
            if (tsDGraphLayoutInfo.ConstraintManager() != null)
			{
                tsDGraphLayoutInfo.ConstraintManager().setFulfilled(true);
			}
			bool violated = true;
			while (true)
			{
				if (!violated)
                    break;
				this.xConstraints = new ConstraintSolver3(this.GetGraph().numberOfNodes());
				this.yConstraints = new ConstraintSolver3(this.GetGraph().numberOfNodes());
				this.xConstraints.SetTolerance(0.00005);
				this.yConstraints.SetTolerance(0.00005);
				LayoutConstraintHelper.ApplyLayoutPass(this.xConstraints, tsdgraph.nodes(), this.nodeSpacing + spacingMargin, 0.0D);
                LayoutConstraintHelper.CheckConstraints(this.xConstraints, tsDGraphLayoutInfo.ConstraintManager(), 1, this.groupBounds);
				this.xConstraints.GetGraph().GetOrCreateSource();
				this.CreateXConstraintSolver();
				this.ApplyXConstraints();
				this.CopyPositionsToGraph();
				transposer = new NodeTransposer(tsdgraph.nodes());
				transposer.TransposeAll();
				LayoutConstraintHelper.ApplyLayoutPass(this.yConstraints, tsdgraph.nodes(), this.nodeSpacing, this.nodeSpacing);
                violated = LayoutConstraintHelper.CheckConstraints(this.yConstraints, tsDGraphLayoutInfo.ConstraintManager(), 0, this.groupBounds);
				this.yConstraints.GetGraph().GetOrCreateSource();
				transposer.TransposeAll();
				this.CreateYConstraintSolver();
				this.ApplyYConstraints();
				if (violated)
				{
					this.RestorePositions();
				}
			}
		}
		
		/// <summary>
		/// With order constraints, finds connected components for AlignComponents and
		/// CheckDivergence. A temporary hub node is linked to the members of each circle and group
		/// constraint, so constrained nodes share a component. Hubs and their edges are discarded
		/// afterwards and stripped from the component lists. The list is cleared unless at least
		/// two components contain a non-reference node.
		/// </summary>
		private void  FindComponents()
		{
			if (this.hasOrderConstraints)
			{
				LayoutConstraintSettings settings = (LayoutConstraintSettings) this.GetInput();
				TSArrayList hubs = new TSArrayList();
				TSArrayList hubEdges = new TSArrayList();
				com.soldetro.drawing.TSDGraph graph = this.GetGraph();
				java.util.Iterator iterator = settings.ConstraintManager().getConstraints().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint) iterator.next();
					if (constraint is com.soldetro.service.layout.TSCircleFixedRegionConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint || constraint is com.soldetro.service.layout.TSOpenGroupConstraint)
					{
						com.soldetro.service.layout.TSNodeListConstraint memberConstraint = (com.soldetro.service.layout.TSNodeListConstraint) constraint;
						com.soldetro.drawing.TSDNode hub = (com.soldetro.drawing.TSDNode) graph.addNode();
						hubs.add(hub);
						java.util.Iterator members = memberConstraint.getNodeList().iterator();
						while (members.hasNext())
						{
							com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) members.next();
							com.soldetro.graph.TSEdge hubEdge = graph.addEdge(member, hub);
							hubEdges.add(hubEdge);
						}
					}
				}
				ClusterLayoutPass clusterPass = new ClusterLayoutPass();
				GraphWrapper graphWrapper = new GraphWrapper(this.GetGraph());
				CollectorStage collector = new CollectorStage();
				clusterPass.SetSource(graphWrapper);
				clusterPass.SetSink(collector);
				clusterPass.Run();
				this.components = collector.GetComponents();
				NodeSet hubSet = new NodeSet(hubs);
				iterator = hubEdges.iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge) iterator.next();
					graph.discard(edge);
				}
				iterator = hubs.iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode hubNode = (com.soldetro.drawing.TSDNode) iterator.next();
					graph.discard(hubNode);
				}
				int freeComponentCount = 0;
				java.util.Iterator componentIterator = this.components.iterator();
				while (componentIterator.hasNext())
				{
					java.util.List component = (java.util.List) componentIterator.next();
					component.removeAll(hubSet);
					int hasFreeNode = 0;
					java.util.Iterator componentNodes = component.iterator();
					while (componentNodes.hasNext() && hasFreeNode == 0)
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) componentNodes.next();
						if (!settings.IsReferenceNode(node))
						{
							hasFreeNode = 1;
						}
					}
					if (hasFreeNode != 0)
					{
						freeComponentCount++;
					}
				}
				if (freeComponentCount <= 1)
				{
					this.components.clear();
				}
			}
			else
			{
				// Without order constraints there is never more than one component to align.
				this.components = java.util.Collections.EMPTY_LIST;
			}
		}
		
		/// <summary>
		/// With several components, each axis is solved twice. The first solve fits the current
		/// positions and fixes each node's offset from the first node of its component through
		/// equality constraints. The second solve pulls every node toward zero, which moves whole
		/// components together without changing their inner shape. The added equalities stay in the
		/// problem, so InitializeConstraints rebuilds the solvers afterwards.
		/// </summary>
		private void  AlignComponents()
		{
            double spacingMargin = 0.01;
            if (this.components.size() > 1)
			{
				this.CopyPositionsToGraph();
				com.soldetro.drawing.TSDGraph graph = this.GetGraph();
				LayoutConstraintHelper.ApplyLayoutPass(this.xConstraints, graph.nodes(), this.nodeSpacing + spacingMargin, 0.0D);
				java.util.Iterator variableIterator = graph.nodes().iterator();
				while (variableIterator.hasNext())
				{
					this.xConstraints.GetOrCreateVariable(variableIterator.next());
				}
				this.CreateXConstraintSolver();
				ConstraintSolver4 xProblem = (ConstraintSolver4) this.xSolver.GetInput();
				xProblem.ResetWeights();
                xProblem.SetStepSize(0.005);
				java.util.Iterator fitIterator = graph.nodes().iterator();
				while (fitIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode fitNode = (com.soldetro.drawing.TSDNode) fitIterator.next();
					ValueWrapper fitVariable = this.xConstraints.GetVariable(fitNode);
					DetailedNode fitLayoutNode = (DetailedNode) this.nodeMap.get(fitNode);
					xProblem.AddSquaredTerm(fitVariable.GetWrapped(), fitLayoutNode.Score, 1.0);
				}
				this.xSolver.RunStep();
				EdgeValueLookup xValues = (EdgeValueLookup) this.xSolver.GetOutput();
				// Values are read relative to the source variable, so the solver's own origin does
				// not shift the layout.
				double origin = xValues.GetValue(this.xConstraints.GetGraph().GetOrCreateSource());
				java.util.Iterator iterator = this.components.iterator();
				while (iterator.hasNext())
				{
					java.util.List component = (java.util.List) iterator.next();
					java.util.Iterator componentNodes = component.iterator();
					// Each component is anchored to its first node; the code assumes no component
					// list is empty.
					com.soldetro.drawing.TSDNode first = (com.soldetro.drawing.TSDNode) componentNodes.next();
					ValueWrapper firstVariable = this.xConstraints.GetVariable(first);
					ValuedNode firstValued = firstVariable.GetWrapped();
					double firstOffset = xValues.GetValue(firstValued) - origin;
					while (componentNodes.hasNext())
					{
						com.soldetro.drawing.TSDNode other = (com.soldetro.drawing.TSDNode) componentNodes.next();
						ValueWrapper otherVariable = this.xConstraints.GetVariable(other);
						ValuedNode otherValued = otherVariable.GetWrapped();
						double otherOffset = xValues.GetValue(otherValued) - origin;
						xProblem.AddEquality(otherValued, firstValued, firstOffset - otherOffset);
					}
				}
				xProblem.ResetWeights();
				xProblem.SetStepSize(0.01);
				xProblem.SetEnabled(true);
				iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode pullNode = (com.soldetro.drawing.TSDNode) iterator.next();
					ValueWrapper pullVariable = this.xConstraints.GetVariable(pullNode);
					xProblem.AddSquaredTerm(pullVariable.GetWrapped(), 0.0, 1.0);
				}
				this.xSolver.RunStep();
				xValues = (EdgeValueLookup) this.xSolver.GetOutput();
				origin = xValues.GetValue(this.xConstraints.GetGraph().GetOrCreateSource());
				iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode readNode = (com.soldetro.drawing.TSDNode) iterator.next();
					ValueWrapper readVariable = this.xConstraints.GetVariable(readNode);
					if (readVariable != null)
					{
						DetailedNode readLayoutNode = (DetailedNode) this.nodeMap.get(readNode);
						ValuedNode readValued = readVariable.GetWrapped();
						readLayoutNode.Score = xValues.GetValue(readValued) - origin;
					}
				}
				this.CopyPositionsToGraph();
				// The y constraints are built on transposed nodes, and a second TransposeAll
				// follows.
				NodeTransposer transposer = new NodeTransposer(graph.nodes());
				transposer.TransposeAll();
				java.util.Iterator yVariableIterator = graph.nodes().iterator();
				while (yVariableIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode yNode = (com.soldetro.drawing.TSDNode) yVariableIterator.next();
					this.yConstraints.GetOrCreateVariable(yNode);
				}
				LayoutConstraintHelper.ApplyLayoutPass(this.yConstraints, graph.nodes(), this.nodeSpacing, this.nodeSpacing);
				transposer.TransposeAll();
				this.CreateYConstraintSolver();
				ConstraintSolver4 yProblem = (ConstraintSolver4) this.ySolver.GetInput();
				yProblem.ResetWeights();
                yProblem.SetStepSize(0.005);
				iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode yFitNode = (com.soldetro.drawing.TSDNode) iterator.next();
					ValueWrapper yFitVariable = this.yConstraints.GetVariable(yFitNode);
					DetailedNode yFitLayoutNode = (DetailedNode) this.nodeMap.get(yFitNode);
					yProblem.AddSquaredTerm(yFitVariable.GetWrapped(), yFitLayoutNode.Threshold, 1.0);
				}
				this.ySolver.RunStep();
				yProblem = (ConstraintSolver4) this.ySolver.GetInput();
				EdgeValueLookup yValues = (EdgeValueLookup) this.ySolver.GetOutput();
				origin = yValues.GetValue(this.yConstraints.GetGraph().GetOrCreateSource());
				java.util.Iterator yIterator = this.components.iterator();
				while (yIterator.hasNext())
				{
					java.util.List yComponent = (java.util.List) yIterator.next();
					java.util.Iterator yComponentNodes = yComponent.iterator();
					com.soldetro.drawing.TSDNode yFirst = (com.soldetro.drawing.TSDNode) yComponentNodes.next();
					ValueWrapper yFirstVariable = this.yConstraints.GetVariable(yFirst);
					ValuedNode yFirstValued = yFirstVariable.GetWrapped();
					double yFirstOffset = yValues.GetValue(yFirstValued) - origin;
					while (yComponentNodes.hasNext())
					{
						com.soldetro.drawing.TSDNode yOther = (com.soldetro.drawing.TSDNode) yComponentNodes.next();
						ValueWrapper yOtherVariable = this.yConstraints.GetVariable(yOther);
						ValuedNode yOtherValued = yOtherVariable.GetWrapped();
						double yOtherOffset = yValues.GetValue(yOtherValued) - origin;
						yProblem.AddEquality(yOtherValued, yFirstValued, yFirstOffset - yOtherOffset);
					}
				}
				yProblem.ResetWeights();
				yProblem.SetStepSize(0.01);
				yProblem.SetEnabled(true);
				yIterator = graph.nodes().iterator();
				while (yIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode yPullNode = (com.soldetro.drawing.TSDNode) yIterator.next();
					ValueWrapper yPullVariable = this.yConstraints.GetVariable(yPullNode);
					yProblem.AddSquaredTerm(yPullVariable.GetWrapped(), 0.0, 1.0);
				}
				this.ySolver.RunStep();
				yValues = (EdgeValueLookup) this.ySolver.GetOutput();
				origin = yValues.GetValue(this.yConstraints.GetGraph().GetOrCreateSource());
				yIterator = graph.nodes().iterator();
				while (yIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode yReadNode = (com.soldetro.drawing.TSDNode) yIterator.next();
					ValueWrapper yReadVariable = this.yConstraints.GetVariable(yReadNode);
					if (yReadVariable != null)
					{
						DetailedNode yReadLayoutNode = (DetailedNode) this.nodeMap.get(yReadNode);
						ValuedNode yReadValued = yReadVariable.GetWrapped();
						yReadLayoutNode.Threshold = yValues.GetValue(yReadValued) - origin;
					}
				}
				this.InitializeConstraints();
				this.DampComponentVelocities();
			}
		}
		
		/// <summary>
		/// Takes away each component's mean x and y velocity, so components do not drift as blocks.
		/// Each remaining velocity above the node's Value is set to zero and the others are halved.
		/// Height is treated the same way, without the mean subtraction. With Value 10, a remaining
		/// Alpha of 4 becomes 2 and one of 12 becomes 0.
		/// </summary>
		private void  DampComponentVelocities()
		{
			java.util.Iterator componentIterator = this.components.iterator();
            while (componentIterator.hasNext())
			{
				java.util.List component = (java.util.List) componentIterator.next();
				double meanAlpha = 0;
				double meanBeta = 0;
				java.util.Iterator nodeIterator = component.iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode) nodeIterator.next();
					DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(node);
					meanAlpha += layoutNode.Alpha;
					meanBeta += layoutNode.Beta;
				}
				meanAlpha /= component.size();
				meanBeta /= component.size();
				nodeIterator = component.iterator();
				while (nodeIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode dampedNode = (com.soldetro.drawing.TSDNode) nodeIterator.next();
					DetailedNode damped = (DetailedNode) this.nodeMap.get(dampedNode);
					damped.Alpha -= meanAlpha;
					damped.Beta -= meanBeta;
					if (System.Math.Abs(damped.Alpha) > damped.Value)
					{
						damped.Alpha = 0.0;
					}
					else
					{
						damped.Alpha *= 0.5;
					}
					if (System.Math.Abs(damped.Beta) > damped.Value)
					{
						damped.Beta = 0.0;
					}
					else
					{
						damped.Beta *= 0.5;
					}
					if (System.Math.Abs(damped.Height) > damped.Value)
					{
						damped.Height = 0.0;
					}
					else
					{
						damped.Height *= 0.5;
					}
				}
			}
		}
		
		/// <summary>
		/// Wraps the x constraint graph in a fresh ConstraintSolver4, with one separation per edge
		/// set to that edge's weight. Solver positions start from each variable's value after
		/// Initialize. CreateYConstraintSolver does the same for y.
		/// </summary>
		private void  CreateXConstraintSolver()
		{
			this.xSolver = new DifferenceConstraintSolver();
			ConstraintSolver4.InitializeClass();
            ConstraintSolver4 constraints = new ConstraintSolver4(this.xConstraints.GetGraph().numberOfNodes());
			java.util.Iterator iterator = this.xConstraints.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				WeightedEdge edge = (WeightedEdge) iterator.next();
				constraints.AddSeparation(edge.getSourceNode(), edge.getTargetNode(), edge.GetWeight());
			}
			constraints.SetConverged(true);
			constraints.SetStepSize(0.01);
            constraints.SetEnabled(false);
			this.xSolver.Initialize(constraints);
			iterator = this.xConstraints.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				ValuedNode variable = (ValuedNode) iterator.next();
				constraints.SetPosition(variable, variable.GetValue());
			}
		}
		
		private void  CreateYConstraintSolver()
		{
			this.ySolver = new DifferenceConstraintSolver();
			ConstraintSolver4.InitializeClass();
            ConstraintSolver4 constraints = new ConstraintSolver4(this.yConstraints.GetGraph().numberOfNodes());
			java.util.Iterator iterator = this.yConstraints.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				WeightedEdge edge = (WeightedEdge) iterator.next();
				constraints.AddSeparation(edge.getSourceNode(), edge.getTargetNode(), edge.GetWeight());
			}
			constraints.SetConverged(true);
			constraints.SetStepSize(0.01);
            constraints.SetEnabled(false);
			this.ySolver.Initialize(constraints);
			iterator = this.yConstraints.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				ValuedNode variable = (ValuedNode) iterator.next();
				constraints.SetPosition(variable, variable.GetValue());
			}
		}
		
		/// <summary>
		/// Resets the group maps on every call, so calling it again after AlignComponents starts
		/// clean. It needs nodeMap filled, because members are looked up there. Each group's target
		/// radius is set now, while its centroid and spread wait for UpdateGroupBounds.
		/// </summary>
		private void  InitializeConstraints()
		{
            var tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            this.hasOrderConstraints = false;
			this.groupBounds = new com.soldetro.util.TSHashMap();
			this.nodeGroups = new com.soldetro.util.TSHashMap();
			this.groupMembers = new TSNoDuplicateList();
            if (tsDGraphLayoutInfo.ConstraintManager() != null && tsDGraphLayoutInfo.ConstraintManager().numberOfConstraints() != 0)
			{
                java.util.Iterator enumeration = tsDGraphLayoutInfo.ConstraintManager().getConstraints().iterator();
				while (enumeration.hasNext())
				{
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumeration.next();
					if (!(constraint is com.soldetro.service.layout.TSCircleFixedRegionConstraint) && !(constraint is com.soldetro.service.layout.TSClosedGroupConstraint) && !(constraint is com.soldetro.service.layout.TSOpenGroupConstraint))
					{
						this.hasOrderConstraints = true;
					}
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
					{
						BoundingBox bounds = new BoundingBox();
						bounds.SetTop(this.ComputeGroupRadius(constraint));
						this.groupBounds.put(constraint, bounds);
						java.util.Iterator members = ((com.soldetro.service.layout.TSNodeListConstraint) constraint).getNodeList().iterator();
						while (members.hasNext())
						{
							com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) members.next();
							DetailedNode layoutNode = (DetailedNode) this.nodeMap.get(member);
							if (this.nodeGroups.get(layoutNode) == null)
							{
								this.nodeGroups.put(layoutNode, new NodeList());
							}
							java.util.List groups = (java.util.List) this.nodeGroups.get(layoutNode);
							groups.add(constraint);
							this.nodeGroups.put(layoutNode, groups);
							this.groupMembers.add(new TSPair(layoutNode, constraint));
						}
					}
				}
				if (this.hasOrderConstraints)
				{
					// Room is made for twice as many variables as drawing nodes.
					int variableCount = this.GetGraph().numberOfNodes() * 2;
					this.xConstraints = new ConstraintSolver3(variableCount);
					this.yConstraints = new ConstraintSolver3(variableCount);
					this.xConstraints.SetTolerance(0.00005);
					this.yConstraints.SetTolerance(0.00005);
					if (tsDGraphLayoutInfo.ConstraintManager() != null)
					{
						tsDGraphLayoutInfo.ConstraintManager().setFulfilled(true);
					}
                    LayoutConstraintHelper.ResolveConstraintsAcrossGraphs(this.xConstraints, this.yConstraints, tsDGraphLayoutInfo.ConstraintManager(), this.groupBounds);
					this.xConstraints.GetGraph().GetOrCreateSource();
					this.CreateXConstraintSolver();
					this.yConstraints.GetGraph().GetOrCreateSource();
					this.CreateYConstraintSolver();
				}
			}
		}
		
		/// <summary>
		/// Projects Score onto the x order constraints. If the stored solver state violates them by
		/// at least the step size, the solver is restarted from the variables' values. Fit terms
		/// then pull the solution toward the current Score. A jump larger than the node's Value
		/// zeroes Alpha; otherwise half the jump is added to it. With Value 10 and a jump of 4,
		/// Alpha grows by 2. ApplyYConstraints does the same for Threshold and Beta.
		/// </summary>
		private void  ApplyXConstraints()
		{
			if (this.hasOrderConstraints)
			{
				com.soldetro.drawing.TSDGraph graph = this.GetGraph();
				ConstraintSolver4 problem = (ConstraintSolver4) this.xSolver.GetInput();
				problem.ResetWeights();
				double violation = problem.GetMaxViolation(true);
				if (violation >= problem.GetStepSize())
				{
					java.util.Iterator variableIterator = this.xConstraints.GetGraph().nodes().iterator();
					while (variableIterator.hasNext())
					{
						ValuedNode variable = (ValuedNode) variableIterator.next();
						problem.SetPosition(variable, variable.GetValue());
					}
				}
				java.util.Iterator fitIterator = graph.nodes().iterator();
				while (fitIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode fitNode = (com.soldetro.drawing.TSDNode) fitIterator.next();
					ValueWrapper fitVariable = this.xConstraints.GetVariable(fitNode);
					if (fitVariable != null)
					{
						DetailedNode fitLayoutNode = (DetailedNode) this.nodeMap.get(fitNode);
						problem.AddSquaredTerm(fitVariable.GetWrapped(), fitLayoutNode.Score, 1.0);
					}
				}
				this.xSolver.RunStep();
				EdgeValueLookup values = (EdgeValueLookup) this.xSolver.GetOutput();
				double origin = values.GetValue(this.xConstraints.GetGraph().GetOrCreateSource());
				java.util.Iterator readIterator = graph.nodes().iterator();
				while (readIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode readNode = (com.soldetro.drawing.TSDNode) readIterator.next();
					ValueWrapper readVariable = this.xConstraints.GetVariable(readNode);
					if (readVariable != null)
					{
						DetailedNode readLayoutNode = (DetailedNode) this.nodeMap.get(readNode);
						ValuedNode readValued = readVariable.GetWrapped();
						double solved = values.GetValue(readValued) - origin;
						double jump = solved - readLayoutNode.Score;
						if (System.Math.Abs(jump) > readLayoutNode.Value)
						{
							readLayoutNode.Alpha = 0.0;
						}
						else
						{
							readLayoutNode.Alpha += jump / 2.0;
						}
						readLayoutNode.Score = solved;
					}
				}
			}
		}
		
		private void  ApplyYConstraints()
		{
			if (this.hasOrderConstraints)
			{
				com.soldetro.drawing.TSDGraph graph = this.GetGraph();
				ConstraintSolver4 problem = (ConstraintSolver4) this.ySolver.GetInput();
				problem.ResetWeights();
				double violation = problem.GetMaxViolation(true);
				if (violation >= problem.GetStepSize())
				{
					java.util.Iterator variableIterator = this.yConstraints.GetGraph().nodes().iterator();
					while (variableIterator.hasNext())
					{
						ValuedNode variable = (ValuedNode) variableIterator.next();
						problem.SetPosition(variable, variable.GetValue());
					}
				}
				java.util.Iterator fitIterator = graph.nodes().iterator();
				while (fitIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode fitNode = (com.soldetro.drawing.TSDNode) fitIterator.next();
					ValueWrapper fitVariable = this.yConstraints.GetVariable(fitNode);
					if (fitVariable != null)
					{
						DetailedNode fitLayoutNode = (DetailedNode) this.nodeMap.get(fitNode);
						problem.AddSquaredTerm(fitVariable.GetWrapped(), fitLayoutNode.Threshold, 1.0);
					}
				}
				this.ySolver.RunStep();
				EdgeValueLookup values = (EdgeValueLookup) this.ySolver.GetOutput();
				double origin = values.GetValue(this.yConstraints.GetGraph().GetOrCreateSource());
				java.util.Iterator readIterator = graph.nodes().iterator();
				while (readIterator.hasNext())
				{
					com.soldetro.drawing.TSDNode readNode = (com.soldetro.drawing.TSDNode) readIterator.next();
					ValueWrapper readVariable = this.yConstraints.GetVariable(readNode);
					if (readVariable != null)
					{
						DetailedNode readLayoutNode = (DetailedNode) this.nodeMap.get(readNode);
						ValuedNode readValued = readVariable.GetWrapped();
						double solved = values.GetValue(readValued) - origin;
						double jump = solved - readLayoutNode.Threshold;
						if (System.Math.Abs(jump) > readLayoutNode.Value)
						{
							readLayoutNode.Beta = 0.0;
						}
						else
						{
							readLayoutNode.Beta += jump / 2.0;
						}
						readLayoutNode.Threshold = solved;
					}
				}
			}
		}
		
		/// <summary>
		/// Entry point. It reads settings, adds a zero-size reference node per open or closed
		/// group, linked to each member by an edge of weight 5, and marks that node as a reference
		/// node. BuildLayoutGraph and Initialize then run the layout. The temporary nodes and edges
		/// are discarded before ApplyPositions, and the reference nodes are removed from the
		/// constraint lists only after it.
		/// </summary>
		protected internal override void  Execute()
		{
            var tsDGraphLayoutInfo = (LayoutConstraintSettings)this.GetInput();
            this.incremental = tsDGraphLayoutInfo.UseSeed();
            this.nodeSpacing = tsDGraphLayoutInfo.GetNodeSpacing();
			this.randomSource = new RandomCoordinates(tsDGraphLayoutInfo.GetEdgeStyle());
			this.springFactor = tsDGraphLayoutInfo.GetFactor();
			this.anchorStrength = tsDGraphLayoutInfo.GetNodeScale();
			this.overlapTolerance = tsDGraphLayoutInfo.MinDistance();
			this.previousTemperature = - 1.0;
			if (this.overlapTolerance > 0.0)
			{
				// The connector check runs before the layout graph is built and may switch overlap
				// adjustment off.
				this.CheckConnectorOffsets();
			}
			com.soldetro.drawing.TSDGraph tsDGraph = tsDGraphLayoutInfo.Graph();
			NodeList referenceNodes = new NodeList();
			this.closedGroups = new NodeList();
			this.groupEdges = new NodeList();
            java.util.List tsglConstraints;
            if (tsDGraphLayoutInfo.ConstraintManager() != null)
			{
                tsglConstraints = tsDGraphLayoutInfo.ConstraintManager().getConstraints();
			}
			else
			{
                tsglConstraints = null;
			}
			if (tsglConstraints != null)
			{
                java.util.Iterator enumeration = tsglConstraints.iterator();
                while (enumeration.hasNext())
				{
                    com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)enumeration.next();
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
					{
						if (constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
						{
							this.closedGroups.add(constraint);
						}
						com.soldetro.drawing.TSDNode referenceNode = (com.soldetro.drawing.TSDNode) tsDGraph.addNode();
						referenceNode.setHeight(0.0D);
						referenceNode.setWidth(0.0D);
						referenceNodes.add(referenceNode);
						tsDGraphLayoutInfo.SetReferenceNode(referenceNode, true);
						java.util.Iterator members = ((com.soldetro.service.layout.TSNodeListConstraint) constraint).getNodeList().iterator();
						while (members.hasNext())
						{
							com.soldetro.drawing.TSDNode member = (com.soldetro.drawing.TSDNode) members.next();
							com.soldetro.drawing.TSDEdge groupEdge = (com.soldetro.drawing.TSDEdge) tsDGraph.addEdge(referenceNode, member);
							tsDGraphLayoutInfo.SetEdgeWeight(groupEdge, 5.0D);
							this.groupEdges.add(groupEdge);
						}
						((com.soldetro.service.layout.TSNodeListConstraint) constraint).addNode(referenceNode);
					}
				}
			}
			this.BuildLayoutGraph(tsDGraph);
			this.nodeCount = this.layoutGraph.nodes().size();
			this.Initialize();
			java.util.Iterator iterator = referenceNodes.iterator();
			while (iterator.hasNext())
			{
                tsDGraph.discard((com.soldetro.drawing.TSDNode)iterator.next());
			}
			iterator = this.groupEdges.iterator();
			while (iterator.hasNext())
			{
                tsDGraph.discard((com.soldetro.drawing.TSDEdge)iterator.next());
			}
			this.ApplyPositions(tsDGraph);
			if (tsglConstraints != null)
			{
				java.util.Iterator constraintIterator = tsglConstraints.iterator();
				while (constraintIterator.hasNext())
				{
					com.soldetro.service.TSConstraint constraint = (com.soldetro.service.TSConstraint)constraintIterator.next();
					if (constraint is com.soldetro.service.layout.TSOpenGroupConstraint || constraint is com.soldetro.service.layout.TSClosedGroupConstraint)
					{
						java.util.Iterator referenceIterator = referenceNodes.iterator();
						while (referenceIterator.hasNext())
						{
							((com.soldetro.service.layout.TSNodeListConstraint) constraint).removeNode((com.soldetro.graph.TSNode) referenceIterator.next());
						}
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpringLayoutEngine()
		{
			// Defaults. RunSimulation overwrites damping, and centring raises connectorWeight to
			// 300 and sets connectorDepth to the diameter.
			this.repulsion = new BarnesHutSolver();
			anchorStrength = 1f;
			closedNodes = new NodeSet();
			damping = 0.9;
			savedPositions = new com.soldetro.util.TSHashMap();
			connectorWeight = 200.0;
			connectorForceLimit = 0.15;
			connectorOffsetScale = 2.0;
			connectorDepth = 8;
			previousTemperature = -1.0;
			System.GC.KeepAlive(this);
		}
	}
}
