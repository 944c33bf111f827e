/*
 * Holds two integers, a count and an array of GridCell buckets, set directly by code in the same
 * assembly.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class ScanState : global::java.lang.Object
	{
		internal int first;

		internal int second;

		internal int count;

		internal GridCell[] buckets;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ScanState()
		{
		}
	}
}
