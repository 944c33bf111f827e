/*
 * Base class for data passed into and out of a SolverBase. It gives subclasses a public clone
 * method and an empty OnComplete hook.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using com.soldetro.util;

namespace com.soldetro.common
{
	[Implements(new string[] { "java.lang.Cloneable" })]
	[SourceFile((string)null)]
	public class SolverPayload : java.lang.Object, Cloneable.__Interface
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SolverPayload()
			: base()
		{
			GC.KeepAlive((object)this);
		}

		// Returns the field-by-field copy made by Object.clone. This class declares Cloneable, so
		// the checked CloneNotSupportedException is not expected; if it occurs, it is rethrown as
		// the unchecked TSRuntimeException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone()
		{
			try
			{
				return base.clone();
			}
			catch (CloneNotSupportedException)
			{
				throw new TSRuntimeException("Clone not supported");
			}
		}

		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal virtual void OnComplete()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void finalize()
		{
			base.finalize();
		}
	}
}
