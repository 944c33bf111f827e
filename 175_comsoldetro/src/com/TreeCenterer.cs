using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace com
{
	namespace soldetro
	{
		namespace common
		{
			public class TreeCenterer : LayoutStepBase
			{
				private com.soldetro.drawing.TSDGraph graph;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TreeCenterer(){ }

				[MethodImpl(MethodImplOptions.NoInlining)]
				private void CenterByLevelTraversal(com.soldetro.drawing.TSDGraph drawingGraph)
				{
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
						// Levels are read from getLocalTop and truncated to int, so they are
						// assumed to be non-negative whole numbers; the largest gives the size of
						// the count array.
						maxLevel = ByteCodeHelper.d2i(java.lang.Math.max((double)maxLevel, node.getLocalTop()));
					}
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
						level = ByteCodeHelper.d2i(countedNode.getLocalTop());
						levelCounts[level] = levelCounts[level] + 1;
					}
					i = 0;
					int busiestLevel = 0;
					int j = 0;
					while (true)
					{
						if (j > maxLevel)
						{
							break;
						}
						// Strict < keeps the lowest level among those tied for the most nodes.
						if (i < levelCounts[j])
						{
							i = levelCounts[j];
							busiestLevel = j;
						}
						j++;
					}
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
					com.soldetro.drawing.TSDNode start = null;
					int minDegree = 2147483647;
					for (int k = 0; k < levelNodes.size(); k++)
					{
						com.soldetro.drawing.TSDNode candidate = (com.soldetro.drawing.TSDNode)levelNodes.get(k);
						int degree = candidate.degree();
						// Picks the node of least degree on the busiest level as the first
						// traversal start; ties keep the earlier node.
						if (minDegree > degree)
						{
							minDegree = degree;
							start = candidate;
						}
					}
					BreadthFirstTraversal traversal = new BreadthFirstTraversal();
					TraversalGraph visitor = new TraversalGraph(drawingGraph);
					NodeLabelTable positions = new NodeLabelTable(drawingGraph.numberOfNodes());
					visitor.SetUndirected(true);
					traversal.SetOwner(visitor);
					traversal.SetParentOwner(positions);
					int run = 0;
					while (true)
					{
						// The traversal runs ceil(log2 n) times. For example, 10 nodes gives 4
						// runs, and 1 node gives none, so positions keep their starting values.
						if (!((double)run >= java.lang.Math.log((double)drawingGraph.numberOfNodes()) / java.lang.Math.log(2.0)))
						{
							visitor.SetStartNode(start);
							traversal.Run();
							int maxPosition = 0;
							start = null;
							// The next start is the busiest-level node with the largest position
							// from the previous run. If none is above 0, the start stays null.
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

				[MethodImpl(MethodImplOptions.NoInlining)]
				private void LoadGraph()
				{
					DefaultLayoutOptions options = (DefaultLayoutOptions)e();
					this.graph = options.Graph();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private void PlaceNodes()
				{
					// A connected graph with edges == nodes - 1 is a tree, so it is laid out along
					// its longest path; any other count, including a forest or a graph with a
					// cycle, goes to the level traversal. An empty graph has 0 edges and -1
					// expected, so it also takes the traversal path.
					if ((double)this.graph.numberOfEdges() == (double)this.graph.numberOfNodes() - 1.0 && this.IsGraphConnected())
					{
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
							if (pathEdge != null)
							{
								// The path's own edges are removed from the graph before ordering,
								// so the graph is changed by this step and the remaining edges
								// hang off the path nodes.
								this.graph.remove(pathEdge);
							}
							pathNodes.add(pathNode);
						}
						ChainRunner runner = new ChainRunner();
						OrderingVisitor visitor = new OrderingVisitor(this.graph);
						NodeOffsetMap offsets = new NodeOffsetMap(this.graph.numberOfNodes(), this.graph.numberOfEdges());
						visitor.a(true);
						visitor.a(pathNodes);
						runner.a(visitor);
						runner.b(offsets);
						runner.C();

						java.util.Iterator placeIterator = this.graph.nodes().iterator();

						while (true)
						{
							if (!placeIterator.hasNext())
							{
								break;
							}
							com.soldetro.drawing.TSDNode placed = (com.soldetro.drawing.TSDNode)placeIterator.next();
							placed.setLocalCenterX(offsets.b(placed));
						}
					}
					else
					{
						this.CenterByLevelTraversal(this.graph);
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private bool IsGraphConnected()
				{
					java.util.List list = this.graph.nodes();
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
					return tail == list.size();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private java.util.List FindLongestPath()
				{
					// The tree's longest path is found in two steps: peel leaves to reach a
					// central node, then search outward from it along each incident edge and join
					// the two deepest branches.
					int num = this.graph.numberOfNodes();
					java.util.List list = this.graph.nodes();
					com.soldetro.util.TSHashMap tSHashMap = new com.soldetro.util.TSHashMap(list.size());
					java.util.Iterator iterator = list.iterator();
					com.soldetro.drawing.TSDNode tSDNode;
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						tSDNode = (com.soldetro.drawing.TSDNode)iterator.next();
						tSHashMap.put(tSDNode, new java.lang.Integer(tSDNode.degree()));
					}
					com.soldetro.drawing.TSDNode[] array = new com.soldetro.drawing.TSDNode[num];
					int i = 0;
					int num2 = 0;
					java.util.Iterator iterator2 = list.iterator();
					com.soldetro.drawing.TSDNode tSDNode2;
					while (true)
					{
						if (!iterator2.hasNext())
						{
							break;
						}
						tSDNode2 = (com.soldetro.drawing.TSDNode)iterator2.next();
						// Only degree-1 nodes seed the peel; a lone node has degree 0, so nothing
						// is queued and the first node of the list is used as the centre.
						if (((java.lang.Integer)tSHashMap.get(tSDNode2)).intValue() == 1)
						{
							array[num2] = tSDNode2;
							num2++;
						}
					}
					com.soldetro.drawing.TSDNode tSDNode3;
					while (true)
					{
						if (i >= num2)
						{
							break;
						}
						tSDNode3 = array[i];
						i++;
						java.util.Iterator iterator3 = tSDNode3.adjacentNodeIterator();
						while (true)
						{
							if (!iterator3.hasNext())
							{
								break;
							}
							tSDNode = (com.soldetro.drawing.TSDNode)iterator3.next();
							int num3 = ((java.lang.Integer)tSHashMap.get(tSDNode)).intValue() - 1;
							tSHashMap.put(tSDNode, new java.lang.Integer(num3));
							// A neighbour joins the queue exactly when its remaining degree drops
							// to 1, so each node is queued at most once and the array of size num
							// never overflows in a tree.
							if (num3 == 1)
							{
								array[num2] = tSDNode;
								num2++;
							}
						}
					}
					com.soldetro.drawing.TSDNode tSDNode4;
					if (num2 > 0)
					{
						// The last node peeled is one of the innermost nodes, which serves as the
						// root for the search below.
						tSDNode4 = array[num2 - 1];
					}
					else
					{
						tSDNode4 = (com.soldetro.drawing.TSDNode)list.get(0);
					}
					com.soldetro.util.TSHashMap tSHashMap2 = new com.soldetro.util.TSHashMap(this.graph.numberOfNodes() + 1);
					com.soldetro.util.TSHashMap tSHashMap3 = new com.soldetro.util.TSHashMap(this.graph.numberOfNodes() + 1);
					tSHashMap2.put(tSDNode4, tSDNode4);
					tSHashMap3.put(tSDNode4, new java.lang.Integer(0));
					com.soldetro.drawing.TSDNode tSDNode5 = null;
					com.soldetro.drawing.TSDNode tSDNode6 = null;
					com.soldetro.util.TSHashMap tSHashMap4 = new com.soldetro.util.TSHashMap(this.graph.numberOfEdges() + 1);
					java.util.Iterator iterator4 = tSDNode4.outAndInEdgeIterator();
					int num4;
					while (true)
					{
						if (!iterator4.hasNext())
						{
							break;
						}
						com.soldetro.drawing.TSDEdge tSDEdge = (com.soldetro.drawing.TSDEdge)iterator4.next();
						tSDNode = (com.soldetro.drawing.TSDNode)tSDEdge.getSourceNode();
						if (tSDNode == tSDNode4)
						{
							tSDNode = (com.soldetro.drawing.TSDNode)tSDEdge.getTargetNode();
						}
						// Slot 0 of the peel array is reused as the queue for a search confined to
						// one branch: the root is already marked in tSHashMap2, so the search
						// cannot cross back into other branches.
						array[0] = tSDNode;
						tSHashMap4.put(tSDNode, tSDEdge);
						tSHashMap2.put(tSDNode, tSDNode4);
						tSHashMap3.put(tSDNode, new java.lang.Integer(1));
						i = 0;
						num2 = 1;
						while (true)
						{
							if (i >= num2)
							{
								break;
							}
							tSDNode3 = array[i];
							i++;
							java.util.Iterator iterator5 = tSDNode3.outAndInEdgeIterator();
							while (true)
							{
								if (!iterator5.hasNext())
								{
									break;
								}
								com.soldetro.drawing.TSDEdge tSDEdge2 = (com.soldetro.drawing.TSDEdge)iterator5.next();
								com.soldetro.drawing.TSDNode tSDNode7 = (com.soldetro.drawing.TSDNode)tSDEdge2.getSourceNode();
								if (tSDNode7 == tSDNode3)
								{
									tSDNode7 = (com.soldetro.drawing.TSDNode)tSDEdge2.getTargetNode();
								}
								if (tSHashMap2.get(tSDNode7) == null)
								{
									array[num2] = tSDNode7;
									num2++;
									tSHashMap4.put(tSDNode7, tSDEdge2);
									tSHashMap2.put(tSDNode7, tSDNode3);
									tSHashMap3.put(tSDNode7, new java.lang.Integer(((java.lang.Integer)tSHashMap3.get(tSDNode3)).intValue() + 1));
								}
							}
						}
						// The last node dequeued is the deepest in this branch, since the search
						// goes breadth first and depths grow by one per step.
						tSDNode3 = array[num2 - 1];
						num4 = ((java.lang.Integer)tSHashMap3.get(tSDNode3)).intValue();
						if (tSDNode5 == null)
						{
							tSDNode5 = tSDNode3;
						}
						else
						{
							if (tSDNode6 == null)
							{
								tSDNode6 = tSDNode3;
							}
							else
							{
								// Once two ends are kept, a new branch end replaces the shallower
								// of them only when it is deeper. For example, depths 2 and 4 with
								// a new 3 replace the 2.
								int num5 = ((java.lang.Integer)tSHashMap3.get(tSDNode5)).intValue();
								int num6 = ((java.lang.Integer)tSHashMap3.get(tSDNode6)).intValue();
								if (num5 < num6)
								{
									if (num5 < num4)
									{
										tSDNode5 = tSDNode3;
									}
								}
								else
								{
									if (num6 < num4)
									{
										tSDNode6 = tSDNode3;
									}
								}
							}
						}
					}
					com.soldetro.drawing.TSDNode[] array2 = new com.soldetro.drawing.TSDNode[num];
					int num7;
					if (tSDNode5 != null)
					{
						num7 = ((java.lang.Integer)tSHashMap3.get(tSDNode5)).intValue();
					}
					else
					{
						num7 = 0;
					}
					tSDNode3 = tSDNode5;
					// The first end's parent chain fills slots 0 to num7-1 from end towards root,
					// and the root lands at slot num7.
					for (i = 0; i < num7; i++)
					{
						array2[i] = tSDNode3;
						tSDNode3 = (com.soldetro.drawing.TSDNode)tSHashMap2.get(tSDNode3);
					}
					array2[i] = tSDNode4;
					int num8;
					if (tSDNode6 != null)
					{
						num8 = ((java.lang.Integer)tSHashMap3.get(tSDNode6)).intValue();
					}
					else
					{
						num8 = 0;
					}
					tSDNode3 = tSDNode6;
					num2 = 0;
					while (true)
					{
						if (num2 >= num8)
						{
							break;
						}
						// The second end's chain is written backwards from slot num7+num8, so the
						// array reads end, root, other end. For depths 2 and 3 the path has 6
						// slots, 0 to 5.
						array2[i + num8 - num2] = tSDNode3;
						tSDNode3 = (com.soldetro.drawing.TSDNode)tSHashMap2.get(tSDNode3);
						num2++;
					}
					java.util.List path = new NodeList();
					num4 = 0;
					while (true)
					{
						if (num4 > num7 + num8)
						{
							break;
						}
						// Each pair holds a node and the edge that reached it in the search; the
						// root has none, which is why the caller skips null edges.
						path.add(new com.soldetro.util.TSPair(array2[num4], tSHashMap4.get(array2[num4])));
						num4++;
					}
					return path;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private bool IsLeftToRightOrder()
				{
					int num = 0;
					int num2 = 0;
					DefaultLayoutOptions options = (DefaultLayoutOptions)e();
					java.util.Iterator iterator = options.GetNodeList().iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						object current = iterator.next();
						NodeSlot slot = current as NodeSlot;
						if (slot != null)
						{
							NodeSlot nodeSlot = slot;
							java.util.List list = nodeSlot.GetLeftNodes();
							java.util.List list2 = nodeSlot.GetRightNodes();
							if (list.size() > 0 && list2.size() > 0)
							{
								// Each slot's left and right sets are reduced to min and max
								// center X, so every node outside the other set's range counts as
								// agreeing or disagreeing with left-to-right.
								double num3 = 1.7976931348623157E+308;
								double num4 = double.MinValue;
								java.util.Iterator iterator2 = list.iterator();
								while (true)
								{
									if (!iterator2.hasNext())
									{
										break;
									}
									LayoutNode layoutNode = (LayoutNode)iterator2.next();
									com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode.getUserObject()).getUserObject();
									if (tSDNode != null)
									{
										double num5 = tSDNode.getLocalCenterX();
										num3 = java.lang.Math.min(num3, num5);
										num4 = java.lang.Math.max(num4, num5);
									}
								}
								double num6 = 1.7976931348623157E+308;
								double num7 = double.MinValue;
								java.util.Iterator iterator3 = list2.iterator();
								while (true)
								{
									if (!iterator3.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)iterator3.next();
									com.soldetro.drawing.TSDNode tSDNode2 = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (tSDNode2 != null)
									{
										double num8 = tSDNode2.getLocalCenterX();
										num6 = java.lang.Math.min(num6, num8);
										num7 = java.lang.Math.max(num7, num8);
									}
								}
								iterator3 = list.iterator();
								while (true)
								{
									if (!iterator3.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)iterator3.next();
									com.soldetro.drawing.TSDNode tSDNode2 = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (tSDNode2 != null)
									{
										double localCenterX = tSDNode2.getLocalCenterX();
										if (localCenterX < num6)
										{
											num++;
										}
										else
										{
											if (localCenterX > num7)
											{
												num2++;
											}
										}
									}
								}
								iterator3 = list2.iterator();
								while (true)
								{
									if (!iterator3.hasNext())
									{
										break;
									}
									LayoutNode layoutNode2 = (LayoutNode)iterator3.next();
									com.soldetro.drawing.TSDNode tSDNode2 = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode2.getUserObject()).getUserObject();
									if (tSDNode2 != null)
									{
										double localCenterX = tSDNode2.getLocalCenterX();
										if (localCenterX > num4)
										{
											num++;
										}
										else
										{
											if (localCenterX < num3)
											{
												num2++;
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
							java.util.List list3 = weightedList.GetNodes();
							if (list3.size() > 1)
							{
								LayoutNode layoutNode3 = (LayoutNode)list3.get(0);
								java.util.Iterator listIterator = list3.listIterator(1);
								while (true)
								{
									if (!listIterator.hasNext())
									{
										break;
									}
									LayoutNode layoutNode4 = (LayoutNode)listIterator.next();
									com.soldetro.drawing.TSDNode tSDNode3 = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode3.getUserObject()).getUserObject();
									com.soldetro.drawing.TSDNode tSDNode4 = (com.soldetro.drawing.TSDNode)((com.soldetro.drawing.TSDNode)layoutNode4.getUserObject()).getUserObject();
									if (tSDNode3 != null && tSDNode4 != null)
									{
										double localCenterX2 = tSDNode3.getLocalCenterX();
										double localCenterX3 = tSDNode4.getLocalCenterX();
										// In a weighted list, each neighbour pair in stored order
										// agrees when the first is left of the second, and equal X
										// counts neither way.
										if (localCenterX2 < localCenterX3)
										{
											num++;
										}
										else
										{
											if (localCenterX2 > localCenterX3)
											{
												num2++;
											}
										}
									}
									layoutNode3 = layoutNode4;
								}
							}
						}
					}
					// Ties, including the case with no constraints at all, keep the current
					// drawing rather than mirroring it.
					return num2 <= num;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private void MirrorHorizontally()
				{
					java.util.Iterator iterator = this.graph.nodes().iterator();
					while (iterator.hasNext())
					{
						com.soldetro.drawing.TSDNode tSDNode = (com.soldetro.drawing.TSDNode)iterator.next();
						// Negating X mirrors about zero, which reverses every comparison that
						// IsLeftToRightOrder counted.
						tSDNode.setLocalCenterX(-tSDNode.getLocalCenterX());
					}
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal override void Execute()
				{
					this.LoadGraph();
					this.PlaceNodes();
					// The order check must run after placement, because it reads the center X
					// values just set.
					if (!this.IsLeftToRightOrder())
					{
						this.MirrorHorizontally();
					}
				}
			}
		}
	}
}
