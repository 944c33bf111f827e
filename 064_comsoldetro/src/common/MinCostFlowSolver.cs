/*
 * Computes a minimum-cost flow from a source to a sink by overriding the steps of
 * PathExistsAlgorithm's augmenting-path run. The owner, a FlowAugmentation, supplies the input
 * graph, capacities, edge and node costs, source, sink and desired flow. The parent owner, a
 * FlowCostResult, receives per-edge flows, total flow and total cost. A CostFlowNetwork context
 * holds the working state. If no input cost is negative, the simple case uses
 * ShortestPathAlgorithm2 and keeps node potentials, so each search sees costs reduced by
 * potentials. Otherwise GraphPathAlgorithm is used, and each path's cost is taken from its
 * PathResult. Finish copies the results out and fills source-to-source self-loops, which the path
 * search does not handle.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

namespace com.soldetro.common
{
	[SourceFile("TSNetworkFlowCalculator.java")]
	public class MinCostFlowSolver : PathExistsAlgorithm
	{
		/// <summary>
		/// Debug dump at level 3 of each node's potential and search value and each edge's working
		/// and reduced cost; it is called only from the simple-case branch of Augment.
		/// </summary>
		private void PrintUpdate(NodeValueStore nodeStore, AbstractGraphObject labeler)
		{
			TSSystem.println("\nafter update", 3);
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			PrinoVan prinoVan = context.GetGraph3();
			Iterator enumerator = prinoVan.nodes().iterator();
			while (enumerator.hasNext())
			{
				TSNode node = (TSNode)enumerator.next();
				TSSystem.println("node " + node.getName() + " has original dist " + context.ReadNodePotential(node) + " and transformed dist " + nodeStore.GetNodeValue(node), 3);
			}
			Iterator enumerator2 = prinoVan.edges().iterator();
			while (enumerator2.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator2.next();
				TSSystem.println("edge " + edge.getSourceNode().getName() + ", " + edge.getTargetNode().getName() + " has original cost " + context.ReadEdgeCost(edge) + " and transformed cost " + labeler.GetEdgeValue(edge), 3);
			}
		}

		[HideFromReflection]
		protected internal override TSEdge GetEdgeCopy(TSEdge tsEdge)
		{
			return base.GetEdgeCopy(tsEdge);
		}

		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinCostFlowSolver()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinCostFlowSolver(int value)
			: base(value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int status = 0;
			AlgorithmData owner = this.GetOwner();
			AlgorithmData parentOwner = this.GetParentOwner();
			if (owner == null)
			{
				status = 1;
			}
			else if (parentOwner == null)
			{
				status = 3;
			}
			else if (((FlowAugmentation)owner).GetSourceNode() == null)
			{
				status = 12;
			}
			else if (((FlowAugmentation)owner).GetSourceNode().getOwnerGraph() != ((FlowAugmentation)owner).GetGraph() || !((FlowAugmentation)owner).GetSourceNode().isOwned())
			{
				status = 13;
			}
			else if (((FlowAugmentation)owner).GetSinkNode() == null)
			{
				status = 14;
			}
			else if (((FlowAugmentation)owner).GetSinkNode().getOwnerGraph() != ((FlowAugmentation)owner).GetGraph() || !((FlowAugmentation)owner).GetSinkNode().isOwned())
			{
				status = 15;
			}
			else if (((FlowAugmentation)owner).GetDesiredFlow() < 0)
			{
				status = 19;
			}
			else
			{
				FlowAugmentation augmentation = (FlowAugmentation)owner;
				PrinoVan prinoVan = augmentation.GetGraph();
				Iterator enumerator = prinoVan.edges().iterator();
				int negativeCapacity = 0;
				// The edge scan stops at the first negative capacity, and the node scan runs to
				// the end; either way the flag only goes from 0 to 1.
				while (enumerator.hasNext() && negativeCapacity == 0)
				{
					TSEdge edge = (TSEdge)enumerator.next();
					if (augmentation.GetEdgeCapacity(edge) < 0)
					{
						negativeCapacity = 1;
					}
				}
				Iterator enumerator2 = prinoVan.nodes().iterator();
				while (enumerator2.hasNext())
				{
					TSNode node = (TSNode)enumerator2.next();
					if (augmentation.GetNodeCapacity(node) < 0)
					{
						negativeCapacity = 1;
					}
				}
				if (negativeCapacity != 0)
				{
					status = 16;
				}
			}
			return status;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			// Resets the result's flow value, cost and every edge flow to 0; a null graph skips
			// the edge reset.
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			PrinoVan prinoVan = aux.GetGraph();
			aux.SetFlowValue(0);
			aux.SetCost(0);
			if (prinoVan != null)
			{
				Iterator enumerator = prinoVan.edges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator.next();
					aux.SetEdgeFlow(edge, 0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
			// Any negative edge value, checked before node values, clears the simple-case flag;
			// nothing here sets it back to true.
			base.Begin();
			int num = 0;
			CostFlowNetwork aux = (CostFlowNetwork)this.GetContext();
			FlowAugmentation auxNegativeCase = (FlowAugmentation)this.GetOwner();
			PrinoVan prinoVan = auxNegativeCase.GetGraph();
			Iterator enumerator = prinoVan.edges().iterator();
			while (enumerator.hasNext() && num == 0)
			{
				TSEdge edge = (TSEdge)enumerator.next();
				if (auxNegativeCase.GetEdgeValue(edge) < 0)
				{
					num = 1;
				}
			}
			Iterator enumerator2 = prinoVan.nodes().iterator();
			while (enumerator2.hasNext() && num == 0)
			{
				TSNode node = (TSNode)enumerator2.next();
				if (auxNegativeCase.GetNodeValue(node) < 0)
				{
					num = 1;
				}
			}
			if (num != 0)
			{
				aux.SetSimpleCase(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Setup()
		{
			// Maps the owner's source and sink into the working graph. Through GetEdgeAlternate
			// and GetNodeAlternate it copies each input edge's capacity and cost, and each input
			// node's capacity and value, onto the working graph's items.
			FlowAugmentation augmentation = (FlowAugmentation)this.GetOwner();
			CostFlowNetwork aux = (CostFlowNetwork)this.GetContext();
			aux.SetSourceNode(aux.GetNodeReference(augmentation.GetSourceNode()));
			aux.SetSinkNode(aux.GetNodeReference(augmentation.GetSinkNode()));
			PrinoVan auxExternalGraphField = this.GetGraph();
			Iterator enumerator = auxExternalGraphField.edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				aux.SetEdgeFlow(edge, augmentation.GetEdgeCapacity(((DisconnectedGraphData)aux).GetEdgeAlternate(edge)));
				aux.AssignEdgeFlow(edge, augmentation.GetEdgeValue(((DisconnectedGraphData)aux).GetEdgeAlternate(edge)));
			}
			Iterator enumerator2 = auxExternalGraphField.nodes().iterator();
			while (enumerator2.hasNext())
			{
				TSNode node = (TSNode)enumerator2.next();
				aux.SetNodeDistance(node, augmentation.GetNodeCapacity(aux.GetNodeAlternate(node)));
				aux.AssignNodeDistance(node, augmentation.GetNodeValue(aux.GetNodeAlternate(node)));
			}
			// These overrides run after the node loop, so source and sink get capacity
			// int.MaxValue and value 0 whatever the input gave them.
			aux.SetNodeDistance(aux.GetSourceNode(), int.MaxValue);
			aux.SetNodeDistance(aux.GetSinkNode(), int.MaxValue);
			aux.AssignNodeDistance(aux.GetSourceNode(), 0);
			aux.AssignNodeDistance(aux.GetSinkNode(), 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override GraphProcessor CreateSolver()
		{
			GraphProcessor result;
			if (((CostFlowNetwork)this.GetContext()).IsSimpleCase())
			{
				result = new ShortestPathAlgorithm2();
			}
			else
			{
				result = new GraphPathAlgorithm();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override AbstractGraphObject CreateLabeler()
		{
			// Both labeler kinds are built over the context's working graph from GetGraph3.
			AbstractGraphObject result = (!((CostFlowNetwork)this.GetContext()).IsSimpleCase()) ? ((AbstractGraphObject)new PathSearchSettings(((CostFlowNetwork)this.GetContext()).GetGraph3())) : ((AbstractGraphObject)new PointToPointSettings(((CostFlowNetwork)this.GetContext()).GetGraph3()));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DescribedBase CreatePath()
		{
			// NodeValueStore in the simple case, because Augment reads per-node search values from
			// the path object to update potentials.
			DescribedBase result = (!((CostFlowNetwork)this.GetContext()).IsSimpleCase()) ? ((DescribedBase)new PathResult()) : ((DescribedBase)new NodeValueStore());
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool CanAugment(DescribedBase ch)
		{
			return ((PathResult)ch).IsFound();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override TSDList GetPathEdges(DescribedBase ch)
		{
			return (TSDList)((PathResult)ch).GetEdges();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetSource(AbstractGraphObject labeler, TSNode tsnode)
		{
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			if (context.GetDummyStartNode() != null)
			{
				labeler.SetStartNode(context.GetDummyStartNode());
			}
			else
			{
				labeler.SetStartNode(tsnode);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetTarget(AbstractGraphObject labeler, TSNode tsnode)
		{
			labeler.SetFinishNode(tsnode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool IsLabeled(TSNode tsnode)
		{
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			// A node also counts as labeled when its linked node (from GetNodeLink) has a positive
			// value in the CostFlowNetwork map; a missing entry reads 0 and does not count.
			return base.IsLabeled(tsnode) || context.ReadNodeDistance(context.GetNodeLink(tsnode)) > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Prepare(AbstractGraphObject labeler)
		{
			// Each working edge takes its residual edge's stored cost, or the linked target node's
			// value when it has no residual edge, so node costs are paid on edges entering the
			// node. The edge from GetEdgeCopy gets the negation; for example, cost 5 gives 5
			// forward and -5 on the copy, so flow sent back is refunded.
			base.Prepare(labeler);
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			PrinoVan prinoVan = network.GetGraph3();
			Iterator enumerator = prinoVan.edges().iterator();
			int simpleCase = 0;
			if (network.IsSimpleCase())
			{
				simpleCase = 1;
			}
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				TSEdge residualEdge = network.GetResidualEdge(edge);
				int edgeValue;
				if (residualEdge != null)
				{
					edgeValue = network.ReadEdgeFlow(residualEdge);
				}
				else
				{
					TSNode linkedNode = network.GetNodeLink(edge.getTargetNode());
					edgeValue = network.ReadNodeDistance(linkedNode);
				}
				labeler.SetEdgeValue(edge, edgeValue);
				labeler.SetEdgeValue(((PathExistsAlgorithm)this).GetEdgeCopy(edge), -edgeValue);
				if (simpleCase != 0)
				{
					network.AssignEdgeCost(edge, edgeValue);
					network.AssignEdgeCost(((PathExistsAlgorithm)this).GetEdgeCopy(edge), -edgeValue);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Augment(AbstractGraphObject labeler, DescribedBase pathPart, int amount)
		{
			PathResult pathResult = (PathResult)pathPart;
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			int simpleCase = 0;
			PrinoVan prinoVan = network.GetGraph3();
			if (network.IsSimpleCase())
			{
				simpleCase = 1;
			}
			if (simpleCase != 0)
			{
				Iterator enumerator = prinoVan.edges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator.next();
					// Working costs replace the labeler values before the path is priced and
					// augmented, so the total uses real costs rather than reduced ones.
					labeler.SetEdgeValue(edge, network.ReadEdgeCost(edge));
				}
				if (pathResult.IsFound())
				{
					Iterator enumerator2 = pathResult.GetEdges().iterator();
					int pathCost = 0;
					while (enumerator2.hasNext())
					{
						TSEdge pathEdge = (TSEdge)enumerator2.next();
						// Path cost is each edge's working cost times the amount; for example,
						// edges costing 2 and 3 with amount 4 add 20.
						pathCost += network.ReadEdgeCost(pathEdge) * amount;
					}
					network.SetTotalCost(((CostFlowNetwork)this.GetContext()).GetTotalCost() + pathCost);
				}
			}
			base.Augment(labeler, pathResult, amount);
			if (simpleCase != 0)
			{
				NodeValueStore nodeStore = (NodeValueStore)pathResult;
				Iterator enumerator3 = prinoVan.nodes().iterator();
				while (enumerator3.hasNext())
				{
					TSNode node = (TSNode)enumerator3.next();
					// Each node's potential grows by the value the search left for it in the
					// NodeValueStore.
					network.AssignNodePotential(node, network.ReadNodePotential(node) + nodeStore.GetNodeValue(node));
				}
				Iterator enumerator4 = prinoVan.edges().iterator();
				while (enumerator4.hasNext())
				{
					TSEdge edge = (TSEdge)enumerator4.next();
					network.AssignEdgeCost(edge, labeler.GetEdgeValue(edge));
					// The next search sees cost + potential(source) - potential(target); for
					// example, cost 3 with potentials 5 and 7 gives 1.
					labeler.SetEdgeValue(edge, labeler.GetEdgeValue(edge) + network.ReadNodePotential(edge.getSourceNode()) - network.ReadNodePotential(edge.getTargetNode()));
				}
				if (TSSystem.isDebugLevelOn(3))
				{
					this.PrintUpdate(nodeStore, labeler);
				}
			}
			else
			{
				// Without potentials, the PathResult's own cost times the amount is added.
				int pathCost = pathResult.GetCost();
				network.SetTotalCost(((CostFlowNetwork)this.GetContext()).GetTotalCost() + amount * pathCost);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetBottleneck(DescribedBase ch)
		{
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			FlowAugmentation augmentation = (FlowAugmentation)this.GetOwner();
			// Caps the base bottleneck so the flow stops at the desired amount; for example, with
			// desired 10, current 7 and base 5 the result is 3. A desired value of 0 means no cap.
			int result = base.GetBottleneck(ch);
			int desired = augmentation.GetDesiredFlow();
			int current = network.GetFlowValue();
			if (desired > 0 && current + result > desired)
			{
				result = desired - current;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool ShouldStop()
		{
			int stop = 0;
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			FlowAugmentation augmentation = (FlowAugmentation)this.GetOwner();
			int desired = augmentation.GetDesiredFlow();
			// A desired flow of 0 never stops the run here, so the base loop alone decides when to
			// end.
			if (desired > 0 && network.GetFlowValue() >= desired)
			{
				stop = 1;
			}
			return stop != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void CopyEdgeFlow(TSEdge tsedge, TSEdge tsedge2, bool flag)
		{
			int num = flag ? 1 : 0;
			// When the flag is set, the first edge's stored cost is also copied to the second
			// edge.
			base.CopyEdgeFlow(tsedge, tsedge2, (num != 0) ? true : false);
			if (num != 0)
			{
				CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
				network.AssignEdgeFlow(tsedge2, network.ReadEdgeFlow(tsedge));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void OnEdgeRemoved(TSEdge tsedge)
		{
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			PrinoVan auxExternalGraphField = this.GetGraph();
			TSEdge tsEdge = network.GetReverseEdge(tsedge);
			// Writes to the result, for the matching input edge, the reverse edge's
			// GetEdgeCapacity value, then discards that reverse edge's target node from the
			// working graph; GetReverseEdge must return an edge here.
			aux.SetEdgeFlow(((DisconnectedGraphData)network).GetEdgeAlternate(tsedge), network.GetEdgeCapacity(tsEdge));
			TSNode targetNode = tsEdge.getTargetNode();
			auxExternalGraphField.discard(targetNode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			FlowAugmentation augmentation = (FlowAugmentation)this.GetOwner();
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			CostFlowNetwork network = (CostFlowNetwork)this.GetContext();
			PrinoVan auxExternalGraphField = this.GetGraph();
			((GraphAlgorithmData)aux).Initialize(network.GetGraph2());
			aux.SetCost(network.GetTotalCost());
			aux.SetFlowValue(network.GetFlowValue());
			Iterator enumerator = auxExternalGraphField.edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge edge = (TSEdge)enumerator.next();
				if (((DisconnectedGraphData)network).GetEdgeAlternate(edge) != null)
				{
					aux.SetEdgeFlow(((DisconnectedGraphData)network).GetEdgeAlternate(edge), network.GetEdgeCapacity(edge));
				}
			}
			TSNode source = augmentation.GetSourceNode();
			TSNode sink = augmentation.GetSinkNode();
			// When source and sink coincide, flow on self-loops is filled greedily, cheapest loop
			// with spare capacity first.
			if (source == sink)
			{
				int flowValue = aux.FlowValue();
				int desired = augmentation.GetDesiredFlow();
				int found = 1;
				Iterator enumerator2 = source.outEdges().iterator();
				TSDList selfLoops = new TSDList();
				while (enumerator2.hasNext())
				{
					TSEdge outEdge = (TSEdge)enumerator2.next();
					if (outEdge.getTargetNode() == source)
					{
						selfLoops.add(outEdge);
					}
				}
				// Runs until no loop has spare capacity or the desired flow is reached (0 fills
				// all). Example: loops of cost 1 and capacity 3 and of cost 2 and capacity 5,
				// desired 4: the first loop takes 3, the second takes 1, and the cost is 5.
				while (found != 0 && (desired == 0 || flowValue < desired))
				{
					found = 0;
					TSEdge cheapest = null;
					enumerator2 = selfLoops.iterator();
					while (enumerator2.hasNext())
					{
						TSEdge loop = (TSEdge)enumerator2.next();
						if (aux.GetEdgeFlow(loop) < augmentation.GetEdgeCapacity(loop) && (cheapest == null || augmentation.GetEdgeValue(loop) < augmentation.GetEdgeValue(cheapest)))
						{
							cheapest = loop;
							found = 1;
						}
					}
					if (found != 0)
					{
						int amount = augmentation.GetEdgeCapacity(cheapest) - aux.GetEdgeFlow(cheapest);
						if (desired > 0 && amount > desired - flowValue)
						{
							amount = desired - flowValue;
						}
						aux.SetEdgeFlow(cheapest, amount);
						aux.SetCost(aux.Cost() + amount * augmentation.GetEdgeValue(cheapest));
						aux.SetFlowValue(aux.FlowValue() + amount);
						flowValue += amount;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
			// Every cast of GetContext to CostFlowNetwork in this class relies on this override.
			return new CostFlowNetwork();
		}

		[HideFromReflection]
		protected internal override int Compute()
		{
			return base.Compute();
		}

		[HideFromReflection]
		protected internal override void Cleanup()
		{
			base.Cleanup();
		}
	}
}
