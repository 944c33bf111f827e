/*
 * One node of the point search tree: an axis-aligned bounding box, two child links, and an array
 * whose first PointCount entries are its points.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	internal class PointTreeNode : java.lang.Object
	{
		internal double MinX;
		internal double MinY;
		internal double MaxX;
		internal double MaxY;
		internal PointTreeNode LeftChild;
		internal PointTreeNode RightChild;
		internal int PointCount;
		internal com.soldetro.drawing.geometry.TSConstPoint[] Points;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PointTreeNode()
		{
		}
	}
}
