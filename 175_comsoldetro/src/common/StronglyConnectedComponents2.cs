/*
 * Labels the strongly connected components of a directed graph given as parallel source and target
 * arrays. It writes each node's component number into the caller's componentIds and returns the
 * component count. FindComponents runs four steps in fixed order: BuildSuccessors packs edges into
 * per-node arrays, and ComputeFinishOrder runs an iterative depth-first search. BuildPredecessors
 * then reverses the edges, and AssignComponents searches the reversed graph in decreasing finish
 * order, as in Kosaraju's algorithm. Working arrays live in fields and are replaced on each call.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class StronglyConnectedComponents2 : global::java.lang.Object
	{
		private int nodeCount;

		private int[][] successors;

		private int[][] predecessors;

		private int[] componentIds;

		private int[] finishOrder;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public StronglyConnectedComponents2()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int FindComponents(int nodeCount, int edgeCount, int[] sources, int[] targets, int[] componentIds)
		{
			this.nodeCount = nodeCount;
			this.componentIds = componentIds;
			this.BuildSuccessors(edgeCount, sources, targets);
			this.ComputeFinishOrder();
			this.BuildPredecessors();
			return this.AssignComponents();
		}

		private void ComputeFinishOrder()
		{
			// parents doubles as the visited mark (-1 means unvisited, and a root is its own
			// parent) and lets the walk climb back without recursion. nextEdge remembers which
			// successor each node tries next.
			int[] parents = new int[this.nodeCount];
			int[] nextEdge = new int[this.nodeCount];
			int index = 0;
			while (true)
			{
				if (index < this.nodeCount)
				{
					parents[index] = -1;
					nextEdge[index] = 0;
					index++;
					continue;
				}
				break;
			}
			this.finishOrder = new int[this.nodeCount];
			index = this.nodeCount - 1;
			int root = 0;
			while (true)
			{
				if (root < this.nodeCount)
				{
					if (parents[root] == -1)
					{
						int node = root;
						parents[node] = node;
						int done = 0;
						while (true)
						{
							if (done != 0)
							{
								break;
							}
							if (nextEdge[node] < this.successors[node].Length)
							{
								int neighbour = this.successors[node][nextEdge[node]];
								nextEdge[node] = nextEdge[node] + 1;
								if (parents[neighbour] == -1)
								{
									parents[neighbour] = node;
									node = neighbour;
								}
							}
							else
							{
								// Nodes are written from the end backwards as they finish, so
								// finishOrder[0] is the last node to finish.
								this.finishOrder[index] = node;
								index += -1;
								if (node == root)
								{
									done = 1;
								}
								else
								{
									node = parents[node];
								}
							}
						}
					}
					root++;
					continue;
				}
				break;
			}
		}

		private void BuildSuccessors(int edgeCount, int[] sources, int[] targets)
		{
			// Two-pass counting: it counts out-edges per source, allocates exact-size arrays,
			// resets the counts and reuses them as fill cursors. Each node's successors keep their
			// input order, and duplicate edges and self-loops are kept.
			int[] counts = new int[this.nodeCount];
			int index = 0;
			while (true)
			{
				if (index >= this.nodeCount)
				{
					break;
				}
				counts[index] = 0;
				index++;
			}
			index = 0;
			while (true)
			{
				if (index >= edgeCount)
				{
					break;
				}
				int source = sources[index];
				counts[source] = counts[source] + 1;
				index++;
			}
			this.successors = new int[this.nodeCount][];
			index = 0;
			while (true)
			{
				if (index >= this.nodeCount)
				{
					break;
				}
				this.successors[index] = new int[counts[index]];
				counts[index] = 0;
				index++;
			}
			index = 0;
			while (true)
			{
				if (index >= edgeCount)
				{
					break;
				}
				int source = sources[index];
				this.successors[source][counts[source]] = targets[index];
				counts[source] = counts[source] + 1;
				index++;
			}
		}

		private int AssignComponents()
		{
			int[] parents = new int[this.nodeCount];
			int[] nextEdge = new int[this.nodeCount];
			int index = 0;
			while (true)
			{
				if (index >= this.nodeCount)
				{
					break;
				}
				parents[index] = -1;
				nextEdge[index] = 0;
				index++;
			}
			int componentCount = 0;
			int order = 0;
			while (true)
			{
				if (order >= this.nodeCount)
				{
					break;
				}
				// Roots are taken in decreasing finish time. Each search over predecessors reaches
				// only unlabelled nodes, and those form one component.
				if (parents[this.finishOrder[order]] == -1)
				{
					int node = this.finishOrder[order];
					parents[node] = node;
					int done = 0;
					while (true)
					{
						if (done == 0)
						{
							if (nextEdge[node] < this.predecessors[node].Length)
							{
								int neighbour = this.predecessors[node][nextEdge[node]];
								nextEdge[node] = nextEdge[node] + 1;
								if (parents[neighbour] == -1)
								{
									parents[neighbour] = node;
									node = neighbour;
								}
							}
							else
							{
								// A node is labelled once all its predecessors have been tried.
								// The walk then climbs to its parent until the root itself
								// finishes the component.
								this.componentIds[node] = componentCount;
								if (node == this.finishOrder[order])
								{
									done = 1;
								}
								else
								{
									node = parents[node];
								}
							}
							continue;
						}
						break;
					}
					componentCount++;
				}
				order++;
			}
			return componentCount;
		}

		private void BuildPredecessors()
		{
			// Uses the same counting scheme as BuildSuccessors but reads the successor arrays, so
			// each node's predecessors appear in increasing source order.
			int[] counts = new int[this.nodeCount];
			int node = 0;
			while (true)
			{
				if (node >= this.nodeCount)
				{
					break;
				}
				counts[node] = 0;
				node++;
			}
			node = 0;
			while (true)
			{
				if (node >= this.nodeCount)
				{
					break;
				}
				int edge = 0;
				while (true)
				{
					if (edge >= this.successors[node].Length)
					{
						break;
					}
					int target = this.successors[node][edge];
					counts[target] = counts[target] + 1;
					edge++;
				}
				node++;
			}
			this.predecessors = new int[this.nodeCount][];
			node = 0;
			while (true)
			{
				if (node >= this.nodeCount)
				{
					break;
				}
				this.predecessors[node] = new int[counts[node]];
				counts[node] = 0;
				node++;
			}
			node = 0;
			while (true)
			{
				if (node >= this.nodeCount)
				{
					break;
				}
				int edge = 0;
				while (true)
				{
					if (edge >= this.successors[node].Length)
					{
						break;
					}
					int target = this.successors[node][edge];
					this.predecessors[target][counts[target]] = node;
					counts[target] = counts[target] + 1;
					edge++;
				}
				node++;
			}
		}
	}
}
