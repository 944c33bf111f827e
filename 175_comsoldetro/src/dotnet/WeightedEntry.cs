/*
 * Represents one candidate path in the sorted paths iteration as a node, an accumulated path
 * length and a link to the parent entry it was expanded from. GetItems rebuilds the full edge list
 * in several steps. It collects the nodes on the parent chain up to the root node, walks tree
 * edges from the start node, crosses each collected node's sidetrack edge, and then follows tree
 * edges until a node stores none. Each entry also takes a sequence number from a counter shared by
 * all entries.
 */
namespace com.soldetro.dotnet
{
	using System.Threading;

	using com.soldetro.graph;
	using com.soldetro.service;
	using com.soldetro.util;

	using java.util;

	internal class WeightedEntry : object, IItemCollection
	{
		private TSServiceOutputData outputData;
		private TSNode node;
		private WeightedEntry parent;
		private int pathLength;
		private int count;
		private int sequence;
		/// <summary>
		/// Interlocked gives each constructor call a distinct number, even across threads.
		/// </summary>
		private static int nextSequence = 0;

		public virtual int GetPathLength()
		{
			return this.pathLength;
		}

		public virtual int GetSequence()
		{
			return this.sequence;
		}

		public virtual List GetItems()
		{
			TSArrayList sidetrackNodes = new TSArrayList();
			WeightedEntry entry = this;
			TSNode rootNode = (TSNode)this.outputData.getValue(null, @"sortedPaths:none:rootNode");
			// The root node's entry ends the walk and is not collected. Nodes gather from newest
			// to oldest and are then reversed into start-to-finish order.
			while (entry.node != rootNode)
			{
				sidetrackNodes.add(entry.node);
				entry = entry.parent;
			}
			Collections.reverse(sidetrackNodes);
			TSArrayList path = new TSArrayList();
			TSNode current = (TSNode)this.outputData.getValue(null, @"sortedPaths:none:startNode");
			Iterator iterator = sidetrackNodes.iterator();
			while (iterator.hasNext())
			{
				TSNode sidetrackNode = (TSNode)iterator.next();
				// The path follows tree edges from current until it reaches this sidetrack edge's
				// source, then crosses the edge to its target.
				TSEdge sidetrackEdge = (TSEdge)this.outputData.getValue(sidetrackNode, @"sortedPaths:node:sidetrackEdge");
				TSNode sourceNode = ((TSEdge)sidetrackEdge).getSourceNode();
				TSNode targetNode = ((TSEdge)sidetrackEdge).getTargetNode();
				while (current != sourceNode)
				{
					TSEdge treeEdge = (TSEdge)this.outputData.getValue(current, @"sortedPaths:node:treeEdge");
					path.add(treeEdge);
					// Tree edges may point either way, so the next node is whichever end is not
					// current.
					if (current == ((TSEdge)treeEdge).getSourceNode())
					{
						current = ((TSEdge)treeEdge).getTargetNode();
					}
					else
					{
						current = ((TSEdge)treeEdge).getSourceNode();
					}
				}
				path.add(sidetrackEdge);
				current = targetNode;
			}

			// After the last sidetrack edge, tree edges lead on until a node stores no tree edge.
			TSEdge nextTreeEdge = (TSEdge)this.outputData.getValue(current, @"sortedPaths:node:treeEdge");
			while (nextTreeEdge != null)
			{
				path.add(nextTreeEdge);
				if (current == ((TSEdge)nextTreeEdge).getSourceNode())
				{
					current = ((TSEdge)nextTreeEdge).getTargetNode();
				}
				else
				{
					current = ((TSEdge)nextTreeEdge).getSourceNode();
				}
				nextTreeEdge = (TSEdge)this.outputData.getValue(current, @"sortedPaths:node:treeEdge");
			}
			return path;
		}

		public WeightedEntry(TSServiceOutputData tssod, TSNode tsn, int num, WeightedEntry paths)
		{
			// The pathLength default is overwritten just below; count stays MaxValue until
			// SetCount is called.
			this.pathLength = int.MaxValue;
			this.count = int.MaxValue;
			this.outputData = tssod;
			this.node = tsn;
			this.pathLength = num;
			this.parent = paths;
			// Takes the counter's value from before the increment, so the first entry gets 0 and
			// the next gets 1.
			this.sequence = Interlocked.Increment(ref nextSequence) - 1;
		}

		public virtual int GetCount()
		{
			return this.count;
		}

		public virtual int GetSize()
		{
			// Always 0 for an entry.
			return 0;
		}

		/// <summary>
		/// Rebuilds the whole path on every call just to count its edges.
		/// </summary>
		public virtual int GetLimit()
		{
			return ((List)this.GetItems()).size();
		}

		internal virtual void SetCount(int num)
		{
			this.count = num;
		}

		public virtual TSNode GetNode()
		{
			return this.node;
		}

		public virtual WeightedEntry GetParent()
		{
			return this.parent;
		}
	}
}
