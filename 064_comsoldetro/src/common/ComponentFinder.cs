/*
 * Labels each node of a graph with the number of its connected component, ignoring edge direction.
 * Compute reads the graph from the owner and writes into the ComponentIndex parent owner. For
 * every node not yet seen, it runs a breadth-first traversal from that node, records the reached
 * nodes as one component and tags them with a running number. Prepare resets the index so a rerun
 * starts from zero.
 */
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class ComponentFinder : GraphProcessor
	{
		#region Constructors
		
		public ComponentFinder()
		  : base()
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
		}
		
		#endregion
	
		#region Methods
		
		protected internal override int Compute()
		{
			BlankLabelGraph2 source = (BlankLabelGraph2)GetOwner();
			ComponentIndex index = (ComponentIndex)GetParentOwner();
			index.Initialize(source.GetGraph());
			BreadthFirstTraversal traversal = new BreadthFirstTraversal();
			TraversalGraph traversalGraph = new TraversalGraph(source.GetGraph());
			NodeLabelTable labels = new NodeLabelTable(source.GetGraph().numberOfNodes());
			traversal.SetOwner(traversalGraph);
			traversal.SetParentOwner(labels);
			// Undirected, so a component also takes in nodes reachable only against edge
			// direction.
			traversalGraph.SetUndirected(true);
			ObjectHashSet.InitializeClass();
			Set visited = new ObjectHashSet(source.GetGraph().numberOfNodes());
			int componentNumber = 0;
			Iterator nodeIterator = source.GetGraph().nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				if (!visited.contains(node))
				{
					// Numbers start at 1, leaving 0 (set by Prepare) for unassigned nodes; with
					// components {a,b} then {c}, a and b get 1 and c gets 2.
					componentNumber++;
					traversalGraph.SetStartNode(node);
					traversal.Run();
					List reached = labels.NodeList();
					// Components are appended in the order their first node appears in the graph's
					// node list.
					index.GetComponents().add(new TSArrayList(reached));
					Iterator reachedIterator = reached.iterator();
					while (reachedIterator.hasNext())
					{
						TSNode reachedNode = (TSNode)reachedIterator.next();
						visited.add(reachedNode);
						index.SetNodeValue(reachedNode, componentNumber);
					}
				}
			}
			traversalGraph.Clear();
			labels.Clear();
			return 0;
		}
		
		/// <summary>
		/// Nonzero codes report a missing owner or parent owner; 0 means ready to run.
		/// </summary>
		protected internal override int GetStatus()
		{
			if (GetOwner() == null)
			{
				return 1;
			}
			if (GetParentOwner() == null)
			{
				return 3;
			}
			return 0;
		}
		
		protected internal override void Prepare()
		{
			ComponentIndex index = (ComponentIndex)GetParentOwner();
			PrinoVan graph = index.GetGraph();
			index.GetComponents().clear();
			if (graph != null)
			{
				Iterator nodeIterator = graph.nodes().iterator();
				while (nodeIterator.hasNext())
				{
					index.SetNodeValue((TSNode)nodeIterator.next(), 0);
				}
			}
		}
		
		protected internal override void Finish()
		{
		}
		#endregion
	}
}
