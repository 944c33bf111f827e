using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class CenterXComparer4 : object, Comparator
	{
		internal HierarchicalLayout Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CenterXComparer4(HierarchicalLayout owner)
		{
			this.Owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			com.soldetro.drawing.TSGNode firstNode = (com.soldetro.drawing.TSGNode)first;
			com.soldetro.drawing.TSGNode secondNode = (com.soldetro.drawing.TSGNode)second;
			// The difference is rounded to an int, so centres less than 0.5 apart compare as
			// equal. For example, a difference of 0.4 rounds to 0.
			return (int)java.lang.Math.round(firstNode.getCenterX() - secondNode.getCenterX());
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
