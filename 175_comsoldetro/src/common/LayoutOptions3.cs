/*
 * Holds layout settings on top of a graph holder: a dimension count defaulting to 3, a label list
 * defaulting to the shared empty list, and a map from nodes to integer values defaulting to the
 * shared empty map.
 */
using System.Runtime.CompilerServices;

using java.util;


namespace com.soldetro.common{

public class LayoutOptions3 : GraphHolder2
{
	public virtual void SetDimensions(int i)
	{
		this.dimensions = i;
	}

	internal virtual int GetDimensions()
	{
		return this.dimensions;
	}

	public virtual void SetLabels(List list)
	{
		this.labels = list;
	}

	internal virtual List GetLabels()
	{
		return this.labels;
	}

	public virtual void SetValueMap(java.util.Map map)
	{
		this.values = map;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int GetValue(com.soldetro.graph.TSNode node)
	{
		return ((java.lang.Integer)this.values.@get(node)).intValue();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LayoutOptions3() : base()
	{
		this.dimensions = 3;
		this.labels = java.util.Collections.EMPTY_LIST;
		this.values = java.util.Collections.EMPTY_MAP;
		System.GC.KeepAlive(this);
	}

	private int dimensions;
	private java.util.List labels;
	private java.util.Map values;
}
}
