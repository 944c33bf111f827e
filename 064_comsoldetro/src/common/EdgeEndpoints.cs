/*
 * Holds a source node and a target node for a graph object, set and read through overrides of the
 * base class's accessors, and prints the text of both nodes for GetDataName.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class EdgeEndpoints : AbstractGraphObject
	{
		private TSNode sourceNode;
		private TSNode targetNode;

		public EdgeEndpoints(PrinoVan prinoVan) : base(prinoVan)
		{
			InitializeFields();
		}

		/// <summary>
		/// Reports true even before SetSourceNode has been called, while the node is still null.
		/// </summary>
		internal override bool HasSourceNode()
		{
			return true;
		}

		internal override TSNode GetSourceNode()
		{
			return sourceNode;
		}

		internal override void SetSourceNode(TSNode tSNode)
		{
			sourceNode = tSNode;
		}

		internal override bool HasTargetNode()
		{
			return true;
		}

		internal override TSNode GetTargetNode()
		{
			return targetNode;
		}

		internal override void SetTargetNode(TSNode tSNode)
		{
			targetNode = tSNode;
		}

		protected internal override string GetDataName()
		{
			string sourceText;
			// An unset node prints as empty text; for example, a source A with no target gives
			// "\tsource node = A" and an empty target line.
			if (sourceNode != null)
			{
				sourceText = sourceNode.getText();
			}
			else
			{
				sourceText = "";
			}
			string targetText;
			if (targetNode != null)
			{
				targetText = targetNode.getText();
			}
			else
			{
				targetText = "";
			}
			return new StringBuilder().append("\tsource node = ").append(sourceText).append(TSSystem.eol)
				.append("\ttarget node = ")
				.append(targetText)
				.toString();
		}

		private void InitializeFields()
		{
		}
	}
}
