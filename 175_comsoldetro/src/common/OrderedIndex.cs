/*
 * A skip list ordered by the given comparator, with a map from item to node so Remove, First and
 * Last find an item without a search. NodeOrdering2 uses it to track the active items and read
 * each new item's neighbors.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class OrderedIndex : global::java.lang.Object
	{
		private IndexNode head;

		private global::java.util.Map nodes;

		private global::java.util.Comparator comparator;

		/// <summary>
		/// Seeded with 0, so node heights, and thus the list's shape, repeat from run to run.
		/// </summary>
		private global::java.util.Random random;

		private const int MaxLevel = 32;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RandomLevel()
		{
			int level = 1;
			// Each added level has probability one half: draws 0, 0, 1 give level 3, and the
			// result stays within 1 to 32.
			while (level < MaxLevel && random.nextInt(2) == 0)
			{
				level++;
			}
			return level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderedIndex(global::java.util.Comparator comparator)
		{
			this.comparator = comparator;
			head = new IndexNode(MaxLevel);
			nodes = new TSHashMap();
			random = new global::java.util.Random(0L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Insert(object item)
		{
			// An item already present is ignored. The descent starts at the top level and advances
			// while the item compares greater than the next node, so an item equal to existing
			// ones goes before them; links are made only on the new node's own levels.
			if (!nodes.containsKey(item))
			{
				IndexNode node = new IndexNode(item, RandomLevel());
				nodes.put(item, node);
				IndexNode current = head;
				int level = MaxLevel - 1;
				while (level >= 0)
				{
					if (!current.HasForward(level))
					{
						if (node.Level() > level)
						{
							current.SetForward(level, node);
							node.SetBackward(level, current);
						}
						level--;
					}
					else
					{
						IndexNode following = current.GetForward(level);
						if (comparator.compare(item, following.GetValue()) <= 0)
						{
							if (node.Level() > level)
							{
								node.SetForward(level, following);
								following.SetBackward(level, node);
								current.SetForward(level, node);
								node.SetBackward(level, current);
							}
							level--;
						}
						else
						{
							current = following;
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Remove(object item)
		{
			IndexNode node = (IndexNode)nodes.@get(item);
			if (node != null)
			{
				for (int level = 0; level < node.Level(); level++)
				{
					IndexNode previous = node.GetBackward(level);
					IndexNode next = null;
					if (node.HasForward(level))
					{
						next = node.GetForward(level);
					}
					previous.SetForward(level, next);
					if (next != null)
					{
						next.SetBackward(level, previous);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object First(object item)
		{
			IndexNode node = (IndexNode)nodes.@get(item);
			object result = null;
			if (node != null && node.HasForward(0))
			{
				result = node.GetForward(0).GetValue();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Last(object item)
		{
			IndexNode node = (IndexNode)nodes.@get(item);
			object result = null;
			if (node != null)
			{
				// The first item's backward link is the head, whose value is null, so null comes
				// back for it as well as for an unknown item.
				result = node.GetBackward(0).GetValue();
			}
			return result;
		}
	}
}
