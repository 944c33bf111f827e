/*
 * Maps nodes to one double and edges to two, a left and a right value. The Allocate methods must
 * run before any get or set, because the maps start out null. ClearValues empties whichever maps
 * exist.
 */
namespace com.soldetro.common
{
	using System;

	using TSHashMap = com.soldetro.util.TSHashMap;
	public class SweepValueStore:GraphHolder2
	{
		private java.util.Map leftEdgeValues;
		private java.util.Map rightEdgeValues;
		private java.util.Map nodeValues;
		public SweepValueStore()
		{
		}
		public virtual void  AllocateNodeValues(int s)
		{
			 nodeValues = new TSHashMap(s);
		}
		/// <summary>
		/// Both edge maps get the same initial capacity. Any previously stored edge values are
		/// dropped.
		/// </summary>
		public virtual void  AllocateEdgeValues(int s)
		{
			 rightEdgeValues = new TSHashMap(s);
			 leftEdgeValues = new TSHashMap(s);
		}
		/// <summary>
		/// An edge with no stored left value makes the unboxing call fail, so callers must set it
		/// first. GetRightEdgeValue behaves the same way.
		/// </summary>
		internal virtual double GetLeftEdgeValue(com.soldetro.graph.TSEdge tse)
		{
			return ((java.lang.Double) leftEdgeValues.get(tse)).doubleValue();
		}
		public virtual void  SetLeftEdgeValue(com.soldetro.graph.TSEdge tse, double d)
		{
			 leftEdgeValues.put(tse, new java.lang.Double(d));
		}
		internal virtual double GetRightEdgeValue(com.soldetro.graph.TSEdge tse)
		{
			return ((java.lang.Double) rightEdgeValues.get(tse)).doubleValue();
		}
		public virtual void  SetRightEdgeValue(com.soldetro.graph.TSEdge tse, double d)
		{
			 rightEdgeValues.put(tse, new java.lang.Double(d));
		}
		public virtual void  SetNodeValue(com.soldetro.graph.TSNode tsn, double d)
		{
			 nodeValues.put(tsn, new java.lang.Double(d));
		}
		internal virtual double GetNodeValue(com.soldetro.graph.TSNode tsn)
		{
			// A node with no stored value reads as 0.
			java.lang.Double back = (java.lang.Double) nodeValues.get(tsn);
			if (back != null)
				return back.doubleValue();
			return 0;
		}
		protected internal override void  ClearValues()
		{

			if (leftEdgeValues != null)
				leftEdgeValues.clear();
			if (rightEdgeValues != null)
				rightEdgeValues.clear();
			if (nodeValues != null)
				nodeValues.clear();
			base.finalize();
		}
	}
}
