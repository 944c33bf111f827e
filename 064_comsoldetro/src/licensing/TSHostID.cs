/*
 * Wraps a host identifier string as a serializable string ID. It adds only a string constructor
 * and a serialization constructor, both passing straight to TSStringID.
 */
using System;
using com.soldetro.licensing.util;
using java.io;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.licensing
{
	[Serializable]
	[SourceFile(null)]
	public class TSHostID : TSStringID
	{
		private const long SerialVersionId = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSHostID(System.String str)
			: base(str)
		{
		}

		[HideFromJava]
		protected TSHostID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
