/*
 * Identifies a feature set by a string value. compareTo orders two IDs by Java string comparison
 * of their values, giving a negative, zero or positive result, and the serialization constructor
 * passes its data to the base ID.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.licensing.util;

namespace com.soldetro.licensing
{
	[Serializable]
	public class TSFeatureSetID : TSStringID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSFeatureSetID(string str) : base(str)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compareTo(TSFeatureSetID tsfsid)
		{
			return java.lang.String.instancehelper_compareTo(this.getValue(), tsfsid.getValue());
		}

		[IKVM.Attributes.HideFromJava]
		protected TSFeatureSetID(System.Runtime.Serialization.SerializationInfo c, System.Runtime.Serialization.StreamingContext d) : base(c, d)
		{
		}

		private const long serialVersionUID = 1L;
	}
}
