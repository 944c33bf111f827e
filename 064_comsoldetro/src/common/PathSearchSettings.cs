/*
 * Holds per-graph settings for a path search: start and finish nodes, a directed switch, integer
 * node values kept in a map here, and edge costs and flags kept on CostDirectedEdgeInfo wrappers
 * made by CreateEdgeWrapper. The Get/Set pairs read and write these stores, and every Has method
 * returns true. The edge casts rely on GetWrapper returning the wrapper this class created.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class PathSearchSettings:AbstractGraphObject
	{

		/// <summary>
		/// Although this starts false, the constructor sets it true, so a new instance reports
		/// IsUndirected as false.
		/// </summary>
		private bool directed = false;
		private TSNode startNode;
		private TSNode finishNode;
		private java.util.Map nodeValues;
		internal override bool IsUndirected()
		{

			return !directed;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override bool GetEdgeFlag(TSEdge tse)
		{
			// The flag is stored inverted: true means the wrapper is not marked Directed, and
			// SetEdgeFlag writes the inverse back.
			return !((CostDirectedEdgeInfo) GetWrapper(tse)).Directed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeValue(TSEdge tse)
		{
			return ((CostDirectedEdgeInfo) GetWrapper(tse)).Cost;
		}

		internal override TSNode GetStartNode()
		{

			return startNode;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetNodeValue(TSNode tsn)
		{
			// Nodes with no stored value read as 0.
			java.lang.Integer value = (java.lang.Integer) nodeValues.get(tsn);
			if (value != null)
			{
				return value.intValue();
			}
			return 0;
		}

		internal override TSNode GetFinishNode()
		{

			return finishNode;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeValue(TSEdge tse, int value)
		{
			((CostDirectedEdgeInfo) GetWrapper(tse)).Cost = value;
		}

		internal override void SetStartNode(TSNode tsn)
		{

			startNode = tsn;

		}

		internal override void SetFinishNode(TSNode tsn)
		{

			finishNode = tsn;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeNodeValues()
		{

			nodeValues = new TSHashMap(GetGraph().numberOfEdges());
			// This runs during construction, so searches stay directed until SetUndirected(true)
			// is called.
			directed = true;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathSearchSettings(PrinoVan tsg) :base(tsg)
		{

			InitializeNodeValues();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge edge)
		{

			return new CostDirectedEdgeInfo(edge, this);

		}

		internal override bool HasUndirected()
		{

			return true;

		}

		internal override void SetUndirected(bool undirected)
		{

			directed = !undirected;

		}

		internal override bool HasStartNode()
		{

			return true;

		}

		internal override bool HasFinishNode()
		{

			return true;

		}

		internal override bool HasEdgeValue()
		{

			return true;

		}

		internal override bool HasNodeValue()
		{

			return true;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNodeValue(TSNode tsn, int value)
		{
			nodeValues.put(tsn, new java.lang.Integer(value));
		}

		internal override bool HasEdgeFlag()
		{

			return true;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeFlag(TSEdge tse, bool flag)
		{
			// Stores !flag so that GetEdgeFlag returns the flag passed in here.
			GraphOwnedObject wrapper = GetWrapper(tse);
			((CostDirectedEdgeInfo) wrapper).Directed = !flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A missing start or finish node prints as empty text rather than failing.
			string startText = "";
			string finishText = "";
			if (startNode != null)
			{
				startText = startNode.getText();
			}
			if (finishNode != null)
			{
				finishText = finishNode.getText();
			}
			return (new java.lang.StringBuilder()).append("\tundirected = ").append((!(directed))?"true":"false").append(TSSystem.eol).append("\tstart node = ").append(startText).append(TSSystem.eol).append("\tfinishNode = ").append(finishText).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ReleaseResources()
		{
			// Clears this class's node values before the base releases its own resources.
			if (nodeValues != null)
			{
				nodeValues.clear();
			}
			base.ReleaseResources();
		}
	}
}
