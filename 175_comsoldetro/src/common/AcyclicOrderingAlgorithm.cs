/*
 * Picks a node order greedily and outputs the edges that run forward in it, so the output edges
 * contain no cycle. Execute removes one node per pass. It takes a source first, then a sink, and
 * otherwise a node from the highest nonempty bucket, where buckets group nodes by out-degree minus
 * in-degree counted only over nodes not yet removed. Edges from the input EdgeListContext (the
 * selected edges) hold a node out of the buckets while any of them still reaches it from a
 * remaining node. Initialize must run first to fill the degree maps and lists; RemoveNode then
 * keeps them current and re-enqueues each affected neighbour.
 */
using System;

namespace com.soldetro.common
{
	public class AcyclicOrderingAlgorithm : GraphOwnerBase
	{
		/// <summary>
		/// Edges taken from the input edge list; their targets are delayed as described for
		/// selectedInDegrees.
		/// </summary>
		private java.util.Set selectedEdges;

		/// <summary>
		/// In-degree per node counting only edges whose source is not yet removed; RemoveNode
		/// lowers it as neighbours leave.
		/// </summary>
		private java.util.Map inDegrees;

		/// <summary>
		/// Out-degree per node counting only edges whose target is not yet removed.
		/// </summary>
		private java.util.Map outDegrees;

		/// <summary>
		/// Per node, the number of selected edges whose source is not yet removed; a node enters a
		/// bucket only while this is zero.
		/// </summary>
		private java.util.Map selectedInDegrees;

		/// <summary>
		/// Entries are never taken back when degrees change, so a node can sit in several of these
		/// lists and buckets at once; Execute skips entries for nodes already removed.
		/// </summary>
		private EdgeList sources;

		private EdgeList sinks;

		/// <summary>
		/// buckets[bucketOffset + out - in] holds candidate nodes, so a higher index means more
		/// out-edges relative to in-edges.
		/// </summary>
		private EdgeList[] buckets;

		private int bucketOffset;

		/// <summary>
		/// Upper bound on the highest nonempty bucket: EnqueueNode raises it and Execute lowers it
		/// past empty buckets.
		/// </summary>
		private int maxBucket;

		private java.util.Set removedNodes;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AcyclicOrderingAlgorithm()
		{
			System.GC.KeepAlive(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetInDegree(com.soldetro.graph.TSNode node)
		{
			return ((java.lang.Integer)this.inDegrees.get((object)node)).intValue();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetInDegree(com.soldetro.graph.TSNode node, int degree)
		{
			this.inDegrees.put(node, new java.lang.Integer(degree));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetOutDegree(com.soldetro.graph.TSNode node)
		{
			return ((java.lang.Integer)this.outDegrees.get((object)node)).intValue();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetOutDegree(com.soldetro.graph.TSNode node, int degree)
		{
			this.outDegrees.put(node, new java.lang.Integer(degree));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int GetSelectedInDegree(com.soldetro.graph.TSNode node)
		{
			return ((java.lang.Integer)this.selectedInDegrees.get((object)node)).intValue();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetSelectedInDegree(com.soldetro.graph.TSNode node, int degree)
		{
			this.selectedInDegrees.put(node, new java.lang.Integer(degree));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void EnqueueNode(com.soldetro.graph.TSNode node)
		{
			int inDegree = this.GetInDegree(node);
			int outDegree = this.GetOutDegree(node);
			// Sources are tested before sinks, so an isolated node (both degrees zero) is queued
			// as a source.
			if (inDegree == 0)
			{
				this.sources.add(node);
			}
			else if (outDegree == 0)
			{
				this.sinks.add(node);
			}
			else if (this.GetSelectedInDegree(node) == 0)
			{
				// Example: with maxInDegree 3 and maxOutDegree 2 there are 5 buckets and the
				// offset is 3; out 2 and in 1 give bucket 4, the top one. Here in and out are both
				// at least 1, so the index stays within 1..4.
				int bucket = this.bucketOffset + outDegree - inDegree;
				this.buckets[bucket].add(node);
				if (bucket > this.maxBucket)
				{
					this.maxBucket = bucket;
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RemoveNode(com.soldetro.graph.TSNode node)
		{
			// Marking the node first makes the loops below skip its self-loops and any neighbour
			// removed earlier.
			this.removedNodes.add(node);
			java.util.Iterator iterator = node.outEdges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				com.soldetro.graph.TSNode target = edge.getTargetNode();
				if (!this.removedNodes.contains((object)target))
				{
					// The target loses one in-edge, and one selected in-edge if this edge is
					// selected. It is then re-enqueued so it can surface as a source or enter a
					// bucket.
					this.SetInDegree(target, this.GetInDegree(target) - 1);
					if (this.selectedEdges.contains((object)edge))
					{
						this.SetSelectedInDegree(target, this.GetSelectedInDegree(target) - 1);
					}
					this.EnqueueNode(target);
				}
			}
			iterator = node.inEdges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode source = ((com.soldetro.graph.TSEdge)iterator.next()).getSourceNode();
				if (!this.removedNodes.contains((object)source))
				{
					// A source whose out-degree drops to zero is re-enqueued as a sink, unless its
					// in-degree is also zero, which makes it a source.
					this.SetOutDegree(source, this.GetOutDegree(source) - 1);
					this.EnqueueNode(source);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			// Order matters: degrees count the selected edges, and filling the buckets reads all
			// three degree maps.
			this.selectedEdges = new NodeSet((java.util.Collection)((EdgeListContext)this.GetInput()).GetEdges());
			this.InitializeDegrees();
			this.InitializeBuckets();
			this.removedNodes = new NodeSet();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeDegrees()
		{
			this.inDegrees = (java.util.Map)new com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			this.outDegrees = (java.util.Map)new com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			this.selectedInDegrees = (java.util.Map)new com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				// Starts from the full graph degrees with no selected in-edges; the loop below
				// then adds one to the target's count for each selected edge.
				this.SetInDegree(node, node.inDegree());
				this.SetOutDegree(node, node.outDegree());
				this.SetSelectedInDegree(node, 0);
			}
			iterator = this.selectedEdges.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
				this.SetSelectedInDegree(edge.getTargetNode(), this.GetSelectedInDegree(edge.getTargetNode()) + 1);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeBuckets()
		{
			this.sources = new NodeList();
			this.sinks = new NodeList();
			int maxOutDegree = 0;
			int maxInDegree = 0;
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				if (node.outDegree() > maxOutDegree)
				{
					maxOutDegree = node.outDegree();
				}
				if (node.inDegree() > maxInDegree)
				{
					maxInDegree = node.inDegree();
				}
			}
			// maxOut + maxIn buckets cover every out - in that a bucketed node can have; an empty
			// graph gets zero buckets and maxBucket -1.
			this.buckets = new NodeList[maxOutDegree + maxInDegree];
			for (int bucket = 0; bucket < maxOutDegree + maxInDegree; bucket++)
			{
				this.buckets[bucket] = new NodeList();
			}
			this.bucketOffset = maxInDegree;
			this.maxBucket = maxOutDegree + maxInDegree - 1;
			iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				this.EnqueueNode((com.soldetro.graph.TSNode)iterator.next());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.graph.TSNode BestRemainingNode()
		{
			// Linear scan over the remaining nodes for the largest out - in. Ties go to the first
			// node in graph order, and null comes back only when every node is removed.
			com.soldetro.graph.TSNode best = null;
			int bestValue = 0;
			java.util.Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.graph.TSNode node = (com.soldetro.graph.TSNode)iterator.next();
				if (!this.removedNodes.contains((object)node))
				{
					int value = this.GetOutDegree(node) - this.GetInDegree(node);
					if (best == null || value > bestValue)
					{
						best = node;
						bestValue = value;
					}
				}
			}
			return best;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			this.Initialize();
			NodeList forwardEdges = new NodeList();
			// Each pass removes exactly one node, so the loop ends after numberOfNodes passes.
			while (this.removedNodes.size() < this.GetGraph().numberOfNodes())
			{
				com.soldetro.graph.TSNode node;
				bool takeOutEdges;
				// The lists can hold nodes that are already removed, so drawing repeats until a
				// remaining node comes out.
				do
				{
					if (!((java.util.List)this.sources).isEmpty())
					{
						node = (com.soldetro.graph.TSNode)this.sources.removeFirst();
						takeOutEdges = true;
					}
					else if (!((java.util.List)this.sinks).isEmpty())
					{
						node = (com.soldetro.graph.TSNode)this.sinks.removeFirst();
						takeOutEdges = false;
					}
					else
					{
						while (this.maxBucket >= 0 && ((java.util.List)this.buckets[this.maxBucket]).isEmpty())
						{
							this.maxBucket--;
						}
						if (this.maxBucket < 0)
						{
							// Every remaining node waits on a context edge, so the context edges form
							// a cycle; take the remaining node with the largest out-minus-in degree.
							node = this.BestRemainingNode();
						}
						else
						{
							node = (com.soldetro.graph.TSNode)this.buckets[this.maxBucket].removeFirst();
						}
						takeOutEdges = true;
					}
				} while (this.removedNodes.contains((object)node));
				// Removal comes first, so the edge filters below also drop self-loops and edges to
				// nodes removed earlier.
				this.RemoveNode(node);
				java.util.Iterator iterator;
				// Sources and bucket nodes take the next place at the front of the order, so their
				// out-edges to remaining nodes run forward. Sinks take the next place at the back,
				// so their in-edges from remaining nodes run forward. Edges never added here point
				// backward.
				if (takeOutEdges)
				{
					iterator = node.outEdges().iterator();
					while (iterator.hasNext())
					{
						com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
						if (!this.removedNodes.contains((object)edge.getTargetNode()))
						{
							((java.util.List)forwardEdges).add(edge);
						}
					}
				}
				else
				{
					iterator = node.inEdges().iterator();
					while (iterator.hasNext())
					{
						com.soldetro.graph.TSEdge edge = (com.soldetro.graph.TSEdge)iterator.next();
						if (!this.removedNodes.contains((object)edge.getSourceNode()))
						{
							((java.util.List)forwardEdges).add(edge);
						}
					}
				}
			}
			ListLayoutResult result = new ListLayoutResult();
			result.SetItemList(forwardEdges);
			((AlgorithmBase)this).SetOutput((GraphObjectBase)result);
		}
	}
}
