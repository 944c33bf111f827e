/*
 * Carries a node map, a node list and a node set for a layout; the map and list start null and can
 * be set only from within the assembly.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	public class LayoutCollections : GraphObjectBase
	{
		private Map nodeMap;

		private List nodeList;

		private Set nodeSet;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutCollections()
		{
			// The shared empty set can't be added to, so adding fails until SetNodeSet replaces
			// it.
			nodeSet = java.util.Collections.EMPTY_SET;
			GC.KeepAlive(this);
		}

		public virtual List GetNodeList()
		{
			return nodeList;
		}

		public virtual Map GetNodeMap()
		{
			return nodeMap;
		}

		internal virtual void SetNodeMap(Map map)
		{
			nodeMap = map;
		}

		internal virtual void SetNodeList(List l)
		{
			nodeList = l;
		}

		public virtual void SetNodeSet(Set s)
		{
			nodeSet = s;
		}

		public virtual Set GetNodeSet()
		{
			return nodeSet;
		}
	}
}
