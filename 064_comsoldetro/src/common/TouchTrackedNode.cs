/*
 * Reflexive edge state that adds a touched flag, cleared at construction and appended on its own
 * tab-indented line after the base class's owner description.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class TouchTrackedNode : ReflexiveEdgeState
	{
		internal bool touched;

		private void ResetTouched()
		{
			this.touched = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TouchTrackedNode(TSNode node, DisconnectedGraphData data) : base(node, data)
		{
			this.ResetTouched();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			return new java.lang.StringBuilder().append(base.DescribeOwner()).append(TSSystem.eol).append("\ttouched = ").append(this.touched).toString();
		}
	}
}
