/*
 * Per-edge record that adds one tree-edge flag, false after construction, to the base state and
 * appends it to the base description as a tab-indented line.
 */
using System.Runtime.CompilerServices;
using TSEdge = com.soldetro.graph.TSEdge;
namespace com.soldetro.common
{
	using System;
	
	using IKVM.Attributes;
	
	using com.soldetro.util;
	using com.soldetro.graph;
	
	[SourceFile(null)]
	internal class TreeEdgeInfo : MultiEdgeRecord
	{
		internal bool IsTreeEdge;
		private void  Init()
		{
			IsTreeEdge = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TreeEdgeInfo(TSEdge edge, GraphAlgorithmData data) : base(edge, data)
		{
			Init();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override System.String DescribeOwner()
		{
			System.String baseText = base.DescribeOwner();
			// Capacity hint covering the base text, one separator and 16 spare characters for the
			// label and value; the builder grows if more is needed.
			System.Text.StringBuilder builder = new System.Text.StringBuilder(baseText.Length + com.soldetro.util.TSSystem.eol.Length * 1 + 16);
			builder.Append(baseText);
			builder.Append(com.soldetro.util.TSSystem.eol);
			builder.Append("\tisTreeEdge = ");
			builder.Append(IsTreeEdge ? "true" : "false");
			return builder.ToString();
		}
	}
}
