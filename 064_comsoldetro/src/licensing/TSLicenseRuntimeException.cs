/*
 * Unchecked licensing exception that can hold the exception it was raised from. It reports that
 * exception's stack trace as its own, and when printed it writes only its message after a
 * "Licensing: " prefix. The SAX handlers in LicenseLoader use it to wrap parse errors.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.licensing
{
	[Serializable]
	public class TSLicenseRuntimeException : java.lang.RuntimeException
	{
		/// <summary>
		/// Null until setOriginalException is called; the two stack trace overrides read it.
		/// </summary>
		private java.lang.Exception originalException = null;

		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseRuntimeException(string str)
			: base(str)
		{
		}

		public virtual void setOriginalException(java.lang.Exception e)
		{
			this.originalException = e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseRuntimeException()
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public sealed override global::System.Exception fillInStackTrace()
		{
			// With no original exception, both this method and getStackTrace return null rather
			// than a trace of their own.
			return (this.originalException != null) ? this.originalException.fillInStackTrace() : null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override java.lang.StackTraceElement[] getStackTrace()
		{
			return (this.originalException != null) ? this.originalException.getStackTrace() : null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void printStackTrace()
		{
			// All three print overloads write a single line holding the message and no stack
			// frames.
			java.lang.System.err.println(new java.lang.StringBuilder().append("Licensing: ").append(this.getMessage()).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void printStackTrace(java.io.PrintWriter pw)
		{
			pw.println(new java.lang.StringBuilder().append("Licensing: ").append(this.getMessage()).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void printStackTrace(java.io.PrintStream ps)
		{
			ps.println(new java.lang.StringBuilder().append("Licensing: ").append(this.getMessage()).toString());
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		protected TSLicenseRuntimeException(global::System.Runtime.Serialization.SerializationInfo c, global::System.Runtime.Serialization.StreamingContext d)
			: base(c, d)
		{
		}
	}
}
