using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	
	/// <summary>
	/// Recycles RangeNode objects through a free list linked by their previous fields.
	/// </summary>
	public sealed class ObjectPool : global::java.lang.Object
	{
		/// <summary>Initializes a new instance of the <see cref="ObjectPool"/> class.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectPool()
		{
		}
		
		/// <summary>Takes a node from the free list or creates a new one.</summary>
		/// <returns>The node.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public com.soldetro.common.RangeNode Acquire()
		{
			com.soldetro.common.RangeNode nm;
			if (this.freeList != null)
			{
				nm = this.freeList;
				// The next node in the list becomes the head, and its next link is cleared so it
				// does not point at the node just handed out.
				this.freeList = nm.previous;
				nm.Reset();
				if (this.freeList != null)
				{
					this.freeList.next = null;
				}
			}
			else
			{
				nm = new com.soldetro.common.RangeNode(this);
			}
			// Counts every node handed out, reused or new. ReleaseAll does not reset the count.
			this.createdCount++;
			return nm;
		}
		
		/// <summary>Releases the nodes held in the free list.</summary>
		/// <returns>The number of nodes handed out.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ReleaseAll()
		{
			// Empties the free list and clears each node's links. createdCount is returned
			// unchanged.
			while (this.freeList != null)
			{
				com.soldetro.common.RangeNode nm = this.freeList;
				this.freeList = nm.previous;
				nm.ClearLinks();
			}
			return this.createdCount;
		}

		/// <summary>
		/// The free list.
		/// </summary>
		internal global::com.soldetro.common.RangeNode freeList;

		/// <summary>
		/// The number of nodes handed out.
		/// </summary>
		internal int createdCount;
	}
}
