using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.drawing.geometry;
using com.soldetro.util;
namespace com.soldetro.common
{

[SourceFile(null)]
public sealed class NodeQueue : java.lang.Object
{
	[SourceFile(null)]
	[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
	[EnclosingMethod("com.soldetro.common.NodeQueue", null, null)]
	[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
	internal class ConstructorBridge : java.lang.Object
	{
		internal ConstructorBridge()
		{
		}
	}

	[SourceFile(null)]
	[Implements(new string[] {"java.util.Comparator"})]
	[InnerClass(null, Modifiers.Private | Modifiers.Final)]
	internal sealed class NodeComparer : java.lang.Object, java.util.Comparator
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal NodeQueue Owner;

		[Modifiers(Modifiers.Synthetic)]
		internal NodeComparer(NodeQueue owner, NodeQueue.ConstructorBridge bridge)
			: this(owner)
		{
		}

		private NodeComparer(NodeQueue owner)
		{
			Owner = owner;
		}

		// Order is defined entirely by SweepSegment2.CompareTo.
		public int compare(object obj, object o)
		{
			SweepSegment2 first = (SweepSegment2)obj;
			SweepSegment2 second = (SweepSegment2)o;
			return first.CompareTo(second);
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}

	public RouteProfile HostInfo;

	public FlowRouter Host;

	public SweepSegment2 FreeTop;

	public SweepSegment2 Top;

	public int TotalCount;

	public int Sequence;

	[Modifiers(Modifiers.Public | Modifiers.Final)]
	public double[] Scalar;

	[Modifiers(Modifiers.Public | Modifiers.Final)]
	public double[] Pair;

	[Modifiers(Modifiers.Public | Modifiers.Final)]
	public TSPoint LowerPoint;

	[Modifiers(Modifiers.Public | Modifiers.Final)]
	public TSPoint UpperPoint;

	private TSTreeSet sortedNodes;

	internal bool Insert(SweepSegment2 node)
	{
		return sortedNodes.add(node);
	}

	/// <summary>
	/// Returns null when the queue is empty; otherwise takes the smallest segment by the comparer
	/// and removes it from the ordered set.
	/// </summary>
	public SweepSegment2 PopFirst()
	{
		SweepSegment2 node = null;
		if (!sortedNodes.isEmpty())
		{
			node = (SweepSegment2)sortedNodes.first();
			sortedNodes.remove(node);
		}
		return node;
	}

	/// <summary>Returns the count of objects inside the queue.</summary>
	/// <returns> The count of objects inside the queue. </returns>
	public int Reset()
	{
		sortedNodes.clear();
		// The loop ends only when Release moves Top to another segment or to null, so Release must
		// unlink the segment it is called on.
		while (Top != null)
		{
			Top.Release();
		}
		// Sequence numbers restart at zero, so segments acquired after a reset can repeat numbers
		// from before it. TotalCount is left unchanged.
		Sequence = 0;
		return TotalCount;
	}

	/// <summary>Acquires an object, reusing one saved for reuse when available.</summary>
	/// <returns> Returns the acquired object </returns>
	public SweepSegment2 Acquire()
	{
		SweepSegment2 node = null;
		if (FreeTop != null)
		{
			node = FreeTop;
			FreeTop = node.PoolPrevious;
			if (FreeTop != null)
			{
				FreeTop.PoolNext = null;
			}
		}
		else
		{
			node = new SweepSegment2(this);
		}
		node.PoolNext = null;
		node.PoolPrevious = Top;
		// The current Sequence is stamped before it is incremented. For example, the first three
		// acquisitions after a reset get 0, 1 and 2.
		node.Sequence = Sequence;
		if (Top != null)
		{
			Top.PoolNext = node;
		}
		Top = node;
		TotalCount++;
		Sequence++;
		return node;
	}

	/// <summary>Empties the objects in the queue that are saved for reuse.</summary>
	/// <returns> The total count of objects. </returns>
	public int ReleaseFreeNodes()
	{
		SweepSegment2 node = FreeTop;
		while (node != null)
		{
			SweepSegment2 next = node.PoolPrevious;
			node.Clear();
			node = next;
		}
		FreeTop = null;
		return TotalCount;
	}

	/// <summary>Constructs an object of this class.</summary>
	public NodeQueue()
	{
		FreeTop = null;
		Top = null;
		TotalCount = 0;
		Scalar = new double[1];
		Pair = new double[2];
		LowerPoint = new TSPoint();
		UpperPoint = new TSPoint();
		Top = null;
		FreeTop = null;
		TotalCount = 0;
		Sequence = 0;
		sortedNodes = new TSTreeSet((java.util.Comparator)new NodeComparer(this, null));
	}

	/// <summary>Sets the router that uses this queue.</summary>
	/// <param name="host">
	/// The router that uses this queue.
	/// </param>
	public void Attach(FlowRouter host)
	{
		Host = host;
		HostInfo = host.Layout;
	}

	/// <summary>Clears the queue data structure.</summary>
	public void Close()
	{
		Reset();
		ReleaseFreeNodes();
		sortedNodes = null;
	}

	internal bool Remove(SweepSegment2 node)
	{
		return sortedNodes.remove(node);
	}

	/// <summary>Returns true if the queue is empty.</summary>
	/// <returns> True if the queue is empty. </returns>
	internal bool IsEmpty()
	{
		return sortedNodes.isEmpty();
	}
}
}
