/*
 * String-valued identifier for a licensed feature that takes its equality, ordering, hashing and
 * serialization from TSStringID; the protected constructor lets .NET deserialization rebuild
 * instances.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.licensing.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.licensing
{
	[System.Serializable]
	public class TSFeatureID : TSStringID
	{
		private const long serialVersionUID = 1L;
		
		public TSFeatureID(string str)
			: base(str)
		{
		}
		
		[IKVM.Attributes.HideFromJava]
		protected TSFeatureID(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
