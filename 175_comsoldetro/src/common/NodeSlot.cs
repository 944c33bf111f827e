/*
 * Holds a position value and two node lists, left and right. Callers can add to the lists one node
 * at a time or replace them wholesale.
 */
namespace com.soldetro.common
{
	using System;

	public class NodeSlot:java.lang.Object
	{
		private java.util.List leftNodes;
		private java.util.List rightNodes;
		private double position;
		public NodeSlot()
		{
			leftNodes = new NodeList();
			rightNodes = new NodeList();
		}
		public virtual void  AddLeftNode(com.soldetro.graph.TSNode tsn)
		{
			leftNodes.add(tsn);
		}
		public virtual void  AddRightNode(com.soldetro.graph.TSNode tsn)
		{
			rightNodes.add(tsn);
		}
		public virtual void  SetPosition(double d)
		{
			position = d;
		}
		/// <summary>
		/// Returns the stored list itself, so the caller's changes show up in this slot.
		/// </summary>
		public virtual java.util.List GetLeftNodes()
		{
			return leftNodes;
		}
		/// <summary>
		/// Replaces the reference, so later AddLeftNode calls append to the given list.
		/// </summary>
		public virtual void  SetLeftNodes(java.util.List l)
		{
			leftNodes = l;
		}
		public virtual java.util.List GetRightNodes()
		{
			return rightNodes;
		}
		public virtual void  SetRightNodes(java.util.List l)
		{
			rightNodes = l;
		}
		public virtual double GetPosition()
		{
			return position;
		}
	}
}
