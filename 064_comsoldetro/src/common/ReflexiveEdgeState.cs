using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	/// <exclude/>
	internal class ReflexiveEdgeState : NodeBackedObject
	{
		/// <summary>
		/// Copy and original both start as the node itself, so a state with no separate copy still
		/// reports a node for each role.
		/// </summary>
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
			string text;
			if (CopyNode != null)
			{
				text = CopyNode.getText();
			}
			else
			{
				text = "";
			}
			string text2;
			if (OriginalNode != null)
			{
				text2 = OriginalNode.getText();
			}
			else
			{
				text2 = "";
			}
			// A null edge list is reported as zero elements rather than failing.
			int num = ReflexiveEdges != null ? ReflexiveEdges.size() : 0;
			string text3 = base.DescribeOwner();
			// The capacity estimate covers the three line breaks, both node texts and 64
			// characters of fixed labels and digits; it only presizes the builder and never limits
			// the output.
			int num2 = text3.Length + 3 * TSSystem.eol.Length + text.Length + text2.Length + 64;
			StringBuilder stringBuilder = new StringBuilder(num2);
			stringBuilder.append(text3);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\treflexive edge list has ");
			stringBuilder.append(num);
			stringBuilder.append(" elements");
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tcopyNode = ");
			stringBuilder.append(text);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\toriginalNode = ");
			stringBuilder.append(text2);
			return stringBuilder.ToString();
		}

		internal TSNode CopyNode;

		internal TSNode OriginalNode;

		internal TSDList ReflexiveEdges;
	}
}
