/*
 * Holds the three input lists that ConstraintGraphBuilder2 reads through GetInput: chains of
 * segments, endpoint pairs and node groups. The setters store the caller's list references, and
 * each getter returns null until its setter has run.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public sealed class ConstraintGraphData : GraphObjectBase
	{
		private java.util.List chains;

		private java.util.List pairs;

		private java.util.List groups;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintGraphData()
		{
		}

		public void SetChains(java.util.List propertyEdgeList)
		{
			this.chains = propertyEdgeList;
		}

		public void SetPairs(java.util.List propertyNodeList)
		{
			this.pairs = propertyNodeList;
		}

		public void SetGroups(java.util.List nodeGroupList)
		{
			this.groups = nodeGroupList;
		}

		public java.util.List Chains()
		{
			return this.chains;
		}

		public java.util.List Pairs()
		{
			return this.pairs;
		}

		public java.util.List Groups()
		{
			return this.groups;
		}
	}
}
