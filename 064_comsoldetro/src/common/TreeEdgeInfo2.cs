/*
 * Extends an edge record with a tree-edge flag and an integer cost. Both are cleared on
 * construction, and both are appended to the owner description for display.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class TreeEdgeInfo2 : MultiEdgeRecord
	{
		internal bool isTreeEdge;
		
		internal int cost;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetValues()
		{
			this.isTreeEdge = false;
			this.cost = 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TreeEdgeInfo2(TSEdge ee, DisconnectedGraphData aa) : base(ee, aa)
		{
			this.ResetValues();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string text = base.DescribeOwner();
			// The capacity covers the base text, two line separators and about 32 characters for
			// labels and values. The builder grows if this estimate is short.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(java.lang.String.instancehelper_length(text) + java.lang.String.instancehelper_length(TSSystem.eol) * 2 + 32);
			stringBuilder.append(text);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tisTreeEdge = ");
			stringBuilder.append(this.isTreeEdge);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tcost = ");
			stringBuilder.append(this.cost);
			return stringBuilder.toString();
		}
	}
}
