/*
 * A sealed, serializable string identifier for licenses that adds nothing to TSStringID. It passes
 * its string or serialization data straight to the base constructors.
 */
using com.soldetro.licensing.util;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.licensing
{
	[Serializable]
	[SourceFile((string)null)]
	public sealed class TSLicenseID : TSStringID
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseID(string str)
			: base(str)
		{
		}

		[HideFromJava]
		protected TSLicenseID(SerializationInfo c, StreamingContext d)
			: base(c, d)
		{
		}
	}
}
