using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class CenterYComparer3 : object, Comparator
	{
		internal HierarchicalLayout Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CenterYComparer3(HierarchicalLayout owner)
		{
			this.Owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSGNode firstNode = (com.soldetro.drawing.TSGNode)first;
			com.soldetro.drawing.TSGNode secondNode = (com.soldetro.drawing.TSGNode)second;
			// Each y centre is rounded to the nearest whole unit, so y centres that round to the
			// same value compare as equal.
			long firstY = java.lang.Math.round(firstNode.getCenterY());
			long secondY = java.lang.Math.round(secondNode.getCenterY());
			return (firstY < secondY) ? -1 : ((firstY > secondY) ? 1 : 0);
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
