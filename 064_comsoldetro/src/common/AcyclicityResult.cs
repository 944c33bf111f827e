/*
 * Holds a single acyclic flag and reports it through IsAcyclic and a tab-indented description
 * line. The flag starts true, so a result that no computation has written to reports the graph as
 * acyclic.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class AcyclicityResult : DescribedBase
	{
		private bool acyclic;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AcyclicityResult()
		{
			this.SetDefaults();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			return new java.lang.StringBuilder().append("\tacyclic = ").append(this.acyclic).toString();
		}

		internal virtual void SetAcyclic(bool b)
		{
			int num = b ? 1 : 0;
			this.acyclic = (num != 0);
		}

		private void SetDefaults()
		{
			this.acyclic = true;
		}

		public virtual bool IsAcyclic()
		{
			return this.acyclic;
		}
	}
}
