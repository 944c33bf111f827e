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
			// The difference is rounded the same way as the x comparer, so y centres less than 0.5
			// apart compare as equal.
			return (int)java.lang.Math.round(firstNode.getCenterY() - secondNode.getCenterY());
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
