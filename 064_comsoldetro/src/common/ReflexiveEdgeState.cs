/*
 * Per-node state that sets both its copy node and its original node to the node it is built for,
 * and gives it a new reflexive edge list. DescribeOwner adds the list size and both nodes' text to
 * the base description, using an empty string for a null node.
 */
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	/// <exclude/>
	internal class ReflexiveEdgeState : NodeBackedObject
	{
		internal ReflexiveEdgeState(TSNode node, AlgorithmData data)
			: base(node, data)
		{
			Initialize();
			CopyNode = node;
			OriginalNode = node;
		}

		private void Initialize()
		{
			ReflexiveEdges = new TSDList();
		}

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		internal override string DescribeOwner()
		{
			string copyNodeText;
			if (CopyNode != null)
			{
				copyNodeText = CopyNode.getText();
			}
			else
			{
				copyNodeText = "";
			}
			string originalNodeText;
			if (OriginalNode != null)
			{
				originalNodeText = OriginalNode.getText();
			}
			else
			{
				originalNodeText = "";
			}
			// A null list is reported as 0 elements instead of being dereferenced.
			int reflexiveEdgeCount = ReflexiveEdges != null ? ReflexiveEdges.size() : 0;
			string baseText = base.DescribeOwner();
			// Capacity covers three line breaks, both node texts and 64 spare chars for the labels
			// and count.
			int capacity = baseText.Length + 3 * TSSystem.eol.Length + copyNodeText.Length + originalNodeText.Length + 64;
			StringBuilder stringBuilder = new StringBuilder(capacity);
			stringBuilder.append(baseText);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\treflexive edge list has ");
			stringBuilder.append(reflexiveEdgeCount);
			stringBuilder.append(" elements");
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tcopyNode = ");
			stringBuilder.append(copyNodeText);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\toriginalNode = ");
			stringBuilder.append(originalNodeText);
			return stringBuilder.ToString();
		}

		internal TSNode CopyNode;

		internal TSNode OriginalNode;

		internal TSDList ReflexiveEdges;
	}
}
