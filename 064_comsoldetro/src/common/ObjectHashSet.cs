/*
 * A java.util.HashSet subclass whose constructors fill in default sizing: 16 and a 0.75 load
 * factor when none are given, or the collection's size when copying one. The constructors that
 * take a capacity pass it through BoundedMap.ComputeThreshold before it reaches the base set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.util;

namespace com.soldetro.common
{
	[Serializable]
	public class ObjectHashSet:HashSet
	{

		private const long SerialVersionUid = 1L;
		protected internal const int MaxCapacity = unchecked(0x40000000);
		protected internal const float DefaultLoadFactor = (float) 0.75;
		protected internal const int DefaultCapacity = 16;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectHashSet(Collection collection):this( collection == null ?16:collection.size(),0.75f)
		{
			if (collection != null)
			{
				addAll(collection);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectHashSet():base(16,0.75f)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectHashSet(int initialCapacity):this(initialCapacity, 0.75f)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectHashSet(int initialCapacity, float loadFactor):base(BoundedMap.ComputeThreshold(initialCapacity, loadFactor), loadFactor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void InitializeClass()
		{
		}

		protected ObjectHashSet(SerializationInfo info, StreamingContext context):base(info, context)
		{
		}
	}
}
