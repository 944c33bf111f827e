/*
 * Finds overlaps between the rectangles of two lists with one sweep over their merged and sorted
 * side entries. A separate interval tree of open entries is kept for each list. An opening side
 * from one list is tested only against the other list's open entries and then joins its own tree.
 * ProcessPair always receives the first list's rectangle as its first argument.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public abstract class TwoSetSweepBase : Object
	{
		public virtual void SweepPair(List list, List list2)
		{
			List sides = SweepHelper.CreateSideList(list);
			List sides2 = SweepHelper.CreateSideList(list2);
			List allSides = new NodeList(sides);
			allSides.addAll(sides2);
			TSSort.sort(allSides);
			Map map = SweepHelper.IndexLeftSides(allSides);
			Set firstSet = new NodeSet(list);
			IntervalTree tree = new IntervalTree(sides);
			IntervalTree tree2 = new IntervalTree(sides2);
			Iterator iterator = allSides.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				SideEntry entry = (SideEntry)iterator.next();
				// Membership in the first list decides which tree an entry uses, so a rectangle
				// present in both lists is handled as a first-list one.
				if (firstSet.contains(entry.GetRect()))
				{
					if (entry.GetSide() == 0)
					{
						List overlapping = tree2.FindOverlapping(entry);
						Iterator iterator2 = overlapping.iterator();
						while (true)
						{
							if (!iterator2.hasNext())
							{
								break;
							}
							SideEntry other = (SideEntry)iterator2.next();
							ProcessPair(entry.GetRect(), other.GetRect());
						}
						tree.Insert(entry);
					}
					else
					{
						tree.Remove((SideEntry)map.get(entry.GetRect()));
					}
				}
				else if (entry.GetSide() == 0)
				{
					List overlapping2 = tree.FindOverlapping(entry);
					Iterator iterator3 = overlapping2.iterator();
					while (true)
					{
						if (!iterator3.hasNext())
						{
							break;
						}
						SideEntry other2 = (SideEntry)iterator3.next();
						ProcessPair(other2.GetRect(), entry.GetRect());
					}
					tree2.Insert(entry);
				}
				else
				{
					tree2.Remove((SideEntry)map.get(entry.GetRect()));
				}
			}
		}

		public TwoSetSweepBase()
		{
		}

		protected internal abstract void ProcessPair(TSConstRect tscr1, TSConstRect tscr2);
	}
}
