/*
 * Computes approximate pairwise repulsion on an array of LayoutNode4 items with a Barnes–Hut style
 * tree. Solve rebuilds the tree, clears each item's force accumulators, then calls ComputeForces.
 * ComputeForces walks the tree breadth first and keeps, on every TreeNode, a list of EndpointPair2
 * entries naming what that node still has to interact with. A pair that is far apart relative to
 * the Key values is settled with one aggregated force; otherwise it is filed lower down and split
 * when that tree node is visited. Forces gathered on a tree node are then shared out to its
 * children by Value, and pairs and tree nodes are reused through pools between calls.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
	public partial class BarnesHutSolver
	{
		/// <summary>
		/// Softening constant for ApplyPairForce: when distanceSquared * ForceLimit is below the
		/// two items' Value sum, the force factor is held at its value at that boundary distance.
		/// </summary>
		internal  double ForceLimit;
		internal  TreeNode Root;
		
		protected internal  int LeafCapacity;
		/// <summary>
		/// Head of a free list of released tree nodes, chained through their Left field by
		/// ReleaseTree.
		/// </summary>
		private TreeNode freeNodes;
		/// <summary>
		/// Pool of reusable pairs, sized to twice the item count on the first Solve; pairCount is
		/// how many of its leading slots hold a spare pair.
		/// </summary>
		private EndpointPair2[] pairPool;
		private int pairCount;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BarnesHutSolver()
		{
			LeafCapacity = 5;
			this.pairPool = null;
			pairCount = 0;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  Solve(LayoutNode4[] arr, int i)
		{
			// Returns every node of the previous tree to the free list before a new root is made.
			if (Root != null)
			{
				ReleaseTree(Root);
			}
			// Pool capacity is set only by the first call; on later calls with more items, pairs
			// beyond this capacity are simply not pooled by RecyclePairs.
			if (this.pairPool == null)
			{
				this.pairPool = new EndpointPair2[i * 2];
			}
			Root = CreateTreeNode();
			if (i > 0)
			{
				BuildTree(arr, 0, i, Root);
			}
			// The X, Y and Depth force components are zeroed here because ApplyPairForce and the
			// tree pass only add to them.
			for (int index = 0; index < i; index++)
			{
				arr[index].ExtentX = 0;
				arr[index].ExtentY = 0;
				arr[index].Depth = 0;
			}
			ComputeForces();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  ReleaseTree(TreeNode node)
		{
			// Post-order, because the node's Left field is overwritten afterwards to link it into
			// the free list, and its children must be reached first.
			if (node.Left != null)
			{
				ReleaseTree(node.Left);
			}
			if (node.Right != null)
			{
				ReleaseTree(node.Right);
			}
			node.Left = freeNodes;
			freeNodes = node;
		}
		
		/// <summary>
		/// Settles each pair held by owner against one child of owner, with Score and Threshold as
		/// the X and Y coordinates. The pair is far enough when distanceSquared exceeds node.Key,
		/// plus other.Key when other is also a tree node; then Value product over distance cubed,
		/// times dx and dy, is added to node and subtracted from other, keeping the two equal and
		/// opposite. Otherwise the pair is filed again one level down for later splitting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  ResolveNodePairs(TreeNode owner, TreeNode node)
		{
			int count = owner.Children.size();
			for (int index = 0; index < count; index++)
			{
				EndpointPair2 pair = (EndpointPair2) owner.Children.get(index);
				LayoutNode4 other = pair.target;
				double dx = node.Score - other.Score;
				double dy = node.Threshold - other.Threshold;
				double distanceSquared = dx * dx + dy * dy;
				double limit = node.Key;
				if (other is TreeNode)
				{
					limit = limit + ((TreeNode) other).Key;
				}
				if (limit < distanceSquared)
				{
					// Example: dx 3 and dy 4 give distanceSquared 25 and a factor of the Value
					// product over 125, so the X force is 3/125 of that product.
					double factor = node.Value * other.Value / (distanceSquared * System.Math.Sqrt(distanceSquared));
					double forceX = dx * factor;
					node.ExtentX = node.ExtentX + forceX;
					other.ExtentX = other.ExtentX - forceX;
					double forceY = dy * factor;
					node.ExtentY = node.ExtentY + forceY;
					other.ExtentY = other.ExtentY - forceY;
				}
				else if (other is DetailedNode)
				{
					// A single item cannot be split, so the pair is stored on node, and node's
					// children meet the item when node is dequeued.
					AddPair(node, other);
				}
				else
				{
					// Both sides are tree nodes: the pair is stored on other with node as target,
					// so other's children are later resolved against node.
					AddPair(other, node);
				}
			}
		}
		
		
		/// <summary>
		/// Same test as ResolveNodePairs but for one item of a leaf. Item-to-item pairs go straight
		/// to ApplyPairForce, and for a tree node only that node's Key is the limit. A tree node
		/// still too close gets the pair filed on itself so its children will meet the item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  ResolveLeafPairs(TreeNode owner, DetailedNode leaf)
		{
			int count = owner.Children.size();
			for (int index = 0; index < count; index++)
			{
				LayoutNode4 other = ((EndpointPair2) owner.Children.get(index)).target;
				if (other is DetailedNode)
				{
					ApplyPairForce(leaf, (DetailedNode) other);
				}
				else
				{
					double dx = leaf.Score - other.Score;
					double dy = leaf.Threshold - other.Threshold;
					double distanceSquared = dx * dx + dy * dy;
					double limit = ((TreeNode) other).Key;
					if (limit < distanceSquared)
					{
						double factor = leaf.Value * other.Value / (distanceSquared * System.Math.Sqrt(distanceSquared));
						double forceX = dx * factor;
						leaf.ExtentX = leaf.ExtentX + forceX;
						other.ExtentX = other.ExtentX - forceX;
						double forceY = dy * factor;
						leaf.ExtentY = leaf.ExtentY + forceY;
						other.ExtentY = other.ExtentY - forceY;
					}
					else
					{
						AddPair(other, leaf);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Takes a pair from the end of the pool when one is spare, else allocates one; it is
		/// appended to source's Children list and so is handled when source is dequeued.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  AddPair(LayoutNode4 source, LayoutNode4 target)
		{
			EndpointPair2 pair;
			if (pairCount > 0)
			{
				pairCount = pairCount - 1;
				pair = pairPool[pairCount];
			}
			else
			{
				pair = new EndpointPair2();
			}
			pair.source = source;
			pair.target = target;
			source.Children.add(pair);
		}
		
		
		/// <summary>
		/// Direct force between two items in three coordinates, with Upper as the third and Depth
		/// taking that component. Below the softening distance the factor is 0.25 * ForceLimit *
		/// sqrt(ForceLimit * valueSum), beyond it 0.25 * valueSum squared over distance cubed. The
		/// two meet where distanceSquared equals valueSum / ForceLimit: ForceLimit 1, valueSum 4
		/// and distanceSquared 4 give 0.5 either way, and with positive values coincident items get
		/// a finite force.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  ApplyPairForce(DetailedNode first, DetailedNode second)
		{
			double dx = first.Score - second.Score;
			double dy = first.Threshold - second.Threshold;
			double dz = first.Upper - second.Upper;
			double distanceSquared = dx * dx + dy * dy + dz * dz;
			double valueSum = first.Value + second.Value;
			double factor;
			if (distanceSquared * ForceLimit < valueSum)
			{
				factor = 0.25 * ForceLimit * System.Math.Sqrt(ForceLimit * valueSum);
			}
			else
			{
				factor = 0.25 * valueSum * valueSum / (distanceSquared * System.Math.Sqrt(distanceSquared));
			}
			first.ExtentX = first.ExtentX + dx * factor;
			second.ExtentX = second.ExtentX - dx * factor;
			first.ExtentY = first.ExtentY + dy * factor;
			second.ExtentY = second.ExtentY - dy * factor;
			first.Depth = first.Depth + dz * factor;
			second.Depth = second.Depth - dz * factor;
		}
		
		private static void  Swap(LayoutNode4[] nodes, int first, int second)
		{
			LayoutNode4 temp = nodes[first];
			nodes[first] = nodes[second];
			nodes[second] = temp;
		}
		
		
		/// <summary>
		/// Root's two children are paired with each other first; a root with no children is
		/// processed as a single leaf. Each dequeued node resolves its pending pairs, hands its
		/// accumulated force to its children and queues a left-right pair for the next level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  ComputeForces()
		{
			NodeList pending = new NodeList();
			if (Root.Left != null)
			{
				pending.add(Root.Left);
				pending.add(Root.Right);
				AddPair(Root.Left, Root.Right);
			}
			else
			{
				pending.add(Root);
			}
			while (!((java.util.List) pending).isEmpty())
			{
				TreeNode node = (TreeNode) pending.removeFirst();
				double inverse = 1 / node.Value;
				if (node.Left != null)
				{
					ResolveNodePairs(node, node.Left);
					ResolveNodePairs(node, node.Right);
					pending.add(node.Left);
					pending.add(node.Right);
					// The left child gets its Value share and the right child the remainder, so
					// the whole force is passed on. Example: node Value 10, left Value 4 and node
					// ExtentX 5 give left 2 and right 3.
					double share = node.Left.Value * inverse;
					double leftX = node.ExtentX * share;
					double leftY = node.ExtentY * share;
					node.Left.ExtentX = node.Left.ExtentX + leftX; node.Left.ExtentY = node.Left.ExtentY + leftY; node.Right.ExtentX = node.Right.ExtentX + (node.ExtentX - leftX); node.Right.ExtentY = node.Right.ExtentY + (node.ExtentY - leftY);
					AddPair(node.Left, node.Right);
				}
				else
				{
					// Leaf: each item resolves pairs filed on the leaf, takes its Value share of
					// the leaf's force and interacts directly with every later item of the leaf,
					// so each pair inside a leaf is counted once.
					for (int index = 0; index < node.Size; index++)
					{
						DetailedNode leaf = (DetailedNode) node.Children2[index];
						ResolveLeafPairs(node, leaf);
						double share = leaf.Value * inverse;
						leaf.ExtentX = leaf.ExtentX + node.ExtentX * share;
						leaf.ExtentY = leaf.ExtentY + node.ExtentY * share;
						for (int otherIndex = index + 1; otherIndex < node.Size; otherIndex++)
						{
							ApplyPairForce(leaf, (DetailedNode) node.Children2[otherIndex]);
						}
					}
				}
				// The node's pair list has been consumed and is emptied into the pool here.
				RecyclePairs(node);
			}
		}
		
		
		/// <summary>
		/// Returns pairs to the pool until it is full; any past capacity are dropped when the list
		/// is cleared.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  void  RecyclePairs(TreeNode node)
		{
			int count = node.Children.size();
			for (int index = 0; index < count && pairCount < this.pairPool.Length; index++)
			{
				pairPool[pairCount] = (EndpointPair2) node.Children.get(index); pairCount = pairCount + 1;
			}
			node.Children.clear();
		}
		
		
		/// <summary>
		/// Quickselect over nodes[low, high) by Score: rearranges the range so the item at the
		/// middle index has no larger Score before it and no smaller after it, and returns that
		/// index. Example: low 0 and high 5 give middle 2, with the two smallest Scores in slots 0
		/// and 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  int  SelectByScore(LayoutNode4[] nodes, int low, int high)
		{
			high += - 1;
			int done = 0;
			int result = 0;
			int middle = (low + high) / 2;
			while (done == 0)
			{
				if (high <= low)
				{
					result = middle;
					done = 1;
				}
				else if (high == low + 1)
				{
					if (nodes[low].Score > nodes[high].Score)
					{
						Swap(nodes, low, high);
					}
					result = middle;
					done = 1;
				}
				else
				{
					// Median of three: after these swaps nodes[low] holds the median of the low,
					// pivot and high entries, nodes[low + 1] one no larger and nodes[high] one no
					// smaller, so the inner scans stop at these sentinels without bounds checks.
					int pivot = (low + high) / 2;
					if (nodes[pivot].Score > nodes[high].Score)
					{
						Swap(nodes, pivot, high);
					}
					if (nodes[low].Score > nodes[high].Score)
					{
						Swap(nodes, low, high);
					}
					if (nodes[pivot].Score > nodes[low].Score)
					{
						Swap(nodes, pivot, low);
					}
					Swap(nodes, pivot, low + 1);
					int left = low + 1;
					int right = high;
					int crossed = 0;
					while (crossed == 0)
					{
						do 
						{
							left++;
						}
						while (nodes[low].Score > nodes[left].Score);
						do 
						{
							right += - 1;
						}
						while (nodes[right].Score > nodes[low].Score);
						if (right < left)
						{
							crossed = 1;
						}
						else
						{
							LayoutNode4 temp = nodes[left];
							nodes[left] = nodes[right];
							nodes[right] = temp;
						}
					}
					// The partitioning item lands in its final slot right; only the side holding
					// middle stays active, and when right equals middle both bounds move, which
					// ends the loop.
					Swap(nodes, low, right);
					if (right <= middle)
					{
						low = left;
					}
					if (right >= middle)
					{
						high = right - 1;
					}
				}
			}
			return result;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private  int  SelectByThreshold(LayoutNode4[] nodes, int low, int high)
		{
			high += - 1;
			int done = 0;
			int result = 0;
			int middle = (low + high) / 2;
			while (done == 0)
			{
				if (high <= low)
				{
					result = middle;
					done = 1;
				}
				else if (high == low + 1)
				{
					if (nodes[low].Threshold > nodes[high].Threshold)
					{
						Swap(nodes, low, high);
					}
					result = middle;
					done = 1;
				}
				else
				{
					int pivot = (low + high) / 2;
					if (nodes[pivot].Threshold > nodes[high].Threshold)
					{
						Swap(nodes, pivot, high);
					}
					if (nodes[low].Threshold > nodes[high].Threshold)
					{
						Swap(nodes, low, high);
					}
					if (nodes[pivot].Threshold > nodes[low].Threshold)
					{
						Swap(nodes, pivot, low);
					}
					Swap(nodes, pivot, low + 1);
					int left = low + 1;
					int right = high;
					int crossed = 0;
					while (crossed == 0)
					{
						do 
						{
							left++;
						}
						while (nodes[low].Threshold > nodes[left].Threshold);
						do 
						{
							right += - 1;
						}
						while (nodes[right].Threshold > nodes[low].Threshold);
						if (right < left)
						{
							crossed = 1;
						}
						else
						{
							LayoutNode4 temp = nodes[left];
							nodes[left] = nodes[right];
							nodes[right] = temp;
						}
					}
					Swap(nodes, low, right);
					if (right <= middle)
					{
						low = left;
					}
					if (right >= middle)
					{
						high = right - 1;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Exposes Root as a TSNode; the setter casts, so a non-null value that is not a TreeNode
		/// throws InvalidCastException.
		/// </summary>
		protected internal TSNode TreeRoot
		{
			get
			{
				return Root;
			}
			
			set
			{
				Root = (TreeNode) value;
			}
		}
	}
}
