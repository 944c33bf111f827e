/*
 * Holds per-container node state: an enabled flag that starts true, a level that starts at zero,
 * and two independent sets recording which nodes are selected and which are marked.
 */
using com.soldetro.graph;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	public class NodeStateBase : GraphContainer
	{
		internal Set SelectedNodes;

		internal Set MarkedNodes;

		private bool enabled;

		private int level;

		public NodeStateBase()
		{
			enabled = true;
			level = 0;
			SelectedNodes = new NodeSet();
			MarkedNodes = new NodeSet();
		}

		public virtual void SetLevel(int i)
		{
			level = i;
		}

		/// <summary>
		/// Passing false for a node that is not selected changes nothing, and selecting a node
		/// twice keeps one entry, as the set contract requires.
		/// </summary>
		public virtual void SetSelected(TSNode tsn, bool b)
		{
			int flag = (b ? 1 : 0);
			if (flag != 0)
			{
				SelectedNodes.add(tsn);
			}
			else
			{
				SelectedNodes.remove(tsn);
			}
		}

		public virtual void SetMarked(TSNode tsn, bool b)
		{
			int flag = (b ? 1 : 0);
			if (flag != 0)
			{
				MarkedNodes.add(tsn);
			}
			else
			{
				MarkedNodes.remove(tsn);
			}
		}

		public virtual bool IsSelected(TSNode tsn)
		{
			return SelectedNodes.contains(tsn);
		}

		public virtual int GetLevel()
		{
			return level;
		}

		public virtual bool IsMarked(TSNode tsn)
		{
			return MarkedNodes.contains(tsn);
		}

		public virtual bool IsEnabled()
		{
			return enabled;
		}

		public virtual void SetEnabled(bool b)
		{
			int flag = (b ? 1 : 0);
			enabled = flag != 0;
		}
	}
}
