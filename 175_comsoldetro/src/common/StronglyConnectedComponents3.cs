using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	/// <summary>
	/// Splits an undirected graph into edge components and marks cut nodes, using an iterative
	/// depth-first search with an explicit edge stack.
	/// </summary>
	[SourceFile(null)]
	public class StronglyConnectedComponents3 : Object
	{
		private int nodeCount;

		private int edgeCount;

		private int[] sources;

		private int[] targets;

		private bool[] cutNodes;

		private int[] edgeComponents;

		private int[][] adjacentNodes;

		private int[][] adjacentEdges;

		private int componentCount;

		private int[] discoveryNumbers;

		private int[] lowPoints;

		private int[] nextAdjacency;

		private int[] parents;

		private int[] parentEdges;

		private bool[] visitedEdges;

		private int[] edgeStack;

		private int stackSize;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StronglyConnectedComponents3()
			: base()
		{
		}

		/// <summary>
		///  Finds the components of a graph, given the number of nodes and edges in the graph 
		/// and two equal length integer arrays holding the end nodes of each edge. 
		///  
		/// </summary>
		/// <param name="sources"> first end node of each edge </param>
		/// <param name="targets"> second end node of each edge </param>
		/// <param name="cutNodes"> set to whether the ith node separates two or more components </param>
		/// <param name="edgeComponents"> returns the component number for each edge, -1 for self-loops </param>
		/// <returns> the number of components found </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int FindComponents(int nodeCount, int edgeCount, int[] sources, int[] targets, bool[] cutNodes, int[] edgeComponents)
		{
			// The caller's cutNodes and edgeComponents arrays are written in place; they must hold
			// at least nodeCount and edgeCount entries.
			this.nodeCount = nodeCount;
			this.edgeCount = edgeCount;
			this.sources = sources;
			this.targets = targets;
			this.cutNodes = cutNodes;
			this.edgeComponents = edgeComponents;
			this.Initialize();
			this.FindAll();
			return this.componentCount;
		}

		/// <summary>
		///  Set up the graph representation for the algorithm.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			// Adjacency must be built first, since it also marks self-loop edges with -1.
			this.BuildAdjacency();
			this.discoveryNumbers = new int[this.nodeCount];
			this.lowPoints = new int[this.nodeCount];
			this.parents = new int[this.nodeCount];
			this.parentEdges = new int[this.nodeCount];
			this.nextAdjacency = new int[this.nodeCount];
			int num = 0;
			while (true)
			{
				if (num >= this.nodeCount)
				{
					break;
				}
				// A discovery number of -1 marks a node not yet reached.
				this.discoveryNumbers[num] = -1;
				this.parents[num] = -1;
				this.nextAdjacency[num] = 0;
				this.cutNodes[num] = false;
				num++;
			}
			this.visitedEdges = new bool[this.edgeCount];
			this.edgeStack = new int[this.edgeCount];
			num = 0;
			while (true)
			{
				if (num >= this.edgeCount)
				{
					break;
				}
				this.visitedEdges[num] = false;
				num++;
			}
		}

		/// <summary>
		///  Construct a component containing root, by depth-first search (DFS) </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VisitFrom(int root)
		{
			// Each tree restarts numbering at 0, so discovery numbers are only comparable within
			// one tree.
			this.discoveryNumbers[root] = 0;
			this.lowPoints[root] = 0;
			int current = root;
			int counter = 1;
			int rootChildren = 0;
			this.ClearStack();
			while (true)
			{
				if (current == -1)
				{
					// A root is a cut node only when it has two or more child subtrees, e.g. a
					// path a-r-b rooted at r.
					if (rootChildren > 1)
					{
						this.cutNodes[root] = true;
					}
					break;
				}
				if (this.nextAdjacency[current] < this.adjacentNodes[current].Length)
				{
					int edge = this.adjacentEdges[current][this.nextAdjacency[current]];
					int neighbor = this.adjacentNodes[current][this.nextAdjacency[current]];
					this.nextAdjacency[current]++;
					// Each edge is walked once, so the reverse direction of a tree edge is not
					// taken as a back edge.
					if (!this.visitedEdges[edge])
					{
						this.visitedEdges[edge] = true;
						this.PushEdge(edge);
						if (this.discoveryNumbers[neighbor] == -1)
						{
							this.parents[neighbor] = current;
							this.parentEdges[neighbor] = edge;
							this.discoveryNumbers[neighbor] = counter;
							this.lowPoints[neighbor] = counter;
							counter++;
							current = neighbor;
							continue;
						}
						// A back edge to an earlier node lowers this node's low point.
						if (this.discoveryNumbers[neighbor] < this.lowPoints[current])
						{
							this.lowPoints[current] = this.discoveryNumbers[neighbor];
						}
					}
					continue;
				}
				// All neighbors done: step back to the parent.
				int parent = this.parents[current];
				if (current != root)
				{
					// No back edge from this subtree reaches above the parent, so the edges pushed
					// since the parent edge form one component.
					if (this.lowPoints[current] >= this.discoveryNumbers[parent])
					{
						int popped;
						do
						{
							popped = this.PopEdge();
							this.edgeComponents[popped] = this.componentCount;
						}
						while (popped != this.parentEdges[current]);
						this.componentCount++;
						if (parent == root)
						{
							rootChildren++;
						}
						else
						{
							// A non-root parent that closes a component separates it from the
							// rest.
							this.cutNodes[parent] = true;
						}
					}
					// Pass the low point up so the parent sees back edges from its subtree.
					if (this.lowPoints[current] < this.lowPoints[parent])
					{
						this.lowPoints[parent] = this.lowPoints[current];
					}
				}
				current = parent;
			}
		}

		/// <summary>
		///  Form the adjacency representation used by the algorithm from the arrays source and target. 
		/// </summary>
		private void BuildAdjacency()
		{
			int[] degrees = new int[this.nodeCount];
			for (int i = 0; i < this.nodeCount; i++)
			{
				degrees[i] = 0;
			}
			for (int i = 0; i < this.edgeCount; i++)
			{
				// Self-loops are left out of adjacency and get component -1.
				if (this.sources[i] != this.targets[i])
				{
					degrees[this.sources[i]]++;
					degrees[this.targets[i]]++;
				}
				else
				{
					this.edgeComponents[i] = -1;
				}
			}
			this.adjacentNodes = new int[this.nodeCount][];
			this.adjacentEdges = new int[this.nodeCount][];
			for (int i = 0; i < this.nodeCount; i++)
			{
				// Sized by degree, then degrees is reset to serve as a fill cursor.
				this.adjacentNodes[i] = new int[degrees[i]];
				this.adjacentEdges[i] = new int[degrees[i]];
				degrees[i] = 0;
			}
			for (int i = 0; i < this.edgeCount; i++)
			{
				if (this.sources[i] != this.targets[i])
				{
					int source = this.sources[i];
					int target = this.targets[i];
					this.adjacentNodes[source][degrees[source]] = target;
					this.adjacentEdges[source][degrees[source]] = i;
					degrees[source]++;
					this.adjacentNodes[target][degrees[target]] = source;
					this.adjacentEdges[target][degrees[target]] = i;
					degrees[target]++;
				}
			}
		}

		private void PushEdge(int edge)
		{
			// No bounds check; the stack holds at most edgeCount entries, since each edge is
			// pushed once.
			this.edgeStack[this.stackSize] = edge;
			this.stackSize++;
		}

		/// <summary>
		///  Tarjanian connected component algorithm. 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FindAll()
		{
			this.componentCount = 0;
			for (int i = 0; i < this.nodeCount; i++)
			{
				// Starts a new search for every unreached node, so disconnected graphs and
				// isolated nodes are covered.
				if (this.discoveryNumbers[i] == -1)
				{
					this.VisitFrom(i);
				}
			}
		}

		/// <summary>
		///  Empties the edge stack. </summary>
		private void ClearStack()
		{
			this.stackSize = 0;
		}

		private int PopEdge()
		{
			// Returns -1 when the stack is empty.
			if (this.stackSize == 0)
			{
				return -1;
			}
			this.stackSize--;
			return this.edgeStack[this.stackSize];
		}
	}
}
