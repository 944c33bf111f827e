/*
 * Finds least-cost paths from a start node with a Dijkstra-style search whose cost adds edge
 * weights plus the weight of each node passed through. GetStatus validates the settings owner and
 * Prepare resets the result. Begin allocates the working maps and queue, Setup copies the settings
 * into them, Compute settles nodes in queue order, and Finish writes the path and distances into
 * the result. Cleanup empties the maps. Begin must run before Setup, because Setup writes into
 * maps that Begin creates.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.licensing;

namespace com.soldetro.common
{
	using Iterator = java.util.Iterator;
	internal class ShortestPathAlgorithm2:GraphProcessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDistance(ShortestPathAlgorithm2 algorithm, TSNode node)
		{
			return algorithm.LookupDistance(node);
		}

		private TSNode startNode;
		private TSNode finishNode;
		private bool reversed = false;
		private bool directed = true;
		/// <summary>
		/// Upper bound on accepted distances; Setup turns the settings' -1 into int.MaxValue,
		/// meaning no limit.
		/// </summary>
		private int maxDistance;
		private java.util.Map weights;
		private java.util.Map distances;
		private java.util.Map predecessors;
		private TSTreeSet queue;
		/// <summary>
		/// Edges whose settings flag is true. RelaxNeighbors follows these in both directions,
		/// whatever the directed and reversed switches say.
		/// </summary>
		private java.util.Set flaggedEdges;
		private bool visitAllNodes;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShortestPathAlgorithm2()
		{

			maxDistance = int.MaxValue;
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetEdgeWeight(TSEdge edge)
		{
			java.lang.Integer weight = (java.lang.Integer) weights.get(edge);
			if (weight != null)
			{
				return weight.intValue();
			}
			// An edge with no stored weight costs 1, so when Setup loads no weights the search
			// counts hops.
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetWeight(PrinoVanObject graphObject, int weight)
		{
			weights.put(graphObject, new java.lang.Integer(weight));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RelaxNeighbors(TSNode node)
		{
			// A node's own weight is charged when leaving it, except at the start node. For
			// example, S->A cost 2, A weight 3 and A->B cost 1 give A distance 2 and B distance 6.
			int distance = LookupDistance(node);
			if ((object)node != (object)startNode)
			{
				distance += GetNodeWeight(node);
			}
			Iterator edgeIterator = node.outEdges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge) edgeIterator.next();
				// Out-edges are followed forward unless the search is reversed on a directed
				// graph; flagged edges are followed in every case.
				if (!reversed || !directed || flaggedEdges.contains(edge))
				{
					Relax(edge.getTargetNode(), edge, distance + GetEdgeWeight(edge));
				}
			}
			edgeIterator = node.inEdges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge) edgeIterator.next();
				// In-edges are walked backwards only when the search is reversed or undirected, or
				// the edge is flagged.
				if (reversed || !directed || flaggedEdges.contains(edge))
				{
					Relax(edge.getSourceNode(), edge, distance + GetEdgeWeight(edge));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetDistance(TSNode node, int distance)
		{
			distances.put(node, new java.lang.Integer(distance));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPredecessor(TSNode node, TSEdge edge)
		{
			predecessors.put(node, edge);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Relax(TSNode node, TSEdge edge, int distance)
		{
			// Only a strictly shorter distance within maxDistance is accepted, so a tie keeps the
			// first predecessor found. The node leaves the sorted queue before its distance
			// changes and is re-added afterwards, so its place in the queue is current.
			if (distance <= maxDistance && distance < LookupDistance(node))
			{
				queue.remove(node);
				SetDistance(node, distance);
				SetPredecessor(node, edge);
				queue.add(node);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetNodeWeight(TSNode node)
		{
			java.lang.Integer weight = (java.lang.Integer) weights.get(node);
			if (weight != null)
			{
				return weight.intValue();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int LookupDistance(TSNode node)
		{
			java.lang.Integer distance = (java.lang.Integer) distances.get(node);
			if (distance != null)
			{
				return distance.intValue();
			}
			return int.MaxValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSEdge GetPredecessor(TSNode node)
		{
			return (TSEdge) predecessors.get(node);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int status = 0;
			// The checks run in order and the first failure sets the code. The edge scan stops at
			// the first negative cost, and nodes are scanned only when every edge passed.
			if (GetOwner() == null)
			{
				status = 1;
			}
			else if (GetParentOwner() == null)
			{
				status = 3;
			}
			else
			{
				PointToPointSettings settings = (PointToPointSettings) GetOwner();
				if (settings.GetStartNode() == null)
				{
					status = 8;
				}
				else if ((object)settings.GetStartNode().getOwnerGraph() != (object)settings.GetGraph() || !settings.GetStartNode().isOwned())
				{
					status = 5;
				}
				else if (settings.GetLevel() < 0 && settings.GetLevel() != (-1))
				{
					// Reached for any negative level other than -1, which Setup treats as no
					// limit.
					status = 11;
				}
				else
				{
					Iterator iterator = settings.GetGraph().edges().iterator();
					while (iterator.hasNext() && status == 0)
					{
						TSEdge edge = (TSEdge) iterator.next();
						if (settings.GetEdgeValue(edge) < 0)
						{
							status = 17;
						}
					}
					iterator = settings.GetGraph().nodes().iterator();
					while (iterator.hasNext() && status == 0)
					{
						TSNode node = (TSNode) iterator.next();
						if (settings.GetNodeValue(node) < 0)
						{
							status = 17;
						}
					}
				}
			}
			return status;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			PointToPointSettings settings = (PointToPointSettings) GetOwner();
			NodeValueStore result = (NodeValueStore) GetParentOwner();
			result.GetNodes().clear();
			result.GetEdges().clear();
			result.SetCost(int.MaxValue);
			result.SetFound(false);
			// Every node starts at int.MaxValue, so a node the search never settles keeps that
			// value after Finish.
			Iterator iterator = settings.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				result.SetNodeValue((TSNode) iterator.next(), int.MaxValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
			base.Begin();
			weights = new TSHashMap();
			distances = new TSHashMap();
			predecessors = new TSHashMap();
			flaggedEdges = new ObjectHashSet();
			queue = new TSTreeSet(new NodeComparer(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Cleanup()
		{
			base.Cleanup();
			weights.clear();
			distances.clear();
			predecessors.clear();
			flaggedEdges.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Setup()
		{
			PointToPointSettings settings = (PointToPointSettings) GetOwner();
			startNode = settings.GetStartNode();
			finishNode = settings.GetFinishNode();
			reversed = settings.IsReversed();
			directed = (!(settings.IsUndirected()))?true:false;
			maxDistance = settings.GetLevel();
			visitAllNodes = settings.IsEnabled();
			Iterator iterator;
			// Weights are loaded only when a finish node or a level is set. Otherwise the defaults
			// of 1 per edge and 0 per node apply.
			if (finishNode != null || maxDistance != (-1))
			{
				iterator = settings.GetGraph().nodes().iterator();
				while (iterator.hasNext())
				{
					TSNode node = (TSNode) iterator.next();
					SetWeight(node, settings.GetNodeValue(node));
				}
			}
			iterator = settings.GetGraph().edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge) iterator.next();
				if (settings.GetEdgeFlag(edge))
				{
					flaggedEdges.add(edge);
				}
				if (finishNode != null || maxDistance != (-1))
				{
					SetWeight(edge, settings.GetEdgeValue(edge));
				}
			}
			// This must come after the two weight checks above, which test for -1 before it is
			// replaced.
			if (maxDistance == (-1))
			{
				maxDistance = int.MaxValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			NodeValueStore result = (NodeValueStore) GetParentOwner();
			SetDistance(startNode, 0);
			queue.add(startNode);
			bool finished = false;
			java.util.List visitedNodes = result.GetNodes();
			// Each pass settles the first queue node. The loop ends when the queue empties or,
			// unless visitAllNodes is set, once the finish node is taken; that node is still
			// recorded and relaxed. With no finish node, the loop settles every node reachable
			// within maxDistance.
			while (!queue.isEmpty() && !finished)
			{
				TSNode node = (TSNode) queue.first();
				if ((object)node == (object)finishNode && !visitAllNodes)
				{
					finished = true;
				}
				queue.remove(node);
				visitedNodes.add(node);
				RelaxNeighbors(node);
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			NodeValueStore result = (NodeValueStore) GetParentOwner();
			if (finishNode != null)
			{
				// An unreached finish node leaves the cost at int.MaxValue and found false.
				int cost = LookupDistance(finishNode);
				result.SetCost(cost);
				if (cost < int.MaxValue)
				{
					result.SetFound(true);
					TSDList pathEdges = (TSDList) result.GetEdges();
					TSNode node = finishNode;
					// Walks predecessor edges back from the finish node, inserting each at index 0
					// so the edge list runs from start to finish.
					while ((object)node != (object)startNode)
					{
						TSEdge edge = GetPredecessor(node);
						pathEdges.add(0, edge);
						node = edge.getOtherNode(node);
					}
				}
				else
				{
					result.SetFound(false);
				}
			}
			// Only settled nodes get their final distance written here.
			Iterator iterator = result.GetNodes().iterator();
			while (iterator.hasNext())
			{
				TSNode node = (TSNode) iterator.next();
				result.SetNodeValue(node, LookupDistance(node));
			}
		}
	}
}
