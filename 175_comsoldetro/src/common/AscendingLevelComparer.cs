/*
 * Orders LayoutNode3 objects by increasing depth. compare returns -1 when the first is shallower
 * and 1 otherwise, so equal depths also give 1 and it never returns 0.
 */
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	internal sealed class AscendingLevelComparer : java.lang.Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal AscendingLevelComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object first, object second)
		{
			if (((LayoutNode3)first).GetDepth() < ((LayoutNode3)second).GetDepth())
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
