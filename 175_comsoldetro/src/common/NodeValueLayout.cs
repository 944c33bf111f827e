/*
 * Supplies NodeGroupingLayout with its component algorithm and a value for each node. Components
 * whose nodes share a non-null value are merged, and setting a node again replaces its value.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class NodeValueLayout : GraphContainer
	{
		private GraphBinding layoutAlgorithm;
		private java.util.Map nodeValues;

		public NodeValueLayout(int capacity)
		{
			this.nodeValues = new TSHashMap(capacity);
		}

		public virtual void SetLayoutAlgorithm(GraphBinding algorithm)
		{
			this.layoutAlgorithm = algorithm;
		}

		public virtual void SetNodeValue(TSNode node, object value)
		{
			this.nodeValues.put(node, value);
		}

		public NodeValueLayout() : this(16)
		{
		}

		internal virtual GraphBinding GetLayoutAlgorithm()
		{
			return this.layoutAlgorithm;
		}

		internal virtual object GetNodeValue(TSNode node)
		{
			return this.nodeValues.get(node);
		}
	}
}
