/*
 * Builds a sparse, factored cost matrix for a weighted graph, and supplies helpers that order and
 * measure drawing nodes. LayoutSolver.Solve grows a heavy-edge-first spanning forest and copies it
 * into a separate tree graph. It then repeatedly cuts that forest into pieces of bounded path
 * length, builds a matrix from the tree edges plus at most one extra edge per pair of pieces not
 * already joined, and factors it until the reported fill lands in a band set by the degree. Node
 * indices, piece assignments and the weight range live in fields, so the spanning forest must be
 * built before the copy, the copy before FindDepthLimit, and nodeIndex before any Decompose. The
 * comparers sort nodes by a bounds center, and NodeExtentCalculator reports each node's low and
 * high coordinate on one axis.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class LayoutSolver : Object
	{
		/// <summary>
		/// Matrix built by the most recent Decompose call; it always pairs with the factorization
		/// held in solver.
		/// </summary>
		internal SparseMatrix CostMatrix;

		/// <summary>
		/// Upper end of the edge weight range, widened by CollectTreeEdges so that AddToBucket's
		/// normalized position stays below 1.
		/// </summary>
		private double maxWeight;

		private double minWeight;

		/// <summary>
		/// Maps each original node to its matrix row and column, numbered in graph.nodes() order;
		/// AddDiagonal relies on that same order.
		/// </summary>
		private java.util.Map nodeIndex;

		/// <summary>
		/// Holds both directions, original node to tree copy and copy back to original, in one map.
		/// </summary>
		private java.util.Map nodeMap;

		/// <summary>
		/// Holds both directions between each spanning-forest edge and its copy in the tree graph.
		/// </summary>
		private java.util.Map edgeMap;

		/// <summary>
		/// Path length at which AssignComponent closes the current piece; smaller values produce
		/// more pieces.
		/// </summary>
		private int depthLimit;

		private java.util.Map componentIndex;

		private java.util.Map nodeDepth;

		private int componentCount;

		/// <summary>
		/// Scales the fill band in FindDepthLimit; defaults to 4.
		/// </summary>
		private int degree;

		private SparseSolver solver;

		private PrinoVan graph;

		/// <summary>
		/// Index here walks graph.nodes() in the same order FindDepthLimit used to fill nodeIndex,
		/// so node k's Hue lands on diagonal (k, k).
		/// </summary>
		private void AddDiagonal(SparseMatrix matrix)
		{
			int index = 0;
			java.util.Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				DetailedNode node = (DetailedNode)nodeIterator.next();
				matrix.AddEntry(index, index, node.Hue);
				index++;
			}
			// Second pass: for every entry in column k, the negated entry weight is folded into
			// diagonal (k, k). Off-diagonal entries were stored as -weight, so each contributes
			// +weight.
			index = 0;
			while (index < matrix.Size())
			{
				java.util.List column = matrix.GetColumn(index);
				int size = column.size();
				int entryIndex = 0;
				while (entryIndex < size)
				{
					MatrixEntry entry = (MatrixEntry)column.get(entryIndex);
					double value = (double)(-entry.Weight());
					matrix.AddEntry(index, index, value + matrix.GetValue(index, index));
					entryIndex++;
				}
				index++;
			}
		}

		/// <summary>
		/// Splits the tree copy into pieces, builds the matrix, factors it and returns the fill
		/// count from Factor. It overwrites solver, CostMatrix, componentIndex and nodeDepth on
		/// every call, so only the last call's results survive.
		/// </summary>
		private int Decompose(PrinoVan treeGraph, int fillLimit)
		{
			this.componentCount = 0;
			this.componentIndex = new TSHashMap(treeGraph.numberOfNodes());
			this.nodeDepth = new TSHashMap(treeGraph.numberOfNodes());
			java.util.Iterator nodeIterator = treeGraph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				TSNode node = (TSNode)nodeIterator.next();
				// A node without a depth has not been reached yet, so it starts a new tree. The
				// count is bumped afterwards so the next tree gets a fresh index.
				if (this.nodeDepth.get(node) == null)
				{
					this.AssignComponent(node);
					this.componentCount++;
				}
			}
			SparseMatrix matrix = new SparseMatrix(treeGraph.numberOfNodes());
			TSNode[] componentNodes = new TSNode[this.componentCount];
			PrinoVan componentGraph = new PrinoVan();
			for (int index = 0; index < this.componentCount; index++)
			{
				componentNodes[index] = componentGraph.addNode();
			}
			// Tree edges are registered first, so a later graph edge between two pieces already
			// joined by a tree edge is skipped.
			java.util.Iterator edgeIterator = treeGraph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				TSEdge edge = (TSEdge)edgeIterator.next();
				TSNode sourceNode = edge.getSourceNode();
				TSNode targetNode = edge.getTargetNode();
				int sourceComponent = ((java.lang.Integer)this.componentIndex.get(sourceNode)).intValue();
				int targetComponent = ((java.lang.Integer)this.componentIndex.get(targetNode)).intValue();
				if (sourceComponent != targetComponent)
				{
					componentGraph.addEdge(componentNodes[sourceComponent], componentNodes[targetComponent]);
				}
				// nodeIndex is keyed by original nodes, so the copied edge is mapped back through
				// edgeMap before looking up its row and column.
				WeightedEdge2 treeEdge = (WeightedEdge2)this.edgeMap.get(edge);
				int row = ((java.lang.Integer)this.nodeIndex.get(treeEdge.getSourceNode())).intValue();
				int column = ((java.lang.Integer)this.nodeIndex.get(treeEdge.getTargetNode())).intValue();
				matrix.SetEntry(row, column, -treeEdge.Weight);
			}
			// Non-tree edges are kept only when they join two different pieces that are not yet
			// linked; edges inside a single piece are dropped.
			edgeIterator = graph.edges().iterator();
			while (edgeIterator.hasNext())
			{
				WeightedEdge2 edge = (WeightedEdge2)edgeIterator.next();
				DetailedNode source = (DetailedNode)edge.getSourceNode();
				DetailedNode target = (DetailedNode)edge.getTargetNode();
				TSNode sourceCopy = (TSNode)this.nodeMap.get(source);
				TSNode targetCopy = (TSNode)this.nodeMap.get(target);
				int sourceComponent = ((java.lang.Integer)this.componentIndex.get(sourceCopy)).intValue();
				int targetComponent = ((java.lang.Integer)this.componentIndex.get(targetCopy)).intValue();
				if (sourceComponent != targetComponent && !componentGraph.hasUndirectedEdge(componentNodes[sourceComponent], componentNodes[targetComponent]))
				{
					componentGraph.addEdge(componentNodes[sourceComponent], componentNodes[targetComponent]);
					int row = ((java.lang.Integer)this.nodeIndex.get(source)).intValue();
					int column = ((java.lang.Integer)this.nodeIndex.get(target)).intValue();
					matrix.SetEntry(row, column, -edge.Weight);
				}
			}
			this.AddDiagonal(matrix);
			this.solver = new SparseSolver();
			int result = this.solver.Factor(treeGraph.numberOfNodes(), matrix, fillLimit);
			this.CostMatrix = matrix;
			return result;
		}

		/// <summary>
		/// Runs an iterative depth-first walk. On a node's first visit it is given depth 0 and its
		/// unvisited neighbours are pushed. On its second visit it is popped and assigned to the
		/// current piece.
		/// </summary>
		private void AssignComponent(TSNode start)
		{
			NodeList stack = new NodeList();
			stack.add(start);
			while (!stack.isEmpty())
			{
				TSNode node = (TSNode)stack.get(stack.size() - 1);
				if (this.nodeDepth.get(node) == null)
				{
					this.nodeDepth.put(node, new java.lang.Integer(0));
					java.util.Iterator edgeIterator = node.outAndInEdgeIterator();
					while (edgeIterator.hasNext())
					{
						TSEdge edge = (TSEdge)edgeIterator.next();
						TSNode otherNode = edge.getOtherNode(node);
						if (this.nodeDepth.get(otherNode) == null)
						{
							stack.add(otherNode);
						}
					}
				}
				else
				{
					stack.remove(stack.size() - 1);
					this.componentIndex.put(node, new java.lang.Integer(this.componentCount));
					// Takes the two largest neighbour depths. The parent still holds 0, so only
					// finished children count. For example, children at 1 and 1 give a path length
					// of 1+1+1=3.
					int deepest = 0;
					int secondDeepest = 0;
					java.util.Iterator edgeIterator = node.outAndInEdgeIterator();
					while (edgeIterator.hasNext())
					{
						TSEdge edge = (TSEdge)edgeIterator.next();
						TSNode otherNode = edge.getOtherNode(node);
						java.lang.Integer depth = (java.lang.Integer)this.nodeDepth.get(otherNode);
						if (depth.intValue() > deepest)
						{
							secondDeepest = deepest;
							deepest = depth.intValue();
						}
						else if (depth.intValue() > secondDeepest)
						{
							secondDeepest = depth.intValue();
						}
					}
					int pathLength = deepest + secondDeepest + 1;
					// With depthLimit 3, the example above closes the piece. This node is its last
					// member, and its depth stays 0, so the parent sees it as a leaf.
					if (pathLength >= this.depthLimit)
					{
						this.componentCount++;
					}
					else
					{
						this.nodeDepth.put(node, new java.lang.Integer(pathLength));
					}
				}
			}
		}

		/// <summary>
		/// Returns the first node of the highest non-empty bucket, favouring nodes reached by
		/// heavier edges, or null when all ten buckets are empty.
		/// </summary>
		private DetailedNode PollBucket(EdgeList[] buckets)
		{
			DetailedNode result = null;
			bool found = false;
			int index = 9;
			while (index >= 0 && !found)
			{
				if (!buckets[index].isEmpty())
				{
					result = (DetailedNode)buckets[index].removeFirst();
					found = true;
				}
				index--;
			}
			return result;
		}

		/// <summary>
		/// Puts the node in one of ten buckets by its weight's position in [minWeight, maxWeight).
		/// With min 0 and widened max 1.01, a weight of 1.0 gives 9.9, which truncates to bucket 9.
		/// </summary>
		private void AddToBucket(EdgeList[] buckets, DetailedNode node, double weight)
		{
			double position = (double)((weight - this.minWeight) / (this.maxWeight - this.minWeight));
			int index = (int)(position * 10.0);
			index = Math.Min(index, 9);
			buckets[index].add(node);
		}

		/// <summary>
		/// Grows a spanning forest by always expanding from the heaviest-bucket node. A node is
		/// claimed by the first reached neighbour's edge, so the result has one tree per connected
		/// part. At least one node is required.
		/// </summary>
		private java.util.List CollectTreeEdges()
		{
			this.maxWeight = 0.0;
			this.minWeight = 1E+100;
			// The root is the node with the highest strictly positive Quality-to-degree ratio; if
			// none is above 0, node 0 is used.
			DetailedNode root = (DetailedNode)graph.nodes().get(0);
			double bestRatio = 0.0;
			java.util.Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				DetailedNode node = (DetailedNode)nodeIterator.next();
				java.util.Iterator edgeIterator = node.outAndInEdgeIterator();
				while (edgeIterator.hasNext())
				{
					WeightedEdge2 edge = (WeightedEdge2)edgeIterator.next();
					double weight = edge.Weight;
					this.maxWeight = Math.Max(this.maxWeight, weight);
					this.minWeight = Math.Min(this.minWeight, weight);
				}
				double ratio = 0.0;
				if (node.degree() > 0)
				{
					ratio = (double)(node.Quality / node.degree());
				}
				if (ratio > bestRatio)
				{
					bestRatio = ratio;
					root = node;
				}
			}
			if (graph.numberOfEdges() == 0)
			{
				this.minWeight = 0.0;
				this.maxWeight = 1.0;
			}
			// Widens the range. For example, min 2 and max 5 become max 25.01, so a weight of 5
			// gives (3/23.01)*10 ≈ 1.3, which lands in bucket 1.
			this.maxWeight = this.maxWeight + (0.01 + this.minWeight * 10.0);
			TSArrayList treeEdges = new TSArrayList();
			EdgeList[] buckets = new EdgeList[10];
			for (int i = 0; i < 10; i++)
			{
				buckets[i] = new NodeList();
			}
			this.AddToBucket(buckets, root, this.minWeight);
			NodeSet reached = new NodeSet();
			reached.add(root);
			int pending = 1;
			// A single iterator shared across all restarts, so each node is checked for a new seed
			// at most once overall.
			java.util.Iterator remaining = graph.nodes().iterator();
			for (;;)
			{
				DetailedNode current = this.PollBucket(buckets);
				if (current == null)
				{
					break;
				}
				pending--;
				java.util.Iterator edgeIterator = current.outAndInEdgeIterator();
				while (edgeIterator.hasNext())
				{
					WeightedEdge2 edge = (WeightedEdge2)edgeIterator.next();
					DetailedNode neighbor = (DetailedNode)edge.getOtherNode((TSNode)current);
					if (!reached.contains(neighbor))
					{
						reached.add(neighbor);
						this.AddToBucket(buckets, neighbor, edge.Weight);
						pending++;
						treeEdges.add(edge);
					}
				}
				// When the current tree is exhausted, the next unreached node seeds a new tree at
				// the lowest bucket.
				if (pending == 0)
				{
					while (remaining.hasNext() && pending == 0)
					{
						DetailedNode next = (DetailedNode)remaining.next();
						if (!reached.contains(next))
						{
							reached.add(next);
							this.AddToBucket(buckets, next, this.minWeight);
							pending++;
						}
					}
				}
			}
			return treeEdges;
		}

		/// <summary>
		/// Searches for a depthLimit whose factorization fill lies in [lowerFill, upperFill]. The
		/// search treats fill as falling as the limit grows.
		/// </summary>
		private void FindDepthLimit(PrinoVan treeGraph)
		{
			int nodeCount = graph.numberOfNodes();
			this.nodeIndex = new TSHashMap(nodeCount);
			int halfEdgeCount = graph.numberOfEdges() / 2;
			int index = 0;
			java.util.Iterator nodeIterator = graph.nodes().iterator();
			while (nodeIterator.hasNext())
			{
				DetailedNode node = (DetailedNode)nodeIterator.next();
				this.nodeIndex.put(node, new java.lang.Integer(index));
				index++;
			}
			// With degree 4 and 100 edges, halfEdgeCount is 50, so the band is [100, 200].
			int lowerFill = Math.Max(1, this.degree / 2) * halfEdgeCount;
			int upperFill = this.degree * halfEdgeCount;
			int upperLimit = nodeCount;
			// n/2 is integer division: 50 nodes give sqrt(25)+1 = 6.
			this.depthLimit = (int)(Math.Sqrt((double)(nodeCount / 2)) + 1.0);
			int fill = this.Decompose(treeGraph, lowerFill);
			// Shrinks the limit while fill is too low. For example, 6 becomes 3 and then 1, and
			// upperLimit keeps the previous value as the far end of the search.
			while (fill < lowerFill && this.depthLimit > 1)
			{
				upperLimit = this.depthLimit;
				this.depthLimit = (int)((double)this.depthLimit / 1.5) - 1;
				this.depthLimit = Math.Max(this.depthLimit, 1);
				fill = this.Decompose(treeGraph, lowerFill);
			}
			// Fill at or below the lower bound is accepted, and the last factorization is kept.
			if (fill <= lowerFill)
			{
				return;
			}
			int lowerLimit = this.depthLimit;
			bool found = false;
			// Bisection. Fill below the band moves the upper end down, fill within the band stops
			// the search, and fill above the band moves the lower end up.
			while (upperLimit - lowerLimit >= 2)
			{
				this.depthLimit = (upperLimit + lowerLimit) / 2;
				fill = this.Decompose(treeGraph, upperFill);
				if (fill < lowerFill)
				{
					upperLimit = this.depthLimit;
					found = true;
				}
				else
				{
					if (fill <= upperFill)
					{
						found = true;
						break;
					}
					lowerLimit = this.depthLimit;
					found = false;
				}
			}
			// If the last probe overshot, the factorization is redone at upperLimit. A fill still
			// above the band raises a RuntimeException.
			if (!found)
			{
				this.depthLimit = upperLimit;
				fill = this.Decompose(treeGraph, upperFill);
				if (fill > upperFill)
				{
					throw new java.lang.RuntimeException("fill");
				}
			}
		}

		internal LayoutSolver()
		{
			this.degree = 4;
		}

		/// <summary>
		/// Returns the factorization from the last Decompose call made by FindDepthLimit;
		/// CostMatrix holds the matching matrix.
		/// </summary>
		internal virtual SparseSolver Solve(PrinoVan inputGraph)
		{
			this.graph = inputGraph;
			java.util.List treeEdges = this.CollectTreeEdges();
			PrinoVanManager graphManager = new PrinoVanManager();
			PrinoVan treeGraph = graphManager.addGraph();
			// Capacities are doubled because each pair is stored in both directions.
			this.nodeMap = new TSHashMap(inputGraph.numberOfNodes() * 2);
			this.edgeMap = new TSHashMap(treeEdges.size() * 2);
			java.util.Iterator iterator = inputGraph.nodes().iterator();
			while (iterator.hasNext())
			{
				DetailedNode node = (DetailedNode)iterator.next();
				TSNode nodeCopy = treeGraph.addNode();
				this.nodeMap.put(node, nodeCopy);
				this.nodeMap.put(nodeCopy, node);
			}
			iterator = treeEdges.iterator();
			while (iterator.hasNext())
			{
				WeightedEdge2 edge = (WeightedEdge2)iterator.next();
				DetailedNode source = (DetailedNode)edge.getSourceNode();
				DetailedNode target = (DetailedNode)edge.getTargetNode();
				TSNode sourceCopy = (TSNode)this.nodeMap.get(source);
				TSNode targetCopy = (TSNode)this.nodeMap.get(target);
				TSEdge edgeCopy = treeGraph.addEdge(sourceCopy, targetCopy);
				this.edgeMap.put(edge, edgeCopy);
				this.edgeMap.put(edgeCopy, edge);
			}
			this.FindDepthLimit(treeGraph);
			return this.solver;
		}

		public virtual int GetDegree()
		{
			return this.degree;
		}

		public virtual void SetDegree(int degree)
		{
			this.degree = degree;
		}
	}

	[Serializable]
	internal sealed class WeightedEdge2 : TSEdge
	{
		/// <summary>
		/// Edge weight read by LayoutSolver for bucket order, matrix entries and the weight range.
		/// </summary>
		internal double Weight;

		internal double Slack;

		internal double Flow;

		internal double Capacity;

		private const long serialVersionUID = 1L;

		public static void NoOp()
		{
		}

		internal WeightedEdge2()
		{
		}
	}

	internal class FlagCenterComparer : Object, java.util.Comparator
	{
		internal bool UseCenterX;

		internal GridComponentLayout owner;

		internal FlagCenterComparer(GridComponentLayout owner, bool useCenterX)
		{
			this.owner = owner;
			this.UseCenterX = useCenterX;
		}

		/// <summary>
		/// Orders nodes by the center of getBounds(2) on the chosen axis. Equal centers, and NaN
		/// centers, compare as 0.
		/// </summary>
		public virtual int compare(object first, object second)
		{
			TSDNode firstNode = (TSDNode)first;
			TSDNode secondNode = (TSDNode)second;
			double firstCenter;
			double secondCenter;
			if (this.UseCenterX)
			{
				firstCenter = firstNode.getBounds(2).getCenterX();
				secondCenter = secondNode.getBounds(2).getCenterX();
			}
			else
			{
				firstCenter = firstNode.getBounds(2).getCenterY();
				secondCenter = secondNode.getBounds(2).getCenterY();
			}
			int result;
			if (firstCenter < secondCenter)
			{
				result = -1;
			}
			else if (firstCenter > secondCenter)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	internal class SwitchCenterComparer : Object, java.util.Comparator
	{
		internal bool UseCenterX;

		internal GridComponentLayout owner;

		internal SwitchCenterComparer(GridComponentLayout owner, bool useCenterX)
		{
			this.owner = owner;
			this.UseCenterX = useCenterX;
		}

		/// <summary>
		/// Same ordering as FlagCenterComparer: by the getBounds(2) center on X or Y, with ties
		/// returning 0.
		/// </summary>
		public virtual int compare(object first, object second)
		{
			TSDNode firstNode = (TSDNode)first;
			TSDNode secondNode = (TSDNode)second;
			double firstCenter;
			double secondCenter;
			if (this.UseCenterX)
			{
				firstCenter = firstNode.getBounds(2).getCenterX();
				secondCenter = secondNode.getBounds(2).getCenterX();
			}
			else
			{
				firstCenter = firstNode.getBounds(2).getCenterY();
				secondCenter = secondNode.getBounds(2).getCenterY();
			}
			int result;
			if (firstCenter < secondCenter)
			{
				result = -1;
			}
			else if (firstCenter > secondCenter)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}

	internal class NodeExtentCalculator : Object, IWeightProvider
	{
		internal bool vertical;

		internal bool ClampToBounds;

		internal double margin;

		internal double offset;

		internal GridComponentLayout owner;

		internal NodeExtentCalculator(GridComponentLayout owner, bool vertical, bool clampToBounds, double margin, double offset)
		{
			this.owner = owner;
			this.vertical = vertical;
			this.ClampToBounds = clampToBounds;
			this.margin = margin;
			this.offset = offset;
		}

		/// <summary>
		/// Returns the node's low coordinate on the axis: bottom when vertical, left otherwise,
		/// nudged inward by 1% of the bounds size. Bottom is taken as the smaller Y, matching
		/// GetPenalty's use of Max with top.
		/// </summary>
		public virtual double GetWeight(object item)
		{
			TSDNode node = (TSDNode)item;
			double result;
			if (this.vertical)
			{
				if (this.ClampToBounds)
				{
					// For example, centerY 10, height 4, margin 0.25 and bottom 8 give min(8, 7) =
					// 7. Offset 2 then gives 7-2+0.01*(2+4) = 5.06.
					double extent = Math.Min(node.getBounds(2).getBottom(), node.getCenterY() - node.getHeight() * (0.5 + this.margin));
					result = extent - this.offset + 0.01 * (this.offset + node.getBounds(2).getHeight());
				}
				else
				{
					result = node.getBounds(2).getBottom() + 0.01 * node.getBounds(2).getHeight();
				}
			}
			else
			{
				if (this.ClampToBounds)
				{
					double extent = Math.Min(node.getBounds(2).getLeft(), node.getCenterX() - node.getWidth() * (0.5 + this.margin));
					result = extent - this.offset + 0.01 * (this.offset + node.getBounds(2).getWidth());
				}
				else
				{
					result = node.getBounds(2).getLeft() + 0.01 * node.getBounds(2).getWidth();
				}
			}
			return result;
		}

		/// <summary>
		/// Mirror of GetWeight for the high side, top or right, pushed outward by offset and nudged
		/// inward by 1% of the size.
		/// </summary>
		public virtual double GetPenalty(object item)
		{
			TSDNode node = (TSDNode)item;
			double result;
			if (this.vertical)
			{
				if (this.ClampToBounds)
				{
					double extent = Math.Max(node.getBounds(2).getTop(), node.getCenterY() + node.getHeight() * (0.5 + this.margin));
					result = extent + this.offset - 0.01 * (this.offset + node.getBounds(2).getHeight());
				}
				else
				{
					result = node.getBounds(2).getTop() - 0.01 * node.getBounds(2).getHeight();
				}
			}
			else
			{
				if (this.ClampToBounds)
				{
					double extent = Math.Max(node.getBounds(2).getRight(), node.getCenterX() + node.getWidth() * (0.5 + this.margin));
					result = extent + this.offset - 0.01 * (this.offset + node.getBounds(2).getWidth());
				}
				else
				{
					result = node.getBounds(2).getRight() - 0.01 * node.getBounds(2).getWidth();
				}
			}
			return result;
		}
	}
}
