/*
 * Orders TSGNode objects by ascending x centre as a java.util.Comparator; the HierarchicalLayout
 * passed in is only stored. Double.compare gives a total order, placing NaN after every number and
 * -0.0 before 0.0.
 */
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
			// The centres are compared directly as double values.
			return java.lang.Double.compare(firstNode.getCenterX(), secondNode.getCenterX());
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
