/*
 * A licensing runtime exception that adds no state of its own. Its constructors pass either no
 * message, a message, or serialization data straight to TSLicenseRuntimeException.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.licensing
{
	[Serializable]
	[SourceFile((string)null)]
	public class TSCentralServerUnreachableException : TSLicenseRuntimeException
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCentralServerUnreachableException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCentralServerUnreachableException(string str)
			: base(str)
		{
		}

		[HideFromJava]
		protected TSCentralServerUnreachableException(SerializationInfo c, StreamingContext d)
			: base(c, d)
		{
		}
	}
}
