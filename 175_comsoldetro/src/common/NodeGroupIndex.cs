/*
 * Assigns nodes to numbered groups: each inner list of the edge-list collection forms one group.
 * BuildNodeGroupMap numbers the groups from 1 in list order so that GetNodeGroup can look a node
 * up. Lengths and points are separate lists set from outside and read with 1-based indices, so
 * index 1 returns the first element.
 */
using java.util;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class NodeGroupIndex : GraphObjectBase
	{
		public virtual double GetLength(int index)
		{
			return ((java.lang.Double)this.lengths.get(index - 1)).doubleValue();
		}

		public virtual java.util.List GetEdgeLists()
		{
			return this.edgeLists;
		}

		public virtual TSConstPoint GetPoint(int index)
		{
			return (TSConstPoint)this.points.get(index - 1);
		}

		internal NodeGroupIndex()
		{
			this.Reset();
		}

		internal virtual void SetEdgeLists(java.util.List edgeLists)
		{
			this.edgeLists = edgeLists;
		}

		internal virtual void SetPoints(java.util.List points)
		{
			this.points = points;
		}

		internal virtual void BuildNodeGroupMap()
		{
			// Groups start at 1, so lists [[a, b], [c]] give a→1, b→1, c→2. A node found in
			// several lists keeps the number of the last one, because put overwrites.
			int group = 1;
			this.nodeGroups = new TSHashMap();
			Iterator iterator = this.edgeLists.iterator();
			while (iterator.hasNext())
			{
				java.util.List list = (java.util.List)iterator.next();
				Iterator nodeIterator = list.iterator();
				while (nodeIterator.hasNext())
				{
					TSNode node = (TSNode)nodeIterator.next();
					this.nodeGroups.put(node, new java.lang.Integer(group));
				}
				group++;
			}
		}

		internal virtual void SetLengths(java.util.List lengths)
		{
			this.lengths = lengths;
		}

		private void Reset()
		{
			this.edgeLists = null;
		}

		public virtual int GetNodeGroup(TSNode node)
		{
			// Requires BuildNodeGroupMap to have run since the last ClearCaches, and the node must
			// be in one of the lists; otherwise there is no entry to unbox.
			return ((java.lang.Integer)this.nodeGroups.get(node)).intValue();
		}

		protected internal virtual string Describe()
		{
			int count;
			if (this.edgeLists != null)
			{
				count = this.edgeLists.size();
			}
			else
			{
				count = 0;
			}
			return new java.lang.StringBuilder().append("edge list has ").append(count).append(" elements").toString();
		}

		protected internal override void ClearCaches()
		{
			if (this.nodeGroups != null)
			{
				this.nodeGroups.clear();
			}
			base.ClearCaches();
		}

		private java.util.List edgeLists;

		private java.util.Map nodeGroups;

		private java.util.List lengths;

		private java.util.List points;
	}
}
