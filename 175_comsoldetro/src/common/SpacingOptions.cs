/*
 * Carries a graph, an enabled flag that defaults to true, and a gap that defaults to 2.
 * NodeColumnBuilder uses the gap as the distance a node's left edge may lie beyond a column's
 * right edge and still join that column.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class SpacingOptions : GraphReference
	{
		virtual public double GetGap()
		{
			return gap;
		}
		
		private double gap;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacingOptions(TSDGraph graph)
		{
			gap = 2.0d;
			enabled = true;
			SetGraph(graph);
			GC.KeepAlive(this);
		}
		
		virtual public void SetGap(double value)
		{
			gap = (double) value;
		}
		
		virtual public bool IsEnabled()
		{
			return enabled;
		}
		
		private bool enabled;
		
		virtual public void SetEnabled(bool value)
		{
			int flag = value?1:0;
			enabled = flag != 0;
		}
	}
}
