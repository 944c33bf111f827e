/*
 * Labels connected components by breadth-first search over the adjacency lists built by
 * AdjacencyBuilder. Each node's component number goes into componentOf, and the method returns the
 * number of components.
 */
using System;

namespace com.soldetro.common
{
	public class ComponentLabeler : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int LabelComponents(int nodeCount, int edgeCount, int[] sources, int[] targets, int[] componentOf)
		{
			int[][] adjacency = new int[nodeCount][];
			AdjacencyBuilder.BuildAdjacency(nodeCount, edgeCount, sources, targets, adjacency);
			int[] queue = new int[nodeCount];
			for (int node = 0; node < nodeCount; node++)
			{
				// -1 marks a node not yet visited. Labels count up from 0 in order of each
				// component's lowest node index.
				componentOf[node] = -1;
			}
			int componentCount = 0;
			for (int start = 0; start < nodeCount; start++)
			{
				if (componentOf[start] == -1)
				{
					// The queue array is reused for each component from index 0. head and tail
					// index into it, and it cannot overflow because a node is labelled before it
					// is enqueued, so each node is enqueued once.
					int head = 0;
					int tail = 0;
					queue[0] = start;
					componentOf[start] = componentCount;
					while (head <= tail)
					{
						int current = queue[head];
						head++;
						for (int neighborIndex = 0; neighborIndex < adjacency[current].Length; neighborIndex++)
						{
							int neighbor = adjacency[current][neighborIndex];
							if (componentOf[neighbor] == -1)
							{
								componentOf[neighbor] = componentCount;
								tail++;
								queue[tail] = neighbor;
							}
						}
					}
					componentCount++;
				}
			}
			return componentCount;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ComponentLabeler()
		{
		}
	}
}
