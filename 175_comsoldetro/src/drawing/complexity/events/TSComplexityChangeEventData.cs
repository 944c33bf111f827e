/*
 * Carries the payload of one complexity change. It adds no state and passes its three constructor
 * objects to TSSingleEventData, while the protected constructor rebuilds an instance from
 * serialized data through the same base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace com.soldetro.drawing.complexity.events
{
	[SourceFile(null)]
	[Serializable]
	public class TSComplexityChangeEventData : com.soldetro.util.events.TSSingleEventData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RegisterEventDataMetadata()
		{
		}

		[HideFromJava]
		protected TSComplexityChangeEventData(SerializationInfo b, StreamingContext c) : base(b, c)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSComplexityChangeEventData(object obj1, object obj2, object obj3) : base(obj1, obj2, obj3)
		{
		}

		private const long serialVersion = 1L;
	}
}
