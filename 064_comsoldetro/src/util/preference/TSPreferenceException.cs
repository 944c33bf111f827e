/*
 * An unchecked preference error that carries a message; the description reader throws it when a
 * file cannot be read, and the protected constructor supports .NET serialization.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.soldetro.util.preference
{
	[SourceFile("TSPreferenceException.java")]
	[Serializable]
	public class TSPreferenceException : java.lang.RuntimeException
	{
		private const long VersionId = 2088217448752587448L;

		public TSPreferenceException(string msg)
			: base(msg)
		{
		}

		public TSPreferenceException()
		{
		}

		/// <summary>
		/// Serialization constructor, hidden from the Java side.
		/// </summary>
		[HideFromJava]
		protected TSPreferenceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
