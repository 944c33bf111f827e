namespace com.soldetro.service{
using System;
using System.Runtime.CompilerServices;
	/// <summary>
	/// Exception raised by services; it carries a service code and a message.
	/// </summary>
	[Serializable]
	public class TSServiceException : com.soldetro.util.TSRuntimeException
	{
		/// <summary>
		/// Kept at this fixed value so serialized instances stay compatible with the Java
		/// serialization form of this class.
		/// </summary>
		private const long serialVersionUID = 1654826864848625841L;

		/// <summary>
		/// Constructs the service exception with the given item message and the
		/// default service code of 99, which is not a valid service code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException(string message) : this(99, message)
		{
		}

		/// <summary>
		/// Constructs the service exception with the given service code.
		/// 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException(int code) : base(code)
		{
		}

		/// <summary>
		/// Constructs the service exception with the given service code and item
		/// message.
		/// 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException(int code, string message) : base(code, message)
		{
		}

		/// <summary>
		/// Constructs an exception with the given item message and cause.
		/// 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException(string message, Exception cause) : base(message, cause)
		{
		}

		/// <summary>
		/// Constructs an exception with the given cause.
		/// 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException(Exception cause) : base(cause)
		{
		}

		/// <summary>
		/// Constructs the service exception with the default service code and a
		/// null item message.
		/// 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceException() : this(99)
		{
		}

		/// <summary>
		/// Constructs the service exception from serialized data.
		/// 
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected TSServiceException(System.Runtime.Serialization.SerializationInfo serializedData, System.Runtime.Serialization.StreamingContext context) : base(serializedData, context)
		{
		}

	}

}
