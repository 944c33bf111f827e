/*
 * Base for processors that Run drives in a fixed order. If GetStatus returns 0, Run calls Prepare,
 * Validate, Begin, Setup, Apply, Compute, Finish, Commit and Cleanup and returns Compute's result;
 * any other status is returned with no step run. The owner and parent owner are stored references
 * that subclasses read back.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.common

{
	[SourceFile(null)]
	public abstract class GraphProcessor : java.lang.Object
	{
		private AlgorithmData owner;

		private AlgorithmData parentOwner;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal GraphProcessor()
		{
		    // Each new instance is checked against the license manager for the base feature before
		    // anything else.
		    com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.BASE);
		}

		protected internal abstract int GetStatus();

		protected internal abstract void Prepare();

		[IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
		protected internal virtual void Validate()
		{
		}

		protected internal virtual void Setup()
		{
		}

		protected internal abstract void Finish();

		protected internal abstract int Compute();
		protected internal virtual void Begin()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int Run()
		{
		    int returnCode = this.GetStatus();
		    if (returnCode == 0)
		    {
		        this.Prepare();
		        this.Validate();
		        this.Begin();
		        this.Setup();
		        this.Apply();
		        returnCode = this.Compute();
		        this.Finish();
		        this.Commit();
		        this.Cleanup();
		    }

		    return returnCode;
		}

		protected internal virtual void Apply()
		{
		}

		public virtual void SetOwner(AlgorithmData pEdgeLayout)
		{
		    this.owner = pEdgeLayout;
		}

		public virtual AlgorithmData GetOwner()
		{
		    return owner;
		}

		public virtual void SetParentOwner(AlgorithmData pNodeLayout)
		{
		    this.parentOwner = pNodeLayout;
		}

		public virtual AlgorithmData GetParentOwner()
		{
		    return parentOwner;
		}

		protected internal virtual void Commit()
		{
		}

		protected internal virtual void Cleanup()
		{
		}
	}
}
