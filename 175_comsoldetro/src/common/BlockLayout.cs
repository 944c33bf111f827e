/*
 * Assigns horizontal positions to the nodes of an oriented graph by grouping nodes into blocks
 * that share one x value. Run fixes the order of the steps. NumberNodes prepares each node, and
 * BuildBlocks sweeps sorted node ports to collect nodes whose x-ranges overlap into blocks.
 * PositionBlocks picks a position for each block from its neighbours and a constraint graph, then
 * ReverseBackwardEdges reverses edges whose source now lies at a larger x than their target. The
 * blocks list and the node-to-block map are created in BuildBlocks and read by the later steps, so
 * the steps cannot be reordered.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class BlockLayout : java.lang.Object
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeStatics() { }

		/// <summary>
		/// Order in which BuildBlocks sweeps the node ports.
		/// </summary>
		private static java.util.Comparator segmentOrder;

		/// <summary>
		/// Closed blocks in the order they were closed; PositionBlocks walks it forwards for side-1
		/// blocks and backwards for side -1 blocks.
		/// </summary>
		private java.util.List blocks;

		private OrientedGraph orientedGraph;

		/// <summary>
		/// Maps each node to its closed block; nodes that are still in an open block are absent.
		/// </summary>
		private java.util.Map blockByNode;

		/// <summary>
		/// Compares node spans; sets block bounds through GetBoundsOrder and picks the candidate
		/// before a port's range in BuildBlocks.
		/// </summary>
		private static java.util.Comparator rankOrder;

		private static java.util.Comparator gapOrder;

		/// <summary>
		/// Orders the open blocks in BuildBlocks; the lookup keys used there set only minBound.
		/// </summary>
		private static java.util.Comparator nodeIndexOrder;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BlockLayout(OrientedGraph orientedGraph)
		{
			this.orientedGraph = orientedGraph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Run()
		{
			NumberNodes();
			BuildBlocks();
			PositionBlocks();
			ReverseBackwardEdges();
		}

		/// <summary>
		/// Closes a block: maps every member to it and appends it to blocks, after which
		/// BuildBlocks skips ports of its nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RegisterBlock(Block block)
		{
			java.util.Iterator iterator = block.nodes.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				blockByNode.put(iterator.next(), block);
			}
			blocks.add(block);
		}

		/// <summary>
		/// Sets node.mark from where the neighbours lie. It is 1 only when every neighbour starts
		/// right of the node's centre, and -1 otherwise, including when there are no neighbours.
		/// Example: node [0,10] has centre 5; neighbours all ending by 3 give -1, all starting at 7
		/// give 1, and [2,3] with [8,9] give -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ChooseSide(LayoutNode2 node)
		{
			double minLeft = double.PositiveInfinity;
			double maxRight = double.NegativeInfinity;
			java.util.Iterator iterator = node.adjacentNodeIterator();
			while (iterator.hasNext())
			{
				LayoutNode2 neighbor = (LayoutNode2)iterator.next();
				minLeft = java.lang.Math.min(minLeft, neighbor.minX);
				maxRight = java.lang.Math.max(maxRight, neighbor.maxX);
			}
			double center = (node.minX + node.maxX) / 2.0;
			// The infinity checks keep a node without neighbours out of both branches.
			if (maxRight != double.NegativeInfinity && maxRight < center)
			{
				node.mark = -1;
			}
			else if (minLeft != double.PositiveInfinity && minLeft > center)
			{
				node.mark = 1;
			}
			else
			{
				node.mark = -1;
			}
		}

		/// <summary>
		/// Picks a block's preferred position inside [left, right] from the neighbours of all its
		/// nodes. If they all end left of the centre, it sits just past their right edge but no
		/// further right than the centre (side -1). If they all start right of it, the mirror case
		/// applies (side 1). Otherwise it sits at the centre (side 0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ComputePreferredPosition(Block block)
		{
			double minLeft = double.PositiveInfinity;
			double maxRight = double.NegativeInfinity;
			java.util.Iterator nodeIterator = block.nodes.iterator();
			while (nodeIterator.hasNext())
			{
				LayoutNode2 node = (LayoutNode2)nodeIterator.next();
				java.util.Iterator neighborIterator = node.adjacentNodeIterator();
				while (neighborIterator.hasNext())
				{
					LayoutNode2 neighbor = (LayoutNode2)neighborIterator.next();
					minLeft = java.lang.Math.min(minLeft, neighbor.minX);
					maxRight = java.lang.Math.max(maxRight, neighbor.maxX);
				}
			}
			double center = (block.left + block.right) / 2.0;
			if (maxRight != double.NegativeInfinity && maxRight < center)
			{
				// Example: left 4, right 10, centre 7; neighbours ending at 5 give just above 5,
				// while neighbours ending at 2 are raised to 4.
				block.position = java.lang.Math.min(center, java.lang.Math.max(block.left, LayoutMath.NextUp(maxRight)));
				block.side = -1;
			}
			else if (minLeft != double.PositiveInfinity && minLeft > center)
			{
				block.position = java.lang.Math.max(center, java.lang.Math.min(block.right, LayoutMath.NextDown(minLeft)));
				block.side = 1;
			}
			else
			{
				block.position = center;
				block.side = 0;
			}
		}

		/// <summary>
		/// Calls LoadCoordinates on each node and stores its iteration index, 0, 1, 2 and so on, in
		/// node.side before BuildBlocks uses the nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NumberNodes()
		{
			int index = 0;
			java.util.Iterator iterator = orientedGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				LayoutNode2 node = (LayoutNode2)iterator.next();
				node.LoadCoordinates();
				node.side = index;
				index++;
			}
		}

		/// <summary>
		/// Sweeps ports in segmentOrder while keeping a sorted set of open blocks. Each allowed
		/// port's owner joins the overlapping open blocks, merging those that overlap each other,
		/// or starts a new block. Candidate blocks that it does not overlap are closed. Blocks
		/// still open at the end are closed too.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildBlocks()
		{
			blocks = new util.TSArrayList();
			blockByNode = new util.TSHashMap(orientedGraph.numberOfNodes());
			util.TSArrayList ports = new util.TSArrayList(orientedGraph.numberOfNodes() * 2);
			java.util.Iterator nodeIterator = orientedGraph.nodes().iterator();
			LayoutNode2 node;
			while (true)
			{
				if (!nodeIterator.hasNext())
				{
					break;
				}
				node = (LayoutNode2)nodeIterator.next();
				// A node whose payload start equals its end gets no ports, so it never enters a
				// block and PositionBlocks never moves it.
				if (node.GetPayload().ComputeStart() != node.GetPayload().ComputeEnd())
				{
					node.CreatePorts();
					ChooseSide(node);
					// A node marked 1 contributes only its high port; any other node contributes
					// both ports.
					if (1 != node.mark)
					{
						ports.add(node.lowPort);
					}
					ports.add(node.highPort);
				}
			}
			util.TSSort.sort(ports, segmentOrder);
			util.TSTreeSet openBlocks = new util.TSTreeSet(nodeIndexOrder);
			Block lowKey = new Block(this, default(LayoutNode2));
			Block highKey = new Block(this, default(LayoutNode2));
			java.util.Iterator portIterator = ports.iterator();
			while (portIterator.hasNext())
			{
				LayoutNode2.NodePort port = (LayoutNode2.NodePort)portIterator.next();
				// Skips ports whose owner already sits in a closed block.
				if (blockByNode.containsKey(port.owner))
				{
					continue;
				}
				// The key blocks carry only bounds. The candidates are the open blocks between the
				// owner's forward and backward spans, plus the last block before that range if its
				// maxBound ranks above the forward span.
				lowKey.minBound = port.owner.forwardSpan;
				highKey.minBound = port.owner.backwardSpan;
				util.TSTreeSet blocksInRange = openBlocks.subSet(lowKey, highKey);
				util.TSTreeSet blocksBefore = openBlocks.headSet(lowKey);
				util.TSArrayList candidates = new util.TSArrayList();
				if (blocksBefore.size() > 0)
				{
					Block previous = (Block)blocksBefore.last();
					if (rankOrder.compare(previous.maxBound, port.owner.forwardSpan) > 0)
					{
						candidates.add(previous);
					}
				}
				candidates.addAll(blocksInRange);
				// A port may join blocks only when its side equals the owner's mark, or when it is
				// a -1 port and the mark is 0; otherwise the port changes nothing.
				int canJoin = ((port.side != port.owner.mark && (port.side != -1 || port.owner.mark != 0)) ? 0 : 1);
				Block joined = default(Block);
				if (0 != canJoin)
				{
					for (int index = 0; index < candidates.size(); index++)
					{
						Block candidate = (Block)candidates.get(index);
						// Every candidate leaves the open set before it is merged or closed, and
						// joined is re-added only after AddNode, so no block's bounds change while
						// it is in the set.
						openBlocks.remove(candidate);
						if (candidate.OverlapsNode(port.owner))
						{
							if (null == joined)
							{
								joined = candidate;
							}
							else if (joined.OverlapsBlock(candidate))
							{
								// Merge can return candidate rather than joined, so the result is
								// reassigned.
								joined = joined.Merge(candidate);
							}
							else
							{
								RegisterBlock(candidate);
							}
						}
						else
						{
							RegisterBlock(candidate);
						}
					}
					if (null == joined)
					{
						joined = new Block(this, port.owner);
					}
					else
					{
						joined.AddNode(port.owner);
					}
					openBlocks.add(joined);
				}
			}
			java.util.Iterator remaining = openBlocks.iterator();
			while (remaining.hasNext())
			{
				Block block = (Block)remaining.next();
				RegisterBlock(block);
			}
		}

		/// <summary>
		/// Sets preferred positions, then runs a SortingTask over the blocks, weighted by their
		/// bound ranks, to get a constraint graph. Side-1 blocks are pushed past their predecessors
		/// in a forward pass. Side -1 blocks are pulled below their successors in a backward pass.
		/// Each result is clamped to the block's own range and written to its nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PositionBlocks()
		{
			java.util.Iterator blockIterator = blocks.iterator();
			while (blockIterator.hasNext())
			{
				ComputePreferredPosition((Block)blockIterator.next());
			}
			SortingTask task = new SortingTask();
			SortedPipeline pipeline = new SortedPipeline();
			pipeline.SetComparator(gapOrder);
			pipeline.SetEnabled(false);
			pipeline.SetItems(blocks);
			pipeline.SetTarget(new BoundsSelector(this));
			task.Initialize(pipeline);
			task.Execute();
			GraphHolder holder = (GraphHolder)task.GetOutput();
			CollectionGraph constraintGraph = holder.GetGraph();
			java.util.Iterator iterator = blocks.iterator();
			while (iterator.hasNext())
			{
				Block block = (Block)iterator.next();
				if (1 != block.side)
				{
					continue;
				}
				double position = block.position;
				DataNode blockNode = constraintGraph.GetNodeFor(block);
				java.util.Iterator edgeIterator = blockNode.inEdges().iterator();
				while (edgeIterator.hasNext())
				{
					graph.TSEdge edge = (graph.TSEdge)edgeIterator.next();
					DataNode sourceNode = (DataNode)edge.getSourceNode();
					Block predecessor = (Block)sourceNode.GetValue();
					// NextUp keeps the block strictly right of every predecessor. Example: a
					// preference of 4 and a predecessor at 5 give just above 5, which is then
					// capped at right.
					position = java.lang.Math.max(position, LayoutMath.NextUp(predecessor.position));
				}
				position = java.lang.Math.min(position, block.right);
				block.position = position;
			}
			// Mirror of the forward pass: each side -1 block goes just below every successor and
			// is floored at left. Side-0 blocks are skipped by both passes and stay at their
			// centre.
			java.util.ListIterator reverseIterator = blocks.listIterator(blocks.size());
			while (reverseIterator.hasPrevious())
			{
				Block block = (Block)reverseIterator.previous();
				if (-1 != block.side)
				{
					continue;
				}
				double position = block.position;
				DataNode blockNode = constraintGraph.GetNodeFor(block);
				java.util.Iterator edgeIterator = blockNode.outEdges().iterator();
				while (edgeIterator.hasNext())
				{
					graph.TSEdge edge = (graph.TSEdge)edgeIterator.next();
					DataNode targetNode = (DataNode)edge.getTargetNode();
					Block successor = (Block)targetNode.GetValue();
					position = java.lang.Math.min(position, LayoutMath.NextDown(successor.position));
				}
				position = java.lang.Math.max(position, block.left);
				block.position = position;
			}
			iterator = blocks.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Block block = (Block)iterator.next();
				block.ApplyPosition();
			}
		}

		/// <summary>
		/// An edge is reversed when its source's originX exceeds its target's, and equal positions
		/// leave it alone. All edges are scanned first and reversed afterwards, so no edge is
		/// reversed while the edge iteration is running.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReverseBackwardEdges()
		{
			util.TSArrayList backwardEdges = new util.TSArrayList();
			java.util.Iterator iterator = orientedGraph.edges().iterator();
			while (iterator.hasNext())
			{
				LayoutEdge edge = (LayoutEdge)iterator.next();
				double sourceX = edge.GetSourceLayoutNode().originX;
				double targetX = edge.GetTargetLayoutNode().originX;
				if (sourceX > targetX)
				{
					backwardEdges.add(edge);
				}
			}
			iterator = backwardEdges.iterator();
			while (iterator.hasNext())
			{
				LayoutEdge edge = (LayoutEdge)iterator.next();
				orientedGraph.ReverseEdge(edge);
			}
		}

		/// <summary>
		/// Gives Block.AddNode the same span ordering that BuildBlocks uses.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.util.Comparator GetBoundsOrder()
		{
			return rankOrder;
		}

		static BlockLayout()
		{
			segmentOrder = new SegmentOrderComparator();
			rankOrder = new RankOrderComparator();
			gapOrder = new GapComparator();
			nodeIndexOrder = new NodeIndexComparator();
		}

		/// <summary>
		/// Feeds the sorting pipeline each block's minBound rank as its weight and its maxBound
		/// rank as its penalty.
		/// </summary>
		internal sealed class BoundsSelector : java.lang.Object, IWeightProvider
		{
			internal BlockLayout owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal BoundsSelector(BlockLayout owner)
			{
				this.owner = owner;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public double GetWeight(object item)
			{
				Block block = (Block)item;
				return block.minBound.GetRank();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public double GetPenalty(object item)
			{
				Block block = (Block)item;
				return block.maxBound.GetRank();
			}
		}

		/// <summary>
		/// Nodes that share one position. left and right hold the intersection of the members'
		/// x-ranges. minBound and maxBound hold the lowest forward span and the highest backward
		/// span under rankOrder.
		/// </summary>
		internal class Block : java.lang.Object
		{
			public java.util.List nodes;

			public LayoutNode2.NodeSpan minBound;

			public LayoutNode2.NodeSpan maxBound;

			public double left;

			public double right;

			public int side;

			public double position;

			internal BlockLayout owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public Block(BlockLayout owner, LayoutNode2 node)
			{
				this.owner = owner;
				nodes = new util.TSArrayList();
				if (null != node)
				{
					nodes.add(node);
					minBound = node.forwardSpan;
					maxBound = node.backwardSpan;
					left = node.minX;
					right = node.maxX;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void ApplyPosition()
			{
				java.util.Iterator iterator = nodes.iterator();
				while (iterator.hasNext())
				{
					LayoutNode2 node = (LayoutNode2)iterator.next();
					node.originX = position;
					node.GetPayload().SetOriginalStart(position);
				}
			}

			/// <summary>
			/// Closed-interval test, so touching ends count as overlap.
			/// </summary>
			public virtual bool OverlapsBlock(Block other)
			{
				return left <= other.right && right >= other.left;
			}

			public virtual bool OverlapsNode(LayoutNode2 node)
			{
				return left <= node.maxX && right >= node.minX;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Block Merge(Block other)
			{
				Block result;
				if (nodes.size() >= other.nodes.size())
				{
					java.util.Iterator iterator = other.nodes.iterator();
					while (iterator.hasNext())
					{
						LayoutNode2 node = (LayoutNode2)iterator.next();
						AddNode(node);
					}
					result = this;
				}
				else
				{
					result = other.Merge(this);
				}
				return result;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void AddNode(LayoutNode2 node)
			{
				nodes.add(node);
				if (BlockLayout.GetBoundsOrder().compare(minBound, node.forwardSpan) > 0)
				{
					minBound = node.forwardSpan;
				}
				if (BlockLayout.GetBoundsOrder().compare(maxBound, node.backwardSpan) < 0)
				{
					maxBound = node.backwardSpan;
				}
				if (left < node.minX)
				{
					left = node.minX;
				}
				if (right > node.maxX)
				{
					right = node.maxX;
				}
			}
		}
	}
}
