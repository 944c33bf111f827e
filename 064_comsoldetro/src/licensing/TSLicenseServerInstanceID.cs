/*
 * A TSStringID subtype that adds no state or behaviour. Its string constructor hands the value to
 * the base class, and the protected constructor supports .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace com.soldetro.licensing
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class TSLicenseServerInstanceID : global::com.soldetro.licensing.util.TSStringID
	{
		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseServerInstanceID(string str)
			: base(str)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TSLicenseServerInstanceID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
