/*
 * Node shared by the tree and its sorted list: Left and Right hold tree structure, Previous and
 * Next the in-order neighbours, and Height the subtree height. A leaf has height 0, and GetHeight
 * counts a missing child as -1.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.util
{
	public class TSAVLTreeElement : System.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAVLTreeElement(object obj)
		{
			InitBlock();
			Value = obj;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void UpdateHeight()
		{
			// Reads the children's stored heights, so they must be current first; a node with two
			// empty children gets max(-1, -1) + 1 = 0.
			Height = Math.Max(GetHeight(Left), GetHeight(Right)) + 1;
		}
		
		internal static int GetHeight(TSAVLTreeElement element)
		{
			if (element != null)
				return element.Height;
			return - 1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAVLTreeElement():this((object) null)
		{
		}
		
		internal virtual object GetValue()
		{
			return Value;
		}
		
		internal virtual TSAVLTreeElement GetLeft()
		{
			return Left;
		}
		
		internal virtual TSAVLTreeElement GetRight()
		{
			return Right;
		}
		
		internal virtual TSAVLTreeElement GetNext()
		{
			return Next;
		}
		
		internal virtual TSAVLTreeElement GetPrevious()
		{
			return Previous;
		}

		internal TSAVLTreeElement Left;
		internal TSAVLTreeElement Right;
		internal TSAVLTreeElement Next;
		internal TSAVLTreeElement Previous;
		internal int Height;
		internal object Value;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitBlock()
		{
			Left = null;
			Right = null;
			Next = null;
			Previous = null;
			Height = 0;
		}
	}
}
