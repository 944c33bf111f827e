/*
 * Computes a minimum source-sink cut by running a max-flow solver and reading the cut off the
 * nodes it reached. GetStatus validates the FlowNodeRange owner, and Prepare clears the CutResult
 * parent owner. Compute builds a labelled network with capacities, runs MaxFlowSolver, flags
 * visited nodes and gathers edges leaving them into the context's edge list. Finish maps those
 * edges back through their alternates into the CutResult and sums their values as the cost. The
 * steps share state through the NodeEdgeListAttributes context made by CreateContext.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class MinCutAlgorithm : EdgeNormalizer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeNetwork(LabelledNetwork network)
		{
			NodeEdgeListAttributes attributes = (NodeEdgeListAttributes)GetContext();
			FlowNodeRange range = (FlowNodeRange)GetOwner();
			PrinoVan prinoVan = GetGraph();
			Iterator enumerator = prinoVan.edges().iterator();
			network.SetSourceNode(attributes.GetNodeReference(range.GetSourceNode()));
			network.SetSinkNode(attributes.GetNodeReference(range.GetSinkNode()));
			while (enumerator.hasNext())
			{
				TSEdge tSEdge = (TSEdge)enumerator.next();
				network.SetEdgeCapacity(tSEdge, range.GetEdgeValue(attributes.GetEdgeAlternate(tSEdge)));
			}
		}

		private void InitializeFields()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinCutAlgorithm()
		{
			InitializeFields();
		}

		/// <summary>
		/// Returns 0 if the input is usable, else the first failing check: 1 no owner, 3 no parent
		/// owner, 12 or 13 source missing or not owned by the owner's graph, 14 or 15 the same for
		/// the sink, 17 a negative edge value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = GetOwner();
			AlgorithmData parentOwner = GetParentOwner();
			if (owner == null)
			{
				status = 1;
			}
			else if (parentOwner == null)
			{
				status = 3;
			}
			else if (((FlowNodeRange)owner).GetSourceNode() == null)
			{
				status = 12;
			}
			else if (((FlowNodeRange)owner).GetSourceNode().getOwnerGraph() != ((FlowNodeRange)owner).GetGraph() || !((FlowNodeRange)owner).GetSourceNode().isOwned())
			{
				status = 13;
			}
			else if (((FlowNodeRange)owner).GetSinkNode() == null)
			{
				status = 14;
			}
			else if (((FlowNodeRange)owner).GetSinkNode().getOwnerGraph() != ((FlowNodeRange)owner).GetGraph() || !((FlowNodeRange)owner).GetSinkNode().isOwned())
			{
				status = 15;
			}
			else
			{
				FlowNodeRange range = (FlowNodeRange)owner;
				PrinoVan prinoVan = range.GetGraph();
				Iterator enumerator = prinoVan.edges().iterator();
				int negativeValue = 0;
				// Stops at the first negative value; zero is allowed, so edge values 4, 0, -1 give
				// status 17.
				while (enumerator.hasNext() && negativeValue == 0)
				{
					TSEdge tSEdge = (TSEdge)enumerator.next();
					if (range.GetEdgeValue(tSEdge) < 0)
					{
						negativeValue = 1;
					}
				}
				if (negativeValue != 0)
				{
					status = 17;
				}
			}
			return status;
		}

		/// <summary>
		/// Resets the result so a rerun does not pile onto an earlier run's edges or cost.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			CutResult result = (CutResult)GetParentOwner();
			result.GetEdgeList().clear();
			result.SetCost(0);
		}

		protected internal override void Setup()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			NodeEdgeListAttributes attributes = (NodeEdgeListAttributes)GetContext();
			FlowNodeRange range = (FlowNodeRange)GetOwner();
			TSNode sourceNode = range.GetSourceNode();
			TSNode sinkNode = range.GetSinkNode();
			TSDList edgeList = attributes.EdgeList();
			PrinoVan prinoVan = GetGraph();
			MaxFlowSolver solver = new MaxFlowSolver();
			LabelledNetwork network = new LabelledNetwork(prinoVan);
			FlowState flowState = new FlowState();
			solver.SetOwner(network);
			solver.SetParentOwner(flowState);
			InitializeNetwork(network);
			int returnCode = solver.Run();
			network.Clear();
			// A nonzero solver code sets the context return code to 99 and logs it, but cut
			// extraction still runs on whatever nodes the flow state visited.
			if (returnCode != 0)
			{
				attributes.SetReturnCode(99);
				TSSystem.println("Error in max flow. Return code is " + returnCode, 1);
			}
			// Flags every visited node before the next loop checks edge targets, so all flags are
			// in place before any edge is judged.
			TSDList dList = flowState.GetVisitedNodes();
			Iterator enumerator = dList.iterator();
			while (enumerator.hasNext())
			{
				TSNode node = (TSNode)enumerator.next();
				attributes.SetNodeFlag(node, true);
			}
			enumerator = dList.iterator();
			while (enumerator.hasNext())
			{
				TSNode node = (TSNode)enumerator.next();
				Iterator enumerator2 = node.outEdges().iterator();
				while (enumerator2.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator2.next();
					if (attributes.GetNodeFlag(edge.getTargetNode()))
					{
						if (edge.getTargetNode() != attributes.GetNodeReference(sourceNode))
						{
							continue;
						}
						if (edge.getTargetNode() != attributes.GetNodeReference(sinkNode))
						{
							continue;
						}
						if (edge.getSourceNode() == edge.getTargetNode())
						{
							continue;
						}
					}
					edgeList.add(edge);
				}
			}
			// Releases the flow state and returns the context code, which is 99 after a solver
			// failure.
			flowState.Clear();
			return attributes.GetReturnCode();
		}

		/// <summary>
		/// Each collected edge adds its alternate to the cut and its value to the cost. Every
		/// zero-valued edge not already collected is added at no cost. When source and sink are one
		/// node, its positive self-loops are added and counted. Collected values 3 and 5 plus one
		/// zero-valued edge give three cut edges and cost 8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			NodeEdgeListAttributes attributes = (NodeEdgeListAttributes)GetContext();
			FlowNodeRange range = (FlowNodeRange)GetOwner();
			CutResult result = (CutResult)GetParentOwner();
			result.Initialize(attributes.GetGraph2());
			TSDList cutEdges = (TSDList)result.GetEdgeList();
			int cost = 0;
			TSDList edgeList = attributes.EdgeList();
			Iterator enumerator = edgeList.iterator();
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				cutEdges.add(attributes.GetEdgeAlternate(edge));
				cost += range.GetEdgeValue(attributes.GetEdgeAlternate(edge));
			}
			enumerator = GetGraph().edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				if (range.GetEdgeValue(attributes.GetEdgeAlternate(edge)) == 0 && !edgeList.contains(edge))
				{
					cutEdges.add(attributes.GetEdgeAlternate(edge));
				}
			}
			if (range.GetSourceNode() == range.GetSinkNode())
			{
				enumerator = range.GetSourceNode().outEdges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator.next();
					if (edge.getTargetNode() == edge.getSourceNode() && range.GetEdgeValue(edge) > 0)
					{
						cutEdges.add(edge);
						cost += range.GetEdgeValue(edge);
					}
				}
			}
			result.SetCost(cost);
		}

		protected internal override void ApplyProcessing()
		{
		}

		protected internal override void ApplyResult()
		{
		}

		/// <summary>
		/// Supplies the NodeEdgeListAttributes instance that the other steps cast GetContext to.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			return new NodeEdgeListAttributes();
		}
	}
}
