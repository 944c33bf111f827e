/*
 * Obsolete pair that only renames TSConstPair's accessors: GetFirst and GetSecond return
 * getFirstObject and getSecondObject.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.util;

namespace com.soldetro.common
{
	[Obsolete]
	public class LegacyPair : TSConstPair
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LegacyPair(object obj1, object obj2)
			: base(obj1, obj2)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual object GetFirst()
		{
			return getFirstObject();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual object GetSecond()
		{
			return getSecondObject();
		}
	}
}
