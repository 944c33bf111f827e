/*
 * Holds a fixed-size network of nodes, each with a value in Excess, and arcs created in twin pairs
 * and kept as singly linked adjacency lists. From this it derives a 0 or 1 label per node. A
 * caller sizes it in the constructor, may ClearAdjacency to reuse the arcs, loads values with
 * SetNodeValues, adds pairs with AddArcPair and then calls ExportAssignment. That call runs
 * CollectLeaves, which strips degree-1 nodes and pushes their value to the neighbor, and then
 * ClassifyNodes, which labels the nodes reachable from a positive value.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class FlowNetwork2 : java.lang.Object
	{
		internal class NetworkNode : java.lang.Object
		{
			internal NetworkArc FirstArc;

			/// <summary>
			/// Holds the arc count in CollectLeaves; ClassifyNodes reuses it as the exported label,
			/// 0 or 1.
			/// </summary>
			internal int Degree;

			internal double Excess;

			internal FlowNetwork2 Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal NetworkNode(FlowNetwork2 owner)
			{
				Owner = owner;
			}
		}

		internal class NetworkArc : java.lang.Object
		{
			internal NetworkNode Head;

			internal NetworkArc Next;

			internal NetworkArc Twin;

			/// <summary>
			/// Set on an arc whose head was already removed as a leaf, so the arc's owner skips it
			/// once it becomes a leaf itself.
			/// </summary>
			internal bool IsDone;

			/// <summary>
			/// 1 for the arc running from source to target as added and 0 for its twin;
			/// CollectLeaves may set bit 1 on a twin.
			/// </summary>
			internal byte Direction;

			internal FlowNetwork2 Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal NetworkArc(FlowNetwork2 owner)
			{
				Owner = owner;
			}
		}

		internal NetworkNode[] Nodes;

		internal NetworkArc[] Arcs;

		internal int NodeCount;

		internal int ArcCount;

		internal NetworkNode[] NodeQueue;

		/// <summary>
		/// Gives label 0 to nodes with positive Excess and to every node reached from them along
		/// arcs with a nonzero Direction; every other node gets 1. A node is pushed only while its
		/// label is nonzero and is then set to 0, so each node is pushed at most once and NodeCount
		/// slots suffice.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ClassifyNodes()
		{
			int count = 0;
			for (int i = 0; i < NodeCount; i++)
			{
				NetworkNode node = Nodes[i];
				if (node.Excess > 0.0)
				{
					NodeQueue[count++] = node;
					node.Degree = 0;
				}
				else
				{
					node.Degree = 1;
				}
			}
			while (count > 0)
			{
				NetworkNode current = NodeQueue[--count];
				for (NetworkArc arc = current.FirstArc; arc != null; arc = arc.Next)
				{
					if (arc.Direction != 0)
					{
						NetworkNode head = arc.Head;
						if (head.Degree != 0)
						{
							head.Degree = 0;
							NodeQueue[count++] = head;
						}
					}
				}
			}
		}

		/// <summary>
		/// Degree starts as the number of incident arcs, each pair counting once at each end, and a
		/// node is queued when it reaches 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void CollectLeaves()
		{
			int count = 0;
			for (int i = 0; i < NodeCount; i++)
			{
				NetworkNode node = Nodes[i];
				int degree = 0;
				for (NetworkArc arc = node.FirstArc; arc != null; arc = arc.Next)
				{
					degree++;
				}
				node.Degree = degree;
				if (degree == 1)
				{
					NodeQueue[count++] = node;
				}
			}
			while (count > 0)
			{
				NetworkNode leaf = NodeQueue[--count];
				NetworkArc arc;
				// The leaf's one live arc is the first not marked done; if none is left, the node
				// has no remaining neighbor and is skipped.
				for (arc = leaf.FirstArc; arc != null && arc.IsDone; arc = arc.Next)
				{
				}
				if (arc == null)
				{
					continue;
				}
				NetworkNode neighbor = arc.Head;
				double excess = leaf.Excess;
				// Value moves when a positive value meets a forward arc, or a zero or negative
				// value meets a reverse arc; the twin then gets Direction bit 1. Example: leaf
				// value 3 on a forward arc to a neighbor at -1 leaves 0 and 2.
				if (excess > 0.0 == (arc.Direction == 1))
				{
					NetworkArc twin = arc.Twin;
					twin.Direction = (byte)(twin.Direction | 1);
					leaf.Excess = 0.0;
					neighbor.Excess += excess;
				}
				arc.Twin.IsDone = true;
				neighbor.Degree--;
				if (neighbor.Degree == 1)
				{
					NodeQueue[count++] = neighbor;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FlowNetwork2(int nodeCount, int arcCount)
		{
			ArcCount = 0;
			NodeCount = nodeCount;
			Nodes = new NetworkNode[NodeCount];
			for (int i = 0; i < NodeCount; i++)
			{
				Nodes[i] = new NetworkNode(this);
			}
			// Two arc objects per requested arc, because each AddArcPair call consumes a pair.
			Arcs = new NetworkArc[arcCount * 2];
			for (int i = 0; i < arcCount * 2; i++)
			{
				Arcs[i] = new NetworkArc(this);
			}
			NodeQueue = new NetworkNode[NodeCount];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ClearAdjacency()
		{
			// Only the counter and list heads are reset; arc objects are reused, and Excess values
			// stay until SetNodeValues.
			ArcCount = 0;
			for (int i = 0; i < NodeCount; i++)
			{
				Nodes[i].FirstArc = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNodeValues(double[] values)
		{
			for (int i = 0; i < NodeCount; i++)
			{
				Nodes[i].Excess = values[i];
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ExportAssignment(byte[] result)
		{
			// CollectLeaves must run first, because it moves the values and sets the Direction
			// bits that ClassifyNodes reads.
			CollectLeaves();
			ClassifyNodes();
			for (int i = 0; i < NodeCount; i++)
			{
				result[i] = (byte)Nodes[i].Degree;
			}
		}

		/// <summary>
		/// Fills the next two preallocated arcs and prepends each to its tail node's list. Every
		/// arc field is rewritten, so arcs left over from before ClearAdjacency start fresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddArcPair(int source, int target)
		{
			Arcs[ArcCount].Direction = 1;
			Arcs[ArcCount + 1].Direction = 0;
			Arcs[ArcCount].Head = Nodes[target];
			Arcs[ArcCount + 1].Head = Nodes[source];
			Arcs[ArcCount].Twin = Arcs[ArcCount + 1];
			Arcs[ArcCount + 1].Twin = Arcs[ArcCount];
			Arcs[ArcCount].Next = Nodes[source].FirstArc;
			Nodes[source].FirstArc = Arcs[ArcCount];
			Arcs[ArcCount + 1].Next = Nodes[target].FirstArc;
			Nodes[target].FirstArc = Arcs[ArcCount + 1];
			Arcs[ArcCount].IsDone = false;
			Arcs[ArcCount + 1].IsDone = false;
			ArcCount += 2;
		}
	}
}
