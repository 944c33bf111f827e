/*
 * Prepares rectangle sides for a sweep. Each rectangle yields a left and a right SideEntry, and
 * the left entries can then be looked up by their rectangle.
 */
namespace com.soldetro.common
{
	using System;
	
	using TSConstRect = com.soldetro.drawing.geometry.TSConstRect;
	using TSArrayList = com.soldetro.util.TSArrayList;
	using TSHashMap = com.soldetro.util.TSHashMap;
	internal class SweepHelper:java.lang.Object
	{
		internal SweepHelper()
		{
		}
		internal static java.util.List CreateSideList(java.util.List list)
		{
			// Capacity is twice the input, since each rectangle adds two entries. The list comes
			// back in input order, not sorted.
			TSArrayList newList = new TSArrayList(list.size() * 2);
			java.util.Iterator it = list.iterator();
			
			while (it.hasNext())
			{
				TSConstRect rect = (TSConstRect) it.next();
				newList.add(new SideEntry(rect, 0));
				newList.add(new SideEntry(rect, 1));
			}
			return newList;
		}
		internal static java.util.Map IndexLeftSides(java.util.List list)
		{
			// Expects a list like CreateSideList's, where half the entries are left sides, hence
			// size / 2. A rectangle listed twice keeps its last left entry.
			TSHashMap result = new TSHashMap(list.size() / 2);
			java.util.Iterator it = list.iterator();
			
			while (it.hasNext())
			{
				SideEntry region = (SideEntry) it.next();
				if (region.GetSide() == 0)
					result.put(region.GetRect(), region);
			}
			return result;
		}
	}
}
