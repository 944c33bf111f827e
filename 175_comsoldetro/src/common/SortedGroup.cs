/*
 * Wraps a list together with a group number, a level and a flag, and can sort the list in place by
 * segment start using OrientedSegment.StartComparer.
 */
namespace com.soldetro.common
{
	using TSSort = com.soldetro.util.TSSort;
	
	
	public class SortedGroup
	{
		public const int StateOne = 1;
		
		public const int StateTwo = 2;
		
		public const int StateThree = 3;
		
		private java.util.List items;
		private int group;
		private int level;
		private bool flagged;
		
		public virtual java.util.List GetItems()
		{
			return this.items;
		}
		
		public virtual int GetGroup()
		{
			return this.group;
		}
		
		public virtual int GetLevel()
		{
			return this.level;
		}
		
		public virtual void SetFlagged(bool flagged)
		{
			this.flagged = flagged;
		}
		
		public virtual bool IsFlagged()
		{
			return this.flagged;
		}
		
		/// <summary>
		/// Keeps the given list rather than a copy, so SortItems reorders the caller's list as
		/// well.
		/// </summary>
		public SortedGroup(java.util.List list, int group, int level)
		{
			this.level = level;
			this.items = list;
			this.group = group;
			this.flagged = false;
		}
		
		public void SortItems()
		{
			TSSort.sort(this.items, OrientedSegment.StartComparer);
		}
	}
}
