/*
 * Hooks GraphLayoutBase into an owning ConstraintLayout: the preparation before each graph's
 * layout and the step after it are forwarded to the owner's PrepareLayout and
 * PrepareLayoutWithOptions.
 */
using com.soldetro.drawing;

namespace com.soldetro.common
{
	internal class LayoutDelegate : GraphLayoutBase
	{
		internal ConstraintLayout box;

		internal LayoutDelegate(ConstraintLayout owner)
		{
			this.box = owner;
		}

		protected internal override void PrepareGraph(TSDGraph graph, GraphCopyMap copyMap)
		{
			this.box.PrepareLayout(graph, copyMap);
		}

		protected internal override void OnAfterGraphLayout(TSDGraph graph, GraphCopyMap copyMap, GraphObjectBase result)
		{
			this.box.PrepareLayoutWithOptions(graph, copyMap, result);
		}
	}
}
