/*
 * Keeps search state for a node: an array holding one EdgeValueInfo per node of the owner graph,
 * and a number field reset to zero, which is added to the base description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class NodeStateSearch : ReflexiveEdgeState
	{
		internal EdgeValueInfo[] nodeStates;

		internal int number;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeStates()
		{
			number = 0;
			PrinoVan ownerGraph = GetNode().getOwnerGraph();
			int nodeCount = ownerGraph.numberOfNodes();
			// Sized from the node count at construction time, so a node added to the graph later
			// has no slot in this array.
			nodeStates = new EdgeValueInfo[nodeCount];
			int i = 0;
			while (i < nodeCount)
			{
				nodeStates[i] = new EdgeValueInfo();
				i++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeStateSearch(TSNode tsn, GraphAlgorithmData data)
			: base(tsn, data)
		{
			InitializeStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			return new System.Text.StringBuilder().Append(base.DescribeOwner()).Append(TSSystem.eol).Append("\tnumber = ").Append(number).ToString();
		}
	}
}
