/*
 * Decides whether an edge between two nodes would close a cycle by searching for an undirected
 * path from the target node to the source. A path that already joins them means the new edge would
 * form a cycle. GetStatus gives a nonzero code for a missing owner or parent, or for an endpoint
 * that is absent or outside the graph. Prepare clears the parent's flag, Compute runs the search
 * and stores the outcome in the context, and Finish copies that outcome to the parent.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class NewCycleDriver : EdgeNormalizer
	{
		public NewCycleDriver()
		{
		}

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
			else
			{
				// Codes: 12 for no source, 13 for a source outside the graph or not owned, 10 and
				// 7 for the same cases on the target; 0 means every check passed.
				EdgeEndpoints endpoints = (EdgeEndpoints)owner;
				if (endpoints.GetSourceNode() == null)
				{
					status = 12;
				}
				else if (endpoints.GetSourceNode().getOwnerGraph() != endpoints.GetGraph() || !endpoints.GetSourceNode().isOwned())
				{
					status = 13;
				}
				else if (endpoints.GetTargetNode() == null)
				{
					status = 10;
				}
				else if (endpoints.GetTargetNode().getOwnerGraph() != endpoints.GetGraph() || !endpoints.GetTargetNode().isOwned())
				{
					status = 7;
				}
			}
			return status;
		}

		protected internal override void Prepare()
		{
			CreatesCycleFlag result = (CreatesCycleFlag)GetParentOwner();
			result.SetCreatesCycle(false);
		}

		protected internal override void Setup()
		{
		}

		protected internal override int Compute()
		{
			PrinoVan graph = GetGraph();
			EdgeEndpoints endpoints = (EdgeEndpoints)GetOwner();
			NewCycleData data = (NewCycleData)GetContext();
			ShortestPathAlgorithm algorithm = new ShortestPathAlgorithm();
			UndirectedSearchState searchState = new UndirectedSearchState(graph);
			SearchResult searchResult = new SearchResult();
			algorithm.SetOwner(searchState);
			algorithm.SetParentOwner(searchResult);
			// The endpoints are translated through the context before the search runs.
			TSNode source = data.GetNodeReference(endpoints.GetSourceNode());
			TSNode target = data.GetNodeReference(endpoints.GetTargetNode());
			searchState.SetStartNode(target);
			searchState.SetFinishNode(source);
			int returnCode = algorithm.Run();
			searchState.Clear();
			// On a search failure the context code becomes 99 and an error is printed, yet the
			// found flag is still recorded below.
			if (returnCode != 0)
			{
				data.SetReturnCode(99);
				TSSystem.println(new java.lang.StringBuilder().append("Error. Return code is ").append(returnCode).toString(), 1);
			}
			data.SetCreatesCycle(searchResult.IsFound());
			searchResult.Clear();
			return data.GetReturnCode();
		}

		protected internal override void Finish()
		{
			CreatesCycleFlag result = (CreatesCycleFlag)GetParentOwner();
			NewCycleData data = (NewCycleData)GetContext();
			((GraphAlgorithmData)result).Initialize(data.GetGraph2());
			result.SetCreatesCycle(data.IsCreatesCycle());
		}

		protected internal override void ApplyProcessing()
		{
		}

		protected internal override void ApplyResult()
		{
		}

		internal override DisconnectedGraphData CreateContext()
		{
			return new NewCycleData();
		}
	}
}
