/*
 * Orders LayoutNode3 objects by decreasing depth. compare returns -1 when the first is deeper and
 * 1 otherwise, including equal depths, so it never returns 0.
 */
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	internal sealed class DescendingLevelComparer : java.lang.Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DescendingLevelComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			if (((LayoutNode3)first).GetDepth() > ((LayoutNode3)second).GetDepth())
			{
				return -1;
			}
			return 1;
		}

		bool Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
