using System.Runtime.CompilerServices;

using TSTreeSet = com.soldetro.util.TSTreeSet;


namespace com.soldetro.common{

/// <summary>
/// A node of a scan structure. It holds a value, its left and right
/// neighbours, and two interval sets: one sorted by ascending minimum and
/// one sorted by descending maximum.
/// </summary>
internal class ScanNode : java.lang.Object
{
	/// <summary>
	/// Each node has two sorted sets over its intervals, one by ascending minimum and one by
	/// descending maximum, so a scan can stop early at either end.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScanNode(double value, ScanNode left, ScanNode right)
	{
		this.value = value;
		this.left = left;
		this.right = right;
		this.valueSet = new TSTreeSet(new KeyComparer3(this));
		this.keySet = new TSTreeSet(new DescendingKeyComparer(this));
	}

	public virtual double GetValue()
	{
		return this.value;
	}

	public virtual ScanNode GetLeft()
	{
		return this.left;
	}

	public virtual ScanNode GetRight()
	{
		return this.right;
	}

	public virtual TSTreeSet GetByValue()
	{
		return this.valueSet;
	}

	public virtual TSTreeSet GetByKey()
	{
		return this.keySet;
	}

	private double value;

	private ScanNode left;
	private ScanNode right;
	private TSTreeSet valueSet;
	private TSTreeSet keySet;
}
}
