using System;
using ikvm.runtime;

namespace com.soldetro.util
{
	[Serializable()]
	public class TSRuntimeException : java.lang.RuntimeException
	{
		
		// The original exception that caused a TSRuntimeException to be thrown.
		internal java.lang.Exception OriginalException;
		
		// This <tt>TSRuntimeException</tt> error code.
		private int errorCode;
		/// <summary>
		/// The serial version is left as it is, since it must match for serialized instances to
		/// load.
		/// </summary>
		private const long SerialVersion = - 7136515228047882389L;
		
		// Constructs a new <tt>TSRuntimeException</tt> with the given error.
		// The error code will default to zero.
		// @param str String with the error.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException(System.String str):base(str)
		{
		}
		
		// Constructs a new <tt>TSRuntimeException</tt> with an empty error.
		// The error code will default to zero.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException()
		{
		}
		
		// Remembers an original exception that caused a <tt>TSRuntimeException</tt>.
		// @param e Exception to remember.
		public virtual void setOriginalException(java.lang.Exception e)
		{
			// An exception is never stored as its own cause.
			if (e != this)
			{
				OriginalException = e;
			}
		}

		// Copy constructor from an exception.
		// @param t The exception to copy.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException(System.Exception t):base(t)
		{
			try
			{
				setOriginalException((java.lang.Exception) t);
			}
			catch (System.InvalidCastException)
			{
			}
		}

		// Copy constructor with an error and exception.
		// @param str String with the error.
		// @param t The original exception.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException(System.String str, System.Exception t):this(str)
		{
			try
			{
				setOriginalException((java.lang.Exception) t);
			}
			catch (System.InvalidCastException)
			{
			}
		}

		// Constructs a new <tt>TSRuntimeException</tt> with the given error code and empty error message.
		// @param i The error code.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException(int i):this()
		{
			errorCode = i;
		}

		// Constructs a new <tt>TSRuntimeException</tt> with the given error code and error message.
		// @param i The error code.
		// @param str The error.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSRuntimeException(int i, System.String str):this(str)
		{
			errorCode = i;
		}
		
		// Returns the error code.
		// @return The error code.
		public virtual int getErrorCode()
		{
			return errorCode;
		}
		
		// Sets the new error code.
		// @param i The error code to set to.
		public virtual void setErrorCode(int i)
		{
			errorCode = i;
		}
		
		// Returns the original exception that caused this exception to be thrown.
		// @return The original exception.
		public virtual java.lang.Exception getOriginalException()
		{
			return OriginalException;
		}

        [IKVM.Attributes.HideFromJava()]
        protected TSRuntimeException(System.Runtime.Serialization.SerializationInfo d, System.Runtime.Serialization.StreamingContext e) : base(d, e)
		{
		}
	}
}
