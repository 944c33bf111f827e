/*
 * Comparator that orders TSDNode objects by ascending local center X, for sorting node lists
 * within NestedGraphLayout3.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

using com.soldetro.drawing;
using com.soldetro.service.layout;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[EnclosingMethod("com.soldetro.common.NestedGraphLayout3", "a", "(Lcom.soldetro.drawing.TSDGraph;Ljava.util.List;Ljava.util.List;Ljava.util.List;Ljava.util.List;)V")]
	[ImplementsAttribute(new string[] {
		"java.util.Comparator"
	})]
	[InnerClass(null, 0)]
	internal class NodeCenterXComparer : java.lang.Object, java.util.Comparator
	{
		[ModifiersAttribute(Modifiers.Synthetic | Modifiers.Final)]
		internal NestedGraphLayout3 Owner;

		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeCenterXComparer(NestedGraphLayout3 owner)
		{
			this.Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj, object obj1)
		{
			// Casting throws if either argument is not a TSDNode.
			TSDNode first = (TSDNode)obj;
			TSDNode second = (TSDNode)obj1;
			double x = (double)first.getLocalCenterX();
			double y = (double)second.getLocalCenterX();
			// Centers 5 and 12 give -1, and 12 and 5 give 1; equal centers, or a NaN on either
			// side where both tests fail, give 0.
			if (x < y)
			{
				return -1;
			}
			if (x > y)
			{
				return 1;
			}
			return 0;
		}
	}
}
