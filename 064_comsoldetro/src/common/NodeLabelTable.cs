/*
 * Per-traversal table of node results: a node list plus two maps keyed by node, one to an integer
 * and one to a parent edge. ShortestPathAlgorithm hands it to a traversal, then reads the integers
 * and parent edges back.
 */
using System;
using com.soldetro.graph;
namespace com.soldetro.common
{
	
	public class NodeLabelTable : DescribedBase
	{
		
		private java.util.List nodes;
		
		
		private java.util.Map numberOfIncomingEdgesUnprocessedMap;
		
		
		private java.util.Map parentMap;

		[Obsolete]
		public NodeLabelTable() : this(48)
		{
		}
		
		
		public NodeLabelTable(int capacity)
		{
			nodes = new com.soldetro.util.TSArrayList(capacity / 1);
			numberOfIncomingEdgesUnprocessedMap = new com.soldetro.util.TSHashMap(capacity / 1);
			parentMap = new com.soldetro.util.TSHashMap(capacity / 1);
		}
		
		
		public virtual java.util.List NodeList()
		{
			return nodes;
		}
		
		
		/// <summary>
		/// Returns 0 for a node with no stored value, so callers cannot tell an unset node from one
		/// stored as 0.
		/// </summary>
		public virtual int GetNodeIndex(TSNode tsn)
		{
			int result;
			
			java.lang.Integer integer = (java.lang.Integer) numberOfIncomingEdgesUnprocessedMap.get(tsn);
			
			if (integer != null)
			{
				result = integer.intValue();
			}
			else
			{
				result = 0;
			}
			return result;
		}
		
		
		/// <summary>
		/// Empties both maps and then the base state; only ClearAll clears the node list here.
		/// </summary>
		public override void Clear()
		{
			numberOfIncomingEdgesUnprocessedMap.clear();
			parentMap.clear();
			base.Clear();
		}
		
		
		internal virtual TSEdge GetParentEdge(TSNode tsn)
		{
			return (TSEdge) parentMap.get(tsn);
		}
		
		
		internal virtual void SetNodeIndex(TSNode tsn, int i)
		{
			numberOfIncomingEdgesUnprocessedMap.put(tsn, new java.lang.Integer(i));
		}
		
		
		internal virtual void SetParentEdge(TSNode tsn, TSEdge tse)
		{
			parentMap.put(tsn, tse);
		}
		
		
		internal virtual void ClearAll()
		{
			nodes.clear();
			numberOfIncomingEdgesUnprocessedMap.clear();
			parentMap.clear();
		}
		
		
		protected internal override string GetDataName()
		{
			int i;
			
			if (nodes != null)
			{
				i = nodes.size();
			}
			else
			{
				i = 0;
			}
			return "\tnode list has " + i + " nodes";
		}
	}
}
