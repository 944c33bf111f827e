/*
 * Orders TSDNode objects by their start, which is position minus half the size, both read through
 * NodeLaneAssigner helpers; the difference goes to NodeLaneAssigner.ToSign. A node at 10 with size
 * 4 starts at 8, and one at 9 with size 0 starts at 9, so ToSign receives -1.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class ReverseNodeComparer : object, Comparator
	{
		internal NodeLaneAssigner Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReverseNodeComparer(NodeLaneAssigner owner)
		{
			this.Owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSDNode firstNode = (com.soldetro.drawing.TSDNode)first;
			com.soldetro.drawing.TSDNode secondNode = (com.soldetro.drawing.TSDNode)second;
			double firstStart = (double)(NodeLaneAssigner.GetNodePosition(this.Owner, firstNode) - NodeLaneAssigner.GetNodeSize(this.Owner, firstNode) / 2.0);
			double secondStart = (double)(NodeLaneAssigner.GetNodePosition(this.Owner, secondNode) - NodeLaneAssigner.GetNodeSize(this.Owner, secondNode) / 2.0);
			return NodeLaneAssigner.ToSign(this.Owner, firstStart - secondStart);
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
