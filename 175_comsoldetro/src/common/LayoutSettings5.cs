/*
 * Carries a spacing factor, 1.0 by default, and an optional node list; a null list leaves the
 * choice of nodes to the consumer.
 */
using java.util;

namespace com.soldetro.common
{
	public class LayoutSettings5 : GraphReference
	{
		public virtual void SetSpacing(double value)
		{
			spacing = value;
		}

		public virtual void SetNodes(List value)
		{
			nodes = value;
		}

		public virtual double GetSpacing()
		{
			return spacing;
		}

		public virtual List GetNodes()
		{
			return nodes;
		}

		private double spacing = 1.0;

		private List nodes = null;

		public LayoutSettings5()
		{
		}
	}
}
