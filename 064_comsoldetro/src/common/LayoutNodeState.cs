/*
 * A mutable holder of a source TSNode, a target TSNode and a weight, all left at their default
 * values by the constructor.
 */
using com.soldetro.graph;

namespace com.soldetro.common
{
	internal class LayoutNodeState : java.lang.Object
	{
		internal TSNode SourceNode;

		internal TSNode TargetNode;

		internal double Weight;

		private void Initialize()
		{
		}

		internal LayoutNodeState()
			: base()
		{
			Initialize();
		}
	}
}
