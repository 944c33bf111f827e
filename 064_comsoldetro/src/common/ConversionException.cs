/*
 * Defines the exception that the converters throw when input cannot be converted, with empty,
 * message-carrying and serialization constructors on top of java.lang.Exception.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.common

{
	[Serializable, SourceFile(null)]
	public class ConversionException : java.lang.Exception
	{
		private const long SerialVersion = 3365031208619719490L;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConversionException()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConversionException(string message) : base(message)
		{
		}

		/// <summary>
		/// Restores an instance from serialized data so the Serializable type can round-trip, and
		/// is hidden from the Java view of the class.
		/// </summary>
		[HideFromJava, System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected ConversionException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)

		{
		}
	}
}
