/*
 * Builds a range along one side of a node. For direction 0 or 2 the range runs from bottom minus
 * margin to top plus margin, with extent at left or right. Every other direction runs from left
 * minus margin to right plus margin, with extent at bottom or top. Example: node left 10, right
 * 30, bottom 5, top 25, margin 2, direction 1, side Near gives start 8, end 32, extent 5.
 */
namespace com.soldetro.common
{
	internal class NodeSideSpan : global::com.soldetro.common.RangedObject
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal NodeSideSpan(global::com.soldetro.drawing.TSDNode tsdnode, int side, int direction, double margin) : base() {
			node = tsdnode;
			this.side = side;
			if (direction == 0 || direction == 2) {
				SetStart(tsdnode.getBottom() - margin);
				SetEnd(tsdnode.getTop() + margin);
				if (direction == 0 && side == 0 || direction == 2 && side == 1) SetExtent(tsdnode.getLeft()); else SetExtent(tsdnode.getRight());
			} else
			{
				SetStart(tsdnode.getLeft() - margin);
				SetEnd(tsdnode.getRight() + margin);
				if (direction == 1 && side == 0 || direction == 3 && side == 1) SetExtent(tsdnode.getBottom()); else SetExtent(tsdnode.getTop());
			}
		}

		internal virtual com.soldetro.drawing.TSDNode GetNode() {
			return node;
		}
		
		internal virtual int GetSide() {
			return side;
		}

		internal override com.soldetro.graph.PrinoVanObject GetGraphObject() {
			return GetNode();
		}

		private int side;
		
		internal const int Near = 0;
		
		internal const int Far = 1;
		
		private com.soldetro.drawing.TSDNode node;
	}
}
