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
		private void PrintUpdate(NodeValueStore nodeStore, AbstractGraphObject nfVar)
		{
			TSSystem.println("\nafter update", 3);
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			PrinoVan prinoVan = context.GetGraph3();
			Iterator enumerator = prinoVan.nodes().iterator();
			while (enumerator.hasNext())
			{
				TSNode tSNode = (TSNode)enumerator.next();
				TSSystem.println("node " + tSNode.getName() + " has original dist " + context.ReadNodePotential(tSNode) + " and transformed dist " + nodeStore.GetNodeValue(tSNode), 3);
			}
			Iterator enumerator2 = prinoVan.edges().iterator();
			while (enumerator2.hasNext())
			{
				TSEdge tSEdge = (TSEdge)enumerator2.next();
				TSSystem.println("edge " + tSEdge.getSourceNode().getName() + ", " + tSEdge.getTargetNode().getName() + " has original cost " + context.ReadEdgeCost(tSEdge) + " and transformed cost " + nfVar.GetEdgeValue(tSEdge), 3);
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

		/// <summary>
		/// Validates inputs before running and returns 0 when they are usable. Checks run in a
		/// fixed order and the first failure decides the code, so a missing owner (1) is reported
		/// before a missing result holder (3). Source and sink must be non-null, owned and in the
		/// owner's graph; desired flow must not be negative. Any negative edge or node capacity
		/// gives 16.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int num = 0;
			AlgorithmData owner = this.GetOwner();
			AlgorithmData parentOwner = this.GetParentOwner();
			if (owner == null)
			{
				num = 1;
			}
			else if (parentOwner == null)
			{
				num = 3;
			}
			else if (((FlowAugmentation)owner).GetSourceNode() == null)
			{
				num = 12;
			}
			else if (((FlowAugmentation)owner).GetSourceNode().getOwnerGraph() != ((FlowAugmentation)owner).GetGraph() || !((FlowAugmentation)owner).GetSourceNode().isOwned())
			{
				num = 13;
			}
			else if (((FlowAugmentation)owner).GetSinkNode() == null)
			{
				num = 14;
			}
			else if (((FlowAugmentation)owner).GetSinkNode().getOwnerGraph() != ((FlowAugmentation)owner).GetGraph() || !((FlowAugmentation)owner).GetSinkNode().isOwned())
			{
				num = 15;
			}
			else if (((FlowAugmentation)owner).GetDesiredFlow() < 0)
			{
				num = 19;
			}
			else
			{
				FlowAugmentation augmentation = (FlowAugmentation)owner;
				PrinoVan prinoVan = augmentation.GetGraph();
				Iterator enumerator = prinoVan.edges().iterator();
				int num2 = 0;
				// The edge scan stops at the first negative capacity, but the node scan below
				// always runs to the end. Both give the same result.
				while (enumerator.hasNext() && num2 == 0)
				{
					TSEdge tSEdge = (TSEdge)enumerator.next();
					if (augmentation.GetEdgeCapacity(tSEdge) < 0)
					{
						num2 = 1;
					}
				}
				Iterator enumerator2 = prinoVan.nodes().iterator();
				while (enumerator2.hasNext())
				{
					TSNode tSNode = (TSNode)enumerator2.next();
					if (augmentation.GetNodeCapacity(tSNode) < 0)
					{
						num2 = 1;
					}
				}
				if (num2 != 0)
				{
					num = 16;
				}
			}
			return num;
		}

		/// <summary>
		/// Clears the result holder so that a failed or empty run reports zero flow, zero cost and
		/// zero flow on every edge.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			PrinoVan prinoVan = aux.GetGraph();
			aux.SetFlowValue(0);
			aux.SetCost(0);
			if (prinoVan != null)
			{
				Iterator enumerator = prinoVan.edges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge tSEdge = (TSEdge)enumerator.next();
					aux.SetEdgeFlow(tSEdge, 0);
				}
			}
		}

		/// <summary>
		/// Any negative edge or node value turns off the simple case. CreateSolver, CreateLabeler
		/// and CreatePath then choose the general path search instead of the potential-based
		/// shortest-path search. The check must run before those factories are called.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
			base.Begin();
			int num = 0;
			CostFlowNetwork aux = (CostFlowNetwork)this.GetContext();
			FlowAugmentation auxNegativeCase = (FlowAugmentation)this.GetOwner();
			PrinoVan prinoVan = auxNegativeCase.GetGraph();
			Iterator enumerator = prinoVan.edges().iterator();
			while (enumerator.hasNext() && num == 0)
			{
				TSEdge tSEdge = (TSEdge)enumerator.next();
				if (auxNegativeCase.GetEdgeValue(tSEdge) < 0)
				{
					num = 1;
				}
			}
			Iterator enumerator2 = prinoVan.nodes().iterator();
			while (enumerator2.hasNext() && num == 0)
			{
				TSNode tSNode = (TSNode)enumerator2.next();
				if (auxNegativeCase.GetNodeValue(tSNode) < 0)
				{
					num = 1;
				}
			}
			if (num != 0)
			{
				aux.SetSimpleCase(false);
			}
		}

		/// <summary>
		/// Copies capacities and values from the owner onto the working graph, then overrides
		/// source and sink. Their capacity becomes int.MaxValue and their value 0, so the endpoints
		/// never limit flow or add cost. These overrides must come after the node loop, or the loop
		/// would overwrite them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Setup()
		{
			FlowAugmentation auxSourceCast = (FlowAugmentation)this.GetOwner();
			CostFlowNetwork aux = (CostFlowNetwork)this.GetContext();
			aux.SetSourceNode(aux.GetNodeReference(auxSourceCast.GetSourceNode()));
			aux.SetSinkNode(aux.GetNodeReference(auxSourceCast.GetSinkNode()));
			PrinoVan auxExternalGraphField = this.GetGraph();
			Iterator enumerator = auxExternalGraphField.edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge tSEdge = (TSEdge)enumerator.next();
				aux.SetEdgeFlow(tSEdge, auxSourceCast.GetEdgeCapacity(((DisconnectedGraphData)aux).GetEdgeAlternate(tSEdge)));
				aux.AssignEdgeFlow(tSEdge, auxSourceCast.GetEdgeValue(((DisconnectedGraphData)aux).GetEdgeAlternate(tSEdge)));
			}
			Iterator enumerator2 = auxExternalGraphField.nodes().iterator();
			while (enumerator2.hasNext())
			{
				TSNode tSNode = (TSNode)enumerator2.next();
				aux.SetNodeDistance(tSNode, auxSourceCast.GetNodeCapacity(aux.GetNodeAlternate(tSNode)));
				aux.AssignNodeDistance(tSNode, auxSourceCast.GetNodeValue(aux.GetNodeAlternate(tSNode)));
			}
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
			AbstractGraphObject result = (!((CostFlowNetwork)this.GetContext()).IsSimpleCase()) ? ((AbstractGraphObject)new PathSearchSettings(((CostFlowNetwork)this.GetContext()).GetGraph3())) : ((AbstractGraphObject)new PointToPointSettings(((CostFlowNetwork)this.GetContext()).GetGraph3()));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DescribedBase CreatePath()
		{
			DescribedBase result = (!((CostFlowNetwork)this.GetContext()).IsSimpleCase()) ? ((DescribedBase)new PathResult()) : ((DescribedBase)new NodeValueStore());
			return result;
		}

		/// <summary>
		/// Assumes the path object is a PathResult. In the simple case CreatePath returns a
		/// NodeValueStore, so that type must also be usable as a PathResult.
		/// </summary>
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

		/// <summary>
		/// When a dummy start node exists the search always begins there, and the given node is
		/// ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetSource(AbstractGraphObject nfVar, TSNode tsnode)
		{
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			if (context.GetDummyStartNode() != null)
			{
				nfVar.SetStartNode(context.GetDummyStartNode());
			}
			else
			{
				nfVar.SetStartNode(tsnode);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetTarget(AbstractGraphObject nfVar, TSNode tsnode)
		{
			nfVar.SetFinishNode(tsnode);
		}

		/// <summary>
		/// A node also counts as labeled when its linked node has a positive assigned distance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool IsLabeled(TSNode tsnode)
		{
			CostFlowNetwork context = (CostFlowNetwork)this.GetContext();
			return base.IsLabeled(tsnode) || context.ReadNodeDistance(context.GetNodeLink(tsnode)) > 0;
		}

		/// <summary>
		/// Sets the search value of each edge. It uses the cost of the residual edge if one exists,
		/// otherwise the assigned distance of the target's linked node. The copy edge gets the
		/// negated value, so pushing flow back refunds the cost. In the simple case the same values
		/// are also stored as real costs for Augment to read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Prepare(AbstractGraphObject nfVar)
		{
			base.Prepare(nfVar);
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			PrinoVan prinoVan = typeCase.GetGraph3();
			Iterator enumerator = prinoVan.edges().iterator();
			int debugFlag = 0;
			if (typeCase.IsSimpleCase())
			{
				debugFlag = 1;
			}
			while (enumerator.hasNext())
			{
				TSEdge tSEdge = (TSEdge)enumerator.next();
				TSEdge tSEdge2 = typeCase.GetResidualEdge(tSEdge);
				int num;
				if (tSEdge2 != null)
				{
					num = typeCase.ReadEdgeFlow(tSEdge2);
				}
				else
				{
					TSNode tsnode = typeCase.GetNodeLink(tSEdge.getTargetNode());
					num = typeCase.ReadNodeDistance(tsnode);
				}
				nfVar.SetEdgeValue(tSEdge, num);
				nfVar.SetEdgeValue(((PathExistsAlgorithm)this).GetEdgeCopy(tSEdge), -num);
				if (debugFlag != 0)
				{
					typeCase.AssignEdgeCost(tSEdge, num);
					typeCase.AssignEdgeCost(((PathExistsAlgorithm)this).GetEdgeCopy(tSEdge), -num);
				}
			}
		}

		/// <summary>
		/// Simple case: path cost is summed from the stored real costs before the base call changes
		/// the residual graph. For example, edges costing 2 and 3 with amount 4 add (2+3)*4 = 20.
		/// Afterwards node potentials grow by the distances just found, and each edge value becomes
		/// cost + pot(source) - pot(target). This keeps reduced costs non-negative for the next
		/// Dijkstra-style search. General case: the path's own cost is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Augment(AbstractGraphObject nfVar, DescribedBase pathPart, int amount)
		{
			PathResult pathResult = (PathResult)pathPart;
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			int debugFlag = 0;
			PrinoVan prinoVan = typeCase.GetGraph3();
			if (typeCase.IsSimpleCase())
			{
				debugFlag = 1;
			}
			if (debugFlag != 0)
			{
				Iterator enumerator = prinoVan.edges().iterator();
				while (enumerator.hasNext())
				{
					TSEdge tSEdge = (TSEdge)enumerator.next();
					nfVar.SetEdgeValue(tSEdge, typeCase.ReadEdgeCost(tSEdge));
				}
				if (pathResult.IsFound())
				{
					Iterator enumerator2 = pathResult.GetEdges().iterator();
					int num = 0;
					while (enumerator2.hasNext())
					{
						TSEdge tSEdge2 = (TSEdge)enumerator2.next();
						num += typeCase.ReadEdgeCost(tSEdge2) * amount;
					}
					typeCase.SetTotalCost(((CostFlowNetwork)this.GetContext()).GetTotalCost() + num);
				}
			}
			// Must run after the cost sum above and before the potential update below. Both sides
			// depend on the residual state it changes.
			base.Augment(nfVar, pathResult, amount);
			if (debugFlag != 0)
			{
				NodeValueStore nodeStore = (NodeValueStore)pathResult;
				Iterator enumerator3 = prinoVan.nodes().iterator();
				while (enumerator3.hasNext())
				{
					TSNode tSNode = (TSNode)enumerator3.next();
					typeCase.AssignNodePotential(tSNode, typeCase.ReadNodePotential(tSNode) + nodeStore.GetNodeValue(tSNode));
				}
				Iterator enumerator4 = prinoVan.edges().iterator();
				while (enumerator4.hasNext())
				{
					TSEdge tSEdge3 = (TSEdge)enumerator4.next();
					typeCase.AssignEdgeCost(tSEdge3, nfVar.GetEdgeValue(tSEdge3));
					nfVar.SetEdgeValue(tSEdge3, nfVar.GetEdgeValue(tSEdge3) + typeCase.ReadNodePotential(tSEdge3.getSourceNode()) - typeCase.ReadNodePotential(tSEdge3.getTargetNode()));
				}
				if (TSSystem.isDebugLevelOn(3))
				{
					this.PrintUpdate(nodeStore, nfVar);
				}
			}
			else
			{
				int pathCost = pathResult.GetCost();
				typeCase.SetTotalCost(((CostFlowNetwork)this.GetContext()).GetTotalCost() + amount * pathCost);
			}
		}

		/// <summary>
		/// Trims the bottleneck so the flow never goes past a positive desired flow. For example,
		/// with desired 10, current 7 and bottleneck 5, the result is 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetBottleneck(DescribedBase ch)
		{
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			FlowAugmentation auxSourceCast = (FlowAugmentation)this.GetOwner();
			int result = base.GetBottleneck(ch);
			int num = auxSourceCast.GetDesiredFlow();
			int num2 = typeCase.GetFlowValue();
			if (num > 0 && num2 + result > num)
			{
				result = num - num2;
			}
			return result;
		}

		/// <summary>
		/// A desired flow of 0 means unlimited, so this never stops early; the search runs until no
		/// path is left.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool ShouldStop()
		{
			int num = 0;
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			FlowAugmentation auxSourceCast = (FlowAugmentation)this.GetOwner();
			int num2 = auxSourceCast.GetDesiredFlow();
			if (num2 > 0 && typeCase.GetFlowValue() >= num2)
			{
				num = 1;
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void CopyEdgeFlow(TSEdge tsedge, TSEdge tsedge2, bool flag)
		{
			int num = flag ? 1 : 0;
			base.CopyEdgeFlow(tsedge, tsedge2, (num != 0) ? true : false);
			if (num != 0)
			{
				CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
				typeCase.AssignEdgeFlow(tsedge2, typeCase.ReadEdgeFlow(tsedge));
			}
		}

		/// <summary>
		/// Writes the removed edge's flow back to the owner's edge through the reverse edge's
		/// capacity, then drops the reverse edge's target node from the working graph.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void OnEdgeRemoved(TSEdge tsedge)
		{
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			PrinoVan auxExternalGraphField = this.GetGraph();
			TSEdge tsEdge = typeCase.GetReverseEdge(tsedge);
			aux.SetEdgeFlow(((DisconnectedGraphData)typeCase).GetEdgeAlternate(tsedge), typeCase.GetEdgeCapacity(tsEdge));
			TSNode targetNode = tsEdge.getTargetNode();
			auxExternalGraphField.discard(targetNode);
		}

		/// <summary>
		/// Copies total cost, flow value and per-edge flow into the result, mapping each working
		/// edge to its owner edge. Working edges with no owner edge are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			FlowAugmentation auxSourceCast = (FlowAugmentation)this.GetOwner();
			FlowCostResult aux = (FlowCostResult)this.GetParentOwner();
			CostFlowNetwork typeCase = (CostFlowNetwork)this.GetContext();
			PrinoVan auxExternalGraphField = this.GetGraph();
			((GraphAlgorithmData)aux).Initialize(typeCase.GetGraph2());
			aux.SetCost(typeCase.GetTotalCost());
			aux.SetFlowValue(typeCase.GetFlowValue());
			Iterator enumerator = auxExternalGraphField.edges().iterator();
			while (enumerator.hasNext())
			{
				TSEdge tSEdge = (TSEdge)enumerator.next();
				if (((DisconnectedGraphData)typeCase).GetEdgeAlternate(tSEdge) != null)
				{
					aux.SetEdgeFlow(((DisconnectedGraphData)typeCase).GetEdgeAlternate(tSEdge), typeCase.GetEdgeCapacity(tSEdge));
				}
			}
			TSNode source = auxSourceCast.GetSourceNode();
			TSNode sink = auxSourceCast.GetSinkNode();
			// When source equals sink, no path search can carry flow, so self-loops on the source
			// are filled directly. Each round picks the cheapest loop that still has spare
			// capacity and fills it, trimmed to the rest of a positive desired flow. The loop ends
			// when nothing is left to fill or the target is reached. For example, with loops
			// costing 1 (cap 3) and 4 (cap 5) and desired 6, it pushes 3 at cost 1, then 3 at cost
			// 4, for a total cost of 15.
			if (source == sink)
			{
				int num = aux.FlowValue();
				int num2 = auxSourceCast.GetDesiredFlow();
				int num3 = 1;
				Iterator enumerator2 = source.outEdges().iterator();
				TSDList tSDList = new TSDList();
				while (enumerator2.hasNext())
				{
					TSEdge tSEdge2 = (TSEdge)enumerator2.next();
					if (tSEdge2.getTargetNode() == source)
					{
						tSDList.add(tSEdge2);
					}
				}
				while (num3 != 0 && (num2 == 0 || num < num2))
				{
					num3 = 0;
					TSEdge tSEdge3 = null;
					enumerator2 = tSDList.iterator();
					while (enumerator2.hasNext())
					{
						TSEdge tSEdge4 = (TSEdge)enumerator2.next();
						if (aux.GetEdgeFlow(tSEdge4) < auxSourceCast.GetEdgeCapacity(tSEdge4) && (tSEdge3 == null || auxSourceCast.GetEdgeValue(tSEdge4) < auxSourceCast.GetEdgeValue(tSEdge3)))
						{
							tSEdge3 = tSEdge4;
							num3 = 1;
						}
					}
					if (num3 != 0)
					{
						int num4 = auxSourceCast.GetEdgeCapacity(tSEdge3) - aux.GetEdgeFlow(tSEdge3);
						if (num2 > 0 && num4 > num2 - num)
						{
							num4 = num2 - num;
						}
						aux.SetEdgeFlow(tSEdge3, num4);
						aux.SetCost(aux.Cost() + num4 * auxSourceCast.GetEdgeValue(tSEdge3));
						aux.SetFlowValue(aux.FlowValue() + num4);
						num += num4;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override DisconnectedGraphData CreateContext()
		{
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
