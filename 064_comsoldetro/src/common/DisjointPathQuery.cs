/*
 * Holds the settings of a disjoint-path query on a graph: a start node, a finish node and a flag
 * for node-disjoint paths. Each Has method returns true and the matching Get and Set methods read
 * and write a private field, and GetDataName turns the three settings into text for a description.
 */
using System.Runtime.CompilerServices;
using System.Text;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class DisjointPathQuery : AbstractGraphObject
	{
		private TSNode startNode = null;

		private TSNode finishNode = null;

		/// <summary>
		/// Starts false; only SetNodeDisjointPaths changes it.
		/// </summary>
		private bool nodeDisjointPaths = false;

		private void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisjointPathQuery(PrinoVan tsg)
			: base(tsg)
		{
			Initialize();
		}

		internal override bool HasStartNode()
		{
			return true;
		}

		internal override TSNode GetStartNode()
		{
			return startNode;
		}

		internal override void SetStartNode(TSNode tsn)
		{
			startNode = tsn;
		}

		internal override bool HasFinishNode()
		{
			return true;
		}

		internal override TSNode GetFinishNode()
		{
			return finishNode;
		}

		internal override void SetFinishNode(TSNode tsn)
		{
			finishNode = tsn;
		}

		internal override bool HasNodeDisjointPaths()
		{
			return true;
		}

		internal override bool IsNodeDisjointPaths()
		{
			return nodeDisjointPaths;
		}

		internal override void SetNodeDisjointPaths(bool value)
		{
			nodeDisjointPaths = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			string text = (startNode != null ? startNode.getText() : "");
			// Each setting goes on its own tab-indented line; an unset node prints as empty text
			// instead of failing on null, and the flag prints as the word true or false.
			return new StringBuilder().Append("\ttstart node = ").Append(text).Append(TSSystem.eol).Append("\tfinish node = ").Append((finishNode != null ? finishNode.getText() : "")).Append(TSSystem.eol).Append("\tnode disjoint paths = ").Append(nodeDisjointPaths ? "true" : "false")
				.ToString();
		}
	}
}
