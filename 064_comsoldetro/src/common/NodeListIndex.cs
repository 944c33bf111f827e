/*
 * Holds one general list of entities and a per-node map of lists. Callers fill both through the
 * setters, and Reset returns them to an empty list and an empty map.
 */
using java.util;

namespace com.soldetro.common
{
	public class NodeListIndex : DescribedBase
	{
		private List clickedEntities;
		
		private Map clickedEntitiesMap;
		
		public NodeListIndex() : base()
		{
			// Starts as the shared immutable empty list, so adding to what GetEntries2 returns
			// before SetEntries is called throws.
			this.clickedEntities = Collections.EMPTY_LIST;
			this.clickedEntitiesMap = new com.soldetro.util.TSHashMap();
		}
		
		public virtual List GetEntries2()
		{
			return this.clickedEntities;
		}
		
		public virtual void SetEntries(List entities)
		{
			this.clickedEntities = entities;
		}
		
		public virtual List GetListsFor(com.soldetro.graph.TSNode tsnNode)
		{
			List list = (List) (object) this.clickedEntitiesMap.get((object) tsnNode);
			// A node with no stored list yields the shared empty list rather than null, so callers
			// can iterate without a null check.
			if (list == null)
			{
				return Collections.EMPTY_LIST;
			}
			return list;
		}
		
		public virtual void SetListFor(com.soldetro.graph.TSNode tsn, List nodes)
		{
			// Replaces any list stored earlier for the same node.
			this.clickedEntitiesMap.put((object) tsn, (object) nodes);
		}
		
		internal virtual void Reset()
		{
			this.clickedEntities = Collections.EMPTY_LIST;
			this.clickedEntitiesMap.clear();
		}
	}
}
