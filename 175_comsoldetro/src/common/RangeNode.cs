/*
 * One range in a doubly linked chain owned by a Port, taken from and returned to an ObjectPool.
 * Each bound has an optional integer order that breaks ties at equal values. Split, Remove and the
 * merge methods keep the neighbour links, the owner's two end pointers and the container use
 * counts in step.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common{

public sealed class RangeNode : java.lang.Object
{
	/// <summary>
	/// Marks a bound that has no tie-break order.
	/// </summary>
	public const int NoOrder = -2147483648;

	public RangeNode previous;
	public RangeNode next;
	public double lowerBound;
	public double upperBound;
	public int lowerOrder;
	public int upperOrder;
	public Port owner;
	public int group;
	internal readonly ObjectPool pool;
	private SweepSegment2 container;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal RangeNode(ObjectPool pool) : base()
	{
		this.pool = pool;
		this.Reset();
	}

	internal void Reset()
	{
		this.next = null;
		this.previous = null;
		this.owner = null;
		this.lowerBound = 0.0D;
		this.upperBound = 0.0D;
		this.lowerOrder = NoOrder;
		this.upperOrder = NoOrder;
		this.container = null;
	}

	public void ClearLinks()
	{
		this.owner = null;
		this.next = null;
		this.previous = null;
		this.container = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetContainer(SweepSegment2 segment, bool flag)
	{
		if (this.container != null)
		{
			this.container.AdjustUseCount(-1);
		}
		this.container = segment;
		if (this.container != null)
		{
			this.container.AdjustUseCount(1);
		}
	}

	public SweepSegment2 GetContainer()
	{
		return this.container;
	}

	public void ClearContainer()
	{
		this.container = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int Remove()
	{
		// A missing previous moves the owner's LastInterval to next, and a missing next moves its
		// Intervals to previous, so those fields track the chain's two ends.
		if (this.previous != null)
		{
			this.previous.next = this.next;
		}
		else
		{
			this.owner.LastInterval = this.next;
		}
		if (this.next != null)
		{
			this.next.previous = this.previous;
		}
		else
		{
			this.owner.Intervals = this.previous;
		}
		this.owner = null;
		this.next = null;
		this.previous = null;
		this.SetContainer((SweepSegment2)null, true);
		// The freed range is pushed onto the pool's free list through its previous field; the
		// pool's count is then lowered by one and returned.
		this.previous = this.pool.freeList;
		this.next = null;
		this.pool.freeList = this;
		this.pool.createdCount += -1;
		return this.pool.createdCount;
	}

	public bool Overlaps(double d, double d1, double d2, double d3)
	{
		int i = 1;
		// The result is false when this range ends before d or starts after d1; at an equal bound
		// the orders decide against d2 and d3.
		if (this.upperBound < d || this.upperBound == d && this.upperOrder != NoOrder && (double)this.upperOrder <= d2)
		{
			i = 0;
		}
		if (this.lowerBound > d1 || this.lowerBound == d1 && this.lowerOrder != NoOrder && (double)this.lowerOrder >= d3)
		{
			i = 0;
		}
		return i != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public RangeNode Split(double d, int i)
	{
		// For example, splitting [2, 10] at 6 with order 3 leaves this range as [2, 6] and returns
		// a new range [6, 10]. A point outside the bounds gives null.
		if (d < this.lowerBound || d > this.upperBound)
		{
			return null;
		}
		RangeNode node = this.pool.Acquire();
		node.lowerBound = d;
		node.lowerOrder = i;
		node.upperBound = this.upperBound;
		node.upperOrder = this.upperOrder;
		this.upperBound = d;
		this.upperOrder = i;
		// The new upper part is linked on the previous side and shares the container, whose use
		// count rises by one.
		node.next = this;
		node.previous = this.previous;
		node.owner = this.owner;
		node.group = this.group;
		node.container = null;
		if (node.previous != null)
		{
			node.previous.next = node;
		}
		else
		{
			node.owner.LastInterval = node;
		}
		this.previous = node;
		node.SetContainer(this.container, false);
		return node;
	}

	public bool StartsAtOrBefore(double d, int i)
	{
		int flag;
		// The result is true when d is below the lower bound. At an equal bound, a missing lower
		// order gives true, a missing i gives false, and otherwise lowerOrder >= i decides.
		if (d > this.lowerBound)
		{
			flag = 0;
		}
		else if (d < this.lowerBound)
		{
			flag = 1;
		}
		else if (this.lowerOrder == NoOrder)
		{
			flag = 1;
		}
		else if (i == NoOrder)
		{
			flag = 0;
		}
		else
		{
			flag = this.lowerOrder >= i ? 1 : 0;
		}
		return flag != 0;
	}

	public bool EndsAtOrAfter(double d, int i)
	{
		int flag;
		// The result is true when d is above the upper bound. At an equal bound, a missing upper
		// order gives true, a missing i gives false, and otherwise upperOrder <= i decides.
		if (d < this.upperBound)
		{
			flag = 0;
		}
		else if (d > this.upperBound)
		{
			flag = 1;
		}
		else if (this.upperOrder == NoOrder)
		{
			flag = 1;
		}
		else if (i == NoOrder)
		{
			flag = 0;
		}
		else
		{
			flag = this.upperOrder <= i ? 1 : 0;
		}
		return flag != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool MergeWithNext()
	{
		int flag = 0;
		// The chain beyond next is merged first, and then next absorbs this range, which may leave
		// this range back in the pool. The result is true whenever next shares the container, even
		// when both containers are null and nothing merges.
		if (this.next != null && this.next.GetContainer() == this.GetContainer())
		{
			this.next.MergeWithNext();
			this.next.MergeWithPrevious();
			flag = 1;
		}
		return flag != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int MergeWithPrevious()
	{
		if (this.previous == null || this.container == null || this.previous.container != this.container)
		{
			return -1;
		}
		// A merge happens only when both ranges share a non-null container. This range takes the
		// previous range's upper end, because Split puts the higher part on the previous side.
		this.upperBound = this.previous.upperBound;
		this.upperOrder = this.previous.upperOrder;
		this.previous.Remove();
		return 0;
	}

	/// <summary>
	/// Walks along ranges of the same group until it finds a container or reaches the group's edge;
	/// ComputeRightIndex walks the same way over previous neighbours.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public int ComputeLeftIndex()
	{
		int i;
		if (this.next == null || this.next.group != this.group)
		{
			i = this.owner.BaseLevel;
		}
		else if (this.GetContainer() != null)
		{
			i = -this.GetContainer().LowerBound.Weight;
		}
		else
		{
			i = this.next.ComputeLeftIndex();
		}
		return i;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public int ComputeRightIndex()
	{
		int i;
		if (this.previous == null || this.previous.group != this.group)
		{
			i = this.owner.Sequence;
		}
		else if (this.GetContainer() != null)
		{
			i = this.GetContainer().UpperBound.Weight;
		}
		else
		{
			i = this.previous.ComputeRightIndex();
		}
		return i;
	}

	public int GetIndex()
	{
		return this.owner.orientation;
	}
}}
