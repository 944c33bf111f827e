/*
 * A TSStringID subtype adding nothing beyond its base. One constructor passes the string on, and
 * the protected constructor supports .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace com.soldetro.licensing
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSSessionID : global::com.soldetro.licensing.util.TSStringID
	{
		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSSessionID(string str)
			: base(str)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TSSessionID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
