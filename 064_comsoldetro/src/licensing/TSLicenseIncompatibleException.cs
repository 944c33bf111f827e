/*
 * A TSLicenseRuntimeException subtype with no state of its own. One constructor passes a message
 * to the base class, and the protected constructor lets .NET serialization rebuild an instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace com.soldetro.licensing
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSLicenseIncompatibleException : global::com.soldetro.licensing.TSLicenseRuntimeException
	{
		private const long SerialVersion = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseIncompatibleException(string str)
			: base(str)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TSLicenseIncompatibleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
