/*
 * A TSLicenseRuntimeException subtype without added state. The string constructor forwards the
 * message, and the protected constructor serves .NET deserialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace com.soldetro.licensing
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSLicensingConfigurationException : global::com.soldetro.licensing.TSLicenseRuntimeException
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicensingConfigurationException(string str)
			: base(str)
		{
		}

		[global::IKVM.Attributes.HideFromJava]
		protected TSLicensingConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
