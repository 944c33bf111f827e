/*
 * Per-node search state built on ReflexiveEdgeState: a cost, a touched flag and a parent edge.
 * CurrentCost starts at int.MaxValue, the largest int, so a cost compared against an untouched
 * node's cost is never greater.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	internal class PathSearchNode : ReflexiveEdgeState
	{
		internal PathSearchNode(TSNode node, DisconnectedGraphData data)
			: base(node, data)
		{
			InitializeCost();
		}

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		internal override string DescribeOwner()
		{
			string edgeText;
			if (ParentEdge != null)
			{
				edgeText = ParentEdge.getText();
			}
			else
			{
				edgeText = "";
			}
			string ownerText = base.DescribeOwner();
			// Capacity covers two line breaks, both texts and 128 spare chars for labels and
			// numbers; a short estimate only makes the builder grow.
			int capacity = ownerText.Length + 2 * TSSystem.eol.Length + edgeText.Length + 128;
			StringBuilder stringBuilder = new StringBuilder(capacity);
			stringBuilder.append(ownerText);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tcurrent cost = ");
			stringBuilder.append(CurrentCost);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\ttouched = ");
			stringBuilder.append(Touched);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tparent edge is ");
			stringBuilder.append(edgeText);
			return stringBuilder.ToString();
		}

		internal int CurrentCost;

		internal bool Touched;

		internal TSEdge ParentEdge;

		private void InitializeCost()
		{
			CurrentCost = int.MaxValue;
		}
	}
}
