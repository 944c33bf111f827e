/*
 * Wraps a flow edge as a sortable entry whose key is the edge's cost and whose tie-breaker is the
 * edge's rank. The constructor also stores the entry in the edge's tag, so the edge can reach its
 * entry.
 */
using System.Runtime.CompilerServices;


namespace com.soldetro.common{

/// <summary>
/// An entry keyed by a cost value. Entries are ordered by key and then by order.
/// </summary>
public sealed class CoordinateEntry : java.lang.Object, java.lang.Comparable
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CoordinateEntry(FlowEdge edge) : base()
	{
		this.key = (double)edge.cost;
		this.previous = null;
		this.next = null;
		this.order = edge.rank;
		this.sample = edge;
		edge.tag = this;
	}

	public int compareTo(object obj)
	{
		CoordinateEntry other = (CoordinateEntry)obj;
		int result = 0;
		// The same instance always compares equal, and so do two distinct entries with equal key
		// and order. For example, key 2.0 with order 1 against key 2.0 with order 4 gives -1.
		if (this != other)
		{
			if (this.key > other.key)
			{
				result = 1;
			}
			else if (this.key < other.key)
			{
				result = -1;
			}
			else if (this.order > other.order)
			{
				result = 1;
			}
			else if (this.order < other.order)
			{
				result = -1;
			}
		}
		return result;
	}

	public QuadEdge previous;
	public QuadEdge next;
	public readonly double key;
	public readonly int order;
	public readonly FlowEdge sample;

	int System.IComparable.CompareTo(object obj)
	{
		return compareTo(obj);
	}
}
}
