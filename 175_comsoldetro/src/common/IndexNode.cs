/*
 * A node of the skip list used by OrderedIndex: one value with a forward and a backward link per
 * level, its level count fixed by the array length at construction.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	internal class IndexNode : global::java.lang.Object
	{
		private IndexNode[] forward;

		private IndexNode[] backward;

		private object value;

		/// <summary>
		/// Value-less node, used by OrderedIndex as the list head.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndexNode(int levels)
			: this((object)null, levels)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndexNode(object value, int levels)
		{
			this.value = value;
			forward = new IndexNode[levels];
			backward = new IndexNode[levels];
			for (int level = 0; level < levels; level++)
			{
				forward[level] = null;
				backward[level] = null;
			}
		}

		public virtual object GetValue()
		{
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasForward(int level)
		{
			// Checks the level bound first, so a query above this node's height returns false
			// instead of indexing out of range.
			return Level() > level && forward[level] != null;
		}

		public virtual void SetForward(int level, IndexNode node)
		{
			forward[level] = node;
		}

		public virtual int Level()
		{
			return forward.Length;
		}

		public virtual IndexNode GetForward(int level)
		{
			return forward[level];
		}

		public virtual void SetBackward(int level, IndexNode node)
		{
			backward[level] = node;
		}

		public virtual IndexNode GetBackward(int level)
		{
			return backward[level];
		}
	}
}
