/*
 * Per-node record that adds an order number, a counter and an optional parent node to the base
 * state, and appends those values to the base description.
 */
using System.Runtime.CompilerServices;
using TSNode = com.soldetro.graph.TSNode;
using TSSystem = com.soldetro.util.TSSystem;
namespace com.soldetro.common
{
	using System;
	
	using IKVM.Attributes;
	
	[SourceFile(null)]
	internal class CounterNodeInfo:ReflexiveEdgeState
	{
		internal int OrderNumber;
		internal int Counter;
		/// <summary>
		/// May be null; the description then shows an empty parent text.
		/// </summary>
		internal TSNode ParentNode;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CounterNodeInfo(TSNode node, GraphAlgorithmData data):base(node, data)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override System.String DescribeOwner()
		{
			System.String parentText;
			if (this.ParentNode != null)
			{
				parentText = this.ParentNode.getText();
			}
			else
			{
				parentText = "";
			}
			// Base text leads; each field follows on its own tab-indented line.
			System.String baseText = base.DescribeOwner();
			// Capacity is only a sizing hint covering both texts, three separators and 128 spare
			// characters for labels and numbers; the builder grows past it if needed.
			int capacity = baseText.Length + parentText.Length + 3 * com.soldetro.util.TSSystem.eol.Length + 128;
			System.Text.StringBuilder builder = new System.Text.StringBuilder(capacity);
			builder.Append(baseText);
			builder.Append(com.soldetro.util.TSSystem.eol);
			builder.Append("\tcounter = ");
			builder.Append(Counter);
			builder.Append(com.soldetro.util.TSSystem.eol);
			builder.Append("\torderNumber = ");
			builder.Append(this.OrderNumber);
			builder.Append(com.soldetro.util.TSSystem.eol);
			builder.Append("\tparentNode = ");
			builder.Append(parentText);
			return builder.ToString();
		}
	}
}
