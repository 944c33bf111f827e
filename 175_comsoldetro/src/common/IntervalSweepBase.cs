/*
 * Finds overlapping rectangles with a sweep over their sorted side entries. Each opening side is
 * tested against the entries currently open in an interval tree and then inserted. Each other side
 * removes the open entry for its rectangle. Subclasses receive every overlapping pair through
 * ProcessPair.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public abstract class IntervalSweepBase : Object
	{
		protected internal abstract void ProcessPair(TSConstRect tscr1, TSConstRect tscr2);

		public IntervalSweepBase()
		{
		}

		public virtual void SweepList(List list)
		{
			List sides = SweepHelper.CreateSideList(list);
			TSSort.sort(sides);
			Map map = SweepHelper.IndexLeftSides(sides);
			IntervalTree tree = new IntervalTree(sides);
			Iterator iterator = sides.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				SideEntry entry = (SideEntry)iterator.next();
				if (entry.GetSide() == 0)
				{
					List overlapping = tree.FindOverlapping(entry);
					Iterator overlappingIterator = overlapping.iterator();
					while (true)
					{
						if (!overlappingIterator.hasNext())
						{
							break;
						}
						SideEntry other = (SideEntry)overlappingIterator.next();
						ProcessPair(entry.GetRect(), other.GetRect());
					}
					tree.Insert(entry);
				}
				else
				{
					// Removes the entry the map indexes for this rectangle rather than the current
					// closing entry.
					tree.Remove((SideEntry)map.get(entry.GetRect()));
				}
			}
		}
	}
}
