/*
 * Groups the graph's nodes into clusters for a layout, keeping every node in some cluster. Each
 * node that is marked, or has more than one distinct neighbor, is gathered with its one-neighbor
 * neighbors that are neither selected nor marked. The group stays together only if its centre is
 * unselected and the group is larger than the state's level; otherwise each member becomes a
 * one-node cluster. A second pass gives each node not yet placed its own cluster.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
	public class ClusterBuilder2 : com.soldetro.common.GraphBinding
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClusterBuilder2()
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Self-loops are ignored, parallel edges to one node count once, and a node with no other
		/// neighbor also returns true because neighbor stays null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool HasSingleNeighbor(com.soldetro.graph.TSNode node)
		{
			int single = 1;
			com.soldetro.graph.TSNode neighbor = null;
			java.util.Iterator edgeIter = node.inEdges().iterator();
			com.soldetro.graph.TSEdge edge;
			while (true)
			{
				if (!edgeIter.hasNext()) break;
				edge = (com.soldetro.graph.TSEdge)edgeIter.next();
				if (edge.getSourceNode() != node)
				{
					if (neighbor == null)
						neighbor = edge.getSourceNode();
					else if (neighbor != edge.getSourceNode())
					{
						single = 0;
						break;
					}
				}
			}
			if (single != 0)
			{
				// Out-edges reuse the neighbor found among in-edges, so an in-edge from A plus an
				// out-edge to B gives false.
				edgeIter = node.outEdges().iterator();
				while (true)
				{
					if (!edgeIter.hasNext()) break;
					edge = (com.soldetro.graph.TSEdge)edgeIter.next();
					if (edge.getTargetNode() != node)
					{
						if (neighbor == null)
							neighbor = edge.getTargetNode();
						else if (neighbor != edge.getTargetNode())
						{
							single = 0;
							break;
						}
					}
				}
			}
			return single != 0;
		}

		/// <summary>
		/// Wraps each listed node in its own one-element cluster on the layout's item list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSingletonClusters(java.util.List nodes, com.soldetro.common.DefaultLayoutBase layout)
		{
			java.util.Iterator iter = nodes.iterator();
			while (true)
			{
				if (!iter.hasNext()) break;
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iter.next();
				com.soldetro.util.TSArrayList cluster = new com.soldetro.util.TSArrayList(1);
				cluster.add(node);
				layout.GetItems().add(cluster);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void BuildClusters()
		{
			com.soldetro.common.NodeStateBase state = (com.soldetro.common.NodeStateBase)GetInput();
			com.soldetro.common.DefaultLayoutBase layout = (com.soldetro.common.DefaultLayoutBase)GetOutput();
			com.soldetro.util.TSDList clusters = new com.soldetro.util.TSDList();
			layout.SetItems(clusters);
			com.soldetro.graph.PrinoVan graph = state.GetGraph();
			com.soldetro.common.NodeSet visited = new com.soldetro.common.NodeSet(graph.numberOfNodes());
			java.util.Iterator nodeIter = graph.nodes().iterator();
			com.soldetro.graph.TSNode node;
			com.soldetro.util.TSArrayList group;
			while (true)
			{
				if (!nodeIter.hasNext()) break;
				node = (com.soldetro.graph.TSNode)nodeIter.next();
				// Unmarked one-neighbor nodes are skipped; they join their neighbor's group or get
				// a cluster in the second pass.
				if (HasSingleNeighbor(node) && !state.IsMarked(node))
				{
					continue;
				}
				group = new com.soldetro.util.TSArrayList(2);
				group.add(node);
				visited.add(node);
				com.soldetro.common.NodeList neighbors = new com.soldetro.common.NodeList();
				node.findNeighbors(neighbors, null, 1L);
				java.util.Iterator neighborIter = neighbors.iterator();
				while (true)
				{
					if (!neighborIter.hasNext()) break;
					com.soldetro.graph.TSNode neighbor = (com.soldetro.graph.TSNode)neighborIter.next();
					if (HasSingleNeighbor(neighbor) && !state.IsSelected(neighbor) && !state.IsMarked(neighbor))
					{
						group.add(neighbor);
						visited.add(neighbor);
					}
				}
				// Example: hub H with leaves A, B, C gives a group of 4; at level 2 it is one
				// cluster, at level 4 it is split into four one-node clusters.
				if (!state.IsSelected(node) && group.size() > state.GetLevel())
				{
					clusters.add(group);
					continue;
				}
				AddSingletonClusters(group, layout);
			}
			// Catches nodes never added to a group, such as isolated nodes or two nodes linked
			// only to each other.
			nodeIter = graph.nodes().iterator();
			while (true)
			{
				if (!nodeIter.hasNext()) break;
				node = (com.soldetro.graph.TSNode)nodeIter.next();
				if (!visited.contains(node))
				{
					group = new com.soldetro.util.TSArrayList(1);
					group.add(node);
					visited.add(node);
					clusters.add(group);
				}
			}
			// When disabled and only one cluster resulted, that cluster is dissolved into one-node
			// clusters.
			if (!state.IsEnabled() && layout.GetItems().size() == 1)
			{
				java.util.List first = (java.util.List)clusters.get(0);
				clusters.clear();
				AddSingletonClusters(first, layout);
			}
			visited.clear();
		}
	}
}
