/*
 * Gives each node of a drawing graph a horizontal centre, then mirrors the result when it reads
 * right to left. Execute loads the graph from the input options into the graph field, which
 * PlaceNodes, the tree helpers and the mirror read, so LoadGraph must come first. A connected
 * graph with one edge fewer than nodes is placed along a path from the deepest ends of two
 * branches of a centre found by peeling leaves; that path's edges are removed and an ordering run
 * sets X. Any other graph is placed by repeated breadth-first runs from its most populated level.
 * IsLeftToRightOrder then votes on left/right relations in the input node list, and
 * MirrorHorizontally negates every X when disagreements outnumber agreements.
 */
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace com
{
	namespace soldetro
	{
		namespace common
		{
			/// <summary>
			/// A layout step whose Execute sets each node's local centre X; between its private
			/// methods it shares state only through the graph field.
			/// </summary>
			public class TreeCenterer : LayoutStepBase
			{
				/// <summary>
				/// Set by LoadGraph from the input options and null until then, so placement and
				/// mirroring depend on LoadGraph having run.
				/// </summary>
				private com.soldetro.drawing.TSDGraph graph;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TreeCenterer(){ }

				/// <summary>
				/// Places every node of drawingGraph by breadth-first runs started on the level
				/// holding the most nodes, then writes each node's stored traversal value as its X.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void CenterByLevelTraversal(com.soldetro.drawing.TSDGraph drawingGraph)
				{
					// Levels are node tops truncated to int; maxLevel starts at 0, so it never
					// goes below 0.
					int maxLevel = 0;
					java.util.Iterator iterator = drawingGraph.nodes().iterator();
					com.soldetro.drawing.TSDNode node;
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						node = (com.soldetro.drawing.TSDNode)iterator.next();
						// d2i converts with Java cast rules, truncating toward zero: a top of 3.7
						// gives level 3.
						maxLevel = ByteCodeHelper.d2i(java.lang.Math.max((double)maxLevel, node.getLocalTop()));
					}
					// One counter for each level from 0 to maxLevel.
					int[] levelCounts = new int[maxLevel + 1];
					int i = 0;
					while (true)
					{
						if (i > maxLevel)
						{
							break;
						}
						levelCounts[i] = 0;
						i++;
					}
					java.util.Iterator countIterator = drawingGraph.nodes().iterator();
					com.soldetro.drawing.TSDNode countedNode;
					int level;
					while (true)
					{
						if (!countIterator.hasNext())
						{
							break;
						}
						countedNode = (com.soldetro.drawing.TSDNode)countIterator.next();
						// Uses the same truncation as the maximum above, so each node's count
						// lands in its own slot.
						level = ByteCodeHelper.d2i(countedNode.getLocalTop());
						levelCounts[level] = levelCounts[level] + 1;
					}
					i = 0;
					// The strict comparison keeps the first level with the highest count: counts
					// {2, 3, 3} select level 1.
					int busiestLevel = 0;
					int j = 0;
					while (true)
					{
						if (j > maxLevel)
						{
							break;
						}
						if (i < levelCounts[j])
						{
							i = levelCounts[j];
							busiestLevel = j;
						}
						j++;
					}
					// Matching uses the untruncated top, so only nodes whose top is exactly the
					// whole number busiestLevel are gathered.
					java.util.List levelNodes = new NodeList();
					java.util.Iterator levelIterator = drawingGraph.nodes().iterator();
					while (true)
					{
						if (!levelIterator.hasNext())
						{
							break;
						}
						com.soldetro.drawing.TSDNode levelNode = (com.soldetro.drawing.TSDNode)levelIterator.next();
						if (levelNode.getLocalTop() == (double)busiestLevel)
						{
							levelNodes.add(levelNode);
						}
					}
					// The first start is the gathered node of lowest degree, the earliest winning
					// ties; with no gathered nodes it stays null.
					com.soldetro.drawing.TSDNode start = null;
					int minDegree = 2147483647;
					for (int k = 0; k < levelNodes.size(); k++)
					{
						com.soldetro.drawing.TSDNode candidate = (com.soldetro.drawing.TSDNode)levelNodes.get(k);
						int degree = candidate.degree();
						if (minDegree > degree)
						{
							minDegree = degree;
							start = candidate;
						}
					}
					// The visitor walks drawingGraph without edge direction, and the traversal
					// writes its per-node result into positions, sized to the node count.
					BreadthFirstTraversal traversal = new BreadthFirstTraversal();
					TraversalGraph visitor = new TraversalGraph(drawingGraph);
					NodeLabelTable positions = new NodeLabelTable(drawingGraph.numberOfNodes());
					visitor.SetUndirected(true);
					traversal.SetOwner(visitor);
					traversal.SetParentOwner(positions);
					// Runs repeat while run is below log2 of the node count: 8 nodes give 3 runs,
					// 5 nodes (log2 about 2.32) also 3, and a single node none, so positions is
					// then read with no run done.
					int run = 0;
					while (true)
					{
						if (!((double)run >= java.lang.Math.log((double)drawingGraph.numberOfNodes()) / java.lang.Math.log(2.0)))
						{
							visitor.SetStartNode(start);
							traversal.Run();
							// The next start is the gathered node with the largest stored value,
							// the first one on ties; a value must exceed 0 to be chosen, so if
							// none does start becomes null.
							int maxPosition = 0;
							start = null;
							for (int k = 0; k < levelNodes.size(); k++)
							{
								com.soldetro.drawing.TSDNode current = (com.soldetro.drawing.TSDNode)levelNodes.get(k);
								if (maxPosition < positions.GetNodeIndex(current))
								{
									maxPosition = positions.GetNodeIndex(current);
									start = current;
								}
							}
							run++;
						}
						else
						{
							// After the last run, each node's X becomes its value in positions
							// from that run.
							java.util.Iterator placeIterator = drawingGraph.nodes().iterator();
							while (placeIterator.hasNext())
							{
								com.soldetro.drawing.TSDNode current = (com.soldetro.drawing.TSDNode)placeIterator.next();
								current.setLocalCenterX(positions.GetNodeIndex(current));
							}
							break;
						}
					}
				}

				/// <summary>
				/// The step input is cast to DefaultLayoutOptions, and its Graph becomes the graph
				/// every later step works on.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void LoadGraph()
				{
					DefaultLayoutOptions options = (DefaultLayoutOptions)GetInput();
					this.graph = options.Graph();
				}

				/// <summary>
				/// Chooses between path-based and level-based placement; either branch writes an X
				/// for every node of the graph.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void PlaceNodes()
				{
					// A connected graph with exactly one edge fewer than nodes is a tree; an empty
					// graph fails the edge test (0 against -1) and goes to CenterByLevelTraversal.
					if ((double)this.graph.numberOfEdges() == (double)this.graph.numberOfNodes() - 1.0 && this.IsGraphConnected())
					{
						// Each pair holds a path node and the edge that reached it from the centre
						// side; only the centre's entry has a null edge.
						java.util.List path = this.FindLongestPath();
						java.util.List pathNodes = new NodeList();
						java.util.Iterator iterator = path.iterator();
						while (true)
						{
							if (!iterator.hasNext())
							{
								break;
							}
							com.soldetro.util.TSPair step = (com.soldetro.util.TSPair)iterator.next();
							com.soldetro.drawing.TSDNode pathNode = (com.soldetro.drawing.TSDNode)step.getFirstObject();
							com.soldetro.drawing.TSDEdge pathEdge = (com.soldetro.drawing.TSDEdge)step.getSecondObject();
							// Removing the path's edges means this.graph, including the edge count
							// passed to NodeOffsetMap below, no longer holds them during the
							// ordering run.
							if (pathEdge != null)
							{
								this.graph.remove(pathEdge);
							}
							pathNodes.add(pathNode);
						}
						// The visitor reads the graph undirected with the path nodes in order, the
						// runner feeds it into offsets, and each node's X is then its value in
						// offsets.
						ChainRunner runner = new ChainRunner();
						OrderingVisitor visitor = new OrderingVisitor(this.graph);
						NodeOffsetMap offsets = new NodeOffsetMap(this.graph.numberOfNodes(), this.graph.numberOfEdges());
						visitor.SetUndirected(true);
						visitor.SetPath(pathNodes);
						runner.SetSource(visitor);
						runner.SetSink(offsets);
						runner.Run();

						java.util.Iterator placeIterator = this.graph.nodes().iterator();

						while (true)
						{
							if (!placeIterator.hasNext())
							{
								break;
							}
							com.soldetro.drawing.TSDNode placed = (com.soldetro.drawing.TSDNode)placeIterator.next();
							placed.setLocalCenterX(offsets.GetNodeIndex(placed));
						}
					}
					else
					{
						this.CenterByLevelTraversal(this.graph);
					}
				}

				/// <summary>
				/// Breadth-first search from the first node over adjacent nodes; an array as large
				/// as the node list can serve as the queue because seen admits each node only once.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private bool IsGraphConnected()
				{
					java.util.List list = this.graph.nodes();
					// A graph with no nodes counts as connected.
					if (list.size() == 0)
					{
						return true;
					}
					com.soldetro.util.TSHashMap seen = new com.soldetro.util.TSHashMap(list.size());
					com.soldetro.drawing.TSDNode[] queue = new com.soldetro.drawing.TSDNode[list.size()];
					queue[0] = (com.soldetro.drawing.TSDNode)list.get(0);
					seen.put(queue[0], queue[0]);
					int head = 0;
					int tail = 1;
					while (head < tail)
					{
						com.soldetro.drawing.TSDNode current = queue[head];
						head++;
						java.util.Iterator iterator = current.adjacentNodeIterator();
						while (iterator.hasNext())
						{
							com.soldetro.drawing.TSDNode next = (com.soldetro.drawing.TSDNode)iterator.next();
							if (seen.get(next) == null)
							{
								seen.put(next, next);
								queue[tail] = next;
								tail++;
							}
						}
					}
					// tail counts the nodes reached, so 5 nodes with only 4 reached gives false.
					return tail == list.size();
				}

				/// <summary>
				/// Finds a centre of the tree by peeling leaves, searches down each branch of that
				/// centre, keeps the two deepest branch ends, and returns the nodes from one end
				/// through the centre to the other, each paired with the edge that reached it.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private java.util.List FindLongestPath()
				{
					int nodeCount = this.graph.numberOfNodes();
					java.util.List nodes = this.graph.nodes();
					// remainingDegree starts at each node's degree and drops by one each time a
					// neighbour is peeled.
					com.soldetro.util.TSHashMap remainingDegree = new com.soldetro.util.TSHashMap(nodes.size());
					java.util.Iterator iterator = nodes.iterator();
					com.soldetro.drawing.TSDNode node;
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						node = (com.soldetro.drawing.TSDNode)iterator.next();
						remainingDegree.put(node, new java.lang.Integer(node.degree()));
					}
					com.soldetro.drawing.TSDNode[] queue = new com.soldetro.drawing.TSDNode[nodeCount];
					int i = 0;
					int count = 0;
					java.util.Iterator leafIterator = nodes.iterator();
					com.soldetro.drawing.TSDNode candidate;
					while (true)
					{
						if (!leafIterator.hasNext())
						{
							break;
						}
						candidate = (com.soldetro.drawing.TSDNode)leafIterator.next();
						// Only degree-1 nodes seed the peel; a lone node has degree 0, so nothing
						// is queued and the first node of the nodes is used as the centre.
						if (((java.lang.Integer)remainingDegree.get(candidate)).intValue() == 1)
						{
							queue[count] = candidate;
							count++;
						}
					}
					com.soldetro.drawing.TSDNode current;
					while (true)
					{
						if (i >= count)
						{
							break;
						}
						current = queue[i];
						i++;
						java.util.Iterator neighbourIterator = current.adjacentNodeIterator();
						while (true)
						{
							if (!neighbourIterator.hasNext())
							{
								break;
							}
							node = (com.soldetro.drawing.TSDNode)neighbourIterator.next();
							int degree = ((java.lang.Integer)remainingDegree.get(node)).intValue() - 1;
							remainingDegree.put(node, new java.lang.Integer(degree));
							// A neighbour joins the queue exactly when its remaining degree drops
							// to 1, so each node is queued at most once and the queue of size nodeCount
							// never overflows in a tree.
							if (degree == 1)
							{
								queue[count] = node;
								count++;
							}
						}
					}
					com.soldetro.drawing.TSDNode root;
					// The last node the peel queues is the centre: in a-b-c, a and c are queued
					// first, b drops to 1 and is queued last, so b becomes root; in a two-node
					// tree both are queued and the second becomes root.
					if (count > 0)
					{
						root = queue[count - 1];
					}
					else
					{
						root = (com.soldetro.drawing.TSDNode)nodes.get(0);
					}
					// parents marks visited nodes, the root being its own parent; depths counts
					// edges from the root; reachingEdges gives each non-root node the edge from
					// its parent, and the root never gets one.
					com.soldetro.util.TSHashMap parents = new com.soldetro.util.TSHashMap(this.graph.numberOfNodes() + 1);
					com.soldetro.util.TSHashMap depths = new com.soldetro.util.TSHashMap(this.graph.numberOfNodes() + 1);
					parents.put(root, root);
					depths.put(root, new java.lang.Integer(0));
					com.soldetro.drawing.TSDNode firstEnd = null;
					com.soldetro.drawing.TSDNode secondEnd = null;
					com.soldetro.util.TSHashMap reachingEdges = new com.soldetro.util.TSHashMap(this.graph.numberOfEdges() + 1);
					// Each edge of the root opens one branch; the far endpoint is taken whichever
					// way the edge points.
					java.util.Iterator rootEdgeIterator = root.outAndInEdgeIterator();
					int num4;
					while (true)
					{
						if (!rootEdgeIterator.hasNext())
						{
							break;
						}
						com.soldetro.drawing.TSDEdge rootEdge = (com.soldetro.drawing.TSDEdge)rootEdgeIterator.next();
						node = (com.soldetro.drawing.TSDNode)rootEdge.getSourceNode();
						if (node == root)
						{
							node = (com.soldetro.drawing.TSDNode)rootEdge.getTargetNode();
						}
						// Slot 0 of the peel queue is reused as the queue for a search confined to
						// one branch: the root is already marked in parents, so the search
						// cannot cross back into other branches.
						queue[0] = node;
						reachingEdges.put(node, rootEdge);
						parents.put(node, root);
						depths.put(node, new java.lang.Integer(1));
						i = 0;
						count = 1;
						while (true)
						{
							if (i >= count)
							{
								break;
							}
							current = queue[i];
							i++;
							java.util.Iterator edgeIterator = current.outAndInEdgeIterator();
							while (true)
							{
								if (!edgeIterator.hasNext())
								{
									break;
								}
								com.soldetro.drawing.TSDEdge edge = (com.soldetro.drawing.TSDEdge)edgeIterator.next();
								com.soldetro.drawing.TSDNode neighbour = (com.soldetro.drawing.TSDNode)edge.getSourceNode();
								if (neighbour == current)
								{
									neighbour = (com.soldetro.drawing.TSDNode)edge.getTargetNode();
								}
								if (parents.get(neighbour) == null)
								{
									queue[count] = neighbour;
									count++;
									reachingEdges.put(neighbour, edge);
									parents.put(neighbour, current);
									depths.put(neighbour, new java.lang.Integer(((java.lang.Integer)depths.get(current)).intValue() + 1));
								}
							}
						}
						// Breadth-first order queues nodes by rising depth, so the last node
						// queued is a deepest one in this branch.
						current = queue[count - 1];
						num4 = ((java.lang.Integer)depths.get(current)).intValue();
						// The first two branches fill firstEnd and secondEnd; later branches
						// replace the shallower end only when strictly deeper, and with equal
						// depths secondEnd is the one tested. With ends at depths 2 and 4, a
						// branch of depth 3 replaces the depth-2 end.
						if (firstEnd == null)
						{
							firstEnd = current;
						}
						else
						{
							if (secondEnd == null)
							{
								secondEnd = current;
							}
							else
							{
								int firstDepth = ((java.lang.Integer)depths.get(firstEnd)).intValue();
								int secondDepth = ((java.lang.Integer)depths.get(secondEnd)).intValue();
								if (firstDepth < secondDepth)
								{
									if (firstDepth < num4)
									{
										firstEnd = current;
									}
								}
								else
								{
									if (secondDepth < num4)
									{
										secondEnd = current;
									}
								}
							}
						}
					}
					// A missing end counts as length 0, so a lone node yields a one-entry path
					// holding the root and a null edge.
					com.soldetro.drawing.TSDNode[] pathNodes = new com.soldetro.drawing.TSDNode[nodeCount];
					int firstLength;
					if (firstEnd != null)
					{
						firstLength = ((java.lang.Integer)depths.get(firstEnd)).intValue();
					}
					else
					{
						firstLength = 0;
					}
					current = firstEnd;
					// The first end's parent chain fills slots 0 to firstLength-1 from end towards root,
					// and the root lands at slot firstLength.
					for (i = 0; i < firstLength; i++)
					{
						pathNodes[i] = current;
						current = (com.soldetro.drawing.TSDNode)parents.get(current);
					}
					pathNodes[i] = root;
					int secondLength;
					if (secondEnd != null)
					{
						secondLength = ((java.lang.Integer)depths.get(secondEnd)).intValue();
					}
					else
					{
						secondLength = 0;
					}
					current = secondEnd;
					count = 0;
					while (true)
					{
						if (count >= secondLength)
						{
							break;
						}
						// The second end's chain is written backwards from slot firstLength+secondLength, so the
						// queue reads end, root, other end. For depths 2 and 3 the path has 6
						// slots, 0 to 5.
						pathNodes[i + secondLength - count] = current;
						current = (com.soldetro.drawing.TSDNode)parents.get(current);
						count++;
					}
					// Entries 0 to firstLength+secondLength are each paired with their reaching
					// edge, null only for the root.
					java.util.List path = new NodeList();
					num4 = 0;
					while (true)
					{
						if (num4 > firstLength + secondLength)
						{
							break;
						}
						path.add(new com.soldetro.util.TSPair(pathNodes[num4], reachingEdges.get(pathNodes[num4])));
						num4++;
					}
					return path;
				}

				/// <summary>
				/// Votes on whether current X values respect the input node list: NodeSlot entries
				/// set each side's nodes against the other side's span, WeightedNodeList entries
				/// compare neighbouring nodes, and the result is true unless disagreements
				/// outnumber agreements.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private bool IsLeftToRightOrder()
				{
					int agreeing = 0;
					int disagreeing = 0;
					DefaultLayoutOptions options = (DefaultLayoutOptions)GetInput();
					java.util.Iterator iterator = options.GetNodeList().iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						object current = iterator.next();
						// Each entry is tested as a NodeSlot and separately as a WeightedNodeList;
						// a slot votes only when both of its sides are non-empty.
						NodeSlot slot = current as NodeSlot;
						if (slot != null)
						{
							NodeSlot nodeSlot = slot;
							java.util.List leftNodes = nodeSlot.GetLeftNodes();
							java.util.List rightNodes = nodeSlot.GetRightNodes();
							if (leftNodes.size() > 0 && rightNodes.size() > 0)
							{
								// Min starts at the largest double and max at the most negative,
								// so a side whose nodes all lack a drawing node keeps these
								// extremes.
								double leftMin = 1.7976931348623157E+308;
								double leftMax = double.MinValue;
								java.util.Iterator leftIterator = leftNodes.iterator();
								while (true)
								{
									if (!leftIterator.hasNext())
									{
										break;
									}
									LayoutNode layoutNode = (LayoutNode)leftIterator.next();
									// Each layout node reaches its drawing node through two
									// getUserObject hops; a null result adds nothing to the span
									// or the vote.
									com.soldetro.drawing.TSDNode leftNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode.getUserObject()).getUserObject();
									if (leftNode != null)
									{
										double leftX = leftNode.getLocalCenterX();
										leftMin = java.lang.Math.min(leftMin, leftX);
										leftMax = java.lang.Math.max(leftMax, leftX);
									}
								}
								double rightMin = 1.7976931348623157E+308;
								double rightMax = double.MinValue;
								java.util.Iterator slotIterator = rightNodes.iterator();
								while (true)
								{
									if (!slotIterator.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)slotIterator.next();
									com.soldetro.drawing.TSDNode drawingNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (drawingNode != null)
									{
										double rightX = drawingNode.getLocalCenterX();
										rightMin = java.lang.Math.min(rightMin, rightX);
										rightMax = java.lang.Math.max(rightMax, rightX);
									}
								}
								// A left node agrees when left of every right node and disagrees
								// when right of them all; one inside the right span counts
								// neither. With left X {0, 10} and right X {5, 20}, left 0 and
								// right 20 agree while left 10 and right 5 count neither, giving 2
								// to 0.
								slotIterator = leftNodes.iterator();
								while (true)
								{
									if (!slotIterator.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)slotIterator.next();
									com.soldetro.drawing.TSDNode drawingNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (drawingNode != null)
									{
										double localCenterX = drawingNode.getLocalCenterX();
										if (localCenterX < rightMin)
										{
											agreeing++;
										}
										else
										{
											if (localCenterX > rightMax)
											{
												disagreeing++;
											}
										}
									}
								}
								// Right nodes are judged the same way against the left span, with
								// the directions swapped.
								slotIterator = rightNodes.iterator();
								while (true)
								{
									if (!slotIterator.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)slotIterator.next();
									com.soldetro.drawing.TSDNode drawingNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (drawingNode != null)
									{
										double localCenterX = drawingNode.getLocalCenterX();
										if (localCenterX > leftMax)
										{
											agreeing++;
										}
										else
										{
											if (localCenterX < leftMin)
											{
												disagreeing++;
											}
										}
									}
								}
							}
						}
						WeightedNodeList weighted = current as WeightedNodeList;
						if (weighted != null)
						{
							WeightedNodeList weightedList = weighted;
							java.util.List weightedNodes = weightedList.GetNodes();
							// A one-node list has no pairs; listIterator(1) starts at the second
							// node, so each step compares a node with the one stored before it.
							if (weightedNodes.size() > 1)
							{
								LayoutNode previous = (LayoutNode)weightedNodes.get(0);
								java.util.Iterator listIterator = weightedNodes.listIterator(1);
								while (true)
								{
									if (!listIterator.hasNext())
									{
										break;
									}
									LayoutNode following = (LayoutNode)listIterator.next();
									com.soldetro.drawing.TSDNode previousNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)previous.getUserObject()).getUserObject();
									com.soldetro.drawing.TSDNode followingNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)following.getUserObject()).getUserObject();
									if (previousNode != null && followingNode != null)
									{
										double previousX = previousNode.getLocalCenterX();
										double followingX = followingNode.getLocalCenterX();
										// In a weighted leftNodes, each neighbour pair in stored order
										// agrees when the first is left of the second, and equal X
										// counts neither way.
										if (previousX < followingX)
										{
											agreeing++;
										}
										else
										{
											if (previousX > followingX)
											{
												disagreeing++;
											}
										}
									}
									previous = following;
								}
							}
						}
					}
					// Equal counts, including no votes at all, keep the current orientation.
					return disagreeing <= agreeing;
				}

				/// <summary>
				/// Negates every node's X, reflecting the whole layout about X = 0.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void MirrorHorizontally()
				{
					java.util.Iterator iterator = this.graph.nodes().iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
						node.setLocalCenterX(-node.getLocalCenterX());
					}
				}

				/// <summary>
				/// LoadGraph must run before PlaceNodes, and the orientation vote reads X values
				/// only after placement has written them.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal override void Execute()
				{
					this.LoadGraph();
					this.PlaceNodes();
					if (!this.IsLeftToRightOrder())
					{
						this.MirrorHorizontally();
					}
				}
			}
		}
	}
}
