/*
 * Reads graph-service results and prepares graph-service runs through one shared key scheme. Each
 * result class wraps the TSServiceOutputData given to its constructor. Every getter asks that data
 * for a value using a lookup object (a node, a two-node list, or null) and a key string whose
 * middle segment is graph, node, edge or none. Each input class passes its input data, and
 * optionally a PrinoVan, to GraphServiceBase, and its Run only sets an integer operation code. The
 * key classes hold the key strings as constants, so callers can read or write the same entries.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using com.soldetro.service;
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
	[SourceFile(null)]
	public class ConnectedComponentsResult : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectedComponentsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetComponentNumber(com.soldetro.graph.TSNode tsn)
		{
			// The node itself is the lookup object, so each node has its own component number,
			// which comes back through the integer getter.
			return this.GetOutputData().getValueAsInteger(tsn, "connectedComponents:node:componentNumber");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetComponentList()
		{
			// Null is the lookup object because the list belongs to the whole result rather than
			// to one node. The raw list is cast without checking its element type.
			return (java.util.List)this.GetOutputData().getValue(null, "connectedComponents:none:componentList");
		}
	}
	[SourceFile(null)]
	public class AllPairsShortestPathsResult : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AllPairsShortestPathsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		/// <summary>
		/// Rebuilds the path backwards from stored last edges. Each lookup gives the final edge on
		/// the shortest path from tsn1 to the current end node, and the end node then moves to that
		/// edge's other end. For a path A-e1-B-e2-C with tsn1 A and tsn2 C, the lookup for (A,C)
		/// gives e2 and moves the end to B. The lookup for (A,B) then gives e1 and moves the end to
		/// A, the loop stops, and [e2, e1] is reversed to [e1, e2]. When the first lookup finds no
		/// edge, the result is an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List GetShortestPathEdges(com.soldetro.graph.TSNode tsn1, com.soldetro.graph.TSNode tsn2)
		{
			com.soldetro.util.TSArrayList path = new com.soldetro.util.TSArrayList();
			// The key is an ordered two-element list with the start node first, matching the
			// (TSNode,TSNode) segment of the key string.
			com.soldetro.util.TSArrayList key = new com.soldetro.util.TSArrayList(2);
			key.add(tsn1);
			key.add(tsn2);
			com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)this.GetOutputData().getValue(key, "allPairsShortestPaths:(TSNode,TSNode):lastEdge");
			if (edge != null)
			{
				do
				{
					path.add(edge);
					// Checks which end of the edge is the current end node, so edges are followed
					// whichever way they are stored. The walk then steps to the opposite end.
					if (tsn2 == edge.getSourceNode())
					{
						tsn2 = edge.getTargetNode();
					}
					else
					{
						tsn2 = edge.getSourceNode();
					}
					key = new com.soldetro.util.TSArrayList(2);
					key.add(tsn1);
					key.add(tsn2);
					edge = (com.soldetro.graph.TSEdge)this.GetOutputData().getValue(key, "allPairsShortestPaths:(TSNode,TSNode):lastEdge");
				}
				while (tsn1 != tsn2);
			}
			// Edges were collected from tsn2 back toward tsn1, so reversing puts them in order
			// from tsn1 to tsn2.
			java.util.Collections.reverse(path);
			return path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetTotalCost(com.soldetro.graph.TSNode tsn1, com.soldetro.graph.TSNode tsn2)
		{
			// Uses the same ordered (tsn1, tsn2) key as GetShortestPathEdges but reads the
			// totalCost entry as an integer.
			com.soldetro.util.TSArrayList key = new com.soldetro.util.TSArrayList(2);
			key.add(tsn1);
			key.add(tsn2);
			return this.GetOutputData().getValueAsInteger(key, "allPairsShortestPaths:(TSNode,TSNode):totalCost");
		}
	}
	[SourceFile(null)]
	public class TreeTestInput : GraphServiceBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeTestInput(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeTestInput(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Run's only step is setting operation code 3. The other input classes here differ
			// from this one only in this number and their names.
			this.SetOperation(3);
		}
	}
	[SourceFile(null)]
    public class TreeTestKeys : java.lang.Object
    {
        /// <summary>
        /// DirectedKey is at graph scope, while the tree and forest keys are at none scope, like
        /// the other result-wide entries read with a null lookup object.
        /// </summary>
        public const string DirectedKey = "treeTest:graph:directed";

        public const string TreeKey = "treeTest:none:tree";

        public const string ForestKey = "treeTest:none:forest";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeTestKeys()
        {
        }
    }
	[SourceFile(null)]
	public class NewCycleTestResult : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public NewCycleTestResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool WillCreateCycle()
		{
			// A result-wide flag, so it is read with a null lookup object through the boolean
			// getter.
			return this.GetOutputData().getValueAsBoolean(null, "newCycleTest:none:willCreateCycle");
		}
	}
	[SourceFile(null)]
	public class SimplePathsResult : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNumberOfPaths()
		{
			// The number of paths found. GetPathsOfLength and GetAllPaths use it to check that the
			// three stored lists line up.
			return this.GetOutputData().getValueAsInteger(null, "simplePaths:none:numberOfPaths");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool PathExists()
		{
			return this.GetOutputData().getValueAsBoolean(null, "simplePaths:none:pathExists");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public SimplePathsResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		/// <summary>
		/// Reads three parallel lists in which entry k of each list describes path k: its items,
		/// its cost and its length. If any list's size differs from GetNumberOfPaths, the method
		/// returns null, while a false PathExists gives an empty list, so callers must handle both.
		/// For lengths [2, 3, 2] and i = 2, the first and third paths are returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List GetPathsOfLength(int i)
		{
            com.soldetro.util.TSArrayList list = new com.soldetro.util.TSArrayList();
			if (this.PathExists())
			{
                java.util.List pathList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:pathList");
                java.util.List costList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:costList");
                java.util.List lengthList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:lengthList");
				int count = this.GetNumberOfPaths();
				// Equal sizes are what let the cost and length iterators call next without their
				// own hasNext checks.
				if (pathList.size() != count || costList.size() != count || lengthList.size() != count)
				{
					return null;
				}
				java.util.Iterator pathIterator = pathList.iterator();
				java.util.Iterator costIterator = costList.iterator();
				java.util.Iterator lengthIterator = lengthList.iterator();
				while (true)
				{
					if (!pathIterator.hasNext())
					{
						break;
					}
                    java.util.List path = (java.util.List)pathIterator.next();
					java.lang.Integer cost = (java.lang.Integer)costIterator.next();
					java.lang.Integer length = (java.lang.Integer)lengthIterator.next();
					// Filters on the stored length value, not on the number of elements in the path
					// list.
					if (length.intValue() == i)
					{
						// The cost goes into the count slot and the length into the size slot of
						// the PathResult.
						PathResult pathResult = new PathResult();
						pathResult.SetItems(path);
                        pathResult.SetCount(cost.intValue());
                        pathResult.SetSize(length.intValue());
						list.add(pathResult);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Uses the same three-list walk and size check as GetPathsOfLength but without the length
		/// filter, so each stored path becomes one PathResult, in stored order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List GetAllPaths()
		{
			com.soldetro.util.TSArrayList list = new com.soldetro.util.TSArrayList();
			if (this.PathExists())
			{
                java.util.List pathList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:pathList");
                java.util.List costList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:costList");
                java.util.List lengthList = (java.util.List)this.GetOutputData().getValue(null, "simplePaths:none:lengthList");
				int count = this.GetNumberOfPaths();
				if (pathList.size() != count || costList.size() != count || lengthList.size() != count)
				{
					return null;
				}
				java.util.Iterator pathIterator = pathList.iterator();
				java.util.Iterator costIterator = costList.iterator();
				java.util.Iterator lengthIterator = lengthList.iterator();
				while (true)
				{
					if (!pathIterator.hasNext())
					{
						break;
					}
                    java.util.List path = (java.util.List)pathIterator.next();
					java.lang.Integer cost = (java.lang.Integer)costIterator.next();
					java.lang.Integer length = (java.lang.Integer)lengthIterator.next();
					PathResult pathResult = new PathResult();
					pathResult.SetItems(path);
                    pathResult.SetCount(cost.intValue());
                    pathResult.SetSize(length.intValue());
					list.add(pathResult);
				}
			}
			return list;
		}
	}
	[SourceFile(null)]
    public class MinimumCostFlowKeys : java.lang.Object
    {
        /// <summary>
        /// Desired flow, source and sink are at graph scope. Costs and capacities exist for both
        /// nodes and edges, flow is per edge, and the two totals are result-wide.
        /// </summary>
        public const string DesiredFlow = "minimumCostFlow:graph:desiredFlow";

        public const string SourceNode = "minimumCostFlow:graph:sourceNode";

        public const string SinkNode = "minimumCostFlow:graph:sinkNode";

        public const string NodeCost = "minimumCostFlow:node:cost";

        public const string EdgeCost = "minimumCostFlow:edge:cost";

        public const string NodeCapacity = "minimumCostFlow:node:capacity";

        public const string EdgeCapacity = "minimumCostFlow:edge:capacity";

        public const string EdgeFlow = "minimumCostFlow:edge:flow";

        public const string TotalFlow = "minimumCostFlow:none:totalFlow";

        public const string TotalCost = "minimumCostFlow:none:totalCost";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumCostFlowKeys()
        {
        }
    }

	[SourceFile(null)]
    public class SortedPathsKeys : java.lang.Object
    {
        public const string GraphStartNode = "sortedPaths:graph:startNode";

        public const string GraphFinishNode = "sortedPaths:graph:finishNode";

        public const string NodeCost = "sortedPaths:node:cost";

        public const string EdgeCost = "sortedPaths:edge:cost";

        public const string PathExists = "sortedPaths:none:pathExists";

        public const string PathGraph = "sortedPaths:none:pathGraph";

        public const string RootNode = "sortedPaths:none:rootNode";

        public const string NodeSidetrackEdge = "sortedPaths:node:sidetrackEdge";

        /// <summary>
        /// EdgeCostValue holds the same string as EdgeCost, so both constants address one entry.
        /// </summary>
        public const string EdgeCostValue = "sortedPaths:edge:cost";

        public const string EdgeType = "sortedPaths:edge:type";

        public const string ShortestPathLength = "sortedPaths:none:shortestPathLength";

        public const string NodeTreeEdge = "sortedPaths:node:treeEdge";

        public const string NoneStartNode = "sortedPaths:none:startNode";

        public const string NoneFinishNode = "sortedPaths:none:finishNode";

        public const string NumberOfPaths = "sortedPaths:none:numberOfPaths";

        public const string Acyclic = "sortedPaths:none:acyclic";

        public const string FinishNodeCost = "sortedPaths:none:finishNodeCost";

        /// <summary>
        /// The three mode constants are plain integers 0, 1 and 2, not key strings.
        /// </summary>
        public const int ModeZero = 0;

        public const int ModeOne = 1;

        public const int ModeTwo = 2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SortedPathsKeys()
        {
        }
    }

	[SourceFile(null)]
	public class MinimumCostFlowInput : GraphServiceBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinimumCostFlowInput(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumCostFlowInput(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Same pattern as TreeTestInput, with operation code 12.
			this.SetOperation(12);
		}
	}
	[SourceFile(null)]
	public class PathInput : GraphServiceBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathInput(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public PathInput(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Same pattern, with operation code 4.
			this.SetOperation(4);
		}
	}
	[SourceFile(null)]
	public class AcyclicTestResult : ServiceResultBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public AcyclicTestResult(TSServiceOutputData tssod)
			: base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsAcyclic()
		{
			// A result-wide flag read with a null lookup object.
			return this.GetOutputData().getValueAsBoolean(null, "acyclicTest:none:acyclic");
		}
	}
	[SourceFile(null)]
    public class RootCauseKeys : java.lang.Object
    {
        public const string GraphUndirected = "rootCause:graph:undirected";

        public const string EdgeUndirected = "rootCause:edge:undirected";

        public const string GraphRange = "rootCause:graph:range";

        public const string GraphThreshold = "rootCause:graph:threshold";

        public const string GraphEffectNodeList = "rootCause:graph:effectNodeList";

        public const string NodeCost = "rootCause:node:cost";

        public const string EdgeCost = "rootCause:edge:cost";

        public const string NodeWeight = "rootCause:node:weight";

        public const string CauseNodeList = "rootCause:none:causeNodeList";

        /// <summary>
        /// ReachedNodeList is at node scope, unlike the result-wide CauseNodeList at none scope.
        /// </summary>
        public const string ReachedNodeList = "rootCause:node:reachedNodeList";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RootCauseKeys()
        {
        }
    }

	[SourceFile(null)]
    public class BreadthFirstSearchKeys : java.lang.Object
    {
        /// <summary>
        /// Direction settings are at graph and edge scope, the start node at graph scope, the order
        /// number per node, and the node list result-wide.
        /// </summary>
        public const string GraphUndirected = "breadthFirstSearch:graph:undirected";

        public const string EdgeUndirected = "breadthFirstSearch:edge:undirected";

        public const string GraphStartNode = "breadthFirstSearch:graph:startNode";

        public const string NodeOrderNumber = "breadthFirstSearch:node:orderNumber";

        public const string NodeList = "breadthFirstSearch:none:nodeList";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BreadthFirstSearchKeys()
        {
        }
    }

	[SourceFile(null)]
	public class CycleTestInput : GraphServiceBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CycleTestInput(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CycleTestInput(TSServiceInputData tssid, PrinoVan tsg)
			: base(tssid, tsg)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Same pattern, with operation code 2.
			this.SetOperation(2);
		}
	}
}
