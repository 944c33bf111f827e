/*
 * Keeps objects in a height-balanced binary search tree ordered by the subclass's cmp. It also
 * threads the same nodes into a doubly linked list in sorted order, through FirstNode, LastNode
 * and each node's Next and Previous. insert and remove first walk down from RootNode, recording
 * the visited ancestors in pathNodes, then relink the tree and the list. Each then calls
 * Rebalance, which climbs that recorded path bottom-up and rotates where needed. pathNodes and
 * pathLength are instance state rewritten by every insert and remove, so those calls must not
 * overlap on one tree.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.util
{
	public abstract class TSAVLTree : System.Object
	{
		/// <summary>
		/// Object-typed view of RootNode; the setter casts, so assigning anything other than a
		/// TSAVLTreeElement or null throws InvalidCastException.
		/// </summary>
		protected internal object root
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.RootNode;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.RootNode = (TSAVLTreeElement) value;
			}
		}
		/// <summary>
		/// Object-typed views of FirstNode and LastNode, the smallest and largest elements under
		/// cmp, with the same casting setters as root.
		/// </summary>
		protected internal object first
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.FirstNode;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.FirstNode = (TSAVLTreeElement) value;
			}
			
		}
		protected internal object last
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.LastNode;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.LastNode = (TSAVLTreeElement) value;
			}
			
		}

		/// <summary>
		/// Ancestors of the node being inserted or removed, root first; only the first pathLength
		/// entries are valid, and the array's length bounds how deep a recorded path can go.
		/// </summary>
		private TSAVLTreeElement[] pathNodes;
		private int pathLength;
		internal TSAVLTreeElement FirstNode;
		internal TSAVLTreeElement LastNode;
		internal TSAVLTreeElement RootNode;
		/// <summary>
		/// cmp must return exactly these values: insert treats any result other than -1 or 1 as
		/// equal, and remove and Rebalance test for exactly -1.
		/// </summary>
		protected internal const int LESS = - 1;
		protected internal const int EQUAL = 0;
		protected internal const int GREATER = 1;
		
		protected internal abstract int cmp(object obj1, object obj2);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Rebalance()
		{
			// Walks from the deepest recorded ancestor up to the root, with balance = right height
			// - left height and an empty side counting -1. Example: after inserting 1, 2, 3 the
			// path is [1, 2], node 2 grows to height 1, and node 1 then has balance 1 - (-1) = 2,
			// so it is rotated left and 2 becomes the root.
			int i = pathLength - 1;
			while (i >= 0)
			{
				TSAVLTreeElement node = pathNodes[i];
				int oldHeight = node.Height;
				int balance = TSAVLTreeElement.GetHeight(node.Right) - TSAVLTreeElement.GetHeight(node.Left);
				if (Math.Abs(balance) == 2)
				{
					if (balance == 2)
						node = RotateLeft(node);
					else
						node = RotateRight(node);
					// The rotated subtree has a new top node, so the link to the old one must be
					// redirected: RootNode at the top of the path, otherwise the parent side
					// chosen by comparing values.
					if (i == 0)
						RootNode = node;
					else
					{
						TSAVLTreeElement parent = pathNodes[i - 1];
						if (cmp(node.Value, parent.Value) == -1)
							parent.Left = node;
						else
							parent.Right = node;
					}
				}
				// The rotation helpers leave the returned top node's height stale, so it is
				// recomputed here; once a subtree's height is unchanged no ancestor's height can
				// change, so the climb stops early.
				node.UpdateHeight();
				if (node.Height == oldHeight)
					break;
				i--;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSAVLTreeElement RotateLeft(TSAVLTreeElement node)
		{
			// Single left rotation: the right child becomes the top and the old top takes over its
			// inner subtree. If that leaves the new top two levels taller on its left,
			// RotateLeftRight finishes a double rotation around node's old right-left grandchild.
			TSAVLTreeElement right = node.Right;
			node.Right = right.Left;
			right.Left = node;
			node.UpdateHeight();
			int balance = TSAVLTreeElement.GetHeight(right.Right) - node.Height;
			if (balance == - 2)
			{
				return RotateLeftRight(right);
			}
			return right;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSAVLTreeElement RotateRight(TSAVLTreeElement node)
		{
			// Mirror of RotateLeft: the left child becomes the top, and a resulting balance of +2
			// hands off to RotateRightLeft to finish the double rotation.
			TSAVLTreeElement left = node.Left;
			node.Left = left.Right;
			left.Right = node;
			node.UpdateHeight();
			int balance = node.Height - TSAVLTreeElement.GetHeight(left.Left);
			if (balance == 2)
			{
				return RotateRightLeft(left);
			}
			return left;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSAVLTreeElement RotateRightLeft(TSAVLTreeElement node)
		{
			// Lifts node.Right.Left to the top, with node on its left and node's old right child
			// on its right, splitting the pivot's subtrees between them; only the two lower nodes
			// get new heights here, and Rebalance updates the pivot.
			TSAVLTreeElement right = node.Right;
			TSAVLTreeElement pivot = right.Left;
			node.Right = pivot.Left;
			right.Left = pivot.Right;
			pivot.Left = node;
			pivot.Right = right;
			node.UpdateHeight();
			right.UpdateHeight();
			return pivot;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSAVLTreeElement RotateLeftRight(TSAVLTreeElement node)
		{
			// Mirror of RotateRightLeft: lifts node.Left.Right above node and node's old left
			// child.
			TSAVLTreeElement left = node.Left;
			TSAVLTreeElement pivot = left.Right;
			node.Left = pivot.Right;
			left.Right = pivot.Left;
			pivot.Right = node;
			pivot.Left = left;
			node.UpdateHeight();
			left.UpdateHeight();
			return pivot;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAVLTree()
		{
			InitBlock();
			// Each tree gets its own path buffer; the internal constructor instead takes a
			// caller's array, which must be long enough for the tree's depth.
			pathNodes = new TSAVLTreeElement[100];
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TSAVLTree(TSAVLTreeElement[] path)
		{
			InitBlock();
			pathNodes = path;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool insert(object obj)
		{
			// The path ends with the node that becomes the new node's parent, so Rebalance starts
			// there.
			pathLength = 0;
			TSAVLTreeElement node = this.RootNode;
			while (node != null)
			{
				pathNodes[pathLength] = node;
				pathLength++;
				switch (cmp(obj, node.Value))
				{
					
					case - 1: 
						node = node.Left;
						break;
					
					case 1: 
						node = node.Right;
						break;
					
					default: 
						// Duplicates are rejected with false, leaving the tree, list and heights
						// untouched.
						return false;
					
				}
			}
			
			TSAVLTreeElement newNode = new TSAVLTreeElement(obj);
			if (pathLength == 0)
			{
				this.RootNode = newNode;
				FirstNode = newNode;
				LastNode = newNode;
				return true;
			}
			TSAVLTreeElement parent = pathNodes[pathLength - 1];
			// A new left child sits just before its parent in sorted order, so it is spliced in
			// after parent.Previous; a new right child sits just after the parent. Example:
			// inserting 5 left of parent 7 whose Previous is 3 gives the list 3, 5, 7.
			if (cmp(obj, parent.Value) == - 1)
			{
				parent.Left = newNode;
				if (parent == FirstNode)
					FirstNode = newNode;
				else
				{
					newNode.Previous = parent.Previous;
					newNode.Previous.Next = newNode;
				}
				parent.Previous = newNode;
				newNode.Next = parent;
			}
			else
			{
				parent.Right = newNode;
				if (parent == LastNode)
					LastNode = newNode;
				else
				{
					newNode.Next = parent.Next;
					newNode.Next.Previous = newNode;
				}
				parent.Next = newNode;
				newNode.Previous = parent;
			}
			Rebalance();
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool remove(object obj)
		{
			// Unlike insert, the path stops short of the matching node, so its last entry is the
			// match's parent.
			pathLength = 0;
			TSAVLTreeElement node = this.RootNode;
			while (node != null)
			{
				int i = cmp(obj, node.Value);
				if (i == 0)
					break;
				pathNodes[pathLength] = node;
				pathLength++;
				if (i == - 1)
					node = node.Left;
				else
					node = node.Right;
			}
			if (node == null)
				return false;
			TSAVLTreeElement child;
			// A node with two children keeps its place and takes the value of its in-order
			// successor, the leftmost node of its right subtree. That successor, which has no left
			// child, is the node unlinked below, and the path is extended through its ancestors so
			// Rebalance starts from its parent.
			if (node.Left != null && node.Right != null)
			{
				pathNodes[pathLength] = node;
				pathLength++;
				child = node.Right;
				while (child.Left != null)
				{
					pathNodes[pathLength] = child;
					pathLength++;
					child = child.Left;
				}
				node.Value = child.Value;
				node = child;
			}
			// The physical node leaves the sorted list; when a value was copied up, this is the
			// successor, so the surviving node's Next skips to whatever followed it.
			if (node == LastNode)
				LastNode = node.Previous;
			else
				node.Next.Previous = node.Previous;
			if (node == FirstNode)
				FirstNode = node.Next;
			else
				node.Previous.Next = node.Next;
			// At most one child remains here, and it takes the removed node's place under its
			// parent or as the new root.
			child = node.Left;
			if (child == null)
				child = node.Right;
			if (pathLength > 0)
			{
				TSAVLTreeElement parent = pathNodes[pathLength - 1];
				if (parent.Left == node)
					parent.Left = child;
				else
					parent.Right = child;
			}
			else
				this.RootNode = child;
			Rebalance();
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitBlock()
		{
			RootNode = null;
			FirstNode = null;
			LastNode = null;
		}
	}
}
