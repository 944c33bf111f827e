/*
 * Base class for solvers that take a SolverPayload as input and leave one as output. A caller sets
 * the input, calls Run, and then reads GetOutput. The payload fields are only stored here, and
 * subclasses do the actual work in Execute.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using com.soldetro.util;

namespace com.soldetro.common
{
	[SourceFile((string)null)]
	public abstract class SolverBase : java.lang.Object
	{
		private SolverPayload input;

		private SolverPayload output;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void finalize()
		{
			base.finalize();
		}

		protected internal abstract void Execute();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SolverBase()
			: base()
		{
			GC.KeepAlive((object)this);
		}

		public virtual void SetInput(SolverPayload g)
		{
			input = g;
		}

		/// <summary>
		/// Calls TSServiceInterruptHelper.isInterrupted and then hands control to the subclass's
		/// Execute. Setup is a separate empty hook that Run does not call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Run()
		{
			TSServiceInterruptHelper.isInterrupted();
			Execute();
		}

		public virtual SolverPayload GetOutput()
		{
			return output;
		}

		public virtual SolverPayload GetInput()
		{
			return input;
		}

		public virtual void SetOutput(SolverPayload g)
		{
			output = g;
		}

		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal virtual void Setup()
		{
		}
	}
}
