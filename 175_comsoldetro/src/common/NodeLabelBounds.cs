using System.Runtime.CompilerServices;


namespace com.soldetro.common{

using TSDNode = com.soldetro.drawing.TSDNode;

using TSConstRect = com.soldetro.drawing.geometry.TSConstRect;

	/// <summary>
	/// The rectangle's corners are given as left, bottom, right, top. A label wider or taller than
	/// its node gives an inverted rectangle.
	/// </summary>
	internal class NodeLabelBounds : java.lang.Object
	{
		/// <summary>
		/// Returns the region of the owning node in which the center of the
		/// label can lie while the label stays inside the node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static TSConstRect GetLabelRect(com.soldetro.drawing.TSNodeLabel label)
		{
			TSDNode node = (TSDNode)label.getOwner();
			TSConstRect rect = new TSConstRect(node.getLeft() + label.getWidth() / 2.0, node.getBottom() + label.getHeight() / 2.0, node.getRight() - label.getWidth() / 2.0, node.getTop() - label.getHeight() / 2.0);
			return rect;
		}
	}
}
