/*
 * Records the outcome of a flow computation: a total flow value, a cost, and a flow for each edge.
 * Per-edge flows are kept in FlowEdgeAttributes wrappers that CreateEdgeWrapper supplies. The
 * setters are assembly-internal and the getters are public, so computing code writes the results
 * and callers read them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class FlowCostResult : DescribedBase
	{
		private int flowValue;

		private int cost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetEdgeFlow(TSEdge tse, int i)
		{
			// This cast holds only because CreateEdgeWrapper returns FlowEdgeAttributes for this
			// class.
			FlowEdgeAttributes flowEdgeAttributes = (FlowEdgeAttributes)this.GetWrapper(tse);
			flowEdgeAttributes.FlowValue = i;
		}

		internal virtual void SetFlowValue(int i)
		{
			this.flowValue = i;
		}

		public virtual int FlowValue()
		{
			return this.flowValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeFlow(TSEdge tse)
		{
			FlowEdgeAttributes flowEdgeAttributes = (FlowEdgeAttributes)this.GetWrapper(tse);
			return flowEdgeAttributes.FlowValue;
		}

		public virtual int Cost()
		{
			return this.cost;
		}

		internal virtual void SetCost(int i)
		{
			this.cost = i;
		}

		private void ResetValues()
		{
			this.flowValue = 0;
			this.cost = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowCostResult()
		{
			this.ResetValues();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge i)
		{
			return new FlowEdgeAttributes(i, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// Only the two totals appear in the description; per-edge flows are left out.
			return new java.lang.StringBuilder().append("\tflow value = ").append(this.flowValue).append(TSSystem.eol).append("\tcost = ").append(this.cost).toString();
		}
	}
}
