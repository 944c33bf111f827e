/*
 * Subclass of java.util.Hashtable marked serializable, with a default capacity of 16 and load
 * factor 0.75.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[Serializable]
	public class SerializableHashtable : java.util.Hashtable
	{
		protected internal const int DefaultCapacity = 16;

		protected internal const float DefaultLoadFactor = 0.75f;

		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializableHashtable()
			: base(16, 0.75f)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializableHashtable(int initialCapacity, float loadFactor)
			: base(BoundedMap.ComputeThreshold(initialCapacity, loadFactor), loadFactor)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializableHashtable(int initialCapacity)
			: this(initialCapacity, 0.75f)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializableHashtable(java.util.Map t)
			: base(t)
		{
		}
	}
}
