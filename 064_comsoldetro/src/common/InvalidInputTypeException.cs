/*
 * Conversion exception that also records the class of the input that could not be converted,
 * readable through GetInputClass; NumberConverter2 throws it for unsupported input types.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[Serializable]
	public class InvalidInputTypeException : ConversionException
	{
		private java.lang.Class inputClass;
		private const long SerialVersionId = 2495850888667253974L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InvalidInputTypeException(string str, java.lang.Class inputType) : base(str)
		{
			this.inputClass = inputType;
		}

		/// <summary>
		/// This overload passes no message to the base, so only the input class is recorded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public InvalidInputTypeException(java.lang.Class inputType)
		{
			this.inputClass = inputType;
		}

		public virtual java.lang.Class GetInputClass()
		{
			return this.inputClass;
		}

		[HideFromJava]
		protected InvalidInputTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
